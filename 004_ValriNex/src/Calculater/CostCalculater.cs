/*
 * Prices and totals the running cost of a year of hourly weather rows, using per-temperature
 * wattage tables for heating, cooling and night setback. The constructor shares the wattage
 * dictionaries and the weather list from one CalculateResult. SetElectricPrice writes a
 * SolvotorPrice and an ElectricPrice onto each row, from either block (tiered) charges or
 * time-slot charges. The cost methods then multiply each non-STOP row's wattage by those prices
 * and sum by year, month or week. Call SetElectricPrice first, because the cost methods read
 * whatever prices the rows already hold.
 */
using ValriNex.Entity.SettingGroup;
using ValriNex.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ValriNex.Calculater
{
    public class CostCalculater
    {
        /// <summary>
        /// Heating, Cooling and NightSetback are keyed by the row's integer outdoor temperature. A
        /// non-STOP row whose temperature is not a key makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<int, PowerConsumption> Heating { get; }

        public Dictionary<int, PowerConsumption> Cooling { get; }

        public Dictionary<int, PowerConsumption> NightSetback { get; }

        /// <summary>
        /// These are the same row objects held by the CalculateResult, so prices set here are also
        /// visible through that result.
        /// </summary>
        private List<CalculateWeatherData> WeatherData { get; }

        public CostCalculater(CalculateResult calculateResult)
        {
            Heating = calculateResult.Heating;
            Cooling = calculateResult.Cooling;
            NightSetback = calculateResult.NightSetback;
            WeatherData = calculateResult.WeatherData;
        }

        /// <summary>
        /// In block mode, each month's total consumption picks a tier from
        /// QuantityConsumedAccountList, and that tier's Low/Rate, Middle and High prices are used.
        /// Otherwise one set of high, middle and low prices applies to the whole year. In both
        /// modes, a row's day of week and hour select a LOW, MIDDLE or HIGH slot from
        /// AccountInformationList.
        /// </summary>
        public void SetElectricPrice(ElectricityExpenseSettingEntity electricityExpenseSetting)
        {
            // keyValuePairs sums kWh per month from HeaterWatt plus HPWatt, and keyValuePairs2
            // sums kWh per month from BL. Each is priced against its own tier.
            Dictionary<int, double> keyValuePairs = new Dictionary<int, double>();
            Dictionary<int, double> keyValuePairs2 = new Dictionary<int, double>();

            if (electricityExpenseSetting.BlockChargeTypeSetting.UseCheck)
            {
                foreach (var data in WeatherData)
                {
                    var solvotorQuantity = 0d;
                    var electricQuantity = 0d;
                    // STOP rows add 0 but still create their month's key, so every month in the
                    // data is priced.
                    if (!data.OperationType.Equals(OperationType.STOP))
                    {
                        // Heating is checked first, then cooling, and any other non-STOP row falls
                        // back to the NightSetback table.
                        var wattage = data.UseHeating ? Heating[data.Temperature] : data.UseCooling ? Cooling[data.Temperature] : NightSetback[data.Temperature];
                        // Each row is one hour, so watts / 1000 gives kWh. For example, HeaterWatt
                        // 1500 plus HPWatt 500 gives 2 kWh.
                        solvotorQuantity = (wattage.HeaterWatt + wattage.HPWatt) / 1000;
                        electricQuantity = wattage.BL / 1000;
                    }
                    if (keyValuePairs.ContainsKey(data.Month))
                    {
                        keyValuePairs[data.Month] += solvotorQuantity;
                        keyValuePairs2[data.Month] += electricQuantity;
                    }
                    else
                    {
                        keyValuePairs.Add(data.Month, solvotorQuantity);
                        keyValuePairs2.Add(data.Month, electricQuantity);
                    }
                }

                foreach (var month in keyValuePairs.Keys)
                {
                    var solvotor = new QuantityConsumedAccountEntity();
                    // Takes the first tier whose Start..End range (both ends inclusive) holds the
                    // monthly total. Because s is assigned before the test, a total outside every
                    // range ends up with the last tier in the list. An empty list leaves a new,
                    // unfilled entity.
                    foreach (var s in electricityExpenseSetting.BlockChargeTypeSetting.QuantityConsumedAccountList)
                    {
                        solvotor = s;
                        if (keyValuePairs[month] >= s.QuantityConsumedStart && keyValuePairs[month] <= s.QuantityConsumedEnd)
                        {
                            break;
                        }
                    }
                    var electric = new QuantityConsumedAccountEntity();
                    foreach (var s in electricityExpenseSetting.BlockChargeTypeSetting.QuantityConsumedAccountList)
                    {
                        electric = s;
                        if (keyValuePairs2[month] >= s.QuantityConsumedStart && keyValuePairs2[month] <= s.QuantityConsumedEnd)
                        {
                            break;
                        }
                    }

                    // Under a FLAT rate type, LOW slots use the tier's Rate instead of its Low
                    // price.
                    var chargeType = electricityExpenseSetting.RateChargeTypeSetting.AccountType == AccountTypes.FLAT;
                    var solvotorCompanyPrice = chargeType ? solvotor.Rate : solvotor.Low;
                    var electricCompanyPrice = chargeType ? electric.Rate : electric.Low;
                    var list = electricityExpenseSetting.RateChargeTypeSetting.AccountInformationList;

                    foreach (var data in WeatherData.Where(x => x.Month == month))
                    {
                        // A row with no matching slot gives null, falls to default and keeps its
                        // previous prices.
                        switch (list.FirstOrDefault(x => x.SpecifiedDay == data.DayOfWeek && x.SpecifiedTime == data.Hour)?.AccountStep)
                        {
                            case AccountStepTypes.LOW:
                                data.SolvotorPrice = solvotorCompanyPrice;
                                data.ElectricPrice = electricCompanyPrice;
                                break;

                            case AccountStepTypes.MIDDLE:
                                data.SolvotorPrice = solvotor.Middle;
                                data.ElectricPrice = electric.Middle;
                                break;

                            case AccountStepTypes.HIGH:
                                data.SolvotorPrice = solvotor.High;
                                data.ElectricPrice = electric.High;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // Without block charges, both prices of a row are set to the same slot price.
                var high = electricityExpenseSetting.RateChargeTypeSetting.HighAccount;
                var middle = electricityExpenseSetting.RateChargeTypeSetting.MiddleAccount;
                var low = electricityExpenseSetting.RateChargeTypeSetting.LowAccount;
                if (electricityExpenseSetting.RateChargeTypeSetting.AccountType == AccountTypes.FLAT)
                {
                    // With a FLAT rate type, LOW slots are charged at the high price, while MIDDLE
                    // slots still use the middle price.
                    low = high;
                }
                var list = electricityExpenseSetting.RateChargeTypeSetting.AccountInformationList;

                foreach (var data in WeatherData)
                {
                    var scope = list.FirstOrDefault(x => x.SpecifiedDay == data.DayOfWeek && x.SpecifiedTime == data.Hour);

                    // Rows with no slot for their day and hour keep their previous prices.
                    if(scope == null)
                    {
                        continue;
                    }

                    switch (scope.AccountStep)
                    {
                        case AccountStepTypes.LOW:
                            data.SolvotorPrice = low;
                            data.ElectricPrice = low;
                            break;

                        case AccountStepTypes.MIDDLE:
                            data.SolvotorPrice = middle;
                            data.ElectricPrice = middle;
                            break;

                        case AccountStepTypes.HIGH:
                            data.SolvotorPrice = high;
                            data.ElectricPrice = high;
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Returns the ELECTRIC entry of GetAnuualCosts, which is the HeaterWatt plus HPWatt total.
        /// </summary>
        public double GetAnuusalCost()
        {
            var dic = GetAnuualCosts();

            return dic[FuelTypes.ELECTRIC];
        }

        /// <summary>
        /// Sums price × kWh over all non-STOP rows. For example, 2000 W at a SolvotorPrice of 30
        /// adds 2000 × 30 / 1000 = 60.
        /// </summary>
        public Dictionary<FuelTypes, double> GetAnuualCosts()
        {
            double solvotorSumPrice = 0;
            double electricSumPrice = 0;

            foreach (var data in WeatherData)
            {
                if (!data.OperationType.Equals(OperationType.STOP))
                {
                    var wattage = data.UseHeating ? Heating[data.Temperature] : data.UseCooling ? Cooling[data.Temperature] : NightSetback[data.Temperature];
                    solvotorSumPrice += ((wattage.HeaterWatt + wattage.HPWatt) * data.SolvotorPrice) / 1000;
                    electricSumPrice += (wattage.BL * data.ElectricPrice) / 1000;
                }
            }
            // The HeaterWatt plus HPWatt sum is stored under ELECTRIC, and the BL sum under
            // KEROSENE.
            return new Dictionary<FuelTypes, double>() { { FuelTypes.ELECTRIC, solvotorSumPrice }, { FuelTypes.KEROSENE, electricSumPrice } };
        }

        /// <summary>
        /// Counts only the HeaterWatt plus HPWatt cost at SolvotorPrice. STOP rows add 0, so each
        /// month present in the data gets a key, in order of first appearance.
        /// </summary>
        public Dictionary<int, double> GetMonthlyCost()
        {
            var cost = new Dictionary<int, double>();
            foreach (var data in WeatherData)
            {
                var price = 0d;
                if (!data.OperationType.Equals(OperationType.STOP))
                {
                    var wattage = data.UseHeating ? Heating[data.Temperature] : data.UseCooling ? Cooling[data.Temperature] : NightSetback[data.Temperature];
                    price = ((wattage.HeaterWatt + wattage.HPWatt) * data.SolvotorPrice) / 1000;
                }
                if (cost.ContainsKey(data.Month))
                {
                    cost[data.Month] += price;
                }
                else
                {
                    cost.Add(data.Month, price);
                }
            }
            return cost;
        }

        /// <summary>
        /// Keys are weeks 1 to 52, each starting at 0. The week number comes from the given
        /// calendar, the current culture's CalendarWeekRule and startDayOfWeek, so results depend
        /// on the machine's culture.
        /// </summary>
        public Dictionary<int, double> GetWeeklyCost(Calendar calendar, DayOfWeek startDayOfWeek)
        {
            Dictionary<int, double> dic = new Dictionary<int, double>();
            for (int i = 1; i < 53; i++)
            {
                dic.Add(i, 0);
            }
            foreach (var data in WeatherData)
            {
                var week = calendar.GetWeekOfYear(data.Date, CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule, startDayOfWeek);

                // Early-January hours that the calendar places in week 52 are skipped, so they are
                // not added to the year's last week.
                if (week == 52 && data.Date < (new DateTime(data.Year, 1, 4)))
                {
                    continue;
                }

                var price = 0d;
                if (!data.OperationType.Equals(OperationType.STOP))
                {
                    var wattage = data.UseHeating ? Heating[data.Temperature] : data.UseCooling ? Cooling[data.Temperature] : NightSetback[data.Temperature];
                    price = ((wattage.HeaterWatt + wattage.HPWatt) * data.SolvotorPrice) / 1000;
                }
                // Week 53 has no key, so rows the calendar puts in week 53 are left out.
                if (dic.ContainsKey(week))
                {
                    dic[week] += price;
                }
            }
            return dic;
        }
    }
}
