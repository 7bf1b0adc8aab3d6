/*
 * Keeps the list of local supply units, which XmlSerializer writes as repeated LocalSupplyUnit
 * elements. It looks up names by ID, allocates the lowest free ID of the form LD-nnn, and adds,
 * renames or removes units. Update and Delete store the target ID in the shared _equipmentID field
 * before passing IsSearchSetting to Find or RemoveAll. IsSearchSetting therefore matches whatever
 * ID was set last. Clone copies each unit, comparison orders first by count and then element by
 * element, and equality checks elements in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Local Supply Unit Setting Entity クラス
    /// </summary>
    public class LocalSupplyUnitSettingEntity : ICloneable, IComparable, IComparable<LocalSupplyUnitSettingEntity>, IEquatable<LocalSupplyUnitSettingEntity>
    {
        /// <summary>
        /// GetLocalNewID reads the number at offset 3, which relies on this prefix being exactly
        /// three characters.
        /// </summary>
        private const string LocalSupplyDeviceIdInitial = "LD-";
        /// <summary>
        /// Unit numbers run from 1 to 100, so at most 100 distinct generated IDs exist.
        /// </summary>
        private const int MaxUnitNumber = 100;

        private string _equipmentID;

        /// <summary>
        /// Local Supply Setting List
        /// </summary>
        [XmlElement("LocalSupplyUnit", typeof(LocalSupplyUnitEntity))]
        public List<LocalSupplyUnitEntity> LocalSupplySettingList { get; set; } = new List<LocalSupplyUnitEntity>();

        /// <summary>
        /// Returns the name of the first unit whose ID matches under invariant-culture comparison,
        /// or an empty string when none does.
        /// </summary>
        public string GetLocalUnitName(string id)
        {
            foreach (LocalSupplyUnitEntity entity in LocalSupplySettingList)
            {
                if (entity.EquipmentID.Equals(id, StringComparison.InvariantCulture))
                {
                    return entity.EquipmentName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Example: with LD-001, LD-002 and LD-004 in the list, numbers 1, 2 and 4 are flagged and
        /// LD-003 is returned. An empty list gives LD-001, and a list using all 100 numbers gives
        /// an empty string.
        /// </summary>
        public string GetLocalNewID()
        {
            // Sized 101 so each unit number can index its own slot; slot 0 is never offered.
            bool[] unitNoUseFlag = new bool[MaxUnitNumber + 1];
            if (LocalSupplySettingList.Count == 0)
            {
                return LocalSupplyDeviceIdInitial + "001";
            }

            for (int index = 1; index <= MaxUnitNumber; index++)
            {
                unitNoUseFlag[index] = false;
            }

            foreach (LocalSupplyUnitEntity entity in LocalSupplySettingList)
            {
                try
                {
                    // Takes the three characters after the prefix. IDs that are too short, not
                    // numeric or above 100 (for example LD-150) throw, and the catch swallows the
                    // error, so such IDs reserve no number.
                    int id = Convert.ToInt32(entity.EquipmentID.Substring(3, 3));
                    unitNoUseFlag[id] = true;
                }
                catch { }
            }

            for (int index = 1; index <= MaxUnitNumber; index++)
            {
                if (unitNoUseFlag[index] == false)
                {
                    // The 000 format zero-pads the number, so 7 becomes LD-007.
                    return LocalSupplyDeviceIdInitial + string.Format("{0:000}", index);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a 1-based substring clipped to the string's end. Example: Mid("LD-007", 4, 3)
        /// gives "007", and Mid("LD-007", 5, 10) gives "07". A start past the end or a null string
        /// gives "", while a start below 1 or a negative length throws.
        /// </summary>
        public string Mid(string str, int start, int len)
        {
            if (start <= 0)
            {
                throw new ArgumentException("引数'start'は1以上でなければなりません。");
            }
            else if (len < 0)
            {
                throw new ArgumentException("引数'len'は0以上でなければなりません。");
            }
            else if ((str == null) || (str.Length < start))
            {
                return "";
            }
            else if (str.Length < start + len)
            {
                return str.Substring(start - 1);
            }
            else
            {
                return str.Substring(start - 1, len);
            }
        }

        /// <summary>
        /// The unit is appended without checking its ID, so duplicate IDs are accepted; false is
        /// returned only if List.Add throws.
        /// </summary>
        public bool Add(LocalSupplyUnitEntity LocalUnit)
        {
            try
            {
                LocalSupplySettingList.Add(LocalUnit);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the name is updated: the first unit whose ID matches LocalUnit's ID takes
        /// LocalUnit's name, and its region is kept.
        /// </summary>
        public bool Update(LocalSupplyUnitEntity LocalUnit)
        {
            try
            {
                // Must be set before Find, because IsSearchSetting matches against this field.
                _equipmentID = LocalUnit.EquipmentID;

                LocalSupplyUnitEntity localSupplyUnitEntity = new LocalSupplyUnitEntity();
                // Find returns the first match or null, and null makes the method return false.
                localSupplyUnitEntity = LocalSupplySettingList.Find(IsSearchSetting);

                if (localSupplyUnitEntity != null)
                {
                    localSupplyUnitEntity.EquipmentName = LocalUnit.EquipmentName;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// RemoveAll drops every unit with the ID, duplicates included. True is returned even when
        /// nothing matched.
        /// </summary>
        public bool Delete(LocalSupplyUnitEntity localUnit)
        {
            try
            {
                _equipmentID = localUnit.EquipmentID;
                LocalSupplySettingList.RemoveAll(IsSearchSetting);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches against the ID that Update or Delete stored last, so calling it on its own uses
        /// that leftover ID.
        /// </summary>
        public bool IsSearchSetting(LocalSupplyUnitEntity localUnit)
        {
            return localUnit.EquipmentID.Equals(_equipmentID, System.StringComparison.InvariantCulture);
        }

        #region ICloneable
        public LocalSupplyUnitSettingEntity Clone()
        {
            return (LocalSupplyUnitSettingEntity)CloneableClone();
        }
        private object CloneableClone()
        {
            // Each unit is cloned into a new list, so renaming a unit in the copy leaves the
            // original unchanged.
            var cloneList = new LocalSupplyUnitSettingEntity();
            foreach (LocalSupplyUnitEntity localSupplyUnitEntity in LocalSupplySettingList)
            {
                cloneList.LocalSupplySettingList.Add(localSupplyUnitEntity.Clone());
            }

            return cloneList;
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
            if (!(obj is LocalSupplyUnitSettingEntity))
            {
                throw new ArgumentException("obj");
            }

            return CompareTo((LocalSupplyUnitSettingEntity)obj);
        }
        /// <summary>
        /// 比較
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(LocalSupplyUnitSettingEntity other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            //リストの要素数が違っていたらそれを返す
            if (LocalSupplySettingList.Count != other.LocalSupplySettingList.Count)
            {
                // Example: a list of 3 against a list of 5 returns -2 without looking at any unit.
                return LocalSupplySettingList.Count - other.LocalSupplySettingList.Count;
            }

            //要素に大きなさがあった場合はそれを返す
            int wrk = 0;
            for (int i = 0; i <= LocalSupplySettingList.Count - 1; i++)
            {
                // With equal counts, the first unit pair that compares unequal decides the result,
                // so list order matters.
                wrk = LocalSupplySettingList[i].CompareTo(other.LocalSupplySettingList[i]);
                if (wrk != 0)
                {
                    return wrk;
                }
            }
            // Reaches here as 0 when every pair compares equal, including two empty lists.
            return wrk;
        }
        #endregion  IComparable

        #region IEquatable<LocalSupplyUnitSettingEntity>
        public override bool Equals(object obj)
        {
            if (!(obj is LocalSupplyUnitSettingEntity))
            {
                return false;
            }

            return Equals((LocalSupplyUnitSettingEntity)obj);
        }
        public bool Equals(LocalSupplyUnitSettingEntity other)
        {
            if (other == null)
            {
                return false;
            }

            //リストの要素数が違っていたらその時点でNG
            if (LocalSupplySettingList.Count == other.LocalSupplySettingList.Count)
            {
                // Units are matched by position, so the same units in a different order compare
                // unequal.
                for (int i = 0; i <= LocalSupplySettingList.Count - 1; i++)
                {
                    if (!LocalSupplySettingList[i].Equals(other.LocalSupplySettingList[i]))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        public override int GetHashCode()
        {
            // The count is the only value hashed, and equal lists always have equal counts, so
            // equal settings hash alike.
            return LocalSupplySettingList.Count;
        }

        public static bool operator ==(LocalSupplyUnitSettingEntity x, LocalSupplyUnitSettingEntity y)
        {
            // Two nulls are equal and a null left side equals only null; a null right side reaches
            // Equals, which returns false.
            if (x is null)
            {
                return y is null;
            }
            return x.Equals(y);
        }
        public static bool operator !=(LocalSupplyUnitSettingEntity x, LocalSupplyUnitSettingEntity y)
        {
            return !(x == y);
        }
        #endregion  IEquatable<LocalSupplyUnitSettingEntity>
    }
}
