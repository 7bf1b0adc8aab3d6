/*
 * Converts enum values to int and steps to the next or previous declared value, wrapping around at
 * either end. The order follows Enum.GetValues, which sorts values by their underlying value.
 */
using System;

namespace ValriNex.Extensions
{
    public static class EnumExtension
    {
        public static int ToInt(this Enum enumValue)
        {
            return Convert.ToInt32(enumValue);
        }

        public static T Next<T>(this T enumValue) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException($"Argument {typeof(T).FullName} is not an Enum");
            }

            var values = ((T[])Enum.GetValues(enumValue.GetType()));
            var next = Array.IndexOf(values, enumValue) + 1;

            // From the last value, next equals the length and wraps to the first; an undeclared
            // value gives IndexOf -1, so Next returns the first value.
            return (values.Length == next) ? values[0] : values[next];
        }

        public static T Pewview<T>(this T enumValue) where T : struct
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException($"Argument {typeof(T).FullName} is not an Enum");
            }

            var values = ((T[])Enum.GetValues(enumValue.GetType()));
            var next = Array.IndexOf(values, enumValue) - 1;

            // From the first value, IndexOf gives 0, so -1 wraps to the last value.
            return (-1 == next) ? values[values.Length - 1] : values[next];
        }
    }
}
