namespace ValriNex
{
    /// <summary>
    /// Power supply type of a unit (0 = not set)
    /// </summary>
    public enum VoltageTypes
    {
        None = 0,
    }
}
