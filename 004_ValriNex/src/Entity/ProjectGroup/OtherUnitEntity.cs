/*
 * Other unit record, such as the second remote held by EquipmentInformationEntity, that lists the
 * IDs of the local supply devices and I/Os it controls. GetCombineCount matches against those two
 * lists with Contains. OtherUnitType decides whether UnitListEntity.GetUnitName uses the combined
 * name format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// その他情報
    /// </summary>
    public class OtherUnitEntity : AbstractUnit, ICloneable
    {
        public OtherUnitEntity()
            : base(string.Empty)
        {
        }

        public OtherUnitEntity(string id)
            : base(id)
        {
        }

        /// <summary>
        /// 制御する現地設置給湯装置情報のID
        /// </summary>
        [XmlArrayItem("Device")]
        [DefaultValue(null)]
        public List<string> CombineLocalSupplyDevices { get; set; }

        /// <summary>
        /// 制御するI/O情報のID
        /// </summary>
        [XmlArrayItem("IO")]
        [DefaultValue(null)]
        public List<string> CombineIOs { get; set; }

        /// <summary>
        /// その他機器タイプ
        /// </summary>
        [DefaultValue(OtherUnitTypes.BC制御ユニット)]
        public OtherUnitTypes OtherUnitType { get; set; }

        public OtherUnitEntity Clone()
        {
            return (OtherUnitEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            var sec = (OtherUnitEntity)this.MemberwiseClone();
            // Both ID lists are copied into new lists, with null kept as null, so the clone's
            // control lists can change without touching this instance.
            sec.CombineLocalSupplyDevices = this.CombineLocalSupplyDevices == null ? null : new List<string>(this.CombineLocalSupplyDevices);
            sec.CombineIOs = this.CombineIOs == null ? null : new List<string>(this.CombineIOs);

            return sec;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
