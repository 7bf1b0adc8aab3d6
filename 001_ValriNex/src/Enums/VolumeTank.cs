namespace ValriNex
{
    /// <summary>
    /// Volume of the hot-water tank
    /// </summary>
    public enum VolumeTank
    {
        L150 = 0,
        L200 = 1,
        L300 = 2,
    }
}
