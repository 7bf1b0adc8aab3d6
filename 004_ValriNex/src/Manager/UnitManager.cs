/*
 * Loads and saves the unit list as XML in the given folder, under a file name taken from the
 * application settings.
 */
namespace ValriNex.Manager
{
    using ValriNex.Common.Utils;
    using ValriNex.Entity.ProjectGroup;

    public class UnitManager : AbstractManager
    {
        private UnitListCollection unitListCollection = new UnitListCollection();

        public UnitListCollection UnitListCollection
        {
            get { return this.unitListCollection; }
        }

        public override bool Read(string path)
        {
            // The file name is read from the "UnitList" setting on every Read, which replaces any
            // earlier FileName; Write reuses whatever FileName holds.
            this.FileName = AppUtils.GetAppSetting("UnitList");
            var converter = new GenericXmlSerializer<UnitListCollection>();
            this.unitListCollection = converter.ReadObject(this.GetFullPath(path));

            // When deserialization yields null, UnitListCollection returns null from then on and
            // Read reports false.
            if (this.unitListCollection == null)
            {
                return false;
            }
            return true;
        }

        public override bool Write(string path)
        {
            var converter = new GenericXmlSerializer<UnitListCollection>();
            converter.WriteObject(this.GetFullPath(path), this.unitListCollection);
            return true;
        }
    }
}
