/*
 * Unit catalog for one region: lists of hydro, all-in-one, outdoor, cylinder, local supply, I/O
 * and other units read from XML, plus OutdoorPatterns, the outdoor unit IDs used to build
 * combinations. Each typed getter binary-searches its list with a probe made from the id and
 * returns a clone, or a fresh entity from the parameterless constructor when the id is absent.
 * GetUnitData tries those getters in a fixed order and returns null when all of them fail.
 * GetAllUnitPatterns pairs outdoor units with their combinable hydro units of a requested type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    public class UnitListEntity
    {
        /// <summary>
        /// リージョン区分
        /// </summary>
        [XmlAttribute("Region")]
        [DefaultValue(default(Region))]
        public Region Region { get; set; }

        /// <summary>
        /// 室内機リスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Hydro")]
        public List<HydroUnitEntity> HydroUnits { get; set; }

        /// <summary>
        /// エクゾネット製品リスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("AllInOne")]
        public List<HydroUnitEntity> AllInOneUnits { get; set; }

        /// <summary>
        /// 室外機リスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Outdoor")]
        public List<OutdoorUnitEntity> OutdoorUnits { get; set; }

        /// <summary>
        /// 貯湯タンクユニットリスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Cylinder", typeof(HotWaterCylinderEntity))]
        public List<HotWaterCylinderEntity> HotWaterCylinders { get; set; }

        /// <summary>
        /// 現地給湯装置リスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Device")]
        public List<LocalSupplyDevice> LocalSupplyDevices { get; set; }

        /// <summary>
        /// I/Oリスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("IO")]
        public List<IoEntity> IOs { get; set; }

        /// <summary>
        /// オプションリスト
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Other")]
        public List<OtherUnitEntity> OtherUnits { get; set; }

        /// <summary>
        /// Outdoor unit IDs, in the order GetAllUnitPatterns walks them, each looked up with
        /// GetOutdoorUnit.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("Pattern")]
        public string[] OutdoorPatterns { get; set; }

        /// <summary>
        /// 同梱する室外機を取得する
        /// </summary>
        /// <param name="hydroUnitID">室内機ID</param>
        /// <returns>マッチした室外機</returns>
        public List<string> GetCombineOutdoorList(string hydroUnitID)
        {
            // Returns outdoor unit names rather than IDs, in OutdoorUnits order; an outdoor unit
            // that lists the same hydro ID twice is added twice, and an empty list means no
            // outdoor unit accepts the hydro unit.
            var data = new List<string>();

            // 室外機リスト
            foreach (var outdoor in OutdoorUnits)
            {
                // 室内機リスト
                foreach (var hydro in outdoor.CombineHydroUnits)
                {
                    // 室内機と一致した場合対象とする
                    if (hydro.Equals(hydroUnitID, StringComparison.InvariantCulture))
                    {
                        data.Add(outdoor.UnitName);
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// IDから機器名を取得する
        /// </summary>
        /// <param name="id">選択機器のID</param>
        /// <returns>機器名</returns>
        public string GetUnitName(string id)
        {
            // Goes through GetUnitData, so the same search order and first-match rule apply; an
            // unknown id yields an empty string rather than null.
            AbstractUnit unit = this.GetUnitData(id);
            if (unit == null)
            {
                return string.Empty;
            }

            // For an other unit of type 省エネ制御ユニット the name is SubName followed by UnitName in
            // parentheses, so SubName A and UnitName B give A(B); every other unit returns
            // UnitName alone.
            if (unit is OtherUnitEntity && ((OtherUnitEntity)unit).OtherUnitType == OtherUnitTypes.省エネ制御ユニット)
            {
                return string.Format("{0}({1})", unit.SubName, unit.UnitName);
            }

            return unit.UnitName;
        }

        /// <summary>
        /// IDから機器の情報を取得する
        /// </summary>
        /// <param name="id">機器のID</param>
        /// <returns>機器の情報</returns>
        public AbstractUnit GetUnitData(string id)
        {
            // Categories are tried in this order and the first result whose UnitID is neither null
            // nor empty wins, so an id present in two lists resolves to the earlier category. The
            // getters signal absence with a new entity instead of null, so this method checks
            // UnitID and returns null only after all seven have failed.
            AbstractUnit unit = null;
            unit = this.GetHydroUnit(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetAllInOneUnit(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetOutdoorUnit(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetHotWaterCylinder(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetLocalSupplyDevice(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetIO(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            unit = this.GetOtherUnit(id);
            if (!string.IsNullOrEmpty(unit.UnitID))
            {
                return unit;
            }

            return null;
        }

        /// <summary>
        /// IDから室内機を取得する
        /// </summary>
        /// <param name="id">室内機のID</param>
        /// <returns>室内機</returns>
        public HydroUnitEntity GetHydroUnit(string id)
        {
            // Only this getter sorts its list before searching, in place with the element type's
            // default comparer, so the sort changes the order of HydroUnits itself. The other
            // getters rely on their lists already being in that order for BinarySearch to find
            // entries.
            this.HydroUnits.Sort();
            var result = this.HydroUnits.BinarySearch(new HydroUnitEntity(id));
            if (result > -1)
            {
                // A clone is returned, so callers can edit the result without changing the catalog
                // entry's values or the nested objects its Clone copies.
                return this.HydroUnits[result].Clone();
            }

            // A missing id gives a new entity from the parameterless constructor; GetUnitData
            // treats a result whose UnitID is null or empty as not found.
            return new HydroUnitEntity();
        }

        /// <summary>
        /// IDからエクゾネット製品を取得する
        /// </summary>
        /// <param name="id">エクゾネット製品のID</param>
        /// <returns>エクゾネット製品</returns>
        public HydroUnitEntity GetAllInOneUnit(string id)
        {
            // AllInOneUnits also holds HydroUnitEntity records, so this uses the same probe type
            // as GetHydroUnit but doesn't sort first.
            var result = this.AllInOneUnits.BinarySearch(new HydroUnitEntity(id));
            if (result > -1)
            {
                return this.AllInOneUnits[result].Clone();
            }

            return new HydroUnitEntity();
        }

        /// <summary>
        /// IDから室外機を取得する
        /// </summary>
        /// <param name="id">室外機のID</param>
        /// <returns>室外機情報</returns>
        public OutdoorUnitEntity GetOutdoorUnit(string id)
        {
            // The entry found is cloned together with its nested data and its CombineHydroUnits
            // list, so the patterns built from it don't share that list with the catalog.
            var result = this.OutdoorUnits.BinarySearch(new OutdoorUnitEntity(id));
            if (result > -1)
            {
                return this.OutdoorUnits[result].Clone();
            }

            return new OutdoorUnitEntity();
        }

        /// <summary>
        /// IDから貯湯タンクユニットを取得する
        /// </summary>
        /// <param name="id">貯湯タンクユニットのID</param>
        /// <returns>貯湯タンクユニット</returns>
        public HotWaterCylinderEntity GetHotWaterCylinder(string id)
        {
            var result = this.HotWaterCylinders.BinarySearch(new HotWaterCylinderEntity(id));
            if (result > -1)
            {
                return this.HotWaterCylinders[result].Clone();
            }

            return new HotWaterCylinderEntity();
        }
        
        /// <summary>
        /// IDから現地設置給湯装置を取得する
        /// </summary>
        /// <param name="id">現地設置給湯装置のID</param>
        /// <returns>現地設置給湯装置</returns>
        public LocalSupplyDevice GetLocalSupplyDevice(string id)
        {
            var result = this.LocalSupplyDevices.BinarySearch(new LocalSupplyDevice(id));
            if (result > -1)
            {
                return this.LocalSupplyDevices[result].Clone();
            }

            return new LocalSupplyDevice();
        }

        /// <summary>
        /// IDからIO情報を取得する
        /// </summary>
        /// <param name="id">IOのID</param>
        /// <returns>IO情報</returns>
        public IoEntity GetIO(string id)
        {
            var result = this.IOs.BinarySearch(new IoEntity(id));
            if (result > -1)
            {
                return this.IOs[result].Clone();
            }

            return new IoEntity();
        }

        /// <summary>
        /// IDからオプション情報を取得する
        /// </summary>
        /// <param name="id">オプションのID</param>
        /// <returns>オプション情報</returns>
        public OtherUnitEntity GetOtherUnit(string id)
        {
            var result = this.OtherUnits.BinarySearch(new OtherUnitEntity(id));
            if (result > -1)
            {
                return this.OtherUnits[result].Clone();
            }

            return new OtherUnitEntity();
        }

        /// <summary>
        /// 機器種類と一致する室内機と、マッチする室外機の組み合わせを取得する
        /// </summary>
        /// <param name="unitType">室内機の機器種類</param>
        /// <returns>取得した組み合わせリスト</returns>
        public UnitPatternEntity[] GetAllUnitPatterns(UnitTypes unitType)
        {
            // Patterns come out in OutdoorPatterns order, then in each outdoor unit's
            // CombineHydroUnits order, and duplicates are kept.
            var patterns = new List<UnitPatternEntity>();

            // 組み合わせパターン探索
            foreach (var outdoorID in this.OutdoorPatterns)
            {
                // 室外機情報取得
                var outdoor = this.GetOutdoorUnit(outdoorID);

                // One outdoor clone is fetched per pattern ID and shared by every pattern built
                // from it, while each hydro unit is a separate clone, and GetHydroUnit re-sorts
                // HydroUnits on every call.
                foreach (var hydroID in outdoor.CombineHydroUnits)
                {
                    // 室内機情報取得
                    var hydro = this.GetHydroUnit(hydroID);

                    // 機器タイプが一致するかを確認
                    if (!hydro.UnitType.Equals(unitType))
                    {
                        // A hydro ID that GetHydroUnit can't find yields a new entity whose
                        // UnitType is default(UnitTypes), so it passes this filter only when
                        // unitType is that default value.
                        continue;
                    }

                    // 条件にマッチする場合
                    patterns.Add(new UnitPatternEntity { Outdoor = outdoor, Unit = hydro });
                }
            }

            // An empty array, not null, is returned when nothing matches.
            return patterns.ToArray();
        }
    }
}
