namespace ValriNex
{
    /// <summary>
    /// Sales region
    /// </summary>
    public enum Region
    {
        Europe = 0,
    }
}
