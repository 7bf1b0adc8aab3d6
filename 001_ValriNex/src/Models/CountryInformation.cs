/*
 * Holds a country and city catalogue that XmlSerializer can read from an ArrayOfCountry document,
 * with each Country element mapped directly into the list without a wrapper element. The
 * collection answers lookups by walking its countries in list order and comparing names with
 * StringComparison.InvariantCulture, which is case-sensitive. Each country walks its own cities in
 * the same way. The name-list methods build new lists, sorted by default, and the count methods
 * add up the city lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    /// <summary>
    /// 登録されている国の情報を格納したエンティティクラスのコレクションです
    /// </summary>
    [XmlRoot("ArrayOfCountry")]
    public class CountryInformationCollection
    {
        /// <summary>
        /// 国情報
        /// </summary>
        [XmlElement("Country", typeof(CountryInformationEntity))]
        public List<CountryInformationEntity> Country { get; set; } = new List<CountryInformationEntity>();

        #region 国情報
        /// <summary>
        /// 国情報を取得します
        /// </summary>
        /// <param name="countryName">国名</param>
        /// <returns>国情報</returns>
        public CountryInformationEntity GetCountryInformation(string countryName)
        {
            foreach (CountryInformationEntity i in Country)
            {
                // Returns the first country whose name matches. A country whose CountryName is
                // null makes this Equals call throw NullReferenceException.
                if (i.CountryName.Equals(countryName, StringComparison.InvariantCulture))
                    return i;
            }
            // Returns null when no country matches; GetCityCount(string) uses this result without
            // checking for null.
            return null;
        }

        /// <summary>
        /// 国名のリストを取得します
        /// </summary>
        /// <returns>国名のリスト</returns>
        public List<string> GetCountryNames()
        {
            return GetCountryNames(true);
        }

        /// <summary>
        /// 国名のリストを取得します
        /// </summary>
        /// <returns>国名のリスト</returns>
        public List<string> GetCountryNames(bool sort)
        {
            List<string> names = new List<string>();
            foreach (CountryInformationEntity i in Country)
            {
                names.Add(i.CountryName);
            }
            if (sort)
            {
                // Sorts in place with the default string comparer, so the order follows the
                // current culture rather than the case-sensitive comparison used for lookups.
                names.Sort();
            }
            return names;
        }
        #endregion 国情報

        #region 都市情報
        /// <summary>
        /// 都市情報操作メソッド
        /// </summary>
        /// <param name="targetCountry">対象国</param>
        /// <param name="targetCity">対象都市</param>
        /// <returns>都市情報</returns>
        public CityInformationEntity GetCityInformation(string targetCountry, string targetCity)
        {
            foreach (CountryInformationEntity i in Country)
            {
                if (i.CountryName.Equals(targetCountry, StringComparison.InvariantCulture))
                {
                    // Stops at the first matching country even if that country has no such city. A
                    // null returned here is not followed by a search of later countries with the
                    // same name.
                    return i.GetCityInformation(targetCity);
                }
            }

            // Reached only when no country name matches.
            return null;
        }

        /// <summary>
        /// 指定された国の都市名を全て取得します
        /// </summary>
        /// <param name="country">対象国名</param>
        /// <returns>対象国の都市一覧</returns>
        public System.Collections.Generic.List<string> GetCityNames(string country)
        {
            return GetCityNames(country, true);
        }

        /// <summary>
        /// 指定された国の都市名を全て取得します
        /// </summary>
        /// <param name="country">対象国名</param>
        /// <returns>対象国の都市一覧</returns>
        public List<string> GetCityNames(string country, bool sort)
        {
            List<string> names = new List<string>();
            foreach (CountryInformationEntity i in Country)
            {
                if (i.CountryName.Equals(country, StringComparison.InvariantCulture))
                {
                    // Replaces the empty list with a new list built by the country, so the sort
                    // below never changes the stored City order. An unknown country yields an
                    // empty list.
                    names = i.GetCityNames();
                    break;
                }
            }
            if (sort)
            {
                names.Sort();
            }
            return names;
        }

        /// <summary>
        /// 全ての都市名を取得します
        /// </summary>
        /// <returns>全ての都市名</returns>
        public List<string> GetAllCityNames()
        {
            return GetAllCityNames(true);
        }

        /// <summary>
        /// 全ての都市名を取得します
        /// </summary>
        /// <returns>全ての都市名</returns>
        public List<string> GetAllCityNames(bool sort)
        {
            List<string> names = new List<string>();
            foreach (CountryInformationEntity i in Country)
            {
                // Cities from all countries are concatenated, so a city name used in two countries
                // appears twice.
                names.AddRange(i.GetCityNames());
            }
            if (sort)
            {
                names.Sort();
            }
            return names;
        }

        /// <summary>
        /// 登録されている都市の数を返します
        /// </summary>
        /// <returns>登録されている都市の数</returns>
        public int GetCityCount()
        {
            int count = 0;
            foreach (CountryInformationEntity i in Country)
            {
                // Counts by name through GetCountryInformation, so if two countries share a name,
                // each of them adds the first one's city count. Example: country A with 3 cities
                // and country B with 2 give a total of 5.
                count += GetCityCount(i.CountryName);
            }

            return count;
        }

        /// <summary>
        /// 国別に登録されている都市の数を返します
        /// </summary>
        /// <param name="country">対象国名</param>
        /// <returns>指定した国に登録されている都市の数</returns>
        public int GetCityCount(string country)
        {
            // Throws NullReferenceException when no country has this name, because
            // GetCountryInformation then returns null.
            return GetCountryInformation(country).City.Count;
        }
        #endregion
    }


    /// <summary>
    /// 国の情報を格納するためのエンティティクラスです
    /// </summary>
    public class CountryInformationEntity
    {
        /// <summary>
        /// 国名
        /// </summary>
        public string CountryName { get; set; }
        /// <summary>
        /// 都市情報
        /// </summary>
        public List<CityInformationEntity> City { get; set; } = new List<CityInformationEntity>();

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public CountryInformationEntity() { }

        /// <summary>
        /// 都市情報のエンティティクラスです
        /// </summary>
        /// <param name="countryName">国名</param>
        public CountryInformationEntity(string countryName)
        {
            this.CountryName = countryName;
        }

        /// <summary>
        /// この国に登録されている都市名を全て取得します
        /// </summary>
        /// <returns>都市名</returns>
        public List<string> GetCityNames()
        {
            // Names are listed in City order and can include null for a city that has no name.
            List<string> names = new List<string>();
            foreach (CityInformationEntity i in City)
            {
                names.Add(i.CityName);
            }
            return names;
        }

        /// <summary>
        /// 指定された都市名の都市情報を取得します
        /// </summary>
        /// <param name="cityName">都市名</param>
        /// <returns>都市情報</returns>
        public CityInformationEntity GetCityInformation(string cityName)
        {
            foreach (CityInformationEntity i in City)
            {
                // The first match is returned; if nothing matches, the method returns null.
                if (i.CityName.Equals(cityName, StringComparison.InvariantCulture))
                    return i;
            }
            return null;
        }

        /// <summary>
        /// 指定された都市名の都市情報を削除します
        /// </summary>
        /// <param name="cityName">都市名</param>
        public void RemoveCityInformation(string cityName)
        {
            foreach (CityInformationEntity i in City)
            {
                if (i.CityName.Equals(cityName, StringComparison.InvariantCulture))
                {
                    // Removes only the first matching city. Returning at once avoids continuing
                    // the foreach over a list that has just changed, which would throw
                    // InvalidOperationException.
                    City.Remove(i);
                    return;
                }
            }
        }
    }
}
