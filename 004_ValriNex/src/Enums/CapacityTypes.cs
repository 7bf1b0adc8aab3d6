namespace ValriNex
{
    /// <summary>
    /// Rated capacity class of an outdoor unit (0 = not set)
    /// </summary>
    public enum CapacityTypes
    {
        None = 0,
    }
}
