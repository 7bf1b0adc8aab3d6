/*
 * Models a gas energy source where the load is met by burning fuel at a given efficiency. The fuel
 * input is the load divided by the efficiency fraction, and that input times the price or the CO2
 * factor gives the fee or the emissions. A zero efficiency yields 0 rather than an infinite
 * result. Equality comes from the base class; Clone copies the nine values it compares.
 */
using System;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// ガスエネルギーマスタ Entity クラス
    /// </summary>
    public class GasEnergyEntity : EnergyTemplateEntity, ICloneable
    {
        /// <summary>
        /// tcl / efficiency -> tcl
        /// </summary>
        /// <param name="Tcl"></param>
        /// <param name="efficiency"></param>
        /// <returns></returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            // Example: a load of 1000 at efficiency 0.8 needs 1250; an efficiency of 0 returns 0
            // instead of dividing by zero.
            if (efficiency == 0)
                return 0;
            return Tcl / efficiency;
        }
        /// <summary>
        /// tcl / efficiency * price => USD
        /// </summary>
        /// <param name="Tcl"></param>
        /// <param name="outputEnergy"></param>
        /// <param name="efficiency"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public override double FuelFeeCalculate(double Tcl, double outputEnergy, double efficiency, double price)
        {
            // Example: 1000 / 0.8 * 0.05 gives a fee of 62.5; outputEnergy is not used.
            if (efficiency == 0)
                return 0;
            return Tcl / efficiency * price;
        }
        public override double Co2EmissionCalculate(double Tcl, double efficiency, double co2Emission)
        {
            if (efficiency == 0)
                return 0;
            // Example: 1000 / 0.8 * 0.2 gives 250, with the same zero-efficiency guard as the fee.
            return Tcl / efficiency * co2Emission;
        }
        #region ICloneable
        public override object Clone()
        {
            return CloneableClone();
        }
        private object CloneableClone()
        {
            // Name and the unit strings are not copied, so the clone keeps their defaults.
            var ret = new GasEnergyEntity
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
    }
}
