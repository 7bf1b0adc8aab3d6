namespace ValriNex
{
    /// <summary>
    /// Number of persons in the household (hot-water demand)
    /// </summary>
    public enum Household
    {
        Person1 = 0,
        Person2 = 1,
        Person3 = 2,
        Person4 = 3,
        Person5 = 4,
    }
}
