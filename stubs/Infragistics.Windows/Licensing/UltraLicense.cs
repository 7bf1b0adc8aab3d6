// Stand-in for the vendor's Infragistics.Windows.Licensing.UltraLicense (outside code): the type the controls'
// LicenseManager.Validate results are cast to. It holds no key and validates nothing.
using System.ComponentModel;

namespace Infragistics.Windows.Licensing
{
	/// <summary>
	/// A licence granted to a control.
	/// </summary>
	public class UltraLicense : License
	{
		/// <summary>No key: null.</summary>
		public override string LicenseKey
		{
			get { return null; }
		}

		/// <summary>Releases nothing.</summary>
		public override void Dispose()
		{
		}
	}
}
