using System;

namespace ValriNex
{
    public class SomeAttribute : Attribute
    {
        public SomeAttribute(double value)
        {
            this.Value = value;
        }

        public double Value { get; set; }
    }

    /// <summary>
    /// Maximum leaving-water temperature of an enum member
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MaxWaterTemperatureAttribute : SomeAttribute
    {
        public MaxWaterTemperatureAttribute(double value) : base(value)
        {
        }
    }

    /// <summary>
    /// Minimum outdoor temperature of an enum member
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MinOutdoorTemperatureAttribute : SomeAttribute
    {
        public MinOutdoorTemperatureAttribute(double value) : base(value)
        {
        }
    }

    public class Preference
    {
        public static string Language { get; set; } = "en";

        public Preference()
        {
        }
    }
}
