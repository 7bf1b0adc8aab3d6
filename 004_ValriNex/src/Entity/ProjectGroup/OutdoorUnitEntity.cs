/*
 * Outdoor unit record with classification, power supply, refrigerant and current figures, nested
 * heating, cooling and size objects, and CombineHydroUnits, the IDs of hydro units it may be
 * paired with. UnitListEntity reads that list to find outdoor units for a hydro unit and to build
 * unit patterns. UpdateUnitData fills in missing classification values from another record, and
 * Clone copies the nested objects and the ID list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 室外機情報
    /// </summary>
    public class OutdoorUnitEntity : AbstractUnit, ICloneable
    {
        public OutdoorUnitEntity()
            : base(string.Empty)
        {
        }

        public OutdoorUnitEntity(string id)
            : base(id)
        {
        }

        /// <summary>
        /// シリーズ種別区分
        /// </summary>
        [XmlAttribute("Series")]
        [DefaultValue(default(UnitSeriesTypes))]
        public UnitSeriesTypes UnitSeries { get; set; }

        /// <summary>
        /// 定格能力種別区分
        /// </summary>
        [XmlAttribute("Type")]
        [DefaultValue(default(CapacityTypes))]
        public CapacityTypes CapacityType { get; set; }

        /// <summary>
        /// 電源電圧
        /// </summary>
        [DefaultValue(0)]
        public double Voltage { get; set; }

        /// <summary>
        /// 電源種別
        /// </summary>
        [DefaultValue(default(VoltageTypes))]
        public VoltageTypes VoltageType { get; set; }

        /// <summary>
        /// 冷媒種別
        /// </summary>
        [DefaultValue(Refrigerant.R_410A)]
        public Refrigerant Refrigerant { get; set; }

        /// <summary>
        /// 最高使用電流
        /// </summary>
        public double MaxOvercurrent { get; set; }

        /// <summary>
        /// 暖房時ヒーター運転
        /// </summary>
        public double HeaterOperation { get; set; }

        /// <summary>
        /// 暖房運転時情報
        /// </summary>
        public HeatingOutdoorUnitData Heating { get; set; }

        /// <summary>
        /// 冷房運転時情報
        /// </summary>
        public CoolingOutdoorUnitData Cooling { get; set; }

        /// <summary>
        /// 寸法・重量情報
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// 室内機との同梱可否リスト
        /// </summary>
        [XmlArray("CombineHydroUnits")]
        [XmlArrayItem("Hydro")]
        public List<string> CombineHydroUnits { get; set; }

        /// <summary>
        /// 情報更新
        /// </summary>
        /// <param name="update">更新する情報</param>
        public void UpdateUnitData(OutdoorUnitEntity update)
        {
            // Only the two classification fields are filled, and only while they still hold their
            // enum default; a value already set is never overwritten and no other member is
            // touched. Example: with UnitSeries at its default and CapacityType already set, the
            // call copies update.UnitSeries and keeps CapacityType.
            if (this.UnitSeries == default(UnitSeriesTypes))
            {
                this.UnitSeries = update.UnitSeries;
            }

            if (this.CapacityType == default(CapacityTypes))
            {
                this.CapacityType = update.CapacityType;
            }
        }

        public OutdoorUnitEntity Clone()
        {
            return (OutdoorUnitEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // After the field copy, Heating, Cooling and Size are replaced by their own clones and
            // CombineHydroUnits by a new list, each left null when the source is null, so the copy
            // can be edited without altering the catalog entry.
            var clone = (OutdoorUnitEntity)this.MemberwiseClone();
            clone.Heating = this.Heating?.Clone();
            clone.Cooling = this.Cooling?.Clone();
            clone.Size = this.Size?.Clone();
            clone.CombineHydroUnits = this.CombineHydroUnits == null ? null : new List<string>(this.CombineHydroUnits);

            return clone;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
