using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the operations the <see cref="DataPresenterHistory"/> of a <see cref="DataPresenterBase"/> performs and records:
	/// performing one changes the presenter and hands back the action that reverses the change.
	/// </summary>
	internal abstract class DataPresenterAction
	{
		#region Member Variables

		private readonly List<Record> _records = new List<Record>();

		#endregion //Member Variables

		#region Constructors

		internal DataPresenterAction()
		{
		}

		/// <param name="records">The records the action refers to.</param>
		internal DataPresenterAction(IEnumerable<Record> records)
		{
			_records.AddRange(records);
		}

		#endregion //Constructors

		#region Properties

		#region Records

		/// <summary>
		/// Returns the records the action refers to (none unless given to the constructor).
		/// </summary>
		internal List<Record> Records
		{
			get { return _records; }
		}

		#endregion //Records

		#endregion //Properties

		#region Methods

		#region CanPerform

		/// <summary>
		/// Returns true if the action can still be performed on the presenter, i.e. what it refers to still belongs to it.
		/// </summary>
		internal virtual bool CanPerform(DataPresenterBase dataPresenter)
		{
			return true;
		}

		#endregion //CanPerform

		#region IsAffectedByCustomizations

		/// <summary>
		/// Returns true if clearing the given customizations of the field layout leaves the action without meaning.
		/// </summary>
		internal virtual bool IsAffectedByCustomizations(FieldLayout fieldLayout, CustomizationType customizations)
		{
			return false;
		}

		#endregion //IsAffectedByCustomizations

		#region Perform

		/// <summary>
		/// Performs the action. Returns false if nothing was done (e.g. an event handler canceled it).
		/// </summary>
		/// <param name="dataPresenter">The presenter the action is performed on.</param>
		/// <param name="reverseAction">Receives the action that reverses what was done, or null if it can't be reversed.</param>
		internal abstract bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction);

		#endregion //Perform

		#region ReplaceRecords

		/// <summary>
		/// Makes the action refer to the records the map gives for the records it refers to (used when deleted records are restored as new records).
		/// </summary>
		internal void ReplaceRecords(IDictionary<Record, Record> map)
		{
			for (int i = 0; i < _records.Count; i++)
			{
				Record replacement;

				if (null != _records[i] && map.TryGetValue(_records[i], out replacement))
					_records[i] = replacement;
			}
		}

		#endregion //ReplaceRecords

		#region Static Helpers

		/// <summary>
		/// Returns true if the record still belongs to the presenter: neither it nor an ancestor was deleted.
		/// </summary>
		internal static bool IsRecordValid(Record record, DataPresenterBase dataPresenter)
		{
			if (null == record || null == record.ParentCollection || record.DataPresenter != dataPresenter)
				return false;

			for (Record r = record; null != r; r = r.ParentRecord)
			{
				DataRecord dr = r as DataRecord;

				if (null != dr && dr.IsDeleted)
					return false;
			}

			return true;
		}

		#endregion //Static Helpers

		#endregion //Methods
	}
}
