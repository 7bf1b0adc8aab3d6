/*
 * Pairs a unit ID with a chosen local supply device, both saved as XML attributes. DefaultValue
 * None only lets XmlSerializer leave out that attribute.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    public class LocalSupplyDeviceOption
    {
        /// <summary>
        /// この機能を使用するユニットのシステムID
        /// </summary>
        [DefaultValue("")]
        [XmlAttribute("UnitID")]
        public string UnitID { get; set; }
        /// <summary>
        /// デバイスの選択
        /// </summary>
        [XmlAttribute("Option")]
        [DefaultValue(LocalSupplyDeviceOptions.None)]
        public LocalSupplyDeviceOptions Option { get; set; }
    }
}
