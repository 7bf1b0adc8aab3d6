namespace ValriNex
{
    /// <summary>
    /// Input row of a calculation template sheet (value = 0-based row index)
    /// </summary>
    public enum InputRow
    {
        /// <summary>Basis temperature [°C] (full load here)</summary>
        BasisTemperature = 1,
        /// <summary>Required capacity at the basis temperature [kW]</summary>
        RequiredCapacity = 2,
        /// <summary>Thermo-off temperature [°C] (no load here); the cooling one on the cooling sheet</summary>
        AirVentTempThermoOffOnForHeating = 3,
        /// <summary>Backup heater [W]</summary>
        BackupHeater = 4,
        /// <summary>Capacity peak (TRUE/FALSE)</summary>
        CapacityPeak = 5,
        /// <summary>First row of the per-outdoor-temperature table</summary>
        Temperature = 12,
    }
}
