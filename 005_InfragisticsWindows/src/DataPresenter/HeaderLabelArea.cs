using System.ComponentModel;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The area of a header holding the labels of the fields of a field layout.
	/// </summary>
	[DesignTimeVisible(false)]
	public class HeaderLabelArea : RecordCellAreaBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="HeaderLabelArea"/>
		/// </summary>
		public HeaderLabelArea()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		internal override StyleSelector GetStyleSelector(DataPresenterBase dp)
		{
			return dp.InternalHeaderLabelAreaStyleSelector;
		}

		#endregion //Base class overrides
	}
}
