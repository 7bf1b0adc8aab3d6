/*
 * Names three ways of using master data, numbered 0 to 2.
 */
namespace ValriNex.Models
{
    /// <summary>
    /// マスタの利用モード
    /// </summary>
    public enum MasterMode
    {
        Normal = 0,
        ReadOnly = 1,
        Limit = 2,
    }
}
