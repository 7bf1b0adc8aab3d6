using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The label of a field the records are grouped by, shown in a <see cref="GroupByAreaBase"/>.
	/// </summary>
	/// <seealso cref="DataPresenterBase.GroupByAreaFieldLabelStyle"/>
	[DesignTimeVisible(false)]
	public class GroupByAreaFieldLabel : LabelPresenter
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GroupByAreaFieldLabel"/>
		/// </summary>
		public GroupByAreaFieldLabel()
		{
			this.IsInGroupByArea = true;
		}

		#endregion //Constructor
	}
}
