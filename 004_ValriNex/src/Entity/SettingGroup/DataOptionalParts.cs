/*
 * Supplies the wood and wood-pellet variants of EnergyTemplateEntity, which use identical
 * formulas. Capacity is Tcl divided by efficiency. Fuel cost divides that capacity by output
 * energy and multiplies by price. CO2 multiplies the capacity by the emission factor. Each class
 * copies itself by building a fresh instance and assigning nine fuel and cost fields, and both its
 * overriding Clone and its explicit ICloneable.Clone go through that one copy method.
 */
using System;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>薪の光熱費計算クラス</summary>
    public class WoodEnergyEntity : EnergyTemplateEntity,ICloneable
    {
        #region ICloneable
        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        public override object Clone()
        {
            // Because this overrides the base Clone, a caller holding an EnergyTemplateEntity
            // still receives a WoodEnergyEntity.
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            WoodEnergyEntity copy = new WoodEnergyEntity
            {
                //プロパティをクローン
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

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        /// <summary>容量を計算する</summary>
        /// <returns>double 容量</returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            // A zero efficiency returns 0 instead of dividing. Otherwise Tcl 1000 with efficiency
            // 0.8 gives 1250.
            if (efficiency == 0) return 0;
            return Tcl / efficiency;
        }

        /// <summary>稼働費用を計算する</summary>
        /// <returns>double 稼働燃料費</returns>
        public override double FuelFeeCalculate(double Tcl, double outputEnergy, double efficiency, double price)
        {
            // Either divisor being 0 yields 0. Worked example: Tcl 1000, efficiency 0.8,
            // outputEnergy 4 and price 0.2 give 1000 / 0.8 = 1250, then / 4 = 312.5, then × 0.2 =
            // 62.5.
            if (outputEnergy == 0||efficiency == 0) return 0;
            return Tcl / efficiency / outputEnergy * price;
        }

        /// <summary>CO2排出係数を計算する</summary>
        /// <returns>double CO2排出量</returns>
        public override double Co2EmissionCalculate(double Tcl, double efficiency, double co2Emission)
        {
            // A zero efficiency yields 0. Otherwise Tcl 1000, efficiency 0.8 and co2Emission 0.3
            // give 1250 × 0.3 = 375.
            if (efficiency == 0) return 0;
            return Tcl / efficiency * co2Emission;
        }
    }

    /// <summary>木質ペレットの光熱費計算クラス</summary>
    public class WoodPelletsEnergyEntity : EnergyTemplateEntity, ICloneable
    {
        #region ICloneable
        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        public override object Clone()
        {
            // As in the wood class, dispatch through the base type returns a
            // WoodPelletsEnergyEntity.
            return CloneableClone();
        }
        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            WoodPelletsEnergyEntity copy = new WoodPelletsEnergyEntity
            {
                //プロパティをクローン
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

            // Only the nine listed fields are carried over; anything else on the copy keeps the
            // value its own construction gave it.
            return copy;
        }
        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        /// <summary>容量を計算する</summary>
        /// <returns>double 容量</returns>
        public override double CapacityCalculate(double Tcl, double efficiency)
        {
            if (efficiency == 0) return 0;
            return Tcl / efficiency;
        }

        /// <summary>稼働費用を計算する</summary>
        /// <returns>double 稼働燃料費</returns>
        public override double FuelFeeCalculate(double Tcl, double outputEnergy, double efficiency, double price)
        {
            // The formulas match WoodEnergyEntity line for line, so a change here must be mirrored
            // there to keep the two fuels comparable.
            if (outputEnergy == 0 || efficiency == 0) return 0;
            return Tcl / efficiency / outputEnergy * price;
        }

        /// <summary>CO2排出係数を計算する</summary>
        /// <returns>double CO2排出量</returns>
        public override double Co2EmissionCalculate(double Tcl, double efficiency, double co2Emission)
        {
            if (efficiency == 0) return 0;
            return Tcl / efficiency * co2Emission;
        }
    }
}
