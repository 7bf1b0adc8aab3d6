/*
 * Stores daily usage patterns per household in an XML-serializable list, with Household and
 * VolumeTank written as attributes. It can pick out the pattern for a given household.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    /// <summary>
    /// 標準パターンを格納するクラスです
    /// </summary>
    public class DailyPattern
    {
        /// <summary>
        /// 世帯人数
        /// </summary>
        [XmlAttribute("Household")]
        public Household Household { get; set; }

        /// <summary>
        /// 使用パターン一覧
        /// </summary>
        public List<UsagePattern> UsagePatterns { get; set; }

        /// <summary>
        /// 沸き上げボリューム一覧
        /// </summary>
        [XmlAttribute("VolumeTank")]
        public VolumeTank VolumeTank { get; set; }
    }

    /// <summary>
    /// 標準パターンのコレクションを格納するクラスです
    /// </summary>
    [XmlRoot("DailyPatternCollection")]
    public class DailyPatternCollection : List<DailyPattern>
    {
        /// <summary>
        /// 特定の世帯の標準パターンを取得するクラスです
        /// </summary>
        /// <param name="household">世帯</param>
        /// <returns>世帯別の標準パターン</returns>
        public DailyPattern GetPattern(Household household)
        {
            // Returns the first pattern whose Household equals the argument. First throws
            // InvalidOperationException when nothing matches, so an unknown household is an error
            // rather than a null result.
            return this.First(pattern => pattern.Household.Equals(household));
        }
    }
}
