/*
 * Tests whether a DateTime lies within one inclusive range, or within either of two.
 */
using System;
using ValriNex.Models;
using ValriNex.Manager;

namespace ValriNex.Extensions
{
    public static class DateTimeExtension
    {
        public static bool IsBetween(this DateTime source, DateTime start, DateTime end)
        {
            // Both bounds are inclusive; if start is later than end, no value matches.
            return start <= source && source <= end;
        }

        public static bool IsBetween(this DateTime source, DateTime start, DateTime end, DateTime start2, DateTime end2)
        {
            return IsBetween(source, start, end) || IsBetween(source, start2, end2);
        }
    }
}
