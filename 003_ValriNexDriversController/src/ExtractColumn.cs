namespace ValriNex
{
    /// <summary>
    /// Result column of a calculation template sheet (value = 0-based column index).
    /// PowerConsumption takes them as BL, MaxLWT, HeaterWatt and HPWatt, so each points at that quantity.
    /// </summary>
    public enum ExtractColumn
    {
        /// <summary>Building load [W] (PowerConsumption.BL)</summary>
        DisplayPowerConsumption = 2,
        /// <summary>Maximum leaving water temperature [°C] (PowerConsumption.MaxLWT)</summary>
        DisplayCurrentRate = 3,
        /// <summary>Heat pump capacity [W]</summary>
        EstimatingCapacity = 4,
        /// <summary>Heat pump power [W] (PowerConsumption.HPWatt)</summary>
        DisplayCapacity = 7,
        /// <summary>Backup heater power [W] (PowerConsumption.HeaterWatt)</summary>
        CopValue = 9,
        /// <summary>Column of the required backup heater [kW]</summary>
        CapacityWhenLacking = 10,
    }
}
