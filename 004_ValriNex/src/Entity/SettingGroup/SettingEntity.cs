/*
 * Gathers one named set of application settings. These include its number and name, author,
 * autosave and its interval, project paths, logo path, language, region, and the nested unit,
 * cost, weather, tariff, night set back and fuel settings. Each property writes through the
 * inherited SetProperty helper. The constructors decide whether the hourly tariff and night set
 * back lists are pre-filled, and the copy clones every nested setting. Equality and hashing cover
 * fifteen members, while ordering uses the setting number alone, the same number SettingCollection
 * looks entries up by.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    using ValriNex;
    using ValriNex.Models;

    /// <summary>
    /// 設定エンティティクラス
    /// </summary>
    [Serializable]
    public class SettingEntity : ModelBase, ICloneable, IComparable, IComparable<SettingEntity>, IEquatable<SettingEntity>
    {
        /// <summary>
        /// 設定名
        /// </summary>
        private string settingName = "Default";

        /// <summary>
        /// 製作者
        /// </summary>
        private string preparedby = "";

        /// <summary>
        /// 設定番号
        /// </summary>
        private int settingNo;

        /// <summary>
        /// インストーラー情報の自動保存機能
        /// </summary>
        private bool autoSave;

        /// <summary>
        /// プロジェクト更新時間(分)
        /// </summary>
        private int minuters = 2;

        /// <summary>
        /// プロジェクト参照先
        /// </summary>
        private string projectReference = "";

        /// <summary>
        /// プロジェクト保存先
        /// </summary>
        private string defaultProjectPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// 会社ロゴパス
        /// </summary>
        private string componyImagePath = "";

        /// <summary>
        /// 言語
        /// </summary>
        private string languegeCountry = "UK";

        /// <summary>
        /// リージョン
        /// </summary>
        private Region region;

        /// <summary>
        /// 原価設定
        /// </summary>
        private CostSettingEntity costSetting = new CostSettingEntity();

        /// <summary>
        /// 単位設定
        /// </summary>
        private UnitEntity unitSetting;

        /// <summary>
        /// 気象データ設定
        /// </summary>
        private WeatherDataEntity weatherDataSetting;

        /// <summary>
        /// 料金設定
        /// </summary>
        [XmlElement]
        private ElectricityExpenseSettingEntity electricityExpenseSetting;

        /// <summary>
        /// Night Set Back設定
        /// </summary>
        [XmlElement]
        private NightSetBackSettingEntity nightSetBackSetting;

        /// <summary>
        /// その他燃料設定
        /// </summary>
        private OtherFuelEntity otherFuelSetting;


        #region[Property]

        /// <summary>
        /// 設定番号
        /// </summary>
        [XmlAttribute("No")]
        public int SettingNo
        {
            get
            {
                // The number identifies the setting. CompareTo orders by it alone, and
                // SettingCollection.GetSettingEntity finds entries by it. The parameterless
                // constructor sets -1.
                return this.settingNo;
            }

            set
            {
                this.SetProperty(ref this.settingNo, value);
            }
        }

        /// <summary>
        /// 設定名
        /// </summary>
        [XmlAttribute("Name")]
        public string SettingName
        {
            get
            {
                // The name starts as "Default". The one-argument constructor replaces it with
                // "No." plus the number, so SettingEntity(3) is named "No.3", while number 0 keeps
                // "Default". Equals, GetHashCode and CompareTo all ignore the name, so two
                // settings that differ only here are equal.
                return this.settingName;
            }

            set
            {
                this.SetProperty(ref this.settingName, value);
            }
        }

        /// <summary>
        /// 製作者
        /// </summary>
        [XmlElement]
        public string Preparedby
        {
            get
            {
                return this.preparedby;
            }

            set
            {
                this.SetProperty(ref this.preparedby, value);
            }
        }

        /// <summary>
        /// インストーラー情報の自動保存機能
        /// </summary>
        [XmlElement]
        public bool AutoSave
        {
            get
            {
                return this.autoSave;
            }

            set
            {
                this.SetProperty(ref this.autoSave, value);
            }
        }

        /// <summary>
        /// プロジェクト更新時間(分)
        /// </summary>
        [XmlElement]
        public int Minuters
        {
            get
            {
                // Starts at 2. The field is documented as a project update interval in minutes.
                return this.minuters;
            }

            set
            {
                this.SetProperty(ref this.minuters, value);
            }
        }

        /// <summary>
        /// プロジェクト参照先
        /// </summary>
        [XmlElement]
        public string ProjectReference
        {
            get
            {
                return this.projectReference;
            }

            set
            {
                this.SetProperty(ref this.projectReference, value);
            }
        }

        /// <summary>
        /// プロジェクト保存先
        /// </summary>
        [XmlElement]
        public string DefaultProjectPath
        {
            get
            {
                // Starts as the current user's Documents folder, read from the environment each
                // time an instance is created. A copy reads it too, and the clone's initializer
                // then overwrites it with the source's value.
                return this.defaultProjectPath;
            }

            set
            {
                this.SetProperty(ref this.defaultProjectPath, value);
            }
        }

        /// <summary>
        /// 会社ロゴパス
        /// </summary>
        [DefaultValue("")]
        [XmlElement]
        public string ComponyImagePath
        {
            get
            {
                return this.componyImagePath;
            }

            set
            {
                this.SetProperty(ref this.componyImagePath, value);
            }
        }

        /// <summary>
        /// 言語
        /// </summary>
        public string LanguegeCountry
        {
            get
            {
                // Starts as "UK". It has no XmlElement attribute, but as a public read-write
                // property the XML serializer still writes it as an element.
                return this.languegeCountry;
            }

            set
            {
                this.SetProperty(ref this.languegeCountry, value);
            }
        }

        /// <summary>
        /// リージョン
        /// </summary>
        [XmlElement]
        public Region Region
        {
            get
            {
                return this.region;
            }

            set
            {
                this.SetProperty(ref this.region, value);
            }
        }

        /// <summary>
        /// 単位設定
        /// </summary>
        [XmlElement]
        public UnitEntity UnitSetting
        {
            get
            {
                // Every constructor path assigns a new object here and to the other nested
                // settings. Equals, GetHashCode and the copy all call into these nested objects.
                return this.unitSetting;
            }

            set
            {
                this.SetProperty(ref this.unitSetting, value);
            }
        }

        /// <summary>
        /// 気象データ設定
        /// </summary>
        [XmlElement]
        public WeatherDataEntity WeatherDataSetting
        {
            get
            {
                return this.weatherDataSetting;
            }

            set
            {
                this.SetProperty(ref this.weatherDataSetting, value);
            }
        }

        /// <summary>
        /// 原価設定
        /// </summary>
        [XmlElement]
        public CostSettingEntity CostSetting
        {
            get
            {
                return this.costSetting;
            }

            set
            {
                this.SetProperty(ref this.costSetting, value);
            }
        }

        /// <summary>
        /// 料金設定
        /// </summary>
        public ElectricityExpenseSettingEntity ElectricityExpenseSetting
        {
            get
            {
                // Built with the constructor's initial flag, so its starting content depends on
                // which constructor ran.
                return this.electricityExpenseSetting;
            }

            set
            {
                this.SetProperty(ref this.electricityExpenseSetting, value);
            }
        }

        /// <summary>
        /// Night Set Back設定
        /// </summary>
        public NightSetBackSettingEntity NightSetBackSetting
        {
            get
            {
                // Also built with the initial flag. When the flag is true it starts with 168
                // hourly cells; when false it starts with none.
                return this.nightSetBackSetting;
            }

            set
            {
                this.SetProperty(ref this.nightSetBackSetting, value);
            }
        }

        /// <summary>
        /// その他燃料設定
        /// </summary>
        [XmlElement]
        public OtherFuelEntity OtherFuelSetting
        {
            get
            {
                return this.otherFuelSetting;
            }

            set
            {
                this.SetProperty(ref this.otherFuelSetting, value);
            }
        }
        #endregion

        #region[Model処理]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingEntity()
            : this(-1, false)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">設定番号</param>
        public SettingEntity(int no)
            : this(no, true)
        {
            // The chained (no, true) constructor has already run, so the entity is fully built,
            // with pre-filled hourly lists, before the name is changed here.
            if (no != 0)
            {
                this.SettingName = "No." + no.ToString();
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">設定番号</param>
        public SettingEntity(int no, bool initial)
        {
            // The parameterless constructor arrives here with -1 and false, which gives empty
            // hourly lists. The one-argument constructor passes true.
            this.SettingNo = no;
            this.SettingName = SettingName;
            this.Region = this.Region;
            // Each nested setting is created fresh in this constructor, so a new entity does not
            // reuse another entity's nested objects.
            this.UnitSetting = new UnitEntity();
            this.CostSetting = new CostSettingEntity();
            this.WeatherDataSetting = new WeatherDataEntity();
            // The initial flag is passed on, so the tariff and night set back schedules are
            // pre-filled only when the one-argument constructor is used.
            this.ElectricityExpenseSetting = new ElectricityExpenseSettingEntity(initial);
            this.NightSetBackSetting = new NightSetBackSettingEntity(initial);
            this.OtherFuelSetting = new OtherFuelEntity();
            // This must follow the assignment of OtherFuelSetting. New settings start with the
            // electricity source marked as in use, while the other five sources keep their own
            // defaults.
            this.OtherFuelSetting.Electricity.UseCheck = true;
        }

        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public SettingEntity Clone()
        {
            // This is a typed wrapper; the cast cannot fail because the routine builds a
            // SettingEntity.
            return (SettingEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // The initializer first runs the parameterless constructor, which builds nested
            // objects with empty hourly lists and number -1, and then overwrites every listed
            // member. Each nested setting comes from its own Clone, so the copy's nested objects
            // are separate from this entity's. Strings are immutable, so assigning them directly
            // is enough.
            return new SettingEntity
            {
                SettingNo = this.SettingNo,
                SettingName = this.SettingName,
                Preparedby = this.Preparedby,
                AutoSave = this.AutoSave,
                Minuters = this.Minuters,
                DefaultProjectPath = this.DefaultProjectPath,
                ComponyImagePath = this.ComponyImagePath,
                LanguegeCountry = this.LanguegeCountry,
                ProjectReference = this.ProjectReference,
                Region = this.Region,
                UnitSetting = this.UnitSetting.Clone(),
                CostSetting = this.CostSetting.Clone(),
                WeatherDataSetting = this.WeatherDataSetting.Clone(),
                ElectricityExpenseSetting = this.ElectricityExpenseSetting.Clone(),
                NightSetBackSetting = this.NightSetBackSetting.Clone(),
                OtherFuelSetting = this.OtherFuelSetting.Clone(),
            };
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            // ICloneable callers reach the same copy routine as the typed Clone.
            return this.CloneableClone();
        }
        #endregion

        #region[比較処理]
        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="obj">比較先の数値</param>
        /// <returns>値</returns>
        public int CompareTo(object obj)
        {
            // A null argument fails this type test and raises ArgumentException.
            if (!(obj is SettingEntity))
            {
                throw new ArgumentException("obj");
            }

            return this.CompareTo((SettingEntity)obj);
        }
        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="other">比較先の数値</param>
        /// <returns>true：一致 false:不一致</returns>
        public int CompareTo(SettingEntity other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            // Ordering uses the setting number only, so settings sort 1, 2, 3 regardless of name
            // or content. Two settings with the same number compare as 0 even when Equals finds
            // them different.
            return this.SettingNo.CompareTo(other.SettingNo);
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            // Null and objects of other types are unequal.
            if (!(obj is SettingEntity))
            {
                return false;
            }

            return this.Equals((SettingEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(SettingEntity other)
        {
            // This == is the overloaded operator. For a non-null argument it calls Equals(null),
            // which returns false at this check, so the chain ends.
            if (other == null)
            {
                return false;
            }
            // The nested ifs act as one long AND. Number and unit settings come first, then
            // autosave, then the interval, then the remaining members, and any mismatch skips to
            // the final return false. The setting name is the one member that is never compared.
            if (this.SettingNo.Equals(other.SettingNo) &&
                this.UnitSetting.Equals(other.UnitSetting))
            {
                if (this.AutoSave.Equals(other.AutoSave))
                {
                    if (this.Minuters.Equals(other.Minuters))
                    {
                        // From Region onward the members are compared with &&, stopping at the
                        // first difference. Each nested setting is compared with its own type's
                        // Equals; for example, the night set back setting matches its cells by
                        // position.
                        if (this.Region.Equals(other.Region) &&
                            this.DefaultProjectPath.Equals(other.DefaultProjectPath) &&
                            this.ComponyImagePath.Equals(other.ComponyImagePath) &&
                            this.LanguegeCountry.Equals(other.LanguegeCountry) &&
                            this.Preparedby.Equals(other.Preparedby) &&
                            this.ProjectReference.Equals(other.ProjectReference) &&
                            this.CostSetting.Equals(other.CostSetting) &&
                            this.WeatherDataSetting.Equals(other.WeatherDataSetting) &&
                            this.ElectricityExpenseSetting.Equals(other.ElectricityExpenseSetting) &&
                            this.NightSetBackSetting.Equals(other.NightSetBackSetting) &&
                            this.OtherFuelSetting.Equals(other.OtherFuelSetting))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // The hash is the XOR of the same fifteen members that Equals compares, so equal
            // settings hash alike. Each nested part contributes only what its own GetHashCode
            // uses, such as the cell count and temperature of the night set back schedule.
            return
                 this.SettingNo.GetHashCode() ^
                 this.UnitSetting.GetHashCode() ^
                 this.CostSetting.GetHashCode() ^
                 this.WeatherDataSetting.GetHashCode() ^
                 this.DefaultProjectPath.GetHashCode() ^
                 this.ComponyImagePath.GetHashCode() ^
                 this.LanguegeCountry.GetHashCode() ^
                 this.ProjectReference.GetHashCode() ^
                 this.Region.GetHashCode() ^
                 this.Preparedby.GetHashCode() ^
                 this.AutoSave.GetHashCode() ^
                 this.Minuters.GetHashCode() ^
                 this.ElectricityExpenseSetting.GetHashCode() ^
                 this.NightSetBackSetting.GetHashCode() ^
                 this.OtherFuelSetting.GetHashCode();
        }

        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(SettingEntity x, SettingEntity y)
        {
            // The object cast makes a reference test that does not re-enter this operator, and two
            // nulls are equal.
            if ((object)x == null)
            {
                return (object)y == null;
            }

            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(SettingEntity x, SettingEntity y)
        {
            // Defined as the negation of ==.
            return !(x == y);
        }

        #endregion


    }
}
