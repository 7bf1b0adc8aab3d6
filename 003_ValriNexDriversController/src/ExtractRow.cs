namespace ValriNex
{
    /// <summary>
    /// Result row of a calculation template sheet (value = 0-based row index)
    /// </summary>
    public enum ExtractRow
    {
        /// <summary>Row of the required backup heater [kW] (the largest shortfall while operating)</summary>
        ISSUFFICIENT_RETURN_ROW_NO = 10,
        /// <summary>First row of the per-outdoor-temperature results (same rows as the inputs)</summary>
        ConsumptionStart = 12,
    }
}
