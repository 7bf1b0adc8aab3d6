/*
 * Like the file manager base, but subclasses hold the loaded data themselves and report success as
 * a bool. The parameterless Read and Write use the application folder.
 */
namespace ValriNex.Manager
{
    using ValriNex.Common.Utils;
    using System.IO;

    public abstract class AbstractManager
    {
        public string FileName { get; set; }

        public bool Read()
        {
            return this.Read(AppUtils.GetAppPath());
        }

        public bool Write()
        {
            return this.Write(AppUtils.GetAppPath());
        }

        public string GetFullPath()
        {
            return this.GetFullPath(AppUtils.GetAppPath());
        }

        public string GetFullPath(string path)
        {
            return Path.Combine(path, this.FileName);
        }

        public abstract bool Read(string path);

        public abstract bool Write(string path);
    }
}
