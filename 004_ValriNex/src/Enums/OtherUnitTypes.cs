namespace ValriNex
{
    /// <summary>
    /// Kind of an other unit
    /// </summary>
    public enum OtherUnitTypes
    {
        BC制御ユニット = 0,
        省エネ制御ユニット = 1,
    }
}
