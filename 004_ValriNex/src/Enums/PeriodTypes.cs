namespace ValriNex
{
    /// <summary>
    /// Billing period of the block tariff
    /// </summary>
    public enum PeriodTypes
    {
        BiMonthly = 0,
    }
}
