namespace ValriNex
{
    /// <summary>
    /// Display unit of weight
    /// </summary>
    public enum WeightSetting
    {
        Kilogram = 0,
        Lbs = 1,
    }
}
