using System.Collections.Generic;

namespace ValriNex.Models
{
    /// <summary>
    /// 都市情報のエンティティクラスです
    /// </summary>
    public class CityInformationEntity
    {
        /// <summary>
        /// 都市名
        /// </summary>
        public string CityName { get; set; }
        /// <summary>
        /// 天気データを格納したファイル名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 天気データ
        /// </summary>
        public List<TemperatureEntity> Temperature { get; set; } = new List<TemperatureEntity>();

        /// <summary>
        /// 都市情報のエンティティクラスです
        /// </summary>
        public CityInformationEntity() { }
        /// <summary>
        /// 都市情報のエンティティクラスです
        /// </summary>
        /// <param name="cityName">都市名</param>
        /// <param name="fileName">天気データを格納したファイル名</param>
        public CityInformationEntity(string cityName, string fileName)
        {
            this.CityName = cityName;
            this.FileName = fileName;
        }
    }
}
