using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Windows.DataPresenter
{
	#region RecordsInViewHelper

	/// <summary>
	/// Gets the records in view of a data presenter once and hands out those of a field layout.
	/// </summary>
	internal class RecordsInViewHelper
	{
		private readonly DataPresenterBase _dataPresenter;
		private Record[] _records;

		internal RecordsInViewHelper( DataPresenterBase dataPresenter )
		{
			GridUtilities.ValidateNotNull( dataPresenter, "dataPresenter" );
			_dataPresenter = dataPresenter;
		}

		/// <summary>
		/// Returns the records in view (at every nesting level) of the field layout.
		/// </summary>
		internal IEnumerable<Record> GetRecords( FieldLayout fieldLayout )
		{
			if ( _records == null )
				_records = _dataPresenter.GetRecordsInView( true ) ?? new Record[0];

			return _records.Where( r => r.FieldLayout == fieldLayout );
		}
	}

	#endregion //RecordsInViewHelper
}
