/*
 * Parses a string as a double using en-US rules, so a period is the decimal separator whatever the
 * current culture is.
 */
using System;
using System.Globalization;

namespace ValriNex.Extensions
{
    public static class StringExtensions
    {
        // 文字列を指定したカルチャの値に変換して返す
        public static Double ConvertToDouble(this string self)
        {
            return Double.Parse(self, NumberStyles.Float, CultureInfo.CreateSpecificCulture("en-US"));
        }
    }
}
