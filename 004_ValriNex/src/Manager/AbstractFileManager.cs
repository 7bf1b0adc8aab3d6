/*
 * Base class for loaders that read or write an object in a named file. Subclasses supply the
 * path-based Read and Write. The parameterless forms pass AppUtils.GetAppPath() as the folder.
 */
namespace ValriNex.Manager
{
    using System.IO;
    using ValriNex.Common.Utils;

    public abstract class AbstractFileManager
    {
        public string FileName { get; set; }

        public object Read()
        {
            return this.Read(AppUtils.GetAppPath());
        }

        public void Write(object item)
        {
            this.Write(item, AppUtils.GetAppPath());
        }

        public string GetFullPath()
        {
            return this.GetFullPath(AppUtils.GetAppPath());
        }

        public string GetFullPath(string path)
        {
            // Joins the folder with FileName, so FileName must be set before this is called.
            return Path.Combine(path, this.FileName);
        }

        public abstract object Read(string path);

        public abstract void Write(object item, string path);

        public AbstractFileManager()
        {
        }

        public AbstractFileManager(string fileName)
        {
            this.FileName = fileName;
        }
    }
}
