/*
 * Holds an electricity tariff: the charging method, a uniform price, high, middle and low prices,
 * and an hourly list that assigns a price step to each hour of the week. The boolean constructor
 * chooses between an empty list and a full week of unassigned hours. Copying clones every hourly
 * entry. Equality compares the list by position and then the five scalar settings, while ordering
 * uses only the scalars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 料金体系区分データリストビューモデル
    /// </summary>
    [Serializable]
    public class RateChargeTypeSettingEntity : ModelBase, ICloneable, IComparable, IComparable<RateChargeTypeSettingEntity>, IEquatable<RateChargeTypeSettingEntity>
    {

        /// <summary>
        /// 課金方法
        /// </summary>
        [XmlAttribute("Type")]
        public AccountTypes AccountType { get; set; }

        /// <summary>
        /// ユニフォーム料金設定
        /// </summary>
        [DefaultValue(0)]
        public double UniformAccount { get; set; }

        /// <summary>
        /// 高価格
        /// </summary>
        [DefaultValue(0)]
        public double HighAccount { get; set; }

        /// <summary>
        /// 中価格
        /// </summary>
        [DefaultValue(0)]
        public double MiddleAccount { get; set; }

        /// <summary>
        /// 低価格
        /// </summary>
        [DefaultValue(0)]
        public double LowAccount { get; set; }

        /// <summary>
        /// 期間リスト
        /// </summary>
        [XmlArray("AccountInformation")]
        [XmlArrayItem("Account")]
        public List<AccountInformationEntity> AccountInformationList { get; set; }

        #region[Model処理]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RateChargeTypeSettingEntity()
            : this(false)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RateChargeTypeSettingEntity(bool initial)
        {

            // Every instance starts as a uniform tariff with all four prices at 0, whichever
            // constructor is used.
            this.AccountType = AccountTypes.Uniform;
            this.UniformAccount = 0;
            this.HighAccount = 0;
            this.MiddleAccount = 0;
            this.LowAccount = 0;

            // The list exists after either constructor. The copy routine relies on this when it
            // adds to the list, and Equals relies on it when it reads Count.
            this.AccountInformationList = new List<AccountInformationEntity>(); // リストビュー

            //　データを作成する
            if (initial)
            {
                // Days run from Sunday (0) to Saturday (6), with hours 0 to 23 for each, giving 7
                // * 24 = 168 entries. They are stored with Sunday hour 0 first. Each entry gets
                // step NONE, so no hour is tied to a price band yet.
                for (DayOfWeek i = DayOfWeek.Sunday; i <= DayOfWeek.Saturday; i++)
                {
                    for (int j = 0; j <= 23; j++)
                    {
                        var data = new AccountInformationEntity()
                        {
                            SpecifiedTime = j,
                            SpecifiedDay = i,
                            AccountStep = AccountStepTypes.NONE
                        };
                        this.AccountInformationList.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public RateChargeTypeSettingEntity Clone()
        {
            return (RateChargeTypeSettingEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        protected object CloneableClone()
        {
            // The parameterless constructor passes false, so the copy's list starts empty. It then
            // receives exactly this instance's entries rather than 168 defaults.
            var setting = new RateChargeTypeSettingEntity()
            {
                AccountType = this.AccountType,
                UniformAccount = this.UniformAccount,
                HighAccount = this.HighAccount,
                MiddleAccount = this.MiddleAccount,
                LowAccount = this.LowAccount,
            };

            foreach (var item in this.AccountInformationList)
            {
                // Entries are cloned in order, so the copy's list lines up index by index with the
                // source, which Equals depends on.
                setting.AccountInformationList.Add(item.Clone());
            }

            return setting;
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

        #region[比較処理]
        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="obj">比較先の数値</param>
        /// <returns>値</returns>
        public int CompareTo(object obj)
        {
            // A null argument fails the type test and raises ArgumentException.
            if (!(obj is RateChargeTypeSettingEntity)) throw new ArgumentException("obj");

            return this.CompareTo((RateChargeTypeSettingEntity)obj);
        }

        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="other">比較先の数値</param>
        /// <returns>true：一致 false:不一致</returns>
        public int CompareTo(RateChargeTypeSettingEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");


            // Ordering goes by charging method, then the uniform, high, middle and low prices, and
            // the first nonzero comparison decides. The hourly list is never consulted, so tariffs
            // differing only in their hour steps compare as 0.
            int result = this.AccountType.CompareTo(other.AccountType);
            if (result == 0) result = this.UniformAccount.CompareTo(other.UniformAccount);
            if (result == 0) result = this.HighAccount.CompareTo(other.HighAccount);
            if (result == 0) result = this.MiddleAccount.CompareTo(other.MiddleAccount);
            if (result == 0) result = this.LowAccount.CompareTo(other.LowAccount);
            return result;
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is RateChargeTypeSettingEntity)) return false;
            return this.Equals((RateChargeTypeSettingEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(RateChargeTypeSettingEntity other)
        {
            if (other == null) return false;

            // If the counts differ, the test ends at once; for example, a 168-entry week never
            // equals an empty list. Otherwise entries are matched by index, so the same entries in
            // another order make the tariffs unequal.
            if (this.AccountInformationList.Count == other.AccountInformationList.Count)
            {
                for (int i = 0; i <= this.AccountInformationList.Count - 1; i++)
                {
                    if (!this.AccountInformationList[i].Equals(other.AccountInformationList[i])) return false;
                }
            }
            else
            {
                return false;
            }

            // This is reached only when every entry matched. The five scalars are then checked
            // with &&, which stops at the first difference.
            return
                this.AccountType.Equals(other.AccountType) &&
                this.UniformAccount.Equals(other.UniformAccount) &&
                this.HighAccount.Equals(other.HighAccount) &&
                this.MiddleAccount.Equals(other.MiddleAccount) &&
                this.LowAccount.Equals(other.LowAccount);
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // The hash combines the five scalars with the list count but not the entries. Equal
            // tariffs therefore hash alike, and changing one hour's step leaves the hash
            // unchanged.
            return
                this.AccountType.GetHashCode() ^
                this.UniformAccount.GetHashCode() ^
                this.HighAccount.GetHashCode() ^
                this.MiddleAccount.GetHashCode() ^
                this.LowAccount.GetHashCode() ^
                this.AccountInformationList.Count.GetHashCode();
        }


        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(RateChargeTypeSettingEntity x, RateChargeTypeSettingEntity y)
        {
            // Casting to object gives a reference test without calling this operator again.
            if ((object)x == null) return (object)y == null;
            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(RateChargeTypeSettingEntity x, RateChargeTypeSettingEntity y)
        {
            // Defined as the negation of ==.
            return !(x == y);
        }

        #endregion
    }
}
