/*
 * Declares two abstract bases. The first holds the rated and period-average LWT and TO points plus
 * sound pressure and power for outdoor-unit data. The second holds the identity, names, usage
 * flags and three cost parts of any priceable unit. AbstractUnit orders units by UnitID alone,
 * adds the three costs into TotalCost and chooses DisplayName from SubName or UnitName. TotalCost,
 * DisplayName, UnitTypeName and UnitQuantity are XmlIgnore, so XML keeps only the stored IDs,
 * names, flags and costs.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>室外機の基本性能クラス</summary>
    public abstract class AbstractOutdoorUnitData
    {
        #region プロパティ
        /// <summary>定格能力を取得する</summary>
        [DefaultValue(0.0)]
        public double Capacity { get; set; } = 0.0;

        /// <summary>定格時LWt、または定格時の前提Lwtを取得する</summary>
        [DefaultValue(0.0)]
        public double RatedLWT { get; set; } = 0.0;

        /// <summary>定格時TOを取得する</summary>
        [DefaultValue(0.0)]
        public double RatedTO { get; set; } = 0.0;

        /// <summary>期間平均Lwt(低)を取得する</summary>
        [DefaultValue(0.0)]
        public double AverageLowLWT { get; set; } = 0.0;

        /// <summary>期間平均(高)Lwtを取得する</summary>
        [DefaultValue(0.0)]
        public double AverageHighLWT { get; set; } = 0.0;

        /// <summary>期間平均(低)TOを取得する</summary>
        [DefaultValue(0.0)]
        public double AverageLowTO { get; set; } = 0.0;

        /// <summary>期間平均(高)TOを取得する</summary>
        [DefaultValue(0.0)]
        public double AverageHighTO { get; set; } = 0.0;
        #endregion

        #region プロパティ
        /// <summary>音圧を取得する</summary>
        [DefaultValue(0.0)]
        public double SoundPressure { get; set; } = 0.0;

        /// <summary>音響パワーを取得する</summary>
        [DefaultValue(0.0)]
        public double SoundPower { get; set; } = 0.0;
        #endregion
    }


    /// <summary>ユニットの基幹クラス</summary>
    public abstract class AbstractUnit : IComparable, IComparable<AbstractUnit>
    {
        #region プロパティ
        /// <summary>ユニットIDを取得する、設定する</summary>
        [DefaultValue("")]
        public string UnitID { get; set; }

        /// <summary>ユニット名を取得する、設定する</summary>
        [DefaultValue("")]
        public string UnitName { get; set; }

        /// <summary>使用中か表している</summary>
        /// <remarks>使用中のユニットの指定費用が変更できなくするため</remarks>
        [DefaultValue(false)]
        public bool UseCheck { get; set; }

        /// <summary>機器費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double EquipmentCost { get; set; }

        /// <summary>資材費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double MaterialCost { get; set; }

        /// <summary>設置工事費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double InstallCost { get; set; }

        /// <summary>費用の変動表示</summary>
        [XmlIgnore]
        public double TotalCost => Convert.ToDouble(this.EquipmentCost) + Convert.ToDouble(this.MaterialCost) + Convert.ToDouble(this.InstallCost);


        /// <summary>指定費用がセットされているか</summary>
        [DefaultValue(true)]
        public bool SetCost { get; set; } = true;

        /// <summary>グループ等で使用する略名を取得する、設定する</summary>
        [DefaultValue("")]
        public string SubName { get; set; }

        /// <summary>表示名を取得する</summary>
        [XmlIgnore]
        public string DisplayName
        {
            // A null or empty SubName falls back to UnitName. Any other SubName wins even when
            // UnitName is set: SubName "OU-A" with UnitName "Outdoor A" displays "OU-A".
            get
            {
                //略名で表示されることを望まれる事があるので
                return 
                    !String.IsNullOrEmpty(SubName) ? SubName : UnitName;
            }
        }

        /// <summary>ユニットのタイプ名を取得する、設定する</summary>
        [XmlIgnore]
        public string UnitTypeName { get; set; }

        /// <summary>ユニットの台数を取得する、設定する</summary>
        /// <remarks>台数は可変であるため、Xmlに記載はしない</remarks>
        [XmlIgnore]
        public int UnitQuantity { get; set; }
        #endregion

        #region コンストラクタ、デストラクタ

        /// <summary>コンストラクタ</summary>
        public AbstractUnit() { }

        /// <summary>コンストラクタ</summary>
        /// <param name="id">ユニットID</param>
        public AbstractUnit(string id)
        {
            // Only UnitID is assigned here. Names stay null, costs stay 0, UseCheck stays false
            // and SetCost stays true until set.
            this.UnitID = id;
        }

        #endregion

        #region 比較
        /// <summary>比較</summary>
        /// <param name="obj">比較対象オブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(object obj)
        {
            // Null is rejected before the cast. A non-null object that is not an AbstractUnit
            // makes the cast throw InvalidCastException.
            if (obj == null) throw (new ArgumentNullException("obj"));

            return (CompareTo((AbstractUnit)obj));
        }

        /// <summary>比較対象のオブジェクトの値を比較する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(AbstractUnit other)
        {
            if (other == null) throw (new ArgumentNullException("other"));

            // Ordering depends on UnitID only, compared culture-invariantly, so two units with the
            // same ID return 0 whatever their names or costs. A null UnitID sorts before any
            // non-null ID.
            return (String.Compare(this.UnitID, other.UnitID, StringComparison.InvariantCulture));
        }

        #endregion
    }
}
