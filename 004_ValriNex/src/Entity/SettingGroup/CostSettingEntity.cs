#region Using

using ValriNex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ValriNex.Entity.ProjectGroup;
using ValriNex.Manager;

#endregion

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 詳細見積設定のエンティティ
    /// (ルートノード)
    /// </summary>
    [XmlRoot("CostSetting")]
    public class CostSettingEntity : ICloneable, IComparable, IComparable<CostSettingEntity>, IEquatable<CostSettingEntity>
    {
        /// <summary>
        /// 単価設定群
        /// </summary>
        public UnitCostSettingEntity UnitCostSetting { get; set; } = new UnitCostSettingEntity();
        /// <summary>
        /// 現地調達機器設定群
        /// </summary>
        public LocalSupplyUnitSettingEntity LocalSupplySetting { get; set; } = new LocalSupplyUnitSettingEntity();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CostSettingEntity()
        {
            this.UnitListCheck();
        }
        private Region region;
        /// <summary>
        /// Unit情報を管理しているXMLを操作して、
        /// 単価情報を保持しているXMLのUnitIDを操作する処理
        /// </summary>
        public void UnitListCheck()
        {
            var mng = new UnitManager();
            mng.Read();
            foreach (var item in mng.UnitListCollection)
            {
                this.region = item.Region;
                List<UnitCostEntity> del = new List<UnitCostEntity>();
                del.AddRange(this.UnitCostSetting.CostSettingList.Where(x => x.Region == this.region));
                foreach (var unitCost in del)
                {
                    if (unitCost.EquipmentType != UnitCostTypes.LocalSupply)
                    {
                        if (item.GetUnitData(unitCost.EquipmentID) == null)
                        {
                            this.UnitCostSetting.Delete(unitCost);
                        }
                    }
                }
                foreach (var unit in item.HydroUnits)
                {
                    this.UnitListCheck(UnitCostTypes.HydroUnit, unit);
                }

                foreach (var unit in item.OutdoorUnits)
                {
                    this.UnitListCheck(UnitCostTypes.OutdoorUnit, unit);
                }

                foreach (var unit in item.HotWaterCylinders)
                {
                    this.UnitListCheck(UnitCostTypes.TankUnit, unit);
                }

                foreach (var unit in item.IOs)
                {
                    if (unit.SetCost == true)
                    {
                        this.UnitListCheck(UnitCostTypes.IoUnit, unit);
                    }
                }

                foreach (var unit in item.OtherUnits)
                {
                    this.UnitListCheck(UnitCostTypes.IoUnit, unit);
                }

                foreach (var unit in item.LocalSupplyDevices)
                {
                    this.UnitListCheck(UnitCostTypes.LocalSupplyDevice, unit);
                }

            }
            this.UnitCostSetting.CostSettingList = this.UnitCostSetting.CostSettingList.OrderBy(x => x.Region).ThenBy(x => x.EquipmentType).ThenBy(x => x.EquipmentID).ToList();
        }

        private void UnitListCheck(UnitCostTypes costType, AbstractUnit unit)
        {
            if (string.IsNullOrEmpty(unit.UnitID)) return;

            if (this.UnitCostSetting.GetCostSetting(this.region, costType, unit.UnitID) == null)
            {
                this.UnitCostSetting.Add(this.region, unit, costType);
            }
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        public CostSettingEntity Clone()
        {
            return (CostSettingEntity)this.CloneableClone();
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        protected object CloneableClone()
        {
            return new CostSettingEntity
            {
                UnitCostSetting = this.UnitCostSetting.Clone(),
                LocalSupplySetting = this.LocalSupplySetting.Clone(),
            };
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        /// <summary>
        /// 別のオブジェクトとこのインスタンスと比較し、それらの、並べ替え順序における相対的な値を示す符号付き数値を返します。
        /// </summary>
        /// <param name="obj"> このインスタンスと比較するオブジェクト</param>
        /// <returns> この値は、 このインスタンスとobj の相対値が大きい場合はより大きくなり、 このインスタンスとobj の相対値が等しい場合は 0 になり、 このインスタンスとobj の相対値が小さい場合はより小さくなります。 このインスタンスは、objのインスタンスでした.</returns>
        public int CompareTo(object obj)
        {
            if (!(obj is CostSettingEntity)) throw new ArgumentException("obj");

            return this.CompareTo((CostSettingEntity)obj);
        }

        /// <summary>
        /// 別のインスタンスにこのインスタンスと比較しそれらの並べ替え順の相対的な値を示す符号付き数値を返します。
        /// </summary>
        /// <param name="other"> このインスタンスと比較するインスタンス</param>
        /// <returns> この値は、 このインスタンスと other の相対値が大きい場合はより大きくなり、 このインスタンスと other の相対値が等しい場合は 0 になり、 このインスタンスと other の相対値が小さい場合はより小さくなります。 このインスタンスは、other のインスタンスのとき.</returns>
        public int CompareTo(CostSettingEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");

            int result = this.UnitCostSetting.CompareTo(other.UnitCostSetting);
            return result != 0 ? result :
                this.LocalSupplySetting.CompareTo(other.LocalSupplySetting);
        }

        /// <summary>
        /// 指定したオブジェクトがこのオブジェクトと等しいか否かを判断します。
        /// </summary>
        /// <param name="obj"> 現在のインスタンスと比較するオブジェクト</param>
        /// <returns> 指定したオブジェクトが現在のオブジェクトと等しい場合は true。それ以外の場合は false。</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is CostSettingEntity)) return false;

            return this.Equals((CostSettingEntity)obj);
        }

        /// <summary>
        /// 指定したオブジェクトがこのインスタンスと等しいか否かを判断します。
        /// </summary>
        /// <param name="other"> このインスタンスと比較するインスタンス</param>
        /// <returns> 指定したオブジェクトが現在のオブジェクトと等しい場合は true。それ以外の場合は false。</returns>
        public bool Equals(CostSettingEntity other)
        {
            if (other == null) return false;

            return
                this.UnitCostSetting.Equals(other.UnitCostSetting) &&
                this.LocalSupplySetting.Equals(other.LocalSupplySetting);
        }

        /// <summary>
        /// このインスタンスの一意のハッシュ値を取得します。
        /// </summary>
        /// <returns> このインスタンスのハッシュ値。</returns>
        public override int GetHashCode()
        {
            return
                this.UnitCostSetting.GetHashCode() ^
                this.LocalSupplySetting.GetHashCode();
        }

        /// <summary>
        /// 指定した2つのインスタンスが等しいか否かを返却します。
        /// </summary>
        /// <param name="x"> 比較する1つ目のインスタンス</param>
        /// <param name="y"> 比較する2つ目のインスタンス</param>
        /// <returns> 一方が null 参照 (Visual Basic では Nothing) だった場合は false。現在のオブジェクトが、他方の欄で指定した Object と等しければ、true。それ以外の場合は false。x および y が null 参照 (Visual Basic では Nothing) の場合は、true。</returns>
        public static bool operator ==(CostSettingEntity x, CostSettingEntity y)
        {
            if (x as object == null) return y as object == null;

            return x.Equals(y);
        }

        /// <summary>
        /// 指定した2つのインスタンスが等しくないか否かを返却します。
        /// </summary>
        /// <param name="x"> 比較する1つ目のインスタンス</param>
        /// <param name="y"> 比較する2つ目のインスタンス</param>
        /// <returns> 一方が null 参照 (Visual Basic では Nothing) だった場合は true。現在のオブジェクトが、他方の欄で指定した Object と等しくなければ、true。それ以外の場合は false。x および y が null 参照 (Visual Basic では Nothing) の場合は、false。</returns>
        public static bool operator !=(CostSettingEntity x, CostSettingEntity y)
        {
            return !(x == y);
        }
    }
}
