/*
 * Reads and writes one XML file per subclass, at a path resolved once in the constructor from an
 * application setting, relative to the program folder. Read passes back what GenericXmlSerializer
 * returns, with a null result returned as default for T.
 */
using ValriNex.Common.Utils;

namespace ValriNex.Manager
{
    public class AbstractManager
    {
        private string TargetPath { get; set; }

        public AbstractManager(string settingName)
        {
            TargetPath = AppUtils.GetAppSettingPath(settingName);
        }

        public T Read<T>()
        {
            var serializer = new GenericXmlSerializer<T>();
            T result = serializer.ReadObject(TargetPath);
            //読み込みエラー回避
            if (result == null)
            {
                return default;
            }
            return result;
        }

        public void Write<T>(T source)
        {
            var serializer = new GenericXmlSerializer<T>();
            serializer.WriteObject(TargetPath, source);
        }
    }
}
