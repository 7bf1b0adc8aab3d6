/*
 * Hydro unit record with capacity, power supply and control settings plus nested heating, cooling
 * and size objects, serialized to XML with UnitType written as the Type attribute. The
 * DefaultValue attributes only decide what the serializer may omit and don't initialize the
 * properties. Clone also copies the nested objects, so UnitListEntity can hand out catalog entries
 * that callers may edit without changing the list.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 室内機情報
    /// </summary>
    public class HydroUnitEntity : AbstractUnit, ICloneable
    {
        public HydroUnitEntity()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// Builds search probes from an id; the parameterless constructor serves XML
        /// deserialization and the not-found results of the UnitListEntity getters.
        /// </summary>
        public HydroUnitEntity(string id)
            : base(id)
        {
        }

        /// <summary>
        /// 室内機種類
        /// </summary>
        [XmlAttribute("Type")]
        [DefaultValue(default(UnitTypes))]
        public UnitTypes UnitType { get; set; }

        /// <summary>
        /// 暖房エリア設定
        /// </summary>
        [DefaultValue(default(HeatingRange))]
        public HeatingRange HeatingRange { get; set; }

        /// <summary>
        /// 定格能力
        /// </summary>
        [DefaultValue(0)]
        public double RatedCapacity { get; set; }

        /// <summary>
        /// システムタイプ
        /// </summary>
        [DefaultValue(SystemType.System1)]
        public SystemType ControlZone { get; set; }

        /// <summary>
        /// 電源電圧
        /// </summary>
        [DefaultValue(0)]
        public double Voltage { get; set; }

        /// <summary>
        /// 電源タイプ
        /// </summary>
        [DefaultValue(default(VoltageTypes))]
        public VoltageTypes VoltageType { get; set; }

        /// <summary>
        /// バックアップヒーター容量
        /// </summary>
        [DefaultValue(0)]
        public double BackupHeaterCapacity { get; set; }

        /// <summary>
        /// 最高運転電流
        /// </summary>
        [DefaultValue(0)]
        public double MaximumCurrent { get; set; }

        /// <summary>
        /// 暖房用情報
        /// </summary>
        public HydroUnitData Heating { get; set; }

        /// <summary>
        /// 冷房用情報
        /// </summary>
        public HydroUnitData Cooling { get; set; }

        /// <summary>
        /// 寸法・重量情報
        /// </summary>
        public Size Size { get; set; }

        public HydroUnitEntity Clone()
        {
            return (HydroUnitEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // MemberwiseClone copies the enum and double values; the three nested objects are then
            // replaced by their own clones, and the null-conditional keeps a missing one null
            // instead of throwing.
            var clone = (HydroUnitEntity)this.MemberwiseClone();
            clone.Heating = this.Heating?.Clone();
            clone.Cooling = this.Cooling?.Clone();
            clone.Size = this.Size?.Clone();
            return clone;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
