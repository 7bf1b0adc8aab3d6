namespace ValriNex
{
    /// <summary>
    /// Installation type of the unit
    /// </summary>
    public enum InstallationType
    {
        CearlingIntegrate = 0,
        WallMounted = 1,
        FloorStanding = 2,
    }
}
