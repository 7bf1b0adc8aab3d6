/*
 * The splitter shown between the fixed and the scrollable fields of a record; its template gives it
 * its look. Cells are not selected by dragging over it (DataPresenterBase looks for it above the
 * element under the mouse).
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element separating the fixed fields from the scrollable fields of a record.
	/// </summary>
	[DesignTimeVisible(false)]
	public class FixedFieldSplitter : Control
	{
	}
}
