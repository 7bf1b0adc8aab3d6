namespace ValriNex
{
    /// <summary>
    /// Heating range of the unit: maximum leaving-water and minimum outdoor temperature
    /// </summary>
    public enum HeatingRange
    {
        [MaxWaterTemperature(55)]
        [MinOutdoorTemperature(-20)]
        LowTemperature = 0,
        [MaxWaterTemperature(65)]
        [MinOutdoorTemperature(-25)]
        HighTemperature = 1,
    }
}
