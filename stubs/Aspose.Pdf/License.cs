// Stand-in for Aspose.Pdf.License (licence check of the PDF library).
// It hands nothing on: no licence key exists for the stand-in, so SetLicense always refuses.
using System;

namespace Aspose.Pdf
{
    /// <summary>
    /// Licence check; always refuses.
    /// </summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("No licence is accepted: '" + licenseName + "' cannot be applied.");
        }
    }
}
