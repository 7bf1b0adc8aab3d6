/*
 * Stores per-region cost overrides for equipment, plus the collection that holds them. A
 * UnitCostEntity is keyed by Region, EquipmentType and EquipmentID, which are all that CompareTo
 * examines, while Equals also compares the three cost parts. UnitCostSettingEntity keeps entries
 * in a list serialized as repeated UnitCost elements. It finds entries by key through CompareTo,
 * removes them through Equals, and re-sorts the list by Region, type and ID when an entry is built
 * from an AbstractUnit. Both classes deep-copy and compare their contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using ValriNex.Entity.ProjectGroup;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>ユニットの指定費用を管理するエンティティクラス</summary>
    public class UnitCostEntity : ModelBase, ICloneable, IComparable, IComparable<UnitCostEntity>, IEquatable<UnitCostEntity>
    {
        #region プロパティ

        /// <summary>地域を取得する、設定する</summary>
        [XmlAttribute("Region")]
        public Region Region { get; set; }

        /// <summary>機器種別を取得する、設定する</summary>
        [XmlAttribute("Type")]
        [DefaultValue(UnitCostTypes.Outdoor)]
        public UnitCostTypes EquipmentType { get; set; }

        /// <summary>機器ID(ユニットの機器ID等)を取得する、設定する</summary>
        [XmlAttribute("ID")]
        [DefaultValue("")]
        public string EquipmentID { get; set; }

        /// <summary>No.を取得する、設定する</summary>
        /// <remarks>No.内部使用のみ</remarks>
        [XmlIgnore]
        public int No
        {
            get
            {
                return no;
            }
            set
            {
                // No and EquipmentList are XmlIgnore, so they exist only in memory and come back
                // at their defaults after deserializing. Every setter in this class routes through
                // ModelBase.SetProperty.
                SetProperty(ref no, value);
            }
        }
        /// <summary>No.</summary>
        /// <remarks>No.内部使用のみ</remarks>
        [XmlIgnore]
        private int no;

        /// <summary>機器構成を取得する、設定する</summary>
        [XmlIgnore]
        [DefaultValue("")]
        public string EquipmentList
        {
            get
            {
                return equipmentList;
            }
            set
            {
                SetProperty(ref equipmentList, value);
            }
        }
        /// <summary>機器構成</summary>
        private string equipmentList;

        /// <summary>機器費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double EquipmentCost 
        { 
            get
            {
                return this.equipmentCost;
            }
            set
            {
                SetProperty(ref equipmentCost, value);
            }
        }
        /// <summary>機器費</summary>
        private double equipmentCost;

        /// <summary>資材費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double MaterialCost 
        {
            get
            {
                return this.materialCost;
            }
            set
            {
                SetProperty(ref materialCost, value);
            }
        }
        /// <summary>資材費</summary>
        private double materialCost;

        /// <summary>設置工事費を取得する、設定する</summary>
        [DefaultValue(0)]
        public double InstallCost 
        {
            get
            {
                return this.installCost;
            }
            set
            {
                SetProperty(ref installCost, value);
            }
        }
        /// <summary>設置工事費</summary>
        private double installCost;

        /// <summary>機器費+資材費+設置工事費</summary>
        public double TotalCost => this.EquipmentCost + this.MaterialCost + this.InstallCost;
       
        #endregion

        #region コンストラクタ、デストラクタ
        /// <summary>コンストラクタ</summary>
        public UnitCostEntity() : base()
        {
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="region">Region</param>
        /// <param name="type">ユニット種別</param>
        /// <param name="id">ユニットID</param>
        public UnitCostEntity(Region region, UnitCostTypes type, string id) : this()
        {
            // Setting the key fields and zeroing the costs lets an instance serve as the zero-cost
            // search key built in GetCostSetting.
            this.Region = region;
            this.EquipmentID = id;
            this.EquipmentType = type;
            this.EquipmentCost = 0;
            this.MaterialCost = 0;
            this.InstallCost = 0;
        }

        #endregion

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピーの値</returns>
        public UnitCostEntity Clone()
        {
            // The cast cannot fail because CloneableClone always constructs a UnitCostEntity.
            return (UnitCostEntity)CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        protected object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitCostEntity copy = new UnitCostEntity
            {
                //プロパティをクローン
                Region = this.Region,
                EquipmentType = this.EquipmentType,
                No = this.No,
                EquipmentID = this.EquipmentID,
                EquipmentList = this.EquipmentList,
                EquipmentCost = this.EquipmentCost,
                MaterialCost = this.MaterialCost,
                InstallCost = this.InstallCost
            };

            // All eight stored values are copied, including the in-memory No and EquipmentList.
            // Strings are shared but immutable, so editing one copy never affects the other.
            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>比較</summary>
        /// <param name="obj">比較対象オブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(object obj)
        {
            if (!(obj is UnitCostEntity))
            {
                // Null and every other type land here as an ArgumentException, not an
                // ArgumentNullException.
                throw (new ArgumentException("obj"));
            }

            return (CompareTo((UnitCostEntity)obj));
        }

        /// <summary>比較対象のオブジェクトの値を比較する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(UnitCostEntity other)
        {
            if (other == null)
            {
                throw (new ArgumentNullException("other"));
            }

            int compare;

            // Order is Region, then EquipmentType, then EquipmentID, and each step returns as soon
            // as it differs. Costs, No and EquipmentList play no part, so two entries for the same
            // equipment with different prices compare as 0.
            compare = this.Region.CompareTo(other.Region);
            if (compare != 0) return (compare);
            compare = this.EquipmentType.CompareTo(other.EquipmentType);
            if (compare != 0) return (compare);
            // The ID comparison is culture-invariant, so the order does not depend on the
            // machine's culture settings.
            return (String.Compare(this.EquipmentID, other.EquipmentID, StringComparison.InvariantCulture));
        }

        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitCostEntity)) return (false);
            return (Equals((UnitCostEntity)obj));
        }

        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitCostEntity other)
        {
            if (other == null) return (false);
            // Equality is stricter than ordering. The same key with a different EquipmentCost,
            // MaterialCost or InstallCost is unequal, while No and EquipmentList are still
            // ignored.
            return (
                this.EquipmentType == other.EquipmentType
                && this.Region == other.Region
                && String.Equals(this.EquipmentID, other.EquipmentID, StringComparison.InvariantCulture)
                && this.EquipmentCost.Equals(other.EquipmentCost)
                && this.MaterialCost.Equals(other.MaterialCost)
                && this.InstallCost.Equals(other.InstallCost));
        }

        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals checks, with a null ID hashed as an empty string,
            // so equal entities always hash alike.
            return (this.EquipmentType.GetHashCode() ^ this.Region.GetHashCode()
                ^ (this.EquipmentID ?? String.Empty).GetHashCode()
                ^ this.EquipmentCost.GetHashCode() ^ this.MaterialCost.GetHashCode() ^ this.InstallCost.GetHashCode());
        }
        #endregion

        #region operator
        /// <summary>比較等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator == (UnitCostEntity x, UnitCostEntity y)
        {
            // Casting to object makes these plain reference null checks rather than recursive
            // calls to this operator. Two nulls are equal; one null is not.
            if (((object)x == null))
            {
                return ((object)y == null);
            }
            return x.Equals(y);
        }

        /// <summary>比較非等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator != (UnitCostEntity x, UnitCostEntity y)
        {
            return !(x == y);
        }
        #endregion


    }
    /// <summary>指定費用設定を管理するエンティティクラス</summary>
    public class UnitCostSettingEntity : ICloneable, IComparable, IComparable<UnitCostSettingEntity>, IEquatable<UnitCostSettingEntity>
    {
        #region プロパティ

        /// <summary>指定費用設定リストを取得する、設定する</summary>
        [XmlElement("UnitCost", typeof(UnitCostEntity))]
        public List<UnitCostEntity> CostSettingList { get; set; } = new List<UnitCostEntity>();

        #endregion

        #region 指定費用取得
        /// <summary>Region、ユニット種別、ユニットIDをキーに、指定費用設定を探す</summary>
        /// <param name="region">Region</param>
        /// <param name="costType">ユニット種別</param>
        /// <param name="costID">ユニットID</param>
        /// <returns>key値で一致するUnitCostEntity</returns>
        public UnitCostEntity GetCostSetting(Region region, UnitCostTypes costType, string costID)
        {
            // The probe carries zero costs, but matching uses CompareTo, so only Region, type and
            // ID matter. Null list entries are skipped, and the first match in list order wins.
            UnitCostEntity key = new UnitCostEntity(region, costType, costID);
            int index;
            index = this.CostSettingList.FindIndex(x => x != null && x.CompareTo(key) == 0);
            if (index < 0)
            {
                // A missing key yields null rather than an exception, so callers must test the
                // result.
                return null;
            }

            // Returns the stored instance itself, so editing it changes the setting held in the
            // list.
            return this.CostSettingList[index];
        }
        #endregion


        #region 指定費用CRUD
        /// <summary>追加</summary>
        /// <param name="cost">ユニット種別</param>
        public void Add(UnitCostEntity cost)
        {
            // Appends as given, with no sort and no duplicate check, unlike the overload below.
            this.CostSettingList.Add(cost);
        }

        /// <summary>アウトドアユニットから指定費用を作る</summary>
        /// <param name="region">地域</param>
        /// <param name="unitCost">ユニット</param>
        /// <param name="type">ユニット種別</param>
        public void Add(Region region, AbstractUnit unitCost, UnitCostTypes type)
        {
            // The entry takes the unit's ID and three costs as they stand now. The costs are
            // doubles copied by value, so later edits to the unit do not reach the entry.
            UnitCostEntity costEntity = new UnitCostEntity()
            {
                Region = region,
                EquipmentType = type,
                No = 0,
                EquipmentID = unitCost.UnitID,
                EquipmentCost = unitCost.EquipmentCost,
                MaterialCost = unitCost.MaterialCost,
                InstallCost = unitCost.InstallCost,
            };

            // After appending, the list is replaced by a sorted copy. OrderBy is stable, so the
            // last OrderBy (Region) becomes the primary key and the earlier ones break ties:
            // Region, then EquipmentType, then EquipmentID. Anyone holding the old list object
            // keeps the unsorted order and misses later changes.
            this.CostSettingList.Add(costEntity);
            //追加した時点でもソートしておきたいので 
            this.CostSettingList = 
                this.CostSettingList.OrderBy(x => x.EquipmentID).OrderBy(x => x.EquipmentType).OrderBy(x => x.Region).ToList();
        }

        /// <summary>指定費用を削除する</summary>
        /// <param name="cost">指定費用</param>
        /// <returns>true，false </returns>
        public bool Delete(UnitCostEntity cost)
        {
            // IndexOf and Remove compare through UnitCostEntity.Equals. The first entry with the
            // same key and the same three costs is removed, even if it is a different instance
            // from the argument. A matching key with different costs returns false.
            if(this.CostSettingList.IndexOf(cost) > -1)
            {
                this.CostSettingList.Remove(cost);
                return true;
            }

            return false;
        }
        #endregion


        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピーの値</returns>
        public UnitCostSettingEntity Clone()
        {
            return (UnitCostSettingEntity)CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitCostSettingEntity copy = new UnitCostSettingEntity();

            //デープコピー
            foreach (UnitCostEntity setting in this.CostSettingList)
            {
                // Each entry is cloned, so editing costs in the copy leaves this list untouched.
                copy.CostSettingList.Add((UnitCostEntity)setting.Clone());
            }

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>比較</summary>
        /// <param name="obj">比較対象オブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(object obj)
        {
            if (!(obj is UnitCostSettingEntity))
            {
                throw (new ArgumentException("obj"));
            }

            return (CompareTo((UnitCostSettingEntity)obj));
        }

        /// <summary>比較対象のオブジェクトの値を比較する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>int 比較結果(0:同じ、－1:同じでない)</returns>
        public int CompareTo(UnitCostSettingEntity other)
        {
            if (other == null)
            {
                throw (new ArgumentNullException("other"));
            }

            // A shorter list sorts first because the count difference is returned directly: 3
            // entries against 5 gives -2.
            if (this.CostSettingList.Count != other.CostSettingList.Count)
            {
                return ((this.CostSettingList.Count - other.CostSettingList.Count));
            }

            int result = 0;
            // With equal counts, entries are compared pairwise in list order and the first nonzero
            // key comparison wins. Lists with the same keys but different costs compare as 0.
            for (int i = 0; i <= this.CostSettingList.Count - 1; i++)
            {
                result = this.CostSettingList[i].CompareTo(other.CostSettingList[i]);
                if (result != 0) return (result);
            }
            return (result);
        }

        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitCostSettingEntity)) return (false);
            return (Equals((UnitCostSettingEntity)obj));
        }

        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitCostSettingEntity other)
        {
            if (other == null) return (false);
            // Equality needs the same count and pairwise equal entries in the same order, costs
            // included. The same entries in another order are unequal.
            if (this.CostSettingList.Count == other.CostSettingList.Count)
            {
                for (int i = 0; i <= this.CostSettingList.Count - 1; i++)
                {
                    if (!this.CostSettingList[i].Equals(other.CostSettingList[i]))
                    {
                        return (false);
                    }
                }
            }
            else
            {
                return (false);
            }
            return (true);
        }

        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Hashing only the count stays consistent with Equals, because equal lists always have
            // equal counts; every list of the same length falls in one bucket.
            return (this.CostSettingList.Count.GetHashCode());
        }
        #endregion

        #region operator
        /// <summary>比較等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator == (UnitCostSettingEntity x, UnitCostSettingEntity y)
        {
            if (((object)x == null))
            {
                return ((object)y == null);
            }
            // Casting x to object above avoids recursing into this operator, and Equals returns
            // false for a null y.
            return x.Equals(y);
        }

        /// <summary>比較非等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator != (UnitCostSettingEntity x, UnitCostSettingEntity y)
        {
            return !(x == y);
        }
        #endregion


    }
}
