// Stand-in for Aspose.Cells (License): the licence check the callers make. The work of the other
// Aspose.Cells stand-in types is handed to NPOI; this one holds no key and accepts none.
using System;

namespace Aspose.Cells
{
    /// <summary>
    /// Licence check. There is no licence here, so SetLicense always refuses, as the real
    /// library does when no valid licence file is found.
    /// </summary>
    public class License
    {
        /// <summary>
        /// Refuses every licence name: throws <see cref="InvalidOperationException"/>.
        /// </summary>
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("No valid licence could be loaded from '" + licenseName + "'.");
        }
    }
}
