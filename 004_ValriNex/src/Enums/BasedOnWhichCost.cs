namespace ValriNex
{
    /// <summary>
    /// Cost an incentive is based on
    /// </summary>
    public enum BasedOnWhichCost
    {
        EquipmentAndInstallation = 0,
    }
}
