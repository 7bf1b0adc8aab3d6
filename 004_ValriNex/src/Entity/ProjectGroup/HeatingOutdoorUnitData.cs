/*
 * Heating-mode performance values for an outdoor unit, added to those in AbstractOutdoorUnitData.
 * The DefaultValue attributes let the XML serializer omit COP, SCOP, SCOP55 and Hs when they are
 * zero; the two silent-mode values carry none and are always written.
 */
using System;
using System.ComponentModel;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 暖房時室外機情報
    /// </summary>
    public class HeatingOutdoorUnitData : AbstractOutdoorUnitData, ICloneable
    {
        /// <summary>
        /// 成績係数
        /// </summary>
        [DefaultValue(0d)]
        public double COP { get; set; }

        /// <summary>
        /// 通年エネルギー消費効率
        /// </summary>
        [DefaultValue(0d)]
        public double SCOP { get; set; }

        /// <summary>
        /// 通年エネルギー消費効率(温水基準)
        /// </summary>
        [DefaultValue(0d)]
        public double SCOP55 { get; set; }

        /// <summary>
        /// 暖房時加熱能力の変動区分
        /// </summary>
        [DefaultValue(0)]
        public int Hs { get; set; }

        /// <summary>
        /// 室外機静音モード圧力
        /// </summary>
        public double SilentModePressure { get; set; }

        /// <summary>
        /// モーター入力(静音)
        /// </summary>
        public double SilentModePower { get; set; }

        public HeatingOutdoorUnitData Clone()
        {
            return (HeatingOutdoorUnitData)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // MemberwiseClone gives a full copy of the members declared here because they are all
            // double or int values; inherited fields are copied field by field as well, so any
            // reference-type field there is shared with the original.
            return this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
