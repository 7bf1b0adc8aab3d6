/*
 * Defines an editable named link that raises change notifications on Name and URL and can be
 * copied, plus an observable collection type for saving lists of links as XML.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    public class Link : ModelBase, ICloneable
    {
        string name;
        string url;

        /// <summary>
        /// These flags are not saved, so every link loaded from XML starts with both flags true,
        /// just like a new link.
        /// </summary>
        [XmlIgnore]
        public bool CanEdit { get; set; } = true;
        [XmlIgnore]
        public bool CanDelete { get; set; } = true;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public string URL
        {
            get { return url; }
            set { SetProperty(ref url, value); }
        }

        public Link() { }

        /// <summary>
        /// 自分自身を複製したインスタンスを返します
        /// </summary>
        /// <returns></returns>
        public Link Clone()
        {
            return this.CloneableClone() as Link;
        }

        /// <summary>
        /// 自分自身を複製したインスタンスを返します
        /// </summary>
        /// <returns></returns>
        protected object CloneableClone()
        {
            // Copies only Name and URL, so the clone's CanEdit and CanDelete go back to true
            // whatever the source held. Both the public Clone and the explicit ICloneable.Clone
            // end up here.
            return new Link
            {
                Name = this.Name,
                URL = this.URL
            };
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
    }

    [XmlRoot(ElementName = "LinkCollection")]
    public class LinkCollection : ObservableCollection<Link>
    {
        [XmlArrayItem(typeof(Link))]
        public ObservableCollection<Link> LinkItem { get; set; }

    }
}
