/*
 * Sound pressure and sound power for a hydro unit, held once for heating and once for cooling by
 * HydroUnitEntity; zero values may be left out of the XML because of their DefaultValue
 * attributes.
 */
using System;
using System.ComponentModel;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 室内機情報(暖房用/冷房用)
    /// </summary>
    public class HydroUnitData : ICloneable
    {
        /// <summary>
        /// 音圧
        /// </summary>
        [DefaultValue(0d)]
        public double SoundPressure { get; set; }

        /// <summary>
        /// 音響パワー
        /// </summary>
        [DefaultValue(0d)]
        public double SoundPower { get; set; }

        public HydroUnitData Clone()
        {
            return (HydroUnitData)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // Both members are doubles, so MemberwiseClone yields a fully independent copy.
            return this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
