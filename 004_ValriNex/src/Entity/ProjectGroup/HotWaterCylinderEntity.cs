/*
 * Hot water cylinder unit whose only own member is the CombineLocalPreparation string, cloned with
 * the same three-way pattern as the other units.
 */
using System;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 貯湯タンク情報
    /// </summary>
    public class HotWaterCylinderEntity : AbstractUnit, ICloneable
    {
        public HotWaterCylinderEntity()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// The id constructor builds the probes that UnitListEntity.GetHotWaterCylinder
        /// binary-searches with; the parameterless one is what XML deserialization requires.
        /// </summary>
        public HotWaterCylinderEntity(string id)
            : base(id)
        {
        }

        /// <summary>
        /// 同梱する機器のリスト
        /// </summary>
        public string CombineLocalPreparation { get; set; }

        public HotWaterCylinderEntity Clone()
        {
            return (HotWaterCylinderEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // A shallow copy is complete here because the only own member is an immutable string.
            return this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
