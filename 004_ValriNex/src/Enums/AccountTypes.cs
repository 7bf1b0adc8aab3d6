namespace ValriNex
{
    /// <summary>
    /// Kind of the rate tariff
    /// </summary>
    public enum AccountTypes
    {
        Uniform = 0,
        FLAT = 1,
        Single = 2,
        Special = 3,
    }
}
