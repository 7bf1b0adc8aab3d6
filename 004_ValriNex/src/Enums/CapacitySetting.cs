namespace ValriNex
{
    /// <summary>
    /// Display unit of capacity
    /// </summary>
    public enum CapacitySetting
    {
        Kw = 0,
        Btu = 1,
    }
}
