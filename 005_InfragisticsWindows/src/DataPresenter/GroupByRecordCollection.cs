namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The top level <see cref="GroupByRecord"/>s of a <see cref="RecordManager"/> whose records are grouped (see <see cref="RecordManager.Groups"/>).
	/// </summary>
	/// <seealso cref="Field.GroupByMode"/>
	public class GroupByRecordCollection : RecordCollection
	{
		#region Constructor

		internal GroupByRecordCollection(Record parentRecord, RecordManager parentRecordManager)
			: base(parentRecord, parentRecordManager)
		{
		}

		#endregion //Constructor

		#region Indexer

		/// <summary>
		/// Returns the group-by record at the index.
		/// </summary>
		public new GroupByRecord this[int index]
		{
			get { return (GroupByRecord)base[index]; }
		}

		#endregion //Indexer
	}
}
