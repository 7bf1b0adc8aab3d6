namespace ValriNex
{
    /// <summary>
    /// Other heating system combined with the unit
    /// </summary>
    public enum OtherSystem
    {
        None = 0,
        Boiler = 1,
        ElectricHeater = 2,
    }
}
