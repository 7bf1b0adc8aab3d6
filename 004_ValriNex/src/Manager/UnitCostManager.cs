/*
 * Reads and writes unit costs as comma-separated text with the columns name, type, ID, equipment
 * cost, material cost and install cost. Reading starts from a new CostSettingEntity, whose
 * constructor already fills cost entries from the unit list. It then overwrites the costs of
 * entries whose ID matches a row, and adds rows of type LocalSupply as new entries. Writing emits
 * a header and then one row per cost entry in the same column order.
 */
namespace ValriNex.Manager
{
    using ValriNex.Common.Utils;
    using ValriNex.Entity.SettingGroup;
    using ValriNex.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    public class UnitCostManager : AbstractManager
    {
        public CostSettingEntity CostSetting { get; set; }

        public UnitCostManager() : base()
        {
        }

        /// <summary>
        /// The path is opened as given, not joined with FileName.
        /// </summary>
        public override bool Read(string path)
        {

            this.CostSetting = new CostSettingEntity();
            // The local-supply list is rebuilt from the file rows only.
            CostSetting.LocalSupplySetting.LocalSupplySettingList = new List<LocalSupplyUnitEntity>();

            using StreamReader reader = new StreamReader(path);
            UnitCostTypes equipmentType;
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                // Empty lines and lines starting with ";", such as the header that Write emits,
                // are skipped; every other line needs at least six fields.
                if (line.Length > 0 && line.Substring(0, 1) != ";")
                {
                    string[] values = line.Split(',');
                    // The lambda parameter named CostSetting is each matching UnitCostEntity, so
                    // every entry with this ID gets the row's costs whatever its region or type.
                    CostSetting.UnitCostSetting.CostSettingList.Where(x => x.EquipmentID == values[2]).Iterate(CostSetting =>
                    {
                        CostSetting.EquipmentCost = values[3].ConvertToDouble();
                        CostSetting.MaterialCost = values[4].ConvertToDouble();
                        CostSetting.InstallCost = values[5].ConvertToDouble();
                    });
                    // Text in the type column that is not a UnitCostTypes name makes Enum.Parse
                    // throw.
                    if ((UnitCostTypes)Enum.Parse(typeof(UnitCostTypes), values[1]) == UnitCostTypes.LocalSupply)
                    {
                        equipmentType = UnitCostTypes.LocalSupply;

                        this.CostSetting.UnitCostSetting.CostSettingList.Add(new UnitCostEntity
                        {
                            EquipmentList = values[0],
                            EquipmentType = equipmentType,
                            EquipmentID = values[2],
                            EquipmentCost = values[3].ConvertToDouble(),
                            MaterialCost = values[4].ConvertToDouble(),
                            InstallCost = values[5].ConvertToDouble(),
                        });
                        this.CostSetting.LocalSupplySetting.LocalSupplySettingList.Add(new LocalSupplyUnitEntity
                        {
                            EquipmentName = values[0],
                            EquipmentID = values[2],
                        });
                    }
                }
            }
            reader.Close();
            if (this.CostSetting == null)
            {
                this.CostSetting = new CostSettingEntity();
            }
            return true;
        }

        public override bool Write(string path)
        {
            using StreamWriter sw = new StreamWriter(path);
            // The leading ";" makes Read skip this header line.
            string[] firstLine = { ";EquipmentName", "EquipmentType", "ID", "EquipmentCost", "MaterialCost", "InstallCost" };
            string titleLine = string.Join(",", firstLine);
            sw.WriteLine(titleLine);
            foreach (UnitCostEntity costUnit in CostSetting.UnitCostSetting.CostSettingList)
            {
                string[] lastLine = {
                     costUnit.EquipmentList,
                     costUnit.EquipmentType.ToString(),
                     costUnit.EquipmentID,
                     costUnit.EquipmentCost.ConverterToString(),
                     costUnit.MaterialCost.ConverterToString(),
                     costUnit.InstallCost.ConverterToString(),
                };
                string line = string.Join(",", lastLine);
                sw.WriteLine(line);
            }
            sw.Close();
            return true;
        }
    }
}
