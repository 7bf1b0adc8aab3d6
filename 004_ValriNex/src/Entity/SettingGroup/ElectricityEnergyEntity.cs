/*
 * Models an electricity energy source whose load needs no conversion. The load figure is used
 * as-is for capacity, and fuel fee and CO2 are the load times the price and the emission factor;
 * efficiency and output energy play no part. The base class's one-argument calculation methods
 * call these overrides with the stored Price, Co2Emission and Efficiency/100. Cloning and equality
 * both cover the same nine stored values: the use flag, price, output energy, efficiency, CO2
 * factor and four cost fields.
 */
using System;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 電気エネルギーマスタ Entity クラス
    /// </summary>
    public class ElectricityEnergyEntity : EnergyTemplateEntity, ICloneable, IEquatable<ElectricityEnergyEntity>
    {
        /// <summary>
        /// tcl -> tcl
        /// </summary>
        /// <param name="Tcl"></param>
        /// <param name="efficiency"></param>
        /// <returns></returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            // Efficiency is ignored, so a load of 500 gives a capacity of 500 whatever Efficiency
            // holds.
            return Tcl;
        }
        /// <summary>
        /// tcl * price => USD
        /// </summary>
        /// <param name="Tpc"></param>
        /// <param name="outputEnergy"></param>
        /// <param name="efficiency"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public override double FuelFeeCalculate(double Tpc, double outputEnergy, double efficiency, double price)
        {
            // The early return keeps a zero price at exactly 0 even when Tpc is infinite or NaN,
            // where Tpc * 0 would give NaN.
            if (price == 0)
                return 0;

            // Example: Tpc 500 at price 0.1 gives a fee of 50.
            return Tpc * price;
        }
        public override double Co2EmissionCalculate(double Tpc, double efficiency, double co2Emission)
        {
            // Example: Tpc 500 with a factor of 0.4 gives 200; unlike the fee, a zero factor is
            // not special-cased.
            return Tpc * co2Emission;
        }

        #region ICloneable
        public override object Clone()
        {
            return CloneableClone();
        }

        private object CloneableClone()
        {
            // Only the nine values that equality compares are copied; Name and the unit strings
            // keep their field defaults in the clone.
            var ret = new ElectricityEnergyEntity
            {
                UseCheck = UseCheck,
                Price = Price,
                OutputEnergy = OutputEnergy,
                Efficiency = Efficiency,
                Co2Emission = Co2Emission,
                InitialCost = InitialCost,
                MaintenanceCost = MaintenanceCost,
                OtherCost = OtherCost,
                OtherCostYear = OtherCostYear
            };
            return ret;
        }
        object ICloneable.Clone()
        {
            return CloneableClone();
        }

        #endregion ICloneable

        #region IEquatable<ElectricityEnergyEntity>
        public override bool Equals(object obj)
        {
            // `is` is false for null, so null and any other type, including a gas entity with
            // identical values, compare unequal here.
            if (!(obj is ElectricityEnergyEntity))
            {
                return false;
            }

            return Equals((ElectricityEnergyEntity)obj);
        }

        public bool Equals(ElectricityEnergyEntity other)
        {
            if (other is null)
            {
                return false;
            }

            // Every compared value must match; the first mismatch falls through to the final
            // false.
            if (UseCheck.Equals(other.UseCheck))
            {
                if (Price.Equals(other.Price))
                {
                    if (OutputEnergy.Equals(other.OutputEnergy))
                    {
                        if (Efficiency.Equals(other.Efficiency))
                        {
                            if (Co2Emission.Equals(other.Co2Emission))
                            {
                                if (InitialCost.Equals(other.InitialCost) && MaintenanceCost.Equals(other.MaintenanceCost))
                                {
                                    if (OtherCost.Equals(other.OtherCost))
                                    {
                                        if (OtherCostYear.Equals(other.OtherCostYear))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // InitialCost is left out of the hash, but objects that compare equal still hash alike
            // because every hashed value is also compared.
            return
                UseCheck.GetHashCode() ^
                Price.GetHashCode() ^
                OutputEnergy.GetHashCode() ^
                Efficiency.GetHashCode() ^
                Co2Emission.GetHashCode() ^
                MaintenanceCost.GetHashCode() ^
                OtherCost.GetHashCode() ^
                OtherCostYear.GetHashCode();
        }
        #endregion  IEquatable<ElectricityEnergyEntity>
    }
}
