/*
 * I/O unit record that holds its I/O type and the SharedID list of I/Os treated as the same when
 * wired; EquipmentInformationEntity.GetCombineCount uses that list so such I/Os are counted once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// I/O情報
    /// </summary>
    public class IoEntity : AbstractUnit, ICloneable
    {
        public IoEntity()
            : base(string.Empty)
        {
        }

        public IoEntity(string id)
            : base(id)
        {
        }

        /// <summary>
        /// I/Oタイプ
        /// </summary>
        [DefaultValue(IoFunctionTypes.通常I_O)]
        public IoFunctionTypes IoType { get; set; }

        /// <summary>
        /// 結線時に同一扱いとなるI/O
        /// </summary>
        [XmlArray("SharedID")]
        [XmlArrayItem("ID")]
        [DefaultValue(null)]
        public List<string> SharedID { get; set; }

        public IoEntity Clone()
        {
            return (IoEntity)this.CloneableClone();
        }

        protected object CloneableClone()
        {
            var io = (IoEntity)this.MemberwiseClone();
            // SharedID is copied into a new list, with null kept as null, so edits to the clone's
            // list don't reach the original; the string items themselves are immutable.
            io.SharedID = this.SharedID == null ? null : new List<string>(this.SharedID);

            return io;
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }
}
