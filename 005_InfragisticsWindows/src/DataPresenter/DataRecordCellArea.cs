using System.ComponentModel;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The area of a <see cref="DataRecordPresenter"/> holding the cells of its <see cref="DataRecord"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class DataRecordCellArea : RecordCellAreaBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataRecordCellArea"/>
		/// </summary>
		public DataRecordCellArea()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		internal override StyleSelector GetStyleSelector(DataPresenterBase dp)
		{
			return dp.InternalRecordCellAreaStyleSelector;
		}

		#endregion //Base class overrides
	}
}
