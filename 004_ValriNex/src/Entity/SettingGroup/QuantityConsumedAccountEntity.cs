/*
 * Describes one tier of a consumption-based tariff: an annual consumption band from Start to End,
 * a rate, and fixed amounts for high, middle and low load, all written as XML attributes. A new
 * tier starts with the band 0 to 0.1 and every amount at 0. The number No orders tiers that share
 * a band but is not saved. Copies take all seven members, ordering looks at four of them, equality
 * checks all seven, and hashing uses the four ordering members.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 数量消費制クラス
    /// </summary>
    [Serializable]
    public class QuantityConsumedAccountEntity : ICloneable, IComparable, IComparable<QuantityConsumedAccountEntity>, IEquatable<QuantityConsumedAccountEntity>
    {
        /// <summary>
        /// Because of XmlIgnore, No is not written. After loading from XML every tier holds 0 here,
        /// and tiers with the same band are then ordered by Rate.
        /// </summary>
        [XmlIgnore]
        public int No { get; set; }
        /// <summary>
        /// 開始年間消費量
        /// </summary>
        [XmlAttribute("Start")]
        public double QuantityConsumedStart { get; set; }

        /// <summary>
        /// 終了年間消費量
        /// </summary>
        [XmlAttribute("End")]
        public double QuantityConsumedEnd { get; set; } = 0.1;

        /// <summary>
        /// 累進率
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute("Rate")]
        public double Rate { get; set; } = 0.0;

        /// <summary>
        /// 定額（高負荷）
        /// </summary>
        [XmlAttribute("High")]
        [DefaultValue(0)]
        public double High { get; set; } = 0.0;

        /// <summary>
        /// 定額（中負荷）
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute("Middle")]
        public double Middle { get; set; } = 0.0;

        /// <summary>
        /// 定額（低負荷）
        /// </summary>
        [DefaultValue(0)]
        [XmlAttribute("Low")]
        public double Low { get; set; } = 0.0;

        #region[Model処理]
        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public QuantityConsumedAccountEntity Clone()
        {
            // This is a typed wrapper; the cast always succeeds because the routine builds this
            // type.
            return (QuantityConsumedAccountEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // Every member is a double or an int, so the copy does not depend on this tier. No is
            // carried over even though XML does not keep it.
            return new QuantityConsumedAccountEntity()
            {
                No = this.No,
                QuantityConsumedStart = this.QuantityConsumedStart,
                QuantityConsumedEnd = this.QuantityConsumedEnd,
                Rate = this.Rate,
                High = this.High,
                Middle = this.Middle,
                Low = this.Low,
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

        #region[比較処理]
        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="obj">比較先の数値</param>
        /// <returns>値</returns>
        public int CompareTo(object obj)
        {
            // A null argument fails the type test and raises ArgumentException.
            if (!(obj is QuantityConsumedAccountEntity)) throw new ArgumentException("obj");

            return this.CompareTo((QuantityConsumedAccountEntity)obj);
        }

        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="other">比較先の数値</param>
        /// <returns>true：一致 false:不一致</returns>
        public int CompareTo(QuantityConsumedAccountEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");

            // Tiers sort by band start, then band end, then No, then rate. For example, bands 0–10
            // and 0–20 tie on the start, differ on the end, and 0–10 sorts first.
            int result = this.QuantityConsumedStart.CompareTo(other.QuantityConsumedStart);
            if (result == 0) result = this.QuantityConsumedEnd.CompareTo(other.QuantityConsumedEnd);
            if (result == 0) result = this.No.CompareTo(other.No);
            // High, Middle and Low take no part in ordering. Two tiers that differ only in those
            // amounts compare as 0, while Equals reports them as different.
            if (result == 0) result = this.Rate.CompareTo(other.Rate);
            return result;
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is QuantityConsumedAccountEntity)) return false;
            return this.Equals((QuantityConsumedAccountEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(QuantityConsumedAccountEntity other)
        {
            if (other == null) return false;

            // The non-short-circuit & evaluates all seven comparisons. A tier equals another only
            // when every member matches, and double.Equals treats NaN as equal to NaN.
            return
                this.QuantityConsumedStart.Equals(other.QuantityConsumedStart) &
                this.QuantityConsumedEnd.Equals(other.QuantityConsumedEnd) &
                this.No.Equals(other.No) &
                this.Rate.Equals(other.Rate) &
                this.High.Equals(other.High) &
                this.Middle.Equals(other.Middle) &
                this.Low.Equals(other.Low);
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // Only the four ordering members are hashed. They are a subset of what Equals checks,
            // so equal tiers always hash alike, and tiers that differ only in their fixed amounts
            // collide.
            return
                 this.QuantityConsumedStart.GetHashCode() ^
                 this.QuantityConsumedEnd.GetHashCode() ^
                 this.No.GetHashCode() ^
                 this.Rate.GetHashCode();
        }

        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(QuantityConsumedAccountEntity x, QuantityConsumedAccountEntity y)
        {
            // The object casts make a reference null test, so this operator is not re-entered.
            if ((object)x == null) return (object)y == null;
            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(QuantityConsumedAccountEntity x, QuantityConsumedAccountEntity y)
        {
            // Defined as the negation of ==.
            return !(x == y);
        }

        #endregion
    }
}
