namespace ValriNex
{
    /// <summary>
    /// Worksheet of a calculation template (value = 0-based sheet index)
    /// </summary>
    public enum Sheet
    {
        Heating = 0,
        Cooling = 1,
        NightSetback = 2,
    }
}
