/*
 * Carries a set of optional integer values and writes them to JSON in a fixed order: a capacity
 * range with its condition, plus water-flow and outdoor temperatures, each paired with a COP
 * value. Every property stores into its backing field through ModelBase.SetProperty. Clone builds
 * a new instance by copying each of the six values.
 */
namespace ValriNex.Entity.SettingGroup
{
    using ValriNex.Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;

    public class AirConditioningEntity : ModelBase, ICloneable
    {
        #region privateField
        /// <summary>
        /// Null means no value was entered; the nullable ints keep that case apart from 0.
        /// </summary>
        private Nullable<int> capacityRange = null;
        private RangeCondition capacityRangeCondition;
        private Nullable<int> waterTempFlow = null;
        private Nullable<int> waterTempFlowCOP = null;
        private Nullable<int> outdoorTemp = null;
        private Nullable<int> outdoorTempCOP = null;
        #endregion

        #region プロパティ
        /// <summary>
        /// Order numbers 0 to 5 fix the sequence of the properties in the JSON output.
        /// </summary>
        [JsonProperty(Order = 0)]
        public Nullable<int> CapacityRange
        {
            get { return this.capacityRange; }
            set { this.SetProperty(ref this.capacityRange, value); }
        }

        /// <summary>
        /// StringEnumConverter writes the condition as its enum name rather than its number, and
        /// reads that name back.
        /// </summary>
        [JsonProperty(Order = 1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RangeCondition CapacityRangeCondition
        {
            get { return this.capacityRangeCondition; }
            set { this.SetProperty(ref this.capacityRangeCondition, value); }
        }

        [JsonProperty(Order = 2)]
        public Nullable<int> WaterTempFlow
        {
            get { return this.waterTempFlow; }
            set { this.SetProperty(ref this.waterTempFlow, value); }
        }

        [JsonProperty(Order = 3)]
        public Nullable<int> WaterTempFlowCOP
        {
            get { return this.waterTempFlowCOP; }
            set { this.SetProperty(ref this.waterTempFlowCOP, value); }
        }

        [JsonProperty(Order = 4)]
        public Nullable<int> OutdoorTemp
        {
            get { return this.outdoorTemp; }
            set { this.SetProperty(ref this.outdoorTemp, value); }
        }

        [JsonProperty(Order = 5)]
        public Nullable<int> OutdoorTempCOP
        {
            get { return this.outdoorTempCOP; }
            set { this.SetProperty(ref this.outdoorTempCOP, value); }
        }
        #endregion

        public AirConditioningEntity Clone()
        {
            return (AirConditioningEntity)this.CloneableClone();
        }

        /// <summary>
        /// All six values are value types or nullable value types, so the copy shares nothing with
        /// the source and later edits to one do not reach the other.
        /// </summary>
        protected object CloneableClone()
        {
            return new AirConditioningEntity
            {
                CapacityRange = this.CapacityRange,
                CapacityRangeCondition = this.CapacityRangeCondition,
                OutdoorTemp = this.OutdoorTemp,
                OutdoorTempCOP = this.OutdoorTempCOP,
                WaterTempFlow = this.WaterTempFlow,
                WaterTempFlowCOP = this.WaterTempFlowCOP,
            };
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

    }

}
