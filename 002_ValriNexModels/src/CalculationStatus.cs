namespace ValriNex.Models
{
    /// <summary>
    /// 計算の状態
    /// </summary>
    public enum CalculationStatus
    {
    }
}
