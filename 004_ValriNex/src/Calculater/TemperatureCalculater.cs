/*
 * Builds the hourly operating plan and the input tables for the heat-source calculation from a
 * project's condition settings. SetWeatherTempratureOperation turns each hourly outdoor
 * temperature into a dated row marked HEATING, NIGHT_SETBACK, COOLING or STOP. MakeCaluculateData
 * then reads those rows. For each HeatingRange it combines hour counts per outdoor temperature
 * (GetOperationTotalHour) with a water temperature per outdoor temperature. That water temperature
 * comes from a fixed set point (ConstantWaterTemprature) or from a five-point piecewise-linear
 * curve (AutoCurveCalculate). Night setback lowers the heating water temperatures by the
 * configured NightSetBackTemperature.
 */
using ValriNex.Common.Utils;
using ValriNex.Entity.SettingGroup;
using ValriNex.Extensions;
using ValriNex.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValriNex.Calculater
{
    public class TemperatureCalculater
    {
        #region 定数

        /// <summary>
        /// Tables are built for every integer outdoor temperature in these inclusive ranges:
        /// −40..25 for heating and night setback, and 10..50 for cooling. Rows outside a range are
        /// not counted.
        /// </summary>
        private const int MinHeatingOutdoorTemprature = -40;
        private const int MaxHeatingOutdoorTemprature = 25;
        private const int MinCoolingOutdoorTemprature = 10;
        private const int MaxCoolingOutdoorTemprature = 50;

        #endregion 定数

        #region プロパティ

        private Project _project;

        private SettingEntity _setting;

        /// <summary>
        /// Both properties read through to the current _project each time, so they reflect any
        /// change made to it.
        /// </summary>
        public ConditionSetting ConditionSetting
        {
            get
            {
                return _project.ConditionSetting;
            }
        }

        public EquipmentInformation EquipmentInformation
        {
            get
            {
                return _project.EquipmentInformation;
            }
        }

        #endregion プロパティ

        public TemperatureCalculater(Project project, SettingEntity setting)
        {
            _project = project;
            _setting = setting;
        }

        /// <summary>
        /// Returns one CalculateData per HeatingRange enum value. Each range differs only in its
        /// MaxWaterTemperature and MinOutdoorTemperature. The cooling and night-setback settings
        /// are applied the same way to every range.
        /// </summary>
        public Dictionary<HeatingRange, CalculateData> MakeCaluculateData(List<CalculateWeatherData> weather)
        {
            var caluculateData = new Dictionary<HeatingRange, CalculateData>();
            // Heating hours do not depend on the range, so they are counted once outside the loop.
            var tempHours = GetOperationTotalHour(OperationType.HEATING, weather);

            foreach (var heatingRange in Enum.GetValues(typeof(HeatingRange)))
            {
                // When UseBaseTemp is off, the base temperature passed on is 0.
                var baseTemp = ConditionSetting.UseBaseTemp ? ConditionSetting.BaseTemp : 0;

                var calData = new CalculateData((HeatingRange)heatingRange, ConditionSetting.UseCooling, ConditionSetting.NightSetBackCheck, ConditionSetting.RequiredCapacity, ConditionSetting.HeatingThermoOffTemperature, ConditionSetting.CoolingThermoOffTemperature, baseTemp);

                // RangeUtils returns these limits as strings. int.Parse throws FormatException if
                // a value is not an integer.
                var maxWaterTemp = int.Parse(RangeUtils.GetRange<HeatingRange>((HeatingRange)heatingRange, "MaxWaterTemperature"));

                var minOutdoorTemp = int.Parse(RangeUtils.GetRange<HeatingRange>((HeatingRange)heatingRange, "MinOutdoorTemperature"));

                if (ConditionSetting.UseAutoCurveCheck)
                {
                    // Curve points: t0 sits at the range's minimum outdoor temperature, t2 is
                    // fixed at outdoor 0, and t4 at outdoor 25. Only t1 and t3 take their outdoor
                    // values from the settings.
                    var t0 = new WaterTemperature(minOutdoorTemp, ConditionSetting.AutoCurveTemperature.T0Water);
                    var t1 = new WaterTemperature(ConditionSetting.AutoCurveTemperature.T1Outdoor, ConditionSetting.AutoCurveTemperature.T1Water);
                    var t2 = new WaterTemperature(0, ConditionSetting.AutoCurveTemperature.T2Water);
                    var t3 = new WaterTemperature(ConditionSetting.AutoCurveTemperature.T3Outdoor, ConditionSetting.AutoCurveTemperature.T3Water);
                    var t4 = new WaterTemperature(MaxHeatingOutdoorTemprature, ConditionSetting.AutoCurveTemperature.T4Water);

                    calData.SetInputData(OperationType.HEATING, tempHours, AutoCurveCalculate(t0, t1, t2, t3, t4, maxWaterTemp));
                }
                else
                {
                    calData.SetInputData(OperationType.HEATING, tempHours, ConstantWaterTemprature(OperationType.HEATING, ConditionSetting.HeatingSetTemperature, maxWaterTemp));
                }

                if (ConditionSetting.UseCooling)
                {
                    var coolingHours = GetOperationTotalHour(OperationType.COOLING, weather);
                    // Cooling water temperature has no limit from the heating range and is the
                    // same for every outdoor temperature in 10..50.
                    var coolingTemp = ConstantWaterTemprature(OperationType.COOLING, ConditionSetting.CoolingSetTemperature);
                    calData.SetInputData(OperationType.COOLING, coolingHours, coolingTemp);
                }

                if (ConditionSetting.NightSetBackCheck)
                {
                    var nightSetBackHours = GetOperationTotalHour(OperationType.NIGHT_SETBACK, weather);

                    if (ConditionSetting.UseAutoCurveCheck)
                    {
                        var nightWaterdown = _setting.NightSetBackSetting.NightSetBackTemperature;
                        // Each curve point's water temperature is lowered by
                        // NightSetBackTemperature, and its outdoor temperature is kept.
                        var t0 = new WaterTemperature(minOutdoorTemp, Convert.ToInt32(ConditionSetting.AutoCurveTemperature.T0Water - nightWaterdown));
                        var t1 = new WaterTemperature(ConditionSetting.AutoCurveTemperature.T1Outdoor, Convert.ToInt32(ConditionSetting.AutoCurveTemperature.T1Water - nightWaterdown));
                        var t2 = new WaterTemperature(0, Convert.ToInt32(ConditionSetting.AutoCurveTemperature.T2Water - nightWaterdown));
                        var t3 = new WaterTemperature(ConditionSetting.AutoCurveTemperature.T3Outdoor, Convert.ToInt32(ConditionSetting.AutoCurveTemperature.T3Water - nightWaterdown));
                        var t4 = new WaterTemperature(MaxHeatingOutdoorTemprature, Convert.ToInt32(ConditionSetting.AutoCurveTemperature.T4Water - nightWaterdown));

                        calData.SetInputData(OperationType.NIGHT_SETBACK, nightSetBackHours, AutoCurveCalculate(t0, t1, t2, t3, t4, maxWaterTemp));

                    }
                    else
                    {
                        // With a fixed set point, night setback uses HeatingSetTemperature minus
                        // NightSetBackTemperature, still capped at the range's maximum water
                        // temperature.
                        calData.SetInputData(OperationType.NIGHT_SETBACK, nightSetBackHours, ConstantWaterTemprature(OperationType.HEATING, Convert.ToInt32(ConditionSetting.HeatingSetTemperature - _setting.NightSetBackSetting.NightSetBackTemperature), maxWaterTemp));
                    }
                }

                caluculateData.Add((HeatingRange)heatingRange, calData);
            }
            return caluculateData;
        }

        /// <summary>
        /// Returns exactly one row per input temperature, in input order. The first matching rule
        /// wins: heating or night setback, then cooling, then STOP.
        /// </summary>
        public List<CalculateWeatherData> SetWeatherTempratureOperation()
        {
            var result = new List<CalculateWeatherData>();
            var conditionSetting = _project.ConditionSetting;

            var heatingRuns = conditionSetting.HeatingRunTimeList.Where(x => x.Run == RunTypes.ON);
            var coolingRuns = conditionSetting.CoolingRunTimeList.Where(x => x.Run == RunTypes.ON);
            var nightRuns = _setting.NightSetBackSetting.NightSetBackList.Where(x => x.NightSetBack == NightSetBackTypes.ON);
            // Every row is dated in the year of HeatingRunTimeStart, so the day of week comes from
            // that year.
            int year = conditionSetting.HeatingRunTimeStart.Year;

            foreach (var temp in _project.ConditionSetting.Temperature)
            {
                var weatherData = new CalculateWeatherData(new DateTime(year, temp.Month, temp.Day, temp.Hour, 0, 0), temp.UseTemp.RoundHalfToInteger());

                if (weatherData.Temperature <= conditionSetting.HeatingThermoOffTemperature)
                {
                    // Heating applies when the rounded temperature is at or below
                    // HeatingThermoOffTemperature, the date falls in either heating period (or
                    // UseAllYearCheck is set), and the day-and-hour slot is ON.
                    if (conditionSetting.UseAllYearCheck || weatherData.Date.Date.IsBetween(conditionSetting.HeatingRunTimeStart, conditionSetting.HeatingRunTimeEnd, conditionSetting.HeatingRunTimeStart2, conditionSetting.HeatingRunTimeEnd2))
                    {
                        if (heatingRuns.Any(x => x.SpecifiedDay == weatherData.Date.DayOfWeek && x.SpecifiedTime == weatherData.Hour))
                        {
                            // A heating hour whose slot is also ON in the night-setback list
                            // becomes NIGHT_SETBACK, but only when NightSetBackCheck is set.
                            if (conditionSetting.NightSetBackCheck && nightRuns.Any(x => x.SpecifiedDay == weatherData.DayOfWeek && x.SpecifiedTime == temp.Hour))
                            {
                                weatherData.OperationType = OperationType.NIGHT_SETBACK;
                            }
                            else
                            {
                                weatherData.OperationType = OperationType.HEATING;
                            }
                            result.Add(weatherData);
                            continue;
                        }
                    }
                }

                if (conditionSetting.UseCooling)
                {
                    // Cooling applies only to hours not already taken by heating, at or above
                    // CoolingThermoOffTemperature and inside a cooling period. UseAllYearCheck
                    // does not apply here.
                    if (weatherData.Temperature >= conditionSetting.CoolingThermoOffTemperature && weatherData.Date.Date.IsBetween(conditionSetting.CoolingRunTimeStart, conditionSetting.CoolingRunTimeEnd, conditionSetting.CoolingRunTimeStart2, conditionSetting.CoolingRunTimeEnd2))
                    {
                        if (coolingRuns.Any(x => x.SpecifiedDay == weatherData.DayOfWeek && x.SpecifiedTime == weatherData.Hour))
                        {
                            weatherData.OperationType = OperationType.COOLING;
                            result.Add(weatherData);
                            continue;
                        }
                    }
                }

                weatherData.OperationType = OperationType.STOP;
                result.Add(weatherData);
            }
            return result;
        }

        /// <summary>
        /// Counts rows by integer outdoor temperature using the row's UseHeating, UseNightSetBack
        /// or UseCooling flag. Every temperature in the range gets a key, with 0 when there are no
        /// hours. Any other operation value returns an empty dictionary.
        /// </summary>
        public Dictionary<int, int> GetOperationTotalHour(OperationType operation, List<CalculateWeatherData> temp)
        {
            Dictionary<int, int> hours = new Dictionary<int, int>();
            switch (operation)
            {
                case OperationType.HEATING:
                    for (int outdoor = MinHeatingOutdoorTemprature; outdoor <= MaxHeatingOutdoorTemprature; outdoor++)
                    {
                        hours.Add(outdoor, temp.Count(t => t.UseHeating && t.Temperature == outdoor));
                    }
                    break;

                case OperationType.NIGHT_SETBACK:
                    for (int outdoor = MinHeatingOutdoorTemprature; outdoor <= MaxHeatingOutdoorTemprature; outdoor++)
                    {
                        hours.Add(outdoor, temp.Count(t => t.UseNightSetBack && t.Temperature == outdoor));
                    }
                    break;

                case OperationType.COOLING:
                    for (int outdoor = MinCoolingOutdoorTemprature; outdoor <= MaxCoolingOutdoorTemprature; outdoor++)
                    {
                        hours.Add(outdoor, temp.Count(t => t.UseCooling && t.Temperature == outdoor));
                    }
                    break;
            }

            return hours;
        }

        /// <summary>
        /// Gives the same water temperature for every outdoor temperature in the operation's range.
        /// Heating and night setback are capped by limitTemprature, while cooling ignores the
        /// limit.
        /// </summary>
        public Dictionary<int, int> ConstantWaterTemprature(OperationType operation, int temperature, int limitTemprature = 0)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();

            switch (operation)
            {
                case OperationType.HEATING:
                    case OperationType.NIGHT_SETBACK:
                    // This is the smaller of limit and set point; for example, a set point of 45
                    // with a limit of 40 gives 40. With the default limit of 0, any positive set
                    // point becomes 0.
                    var i = limitTemprature < temperature ? limitTemprature : temperature;
                    for (int outdoor = MinHeatingOutdoorTemprature; outdoor <= MaxHeatingOutdoorTemprature; outdoor++)
                    {
                        result.Add(outdoor, i);
                    }
                    break;

                case OperationType.COOLING:
                    for (int outdoor = MinCoolingOutdoorTemprature; outdoor <= MaxCoolingOutdoorTemprature; outdoor++)
                    {
                        result.Add(outdoor, temperature);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// The points are expected in rising outdoor order. Below t1, the t0–t1 line is extended
        /// even beyond t0, and above t4 the water temperature stays at t4.Water.
        /// </summary>
        public Dictionary<int, int> AutoCurveCalculate(WaterTemperature t0, WaterTemperature t1, WaterTemperature t2, WaterTemperature t3, WaterTemperature t4, int limitTemprature)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            for (int outdoor = MinHeatingOutdoorTemprature; outdoor <= MaxHeatingOutdoorTemprature; outdoor++)
            {
                // For example, with t0 (−20, 50) and t1 (−10, 45), outdoor −15 gives slope −0.5
                // and intercept 40, so the result is 47.5. That value is then clamped and rounded
                // by RoundHalfToInteger.
                var temp = t1.Outdoor > outdoor ?
                            Linear(t0.Outdoor, t0.Water, t1.Outdoor, t1.Water, outdoor) : t1.Outdoor == outdoor ?
                            t1.Water : t2.Outdoor > outdoor ?
                            Linear(t1.Outdoor, t1.Water, t2.Outdoor, t2.Water, outdoor) : t2.Outdoor == outdoor ?
                            t2.Water : t3.Outdoor > outdoor ?
                            Linear(t2.Outdoor, t2.Water, t3.Outdoor, t3.Water, outdoor) : t3.Outdoor == outdoor ?
                            t3.Water : t4.Outdoor > outdoor ?
                            Linear(t3.Outdoor, t3.Water, t4.Outdoor, t4.Water, outdoor) : t4.Water;

                // Values above the range's maximum water temperature are cut to that maximum.
                // Otherwise values below 20 are raised to 20. The floor of 20 is checked only when
                // the limit was not exceeded.
                if (temp > limitTemprature)
                {
                    temp = limitTemprature;
                }
                else if(temp < 20)
                {
                    temp = 20;
                }

                result.Add(outdoor, temp.RoundHalfToInteger());
            }
            return result;
        }

        /// <summary>
        /// Computes the line through (x1, y1) and (x2, y2) at calculateX as slope × x + intercept.
        /// For example, (0, 40) and (10, 30) at x = 5 gives −1 × 5 + 40 = 35.
        /// </summary>
        private double Linear(double x1, double y1, double x2, double y2, double calculateX)
        {
            // When two curve points share an outdoor temperature, the slope is undefined and 0 is
            // returned. AutoCurveCalculate then lifts that 0 to the floor of 20.
            if (x1 == x2)
            {
                return 0;
            }
            var cx = (y2 - y1) / (x2 - x1);
            var b = y2 - (x2 * cx);
            return (cx * calculateX) + b;
        }
    }
}
