/*
 * Copies per-city weather CSV files between a data folder set in app settings and a user folder,
 * using the shared country/city collection to find file names. Export writes a CSV template or the
 * files for one city, for all cities of one country, or for all cities of all countries. Each
 * wider case calls the narrower ExportFile overload until it reaches the single-city copy. Import
 * checks a semicolon-separated file, registers the city in the collection and copies the file into
 * the data folder. Export sets FolderPath before any ExportFile overload runs, because they all
 * read that field.
 */
using ValriNex.Common.Utils;
using ValriNex.Extensions;
using ValriNex.Models;
using System;
using System.Linq;
using System.IO;

namespace ValriNex.Drivers.Controller
{
    /// <summary>
    /// Temperature 특성 파일 관리자
    /// </summary>
    public class TemperatureController
    {

        /// Memeber Valiable
        /// <summary>
        /// 도시 정보
        /// </summary>
        private CountryInformationCollection countryCollection = null;
        public TemperatureController(CountryInformationCollection countryCollection)
        {
            this.countryCollection = countryCollection;            
        }

        /// <summary>
        /// 폴더 경로
        /// </summary>
        private string FolderPath;

        /// <summary>
        /// 저장
        /// </summary>
        /// <param name="SelectIndex">선택지 Index</param>
        /// <param name="Country">국가</param>
        /// <param name="City">도시</param>
        /// <param name="Path">폴더경로</param>
        public void Export(TemperatureExportSetting SelectIndex, string Country, string City, string Path)
        {
            // Kept in a field because the ExportFile overloads take no folder argument and read it
            // from here.
            FolderPath = Path;
            switch (SelectIndex)
            {
                // Copies the template set under "csvTemplate" as Template.csv, replacing any file
                // of that name; Country and City are not used in this case.
                case TemperatureExportSetting.CSV:
                    string templatePath = AppUtils.GetAppSettingPath("csvTemplate");
                    string templateTargetPath = System.IO.Path.Combine(FolderPath, "Template.csv");
                    File.Copy(templatePath, templateTargetPath, true);
                    break;
                case TemperatureExportSetting.All:
                    // Fans out to every country, then to every city of each country, ending in the
                    // single-city copy.
                    ExportFile();
                    break;
                case TemperatureExportSetting.Country:
                    ExportFile(Country);
                    break;
                case TemperatureExportSetting.City:
                    ExportFile(Country, City); 
                    break;
            }
        }
        /// <summary>
        /// 파일 저장
        /// </summary>
        private void ExportFile()
        {
            foreach (var item in countryCollection.Country) 
            {
                ExportFile(item.CountryName);
            }
        }

        /// <summary>
        /// 파일 저장
        /// </summary>
        /// <param name="countryName">국가명</param>
        private void ExportFile(string countryName)
        {
            // The country name must be registered, because the lookup result is used without a
            // null check.
            foreach (var item in countryCollection.GetCountryInformation(countryName).City) 
            {
                ExportFile(countryName, item.CityName);
            }
        }

        /// <summary>
        /// 파일 저장
        /// </summary>
        /// <param name="countryName">국가명</param>
        /// <param name="cityName">도시명</param>
        private void ExportFile(string countryName, string cityName)
        {
            var cityInformation = countryCollection.GetCountryInformation(countryName).GetCityInformation(cityName);
            // Only the city lookup is checked; an unknown city raises a plain Exception.
            if (cityInformation == null)
            {
                // null 이면 오류 출력
                throw new Exception();
            }
            // Source and target both use the city's FileName plus ".csv", so FileName "X" copies
            // X.csv from the data folder to FolderPath, replacing any existing copy.
            string FilePath = Path.Combine(AppUtils.GetAppSettingPath("WeatherData"), cityInformation.FileName + ".csv");   // 파일 Path
            string TargetPath = Path.Combine(FolderPath, cityInformation.FileName + ".csv");   // 파일 Path
            File.Copy(FilePath, TargetPath, true);
        }

        /// <summary>
        /// 불러오기 (csv)
        /// </summary>
        public void Import(string Country, string City, string Filepath)
        {
            // All lines are read before the collection changes, so a line that fails to parse
            // throws and leaves the collection and data folder untouched.
            using (StreamReader sr = new StreamReader(Filepath))
            {
                while (sr.EndOfStream == false)
                {
                    // Each line needs a timestamp field and a temperature field separated by ';';
                    // a line with no ';' throws on str[1].
                    string[] str = sr.ReadLine().Split(';');
                    // A comma in the temperature field ends the import at once: nothing is
                    // registered or copied.
                    if (str[1].Contains(","))
                    {
                        return;
                    }
                    TemperatureEntity temperature = new TemperatureEntity();
                    // Uses fixed positions, so "01/15 13:00" gives Month 1, Day 15 and Hour 13;
                    // the separator characters are not checked.
                    temperature.Month = int.Parse(str[0].Substring(0, 2));
                    temperature.Day = int.Parse(str[0].Substring(3, 2));
                    temperature.Hour = int.Parse(str[0].Substring(6, 2));
                    // The same parsed value fills both the average and the used temperature.
                    temperature.AverageTemp = str[1].ConvertToDouble();
                    temperature.UseTemp = str[1].ConvertToDouble();
                }
            }


            // Default name for a new city, e.g. Country "A" and City "B" give "0_Import_A_B.csv".
            string filename = "0_Import_" + Country + "_" + City + ".csv";
            // If the country exists but the city does not, the default name is kept and the city
            // is just added.
            if (countryCollection.GetCountryInformation(Country) == null)
            {
                countryCollection.Country.Add(new CountryInformationEntity(Country));
            }
            else if (countryCollection.GetCityInformation(Country, City) != null)
            {
                // An existing city keeps its registered FileName, so its data file is overwritten.
                // Its entry is removed before being added again, so the city is not listed twice.
                filename = countryCollection.GetCountryInformation(Country).City.FirstOrDefault(x => x.CityName == City).FileName + ".csv";
                countryCollection.GetCountryInformation(Country).RemoveCityInformation(City);
            }

            // Stored without the extension because export appends ".csv".
            CityInformationEntity a = new CityInformationEntity(City, Path.GetFileNameWithoutExtension(filename));
            
            countryCollection.GetCountryInformation(Country).City.Add(a);

            // Joined by plain concatenation, so the "WeatherData" setting must end with a
            // directory separator for the file to land inside that folder.
            string outPath = AppUtils.GetAppSettingPath("WeatherData") + filename;

            File.Copy(Filepath, outPath, true);

        }

    }
}
