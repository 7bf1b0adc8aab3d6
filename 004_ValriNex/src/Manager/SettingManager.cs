/*
 * Loads and saves the application settings XML, and imports or exports a single setting file at a
 * path the caller gives.
 */
namespace ValriNex.Manager
{
    using ValriNex.Common.Utils;
    using ValriNex.Entity.SettingGroup;

    public class SettingManager : AbstractManager
    {
        public ApplicationSettingEntity ApplicationSetting { get; set; }

        public SettingManager() : base()
        {
        }

        public SettingManager(string fileName)
        {
            this.FileName = fileName;
        }

        public override bool Read(string path)
        {
            var converter = new GenericXmlSerializer<ApplicationSettingEntity>();
            this.ApplicationSetting = converter.ReadObject(this.GetFullPath(path));
            // If no file could be read, it starts over with one setting whose number matches
            // UseSettingNo (0), so ShowSetting finds an entry.
            if (null == this.ApplicationSetting)
            {
                this.ApplicationSetting = new ApplicationSettingEntity();
                this.ApplicationSetting.SettingCollection.Add(
                    new SettingEntity(this.ApplicationSetting.UseSettingNo, true));
            }
            return true;
        }

        /// <summary>
        /// Read must have run first, because the imported setting is renumbered to
        /// ApplicationSetting's next free number so that it cannot clash with existing ones; the
        /// path is used as given.
        /// </summary>
        public SettingEntity ReadSetting(string path)
        {
            var converter = new GenericXmlSerializer<SettingEntity>();
            var setting = converter.ReadObject(path);
            if (null != setting)
            {
                setting.SettingNo = this.ApplicationSetting.GetFreeSettingNo();
            }
            return setting;
        }

        public override bool Write(string path)
        {
            var converter = new GenericXmlSerializer<ApplicationSettingEntity>();
            converter.WriteObject(this.GetFullPath(path), this.ApplicationSetting);
            return true;
        }

        /// <summary>
        /// Unlike Write, this method does not join the path with FileName.
        /// </summary>
        public bool WriteSetting(string path, SettingEntity setting)
        {
            var converter = new GenericXmlSerializer<SettingEntity>();
            converter.WriteObject(path, setting);
            return true;
        }
    }
}
