/*
 * Stores four optional sound levels, pressure and power, each for heating and for cooling, as
 * nullable integers where null means no value is set. Setters go through the inherited SetProperty
 * helper. JSON output writes the four properties in a fixed order, and copying carries all four
 * values to a new instance.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
namespace ValriNex.Entity.SettingGroup
{
    using ValriNex.Models;

    /// <summary>
    /// 騒音設定エンティティクラス
    /// </summary>
    [Serializable]
    public class SoundEntity : ModelBase, ICloneable
    {
        /// <summary>
        /// 騒音力基準[暖房]
        /// </summary>
        private int? pressureHeat;

        /// <summary>
        /// 騒音力基準[冷房]
        /// </summary>
        private int? pressureCool;

        /// <summary>
        /// パワー基準[暖房]
        /// </summary>
        private int? powerHeat;

        /// <summary>
        /// パワー基準[冷房]
        /// </summary>
        private int? powerCool;

        /// <summary>
        /// 騒音力基準[暖房]
        /// </summary>
        [JsonProperty(Order = 0)]
        public int? PressureHeat
        {
            // The JsonProperty Order values 0 to 3 make Newtonsoft.Json write PressureHeat,
            // PressureCool, PowerHeat, PowerCool in that order.
            get
            {
                return this.pressureHeat;
            }

            set
            {
                // Null is accepted and stored as given, which leaves this level unset.
                this.SetProperty(ref this.pressureHeat, value);
            }
        }

        /// <summary>
        /// 騒音力基準[冷房]
        /// </summary>
        [JsonProperty(Order = 1)]
        public int? PressureCool
        {
            get
            {
                return this.pressureCool;
            }

            set
            {
                this.SetProperty(ref this.pressureCool, value);
            }
        }

        /// <summary>
        /// パワー基準[暖房]
        /// </summary>
        [JsonProperty(Order = 2)]
        public int? PowerHeat
        {
            get
            {
                return this.powerHeat;
            }

            set
            {
                this.SetProperty(ref this.powerHeat, value);
            }
        }

        /// <summary>
        /// パワー基準[冷房]
        /// </summary>
        [JsonProperty(Order = 3)]
        public int? PowerCool
        {
            get
            {
                return this.powerCool;
            }

            set
            {
                this.SetProperty(ref this.powerCool, value);
            }
        }

        #region[Model処理]
        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public SoundEntity Clone()
        {
            // This is a typed wrapper; the cast always succeeds because the routine builds a
            // SoundEntity.
            return (SoundEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        protected object CloneableClone()
        {
            // Nullable ints are value types, so the copy's four levels change independently of
            // this instance's, and a null is copied as null.
            return new SoundEntity
            {
                PressureHeat = this.PressureHeat,
                PressureCool = this.PressureCool,
                PowerHeat = this.PowerHeat,
                PowerCool = this.PowerCool
            };
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            // ICloneable callers reach the same routine as the typed Clone.
            return this.CloneableClone();
        }
        #endregion
    }
}
