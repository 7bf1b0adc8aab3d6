/*
 * XML root named UnitListCollection that is itself an observable collection of UnitListEntity and
 * also exposes a separate UnitListItem collection.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace ValriNex.Entity.ProjectGroup
{
    [XmlRoot("UnitListCollection")]
    public class UnitListCollection : ObservableCollection<UnitListEntity>
    {
        [XmlArrayItem(typeof(UnitListEntity))]
        public ObservableCollection<UnitListEntity> UnitListItem { get; set; }

        public UnitListCollection()
        {
        }
    }
}
