namespace ValriNex
{
    /// <summary>
    /// Operation of an hour; the upper-case names are aliases of the Pascal-case ones
    /// </summary>
    public enum OperationType
    {
        STOP = 0,
        Heating = 1,
        Cooling = 2,
        NightSetback = 3,
        HEATING = Heating,
        COOLING = Cooling,
        NIGHT_SETBACK = NightSetback,
    }
}
