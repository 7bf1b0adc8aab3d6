namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A collection of records of any kind, e.g. the child records of a <see cref="GroupByRecord"/>: its sub-groups, or its
	/// data records at the lowest group level.
	/// </summary>
	/// <remarks>
	/// <p class="body">When the records are grouped by a collection view, the collection mirrors the view's groups through a
	/// groups synchronizer, or the data items of a bottom level group through a records synchronizer.</p>
	/// </remarks>
	/// <seealso cref="RecordCollectionBase"/>
	public class RecordCollection : RecordCollectionBase
	{
		#region Member Variables

		// The synchronizer that mirrors a collection view's groups into group-by records of this collection.
		internal GroupsSynchronizer _groupsSynchronizer;

		// The synchronizer that mirrors the data items of a bottom level collection view group into data records.
		internal DataRecordsSynchronizer _recordsSynchronizer;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new collection of the child records of <paramref name="parentRecord"/> (null for top level records).
		/// </summary>
		internal RecordCollection(Record parentRecord, RecordManager parentRecordManager)
			: base(parentRecord, parentRecordManager)
		{
		}

		#endregion //Constructor

		#region ClearSynchronizers

		/// <summary>
		/// Stops mirroring collection view groups or items into the records.
		/// </summary>
		internal void ClearSynchronizers()
		{
			if (null != _groupsSynchronizer)
			{
				_groupsSynchronizer.Dispose();
				_groupsSynchronizer = null;
			}

			if (null != _recordsSynchronizer)
			{
				_recordsSynchronizer.Dispose();
				_recordsSynchronizer = null;
			}
		}

		#endregion //ClearSynchronizers
	}
}
