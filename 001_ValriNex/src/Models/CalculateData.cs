/*
 * Carries the inputs and outputs of an hourly energy calculation. CalculateData is built with the
 * heating, cooling and night-setback settings. SetInputData is then called once per operation type
 * to fill that type's table of run hours and water temperature, keyed by integer; a table stays
 * null until its call is made. Results come back as CalculateResult, whose three per-key
 * PowerConsumption tables are summed on demand into per-mode and overall totals. Each
 * PowerConsumption turns watt values and run hours into kWh when it is built, and
 * CalculateWeatherData pairs a timestamp and temperature with the operation mode it is assigned
 * to.
 */
using ValriNex.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValriNex.Models
{
    /// <summary>
    /// 算出の引数を格納するクラスです
    /// </summary>
    public class CalculateData
    {
        /// <summary>
        /// Copies every setting into its property. The three input tables are not set here and stay
        /// null until SetInputData runs for their mode, so code reading HeatingData, CoolingData or
        /// NightSetbackData must come after those calls.
        /// </summary>
        public CalculateData(HeatingRange heatingRange, bool useCooling, bool useNightSetback, double requiredCapacity, int heatingThermoOff, int coolingThermoOff, double baseTemp)
        {
            this.HeatingRange = heatingRange;
            this.UseCooling = useCooling;
            this.UseNightSetback = useNightSetback;
            this.RequiredCapacity = requiredCapacity;
            HeatingThermoOffTemperature = heatingThermoOff;
            CoolingThermoOffTemperature = coolingThermoOff;
            this.BaseTemp = baseTemp;
        }

        #region プロパティ
        public HeatingRange HeatingRange { get; set; }
        public bool UseCooling { get; set; }
        public bool UseNightSetback { get; set; }
        public double RequiredCapacity { get; set; }
        public int HeatingThermoOffTemperature { get; set; }
        public int CoolingThermoOffTemperature { get; set; }
        public double BaseTemp { get; set; }
        /// <summary>
        /// Uses the same integer keys as the hours dictionary passed to SetInputData with
        /// OperationType.Heating; a later call for the same mode replaces the whole table instead
        /// of merging into it.
        /// </summary>
        public Dictionary<int, InputData> HeatingData { get; set; }
        public Dictionary<int, InputData> CoolingData { get; set; }
        public Dictionary<int, InputData> NightSetbackData { get; set; }
        #endregion プロパティ

        #region 入力データ作成メソッド
        /// <summary>
        /// Builds a new table from hours and water and stores it under the mode chosen by type.
        /// Each key of hours must also be a key of water, or the dictionary indexer throws
        /// KeyNotFoundException. Keys in water that are not in hours are ignored. Example: hours
        /// {5: 120} and water {5: 35, 6: 30} give a table with one entry, key 5, holding TotalHours
        /// 120 and WaterTemperature 35.
        /// </summary>
        public void SetInputData(OperationType type, Dictionary<int, int> hours, Dictionary<int, int> water)
        {
            Dictionary<int, InputData> data = new Dictionary<int, InputData>();
            // The keys come from hours, which is a dictionary, so they are distinct. Each entry
            // the lambda receives becomes one InputData object.
            hours.Iterate(i => data.Add(i.Key, new InputData() { TotalHours = i.Value, WaterTemperature = water[i.Key] }));
            // A type value not listed below matches no case, so the table just built is dropped
            // and none of the three properties changes.
            switch (type)
            {
                case OperationType.Heating:
                    HeatingData = data;
                    break;
                case OperationType.NightSetback:
                    NightSetbackData = data;
                    break;
                case OperationType.Cooling:
                    CoolingData = data;
                    break;
            }
        }
        #endregion 入力データ作成メソッド
    }

    /// <summary>
    /// 計算結果を格納するクラスです
    /// </summary>
    public class CalculateResult
    {
        /// <summary>
        /// These flags are copied values only. The per-mode totals below are always computed from
        /// the Heating, Cooling and NightSetback tables and do not check these flags.
        /// </summary>
        public bool UseCooling { get; set; }
        /// <summary>
        /// An empty table sums to 0, so a mode with no entries adds nothing to TotalHeater, TotalHP
        /// or TotalAnnualEnergy. The tables start empty; if null is assigned to one, its sums throw
        /// ArgumentNullException from LINQ Sum. Example: Heating entries with Heater 12 and 8 kWh
        /// and empty Cooling and NightSetback tables give a TotalHeater of 20.
        /// </summary>
        public bool UseNightSetback { get; set; }
        /// <summary>
        /// 必要容量
        /// </summary>
        public double RequiredHeater { get; set; }
        /// <summary>
        /// 算出に用いた天気データ
        /// </summary>
        public List<CalculateWeatherData> WeatherData { get; set; }

        #region 暖房のプロパティ
        /// <summary>
        /// 暖房のヒーター消費電力
        /// </summary>
        public double HeatingHeater => Heating.Sum(x => x.Value.Heater);
        /// <summary>
        /// 暖房のヒートポンプ消費電力
        /// </summary>
        public double HeatingHP => Heating.Sum(x => x.Value.HP);
        /// <summary>
        /// 暖房の負荷
        /// </summary>
        public double HeatingAnnualEnergy => Heating.Sum(x => x.Value.HeatingLoad);
        #endregion 暖房のプロパティ

        #region 冷房のプロパティ
        /// <summary>
        /// 冷房のヒーター消費電力
        /// </summary>
        public double CoolingHeater => Cooling.Sum(x => x.Value.Heater);
        /// <summary>
        /// 冷房のヒートポンプ消費電力
        /// </summary>
        public double CoolingHP => Cooling.Sum(x => x.Value.HP);
        /// <summary>
        /// 冷房の負荷
        /// </summary>
        public double CoolingAnnualEnergy => Cooling.Sum(x => x.Value.HeatingLoad);
        #endregion 冷房のプロパティ

        #region 省エネモードのプロパティ
        /// <summary>
        /// 省エネモードのヒーター消費電力
        /// </summary>
        public double NightSetbackHeater => NightSetback.Sum(x => x.Value.Heater);
        /// <summary>
        /// 省エネモードのヒートポンプ消費電力
        /// </summary>
        public double NightSetbackHP => NightSetback.Sum(x => x.Value.HP);
        /// <summary>
        /// 省エネモードの負荷
        /// </summary>
        public double NightSetbackAnnualEnergy => NightSetback.Sum(x => x.Value.HeatingLoad);
        #endregion 省エネモードのプロパティ

        /// <summary>
        /// 消費電力のサマリー
        /// </summary>
        public double TotalHeater => HeatingHeater + CoolingHeater + NightSetbackHeater;
        /// <summary>
        /// ヒートポンプの消費電力のサマリー
        /// </summary>
        public double TotalHP => HeatingHP + CoolingHP + NightSetbackHP;
        /// <summary>
        /// 年間熱量のサマリー
        /// </summary>
        public double TotalAnnualEnergy => HeatingAnnualEnergy + CoolingAnnualEnergy + NightSetbackAnnualEnergy;

        /// <summary>
        /// 暖房の時刻毎の結果
        /// </summary>
        public Dictionary<int, PowerConsumption> Heating { get; set; } = new Dictionary<int, PowerConsumption>();
        /// <summary>
        /// 省エネモードの時刻毎の結果
        /// </summary>
        public Dictionary<int, PowerConsumption> NightSetback { get; set; } = new Dictionary<int, PowerConsumption>();
        /// <summary>
        /// 冷房の時刻毎の結果
        /// </summary>
        public Dictionary<int, PowerConsumption> Cooling { get; set; } = new Dictionary<int, PowerConsumption>();
    }

    /// <summary>
    /// 天気データを格納するクラスです
    /// </summary>
    public class CalculateWeatherData
    {
        #region コンストラクタ
        /// <summary>
        /// Only the timestamp and temperature are stored. Year, Month, Day, Hour and DayOfWeek are
        /// read from Date each time they are accessed, so reassigning Date changes all of them.
        /// OperationType is left at the enum's default until it is assigned, and UseHeating,
        /// UseCooling and UseNightSetBack follow from it.
        /// </summary>
        public CalculateWeatherData(DateTime dateTime, int temperature)
        {
            this.Date = dateTime;
            this.Temperature = temperature;
        }
        #endregion コンストラクタ

        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 年
        /// </summary>
        public int Year { get { return this.Date.Year; } }
        /// <summary>
        /// 月
        /// </summary>
        public int Month { get { return this.Date.Month; } }
        /// <summary>
        /// 日
        /// </summary>
        public int Day { get { return this.Date.Day; } }
        /// <summary>
        /// 時
        /// </summary>
        public int Hour { get { return this.Date.Hour; } }
        /// <summary>
        /// 日付(曜日)
        /// </summary>
        public DayOfWeek DayOfWeek { get { return this.Date.DayOfWeek; } }
        /// <summary>
        /// 気温
        /// </summary>
        public int Temperature { get; set; }
        /// <summary>
        /// 運転モード
        /// </summary>
        public OperationType OperationType { get; set; }
        /// <summary>
        /// 暖房で利用するかどうか
        /// </summary>
        public bool UseHeating { get { return this.OperationType.Equals(OperationType.Heating); } }
        /// <summary>
        /// 冷房で利用するかどうか
        /// </summary>
        public bool UseCooling { get { return this.OperationType.Equals(OperationType.Cooling); } }
        /// <summary>
        /// 省エネモードで利用するかどうか
        /// </summary>
        public bool UseNightSetBack { get { return this.OperationType.Equals(OperationType.NightSetback); } }
        /// <summary>
        /// Estiaの料金/kWh
        /// </summary>
        public double SolvotorPrice { get; set; }
        /// <summary>
        /// 電気代/kWh
        /// </summary>
        public double ElectricPrice { get; set; }
    }

    /// <summary>
    /// 時刻毎の計算
    /// </summary>
    public class InputData
    {
        /// <summary>
        /// Run hours for one key of the input table. PowerConsumption multiplies its watt values by
        /// an hour count of this kind to get kWh.
        /// </summary>
        public int TotalHours { get; set; }
        public int WaterTemperature { get; set; }
    }

    /// <summary>
    /// 消費電力量クラスです
    /// </summary>
    public class PowerConsumption
    {
        /// <summary>
        /// 消費電力量クラスです
        /// </summary>
        /// <param name="outdoorTemp">外気温</param>
        /// <param name="waterTemp">給湯温度</param>
        /// <param name="hours">運転時間</param>
        /// <param name="bl">建物負荷</param>
        /// <param name="maxLWT">最大給湯温度</param>
        /// <param name="heater">ヒーター電力量</param>
        /// <param name="hp">ヒートポンプ電力量</param>
        public PowerConsumption(int outdoorTemp, int waterTemp, int hours, double bl, double maxLWT, double heater, double hp)
        {
            // Keeps the raw inputs next to the converted values, so both the watt figures and the
            // kWh totals can be read later. EstimatingCapacity is not set here and stays 0 unless
            // it is assigned afterwards.
            this.OutdoorTemperature = outdoorTemp;
            this.WaterTemperature = waterTemp;
            this.Hours = hours;
            this.BL = bl;
            this.MaxLWT = maxLWT;
            this.HeaterWatt = heater;
            this.HPWatt = hp;
            // Multiplying watts by hours and dividing by 1000 gives kWh. For example, a heater
            // value of 3000 W over 4 hours gives 3000 * 4 / 1000 = 12 kWh. Because heater is a
            // double, the product is computed in floating point, so no fraction is lost to integer
            // division.
            this.Heater = heater * hours / 1000;
            // Uses the same conversion for the heat-pump value: 1500 W over 4 hours gives 6 kWh.
            this.HP = hp * hours / 1000;
            // The load bl is converted in the same way. CalculateResult sums this field for the
            // AnnualEnergy totals of every mode, including cooling.
            this.HeatingLoad = bl * hours / 1000; // 年間熱量
        }

        #region プロパティ
        /// <summary>
        /// 外気温
        /// </summary>
        public int OutdoorTemperature { get; set; }
        /// <summary>
        /// 給湯温度
        /// </summary>
        public int WaterTemperature { get; set; }
        /// <summary>
        /// 運転時間
        /// </summary>
        public int Hours { get; set; }
        /// <summary>
        /// BL
        /// </summary>
        public double BL { get; set; }
        /// <summary>
        /// 最大給湯温度
        /// </summary>
        public double MaxLWT { get; set; }
        /// <summary>
        /// ヒーター電力[W]
        /// </summary>
        public double HeaterWatt { get; set; }
        /// <summary>
        /// ヒートポンプ電力[W]
        /// </summary>
        public double HPWatt { get; set; }
        /// <summary>
        /// 能力
        /// </summary>
        public double EstimatingCapacity { get; set; }
        /// <summary>
        /// メーカ算出ヒーター消費電力[kW]
        /// </summary>
        public double Heater { get; set; }
        /// <summary>
        /// メーカ算出ヒートポンプ消費電力[kW]
        /// </summary>
        public double HP { get; set; }
        /// <summary>
        /// 年間熱量[kWh]
        /// </summary>
        public double HeatingLoad { get; set; }
        #endregion プロパティ

    }

    /// <summary>
    /// 給温温度計算エンティティクラス
    /// </summary>
    public class WaterTemperature
    {
        /// <summary>
        /// Leaves Outdoor and Water at 0, for callers that assign the properties afterwards.
        /// </summary>
        public WaterTemperature()
        {
        }

        /// <param name="outdoor">外気温</param>
        /// <param name="water">給湯温度</param>
        public WaterTemperature(int outdoor, int water)
        {
            Outdoor = outdoor;
            Water = water;
        }

        /// <summary>
        /// 外気温
        /// </summary>
        public int Outdoor { get; set; }
        /// <summary>
        /// 給湯温度
        /// </summary>
        public int Water { get; set; }
    }

}
