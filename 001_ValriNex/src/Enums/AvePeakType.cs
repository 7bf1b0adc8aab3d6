namespace ValriNex
{
    /// <summary>
    /// Whether the load is taken as the average or the peak
    /// </summary>
    public enum AvePeakType
    {
        Average = 0,
        Peak = 1,
    }
}
