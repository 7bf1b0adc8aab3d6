using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The area showing the labels of the fields the records of the <see cref="DataPresenterBase.DefaultFieldLayout"/> are
	/// grouped by.
	/// </summary>
	/// <seealso cref="DataPresenterBase.GroupByArea"/>
	/// <seealso cref="GroupByAreaMulti"/>
	[DesignTimeVisible(false)]
	public class GroupByArea : GroupByAreaBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GroupByArea"/>
		/// </summary>
		public GroupByArea()
		{
		}

		internal GroupByArea(DataPresenterBase dataPresenter)
		{
			this.InitializeDataPresenter(dataPresenter);
		}

		#endregion //Constructor

		#region Base class overrides

		internal override IEnumerable<FieldLayout> GetFieldLayouts(DataPresenterBase dp)
		{
			yield return dp.DefaultFieldLayout;
		}

		#endregion //Base class overrides
	}
}
