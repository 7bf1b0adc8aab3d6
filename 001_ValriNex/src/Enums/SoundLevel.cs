namespace ValriNex
{
    /// <summary>
    /// Sound level required of the unit
    /// </summary>
    public enum SoundLevel
    {
        Normal = 0,
        Low = 1,
    }
}
