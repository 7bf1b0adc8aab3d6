namespace ValriNex
{
    /// <summary>
    /// Kind of the hydro unit
    /// </summary>
    public enum UnitTypes
    {
        WallMounted = 0,
        FloorStanding = 1,
    }
}
