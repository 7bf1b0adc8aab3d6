namespace ValriNex
{
    /// <summary>
    /// Display unit of diameter
    /// </summary>
    public enum DiameterSetting
    {
        Millimeter = 0,
        Inch = 1,
    }
}
