namespace ValriNex
{
    /// <summary>
    /// Option of a locally supplied device
    /// </summary>
    public enum LocalSupplyDeviceOptions
    {
        None = 0,
        Use = 1,
    }
}
