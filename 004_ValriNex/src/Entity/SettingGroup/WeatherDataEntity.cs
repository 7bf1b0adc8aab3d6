/*
 * Holds a country and city pair, each written as an XML attribute and set through
 * ModelBase.SetProperty. Both the typed Clone and ICloneable.Clone copy the pair into a new
 * instance through CloneableClone.
 */
using System;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>外気温をセットする</summary>
    public class WeatherDataEntity : ModelBase, ICloneable
    {
        #region プロパティ

        /// <summary>国名</summary>
        private string country = "";

        /// <summary>国名を取得する、設定する</summary>
        [System.Xml.Serialization.XmlAttribute("Country")]
        public string Country
        {
            get
            {
                return country;
            }
            set
            {
                // The backing fields start non-null, but this setter passes any value, null
                // included, on to SetProperty.
                SetProperty(ref country, value);
            }
        }

        /// <summary>都市</summary>
        private string city = "";


        /// <summary>都市を取得する、設定する</summary>
        [System.Xml.Serialization.XmlAttribute("City")]
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                SetProperty(ref city, value);
            }
        }

        #endregion

        #region コピー

        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public WeatherDataEntity Clone()
        {
            // The cast holds because CloneableClone always builds a WeatherDataEntity.
            return (WeatherDataEntity)CloneableClone();
        }


        /// <summary>コピーを作成する</summary>
        protected object CloneableClone()
        {
            // Only Country and City are copied; anything else on the copy comes from its own
            // construction.
            WeatherDataEntity copy = new WeatherDataEntity
            {
                //プロパティをクローン
                Country = this.Country,
                City = this.City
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
    }
}
