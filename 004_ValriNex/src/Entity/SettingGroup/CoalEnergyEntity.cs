/*
 * Supplies the coal formulas for required capacity, fuel cost and CO2 emission, each computed from
 * a yearly Tcl and an efficiency. It also copies the settings inherited from EnergyTemplateEntity.
 * Each formula returns 0 when one of its divisors is zero instead of dividing.
 */
namespace ValriNex.Entity.SettingGroup
{
    using System;
    using ValriNex.Entity.ProjectGroup;
    public class CoalEnergyEntity : EnergyTemplateEntity, ICloneable
    {
        /// <summary>
        /// 必要な設備容量を算出します。
        /// </summary>
        /// <param name="Tcl">1年間あたりの必要Tcl</param>
        /// <param name="efficiency">エネルギー効率</param>
        /// <returns>必要な設備容量</returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            // Example: a Tcl of 1000 at efficiency 0.8 gives a capacity of 1250.
            if (efficiency == 0) return 0;

            return Tcl / efficiency;
        }
        /// <summary>
        /// 燃熱費を算出します。
        /// </summary>
        /// <param name="Tcl">1年間あたりの必要Tcl</param>
        /// <param name="outputEnergy">出力エネルギー量</param>
        /// <param name="efficiency">エネルギー効率</param>
        /// <param name="price">燃料単価</param>
        /// <returns>燃熱費</returns>
        public override double FuelFeeCalculate(double Tcl, double outputEnergy, double efficiency, double price)
        {
            // The input energy Tcl / efficiency is divided by the output energy to get a fuel
            // quantity, and that quantity is priced. Example: 1000 / 0.8 / 25 * 2 = 100.
            if (outputEnergy == 0 || efficiency == 0) return 0;

            return Tcl / efficiency / outputEnergy * price;
        }
        /// <summary>
        /// CO2排出量を算出します。
        /// </summary>
        /// <param name="Tcl">1年間あたりの必要Tcl</param>
        /// <param name="efficiency">エネルギー効率</param>
        /// <returns>CO2排出量</returns>
        /// <param name="co2Emission">CO2排出係数</param>
        public override double Co2EmissionCalculate(double Tcl, double efficiency, double co2Emission)
        {
            // Example: 1000 / 0.8 * 0.3 = 375.
            if (efficiency == 0) return 0;

            return Tcl / efficiency * co2Emission;
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        public override object Clone()
        {
            // This override and the explicit ICloneable.Clone both go through CloneableClone, so
            // they return the same kind of copy.
            return this.CloneableClone();
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        private object CloneableClone()
        {
            // Copies the nine inherited settings; a base property that is not listed here is not
            // carried into the clone.
            return new CoalEnergyEntity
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
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
