/*
 * Holds the electricity charge settings as two parts: rate charges by registered power and block
 * charges by usage tier. The constructor flag is handed to the rate part only. Clone, comparison
 * and equality all delegate to the two parts in the same order: rate first, then block. The ==
 * operator adds null handling on top of Equals.
 */
using System;

using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 電気料金設定 Entity クラス
    /// </summary>
    public class ElectricityExpenseSettingEntity : ModelBase, ICloneable, IComparable, IComparable<ElectricityExpenseSettingEntity>, IEquatable<ElectricityExpenseSettingEntity>
    {
        /// <summary>
        /// 登録電力別
        /// </summary>
        public RateChargeTypeSettingEntity RateChargeTypeSetting { get; set; }
        /// <summary>
        /// 従量料金体系別
        /// </summary>
        public BlockChargeTypeSettingEntity BlockChargeTypeSetting { get; set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ElectricityExpenseSettingEntity() : this(false) { }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="initial"></param>
        public ElectricityExpenseSettingEntity(bool initial)
        {
            // The initial flag reaches only the rate-charge settings; the block-charge settings
            // always start from their parameterless constructor.
            RateChargeTypeSetting = new RateChargeTypeSettingEntity(initial);
            BlockChargeTypeSetting = new BlockChargeTypeSettingEntity();
        }

        #region ICloneable
        public ElectricityExpenseSettingEntity Clone()
        {
            return (ElectricityExpenseSettingEntity)CloneableClone();
        }
        protected object CloneableClone()
        {
            // The parameterless constructor first builds default parts, and the initializer then
            // replaces them with each part's own Clone result.
            var cloneObj = new ElectricityExpenseSettingEntity
            {
                RateChargeTypeSetting = RateChargeTypeSetting.Clone(),
                BlockChargeTypeSetting = BlockChargeTypeSetting.Clone()
            };

            return cloneObj;
        }
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region IComparable
        public int CompareTo(object obj)
        {
            // Null also fails the `is` test, so CompareTo(object) reports null and foreign types
            // as ArgumentException rather than ArgumentNullException.
            if (!(obj is ElectricityExpenseSettingEntity))
            {
                throw new ArgumentException("obj");
            }

            return CompareTo((ElectricityExpenseSettingEntity)obj);
        }
        public int CompareTo(ElectricityExpenseSettingEntity other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            // The ordering is lexicographic: the block settings only decide the result when the
            // rate settings compare as 0.
            var result = RateChargeTypeSetting.CompareTo(other.RateChargeTypeSetting);
            return result != 0 ? result :
                   BlockChargeTypeSetting.CompareTo(other.BlockChargeTypeSetting);
        }
        #endregion  IComparable

        #region IEquatable<ElectricityExpenseSettingEntity>
        public override bool Equals(object obj)
        {
            if (!(obj is ElectricityExpenseSettingEntity))
            {
                return false;
            }

            return Equals((ElectricityExpenseSettingEntity)obj);
        }
        public bool Equals(ElectricityExpenseSettingEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // Both parts must be equal; the block settings are not consulted once the rate
            // settings differ.
            return (RateChargeTypeSetting.Equals(other.RateChargeTypeSetting) &&
                    BlockChargeTypeSetting.Equals(other.BlockChargeTypeSetting));
        }
        public override int GetHashCode()
        {
            // The hash combines exactly the two parts that Equals compares, so equal settings hash
            // alike.
            return RateChargeTypeSetting.GetHashCode() ^
                   BlockChargeTypeSetting.GetHashCode();
        }

        public static bool operator ==(ElectricityExpenseSettingEntity x, ElectricityExpenseSettingEntity y)
        {
            // Two nulls are equal and a null left side equals only null; a null right side reaches
            // Equals, which returns false.
            if (x is null)
            {
                return y is null;
            }
            return x.Equals(y);
        }
        public static bool operator !=(ElectricityExpenseSettingEntity x, ElectricityExpenseSettingEntity y)
        {
            return !(x == y);
        }
        #endregion  IEquatable<ElectricityExpenseSettingEntity>
    }
}
