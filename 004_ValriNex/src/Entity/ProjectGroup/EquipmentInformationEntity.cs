/*
 * Holds the equipment chosen for one configuration and maps it to XML: one hydro unit, one outdoor
 * unit, one hot water cylinder and one second remote, plus lists of local supply devices and I/O
 * units. GetUnitData resolves an id by checking the four single units first, then binary-searching
 * the two lists through GetLocalSupplyDevice and GetIo, and it returns the stored instances
 * themselves. GetCombineCount counts how many used devices and I/Os a given other unit controls.
 * Clone builds a copy whose units and lists are all new objects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 装置機器情報
    /// </summary>
    public class EquipmentInformationEntity : ICloneable
    {
        /// <summary>
        /// 室内機情報
        /// </summary>
        [XmlElement]
        public HydroUnitEntity HydroUnit { get; set; }

        /// <summary>
        /// 室外機情報
        /// </summary>
        [XmlElement]
        public OutdoorUnitEntity OutdoorUnit { get; set; }

        /// <summary>
        /// 貯湯タンクユニット情報
        /// </summary>
        [XmlElement("TankCapacity")]
        public HotWaterCylinderEntity HotWaterCylinder { get; set; }

        /// <summary>
        /// オプション情報
        /// </summary>
        [XmlElement("SecondRemote")]
        public OtherUnitEntity SecondRemote { get; set; }

        /// <summary>
        /// 現地給湯装置情報リスト
        /// </summary>
        [XmlArray("LocalPreparationList")]
        [XmlArrayItem("LocalPreparationEntity")]
        public List<LocalSupplyDevice> LocalSupplyDevices { get; set; }

        /// <summary>
        /// I/O情報リスト
        /// </summary>
        [XmlArray("IoList")]
        public List<IoEntity> IoList { get; set; }

        /// <summary>
        /// IDから機器の情報を取得する
        /// </summary>
        /// <param name="id">機器のID</param>
        /// <returns>機器の情報</returns>
        public AbstractUnit GetUnitData(string id)
        {
            // The four single units are tested in this fixed order, and the first whose UnitID
            // equals id under invariant-culture comparison wins, so if two of them share an id the
            // earlier one is returned.
            if (HydroUnit.UnitID.Equals(id, StringComparison.InvariantCulture))
            {
                return this.HydroUnit;
            }

            if (OutdoorUnit.UnitID.Equals(id, StringComparison.InvariantCulture))
            {
                return this.OutdoorUnit;
            }

            if (HotWaterCylinder.UnitID.Equals(id, StringComparison.InvariantCulture))
            {
                return this.HotWaterCylinder;
            }

            if (SecondRemote.UnitID.Equals(id, StringComparison.InvariantCulture))
            {
                return this.SecondRemote;
            }

            // The two lists are searched only after no single unit matches; a device hit returns
            // at once, otherwise the I/O result is returned as is, which is null when the id is
            // found nowhere.
            AbstractUnit unit = this.GetLocalSupplyDevice(id);
            if (unit != null)
            {
                return unit;
            }

            unit = this.GetIo(id);
            return unit;
        }

        /// <summary>
        /// IDから現地給湯装置情報を取得する
        /// </summary>
        /// <param name="id">機器のID</param>
        /// <returns>現地給湯装置情報</returns>
        public LocalSupplyDevice GetLocalSupplyDevice(string id)
        {
            // List.BinarySearch compares a probe built from id against the elements with the
            // element type's default comparer, so LocalSupplyDevices must already be sorted in
            // that comparer's order or entries can be missed; a negative result means not found.
            var result = this.LocalSupplyDevices.BinarySearch(new LocalSupplyDevice(id));
            if (result > -1)
            {
                return this.LocalSupplyDevices[result];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// IDからI/O情報を取得する
        /// </summary>
        /// <param name="id">機器のID</param>
        /// <returns>I/O情報</returns>
        public IoEntity GetIo(string id)
        {
            // This is the same lookup over IoList, with the same sorted-order precondition; unlike
            // the catalog getters in UnitListEntity it hands back the stored entity rather than a
            // copy, so edits to the result change this configuration.
            var result = this.IoList.BinarySearch(new IoEntity(id));
            if (result > -1)
            {
                return this.IoList[result];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// セントラルリモコン制御対象数を取得する
        /// </summary>
        /// <param name="otherUnit">セントラルリモコン情報</param>
        /// <returns>セントラルリモコン制御対象数</returns>
        public int GetCombineCount(OtherUnitEntity otherUnit)
        {
            // Collects the counted IDs; the I/O pass below also reads it, so devices must be
            // gathered before I/Os are examined.
            var existIDs = new List<string>();

            // 現地給湯装置情報から対象を抽出
            foreach (var local in this.LocalSupplyDevices)
            {
                // 使用チェックOFFの場合は処理を行わない
                if (!local.UseCheck)
                {
                    continue;
                }

                // A used device counts when otherUnit lists its UnitID; a device that appears
                // twice in LocalSupplyDevices is counted twice.
                if (otherUnit.CombineLocalSupplyDevices.Contains(local.UnitID))
                {
                    existIDs.Add(local.UnitID);
                }
            }

            // I/O情報から対象を抽出
            foreach (var io in this.IoList)
            {
                // 使用チェックOFFの場合は処理を行わない
                if (!io.UseCheck)
                {
                    continue;
                }

                if (otherUnit.CombineIOs.Contains(io.UnitID))
                {
                    // An I/O is skipped if any ID in its SharedID list is already collected,
                    // whether from a device or an earlier I/O, so list order decides which of the
                    // sharing I/Os is kept. Example: used I/Os A with SharedID [B] and B with
                    // SharedID [A], both in CombineIOs, give A added, then B finds A and is
                    // skipped, so the pair adds 1.
                    var shared = false;
                    foreach (var id in io.SharedID)
                    {
                        if (existIDs.Contains(id))
                        {
                            shared = true;
                            break;
                        }
                    }

                    // 対象に共通IDのI/Oが存在しない場合
                    if (!shared)
                    {
                        // I/Oの機器IDを対象として追加
                        existIDs.Add(io.UnitID);
                    }
                }
            }

            // Returns 0 when nothing in either list is both in use and listed by otherUnit.
            return existIDs.Count;
        }

        public EquipmentInformationEntity Clone()
        {
            return (EquipmentInformationEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // Each single unit is replaced by its own Clone and both lists are rebuilt element by
            // element, so adding, removing or editing entries in the copy leaves this instance
            // untouched.
            var eq = new EquipmentInformationEntity();
            eq.HydroUnit = this.HydroUnit.Clone();
            eq.OutdoorUnit = this.OutdoorUnit.Clone();
            eq.HotWaterCylinder = this.HotWaterCylinder.Clone();
            eq.SecondRemote = this.SecondRemote.Clone();

            eq.LocalSupplyDevices = new List<LocalSupplyDevice>();
            foreach (var local in this.LocalSupplyDevices)
            {
                eq.LocalSupplyDevices.Add(local.Clone());
            }

            eq.IoList = new List<IoEntity>();
            foreach (var io in this.IoList)
            {
                eq.IoList.Add(io.Clone());
            }

            return eq;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
