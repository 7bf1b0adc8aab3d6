using System.IO;
using System.Reflection;
using Microsoft.Extensions.Configuration;

namespace ValriNex.Common.Utils
{
    public class AppUtils
    {
        public static string GetAppPath()
        {
            return Path.GetDirectoryName(GetAvailableAssembly().Location);
        }

        public static string GetAppSetting(string key)
        {
            // The JSON file is read and the configuration rebuilt on every call, since nothing is
            // cached; a missing key gives null from the indexer.
            var settings = GetAppSettings();
            return settings[key];
        }

        public static IConfigurationSection GetAppSettings()
        {
            IConfigurationBuilder builder = new ConfigurationBuilder()
                .SetBasePath(GetAppPath())
                .AddJsonFile("appConfig.json");
            var config = builder.Build();

            return config.GetSection("AppSettings");
        }

        public static string GetAppSettingPath(string key)
        {
            // A relative setting value is joined to the application folder; if the value is an
            // absolute path, Path.Combine returns it unchanged.
            return Path.Combine(GetAppPath(), GetAppSetting(key));
        }

        public static Assembly GetAvailableAssembly()
        {
            // GetEntryAssembly can return null in some hosts, so the executing assembly is the
            // fallback.
            return GetEntryAssembly() ?? GetExecutingAssembly();
        }

        public static Assembly GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public static Assembly GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        /// <summary>
        /// アセンブリのプロダクト名情報を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            return GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty;
        }

        /// <summary>
        /// アセンブリのファイルバージョン情報を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetFileVersion()
        {
            return GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? string.Empty;
        }

        /// <summary>
        /// アセンブリの著作権情報を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetCopyright()
        {
            return GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
        }

        /// <summary>
        ///     ローカルのユーザーアプリケーションデータフォルダーのパスを取得する
        /// </summary>
        /// <returns></returns>
        public static string GetLocalUsersAppDataPath()
        {
            //パスを作成
            var path = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create),
                GetAppSetting("Category"),
                GetProductName());

            //ディレクトリが無かったら作成
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        private static T GetCustomAttribute<T>() where T : System.Attribute
        {
            // Returns null when the assembly has no attribute of type T, which the public getters
            // turn into an empty string.
            return (T) System.Attribute.GetCustomAttribute(GetAvailableAssembly(), typeof(T));
        }
    }
}
