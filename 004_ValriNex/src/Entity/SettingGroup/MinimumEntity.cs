/*
 * Holds four optional minimum ratings, COP, SCOP, EER and SEER, as nullable doubles that may each
 * be null. Each property raises change notification via SetProperty, and JsonProperty Order fixes
 * their JSON sequence. Clone copies all four values into a new instance.
 */
using System;
using ValriNex.Models;

using Newtonsoft.Json;

namespace ValriNex.Entity.SettingGroup
{
    public class MinimumEntity : ModelBase, ICloneable
    {
        private double? cop;

        /// <summary>
        /// Orders 0 to 3 keep COP, SCOP, EER and SEER in that sequence in the JSON output.
        /// </summary>
        [JsonProperty(Order = 0)]
        public double? COP { get => cop; set => SetProperty(ref cop, value); }

        private double? scop;

        [JsonProperty(Order = 1)]
        public double? SCOP { get => scop; set => SetProperty(ref scop, value); }

        private double? eer;

        [JsonProperty(Order = 2)]
        public double? EER { get => eer; set => SetProperty(ref eer, value); }

        private double? seer;

        [JsonProperty(Order = 3)]
        public double? SEER { get => seer; set => SetProperty(ref seer, value); }

        #region ICloneable
        public MinimumEntity Clone()
        {
            return (MinimumEntity)CloneableClone();
        }
        protected object CloneableClone()
        {
            // Nullable doubles are value types, so the copy does not change when the original's
            // properties are later set.
            var retval = new MinimumEntity
            {
                COP = COP,
                SCOP = SCOP,
                EER = EER,
                SEER = SEER,
            };

            return retval;
        }

        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion
    }
}
