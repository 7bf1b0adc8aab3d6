namespace ValriNex
{
    /// <summary>
    /// Power supply of the unit
    /// </summary>
    public enum PowerSupply
    {
        SinglePhase = 0,
        ThreePhase = 1,
    }
}
