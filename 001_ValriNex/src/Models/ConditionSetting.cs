/*
 * Holds the calculation conditions of a project in a form that XmlSerializer can save and load.
 * These cover cooling and hot-water use, unit choices, location and base outdoor temperature, the
 * load estimate, heating and cooling set points and run periods, and the auto-curve temperatures.
 * Most members are auto-properties with initializers, so a new instance starts with usable
 * defaults, and a loaded file overwrites only the elements it contains. Temperature is marked
 * XmlIgnore and is never written, so it must be filled again after loading before anything reads
 * it.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    /// <summary>
    /// The run-period dates take DateTime.Now.Year at the moment the object is created. This gives
    /// two heating periods, 1 January to 31 March and 1 October to 31 December, and two cooling
    /// periods covering July and August of that year. Dates stored in a saved file replace these
    /// values. Although the class derives from BindableBase, its properties are plain
    /// auto-properties and raise no PropertyChanged.
    /// </summary>
    [Serializable()]
    public class ConditionSetting : BindableBase
    {
        /// <summary>
        /// 冷房を使うかどうか
        /// </summary>
        public bool UseCooling { get; set; }
        /// <summary>
        /// 給湯機を使うかどうか
        /// </summary>
        public bool UseDomesticHotWater { get; set; }
        /// <summary>
        /// 冷媒
        /// </summary>
        public Refrigerant Refrigerant { get; set; }
        /// <summary>
        /// 本体の種類
        /// </summary>
        [DefaultValue(UnitTypes.WallMounted)]
        public UnitTypes UnitType { get; set; }
        /// <summary>
        /// 単相再生か三相か
        /// </summary>
        public PowerSupply PowerSupply { get; set; }
        /// <summary>
        /// ゾーン数
        /// </summary>
        [DefaultValue(SystemType.OneZone)]
        public SystemType SystemType { get; set; }
        /// <summary>
        /// その他設定
        /// </summary>
        public OtherSystem Other { get; set; }
        /// <summary>
        /// ピーク負荷を使うかどうか
        /// </summary>
        public bool UseCapacityPeak { get; set; }
        /// <summary>
        /// 必要能力
        /// </summary>
        public double RequiredCapacity { get; set; }
        /// <summary>
        /// 算出タイプ
        /// </summary>
        public AvePeakType AvePeakType { get; set; }

        /// <summary>
        /// 国名
        /// </summary>
        public string Country { get; set; } = "";
        /// <summary>
        /// 都市名
        /// </summary>
        public string City { get; set; } = "";
        /// <summary>
        /// 基準外気温
        /// </summary>
        public double BaseTemp { get; set; } = -2;
        /// <summary>
        /// 温度
        /// </summary>
        [XmlIgnore]
        public List<TemperatureEntity> Temperature { get; set; }

        /// <summary>
        /// 基準外気温を使用するかどうか
        /// </summary>
        public bool UseBaseTemp { get; set; }

        /// <summary>
        /// Stored under the element name YearRoundUsedCheck, so the property can be renamed without
        /// breaking saved files, but changing this element name would. DefaultValue does not set
        /// the property; it only lets XmlSerializer omit the element while the value equals false,
        /// and a missing element leaves the value false. The same applies to UnitType and
        /// SystemType, whose DefaultValue attributes do not assign them at construction.
        /// </summary>
        [DefaultValue(false)]
        [XmlElement("YearRoundUsedCheck")]
        public bool UseAllYearCheck { get; set; }

        /// <summary>
        /// Written as an element named after the property, and omitted from the file while it is
        /// false because of DefaultValue.
        /// </summary>
        [DefaultValue(false)]
        [XmlElement]
        public bool NightSetBackCheck { get; set; }

        /// <summary>
        /// Follows the same rule as NightSetBackCheck. Just below, HeatingThermoOffTemperature is
        /// saved under the element name ThermoOffTemperature rather than its own name.
        /// </summary>
        [DefaultValue(false)]
        [XmlElement]
        public bool UseAutoCurveCheck { get; set; }

        /// <summary>
        /// 負荷見積もり
        /// </summary>
        public LoadEstimate LoadEstimate { get; set; } = new LoadEstimate();

        /// <summary>
        /// サーモオフ温度
        /// </summary>
        [XmlElement("ThermoOffTemperature")]
        public int HeatingThermoOffTemperature { get; set; } = 20;
        /// <summary>
        /// 設置温度
        /// </summary>
        [XmlElement]
        public int HeatingSetTemperature { get; set; } = 45;
        /// <summary>
        /// 使用開始日
        /// </summary>
        [XmlElement]
        public DateTime HeatingRunTimeStart { get; set; } = new DateTime(DateTime.Now.Year, 1, 1);
        /// <summary>
        /// 使用終了日
        /// </summary>
        [XmlElement]
        public DateTime HeatingRunTimeEnd { get; set; } = new DateTime(DateTime.Now.Year, 3, 31);
        /// <summary>
        /// 使用開始日2
        /// </summary>
        [XmlElement]
        public DateTime HeatingRunTimeStart2 { get; set; } = new DateTime(DateTime.Now.Year, 10, 1);
        /// <summary>
        /// 使用終了日2
        /// </summary>
        [XmlElement]
        public DateTime HeatingRunTimeEnd2 { get; set; } = new DateTime(DateTime.Now.Year, 12, 31);
        /// <summary>
        /// 暖房実行時間の一時退避用
        /// </summary>
        public List<RunInformationEntity> HeatingRunTimeList { get; set; } = new List<RunInformationEntity>();

        /// <summary>
        /// 設置温度
        /// </summary>
        [XmlElement]
        public int CoolingSetTemperature { get; set; } = 20;
        /// <summary>
        /// サーモオフ温度
        /// </summary>
        [XmlElement]
        public int CoolingThermoOffTemperature { get; set; } = 20;
        /// <summary>
        /// 使用開始日
        /// </summary>
        [XmlElement]
        public DateTime CoolingRunTimeStart { get; set; } = new DateTime(DateTime.Now.Year, 7, 1);
        /// <summary>
        /// 使用終了日
        /// </summary>
        [XmlElement]
        public DateTime CoolingRunTimeEnd { get; set; } = new DateTime(DateTime.Now.Year, 7, 31);
        /// <summary>
        /// 使用開始日2
        /// </summary>
        [XmlElement]
        public DateTime CoolingRunTimeStart2 { get; set; } = new DateTime(DateTime.Now.Year, 8, 1);
        /// <summary>
        /// 使用終了日
        /// </summary>
        [XmlElement]
        public DateTime CoolingRunTimeEnd2 { get; set; } = new DateTime(DateTime.Now.Year, 8, 31);
        /// <summary>
        /// 冷房実行時間の一時退避用
        /// </summary>
        public List<RunInformationEntity> CoolingRunTimeList { get; set; } = new List<RunInformationEntity>();

        /// <summary>
        /// オートカーブの値
        /// </summary>
        public AutoCurveTemperature AutoCurveTemperature { get; set; } = new AutoCurveTemperature();
    }

}
