/*
 * Application-wide shared state contract: which mode and settings are active, lookup data such as
 * country and unit lists, the open project, and the progress, status and result of calculations.
 * Every member has a setter, so any holder of the instance can replace any of it.
 */
using System.Collections.Generic;
using ValriNex.Drivers.Controller;
using ValriNex.Entity.ProjectGroup;
using ValriNex.Entity.SettingGroup;

namespace ValriNex.Models
{
    public interface IParameter
    {
        MasterMode MasterMode { get; set; }
        InstallationType? CurrentInstallation { get; set; }
        DefaultSettingType? CurrentDefaultSetting { get; set; }
        ApplicationSettingEntity ApplicationSetting { get; set; }
        CountryInformationCollection CountryInformationCollection { get; set; }
        UnitListEntity UnitList { get; set; }
        UnitListCollection UnitListCollection { get; set; }
        
        /// <summary>
        /// Members from here on describe the current session: the open project, calculation
        /// progress and outcome, and the user, language and proxy settings.
        /// </summary>
        Project CurrentProject { get; set; }
        bool IsProcessing { get; set; }
        int MaximumProgress { get; set; }
        CalculationStatus CalculationStatus { get; set; }
        Dictionary<string, CalculateController> CalculateCollection { get; set; }
        CalculateResult CalculateResult { get; set; }
        List<IncentiveSetupEntity> IncentiveSetup { get; set; }
        UserInformation UserInformation { get; set; }
        LanguageEntity Language { get; set; }
        ProxySetting ProxySetting { get; set; }
    }
}
