namespace ValriNex
{
    /// <summary>
    /// Option of an I/O function
    /// </summary>
    public enum IOFunctionOptions
    {
        None = 0,
        Use = 1,
    }
}
