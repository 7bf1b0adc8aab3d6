/*
 * Local supply device record with lists of combined and synchronized device IDs and a visibility
 * flag, cloned with its own copies of both lists. Visibled has both its initializer and its
 * DefaultValue set to true, so the XML serializer omits it when true and a missing element reads
 * back as true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    public class LocalSupplyDevice : AbstractUnit, ICloneable
    {
        public LocalSupplyDevice()
            : base(string.Empty)
        {
        }

        public LocalSupplyDevice(string id)
            : base(id)
        {
        }

        /// <summary>
        /// 同梱する機器のID
        /// </summary>
        [DefaultValue(null)]
        [XmlArray("CombineDevices")]
        [XmlArrayItem("ID")]
        public List<string> CombineDevices { get; set; }

        /// <summary>
        /// 同期制御機器のID
        /// </summary>
        [DefaultValue(null)]
        [XmlArray("SynchronizeDevices")]
        [XmlArrayItem("ID")]
        public List<string> SynchronizeDevices { get; set; }

        /// <summary>
        /// 表示するかどうか
        /// </summary>
        [DefaultValue(true)]
        public bool Visibled { get; set; } = true;

        public LocalSupplyDevice Clone()
        {
            return (LocalSupplyDevice)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            var loc = (LocalSupplyDevice)this.MemberwiseClone();
            // Each ID list is copied into a new list, with null kept as null, so adding or
            // removing IDs on the clone leaves this device's lists unchanged.
            loc.CombineDevices = this.CombineDevices == null ? null : new List<string>(this.CombineDevices);
            loc.SynchronizeDevices = this.SynchronizeDevices == null ? null : new List<string>(this.SynchronizeDevices);

            return loc;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
