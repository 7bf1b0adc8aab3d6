using System.Xml.Serialization;

namespace ValriNex.Models
{
    /// <summary>
    /// 1日あたりの発生回数
    /// </summary>
    public class OccurrencesPerDay
    {
        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public OccurrencesPerDay() { }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        /// <param name="usageType">用途の種類</param>
        /// <param name="occurrences">発生回数</param>
        public OccurrencesPerDay(UsageType usageType, int occurrences)
        {
            this.UsageType = usageType;
            this.Occurrences = occurrences;
        }

        /// <summary>
        /// 用途の種類
        /// </summary>
        [XmlAttribute("UsageType")]
        public UsageType UsageType { get; set; }

        /// <summary>
        /// 発生回数
        /// </summary>
        [XmlAttribute("Occurrences")]
        public int Occurrences { get; set; }
    }
}
