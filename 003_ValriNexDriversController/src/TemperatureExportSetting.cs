namespace ValriNex
{
    /// <summary>
    /// What TemperatureController.Export writes (value = choice index)
    /// </summary>
    public enum TemperatureExportSetting
    {
        /// <summary>The empty weather CSV template</summary>
        CSV = 0,
        /// <summary>Every city of every country</summary>
        All = 1,
        /// <summary>Every city of one country</summary>
        Country = 2,
        /// <summary>One city</summary>
        City = 3,
    }
}
