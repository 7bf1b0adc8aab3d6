/*
 * Persists the user's language choice as XML in a per-user local application data folder, at the
 * file named by the Preference setting. Load first writes an English/UK default when the file is
 * absent, then reads it back; any exception is logged through Trace and yields null. CountryList
 * pairs country names with language codes for callers to choose from.
 */
using System;
using System.Collections.Generic;
using ValriNex.Common.Utils;
using ValriNex.Models;
using System.IO;
using System.Diagnostics;

namespace ValriNex.Manager
{
    /// <summary>
    /// Each CountryList entry is a two-item list: index 0 is a country name and index 1 is its
    /// language code, as in the default that Load saves.
    /// </summary>
    public class LanguageManager
    {
        #region Field

        //言語・地域コードリスト
        public readonly List<List<string>> CountryList = new List<List<string>>
            {
                new List<string> {"CzechRepublic", "cs"},
                new List<string> {"Denmark", "da"},
                new List<string> {"Germany", "de"},
                new List<string> {"Netherlands", "nl"},
                new List<string> {"UK", "en"},
                new List<string> {"Finland", "fi"},
                new List<string> {"France", "fr"},
                new List<string> {"Greece", "el"},
                new List<string> {"Hungary", "hu"},
                new List<string> {"Italy", "it"},
                new List<string> {"Norway", "no"},
                new List<string> {"Poland", "pl"},
                new List<string> {"Portugal", "pt"},
                new List<string> {"Slovenia", "sl"},
                new List<string> {"Spain", "es"},
                new List<string> {"Sweden", "sv"},
                new List<string> {"Turkey", "tr"},
                new List<string> {"Croatia", "hr"},
                new List<string> {"Austria", "de-AT"},
                new List<string> {"Romania", "ro"},
                new List<string> {"Bulgaria", "bg"}
            };

        private readonly string path;

        #endregion Field

        #region Constructor

        /// <summary>
        /// Building the path calls GetLocalUsersAppDataPath, which creates the Category/product
        /// folder if it is missing, and reads appConfig.json twice.
        /// </summary>
        public LanguageManager()
        {
            //ファイルパス
            path = Path.Combine(AppUtils.GetLocalUsersAppDataPath(), AppUtils.GetAppSetting("Preference"));
        }

        #endregion Constructor

        #region Public Method

        public LanguageEntity Load()
        {
            LanguageEntity result = null;

            try
            {
                if (!File.Exists(path))
                {
                    // A missing file is created with English/UK so that the read below has a file
                    // to parse.
                    Save(new LanguageEntity
                    {
                        Language = "en",
                        LanguegeCountry = "UK"
                    });
                }

                var serializer = new GenericXmlSerializer<LanguageEntity>();
                result = serializer.ReadObject(path);
            }
            catch (Exception e)
            {
                // Any exception from the save or the read is logged and swallowed, so callers must
                // handle a null result.
                Trace.TraceError(e.ToString());
            }

            return result;
        }

        public void Save(LanguageEntity entity)
        {
            //ディレクトリが無かったら作成
            var directoryName = Path.GetDirectoryName(path);
            // Checks the file's own directory, which differs from the data folder when the
            // Preference value includes a subfolder.
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var serializer = new GenericXmlSerializer<LanguageEntity>();
            serializer.WriteObject(path, entity);
        }

        #endregion Public Method
    }
}
