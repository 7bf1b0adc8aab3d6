/*
 * Clamps doubles to bounds and rounds them to a number of decimal digits. Rounding scales by a
 * power of ten, applies Floor or Ceiling, and scales back. The up, down and half variants pick
 * Floor or Ceiling by sign so that negative values mirror positive ones.
 */
using System;
using System.Globalization;

namespace ValriNex.Extensions
{
    public static class DoubleExtensions
    {
        // 指定の値以下に丸める
        public static Double WithInUpper(this Double self, Double max)
        {
            // 指定した値より大きければ指定の値を返す
            return self > max
                ? max
                : self;
        }

        // 指定の値以上に丸める
        public static Double WithInLower(this Double self, Double min)
        {
            // 指定した値より小さければ指定の値を返す
            return self < min
                ? min
                : self;
        }

        // 指定の範囲内に丸める
        public static Double WithIn(this Double self, Double max, Double min)
        {
            // WithIn takes max before min, and a reversed pair throws; equal bounds are allowed
            // and return that value.
            if (max < min)
            {
                throw new ArgumentException(
                    string.Format("Max[{0}]とMin[{1}]の指定に誤りがあります。", max, min)
                );
            }
            return self
                .WithInUpper(max)
                .WithInLower(min);
        }

        // 小数の切り上げ
        public static double RoundUp(this double value, int digits)
        {
            var p = Math.Pow(10, digits);
            // Rounds away from zero: 1.231 with 2 digits gives Ceiling(123.1)/100 = 1.24, and
            // -1.231 gives Floor(-123.1)/100 = -1.24.
            return value > 0
                ? Math.Ceiling(value * p) / p
                : Math.Floor(value * p) / p;
        }

        // 小数の切り捨て
        public static double RoundDown(this double value, int digits)
        {
            var p = Math.Pow(10, digits);
            // Rounds toward zero: 1.239 with 2 digits gives 1.23, and -1.239 gives -1.23.
            return value > 0
                ? Math.Floor(value * p) / p
                : Math.Ceiling(value * p) / p;
        }

        // 小数の四捨五入
        public static Double RoundHalf(this Double self, Int32 digits)
        {
            // 丸め乗数
            var pow = Math.Pow(10, digits);
            // Halves round away from zero: 0.125 with 2 digits gives Floor(12.5 + 0.5)/100 = 0.13,
            // and -0.125 gives Ceiling(-12.5 - 0.5)/100 = -0.13.
            return self > 0
                ? Math.Floor((self * pow) + 0.5) / pow
                : Math.Ceiling((self * pow) - 0.5) / pow;
        }

        // 小数の四捨五入
        public static Int32 RoundHalfToInteger(this Double self)
        {
            // 丸め乗数
            var pow = Math.Pow(10, 0);
            // pow is 1, so 2.5 gives 3 and -2.5 gives -3; Convert.ToInt32 throws OverflowException
            // outside the Int32 range.
            return self > 0
                ? Convert.ToInt32(Math.Floor((self * pow) + 0.5) / pow)
                : Convert.ToInt32(Math.Ceiling((self * pow) - 0.5) / pow);
        }

        // 小数の四捨五入(特殊な指定が可能)
        public static Double RoundJis(this Double self, Int32 digits)
        {
            // Math.Round defaults to midpoint-to-even, so 2.5 with 0 digits gives 2, unlike
            // RoundHalf; digits must lie in 0 to 15.
            return Math.Round(self, digits);
        }

        // 指定したカルチャでの文字列表現に変換
        public static string ConverterToString(this Double self)
        {
            var format = CultureInfo.InvariantCulture.NumberFormat;
            // The invariant culture writes a period as the decimal separator whatever the current
            // culture is.
            return self.ToString(format);
        }
    }
}
