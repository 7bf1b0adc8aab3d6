/*
 * Records the equipment selected for a project so it can be saved as XML. This covers the outdoor
 * and hydro unit IDs, household and tank size, usage occurrences per day, a multiplier, optional
 * extra units, the payback comparison fuel, and per-unit device and IO options.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    [Serializable()]
    public class EquipmentInformation : BindableBase
    {
        /// <summary>
        /// Recomputed from the two IDs on every read and never saved. For example, outdoor A1 and
        /// hydro H2 give A1_H2, and a null ID becomes an empty segment, as in _H2.
        /// </summary>
        [XmlIgnore]
        public string CombinationKey => $"{OutdoorUnitID}_{HydroUnitID}";
        /// <summary>
        /// ハイドロユニット名
        /// </summary>
        public string HydroUnitID { get; set; }
        public Household Household { get; set; }
        public bool FreeRunningCheck { get; set; }
        public VolumeTank VolumeTank { get; set; } = VolumeTank.L150;
        public List<OccurrencesPerDay> OccurrencesPerDay { get; set; } = new List<OccurrencesPerDay>();
        public double Multiplier { get; set; } = 1;
        /// <summary>
        /// オプションユニットのホット水シリンダーのID
        /// </summary>
        [DefaultValue("")]
        public string HotWaterCylinderID { get; set; } = "";
        /// <summary>
        /// リモートコントローラー2のシステムID
        /// </summary>
        [DefaultValue("")]
        public string SecondRemoteID { get; set; } = "";
        /// <summary>
        /// DefaultValue only lets XmlSerializer skip the element when the value equals it. It does
        /// not assign the property, so a new instance holds the enum's zero value.
        /// </summary>
        [DefaultValue(FuelTypes.Solvotor)]
        public FuelTypes PaybackComparison { get; set; }
        /// <summary>
        /// 対向機ユニット名
        /// </summary>
        public string OutdoorUnitID { get; set; }
        /// <summary>
        /// ローカル供給機器
        /// </summary>
        public List<LocalSupplyDeviceOption> LocalSupplyDevice { get; set; } = new List<LocalSupplyDeviceOption>();
        /// <summary>
        /// IOの状態
        /// </summary>
        public List<IOFunctionOption> IOFunction { get; set; } = new List<IOFunctionOption>();
    }

    /// <summary>
    /// Holds one IO option for one unit, with both values written as XML attributes.
    /// </summary>
    public class IOFunctionOption
    {
        /// <summary>
        /// この機能を使用するユニットのシステムID
        /// </summary>
        [DefaultValue("")]
        [XmlAttribute("UnitID")]
        public string UnitID { get; set; }
        /// <summary>
        /// Option
        /// </summary>
        [XmlAttribute("Option")]
        public IOFunctionOptions Option { get; set; }
    }
}
