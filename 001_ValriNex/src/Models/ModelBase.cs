using Prism.Mvvm;

namespace ValriNex.Models
{
    /// <summary>
    /// 全てのデータモデルが継承する基底クラスです
    /// </summary>
    public class ModelBase : BindableBase
    {
    }
}
