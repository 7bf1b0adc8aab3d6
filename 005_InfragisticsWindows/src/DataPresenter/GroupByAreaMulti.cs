using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The area showing, for each field layout of the data presenter, the labels of the fields its records are grouped by.
	/// </summary>
	/// <seealso cref="DataPresenterBase.GroupByAreaMulti"/>
	/// <seealso cref="GroupByArea"/>
	[DesignTimeVisible(false)]
	public class GroupByAreaMulti : GroupByAreaBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GroupByAreaMulti"/>
		/// </summary>
		public GroupByAreaMulti()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		internal override IEnumerable<FieldLayout> GetFieldLayouts(DataPresenterBase dp)
		{
			return dp.FieldLayouts;
		}

		#endregion //Base class overrides
	}
}
