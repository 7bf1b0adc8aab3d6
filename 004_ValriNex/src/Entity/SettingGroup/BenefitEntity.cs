/*
 * Describes one benefit and maps it to JSON, writing enums as names. The fields are a category,
 * the cost it is based on, a type, an optional value and cap, and an optional pay period. Clone
 * copies all six fields into a new instance.
 */
namespace ValriNex.Entity.SettingGroup
{
    using ValriNex.Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;

    public class BenefitEntity : ModelBase, ICloneable
    {
        #region フィールド
        private BenefitCategory category;
        private BasedOnWhichCost basedOnWhichCost;
        private BenefitType type;
        private Nullable<double> benefitValue;
        private Nullable<double> cap;
        private Nullable<int> payPeriod;
        #endregion

        #region プロパティ

        [JsonProperty(Order = 0)]
        [JsonConverter(typeof(StringEnumConverter))]
        public BenefitCategory Category
        {
            get { return this.category; }
            set { this.SetProperty(ref this.category, value); }
        }

        [JsonProperty(Order = 1)]
        [JsonConverter(typeof(StringEnumConverter))]
        public BasedOnWhichCost BasedOnWhichCost
        {
            get { return this.basedOnWhichCost; }
            set { this.SetProperty(ref this.basedOnWhichCost, value); }
        }

        /// <summary>
        /// The JSON key is set explicitly to "Type".
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "Type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public BenefitType Type
        {
            get { return this.type; }
            set { this.SetProperty(ref this.type, value); }
        }



        /// <summary>
        /// Stored under the JSON key "Value", not "BenefitValue", so the file and the code use
        /// different names for this field.
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "Value")]
        public Nullable<double> BenefitValue
        {
            get { return this.benefitValue; }
            set { this.SetProperty(ref this.benefitValue, value); }
        }

        /// <summary>
        /// Cap and PayPeriod are nullable, so a missing JSON key leaves them null instead of
        /// turning them into 0.
        /// </summary>
        [JsonProperty(Order = 4)]
        public Nullable<double> Cap
        {
            get { return this.cap; }
            set { this.SetProperty(ref this.cap, value); }
        }

        [JsonProperty(Order = 5)]
        public Nullable<int> PayPeriod
        {
            get { return this.payPeriod; }
            set { this.SetProperty(ref this.payPeriod, value); }
        }
        #endregion

        public BenefitEntity Clone()
        {
            return (BenefitEntity)this.CloneableClone();
        }

        /// <summary>
        /// Every field is a value type or a nullable value type, so the copy is independent of the
        /// source.
        /// </summary>
        protected object CloneableClone()
        {
            return new BenefitEntity
            {
                BasedOnWhichCost = this.BasedOnWhichCost,
                Type = this.Type,
                BenefitValue = this.BenefitValue,
                Cap = this.Cap,
                Category = this.Category,
                PayPeriod = this.PayPeriod
            };
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

    }

}
