using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The descendants of records about to be deleted that the undo history refers to, each with its path from the deleted record
	/// (the index in the child records at each level), so that the same descendants of the restored records can be found.
	/// </summary>
	/// <seealso cref="DataPresenterHistory.CreateUndeleteDescendantInfo"/>
	internal class DescendantRecordInfo
	{
		#region Member Variables

		private readonly Dictionary<DataRecord, List<KeyValuePair<Record, int[]>>> _descendants = new Dictionary<DataRecord, List<KeyValuePair<Record, int[]>>>();

		#endregion //Member Variables

		#region Methods

		#region Add

		/// <summary>
		/// Notes a descendant of the record; one that can't be reached through the child records of its ancestors is ignored.
		/// </summary>
		internal void Add(DataRecord record, Record descendant)
		{
			List<KeyValuePair<Record, int[]>> list;

			if (!_descendants.TryGetValue(record, out list))
				_descendants[record] = list = new List<KeyValuePair<Record, int[]>>();
			else if (list.Exists(item => item.Key == descendant))
				return;

			List<int> path = new List<int>();

			for (Record child = descendant; child != record; child = child.ParentRecord)
			{
				Record parent = child.ParentRecord;
				RecordCollectionBase siblings = null != parent ? parent.ChildRecordsInternal : null;
				int index = null != siblings ? siblings.IndexOf(child) : -1;

				if (index < 0)
					return;

				path.Insert(0, index);
			}

			list.Add(new KeyValuePair<Record, int[]>(descendant, path.ToArray()));
		}

		#endregion //Add

		#region GetDescendants

		/// <summary>
		/// Returns the noted descendants of the record with their paths (empty if none).
		/// </summary>
		internal IList<KeyValuePair<Record, int[]>> GetDescendants(DataRecord record)
		{
			List<KeyValuePair<Record, int[]>> list;

			if (_descendants.TryGetValue(record, out list))
				return list;

			return new KeyValuePair<Record, int[]>[0];
		}

		#endregion //GetDescendants

		#region Resolve

		/// <summary>
		/// Returns the record reached from the record by the path, or null if the child records don't have such a record.
		/// </summary>
		internal static Record Resolve(Record record, int[] path)
		{
			foreach (int index in path)
			{
				RecordCollectionBase children = null != record ? record.ChildRecordsInternal : null;

				if (null == children || index >= children.Count)
					return null;

				record = children[index];
			}

			return record;
		}

		#endregion //Resolve

		#endregion //Methods
	}
}
