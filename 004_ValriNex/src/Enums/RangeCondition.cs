namespace ValriNex
{
    /// <summary>
    /// Comparison of an incentive range
    /// </summary>
    public enum RangeCondition
    {
        Empty = 0,
        HigherThan = 1,
        EqualOrHigher = 2,
        LowerThan = 3,
        EqualOrLower = 4,
    }
}
