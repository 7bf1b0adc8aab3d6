/*
 * Holds the application's shared state as one bindable object, so a bound view is notified when a
 * property is replaced through SetProperty, which from Prism's BindableBase raises PropertyChanged
 * only when the new value differs from the old. Most reference-typed members start as fresh empty
 * instances, so readers can use them without a null check, while CalculateResult, IncentiveSetup
 * and Language start as null until assigned. Three setters filter their input: the installation
 * and default-setting setters ignore null, and MasterMode never lets Limit or ReadOnly return
 * straight to Normal.
 */
using System.Collections.Generic;
using Prism.Mvvm;
using ValriNex.Drivers.Controller;
using ValriNex.Entity.ProjectGroup;
using ValriNex.Entity.SettingGroup;

namespace ValriNex.Models
{
    public class Parameter: BindableBase, IParameter
    {
        private InstallationType? currentInstallationType = InstallationType.CearlingIntegrate;
        private DefaultSettingType? currentDefauntSetting = DefaultSettingType.Cseris;
        private MasterMode masterMode;
        private bool isProcessing;
        private ApplicationSettingEntity applicationSetting = new ApplicationSettingEntity();
        private CountryInformationCollection countryInformationCollection = new CountryInformationCollection();
        private UnitListEntity unitList = new UnitListEntity();
        private UnitListCollection unitListCollection = new UnitListCollection();
        private Project project = new Project();
        /// <summary>
        /// Starts at -1 rather than 0, so a reader can tell no maximum has been set yet from a real
        /// maximum of zero.
        /// </summary>
        private int maximumProgress = -1;
        private CalculateResult calculateResult;
        /// <summary>
        /// Unlike most other members this list starts null and stays null until a caller assigns
        /// one.
        /// </summary>
        private List<IncentiveSetupEntity> incentiveSetup;
        private UserInformation userInformation = new UserInformation();
        private LanguageEntity language;
        private ProxySetting proxySetting = new ProxySetting();

        public MasterMode MasterMode
        {
            get { return this.masterMode; }
            // Blocks a direct step back to Normal. From ReadOnly, setting Normal is ignored and
            // the mode stays ReadOnly. From Limit, setting Normal stores ReadOnly instead, so
            // Limit then Normal gives ReadOnly. Any other change is stored as given.
            set
            {
                //Master is not normal
                if (this.masterMode.Equals(MasterMode.ReadOnly) && value.Equals(MasterMode.Normal)) { return; }
                if (this.masterMode.Equals(MasterMode.Limit) && value.Equals(MasterMode.Normal))
                {
                    SetProperty(ref this.masterMode, MasterMode.ReadOnly);
                    return;
                }
                SetProperty(ref this.masterMode, value);
            }
        }
        public InstallationType? CurrentInstallation
        {
            get { return this.currentInstallationType; }
            set
            {
                // A null value leaves the stored installation unchanged, so the property never
                // returns to null once set, and it starts as CearlingIntegrate.
                if (value != null)
                {
                    SetProperty(ref this.currentInstallationType, value);
                }
            }
        }
        public DefaultSettingType? CurrentDefaultSetting
        {
            get { return this.currentDefauntSetting; }
            set
            {
                // Same rule as CurrentInstallation: null is ignored, so the value stays Cseris
                // until a non-null value replaces it.
                if (value != null)
                {
                    SetProperty(ref this.currentDefauntSetting, value);
                }
            }
        }

        public ApplicationSettingEntity ApplicationSetting
        {
            get => applicationSetting;
            set => SetProperty(ref applicationSetting, value);
        }

        public CountryInformationCollection CountryInformationCollection
        {
            get => countryInformationCollection;
            set => SetProperty(ref countryInformationCollection, value);
        }

        public UnitListEntity UnitList
        {
            get => unitList;
            set => SetProperty(ref unitList, value);
        }
        public UnitListCollection UnitListCollection
        {
            get => unitListCollection;
            set => SetProperty(ref unitListCollection, value);
        }

        public Project CurrentProject
        {
            get => project;
            set => SetProperty(ref project, value);
        }

        public bool IsProcessing
        {
            get => isProcessing;
            set => SetProperty(ref isProcessing, value);
        }
        public int MaximumProgress
        {
            get => maximumProgress;
            set => SetProperty(ref maximumProgress, value);
        }
        /// <summary>
        /// A plain auto-property, so changing it raises no PropertyChanged and a bound view does
        /// not refresh.
        /// </summary>
        public CalculationStatus CalculationStatus { get; set; }
        /// <summary>
        /// Also a plain auto-property; adding to or removing from the dictionary raises no change
        /// notice either.
        /// </summary>
        public Dictionary<string, CalculateController> CalculateCollection { get; set; } =
            new Dictionary<string, CalculateController>();

        public CalculateResult CalculateResult
        {
            get => calculateResult;
            set => SetProperty(ref calculateResult, value);
        }

        public List<IncentiveSetupEntity> IncentiveSetup
        {
            get => incentiveSetup;
            set => SetProperty(ref incentiveSetup, value);
        }

        public UserInformation UserInformation
        {
            get => userInformation;
            set => SetProperty(ref userInformation, value);
        }

        public LanguageEntity Language
        {
            get => language;
            set => SetProperty(ref language, value);
        }

        public ProxySetting ProxySetting
        {
            get => proxySetting;
            set => SetProperty(ref proxySetting, value);
        }
    }
}
