using System;
using System.IO;

namespace ValriNex.Tests
{
    /// <summary>
    /// Base of the test classes that write files: a new temp folder per test, deleted after it.
    /// </summary>
    public abstract class TempFolderTests : IDisposable
    {
        protected readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ValriNex.Tests_" + Guid.NewGuid().ToString("N"))).FullName;

        public virtual void Dispose()
        {
            Directory.Delete(temp, true);
        }
    }
}
