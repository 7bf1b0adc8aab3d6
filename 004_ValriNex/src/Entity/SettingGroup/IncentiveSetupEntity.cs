/*
 * Holds one incentive record: its ID, country, name and eligibility text, an expiry date, nested
 * heating, cooling, minimum, sound and benefit requirements, and setup, approval and edit details.
 * Every property raises change notification via SetProperty. JsonProperty Order fixes the property
 * sequence in Newtonsoft output, and the two nullable dates go through IsoDateTimeConverter. Clone
 * copies all nineteen JSON properties but shares the nested entity instances with the original.
 */
using System;
using System.Runtime.Serialization;

using ValriNex.Models;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// インセンティブセットアップ Entity クラス
    /// </summary>
    public class IncentiveSetupEntity : ModelBase, ICloneable
    {
        private int masterID;
        /// <summary>
        /// Orders 0 to 18 run in declaration sequence, so the JSON property order follows this file
        /// top to bottom.
        /// </summary>
        [JsonProperty(Order = 0)]
        public int MasterID { get => masterID; set => SetProperty(ref masterID, value); }

        private string country;
        [JsonProperty(Order = 1)]
        public string Country { get => country; set => SetProperty(ref country, value); }

        private string incentiveName;
        [JsonProperty(Order = 2)]
        public string IncentiveName { get => incentiveName; set => SetProperty(ref incentiveName, value); }

        private string applicableProduct;
        [JsonProperty(Order = 3)]
        public string ApplicableProduct { get => applicableProduct; set => SetProperty(ref applicableProduct, value); }

        private string combinationPossible;
        [JsonProperty(Order = 4)]
        public string CombinationPossible { get => combinationPossible; set => SetProperty(ref combinationPossible, value); }

        private string incomeCapRestriction;
        [JsonProperty(Order = 5)]
        public string IncomeCapRestriction { get => incomeCapRestriction; set => SetProperty(ref incomeCapRestriction, value); }
        private DateTime? expireyDate;

        /// <summary>
        /// IsoDateTimeConverter writes the date as an ISO 8601 string and reads it back; a null
        /// date stays null in both directions.
        /// </summary>
        [JsonProperty(Order = 6)]
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime? ExpiryDate { get => expireyDate; set => SetProperty(ref expireyDate, value); }
        private AirConditioningEntity heating;

        /// <summary>
        /// Heating and Cooling share one entity type, so the same requirement shape describes both
        /// modes.
        /// </summary>
        [JsonProperty(Order = 7)]
        public AirConditioningEntity Heating { get => heating; set => SetProperty(ref heating, value); }
        private AirConditioningEntity cooling;

        [JsonProperty(Order = 8)]
        public AirConditioningEntity Cooling { get => cooling; set => SetProperty(ref cooling, value); }
        private MinimumEntity minimum;

        /// <summary>
        /// MinimumEntity holds the optional COP, SCOP, EER and SEER thresholds.
        /// </summary>
        [JsonProperty(Order = 9)]
        public MinimumEntity Minimum { get => minimum; set => SetProperty(ref minimum, value); }
        private SoundEntity sound;

        [JsonProperty(Order = 10)]
        public SoundEntity Sound { get => sound; set => SetProperty(ref sound, value); }
        private BenefitEntity benefit;

        [JsonProperty(Order = 11)]
        public BenefitEntity Benefit { get => benefit; set => SetProperty(ref benefit, value); }

        private string initialIncentiveSetupby;
        private string approvedby;
        private string setupDate;
        private string editedby;
        private string approvedby2;
        private DateTime? lastEditedDate;
        private string comments;

        [JsonProperty(Order = 12)]
        public string InitialIncentiveSetupby { get => initialIncentiveSetupby; set => SetProperty(ref initialIncentiveSetupby, value); }
        [JsonProperty(Order = 13)]
        public string Approvedby { get => approvedby; set => SetProperty(ref approvedby, value); }
        /// <summary>
        /// Unlike ExpiryDate and LastEditedDate, this date is plain text, so it passes through JSON
        /// without date conversion.
        /// </summary>
        [JsonProperty(Order = 14)]
        public string SetupDate { get => setupDate; set => SetProperty(ref setupDate, value); }
        [JsonProperty(Order = 15)]
        public string Editedby { get => editedby; set => SetProperty(ref editedby, value); }
        [JsonProperty(Order = 16)]
        public string Approvedby2 { get => approvedby2; set => SetProperty(ref approvedby2, value); }

        [JsonProperty(Order = 17)]
        [JsonConverter(typeof(IsoDateTimeConverter))]
        public DateTime? LastEditedDate { get => lastEditedDate; set => SetProperty(ref lastEditedDate, value); }
        [JsonProperty(Order = 18)]
        public string Comments { get => comments; set => SetProperty(ref comments, value); }

        /// <summary>
        /// CanPrint has no JsonProperty order and is not copied by Clone, so every clone starts
        /// with true.
        /// </summary>
        [IgnoreDataMember]
        public bool CanPrint { get; set; } = true;

        #region ICloneable
        public IncentiveSetupEntity Clone()
        {
            return (IncentiveSetupEntity)CloneableClone();
        }

        protected object CloneableClone()
        {
            // Heating, Cooling, Minimum, Sound and Benefit are copied by reference, so editing one
            // of them through the clone also changes the original record.
            var retval = new IncentiveSetupEntity
            {
                MasterID = MasterID,
                Country = Country,
                IncentiveName = IncentiveName,
                ApplicableProduct = ApplicableProduct,
                CombinationPossible = CombinationPossible,
                IncomeCapRestriction = IncomeCapRestriction,
                ExpiryDate = ExpiryDate,
                Heating = Heating,
                Cooling = Cooling,
                Minimum = Minimum,
                Sound = Sound,
                Benefit = Benefit,
                InitialIncentiveSetupby = InitialIncentiveSetupby,
                Approvedby = Approvedby,
                SetupDate = SetupDate,
                Editedby = Editedby,
                Approvedby2 = Approvedby2,
                LastEditedDate = LastEditedDate,
                Comments = Comments,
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
