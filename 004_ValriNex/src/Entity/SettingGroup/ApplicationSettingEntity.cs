/*
 * Keeps a numbered collection of settings and the number of the one in use, and serializes both as
 * XML under ApplicationSetting. The setting shown is not stored; it is looked up from UseSettingNo
 * each time it is read. Changing the number, or adding or removing entries, therefore changes what
 * ShowSetting returns.
 */
namespace ValriNex.Entity.SettingGroup
{
    using ValriNex.Models;
    using System;
    using System.Xml.Serialization;

    [XmlRoot("ApplicationSetting")]
    public class ApplicationSettingEntity : ModelBase, ICloneable
    {
        #region フィールド

        private int useSettingNo;

        #endregion

        #region プロパティ

        /// <summary>
        /// It is derived from UseSettingNo on every read, so it is left out of the XML.
        /// </summary>
        [XmlIgnore]
        public SettingEntity ShowSetting
        {
            get { return this.GetShowSetting(this.UseSettingNo); }
        }

        [XmlElement]
        public int UseSettingNo
        {
            get { return this.useSettingNo; }
            set
            {
                this.SetProperty(ref this.useSettingNo, value);
                // ShowSetting depends on this number, so listeners are told that it changed as
                // well.
                base.RaisePropertyChanged("ShowSetting");
            }
        }

        [XmlArray("SettingCollection")]
        [XmlArrayItem("Settings", typeof(SettingEntity))]
        public SettingCollection SettingCollection { get; set; }

        /// <summary>
        /// This flag is not written to XML, so it is false after each load, but Clone still copies
        /// it.
        /// </summary>
        [XmlIgnore]
        public bool IsSecretMode { get; set; }

        #endregion

        #region メソッド

        public ApplicationSettingEntity()
        {
            this.UseSettingNo = 0;
            this.SettingCollection = new SettingCollection();
        }

        public SettingEntity GetShowSetting(int settingNo)
        {
            // The collection is sorted before every lookup.
            this.SettingCollection.Sort();
            return this.SettingCollection.GetSettingEntity(new SettingEntity(settingNo));
        }

        public void Add(SettingEntity newSetting)
        {
            this.SettingCollection.Add(newSetting);
            // The new entry becomes the one in use.
            this.UseSettingNo = newSetting.SettingNo;
        }

        public void Remove()
        {
            this.SettingCollection.Remove(this.ShowSetting);
            // After removal, the selection falls back to number 0.
            this.UseSettingNo = 0;
        }

        /// <summary>
        /// Returns the lowest unused number. With numbers {0, 1, 3} the loop tries 0 to 3 and
        /// returns 2. With {0, 1, 2} none is free, so it returns 3. An empty collection gives 0.
        /// </summary>
        public int GetFreeSettingNo()
        {
            this.SettingCollection.Sort();
            if (this.SettingCollection.Count == 0)
            {
                return 0;
            }
            // After sorting, the last entry holds the highest number, which bounds the search.
            var maxSetting = this.SettingCollection[this.SettingCollection.Count - 1].SettingNo;
            for (int Index = 0; Index <= maxSetting; Index++)
            {
                if (this.GetShowSetting(Index) == null)
                {
                    return Index;
                }
            }
            return maxSetting + 1;
        }

        public ApplicationSettingEntity Clone()
        {
            return (ApplicationSettingEntity)this.CloneableClone();
        }

        private object CloneableClone()
        {
            return new ApplicationSettingEntity
            {
                UseSettingNo = this.UseSettingNo,
                SettingCollection = this.SettingCollection.Clone(),
                IsSecretMode = this.IsSecretMode,
            };
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        #endregion
    }
}
