namespace ValriNex
{
    /// <summary>
    /// Series of an outdoor unit (0 = not set)
    /// </summary>
    public enum UnitSeriesTypes
    {
        None = 0,
        SOLVOTOR401 = 1,
        SOLVOTOR601 = 2,
        SOLVOTOR801 = 3,
        SOLVOTOR1101 = 4,
        SOLVOTOR1401 = 5,
        SOLVOTOR8013 = 6,
        SOLVOTOR11013 = 7,
        SOLVOTOR14013 = 8,
    }
}
