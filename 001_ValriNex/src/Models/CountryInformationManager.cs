/*
 * Reads the semicolon-separated weather file at Path into TemperatureEntity records, one for each
 * line that parses. The result is returned typed as object, so callers must cast it to
 * List<TemperatureEntity>. The parameterless constructor leaves Path null, and StreamReader then
 * throws.
 */
using ValriNex.Extensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace ValriNex.Models
{
    public class CountryInformationManager
    {
        /// <summary>
        /// パス
        /// </summary>
        string Path { get; set; }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public CountryInformationManager() { }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        /// <param name="path">パス</param>
        public CountryInformationManager(string path)
        {
            Path = path;
        }

        /// <summary>
        /// データの呼び出し
        /// </summary>
        /// <returns></returns>
        public object Read()
        {
            List<TemperatureEntity> temperatures = new List<TemperatureEntity>();
            using (StreamReader sr = new StreamReader(Path))
            {
                while (!sr.EndOfStream)
                {
                    string[] data = sr.ReadLine().Split(';');
                    // Any exception while parsing a line, such as a field that is too short or a
                    // non-numeric value, is swallowed, and that line is skipped.
                    try
                    {
                        // The first field is read by fixed character positions: characters 0-1
                        // give the month, 3-4 the day and 6-7 the hour. For example, a field such
                        // as 03/15 07 gives month 3, day 15 and hour 7.
                        TemperatureEntity temp = new TemperatureEntity()
                        {
                            Month = int.Parse(data[0].Substring(0, 2)),
                            Day = int.Parse(data[0].Substring(3, 2)),
                            Hour = int.Parse(data[0].Substring(6, 2)),
                        };

                        // A line with four or more fields is a peak row holding min, max and
                        // average. Otherwise the second field is the average and IsPeak is false.
                        if (data.Length > 3)
                        {
                            temp.MinTemp = data[1].ConvertToDouble();
                            temp.MaxTemp = data[2].ConvertToDouble();
                            temp.AverageTemp = data[3].ConvertToDouble();
                            temp.IsPeak = true;
                        }
                        else
                        {
                            temp.AverageTemp = data[1].ConvertToDouble();
                            temp.IsPeak = false;
                        }
                        temp.UseTemp = temp.AverageTemp;
                        temperatures.Add(temp);
                    }
                    catch (Exception) { }
                }

            }
            return temperatures;
        }
    }
}
