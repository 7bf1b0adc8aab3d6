using System.Collections.Generic;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Maps data items to their records when the records of several data items are looked up at once (see
	/// <see cref="DataPresenterBase.GetRecordsFromDataItems"/>).
	/// </summary>
	internal class DataItemRecordMap
	{
		#region Member Variables

		// The data items (in their comparison form) to map, each once, with their record (null while not found).
		internal readonly Dictionary<object, DataRecord> _map;

		// The non-null data items asked for, in their comparison form and in the order given; null if there are none.
		internal readonly object[] _dataItemsForComparison;

		// The number of data items whose record has not been found yet.
		internal int _itemsRemainingToBeMapped;

		#endregion //Member Variables

		#region Constructor

		internal DataItemRecordMap(DataPresenterBase dataPresenter, object[] dataItems)
		{
			_map = new Dictionary<object, DataRecord>(dataPresenter.DataItemEqualityComparerResolved ?? EqualityComparer<object>.Default);

			List<object> items = new List<object>();

			foreach (object dataItem in dataItems)
			{
				object item = DataBindingUtilities.GetObjectForComparison(dataItem);

				if (null == item)
					continue;

				items.Add(item);

				if (!_map.ContainsKey(item))
				{
					_map[item] = null;
					_itemsRemainingToBeMapped++;
				}
			}

			_dataItemsForComparison = items.Count > 0 ? items.ToArray() : null;
		}

		#endregion //Constructor

		#region TryMap

		/// <summary>
		/// Enters the record if its data item is asked for and has no record yet.
		/// </summary>
		internal void TryMap(DataRecord record)
		{
			object item = record.DataItemForComparison;
			DataRecord mapped;

			if (null != item && _map.TryGetValue(item, out mapped) && null == mapped)
			{
				_map[item] = record;
				_itemsRemainingToBeMapped--;
			}
		}

		#endregion //TryMap
	}
}
