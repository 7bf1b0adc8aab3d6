/*
 * The control the data presenter places over its data area while its records are exported
 * asynchronously with the status shown (DataPresenterBase.AddStatusControl/RemoveStatusControl);
 * its template shows the export status.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element shown in the data area of a <see cref="DataPresenterBase"/> while its records are being exported.
	/// </summary>
	[DesignTimeVisible(false)]
	public class RecordExportStatusControl : Control
	{
	}
}
