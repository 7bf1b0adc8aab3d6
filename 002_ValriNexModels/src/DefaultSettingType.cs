namespace ValriNex.Models
{
    /// <summary>
    /// 既定の設定種別
    /// </summary>
    public enum DefaultSettingType
    {
        Cseris = 0,
    }
}
