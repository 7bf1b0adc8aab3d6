namespace ValriNex
{
    /// <summary>
    /// Display unit of temperature
    /// </summary>
    public enum TemperatureSetting
    {
        Degree = 0,
        Fahrenheit = 1,
    }
}
