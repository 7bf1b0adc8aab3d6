namespace ValriNex
{
    /// <summary>
    /// How the proxy is chosen
    /// </summary>
    public enum ProxySettingType
    {
        None = 0,
        System = 1,
        Manual = 2,
    }
}
