namespace ValriNex
{
    /// <summary>
    /// Tables of the report template filled by ReportController.SetTable; the value is the table's index in document order.
    /// Indexes above 4 count after SetRateChargeTable or SetBlockChargeTable has removed table 3 or 4 of the template,
    /// so those tables are filled after it (template table = value + 1).
    /// </summary>
    public enum ReportTable
    {
        ProductNameFirst = 1,
        ProductName = 2,
        UnitPriceChangeRate = 4,
        ReceiveTable = 5,
        SelectCondition = 6,
        Spec = 7,
    }
}
