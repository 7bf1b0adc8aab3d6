namespace ValriNex
{
    /// <summary>
    /// First day of the week
    /// </summary>
    public enum DayOfWeekSetting
    {
        Monday = 0,
    }
}
