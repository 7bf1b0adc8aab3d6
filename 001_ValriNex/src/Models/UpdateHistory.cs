/*
 * Describes one update history entry, with the date and version kept as plain strings rather than
 * typed values.
 */
using System;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    public class UpdateHistory : ModelBase
    {
        #region Public Properties

        /// <summary>
        /// 日付
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// バージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 更新内容
        /// </summary>
        public string Infomation { get; set; }

        #endregion Public Properties
    }
}
