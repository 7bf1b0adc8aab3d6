using System.Collections.Generic;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Helpers that hook the records of a group-by record (or of the top level groups) up to the groups or data items of a
	/// collection view group.
	/// </summary>
	internal static class VUtils
	{
		#region CreateDataRecordsSynchronizerHelper

		/// <summary>
		/// Makes <paramref name="records"/> mirror the data items of a bottom level group (unless it mirrors them already).
		/// </summary>
		internal static void CreateDataRecordsSynchronizerHelper(RecordCollection records, IList<object> dataItems)
		{
			if (null != records._recordsSynchronizer && records._recordsSynchronizer.Source == dataItems)
				return;

			records.ClearSynchronizers();
			records.GroupByField = null;
			records._recordsSynchronizer = new DataRecordsSynchronizer(records, dataItems, new Disposable());
		}

		#endregion //CreateDataRecordsSynchronizerHelper

		#region CreateGroupByRecordsSynchronizerHelper

		/// <summary>
		/// Makes <paramref name="records"/> mirror the groups of a collection view (or the sub-groups of a group) as group-by
		/// records of the group-by field of their level (unless it mirrors them already).
		/// </summary>
		internal static void CreateGroupByRecordsSynchronizerHelper(SortedFieldsToCollectionViewSynchronizer synchronizer, RecordCollection records, IList<object> groups)
		{
			if (null != records._groupsSynchronizer && records._groupsSynchronizer.Source == groups)
				return;

			GroupByRecord parentGroup = records.ParentRecord as GroupByRecord;
			int level = null != parentGroup ? parentGroup.NestingDepthOfGroupByRcds + 1 : 0;

			records.ClearSynchronizers();
			records.GroupByField = null != synchronizer ? synchronizer.GetGroupByField(level) : null;
			records._groupsSynchronizer = new GroupsSynchronizer(synchronizer, records, groups, new Disposable());
		}

		#endregion //CreateGroupByRecordsSynchronizerHelper
	}
}
