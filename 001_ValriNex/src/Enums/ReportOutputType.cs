using System;

namespace ValriNex
{
    /// <summary>
    /// Report sections to output; bit k keeps template section k-1
    /// </summary>
    [Flags]
    public enum ReportOutputType
    {
        None = 0,
        Section1 = 1 << 1,
        Section2 = 1 << 2,
        Section3 = 1 << 3,
        Section4 = 1 << 4,
        Section5 = 1 << 5,
        Section6 = 1 << 6,
        Section7 = 1 << 7,
        Section8 = 1 << 8,
        Section9 = 1 << 9,
        Section10 = 1 << 10,
        Section11 = 1 << 11,
        Section12 = 1 << 12,
        Section13 = 1 << 13,
        Section14 = 1 << 14,
        Section15 = 1 << 15,
    }
}
