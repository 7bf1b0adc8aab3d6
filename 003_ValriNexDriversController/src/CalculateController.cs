/*
 * Fills an Excel calculation workbook chosen by unit series with per-temperature inputs, has the
 * workbook calculate, and reads the per-temperature results back into a CalculateResult. The
 * constructor picks the workbook. Calculate writes the heating sheet and, when enabled, the
 * cooling and night setback sheets, runs one workbook calculation, then GetResult reads the same
 * sheets in the same order. All reads and writes go through the single excelController field, and
 * the row/column calls carry no sheet argument, so each block first calls ChangeWorkSheet. The
 * active sheet is therefore state shared between calls, and SetBackupHeater, SetCapacityPeak and
 * GetRequiredHeater each leave a different sheet active than they found.
 */
using ValriNex.Common.Utils;
using ValriNex.Extensions;
using ValriNex.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValriNex.Drivers.Controller
{
    /// <summary>
    /// 計算用のValueを設定し、Excelを計算して結果を取得する
    /// </summary>
    public class CalculateController
    {
        /// <summary>
        /// Created once in the constructor and used for the whole life of the instance, so one
        /// instance works on one workbook for sheet switches, inputs, calculation, reads and
        /// saving.
        /// </summary>
        private ExcelController excelController;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="series">モデル</param>
        public CalculateController(UnitSeriesTypes series)
        {
            // The workbook path is the "Template" app setting folder joined with the series file
            // name. An unknown series throws ArgumentException from GetCalculateFilePath before
            // any ExcelController is created.
            var templatePath = AppUtils.GetAppSettingPath("Template");
            var filePath = Path.Combine(templatePath, GetCalculateFilePath(series));
            excelController = new ExcelController(filePath);
        }

        /// <summary>
        /// Excelを計算して結果を取得する
        /// </summary>
        /// <param name="calculateData">計算に渡すデータ</param>
        /// <returns>計算結果</returns>
        public CalculateResult Calculate(CalculateData calculateData)
        {
            // シートを暖房に切り替える
            ChangeWorkSheet(Sheet.Heating);

            // 暖房のデータを入力
            SetData(Sheet.Heating, calculateData.HeatingData, calculateData.BaseTemp);

            // 能力不足時の出力値を入力
            SetRequiredCapacity(calculateData.RequiredCapacity);

            // サーモOFF時の温水温度
            excelController.SetValue(InputRow.AirVentTempThermoOffOnForHeating.ToInt(), InputColumn.Value.ToInt(), calculateData.HeatingThermoOffTemperature);

            // 冷房を使用する場合
            if (calculateData.UseCooling)
            {
                // シートを冷房に切り替える
                ChangeWorkSheet(Sheet.Cooling);

                // 冷房のデータを入力
                SetData(Sheet.Cooling, calculateData.CoolingData, calculateData.BaseTemp);

                // 能力不足時の出力値を入力
                SetRequiredCapacity(calculateData.RequiredCapacity);

                // サーモOFF時の温水温度
                excelController.SetValue(InputRow.AirVentTempThermoOffOnForHeating.ToInt(), InputColumn.Value.ToInt(), calculateData.CoolingThermoOffTemperature);
            }

            // 夜間設定温度変更を使用する場合
            if (calculateData.UseNightSetback)
            {
                // シートを夜間設定温度変更に切り替える
                ChangeWorkSheet(Sheet.NightSetback);

                // 夜間設定温度変更のデータを入力
                SetData(Sheet.NightSetback, calculateData.NightSetbackData, calculateData.BaseTemp);

                // 能力不足時の出力値を入力
                SetRequiredCapacity(calculateData.RequiredCapacity);

                // サーモOFF時の温水温度
                excelController.SetValue(InputRow.AirVentTempThermoOffOnForHeating.ToInt(), InputColumn.Value.ToInt(), calculateData.HeatingThermoOffTemperature);
            }

            // 計算
            excelController.Calculate();

            // 結果
            return GetResult(calculateData);
        }

        /// <summary>
        /// 計算ファイルの保存
        /// </summary>
        /// <param name="folderPath">保存先フォルダ。この下のCalculateフォルダに保存する。</param>
        /// <param name="fileName">拡張子を除いたファイル名</param>
        public void Save(string folderPath, string fileName)
        {
            // Files go into a "Calculate" subfolder of folderPath, which is created when missing;
            // Directory.CreateDirectory also creates any missing parent folders.
            var saveFolderPath = Path.Combine(folderPath, "Calculate");
            if (!Directory.Exists(saveFolderPath))
            {
                Directory.CreateDirectory(saveFolderPath);
            }

            // The extension is always appended, so passing "result" writes "result.xlsx" inside
            // the Calculate folder.
            excelController.Save(Path.Combine(saveFolderPath, fileName + ".xlsx"));
        }

        /// <summary>
        /// シートを切り替える
        /// </summary>
        /// <param name="sheet">切り替えるシート名</param>
        public void ChangeWorkSheet(Sheet sheet)
        {
            // SetValue, SetValues and GetValue in this class take no sheet argument, so they act
            // on whatever sheet this call selected last; the order of switch then write or read
            // matters.
            excelController.ChangeWorkSheet(sheet.ToInt());
        }

        /// <summary>
        /// サブヒーターの設定
        /// </summary>
        /// <param name="value">設定する値</param>
        public void SetBackupHeater(double value)
        {
            // The value is multiplied by 1000 before writing, e.g. 3 becomes 3000, and the same
            // cell is set on the heating, night setback and cooling sheets in that order, leaving
            // the cooling sheet active afterwards.
            ChangeWorkSheet(Sheet.Heating);
            excelController.SetValue(InputRow.BackupHeater.ToInt(), InputColumn.Value.ToInt(), value * 1000);

            ChangeWorkSheet(Sheet.NightSetback);
            excelController.SetValue(InputRow.BackupHeater.ToInt(), InputColumn.Value.ToInt(), value * 1000);

            ChangeWorkSheet(Sheet.Cooling);
            excelController.SetValue(InputRow.BackupHeater.ToInt(), InputColumn.Value.ToInt(), value * 1000);
        }

        /// <summary>
        /// 能力ピーク値
        /// </summary>
        /// <param name="value">能力ピーク値</param>
        public void SetCapacityPeak(bool value)
        {
            // Writes the bool unchanged to the heating and night setback sheets only. The cooling
            // sheet is not touched, and the night setback sheet stays active afterwards.
            ChangeWorkSheet(Sheet.Heating);
            excelController.SetValue(InputRow.CapacityPeak.ToInt(), InputColumn.Value.ToInt(), value);

            ChangeWorkSheet(Sheet.NightSetback);
            excelController.SetValue(InputRow.CapacityPeak.ToInt(), InputColumn.Value.ToInt(), value);
        }

        /// <summary>
        /// 能力不足時の必要能力値を入力
        /// </summary>
        /// <param name="value">必要能力値</param>
        public void SetRequiredCapacity(double value)
        {
            // 不足時の出力値
            excelController.SetValue(InputRow.RequiredCapacity.ToInt(), InputColumn.Value.ToInt(), value);
        }

        /// <summary>
        /// Excelにデータを入力
        /// </summary>
        /// <param name="sheet">シート</param>
        /// <param name="temperatureList">入力情報</param>
        /// <param name="baseTemp">基準温度</param>
        public void SetData(Sheet sheet, Dictionary<int, InputData> temperatureList, double baseTemp)
        {
            // Water temperatures go into column B and total hours into column W, both starting at
            // the Temperature row, one row per dictionary entry in enumeration order. GetResult
            // pairs result rows with keys by that same order. The sheet argument only affects how
            // the base temperature is derived below.
            excelController.SetValues(InputRow.Temperature.ToInt(), InputColumn.B.ToInt(), temperatureList.Values.Select(x => x.WaterTemperature).Cast<object>().ToArray());
            excelController.SetValues(InputRow.Temperature.ToInt(), InputColumn.W.ToInt(), temperatureList.Values.Select(x => x.TotalHours).Cast<object>().ToArray());

            // 基準温度
            if (baseTemp != 0)
            {
                // A baseTemp of 0 counts as not given, so an actual base temperature of 0 is never
                // written here and the derived value below is used instead.
                excelController.SetValue(InputRow.BasisTemperature.ToInt(), InputColumn.Value.ToInt(), baseTemp);
            }
            else
            {
                // Without a given base temperature, the key of an entry with nonzero hours is
                // written: the last such key for cooling, the first for heating and night setback.
                // Example with keys -5, 0, 5 and hours 0, 10, 3 in that order: heating gets 0,
                // cooling gets 5.
                if (temperatureList.Any(x => x.Value.TotalHours != 0))
                {
                    // 利用時間内にある最低温度
                    var baseTemperature = sheet.Equals(Sheet.Cooling)
                        ? temperatureList.Last(x => x.Value.TotalHours != 0).Key
                        : temperatureList.First(x => x.Value.TotalHours != 0).Key;
                    excelController.SetValue(InputRow.BasisTemperature.ToInt(), InputColumn.Value.ToInt(), baseTemperature);
                }
                else
                {
                    // This branch also covers an empty dictionary, since Any returns false when
                    // there are no entries.
                    excelController.SetValue(InputRow.BasisTemperature.ToInt(), InputColumn.Value.ToInt(), 20); // 室内温度のセレクトボタンの1番目の値を設定
                }
            }
        }

        /// <summary>
        /// 計算結果データを取得する
        /// </summary>
        private CalculateResult GetResult(CalculateData calculateData)
        {
            // The flags are copied from calculateData, so the sheets read here are the same ones
            // Calculate wrote. GetResult is private and is called only after
            // excelController.Calculate.
            CalculateResult calculateResult = new CalculateResult
            {
                UseCooling = calculateData.UseCooling,
                UseNightSetback = calculateData.UseNightSetback
            };

            // 暖房の値を取得
            ChangeWorkSheet(Sheet.Heating);
            // The heating entry count sets how many values each GetValues call reads from
            // ConsumptionStart in one result column.
            var count = calculateData.HeatingData.Count();

            // 表示電力消費量 W
            var nomalPowerConsumptions = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayPowerConsumption.ToInt(), count);

            // 表示電流値 A
            var nomalCurrentRates = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCurrentRate.ToInt(), count);

            // COP値
            var cops = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.CopValue.ToInt(), count);

            // 表示能力値
            var displayCapacities = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCapacity.ToInt(), count);

            // 暖房能力値 KW（最悪時または通常時の全年使用時間の場合両方参照する）
            var estimatingCapacity = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.EstimatingCapacity.ToInt(), count);

            // cnt is the position of the key in HeatingData, so the nth key is paired with the nth
            // value of each result column. The (double) casts expect each read value to be a
            // double.
            var cnt = 0;
            foreach (var key in calculateData.HeatingData.Keys)
            {
                var powerConsumption = new PowerConsumption(key, calculateData.HeatingData[key].WaterTemperature, calculateData.HeatingData[key].TotalHours, (double)nomalPowerConsumptions[cnt], (double)nomalCurrentRates[cnt], (double)cops[cnt], (double)displayCapacities[cnt]);
                // The estimating capacity is read and stored only for heating; the cooling and
                // night setback results leave it unset.
                powerConsumption.EstimatingCapacity = (double)estimatingCapacity[cnt];
                calculateResult.Heating.Add(key, powerConsumption);
                cnt++;
            }

            // 冷房を使用する場合
            if (calculateResult.UseCooling)
            {
                // 冷房の値を取得
                ChangeWorkSheet(Sheet.Cooling);
                // Cooling reuses the same arrays and counter, now read from the cooling sheet and
                // sized by the cooling entry count.
                count = calculateData.CoolingData.Count();
                nomalPowerConsumptions = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayPowerConsumption.ToInt(), count);
                nomalCurrentRates = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCurrentRate.ToInt(), count);
                cops = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.CopValue.ToInt(), count);
                displayCapacities = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCapacity.ToInt(), count);

                cnt = 0;
                foreach (var key in calculateData.CoolingData.Keys)
                {
                    var powerConsumption = new PowerConsumption(key, calculateData.CoolingData[key].WaterTemperature, calculateData.CoolingData[key].TotalHours, (double)nomalPowerConsumptions[cnt], (double)nomalCurrentRates[cnt], (double)cops[cnt], (double)displayCapacities[cnt]);
                    calculateResult.Cooling.Add(key, powerConsumption);
                    cnt++;
                }
            }

            // 夜間設定温度変更を使用する場合
            if (calculateResult.UseNightSetback)
            {
                // 夜間設定温度の答えを取得
                ChangeWorkSheet(Sheet.NightSetback);
                // Night setback follows the same pattern, with its values sized by the
                // NightSetbackData count.
                count = calculateData.NightSetbackData.Count();
                nomalPowerConsumptions = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayPowerConsumption.ToInt(), count);
                nomalCurrentRates = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCurrentRate.ToInt(), count);
                cops = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.CopValue.ToInt(), count);
                displayCapacities = excelController.GetValues(ExtractRow.ConsumptionStart.ToInt(), ExtractColumn.DisplayCapacity.ToInt(), count);

                cnt = 0;
                foreach (var key in calculateData.NightSetbackData.Keys)
                {
                    var powerConsumption = new PowerConsumption(key, calculateData.NightSetbackData[key].WaterTemperature, calculateData.NightSetbackData[key].TotalHours, (double)nomalPowerConsumptions[cnt], (double)nomalCurrentRates[cnt], (double)cops[cnt], (double)displayCapacities[cnt]);
                    calculateResult.NightSetback.Add(key, powerConsumption);
                    cnt++;
                }
            }

            // 不足能力値は暖房時間が0でなければ暖房から、でなければ夜間設定温度変更からとる
            calculateResult.RequiredHeater = GetRequiredHeater(calculateData.HeatingData.Values.Any(x => x.TotalHours > 0) ? Sheet.Heating : Sheet.NightSetback);

            // GetRequiredHeater leaves its sheet active. When no heating entry has hours above
            // zero, it reads the night setback sheet even if UseNightSetback is false.
            return calculateResult;
        }

        /// <summary>
        /// 能力不足判定をする時に不足する能力を計算
        /// </summary>
        /// <returns>不足する能力値。</returns>
        public double GetRequiredHeater(Sheet sheet)
        {
            // This method is public and switches sheets itself, so it can be called outside
            // GetResult, but it changes the active sheet for any later call.
            ChangeWorkSheet(sheet);
            // The as double? conversion yields null for anything that is not a boxed double, such
            // as text or null, and that case returns 0 below.
            var value = excelController.GetValue(ExtractRow.ISSUFFICIENT_RETURN_ROW_NO.ToInt(), ExtractColumn.CapacityWhenLacking.ToInt()) as double?;
            // 数値でないとき、または負の値のときは0
            if (value.HasValue && !(value.Value < 0))
            {
                // The !(value < 0) test also lets NaN through, so a NaN cell is returned as is.
                // Zero and positive values are returned unchanged.
                return value.Value;
            }
            else
            {
                // Covers a non-numeric cell and a negative value, e.g. -1.5 becomes 0.
                return 0;
            }
        }

        /// <summary>
        /// 機種に対応する計算ファイル名を取得する
        /// </summary>
        /// <param name="unit">機種</param>
        /// <returns>計算ファイル名</returns>
        /// <exception cref="ArgumentException"></exception>
        private string GetCalculateFilePath(UnitSeriesTypes unit)
        {
            // Maps each of the eight listed series to a workbook file name that the constructor
            // joins with the template folder.
            switch (unit)
            {
                case UnitSeriesTypes.SOLVOTOR401:
                    return "HWT-401.xlsx";
                case UnitSeriesTypes.SOLVOTOR601:
                    return "HWT-601.xlsx";
                case UnitSeriesTypes.SOLVOTOR801:
                    return "HWT-801.xlsx";
                case UnitSeriesTypes.SOLVOTOR1101:
                    return "HWT-1101.xlsx";
                case UnitSeriesTypes.SOLVOTOR1401:
                    return "HWT-1401.xlsx";
                case UnitSeriesTypes.SOLVOTOR8013:
                    return "3ph_HWT-801.xlsx";
                case UnitSeriesTypes.SOLVOTOR11013:
                    return "3ph_HWT-1101.xlsx";
                case UnitSeriesTypes.SOLVOTOR14013:
                    return "3ph_HWT-1401.xlsx";
                default:
                    // Reached by any series value not listed above, including undefined enum
                    // values cast from integers. The constructor does not catch it, so no instance
                    // is created.
                    throw new ArgumentException("無効な設定です。");
            }
        }


    }
}
