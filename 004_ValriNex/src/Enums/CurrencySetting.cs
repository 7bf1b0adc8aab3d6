namespace ValriNex
{
    /// <summary>
    /// Display unit of currency
    /// </summary>
    public enum CurrencySetting
    {
        EUR = 0,
        GBP = 1,
    }
}
