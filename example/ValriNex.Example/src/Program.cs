/*
 * Drives the ValriNex core end to end from a console. It fills one Parameter with language, proxy,
 * settings, unit lists and countries. It then makes a project from the first country, city and
 * unit pattern and loads that city's hourly weather, from which it derives operation hours and
 * calculation data. Next it runs the calculation, costs, incentives and the report, and writes the
 * project. It returns 0 on success, or 1 when the CalculateController constructor throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ValriNex.Calculater;
using ValriNex.Common;
using ValriNex.Common.Utils;
using ValriNex.Drivers.Controller;
using ValriNex.Manager;
using ValriNex.Models;

namespace ValriNex.Example
{
    /// <summary>
    /// Runs the core as the program does: state, project, weather, operation hours, calculation data,
    /// then the Excel calculation, costs, incentives and report, which start behind the licence check.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Tracer writes to System.Diagnostics.Trace (and NLog); show it on the error stream
            Trace.Listeners.Add(new ConsoleTraceListener(true));

            // With an argument, that folder is created if missing and kept. Without one, a new
            // GUID-named temp folder is used.
            var folder = args.Length > 0 ? Directory.CreateDirectory(args[0]).FullName
                : Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ValriNexExample_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                return Run(folder);
            }
            finally
            {
                // Only the folder made here is deleted, and the finally block deletes it even when
                // Run throws.
                if (args.Length == 0)
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        private static int Run(string folder)
        {
            Console.WriteLine("appConfig.json in " + AppUtils.GetAppPath() + ", per-user folder " + AppUtils.GetLocalUsersAppDataPath());

            // 1. The program's state
            var parameter = new Parameter();
            parameter.Language = new LanguageManager().Load();
            parameter.ProxySetting = new ProxySettingManager().Load();
            var settingManager = new SettingManager("ApplicationSetting.xml");
            settingManager.Read(AppUtils.GetLocalUsersAppDataPath());
            parameter.ApplicationSetting = settingManager.ApplicationSetting;
            var unitManager = new UnitManager();
            unitManager.Read();
            parameter.UnitListCollection = unitManager.UnitListCollection;
            // First throws if no unit list was read.
            parameter.UnitList = parameter.UnitListCollection.First();
            parameter.CountryInformationCollection = new GenericXmlSerializer<CountryInformationCollection>()
                .ReadObject(Path.Combine(AppUtils.GetAppPath(), "Data", "CountryInformation.xml"));
            var setting = parameter.ApplicationSetting.ShowSetting;
            Console.WriteLine($"Language {parameter.Language.Language}/{parameter.Language.LanguegeCountry}, proxy in use: {parameter.ProxySetting.UseProxySetting}, setting No.{setting.SettingNo} \"{setting.SettingName}\" ({setting.UnitSetting.Currency.UnitString})");
            Console.WriteLine($"Unit list: {parameter.UnitList.HydroUnits.Count} hydro, {parameter.UnitList.OutdoorUnits.Count} outdoor units; countries: {string.Join(", ", parameter.CountryInformationCollection.GetCountryNames())}");

            // 2. A project with a city, conditions and equipment from the unit list
            var country = parameter.CountryInformationCollection.GetCountryNames()[0];
            // Uses the first city of the first country name.
            var city = parameter.CountryInformationCollection.GetCityInformation(country, parameter.CountryInformationCollection.GetCityNames(country)[0]);
            var project = new Project(DateTime.Today, Environment.UserName) { ProjectName = "Example house", IncentiveCountry = country };
            var condition = project.ConditionSetting;
            condition.Country = country;
            condition.City = city.CityName;
            condition.UseCooling = true;
            condition.NightSetBackCheck = true;
            condition.UseAutoCurveCheck = true;
            condition.RequiredCapacity = 6;
            // DayOfWeek runs from Sunday (0) to Saturday (6), so each list gets 7 × 24 = 168
            // entries, all ON.
            for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                for (int hour = 0; hour < 24; hour++)
                {
                    condition.HeatingRunTimeList.Add(new RunInformationEntity(day, hour) { Run = RunTypes.ON });
                    condition.CoolingRunTimeList.Add(new RunInformationEntity(day, hour) { Run = RunTypes.ON });
                }
            }
            // Takes the first outdoor/hydro pattern for the condition's UnitType; the IDs chosen
            // here are looked up again below.
            var pattern = parameter.UnitList.GetAllUnitPatterns(condition.UnitType).First();
            project.EquipmentInformation.OutdoorUnitID = pattern.Outdoor.UnitID;
            project.EquipmentInformation.HydroUnitID = pattern.Unit.UnitID;
            project.EquipmentInformation.HotWaterCylinderID = parameter.UnitList.HotWaterCylinders.First().UnitID;
            // Combines every declared ReportOutputType value with bitwise OR, so DeleteSection
            // later receives all of them.
            project.ReportOutputType = Enum.GetValues(typeof(ReportOutputType)).Cast<ReportOutputType>().Aggregate((a, b) => a | b);
            var projectManager = new ProjectManager();
            // Create returns the project's file path, which Write uses at the end.
            project.FilePath = projectManager.Create(project, folder);
            parameter.CurrentProject = project;
            var outdoor = parameter.UnitList.GetOutdoorUnit(project.EquipmentInformation.OutdoorUnitID);
            var hydro = parameter.UnitList.GetHydroUnit(project.EquipmentInformation.HydroUnitID);
            Console.WriteLine($"Project {project.FilePath}: {condition.City} ({condition.Country}), outdoor {outdoor.UnitName} ({outdoor.UnitSeries}), hydro {hydro.UnitName} ({hydro.HeatingRange})");

            // 3. The city's weather
            var weatherPath = Path.Combine(AppUtils.GetAppSettingPath("WeatherData"), city.FileName + ".csv");
            // The list read from the CSV becomes the condition's hourly temperatures, which
            // TemperatureCalculater uses next.
            condition.Temperature = (List<TemperatureEntity>)new CountryInformationManager(weatherPath).Read();
            Console.WriteLine($"Weather {Path.GetFileName(weatherPath)}: {condition.Temperature.Count} hours, {condition.Temperature.Min(x => x.UseTemp)} to {condition.Temperature.Max(x => x.UseTemp)} °C");

            // 4. Operation hours and calculation data
            var temperatureCalculater = new TemperatureCalculater(project, setting);
            var weather = temperatureCalculater.SetWeatherTempratureOperation();
            Console.WriteLine($"Hours: heating {weather.Count(x => x.UseHeating)}, night set-back {weather.Count(x => x.UseNightSetBack)}, cooling {weather.Count(x => x.UseCooling)}, stop {weather.Count(x => x.OperationType == OperationType.STOP)}");
            // The calculation data is keyed by heating range, and the hydro unit's range selects
            // the entry. HeatingData and CoolingData are then indexed by outdoor temperature.
            var data = temperatureCalculater.MakeCaluculateData(weather)[hydro.HeatingRange];
            Console.WriteLine($"Leaving water ({data.HeatingRange}, auto curve): heating " + string.Join(", ", new[] { -10, 0, 10 }.Select(t => $"{data.HeatingData[t].WaterTemperature} °C at {t} °C"))
                + $"; night set-back {data.NightSetbackData[0].WaterTemperature} °C at 0 °C; cooling {data.CoolingData[30].WaterTemperature} °C");

            // 5. Excel calculation, costs, incentives and report; the controllers first check the Aspose licence
            CalculateController calculateController;
            // Only InvalidOperationException is caught. It is traced and ends the run with exit
            // code 1 before any result exists.
            try
            {
                calculateController = new CalculateController(outdoor.UnitSeries);
            }
            catch (InvalidOperationException e)
            {
                Tracer.Write(e);
                Console.WriteLine("Stopped at the Aspose licence check (CalculateController): " + e.Message);
                return 1;
            }
            // Registered under the equipment's combination key in the shared Parameter.
            parameter.CalculateCollection[project.EquipmentInformation.CombinationKey] = calculateController;
            calculateController.SetBackupHeater(hydro.BackupHeaterCapacity);
            calculateController.SetCapacityPeak(condition.UseCapacityPeak);
            var result = calculateController.Calculate(data);
            // The result carries the hourly operation data alongside the calculated values.
            result.WeatherData = weather;
            parameter.CalculateResult = result;

            // Costs come from the calculation result and the setting's electricity prices.
            var costCalculater = new CostCalculater(result);
            costCalculater.SetElectricPrice(setting.ElectricityExpenseSetting);
            Console.WriteLine($"Annual cost {costCalculater.GetAnuusalCost():0.00}; monthly " + string.Join(", ", costCalculater.GetMonthlyCost().Select(x => $"{x.Key}: {x.Value:0.00}")));

            // SetIncentive's list is narrowed to the project's incentive country.
            parameter.IncentiveSetup = new IncentiveController().SetIncentive().Where(x => x.Country == project.IncentiveCountry).ToList();
            Console.WriteLine($"Incentives for {project.IncentiveCountry}: {parameter.IncentiveSetup.Count}");

            // The using block disposes the controller after the report is saved as Report.docx in
            // the work folder.
            using (var report = new ReportController())
            {
                report.Load(parameter.Language.Language);
                report.DeleteSection(project.ReportOutputType);
                report.Save(Path.Combine(folder, "Report.docx"));
            }
            // Writes the project back to the path returned by Create.
            projectManager.Write(project);
            return 0;
        }
    }
}
