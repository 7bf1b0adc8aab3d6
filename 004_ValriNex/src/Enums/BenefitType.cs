namespace ValriNex
{
    /// <summary>
    /// Kind of an incentive benefit
    /// </summary>
    public enum BenefitType
    {
        Cash = 0,
        Discount = 1,
    }
}
