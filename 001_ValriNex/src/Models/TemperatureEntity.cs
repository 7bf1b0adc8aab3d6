/*
 * Holds one temperature record for a month, day and hour, with average, minimum and maximum
 * values, a temperature used for calculation, and a peak flag. Records sort in calendar order by
 * month, then day, then hour; the temperatures and the flag play no part in the order.
 */
using System;

namespace ValriNex.Models
{
    public class TemperatureEntity : IComparable, IComparable<TemperatureEntity>
    {
        public TemperatureEntity()
        {
        }

        /// <summary>
        /// 月
        /// </summary>
        public int Month { get; set; }

        /// <summary>
        /// 日時
        /// </summary>
        public int Day { get; set; }

        /// <summary>
        /// 時間
        /// </summary>
        public int Hour { get; set; }

        /// <summary>
        /// 平均気温
        /// </summary>
        public double AverageTemp { get; set; }

        /// <summary>
        /// 最低気温
        /// </summary>
        public double MinTemp { get; set; }

        /// <summary>
        /// 最高気温
        /// </summary>
        public double MaxTemp { get; set; }

        /// <summary>
        /// 計算に使用する気温
        /// </summary>
        public double UseTemp { get; set; }

        /// <summary>
        /// ピーク時か
        /// </summary>
        public bool IsPeak { get; set; }

        public int CompareTo(object obj)
        {
            // Any argument that is not a TemperatureEntity, including null, throws
            // ArgumentException on this non-generic path.
            if (!(obj is TemperatureEntity))
                throw new ArgumentException("obj");

            return CompareTo((TemperatureEntity) obj);
        }

        public int CompareTo(TemperatureEntity other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            var c1 = Month.CompareTo(other.Month);
            var c2 = Day.CompareTo(other.Day);

            // Month decides first, so 3/31 sorts before 4/1 even though its day is larger; day,
            // then hour, break ties.
            if (c1 != 0)
                return c1;
            if (c2 != 0)
                return c2;

            return Hour.CompareTo(other.Hour);
        }
    }
}
