namespace ValriNex
{
    /// <summary>
    /// Tariff band of a (day, hour) slot
    /// </summary>
    public enum AccountStepTypes
    {
        Normal = 0,
        NONE = 1,
        LOW = 2,
        MIDDLE = 3,
        HIGH = 4,
    }
}
