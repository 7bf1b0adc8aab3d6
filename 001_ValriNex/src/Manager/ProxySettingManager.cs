/*
 * Persists proxy settings as XML in the per-user local application data folder, at the file named
 * by the ProxySetting setting. Load writes a default setting with the proxy off when the file is
 * absent, then reads it; any exception is traced and Load returns null. Save creates the file's
 * directory before writing.
 */
using System;
using System.IO;
using System.Diagnostics;
using ValriNex.Common.Utils;
using ValriNex.Models;

namespace ValriNex.Manager
{
    public class ProxySettingManager
    {
        #region Field

        private readonly string path;

        #endregion Field

        #region Constructor

        public ProxySettingManager()
        {
            //ファイルパス
            path = Path.Combine(AppUtils.GetLocalUsersAppDataPath(), AppUtils.GetAppSetting("ProxySetting"));
        }

        #endregion Constructor

        #region Public Method

        public ProxySetting Load()
        {
            ProxySetting result = null;

            try
            {
                if (!File.Exists(path))
                {
                    Save(new ProxySetting());
                }

                var serializer = new GenericXmlSerializer<ProxySetting>();
                result = serializer.ReadObject(path);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a null result is the caller's only sign
                // of failure.
                Trace.TraceError(e.ToString());
            }

            return result;
        }

        public void Save(ProxySetting setting)
        {
            //ディレクトリが無かったら作成
            var directoryName = Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var serializer = new GenericXmlSerializer<ProxySetting>();
            serializer.WriteObject(path, setting);
        }

        #endregion Public Method
    }
}
