namespace ValriNex
{
    /// <summary>
    /// Number of controlled zones; OneZone and System1 are the same value
    /// </summary>
    public enum SystemType
    {
        OneZone = 0,
        System1 = OneZone,
        TwoZone = 1,
        System2 = TwoZone,
    }
}
