/*
 * Reads incentive definitions from an Excel workbook, whose path comes from the "IncentiveMaster"
 * app setting, into IncentiveSetupEntity objects, and looks up each country's incentive URL. One
 * ExcelController is shared for the object's lifetime. Both public methods move its current sheet
 * before reading, so each can be called in any order. SetIncentive walks data rows from sheet
 * index 2 onward and moves to the next sheet when a row's key cells are blank. It splits "a/b"
 * temperature text into pairs and maps comparison signs through SetCondition. GetIncentiveURL
 * scans a country table on sheet index 0.
 */
using System;
using System.Collections.Generic;
using ValriNex.Common.Utils;
using ValriNex.Entity.SettingGroup;
using ValriNex.Extensions;
namespace ValriNex.Drivers.Controller
{
    public class IncentiveController
    {
        private ExcelController excelController;
        public IncentiveController()
        {
            var path = AppUtils.GetAppSettingPath("IncentiveMaster");
            excelController = new ExcelController(path);
            // If no sheet is named "Master", this silently leaves the first sheet current. Both
            // public methods switch sheets by index anyway.
            excelController.ChangeWorkSheet("Master");
        }

        public List<IncentiveSetupEntity> SetIncentive()
        {
            var list = new List<IncentiveSetupEntity>();
            // The data starts at zero-based row 3 (Excel row 4) on zero-based sheet 2 (the third
            // sheet). Each later sheet restarts at the same row.
            int conuntryRow = 3, sheetNo = 2;
            excelController.ChangeWorkSheet(sheetNo);

            while (true)
            {
                var masterId = excelController.GetValue(conuntryRow, IncentivePosition.MasterId.ToInt());
                var country = excelController.GetValue(conuntryRow, IncentivePosition.Country.ToInt());
                var incentiveName = excelController.GetValue(conuntryRow, IncentivePosition.IncentiveName.ToInt());
                // A blank master ID, country or incentive name ends the current sheet. Reading
                // then moves to the next sheet and stops once the sheet number reaches the sheet
                // count. For example, with 5 sheets, sheets 2, 3 and 4 are read and the method
                // returns when sheetNo becomes 5.
                if (masterId == null || country == null || incentiveName == null)
                {
                    sheetNo++;
                    if(excelController.GetSheetCount() == sheetNo)
                    {
                        return list;
                    }
                    excelController.ChangeWorkSheet(sheetNo);
                    conuntryRow = 3;
                    continue;
                }
                var entity = new IncentiveSetupEntity
                {
                    MasterID = (int)masterId,
                    Country = country.ToString(),
                    IncentiveName = incentiveName.ToString(),
                    ApplicableProduct = excelController.GetValue(conuntryRow, IncentivePosition.ApplicableProduct.ToInt())?.ToString() ?? "",
                    Heating = new AirConditioningEntity
                    {
                        CapacityRangeCondition = SetCondition(excelController.GetValue(conuntryRow, IncentivePosition.HeatingRangeCondition.ToInt())),
                        CapacityRange = (int?)excelController.GetValue(conuntryRow, IncentivePosition.HeatingRange.ToInt())
                    },
                    Cooling = new AirConditioningEntity
                    {
                        CapacityRangeCondition = SetCondition(excelController.GetValue(conuntryRow, IncentivePosition.CoolingRangeCondition.ToInt())),
                        CapacityRange = (int?)excelController.GetValue(conuntryRow, IncentivePosition.CoolingRange.ToInt())
                    },
                    Minimum = new MinimumEntity
                    {
                        COP = excelController.GetValue(conuntryRow, IncentivePosition.COP.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.COP.ToInt()))),
                        SCOP = excelController.GetValue(conuntryRow, IncentivePosition.SCOP.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.SCOP.ToInt()))),
                        EER = excelController.GetValue(conuntryRow, IncentivePosition.EER.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.EER.ToInt()))),
                        SEER = excelController.GetValue(conuntryRow, IncentivePosition.SEER.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.SEER.ToInt())))
                    },
                    CombinationPossible = excelController.GetValue(conuntryRow, IncentivePosition.CombinationPossible.ToInt()) == null ? 
                                          "" :
                                          excelController.GetValue(conuntryRow, IncentivePosition.CombinationPossible.ToInt()).ToString() ,
                    IncomeCapRestriction = excelController.GetValue(conuntryRow, IncentivePosition.IncomeCapRestriction.ToInt()) == null ?
                                          "" :
                                          excelController.GetValue(conuntryRow, IncentivePosition.IncomeCapRestriction.ToInt()).ToString(),
                    ExpiryDate = (DateTime?)excelController.GetValue(conuntryRow, IncentivePosition.ExpiryDate.ToInt()),
                    Sound = new SoundEntity
                    {
                        PressureHeat = (int?)excelController.GetValue(conuntryRow, IncentivePosition.PressureHeat.ToInt()),
                        PressureCool = (int?)excelController.GetValue(conuntryRow, IncentivePosition.PressureCool.ToInt()),
                        PowerHeat = (int?)excelController.GetValue(conuntryRow, IncentivePosition.PowerHeat.ToInt()),
                        PowerCool = (int?)excelController.GetValue(conuntryRow, IncentivePosition.PowerCool.ToInt())
                    },
                    Benefit = new BenefitEntity
                    {
                        Category = excelController.GetValue(conuntryRow, IncentivePosition.Category.ToInt()) == null ?
                                   BenefitCategory.Plan : 
                                   (BenefitCategory)Enum.Parse(typeof(BenefitCategory), excelController.GetValue(conuntryRow, IncentivePosition.Category.ToInt()).ToString().Replace(" ", "")),
                        BasedOnWhichCost = excelController.GetValue(conuntryRow, IncentivePosition.BasedOnWhichCost.ToInt()) == null ?
                                   BasedOnWhichCost.EquipmentAndInstallation :
                                   (BasedOnWhichCost)Enum.Parse(typeof(BasedOnWhichCost), excelController.GetValue(conuntryRow, IncentivePosition.BasedOnWhichCost.ToInt()).ToString().Replace(" ", "")),
                        Type = excelController.GetValue(conuntryRow, IncentivePosition.Type.ToInt()) == null ?
                                BenefitType.Cash : 
                                (excelController.GetValue(conuntryRow, IncentivePosition.Type.ToInt()).ToString() == "%" ?
                                BenefitType.Discount :
                                (BenefitType)Enum.Parse(typeof(BenefitType), excelController.GetValue(conuntryRow, IncentivePosition.Type.ToInt()).ToString())),
                        BenefitValue = excelController.GetValue(conuntryRow, IncentivePosition.BenefitValue.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.BenefitValue.ToInt()))),
                        Cap = excelController.GetValue(conuntryRow, IncentivePosition.Cap.ToInt()) == null ?
                              null :
                              new double?(Convert.ToDouble(excelController.GetValue(conuntryRow, IncentivePosition.Cap.ToInt()))),
                        PayPeriod = (int?)excelController.GetValue(conuntryRow, IncentivePosition.PayPeriod.ToInt())
                    }
                };
        
                // The condition text has the form "flow/COP", for example "35/55". That sets
                // WaterTempFlow to 35 and WaterTempFlowCOP to 55. A single number such as "35"
                // sets only the flow value. Non-numeric parts make int.Parse throw.
                var heatingSource = excelController.GetValue(conuntryRow, IncentivePosition.HeatingCondition.ToInt()) ?? null;
                if (heatingSource != null)
                {
                    var heatingTemp = heatingSource.ToString().Split("/");
                    entity.Heating.WaterTempFlow = int.Parse(heatingTemp[0]);
                    if (heatingTemp.Length == 2)
                    {
                        entity.Heating.WaterTempFlowCOP = int.Parse(heatingTemp[1]);
                    }
                }

                // Same "value/COP" parsing as above, for the heating outdoor temperature, for
                // example "-7/2" gives -7 and 2.
                var heatingRange = excelController.GetValue(conuntryRow, IncentivePosition.HeatingOutdoorCondition.ToInt()) ?? null;
                if (heatingRange != null)
                {
                    var heatingTemp = heatingRange.ToString().Split("/");
                    entity.Heating.OutdoorTemp = int.Parse(heatingTemp[0]);
                    if (heatingTemp.Length == 2)
                    {
                        entity.Heating.OutdoorTempCOP = int.Parse(heatingTemp[1]);
                    }
                }

                // Cooling water-temperature condition, parsed like the heating one: the first part
                // before "/" is required, the second is optional.
                var coolingSource = excelController.GetValue(conuntryRow, IncentivePosition.CoolingCondition.ToInt()) ?? null;
                if (coolingSource != null)
                {
                    var coolingTemp = coolingSource.ToString().Split("/");
                    entity.Cooling.WaterTempFlow = int.Parse(coolingTemp[0]);
                    if (coolingTemp.Length == 2)
                    {
                        entity.Cooling.WaterTempFlowCOP = int.Parse(coolingTemp[1]);
                    }
                }

                // Cooling outdoor temperature, parsed with the same "value/COP" split.
                var coolingRange = excelController.GetValue(conuntryRow, IncentivePosition.CoolingOutdoorCondition.ToInt()) ?? null;
                if (coolingRange != null)
                {
                    var coolingTemp = coolingRange.ToString().Split("/");
                    entity.Cooling.OutdoorTemp = int.Parse(coolingTemp[0]);
                    if (coolingTemp.Length == 2)
                    {
                        entity.Cooling.OutdoorTempCOP = int.Parse(coolingTemp[1]);
                    }
                }
                list.Add(entity);
                // The row advances only after a complete row is added. Any exception while parsing
                // a row ends the whole method.
                conuntryRow++;
            }
        }

        public string GetIncentiveURL(string country)
        {
            excelController.ChangeWorkSheet(0);
            // The country table on sheet 0 starts at zero-based row 2, with the name in column 1
            // (B) and the URL in column 2 (C). The scan stops at the first empty name cell.
            for (var countryRow = 2; excelController.GetValue(countryRow, 1) != null; countryRow++)
            {
                if (excelController.GetValue(countryRow, 1).ToString() == country)
                {
                    // The first matching row wins, and the comparison is exact and case-sensitive.
                    // A blank URL cell, or a country that is not found, gives "".
                    return excelController.GetValue(countryRow, 2) == null ?
                                                    "":
                                                    excelController.GetValue(countryRow, 2).ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Maps a comparison sign from a cell to RangeCondition. For example, "&gt;=" gives
        /// EqualOrHigher. A blank cell or any other text gives Empty.
        /// </summary>
        private RangeCondition SetCondition(object sign)
        {
            if (sign == null)
            {
                return RangeCondition.Empty;
            }
            switch (sign.ToString())
            {
                case ">":
                    return RangeCondition.HigherThan;
                case ">=":
                    return RangeCondition.EqualOrHigher;
                case "<":
                    return RangeCondition.LowerThan;
                case "<=":
                    return RangeCondition.EqualOrLower;
                default:
                    return RangeCondition.Empty;
            }
        }
    }
}
