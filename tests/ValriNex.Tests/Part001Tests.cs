/*
 * Covers the ValriNex data layer against real files. This means project files in a temp folder,
 * the shipped daily patterns, country list and weather CSVs, the NLog tracer, the rounding and
 * date-window extensions, and the per-user preference, proxy and link files. Part001Tests need
 * only the temp folder from TempFolderTests. Part001EnvironmentTests point XDG_DATA_HOME into that
 * folder for each test and restore it in Dispose. They sit in a named collection, so their tests
 * run one after another. One of them overwrites the bin-folder Link.xml and writes the saved bytes
 * back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValriNex.Common;
using ValriNex.Common.Utils;
using ValriNex.Extensions;
using ValriNex.Manager;
using ValriNex.Models;
using Xunit;

namespace ValriNex.Tests
{
    /// <summary>
    /// Part 001 jobs that only use temp folders and the shipped data files.
    /// </summary>
    public class Part001Tests : TempFolderTests
    {
        /// <summary>
        /// Creating the same project twice adds _1 to the second file name, and the name con gets a
        /// leading underscore. MakeFileName strips the slash from a/b and cuts a 45-character name
        /// to 40 characters before adding .est. Read lists the three valid projects and skips
        /// broken.est, which is not XML, and ReadProject on that file returns null rather than
        /// throwing. The combined ReportOutputType flags must survive a round trip.
        /// </summary>
        [Fact]
        public void ProjectFiles_CreateListReadWrite_FileNameRules_SkipUnreadable()
        {
            var manager = new ProjectManager();
            var project = new Project(DateTime.Today, "user") { ProjectName = "Smith house" };
            project.ReportOutputType = ReportOutputType.Section1 | ReportOutputType.Section15;

            var first = manager.Create(project, temp);
            var second = manager.Create(project, temp);
            Assert.Equal("Smith house.est", Path.GetFileName(first));
            Assert.Equal("Smith house_1.est", Path.GetFileName(second));
            Assert.Equal("_con.est", Path.GetFileName(manager.Create(new Project(DateTime.Today, "user") { ProjectName = "con" }, temp)));
            Assert.Equal("ab.est", manager.MakeFileName("a/b", new string[0]));
            Assert.Equal(new string('x', 40) + ".est", manager.MakeFileName(new string('x', 45), new string[0]));
            File.WriteAllText(Path.Combine(temp, "broken.est"), "not xml");

            var list = manager.Read(temp);
            Assert.Equal(3, list.Count);
            Assert.Contains(list, x => x.FilePath == second);

            var read = manager.ReadProject(first);
            Assert.Equal(ReportOutputType.Section1 | ReportOutputType.Section15, read.ReportOutputType);
            // FilePath is set before Write so the save goes back to the first file.
            read.FilePath = first;
            read.CustomerName = "Mrs Smith";
            manager.Write(read);
            Assert.Equal("Mrs Smith", manager.ReadProject(first).CustomerName);
            Assert.Null(manager.ReadProject(Path.Combine(temp, "broken.est")));
        }

        /// <summary>
        /// Every Household value must have a pattern that lists every UsageType in enum order, each
        /// with positive consumption and water temperature. One person gets VolumeTank.L150 and
        /// five persons get VolumeTank.L300.
        /// </summary>
        [Fact]
        public void DailyPatterns_ReadShipped_GetPatternByHousehold()
        {
            var patterns = new DailyPatternManager().Read<DailyPatternCollection>();

            foreach (Household household in Enum.GetValues(typeof(Household)))
            {
                var pattern = patterns.GetPattern(household);
                Assert.Equal(Enum.GetValues(typeof(UsageType)).Cast<UsageType>(), pattern.UsagePatterns.Select(x => x.UsageType));
                Assert.All(pattern.UsagePatterns, x => Assert.True(x.Consumption > 0 && x.WaterTemperature > 0));
            }
            Assert.Equal(VolumeTank.L150, patterns.GetPattern(Household.Person1).VolumeTank);
            Assert.Equal(VolumeTank.L300, patterns.GetPattern(Household.Person5).VolumeTank);
        }

        /// <summary>
        /// The shipped country list has two countries with one city each, and asking for a city
        /// under the wrong country gives null. Each shipped weather CSV has 8760 rows, one per hour
        /// of a 365-day year. No London row is flagged as peak, while every Berlin row is, with min
        /// ≤ average ≤ max and UseTemp equal to the average. Berlin's January average must also be
        /// below its July average.
        /// </summary>
        [Fact]
        public void WeatherData_BothCsvForms_HeaderSkipped_CountryQueries()
        {
            var countries = new GenericXmlSerializer<CountryInformationCollection>()
                .ReadObject(Path.Combine(AppUtils.GetAppPath(), "Data", "CountryInformation.xml"));
            Assert.Equal(new[] { "Germany", "UK" }, countries.GetCountryNames());
            Assert.Equal(new[] { "Berlin", "London" }, countries.GetAllCityNames());
            Assert.Equal(new[] { "London" }, countries.GetCityNames("UK"));
            Assert.Equal(2, countries.GetCityCount());
            Assert.Null(countries.GetCityInformation("UK", "Berlin"));

            // Builds the CSV path from the city's FileName plus .csv inside the WeatherData
            // setting folder.
            List<TemperatureEntity> Read(string country, string city)
            {
                var file = countries.GetCityInformation(country, city).FileName + ".csv";
                return (List<TemperatureEntity>)new CountryInformationManager(Path.Combine(AppUtils.GetAppSettingPath("WeatherData"), file)).Read();
            }

            var london = Read("UK", "London");
            Assert.Equal(8760, london.Count);
            Assert.All(london, x => Assert.False(x.IsPeak));
            var berlin = Read("Germany", "Berlin");
            Assert.Equal(8760, berlin.Count);
            Assert.All(berlin, x => Assert.True(x.IsPeak && x.MinTemp <= x.AverageTemp && x.AverageTemp <= x.MaxTemp && x.UseTemp == x.AverageTemp));
            Assert.True(berlin.Where(x => x.Month == 1).Average(x => x.AverageTemp) < berlin.Where(x => x.Month == 7).Average(x => x.AverageTemp));

            // A hand-written file with a header line checks that the header is skipped. It also
            // checks that a row yields month, day and hour from its date field and reads the three
            // temperatures in Min;Max;Average order.
            var csv = Path.Combine(temp, "header.csv");
            File.WriteAllLines(csv, new[] { "Date;Min;Max;Average", "12/31 23:00;-1.5;2.5;0.5" });
            var entity = Assert.Single((List<TemperatureEntity>)new CountryInformationManager(csv).Read());
            Assert.Equal((12, 31, 23, -1.5, 2.5, 0.5), (entity.Month, entity.Day, entity.Hour, entity.MinTemp, entity.MaxTemp, entity.AverageTemp));
        }

        /// <summary>
        /// Routes NLog into a memory target with a message-only layout. An exception with an inner
        /// one logs two entries, outer then inner. An AggregateException logs only its inner
        /// exceptions, in order, and not its own message. The configuration is cleared in finally
        /// so later tests do not log into this target.
        /// </summary>
        [Fact]
        public void Tracer_LogsInnerExceptions_UnwrapsAggregate()
        {
            var target = new NLog.Targets.MemoryTarget { Layout = "${message}" };
            var config = new NLog.Config.LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            NLog.LogManager.Configuration = config;
            try
            {
                Tracer.Write(new InvalidOperationException("outer", new ArgumentException("inner")));
                Assert.Equal(2, target.Logs.Count);
                Assert.Contains("outer", target.Logs[0]);
                Assert.Contains("inner", target.Logs[1]);

                target.Logs.Clear();
                Tracer.Write(new AggregateException("all", new TimeoutException("first"), new FormatException("second")));
                Assert.Equal(2, target.Logs.Count);
                Assert.Contains("first", target.Logs[0]);
                Assert.Contains("second", target.Logs[1]);
                Assert.DoesNotContain(target.Logs, x => x.Contains("all"));
            }
            finally
            {
                NLog.LogManager.Configuration = null;
            }
        }

        /// <summary>
        /// For negative values too, RoundUp moves away from zero and RoundDown toward it: -1.21
        /// rounds up to -1.3 and -1.29 rounds down to -1.2. RoundHalf takes 1.25 to 1.3, while
        /// RoundJis takes it to 1.2. RoundHalfToInteger ignores digits and rounds halves away from
        /// zero, so 2.5 gives 3 and -2.5 gives -3. The comparison to 10 decimal places absorbs
        /// binary fraction error.
        /// </summary>
        [Theory]
        [InlineData("RoundUp", 1.21, 1, 1.3)]
        [InlineData("RoundUp", -1.21, 1, -1.3)]
        [InlineData("RoundDown", 1.29, 1, 1.2)]
        [InlineData("RoundDown", -1.29, 1, -1.2)]
        [InlineData("RoundHalf", 1.25, 1, 1.3)]
        [InlineData("RoundHalf", -1.25, 1, -1.3)]
        [InlineData("RoundHalf", 1.24, 1, 1.2)]
        [InlineData("RoundJis", 1.25, 1, 1.2)]
        [InlineData("RoundHalfToInteger", 2.5, 0, 3)]
        [InlineData("RoundHalfToInteger", -2.5, 0, -3)]
        [InlineData("RoundHalfToInteger", -2.4, 0, -2)]
        public void Rule_RoundingExtensions(string method, double value, int digits, double expected)
        {
            double actual;
            switch (method)
            {
                case "RoundUp": actual = value.RoundUp(digits); break;
                case "RoundDown": actual = value.RoundDown(digits); break;
                case "RoundHalf": actual = value.RoundHalf(digits); break;
                case "RoundJis": actual = value.RoundJis(digits); break;
                default: actual = value.RoundHalfToInteger(); break;
            }
            Assert.Equal(expected, actual, 10);
        }

        /// <summary>
        /// IsBetween is given two windows, Jan 1 to Mar 31 and Oct 1 to Dec 31, and both bounds are
        /// inclusive. Mar 31 counts only at midnight, so 01:00 that day falls outside, and mid-June
        /// lies between the windows.
        /// </summary>
        [Theory]
        [InlineData("2019-01-01 00:00", true)]
        [InlineData("2019-03-31 00:00", true)]
        [InlineData("2019-03-31 01:00", false)]
        [InlineData("2019-06-15 12:00", false)]
        [InlineData("2019-10-01 00:00", true)]
        [InlineData("2019-12-31 00:00", true)]
        public void Rule_IsBetween_InclusiveBounds_TwoWindows(string date, bool expected)
        {
            var source = DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(expected, source.IsBetween(new DateTime(2019, 1, 1), new DateTime(2019, 3, 31), new DateTime(2019, 10, 1), new DateTime(2019, 12, 31)));
        }
    }

    /// <summary>
    /// Part 001 jobs that change the per-user folder (process environment) or the bin-folder Link.xml.
    /// </summary>
    [Collection("Part001 environment")]
    public class Part001EnvironmentTests : TempFolderTests
    {
        /// <summary>
        /// Captured when the test object is built, so Dispose can put back whatever value the
        /// process had, including null.
        /// </summary>
        private readonly string oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public Part001EnvironmentTests()
        {
            // LocalApplicationData is $XDG_DATA_HOME on Linux: keep the real profile untouched; a folder not there yet, as for a new user
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(temp, "local"));
        }

        /// <summary>
        /// Restores the variable so later tests in the process resolve the real per-user folder
        /// again.
        /// </summary>
        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldXdg);
            base.Dispose();
        }

        /// <summary>
        /// With no Preference.xml yet, Load returns en/UK and writes the file; the StartsWith check
        /// proves the path lands under the redirected temp folder. Each step uses a new
        /// LanguageManager, so the reloaded values must come from the file.
        /// </summary>
        [Fact]
        public void LanguagePreference_CreatedOnFirstLoad_SavedAndReloaded()
        {
            var first = new LanguageManager().Load();
            Assert.Equal(("en", "UK"), (first.Language, first.LanguegeCountry));
            var file = Path.Combine(AppUtils.GetLocalUsersAppDataPath(), "Preference.xml");
            Assert.StartsWith(temp, file);
            Assert.True(File.Exists(file));

            new LanguageManager().Save(new LanguageEntity { Language = "de-AT", LanguegeCountry = "Austria" });
            var reloaded = new LanguageManager().Load();
            Assert.Equal(("de-AT", "Austria"), (reloaded.Language, reloaded.LanguegeCountry));
        }

        /// <summary>
        /// The defaults have proxy use off and an empty, not null, address, and the first Load
        /// creates ProxySetting.xml in the per-user folder.
        /// </summary>
        [Fact]
        public void ProxySettings_DefaultsThenSaveAndLoad()
        {
            var first = new ProxySettingManager().Load();
            Assert.False(first.UseProxySetting);
            Assert.Equal("", first.Address);
            Assert.True(File.Exists(Path.Combine(AppUtils.GetLocalUsersAppDataPath(), "ProxySetting.xml")));

            new ProxySettingManager().Save(new ProxySetting { UseProxySetting = true, UseType = ProxySettingType.Manual, Address = "proxy.local", Port = "8080", UserID = "me" });
            var reloaded = new ProxySettingManager().Load();
            Assert.Equal((true, ProxySettingType.Manual, "proxy.local", "8080", "me"), (reloaded.UseProxySetting, reloaded.UseType, reloaded.Address, reloaded.Port, reloaded.UserID));
        }

        /// <summary>
        /// With the file deleted, Read gives three default links. After the middle link is removed
        /// and one is added, a fresh manager must read back the same order and the new URL. The
        /// shipped bytes are saved first and written back in finally, because this file is shared
        /// with the rest of the run.
        /// </summary>
        [Fact]
        public void Links_DefaultsWithoutFile_RoundTrip()
        {
            var path = AppUtils.GetAppSettingPath("Link");
            var shipped = File.ReadAllBytes(path);
            try
            {
                File.Delete(path);
                var defaults = new LinkManager().Read();
                Assert.Equal(new[] { "Electricity cost EU", "Gas cost EU", "Fuel Oil cost EU" }, defaults.Select(x => x.Name));

                defaults.RemoveAt(1);
                defaults.Add(new Link { Name = "Own", URL = "https://example.org/" });
                new LinkManager().Write(defaults);
                var reloaded = new LinkManager().Read();
                Assert.Equal(new[] { "Electricity cost EU", "Fuel Oil cost EU", "Own" }, reloaded.Select(x => x.Name));
                Assert.Equal("https://example.org/", reloaded[2].URL);
            }
            finally
            {
                File.WriteAllBytes(path, shipped);
            }
        }
    }
}
