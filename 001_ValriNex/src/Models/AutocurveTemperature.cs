/*
 * Holds five water and two outdoor integer temperature settings, each starting from a preset
 * default that callers may overwrite.
 */
namespace ValriNex.Models
{
    public class AutoCurveTemperature
    {
        public int T0Water { get; set; } = 40;
        public int T1Water { get; set; } = 35;
        public int T1Outdoor { get; set; } = -10;
        public int T2Water { get; set; } = 30;
        public int T3Water { get; set; } = 25;
        public int T3Outdoor { get; set; } = 10;
        public int T4Water { get; set; } = 20;
    }

}
