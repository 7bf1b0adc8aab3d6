namespace ValriNex
{
    /// <summary>
    /// Kind of a unit cost entry
    /// </summary>
    public enum UnitCostTypes
    {
        Outdoor = 0,
        HydroUnit = 1,
        OutdoorUnit = 2,
        TankUnit = 3,
        IoUnit = 4,
        LocalSupplyDevice = 5,
        LocalSupply = 6,
    }
}
