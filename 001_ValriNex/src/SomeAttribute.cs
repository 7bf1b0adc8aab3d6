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

    public class Preference
    {
        public static string Language { get; set; } = "en";

        public Preference()
        {
        }
    }
}
