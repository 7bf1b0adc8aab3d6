namespace ValriNex
{
    /// <summary>
    /// Insulation grade of the building
    /// </summary>
    public enum InsulationGrade
    {
        Low = 0,
        Middle = 1,
        High = 2,
    }
}
