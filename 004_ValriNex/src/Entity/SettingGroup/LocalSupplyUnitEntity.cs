/*
 * Identifies one local supply unit by region, ID and display name, which XmlSerializer writes as
 * the attributes Region, ID and Name. Units are ordered by region, then ID, then name, and the
 * string comparisons use the invariant culture. Equality requires all three to match, while the
 * hash uses only the ID and name. The == operator adds null handling on top of Equals.
 */
using System;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Local Supply Unit Entity クラス
    /// </summary>
    public class LocalSupplyUnitEntity : ICloneable, IComparable, IComparable<LocalSupplyUnitEntity>, IEquatable<LocalSupplyUnitEntity>
    {
        /// <summary>
        /// セットアップ時専用リージョン
        /// </summary>
        [XmlAttribute("Region")]
        public Region Region { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        [XmlAttribute("ID")]
        public string EquipmentID { get; set; }

        /// <summary>
        /// ローカルユニット名称
        /// </summary>
        [XmlAttribute("Name")]
        public string EquipmentName { get; set; } = "";

        #region ICloneable
        public LocalSupplyUnitEntity Clone()
        {
            return (LocalSupplyUnitEntity)CloneableClone();
        }
        protected object CloneableClone()
        {
            // All three values are assigned directly into a new instance.
            var cloneObj = new LocalSupplyUnitEntity
            {
                Region = Region,
                EquipmentID = EquipmentID,
                EquipmentName = EquipmentName
            };

            return cloneObj;
        }

        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region IComparable
        /// <summary>
        /// 比較
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Null also fails the `is` test, so it gets ArgumentException here rather than
            // ArgumentNullException.
            if (!(obj is LocalSupplyUnitEntity))
            {
                throw new ArgumentException("obj");
            }

            return CompareTo((LocalSupplyUnitEntity)obj);
        }
        /// <summary>
        /// 比較
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(LocalSupplyUnitEntity other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            // Example: two units in the same region with IDs LD-001 and LD-002 give a negative
            // result whatever their names.
            int wrk = Region.CompareTo(other.Region);
            if (wrk != 0)
            {
                return wrk;
            }

            // string.Compare sorts a null ID before any non-null ID instead of throwing.
            wrk = string.Compare(EquipmentID, other.EquipmentID, StringComparison.InvariantCulture);
            if (wrk != 0)
            {
                return wrk;
            }

            return string.Compare(EquipmentName, other.EquipmentName, StringComparison.InvariantCulture);
        }
        #endregion

        #region IEquatable<LocalSupplyUnitEntity>
        public override bool Equals(object obj)
        {
            if (!(obj is LocalSupplyUnitEntity))
            {
                return false;
            }

            return Equals((LocalSupplyUnitEntity)obj);
        }

        public bool Equals(LocalSupplyUnitEntity other)
        {
            if (other == null)
            {
                return false;
            }

            // The single & evaluates all three comparisons even after one fails; the result is
            // true only when ID, region and name all match.
            return (EquipmentID.Equals(other.EquipmentID, StringComparison.InvariantCulture) &
                    Region.Equals(other.Region) &
                    EquipmentName.Equals(other.EquipmentName, StringComparison.InvariantCulture));
        }

        public override int GetHashCode()
        {
            // Region is left out of the hash, but objects that compare equal still hash alike
            // because ID and name are also compared. The name defaults to an empty string.
            return
                EquipmentID.GetHashCode() ^
                EquipmentName.GetHashCode();
        }

        public static bool operator ==(LocalSupplyUnitEntity x, LocalSupplyUnitEntity y)
        {
            // Two nulls are equal and a null left side equals only null; a null right side reaches
            // Equals, which returns false.
            if (x is null)
            {
                return y is null;
            }
            return x.Equals(y);
        }
        public static bool operator !=(LocalSupplyUnitEntity x, LocalSupplyUnitEntity y)
        {
            return !(x == y);
        }

        #endregion  IEquatable<LocalSupplyUnitEntity>
    }
}
