/*
 * The values run without gaps from 0 to 28, naming 29 columns that end with the pay period.
 */
namespace ValriNex
{
    /// <summary>
    /// Column of an incentive master data sheet (value = 0-based column index)
    /// </summary>
    public enum IncentivePosition
    {
        MasterId = 0,
        Country = 1,
        IncentiveName = 2,
        ApplicableProduct = 3,
        CombinationPossible = 4,
        IncomeCapRestriction = 5,
        ExpiryDate = 6,
        /// <summary>
        /// Heating and cooling each take four adjacent columns in the same order: range condition,
        /// range, condition, outdoor condition.
        /// </summary>
        HeatingRangeCondition = 7,
        HeatingRange = 8,
        HeatingCondition = 9,
        HeatingOutdoorCondition = 10,
        CoolingRangeCondition = 11,
        CoolingRange = 12,
        CoolingCondition = 13,
        CoolingOutdoorCondition = 14,
        COP = 15,
        SCOP = 16,
        EER = 17,
        SEER = 18,
        /// <summary>
        /// Pressure and power come as heating and cooling pairs, after the four efficiency columns.
        /// </summary>
        PressureHeat = 19,
        PressureCool = 20,
        PowerHeat = 21,
        PowerCool = 22,
        Category = 23,
        BasedOnWhichCost = 24,
        Type = 25,
        BenefitValue = 26,
        Cap = 27,
        PayPeriod = 28,
    }
}
