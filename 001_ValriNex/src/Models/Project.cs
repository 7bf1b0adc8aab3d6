/*
 * Represents one saved project: its file location, dates, the names and addresses used in
 * documents, selected master IDs, and the nested ConditionSetting and EquipmentInformation.
 * Everything except FilePath is written through XmlSerializer. The nested objects and string
 * fields start non-null, so a new project, or one loaded from a file missing some elements, can be
 * read without null checks on them.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    [Serializable()]
    public class Project : ModelBase
    {
        /// <summary>
        /// Not saved, so after loading it stays null until the caller sets the path the file came
        /// from.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime EditDate { get; set; }
        public string ProjectName { get; set; }
        public DateTime InstallDate { get; set; }
        public DateTime CommissioningDate { get; set; }
        /// <summary>
        /// 施工手順タイプ
        /// </summary>
        private InstallationType completionProcess;
        /// <summary>
        /// 施工手順タイプ
        /// </summary>
        public InstallationType CompletionProcess
        {
            get => completionProcess;
            set
            {
                // Only CompletionProcess and ReportOutputType go through SetProperty, so only
                // changes to these two raise PropertyChanged; the other properties raise no
                // notifications.
                SetProperty(ref completionProcess, value);
            }
        }
        /// <summary>
        /// 施工報告書の種類
        /// </summary>
        private ReportOutputType reportOutputType;
        /// <summary>
        /// 施工報告書の種類
        /// </summary>
        public ReportOutputType ReportOutputType
        {
            get => reportOutputType;
            set
            {
                SetProperty(ref reportOutputType, value);
            }
        }
        /// <summary>
        /// 騒音レベル
        /// </summary>
        public SoundLevel SoundLevel { get; set; }
        /// <summary>
        /// 見積もり書作成者
        /// </summary>
        public string Preparedby { get; set; } = string.Empty;
        /// <summary>
        /// 顧客名
        /// </summary>
        public string CustomerName { get; set; } = string.Empty;
        /// <summary>
        /// 施工地住所
        /// </summary>
        public string Address { get; set; } = string.Empty;
        /// <summary>
        /// 施工者名
        /// </summary>
        public string InstallerName { get; set; } = string.Empty;
        /// <summary>
        /// 担当者名
        /// </summary>
        public string PersonInChargeName { get; set; } = string.Empty;
        /// <summary>
        /// 備考
        /// </summary>
        public string Comments { get; set; } = string.Empty;
        /// <summary>
        /// 国情報
        /// </summary>
        public string IncentiveCountry { get; set; } = "";
        /// <summary>
        /// コンボボックスのアイテム番号を格納する
        /// </summary>
        [XmlArrayItem("ID")]
        public List<int> MasterIDs { get; set; } = new List<int>();

        /// <summary>
        /// 条件設定
        /// </summary>
        public ConditionSetting ConditionSetting { get; set; } = new ConditionSetting();
        /// <summary>
        /// 機器情報
        /// </summary>
        public EquipmentInformation EquipmentInformation { get; set; } = new EquipmentInformation();

        /// <summary>
        /// Leaves every date at DateTime.MinValue. XmlSerializer also uses this constructor when
        /// loading, and stored elements then overwrite the fields.
        /// </summary>
        public Project() { }
        /// <summary>
        /// Writes the same day into all four dates and records userName as Preparedby. The project
        /// name and customer fields keep their empty defaults.
        /// </summary>
        public Project(DateTime today, string userName)
        {
            this.CreateDate = today;
            this.EditDate = today;
            this.CommissioningDate = today;
            this.InstallDate = today;
            this.Preparedby = userName;
        }
    }
}
