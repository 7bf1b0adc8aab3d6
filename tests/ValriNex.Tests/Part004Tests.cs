/*
 * Runs the settings, unit catalogue, unit cost, operation-hour, water-curve, running-cost and
 * other-fuel code on small hand-built inputs and checks worked numbers. MakeProject and
 * MakeSetting feed TemperatureCalculater, which turns the project's temperature rows into
 * classified hourly weather rows. MakeResult and MakeTariff feed CostCalculater, which writes an
 * hourly price into each weather row and sums costs from those prices. Tests that change
 * CultureInfo.CurrentCulture put it back in a finally block. File-based tests read and write only
 * under the `temp` directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ValriNex.Calculater;
using ValriNex.Common.Utils;
using ValriNex.Entity.ProjectGroup;
using ValriNex.Entity.SettingGroup;
using ValriNex.Manager;
using ValriNex.Models;
using Xunit;

namespace ValriNex.Tests
{
    /// <summary>
    /// Part 004 jobs: settings, unit catalogue, unit costs, operation hours, water curves, running costs, other fuels.
    /// The unit list is the shipped Data/UnitList.xml beside the test assembly; weather is synthetic.
    /// </summary>
    public class Part004Tests : TempFolderTests
    {
        #region helpers

        /// <summary>
        /// The header row begins with ';'. The data rows override the HU-01 hydro cost and add the
        /// LocalSupply rows LD-001 and LD-003, which leaves LD-002 free for the new-ID check. Each
        /// row's total is the sum of its three cost columns: 1300.5 + 160 + 310 = 1770.5 and 10.5 +
        /// 2 + 3 = 15.5.
        /// </summary>
        private const string CostCsv =
            ";EquipmentName,EquipmentType,ID,EquipmentCost,MaterialCost,InstallCost\n" +
            "Hydro,HydroUnit,HU-01,1300.5,160,310\n" +
            "Pipe kit,LocalSupply,LD-001,10.5,2,3\n" +
            "Valve,LocalSupply,LD-003,1,1,1\n";

        /// <summary>
        /// Reads the unit list that ships beside the test assembly. The calling test fails if Read
        /// reports failure, and Single fails it unless exactly one list was loaded.
        /// </summary>
        private static UnitListEntity ShippedUnitList()
        {
            var manager = new UnitManager();
            Assert.True(manager.Read(AppUtils.GetAppPath()));
            return manager.UnitListCollection.Single();
        }

        /// <summary>
        /// AverageTemp and UseTemp get the same value, so the row carries the given temperature
        /// whichever of the two the calculation reads.
        /// </summary>
        private static TemperatureEntity T(int month, int day, int hour, double temp)
        {
            return new TemperatureEntity { Month = month, Day = day, Hour = hour, AverageTemp = temp, UseTemp = temp };
        }

        /// <summary>Heating Jan-Mar and Oct-Dec 2023 (run slots ON except 12 h), cooling Jul-Aug 2023 (all ON), night set-back on.</summary>
        private static Project MakeProject()
        {
            // The project starts on 1 Jan 2023, so weekdays follow 2023: 2 Jan is a Monday.
            var project = new Project(new DateTime(2023, 1, 1), "user");
            var c = project.ConditionSetting;
            c.HeatingRunTimeStart = new DateTime(2023, 1, 1);
            c.HeatingRunTimeEnd = new DateTime(2023, 3, 31);
            c.HeatingRunTimeStart2 = new DateTime(2023, 10, 1);
            c.HeatingRunTimeEnd2 = new DateTime(2023, 12, 31);
            // The cooling season is split into two windows, July and August. The 31 Aug row
            // therefore checks the last day of the second window, and the 31 Mar row checks the
            // last day of the first heating window.
            c.CoolingRunTimeStart = new DateTime(2023, 7, 1);
            c.CoolingRunTimeEnd = new DateTime(2023, 7, 31);
            c.CoolingRunTimeStart2 = new DateTime(2023, 8, 1);
            c.CoolingRunTimeEnd2 = new DateTime(2023, 8, 31);
            c.UseCooling = true;
            c.NightSetBackCheck = true;
            c.CoolingSetTemperature = 18;
            // Fills 7 days × 24 hours = 168 run slots in each list, one per weekday and hour.
            for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                for (int hour = 0; hour < 24; hour++)
                {
                    // Hour 12 is NotRun on every day. This is why T(1, 2, 12, 5) comes out as STOP
                    // even though it falls inside the heating window.
                    c.HeatingRunTimeList.Add(new RunInformationEntity(day, hour) { Run = hour == 12 ? RunTypes.NotRun : RunTypes.ON });
                    c.CoolingRunTimeList.Add(new RunInformationEntity(day, hour) { Run = RunTypes.ON });
                }
            }
            // Row order matters: the tests compare whole sequences and index the resulting weather
            // rows by position (weather[1], [5], [6], [9]).
            c.Temperature = new List<TemperatureEntity>
            {
                T(1, 2, 10, 5.4),   // Monday, heating
                T(1, 2, 3, -3.5),   // night set-back slot
                T(1, 2, 12, 5),     // heating run slot off
                T(3, 31, 10, 4.6),  // heating (last day of the window)
                T(2, 1, 10, 21),    // above heating thermo-off, outside cooling window
                T(5, 1, 10, 10),    // outside the heating windows
                T(7, 3, 14, 26),    // cooling
                T(7, 4, 14, 25.5),  // cooling
                T(8, 31, 12, 30),   // cooling (last day of the window, cooling run slot on at 12 h)
                T(7, 5, 3, 15),     // below cooling thermo-off
            };
            return project;
        }

        private static SettingEntity MakeSetting()
        {
            // Default setting numbered 0; the temperature calculations read their defaults from
            // it.
            return new SettingEntity(0);
        }

        /// <summary>
        /// Builds a weather row directly, with a whole-degree temperature and a preset
        /// OperationType, so the cost tests skip classification entirely. The year is fixed at 2023
        /// so each date maps to a known weekday tariff slot.
        /// </summary>
        private static CalculateWeatherData W(int month, int day, int hour, int temp, OperationType op)
        {
            return new CalculateWeatherData(new DateTime(2023, month, day, hour, 0, 0), temp) { OperationType = op };
        }

        /// <summary>Synthetic result: heating 500 W heater + 1000 W HP (BL 2000), NSB 800 W (BL 1500), cooling 400 W (BL 1000).</summary>
        private static CalculateResult MakeResult()
        {
            // Heating and night set-back are keyed -40..25 (66 keys) and cooling 10..50 (41 keys),
            // which covers every row temperature. The cost asserts show the electric cost using
            // 500 + 1000 W = 1.5 kWh per heating hour, 0.8 kWh per set-back hour and 0.4 kWh per
            // cooling hour, while the kerosene cost uses the BL figures 2, 1.5 and 1.
            var result = new CalculateResult();
            for (int t = -40; t <= 25; t++)
            {
                result.Heating.Add(t, new PowerConsumption(t, 45, 1, 2000, 0, 500, 1000));
                result.NightSetback.Add(t, new PowerConsumption(t, 40, 1, 1500, 0, 0, 800));
            }
            for (int t = 10; t <= 50; t++)
            {
                result.Cooling.Add(t, new PowerConsumption(t, 18, 1, 1000, 0, 0, 400));
            }
            // Five rows carry cost. The STOP row tests that an idle hour is priced 0 and adds
            // nothing to its month.
            result.WeatherData = new List<CalculateWeatherData>
            {
                W(1, 2, 10, 5, OperationType.HEATING),        // Mon 10 h LOW
                W(1, 2, 3, -4, OperationType.NIGHT_SETBACK),  // Mon 3 h MIDDLE
                W(1, 3, 18, 0, OperationType.HEATING),        // Tue 18 h HIGH
                W(2, 6, 10, 2, OperationType.HEATING),        // Mon 10 h LOW
                W(7, 3, 14, 26, OperationType.COOLING),       // Mon 14 h HIGH
                W(7, 4, 12, 15, OperationType.STOP),
            };
            return result;
        }

        private static ElectricityExpenseSettingEntity MakeTariff(AccountTypes type, bool block)
        {
            // The rate settings have a slot for every weekday and hour. The step lambda calls
            // Single, which throws unless exactly one slot matches the day and hour.
            var tariff = new ElectricityExpenseSettingEntity(true);
            var rate = tariff.RateChargeTypeSetting;
            rate.AccountType = type;
            rate.HighAccount = 0.3;
            rate.MiddleAccount = 0.2;
            rate.LowAccount = 0.1;
            Action<DayOfWeek, int, AccountStepTypes> step = (d, h, s) => rate.AccountInformationList.Single(x => x.SpecifiedDay == d && x.SpecifiedTime == h).AccountStep = s;
            // Only the slots hit by MakeResult's rows get a step: Monday 10 h LOW (2 Jan and 6
            // Feb), Monday 3 h MIDDLE, Tuesday 18 h HIGH, and Monday 14 h HIGH (3 Jul). All other
            // slots keep their default step.
            step(DayOfWeek.Monday, 10, AccountStepTypes.LOW);
            step(DayOfWeek.Monday, 3, AccountStepTypes.MIDDLE);
            step(DayOfWeek.Tuesday, 18, AccountStepTypes.HIGH);
            step(DayOfWeek.Monday, 14, AccountStepTypes.HIGH);
            tariff.BlockChargeTypeSetting.UseCheck = block;
            // Two consumption tiers, 0–1 and 1–1000, each with its own Low/Middle/High prices and
            // a flat Rate. The asserted block prices for heating rows match the second tier: 0.15,
            // 0.25, 0.35, and 0.6 under FLAT.
            tariff.BlockChargeTypeSetting.Add(new QuantityConsumedAccountEntity { QuantityConsumedStart = 0, QuantityConsumedEnd = 1, Rate = 0.5, Low = 0.1, Middle = 0.2, High = 0.3 });
            tariff.BlockChargeTypeSetting.Add(new QuantityConsumedAccountEntity { QuantityConsumedStart = 1, QuantityConsumedEnd = 1000, Rate = 0.6, Low = 0.15, Middle = 0.25, High = 0.35 });
            return tariff;
        }

        #endregion

        #region jobs

        [Fact]
        public void Settings_DefaultsOnMissingFile_RoundTrip_ExportImport_AddRemoveFreeNo()
        {
            var manager = new SettingManager("Settings.xml");
            // No settings file exists in `temp` yet, so Read has to succeed and fall back to
            // defaults.
            Assert.True(manager.Read(temp));
            var app = manager.ApplicationSetting;
            var setting = app.ShowSetting;
            Assert.Equal(0, setting.SettingNo);
            Assert.Equal("Default", setting.SettingName);
            var accounts = setting.ElectricityExpenseSetting.RateChargeTypeSetting.AccountInformationList;
            // 168 = 7 days × 24 hours. Every default slot has step NONE.
            Assert.Equal(168, accounts.Count);
            Assert.All(accounts, x => Assert.Equal(AccountStepTypes.NONE, x.AccountStep));
            var nsb = setting.NightSetBackSetting.NightSetBackList;
            Assert.Equal(168, nsb.Count);
            // Default night set-back hours on Friday are 0–6 and 22–23.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 22, 23 }, nsb.Where(x => x.SpecifiedDay == DayOfWeek.Friday && x.NightSetBack == NightSetBackTypes.ON).Select(x => x.SpecifiedTime));
            Assert.True(setting.OtherFuelSetting.Electricity.UseCheck);
            // Before any CSV is read, the default equipment cost of HU-01 is 1200.
            Assert.Equal(1200, setting.CostSetting.UnitCostSetting.GetCostSetting(Region.Europe, UnitCostTypes.HydroUnit, "HU-01").EquipmentCost);

            // Changes one value in each of three setting groups before writing, so the round trip
            // compares data that differs from the defaults.
            accounts[5].AccountStep = AccountStepTypes.LOW;
            setting.NightSetBackSetting.NightSetBackTemperature = 4;
            setting.UnitSetting.Currency.Unit = CurrencySetting.GBP;
            Assert.True(manager.Write(temp));
            var reread = new SettingManager("Settings.xml");
            reread.Read(temp);
            var loaded = reread.ApplicationSetting.ShowSetting;
            Assert.Equal(168, loaded.ElectricityExpenseSetting.RateChargeTypeSetting.AccountInformationList.Count);
            // Equals compares content, so these lines check that each group comes back from the
            // XML unchanged.
            Assert.True(loaded.ElectricityExpenseSetting.Equals(setting.ElectricityExpenseSetting));
            Assert.True(loaded.NightSetBackSetting.Equals(setting.NightSetBackSetting));
            Assert.True(loaded.CostSetting.Equals(setting.CostSetting));
            Assert.True(loaded.OtherFuelSetting.Equals(setting.OtherFuelSetting));
            Assert.Equal(CurrencySetting.GBP, loaded.UnitSetting.Currency.Unit);

            var export = Path.Combine(temp, "export.xml");
            // The exported setting was number 0, but ReadSetting hands it back as SettingNo 1,
            // with its edited night set-back temperature kept.
            Assert.True(manager.WriteSetting(export, setting));
            var imported = manager.ReadSetting(export);
            Assert.Equal(1, imported.SettingNo);
            Assert.Equal(4, imported.NightSetBackSetting.NightSetBackTemperature);
            // Add makes the added setting the current one, so both UseSettingNo and ShowSetting
            // move to it.
            app.Add(imported);
            Assert.Equal(1, app.UseSettingNo);
            Assert.Same(imported, app.ShowSetting);
            // A setting added with number 3 gets the name "No.3". With 0, 1 and 3 taken, the
            // lowest free number is 2.
            app.Add(new SettingEntity(3));
            Assert.Equal("No.3", app.ShowSetting.SettingName);
            Assert.Equal(2, app.GetFreeSettingNo());
            app.UseSettingNo = 1;
            // Removing the current setting (No. 1) moves the selection back to 0 and frees 1. An
            // empty collection gives 0 as the free number.
            app.Remove();
            Assert.Equal(0, app.UseSettingNo);
            Assert.Equal(new[] { 0, 3 }, app.SettingCollection.Select(x => x.SettingNo));
            Assert.Equal(1, app.GetFreeSettingNo());
            app.SettingCollection.Clear();
            Assert.Equal(0, app.GetFreeSettingNo());
        }

        [Fact]
        public void UnitCatalogue_ReadShipped_Lookups_Names_CombineLists_Patterns()
        {
            var list = ShippedUnitList();
            // Every HeatingRange value must have at least one hydro unit. Every series except None
            // must have an outdoor unit that lists combinable hydro units.
            foreach (HeatingRange range in Enum.GetValues(typeof(HeatingRange)))
            {
                Assert.Contains(list.HydroUnits, x => x.HeatingRange == range);
            }
            foreach (UnitSeriesTypes series in Enum.GetValues(typeof(UnitSeriesTypes)))
            {
                if (series != UnitSeriesTypes.None)
                {
                    Assert.Contains(list.OutdoorUnits, x => x.UnitSeries == series && x.CombineHydroUnits.Count > 0);
                }
            }

            // GetUnitData returns each unit as its concrete entity type, which IsType checks.
            Assert.Equal(HeatingRange.HighTemperature, Assert.IsType<HydroUnitEntity>(list.GetUnitData("HU-02")).HeatingRange);
            Assert.Equal(UnitSeriesTypes.SOLVOTOR14013, Assert.IsType<OutdoorUnitEntity>(list.GetUnitData("OU-08")).UnitSeries);
            Assert.IsType<HotWaterCylinderEntity>(list.GetUnitData("CY-150"));
            Assert.True(Assert.IsType<LocalSupplyDevice>(list.GetUnitData("LS-01")).Visibled);
            Assert.True(Assert.IsType<IoEntity>(list.GetUnitData("IO-01")).SetCost);
            // IO-02 is the IO unit without SetCost; the cost tests rely on it having no cost row.
            Assert.False(list.GetIO("IO-02").SetCost);
            Assert.Equal(OtherUnitTypes.BC制御ユニット, Assert.IsType<OtherUnitEntity>(list.GetUnitData("OT-01")).OtherUnitType);
            // The two lookups treat an unknown ID differently: GetUnitData returns null, while
            // GetOutdoorUnit returns an entity with an empty UnitID.
            Assert.Null(list.GetUnitData("XX-99"));
            Assert.Equal("", list.GetOutdoorUnit("XX-99").UnitID);
            // Replaces the list entry's Size, then edits the Size of what GetHydroUnit returned.
            // The third line shows that this edit leaves the list entry at 800.
            list.HydroUnits.Single(x => x.UnitID == "HU-02").Size = new Size { Height = 800 };
            list.GetHydroUnit("HU-02").Size.Height = 900;
            Assert.Equal(800, list.GetHydroUnit("HU-02").Size.Height);

            // GetUnitName gives display names, and an empty string for an unknown ID.
            Assert.Equal("BC controller", list.GetUnitName("OT-01"));
            Assert.Equal("ESC(Energy saving controller)", list.GetUnitName("OT-02"));
            Assert.Equal("HWT-401", list.GetUnitName("OU-01"));
            Assert.Equal(string.Empty, list.GetUnitName("XX-99"));

            // Order matters here: single-phase models come first, then the 3ph models, each in
            // ascending size.
            Assert.Equal(new[] { "HWT-801", "HWT-1101", "HWT-1401", "HWT-801 3ph", "HWT-1101 3ph", "HWT-1401 3ph" }, list.GetCombineOutdoorList("HU-03"));
            Assert.Equal(8, list.GetCombineOutdoorList("HU-01").Count);

            // Floor-standing patterns all pair outdoor units with HU-03 (6 pairs). Wall-mounted
            // gives 16 pairs, OU-01 with HU-02 among them.
            var floor = list.GetAllUnitPatterns(UnitTypes.FloorStanding);
            Assert.Equal(6, floor.Length);
            Assert.All(floor, x => Assert.Equal("HU-03", x.Unit.UnitID));
            var wall = list.GetAllUnitPatterns(UnitTypes.WallMounted);
            Assert.Equal(16, wall.Length);
            Assert.Contains(wall, x => x.Outdoor.UnitID == "OU-01" && x.Unit.UnitID == "HU-02");
        }

        [Fact]
        public void UnitCosts_ReadCsv_LocalSupplyRows_LookupEveryUnit_WriteRead()
        {
            var csv = Path.Combine(temp, "cost.csv");
            // The extra newline leaves an empty last line, and Read must still succeed.
            File.WriteAllText(csv, CostCsv + "\n");
            var manager = new UnitCostManager();
            Assert.True(manager.Read(csv));
            var costs = manager.CostSetting.UnitCostSetting;

            var list = ShippedUnitList();
            // Lists every catalogue unit that should get a default cost row, with its cost
            // category. HU-01 is left out because the CSV overrides it. IO units count only when
            // SetCost is true, and other units are filed under IoUnit.
            var expected = new List<Tuple<UnitCostTypes, AbstractUnit>>();
            expected.AddRange(list.HydroUnits.Where(x => x.UnitID != "HU-01").Select(x => Tuple.Create(UnitCostTypes.HydroUnit, (AbstractUnit)x)));
            expected.AddRange(list.OutdoorUnits.Select(x => Tuple.Create(UnitCostTypes.OutdoorUnit, (AbstractUnit)x)));
            expected.AddRange(list.HotWaterCylinders.Select(x => Tuple.Create(UnitCostTypes.TankUnit, (AbstractUnit)x)));
            expected.AddRange(list.IOs.Where(x => x.SetCost).Select(x => Tuple.Create(UnitCostTypes.IoUnit, (AbstractUnit)x)));
            expected.AddRange(list.OtherUnits.Select(x => Tuple.Create(UnitCostTypes.IoUnit, (AbstractUnit)x)));
            expected.AddRange(list.LocalSupplyDevices.Select(x => Tuple.Create(UnitCostTypes.LocalSupplyDevice, (AbstractUnit)x)));
            // Every unit not named in the CSV keeps a cost row whose total equals the catalogue's
            // TotalCost; the message names the unit that is missing.
            foreach (var item in expected)
            {
                var cost = costs.GetCostSetting(Region.Europe, item.Item1, item.Item2.UnitID);
                Assert.True(cost != null, item.Item2.UnitID);
                Assert.Equal(item.Item2.TotalCost, cost.TotalCost);
            }
            Assert.Contains(expected, x => x.Item2.UnitID == "IO-01");
            Assert.Null(costs.GetCostSetting(Region.Europe, UnitCostTypes.IoUnit, "IO-02"));
            var hydro = costs.GetCostSetting(Region.Europe, UnitCostTypes.HydroUnit, "HU-01");
            Assert.Equal(1300.5 + 160 + 310, hydro.TotalCost);
            Assert.Equal(15.5, costs.GetCostSetting(Region.Europe, UnitCostTypes.LocalSupply, "LD-001").TotalCost);
            // The + 3 covers HU-01, which was left out of expected, plus the two LocalSupply rows
            // from the CSV.
            Assert.Equal(expected.Count + 3, costs.CostSettingList.Count);
            Assert.Equal("Pipe kit", manager.CostSetting.LocalSupplySetting.GetLocalUnitName("LD-001"));
            // LD-001 and LD-003 are taken, so the lowest unused number gives LD-002.
            Assert.Equal("LD-002", manager.CostSetting.LocalSupplySetting.GetLocalNewID());

            var output = Path.Combine(temp, "out.csv");
            // Writes the costs back as CSV and reads them into a new manager; both cost groups
            // must compare equal.
            Assert.True(manager.Write(output));
            var reread = new UnitCostManager();
            reread.Read(output);
            Assert.True(reread.CostSetting.UnitCostSetting.Equals(costs));
            Assert.True(reread.CostSetting.LocalSupplySetting.Equals(manager.CostSetting.LocalSupplySetting));
        }

        [Fact]
        public void OperationHours_ClassifiesEachHour_CountsHoursPerTemperature()
        {
            var calculater = new TemperatureCalculater(MakeProject(), MakeSetting());
            var weather = calculater.SetWeatherTempratureOperation();

            // Per row: Monday 10 h in the heating window is HEATING, and 3 h is NIGHT_SETBACK. The
            // 12 h slot is off, so STOP. 31 Mar is HEATING. 21 °C in February and 10 °C in May are
            // STOP. The July and August rows are COOLING, and 15 °C at night in July is STOP.
            Assert.Equal(new[]
            {
                OperationType.HEATING, OperationType.NIGHT_SETBACK, OperationType.STOP, OperationType.HEATING, OperationType.STOP,
                OperationType.STOP, OperationType.COOLING, OperationType.COOLING, OperationType.COOLING, OperationType.STOP,
            }, weather.Select(x => x.OperationType));
            // Temperatures are rounded to whole degrees: 5.4 → 5, -3.5 → -4, 4.6 → 5, 25.5 → 26.
            Assert.Equal(new[] { 5, -4, 5, 5, 21, 10, 26, 26, 30, 15 }, weather.Select(x => x.Temperature));

            var heating = calculater.GetOperationTotalHour(OperationType.HEATING, weather);
            // Range(-40, 66) means the keys -40..25, with zero counts kept. heating[5] = 2 comes
            // from 2 Jan 10 h and 31 Mar; the 2 Jan 12 h row is STOP and not counted.
            Assert.Equal(Enumerable.Range(-40, 66), heating.Keys);
            Assert.Equal(2, heating[5]);
            Assert.Equal(2, heating.Values.Sum());
            var nsb = calculater.GetOperationTotalHour(OperationType.NIGHT_SETBACK, weather);
            Assert.Equal(1, nsb[-4]);
            Assert.Equal(1, nsb.Values.Sum());
            var cooling = calculater.GetOperationTotalHour(OperationType.COOLING, weather);
            // Range(10, 41) means the keys 10..50. cooling[26] = 2 comes from the 26 and 25.5
            // rows, and the 30 °C row on 31 Aug adds the third hour.
            Assert.Equal(Enumerable.Range(10, 41), cooling.Keys);
            Assert.Equal(2, cooling[26]);
            Assert.Equal(1, cooling[30]);
            Assert.Equal(3, cooling.Values.Sum());
        }

        [Fact]
        public void WaterCurves_Constant_AutoCurveClamped_CalculateDataPerHeatingRange()
        {
            var project = MakeProject();
            // With the auto curve switched on, MakeCaluculateData gives water temperatures that
            // vary with outdoor temperature, checked below.
            project.ConditionSetting.UseAutoCurveCheck = true;
            var calculater = new TemperatureCalculater(project, MakeSetting());

            // Constant curves are clamped by the maximum given: heating 45 stays under 55, and
            // set-back 60 becomes 55. Each map has one key per heating-range degree (66).
            var constant = calculater.ConstantWaterTemprature(OperationType.HEATING, 45, 55);
            Assert.Equal(66, constant.Count);
            Assert.All(constant.Values, x => Assert.Equal(45, x));
            Assert.All(calculater.ConstantWaterTemprature(OperationType.NIGHT_SETBACK, 60, 55).Values, x => Assert.Equal(55, x));
            var cool = calculater.ConstantWaterTemprature(OperationType.COOLING, 18);
            Assert.Equal(Enumerable.Range(10, 41), cool.Keys);
            Assert.All(cool.Values, x => Assert.Equal(18, x));

            // Curve points are interpolated linearly between neighbours. At -15: 70 + (35 − 70) ×
            // 0.5 = 52.5, asserted as 53. At 20: 25 + (10 − 25) × 10/15 = 15, asserted as 20, as
            // is 25 where the point says 10. At -40, below the first point, the result is the
            // maximum, 55.
            var curve = calculater.AutoCurveCalculate(new WaterTemperature(-20, 70), new WaterTemperature(-10, 35), new WaterTemperature(0, 30),
                new WaterTemperature(10, 25), new WaterTemperature(25, 10), 55);
            Assert.Equal(55, curve[-40]);
            Assert.Equal(53, curve[-15]);
            Assert.Equal(35, curve[-10]);
            Assert.Equal(30, curve[0]);
            Assert.Equal(20, curve[20]);
            Assert.Equal(20, curve[25]);

            // One CalculateData per HeatingRange value, each built from the same classified
            // weather.
            var data = calculater.MakeCaluculateData(calculater.SetWeatherTempratureOperation());
            Assert.Equal(Enum.GetValues(typeof(HeatingRange)).Cast<HeatingRange>(), data.Keys);
            var low = data[HeatingRange.LowTemperature];
            var high = data[HeatingRange.HighTemperature];
            Assert.Equal(HeatingRange.HighTemperature, high.HeatingRange);
            // The two ranges get different curves: the low range gives 50 at -40 °C, the high
            // range 45.
            Assert.Equal(50, low.HeatingData[-40].WaterTemperature);
            Assert.Equal(43, low.HeatingData[-25].WaterTemperature);
            Assert.Equal(45, high.HeatingData[-40].WaterTemperature);
            Assert.Equal(40, high.HeatingData[-25].WaterTemperature);
            Assert.Equal(28, low.HeatingData[5].WaterTemperature);
            // TotalHours is filled from the operation-hour counts: 2 heating hours at 5 °C and 1
            // set-back hour at -4 °C.
            Assert.Equal(2, low.HeatingData[5].TotalHours);
            Assert.Equal(27, low.NightSetbackData[-4].WaterTemperature);
            Assert.Equal(1, low.NightSetbackData[-4].TotalHours);
            Assert.Equal(20, low.NightSetbackData[25].WaterTemperature);
            Assert.Equal(18, low.CoolingData[26].WaterTemperature);
            Assert.Equal(2, low.CoolingData[26].TotalHours);
            // Cooling data covers all 41 cooling keys, 10..50.
            Assert.Equal(41, high.CoolingData.Count);
        }

        [Fact]
        public void RunningCosts_RateAndBlockTariffs_AnnualMonthlyWeekly()
        {
            var result = MakeResult();
            var calculater = new CostCalculater(result);
            calculater.SetElectricPrice(MakeTariff(AccountTypes.Uniform, false));
            // Each row's price comes from its weekday/hour step: LOW 0.1, MIDDLE 0.2, HIGH 0.3.
            // The STOP row gets 0.
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.1, 0.3, 0 }, result.WeatherData.Select(x => x.SolvotorPrice));
            var annual = calculater.GetAnuualCosts();
            // Electric cost: 1.5 × 0.1 + 0.8 × 0.2 + 1.5 × 0.3 + 1.5 × 0.1 + 0.4 × 0.3 = 0.15 +
            // 0.16 + 0.45 + 0.15 + 0.12 = 1.03.
            Assert.Equal(1.03, annual[FuelTypes.ELECTRIC], 9);
            // Kerosene cost uses the BL figures at the same prices: 2 × 0.1 + 1.5 × 0.2 + 2 × 0.3
            // + 2 × 0.1 + 1 × 0.3 = 1.6.
            Assert.Equal(1.6, annual[FuelTypes.KEROSENE], 9);
            Assert.Equal(1.03, calculater.GetAnuusalCost(), 9);
            var monthly = calculater.GetMonthlyCost();
            // Only months with rows appear as keys. January is 0.15 + 0.16 + 0.45 = 0.76, February
            // 0.15 and July 0.12; the July STOP row adds nothing.
            Assert.Equal(new[] { 1, 2, 7 }, monthly.Keys);
            Assert.Equal(0.76, monthly[1], 9);
            Assert.Equal(0.15, monthly[2], 9);
            Assert.Equal(0.12, monthly[7], 9);

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // Sets the current culture for the weekly breakdown; the finally block restores it
                // so later tests see the original culture.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                // With Monday as the first day, 2 and 3 Jan fall in week 2, 6 Feb in week 7 and 3
                // Jul in week 28. The 52 weekly values add up to the annual 1.03.
                var weekly = calculater.GetWeeklyCost(new GregorianCalendar(), DayOfWeek.Monday);
                Assert.Equal(Enumerable.Range(1, 52), weekly.Keys);
                Assert.Equal(0.76, weekly[2], 9);
                Assert.Equal(0.15, weekly[7], 9);
                Assert.Equal(0.12, weekly[28], 9);
                Assert.Equal(1.03, weekly.Values.Sum(), 9);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            var blockResult = MakeResult();
            var block = new CostCalculater(blockResult);
            block.SetElectricPrice(MakeTariff(AccountTypes.Uniform, true));
            // With the block tariff on, the heating rows take the tier-2 prices 0.15, 0.25 and
            // 0.35. The cooling row is asserted at 0.3.
            Assert.Equal(new[] { 0.15, 0.25, 0.35, 0.15, 0.3, 0 }, blockResult.WeatherData.Select(x => x.SolvotorPrice));
            var blockAnnual = block.GetAnuualCosts();
            // 1.5 × 0.15 + 0.8 × 0.25 + 1.5 × 0.35 + 1.5 × 0.15 + 0.4 × 0.3 = 1.295. Kerosene: 2 ×
            // 0.15 + 1.5 × 0.25 + 2 × 0.35 + 2 × 0.15 + 1 × 0.3 = 1.975. January: 0.225 + 0.2 +
            // 0.525 = 0.95.
            Assert.Equal(1.295, blockAnnual[FuelTypes.ELECTRIC], 9);
            Assert.Equal(1.975, blockAnnual[FuelTypes.KEROSENE], 9);
            Assert.Equal(0.95, block.GetMonthlyCost()[1], 9);

            var missingHourTariff = MakeTariff(AccountTypes.Uniform, false);
            // Removing the Monday 10 h slot leaves both Monday 10 h rows (2 Jan and 6 Feb) priced
            // 0 rather than failing, under both the rate and the block path.
            missingHourTariff.RateChargeTypeSetting.AccountInformationList.RemoveAll(x => x.SpecifiedDay == DayOfWeek.Monday && x.SpecifiedTime == 10);
            var missingHour = MakeResult();
            new CostCalculater(missingHour).SetElectricPrice(missingHourTariff);
            Assert.Equal(new[] { 0, 0.2, 0.3, 0, 0.3, 0 }, missingHour.WeatherData.Select(x => x.SolvotorPrice));
            missingHourTariff.BlockChargeTypeSetting.UseCheck = true;
            var missingHourBlock = MakeResult();
            new CostCalculater(missingHourBlock).SetElectricPrice(missingHourTariff);
            Assert.Equal(new[] { 0, 0.25, 0.35, 0, 0.3, 0 }, missingHourBlock.WeatherData.Select(x => x.SolvotorPrice));
        }

        [Fact]
        public void OtherFuels_CapacityFeeAndCo2()
        {
            var fuels = new OtherFuelEntity();
            // Sets all six fuels to the same efficiency, output energy, price and CO2 factor, so
            // only each fuel's own formula differs.
            var all = new EnergyTemplateEntity[] { fuels.Electricity, fuels.Gas, fuels.Oil, fuels.Wood, fuels.Coal, fuels.WoodPellets };
            foreach (var fuel in all)
            {
                fuel.Efficiency = 80;
                fuel.OutputEnergy = 10;
                fuel.Price = 0.9;
                fuel.Co2Emission = 0.25;
            }

            // Electricity ignores efficiency: capacity 10000, fee 10000 × 0.9 = 9000, CO2 10000 ×
            // 0.25 = 2500.
            Assert.Equal(10000, fuels.Electricity.CapacityCalculate(10000), 9);
            Assert.Equal(9000, fuels.Electricity.FuelFeeCalculate(10000), 9);
            Assert.Equal(2500, fuels.Electricity.Co2EmissionCalculate(10000), 9);
            // Gas divides by efficiency: 10000 / 0.8 = 12500, then fee 12500 × 0.9 = 11250 and CO2
            // 12500 × 0.25 = 3125.
            Assert.Equal(12500, fuels.Gas.CapacityCalculate(10000), 9);
            Assert.Equal(11250, fuels.Gas.FuelFeeCalculate(10000), 9);
            Assert.Equal(3125, fuels.Gas.Co2EmissionCalculate(10000), 9);
            // These four fuels also divide the fee by OutputEnergy: 12500 / 10 × 0.9 = 1125.
            // Capacity and CO2 match gas.
            foreach (var fuel in new EnergyTemplateEntity[] { fuels.Oil, fuels.Wood, fuels.Coal, fuels.WoodPellets })
            {
                Assert.Equal(12500, fuel.CapacityCalculate(10000), 9);
                Assert.Equal(1125, fuel.FuelFeeCalculate(10000), 9);
                Assert.Equal(3125, fuel.Co2EmissionCalculate(10000), 9);
            }

            // Zero efficiency gives 0 for capacity and fee, with no division error.
            foreach (var fuel in all.Skip(1))
            {
                fuel.Efficiency = 0;
                Assert.Equal(0, fuel.CapacityCalculate(10000));
                Assert.Equal(0, fuel.FuelFeeCalculate(10000));
            }
            // 10000 / 0.9 × 0.08 ≈ 888.89.
            fuels.Gas.Efficiency = 90;
            fuels.Gas.Price = 0.08;
            Assert.Equal(888.89, fuels.Gas.FuelFeeCalculate(10000), 2);
        }

        #endregion

        #region branches the jobs rest on

        [Fact]
        public void SettingComponents_CloneIsEqualAndDeep()
        {
            // Each Clone must compare equal at first. Editing a nested list item or field of the
            // copy must then break equality and leave the original unchanged.
            var expense = new ElectricityExpenseSettingEntity(true);
            var expenseCopy = expense.Clone();
            Assert.True(expenseCopy.Equals(expense));
            expenseCopy.RateChargeTypeSetting.AccountInformationList[0].AccountStep = AccountStepTypes.HIGH;
            Assert.False(expenseCopy.Equals(expense));
            Assert.Equal(AccountStepTypes.NONE, expense.RateChargeTypeSetting.AccountInformationList[0].AccountStep);

            var nsb = new NightSetBackSettingEntity(true);
            var nsbCopy = nsb.Clone();
            // The == and != operators compare content here, since the copy is a different object
            // yet compares equal.
            Assert.True(nsbCopy == nsb);
            nsbCopy.NightSetBackList[0].NightSetBack = NightSetBackTypes.None;
            Assert.True(nsbCopy != nsb);

            var cost = new CostSettingEntity();
            var costCopy = cost.Clone();
            Assert.True(costCopy == cost);
            costCopy.UnitCostSetting.CostSettingList[0].EquipmentCost += 1;
            Assert.False(costCopy.Equals(cost));

            var fuel = new OtherFuelEntity();
            var fuelCopy = fuel.Clone();
            Assert.True(fuelCopy.Equals(fuel));
            fuelCopy.Gas.Price = 1;
            Assert.False(fuelCopy.Equals(fuel));
            // Electricity's Clone is cast back to ElectricityEnergyEntity. InitialCost takes part
            // in its Equals.
            var electricityCopy = (ElectricityEnergyEntity)fuel.Electricity.Clone();
            electricityCopy.InitialCost += 1;
            Assert.False(electricityCopy.Equals(fuel.Electricity));

            var unit = new UnitEntity();
            var unitCopy = unit.Clone();
            Assert.True(unitCopy == unit);
            unitCopy.Energy.Unit = EnergySetting.KbtuH;
            Assert.True(unitCopy != unit);
            // The currency list is copied, so adding to the copy leaves the original list empty.
            unitCopy.OtherCurrencyList.Add("USD");
            Assert.Empty(unit.OtherCurrencyList);

            // Cloning the application setting also copies its settings; the original keeps the
            // default set-back temperature of 5.0.
            var app = new ApplicationSettingEntity();
            app.SettingCollection.Add(new SettingEntity(0));
            var appCopy = app.Clone();
            appCopy.ShowSetting.NightSetBackSetting.NightSetBackTemperature = 2;
            Assert.Equal(5.0, app.ShowSetting.NightSetBackSetting.NightSetBackTemperature);
        }

        [Fact]
        public void SettingComponents_OrderByTheFirstDifferingKey()
        {
            // Account slots order by day first, so Monday sorts before Tuesday at the same hour.
            // Tiers order by QuantityConsumedStart when their ends are equal.
            var monday = new AccountInformationEntity { SpecifiedDay = DayOfWeek.Monday, SpecifiedTime = 1 };
            var tuesday = new AccountInformationEntity { SpecifiedDay = DayOfWeek.Tuesday, SpecifiedTime = 1 };
            Assert.True(monday.CompareTo(tuesday) < 0);
            var first = new QuantityConsumedAccountEntity { QuantityConsumedStart = 0, QuantityConsumedEnd = 100 };
            var second = new QuantityConsumedAccountEntity { QuantityConsumedStart = 1, QuantityConsumedEnd = 100 };
            Assert.True(first.CompareTo(second) < 0);
        }

        [Theory]
        [InlineData(0, 3, "##0", "nnn", 1)]
        [InlineData(2, 3, "##0.00", "nnn.nn", 0.01)]
        [InlineData(1, 7, "#,###,##0.0", "n,nnn,nnn.n", 0.1)]
        public void UnitDisplay_FormatMaskIncrement(int digits, int integerDigits, string format, string mask, double increment)
        {
            // DigitSetting is the number of decimals. For 1 decimal and 7 integer digits the
            // format is "#,###,##0.0", the mask "n,nnn,nnn.n" and the step 0.1.
            var unit = new UnitCapacityEntity { DigitSetting = digits };
            Assert.Equal(format, unit.MakeFormat(integerDigits));
            Assert.Equal(mask, unit.MakeMask(integerDigits));
            Assert.Equal(increment, unit.MakeIncrement(), 9);
        }

        [Fact]
        public void UnitDisplay_UnitStrings()
        {
            Assert.Equal("€", new UnitCurrencyEntity().UnitString);
            Assert.Equal("£", new UnitCurrencyEntity { Unit = CurrencySetting.GBP }.UnitString);
            // A currency value outside the named ones falls back to the Manual text.
            Assert.Equal("CHF", new UnitCurrencyEntity { Unit = (CurrencySetting)99, Manual = "CHF" }.UnitString);
            Assert.Equal("℃", new UnitTemperatureEntity().UnitString);
            Assert.Equal("℉", new UnitTemperatureEntity { Unit = TemperatureSetting.Fahrenheit }.UnitString);
            Assert.Equal("mm", new UnitDiameterEntity().UnitString);
            Assert.Equal("inch", new UnitDiameterEntity { Unit = DiameterSetting.Inch }.UnitString);
            Assert.Equal("kg", new UnitWeightEntity().UnitString);
            Assert.Equal("lbs", new UnitWeightEntity { Unit = WeightSetting.Lbs }.UnitString);
            Assert.Equal("kW", new UnitCapacityEntity().UnitString);
            Assert.Equal("kBTU", new UnitCapacityEntity { Unit = CapacitySetting.Btu }.UnitString);
            Assert.Equal("kWh", new UnitEnergyEntity().UnitString);
            Assert.Equal("kBTU/h", new UnitEnergyEntity { Unit = EnergySetting.KbtuH }.UnitString);
        }

        [Fact]
        public void OperationHours_AllYearAndNightSetBackSwitches()
        {
            var project = MakeProject();
            // All-year mode with set-back off: the 3 h rows (set-back in January, 15 °C in July)
            // and the May row become HEATING, while the 3 Jul row stays COOLING.
            project.ConditionSetting.UseAllYearCheck = true;
            project.ConditionSetting.NightSetBackCheck = false;
            var weather = new TemperatureCalculater(project, MakeSetting()).SetWeatherTempratureOperation();
            Assert.Equal(OperationType.HEATING, weather[1].OperationType);
            Assert.Equal(OperationType.HEATING, weather[5].OperationType);
            Assert.Equal(OperationType.HEATING, weather[9].OperationType);
            Assert.Equal(OperationType.COOLING, weather[6].OperationType);
        }

        [Fact]
        public void CalculateData_ConstantCurve_CappedByEachRangesMaximum_NoCoolingData()
        {
            var project = MakeProject();
            // A constant set temperature of 60 is capped at 55 in the low range but kept at 60 in
            // the high range. High-range set-back is 55.
            project.ConditionSetting.HeatingSetTemperature = 60;
            project.ConditionSetting.UseCooling = false;
            var calculater = new TemperatureCalculater(project, MakeSetting());
            var data = calculater.MakeCaluculateData(calculater.SetWeatherTempratureOperation());
            Assert.All(data[HeatingRange.LowTemperature].HeatingData.Values, x => Assert.Equal(55, x.WaterTemperature));
            Assert.All(data[HeatingRange.HighTemperature].HeatingData.Values, x => Assert.Equal(60, x.WaterTemperature));
            Assert.All(data[HeatingRange.HighTemperature].NightSetbackData.Values, x => Assert.Equal(55, x.WaterTemperature));
            // With cooling off, CoolingData is null rather than an empty map.
            Assert.Null(data[HeatingRange.LowTemperature].CoolingData);
        }

        [Fact]
        public void FlatTariff_RatePathPricesLowAsHigh_BlockPathUsesTierRate()
        {
            var rate = MakeResult();
            var rateCalculater = new CostCalculater(rate);
            // FLAT on the rate path prices the LOW rows like HIGH (0.3) but keeps MIDDLE at 0.2:
            // 1.5 × 0.3 × 3 + 0.8 × 0.2 + 0.4 × 0.3 = 1.63.
            rateCalculater.SetElectricPrice(MakeTariff(AccountTypes.FLAT, false));
            Assert.Equal(new[] { 0.3, 0.2, 0.3, 0.3, 0.3, 0 }, rate.WeatherData.Select(x => x.SolvotorPrice));
            Assert.Equal(1.63, rateCalculater.GetAnuusalCost(), 9);

            var block = MakeResult();
            var blockCalculater = new CostCalculater(block);
            // FLAT with blocks gives the LOW rows the tier-2 Rate 0.6: 0.9 + 0.2 + 0.525 + 0.9 +
            // 0.12 = 2.645.
            blockCalculater.SetElectricPrice(MakeTariff(AccountTypes.FLAT, true));
            Assert.Equal(new[] { 0.6, 0.25, 0.35, 0.6, 0.3, 0 }, block.WeatherData.Select(x => x.SolvotorPrice));
            Assert.Equal(2.645, blockCalculater.GetAnuusalCost(), 9);
        }

        [Fact]
        public void LocalSupplyUnits_NewIdUpdateDelete()
        {
            var setting = new LocalSupplyUnitSettingEntity();
            // New IDs take the lowest unused number from LD-001. Update and Delete find units by
            // EquipmentID and return false when none matches.
            Assert.Equal("LD-001", setting.GetLocalNewID());
            setting.Add(new LocalSupplyUnitEntity { EquipmentID = "LD-001", EquipmentName = "A" });
            setting.Add(new LocalSupplyUnitEntity { EquipmentID = "LD-003", EquipmentName = "C" });
            Assert.Equal("LD-002", setting.GetLocalNewID());
            Assert.True(setting.Update(new LocalSupplyUnitEntity { EquipmentID = "LD-003", EquipmentName = "C2" }));
            Assert.Equal("C2", setting.GetLocalUnitName("LD-003"));
            Assert.False(setting.Update(new LocalSupplyUnitEntity { EquipmentID = "LD-050", EquipmentName = "X" }));
            Assert.True(setting.Delete(new LocalSupplyUnitEntity { EquipmentID = "LD-001" }));
            Assert.Equal(string.Empty, setting.GetLocalUnitName("LD-001"));
            Assert.Equal("LD-001", setting.GetLocalNewID());
            // With every ID from LD-001 to LD-100 taken, GetLocalNewID returns an empty string.
            for (int i = 1; i <= 100; i++)
            {
                setting.Add(new LocalSupplyUnitEntity { EquipmentID = string.Format("LD-{0:000}", i) });
            }
            Assert.Equal(string.Empty, setting.GetLocalNewID());
        }

        #endregion

        #region regressions

        [Fact]
        public void UnitList_WriteRead_KeepsSetCostAndVisibledTrue()
        {
            var manager = new UnitManager();
            manager.Read(AppUtils.GetAppPath());
            // Write needs the target folder to exist, so it is created from GetFullPath first. The
            // reread list must keep SetCost and Visibled as they were.
            Directory.CreateDirectory(Path.GetDirectoryName(manager.GetFullPath(temp)));
            Assert.True(manager.Write(temp));
            var reread = new UnitManager();
            Assert.True(reread.Read(temp));
            var list = reread.UnitListCollection.Single();
            Assert.True(list.GetIO("IO-01").SetCost);
            Assert.False(list.GetIO("IO-02").SetCost);
            Assert.True(list.GetLocalSupplyDevice("LS-01").Visibled);
        }

        [Fact]
        public void UnitCostCsv_ReadUnderCommaDecimalCulture()
        {
            var csv = Path.Combine(temp, "cost.csv");
            File.WriteAllText(csv, CostCsv);
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // Under a comma-decimal culture, "1300.5" in the CSV must still read as 1300.5.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var manager = new UnitCostManager();
                manager.Read(csv);
                Assert.Equal(1300.5, manager.CostSetting.UnitCostSetting.GetCostSetting(Region.Europe, UnitCostTypes.HydroUnit, "HU-01").EquipmentCost);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BlockTariffUpdate_EditsTheTierWithTheSameNo()
        {
            var block = new BlockChargeTypeSettingEntity();
            for (int i = 1; i <= 3; i++)
            {
                block.Add(new QuantityConsumedAccountEntity { No = i, QuantityConsumedStart = i * 100, QuantityConsumedEnd = i * 100 + 99, Rate = i });
            }
            // Update finds the tier by No and changes its bounds. Rate stays 2 even though the
            // update object carries 0.
            Assert.True(block.Update(new QuantityConsumedAccountEntity { No = 2, QuantityConsumedStart = 150, QuantityConsumedEnd = 250 }));
            Assert.Equal(new[] { 100d, 150, 300 }, block.QuantityConsumedAccountList.Select(x => x.QuantityConsumedStart));
            Assert.Equal(new[] { 199d, 250, 399 }, block.QuantityConsumedAccountList.Select(x => x.QuantityConsumedEnd));
            Assert.Equal(2, block.QuantityConsumedAccountList[1].Rate);

            // Deleting by a clone matches on content. The remaining tiers keep their Nos 2 and 3
            // and are not renumbered.
            Assert.True(block.Delete(block.QuantityConsumedAccountList[0].Clone()));
            Assert.Equal(new[] { 2, 3 }, block.QuantityConsumedAccountList.Select(x => x.No));
        }

        #endregion
    }
}
