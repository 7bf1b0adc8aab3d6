/*
 * Holds one hour cell of a weekly night set back schedule: a weekday, an hour number and a set
 * back type, written as the XML attributes Day, Time and Use. A cell can be copied member by
 * member. Cells are ordered by day, then hour, then set back type. Equals, GetHashCode and both
 * operators all look at the same three values, so they agree on which cells match.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Night Set Back 情報エンティティ
    /// </summary>
    [Serializable]
    public class NightSetBackListEntity : ModelBase, ICloneable, IComparable, IComparable<NightSetBackListEntity>, IEquatable<NightSetBackListEntity>
    {

        /// <summary>
        /// 指定曜日
        /// </summary>
        [XmlAttribute("Day")]
        public DayOfWeek SpecifiedDay { get; set; }

       

        /// <summary>
        /// 指定時間
        /// </summary>
        [XmlAttribute("Time")]
        public int SpecifiedTime { get; set; }

        /// <summary>
        /// データあり
        /// </summary>
        [DefaultValue(NightSetBackTypes.None)]
        [XmlAttribute("Use")]
        public NightSetBackTypes NightSetBack { get; set; }



        #region[Model処理]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NightSetBackListEntity(DayOfWeek day, int time)
            : this(day,time ,NightSetBackTypes.None)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NightSetBackListEntity()
            : this(DayOfWeek.Sunday, 0, NightSetBackTypes.None)
        {
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NightSetBackListEntity(DayOfWeek day, int time, NightSetBackTypes  nsb)
        {
            // Both shorter constructors end up here. The parameterless one gives Sunday, hour 0
            // and None, which is also the state the XML serializer starts from before it applies
            // the attributes. Because Use has a DefaultValue of None, the serializer leaves that
            // attribute out for None cells, and those cells read back as None.
            this.SpecifiedDay = day;
            this.SpecifiedTime = time;
            this.NightSetBack = nsb;
        }


        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public NightSetBackListEntity Clone()
        {
            // This is a typed wrapper over the shared copy routine. The cast cannot fail, because
            // that routine always builds a NightSetBackListEntity.
            return (NightSetBackListEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // All three members are value types, so the new cell does not depend on this one after
            // the copy.
            return new NightSetBackListEntity
            {
                SpecifiedDay = this.SpecifiedDay,
                SpecifiedTime = this.SpecifiedTime,
                NightSetBack = this.NightSetBack,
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
            // A null argument also fails the type test, so it raises ArgumentException rather than
            // ArgumentNullException.
            if (!(obj is NightSetBackListEntity)) throw new ArgumentException("obj");

            return this.CompareTo((NightSetBackListEntity)obj);
        }

        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="other">比較先の数値</param>
        /// <returns>true：一致 false:不一致</returns>
        public int CompareTo(NightSetBackListEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");

            // Both differences are computed up front, but only the first nonzero one decides.
            // Sunday is 0 and Saturday is 6, so Monday hour 23 against Tuesday hour 0 gives a
            // negative result from the day alone.
            int daynumber = Convert.ToInt32(this.SpecifiedDay).CompareTo(Convert.ToInt32(other.SpecifiedDay));
            int time = this.SpecifiedTime.CompareTo(other.SpecifiedTime);

            if (daynumber != 0)
            {
                return daynumber;
            }

            if (time != 0)
            {
                return time;
            }

            // This is reached only when day and hour are the same. Cells that differ only in set
            // back type are ordered by the enum's own comparison, and identical cells return 0.
            if (Convert.ToInt32(this.NightSetBack).CompareTo(Convert.ToInt32(other.NightSetBack)) != 0)
            {
                return this.NightSetBack.CompareTo(other.NightSetBack);
            }

            return 0;
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is NightSetBackListEntity)) return false;
            return this.Equals((NightSetBackListEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(NightSetBackListEntity other)
        {
            // This == is the overloaded operator. For a non-null argument it calls Equals(null),
            // which comes back here with a null and returns false, so the chain stops.
            if (other == null) return false;

            // The non-short-circuit & evaluates all three comparisons, and the result is the same
            // as the && form.
            return this.SpecifiedDay.Equals(other.SpecifiedDay) &
                this.SpecifiedTime.Equals(other.SpecifiedTime) &
                this.NightSetBack.Equals(other.NightSetBack);
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // The hash is the XOR of the three member hashes, so cells that are equal always hash
            // alike. Different cells can collide: Monday hour 2 and Tuesday hour 1 give the same
            // value when the type matches, since 1 ^ 2 equals 2 ^ 1.
            return
                 this.SpecifiedDay.GetHashCode() ^
                 this.SpecifiedTime.GetHashCode() ^
                 this.NightSetBack.GetHashCode();
        }


        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(NightSetBackListEntity x, NightSetBackListEntity y)
        {
            // Casting to object makes this a reference test that does not call this operator
            // again. Two nulls are equal, and a null is never equal to a cell.
            if ((object)x == null) return (object)y == null;
            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(NightSetBackListEntity x, NightSetBackListEntity y)
        {
            // Defining != as the negation of == keeps the two operators consistent.
            return !(x == y);
        }

        #endregion
    }
}
