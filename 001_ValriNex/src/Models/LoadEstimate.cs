using System;

namespace ValriNex.Models
{
    /// <summary>
    /// 負荷見積もりの入力値を格納するクラスです
    /// </summary>
    [Serializable()]
    public class LoadEstimate
    {
        /// <summary>
        /// 詳細入力かどうか
        /// </summary>
        public bool IsDetail { get; set; }
        /// <summary>
        /// 長さ
        /// </summary>
        public double Length { get; set; }
        /// <summary>
        /// 幅
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// 高さ
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// 断熱グレード
        /// </summary>
        public InsulationGrade Insulation { get; set; }
        /// <summary>
        /// 風量
        /// </summary>
        public double Airflow { get; set; }
        /// <summary>
        /// ドア・窓
        /// </summary>
        public double DoorsWin { get; set; }
        /// <summary>
        /// 温度差
        /// </summary>
        public double Dt { get; set; }
    }
}
