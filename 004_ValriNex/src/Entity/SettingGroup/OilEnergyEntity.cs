/*
 * Computes oil figures from a load value and an efficiency: plant capacity, running fuel cost and
 * CO2 emission. Each calculation returns 0 instead of dividing by zero. A copy carries over the
 * listed properties inherited from the energy template base.
 */
using System;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Oilエネルギーエンティティ
    /// </summary>
    [Serializable]
    public class OilEnergyEntity : EnergyTemplateEntity, ICloneable
    {
        #region[Method]
        /// <summary>
        /// 設備容量計算
        /// </summary>
        /// <param name="Tcl">TCL</param>
        /// <param name="efficiency">効率</param>
        /// <returns>設備容量を返します</returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            if (efficiency == 0) return 0;
            // The load is divided by efficiency. For example, a load of 100 at efficiency 0.8
            // gives 125.
            return Tcl / efficiency;
        }

        /// <summary>
        /// ランニングコスト計算
        /// </summary>
        /// <returns>ランニングコストを返します</returns>
        public override double FuelFeeCalculate(double Tcl, double outputEnergy, double efficiency, double price)
        {
            if (outputEnergy == 0 || efficiency == 0) return 0;

            // Load over efficiency gives the input energy. Dividing that by the energy per fuel
            // unit gives the fuel quantity, and multiplying by price gives the cost. For example,
            // 100 / 0.8 / 10 * 2 = 25. A zero in either divisor returns 0.
            return Tcl / efficiency / outputEnergy * price;
        }

        /// <summary>
        /// CO2排出量計算
        /// </summary>
        /// <param name="Tcl">TCL</param>
        /// <param name="efficiency">効率</param>
        /// <param name="co2Emission">排出量</param>
        /// <returns>排出量</returns>
        public override double Co2EmissionCalculate(double Tcl, double efficiency, double co2Emission)
        {
            if (efficiency == 0) return 0;
            // Input energy is multiplied by the emission factor. For example, 100 / 0.8 * 0.25 =
            // 31.25.
            return Tcl / efficiency * co2Emission;
        }

        #region[Model処理]
        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public override object Clone()
        {
            // The public override and the explicit ICloneable member both call the same routine,
            // so either path gives the same copy.
            return this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // Only the nine properties named here are carried over to the new instance.
            return new OilEnergyEntity()
            {
                UseCheck = this.UseCheck,
                Price = this.Price,
                OutputEnergy = this.OutputEnergy,
                Efficiency = this.Efficiency,
                Co2Emission = this.Co2Emission,
                InitialCost = this.InitialCost,
                MaintenanceCost = this.MaintenanceCost,
                OtherCost = this.OtherCost,
                OtherCostYear = this.OtherCostYear,
            };
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
        #endregion
        #endregion
    }
}
