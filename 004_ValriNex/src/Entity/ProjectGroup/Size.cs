/*
 * Height, width, depth and weight of a unit, each omitted from the XML when zero, used by both the
 * hydro and the outdoor unit records.
 */
using System;
using System.ComponentModel;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 寸法情報
    /// </summary>
    public class Size : ICloneable
    {
        /// <summary>
        /// 寸法 高さ
        /// </summary>
        [DefaultValue(0d)]
        public double Height { get; set; }

        /// <summary>
        /// 寸法 横幅
        /// </summary>
        [DefaultValue(0d)]
        public double Width { get; set; }

        /// <summary>
        /// 寸法 奥行き
        /// </summary>
        [DefaultValue(0d)]
        public double Deep { get; set; }

        /// <summary>
        /// 重量
        /// </summary>
        [DefaultValue(0d)]
        public double Weight { get; set; }

        public Size Clone()
        {
            return (Size)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            // All four members are doubles, so MemberwiseClone yields a fully independent copy;
            // both unit records call this from their own Clone.
            return this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
