namespace ValriNex
{
    /// <summary>
    /// Refrigerant of the unit
    /// </summary>
    public enum Refrigerant
    {
        R_410A = 0,
        R_32 = 1,
    }
}
