namespace ValriNex
{
    /// <summary>
    /// Fuel compared in the payback calculation
    /// </summary>
    public enum FuelTypes
    {
        Solvotor = 0,
        ELECTRIC = 1,
        KEROSENE = 2,
    }
}
