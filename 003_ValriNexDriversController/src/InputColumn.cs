namespace ValriNex
{
    /// <summary>
    /// Input column of a calculation template sheet (value = 0-based column index)
    /// </summary>
    public enum InputColumn
    {
        /// <summary>Leaving water temperature [°C] per outdoor temperature</summary>
        B = 1,
        /// <summary>Single-value inputs</summary>
        Value = 2,
        /// <summary>Operating hours [h] per outdoor temperature</summary>
        W = 22,
    }
}
