/*
 * Maps one usage entry to XML: the usage type is written as a Type attribute, and consumption and
 * water temperature as integer child elements.
 */
using System;
using System.Xml.Serialization;
using ValriNex.Common.Utils;

namespace ValriNex.Models
{
    public class UsagePattern
    {
        [XmlAttribute("Type")]
        public UsageType UsageType { get; set; }

        [XmlElement("Consumption")]
        public int Consumption { get; set; }

        [XmlElement("WaterTemperature")]
        public int WaterTemperature { get; set; }
    }
}
