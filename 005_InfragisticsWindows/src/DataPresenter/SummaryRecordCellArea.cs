using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The area of a <see cref="SummaryRecordPresenter"/> holding the summary results of its <see cref="SummaryRecord"/>,
	/// positioned under the fields.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SummaryRecordCellArea : RecordCellAreaBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SummaryRecordCellArea"/>
		/// </summary>
		public SummaryRecordCellArea()
		{
		}

		#endregion //Constructor
	}
}
