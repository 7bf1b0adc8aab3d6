namespace ValriNex
{
    /// <summary>
    /// Display unit of energy
    /// </summary>
    public enum EnergySetting
    {
        KwH = 0,
        KbtuH = 1,
    }
}
