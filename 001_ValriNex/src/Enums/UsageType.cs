namespace ValriNex
{
    /// <summary>
    /// Kind of hot-water use
    /// </summary>
    public enum UsageType
    {
        Shower = 0,
        Bath = 1,
        Kitchen = 2,
        WashBasin = 3,
    }
}
