namespace ValriNex
{
    /// <summary>
    /// Whether night set-back is on in a time slot; ON is an alias of On
    /// </summary>
    public enum NightSetBackTypes
    {
        None = 0,
        On = 1,
        ON = On,
    }
}
