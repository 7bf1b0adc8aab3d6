/*
 * Wraps a single Region value, written as an XML attribute named Region. Its setter goes through
 * the inherited SetProperty helper, and a copy method carries the value over to a new instance.
 */
using System;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    using ValriNex.Models;

    /// <summary>
    /// リージョン情報エンティティクラス
    /// </summary>
    [Serializable]
    public class RegionEntity : ModelBase, ICloneable
    {
        /// <summary>
        /// リージョン
        /// </summary>
        private Region region;

        /// <summary>
        /// リージョン
        /// </summary>
        [XmlAttribute("Region")]
        public Region Region
        {
            get
            {
                return this.region;
            }

            set
            {
                // The value goes through SetProperty from ModelBase rather than being written to
                // the field directly. Whatever that helper does on assignment therefore also
                // happens when the copy sets the value.
                this.SetProperty(ref this.region, value);
            }
        }
        #region[Model処理]

        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public RegionEntity Clone()
        {
            // This is a typed wrapper; the cast always succeeds because the routine builds a
            // RegionEntity.
            return (RegionEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // The initializer assigns through the property, so the new instance's setter runs once
            // with the copied value.
            return new RegionEntity()
            {
                Region = this.Region,
            };
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
        #endregion
    }
}
