namespace ValriNex
{
    /// <summary>
    /// Category of an incentive benefit
    /// </summary>
    public enum BenefitCategory
    {
        Plan = 0,
    }
}
