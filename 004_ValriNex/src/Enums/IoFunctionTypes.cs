namespace ValriNex
{
    /// <summary>
    /// Function of an I/O
    /// </summary>
    public enum IoFunctionTypes
    {
        通常I_O = 0,
    }
}
