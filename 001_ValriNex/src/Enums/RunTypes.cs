namespace ValriNex
{
    /// <summary>
    /// Whether the unit runs in a time slot
    /// </summary>
    public enum RunTypes
    {
        NotRun = 0,
        ON = 1,
    }
}
