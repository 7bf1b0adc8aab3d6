using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the <see cref="FieldSortDescription"/>s that sort, and group, the records of a <see cref="FieldLayout"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The sort status and group-by state of each <see cref="Field"/> follow the collection. Changes made
	/// between <see cref="BeginUpdate"/> and <see cref="EndUpdate"/> are reported as one reset.</p>
	/// </remarks>
	/// <seealso cref="FieldLayout.SortedFields"/>
	public class FieldSortDescriptionCollection : RecordSortFieldCollection
	{
		#region Private Members

		private FieldLayout _owner;
		private int _updateCount;
		private bool _changedDuringUpdate;
		private int _countOfGroupByFields;
		private int _groupbyVersion;

		// The names of the group-by fields, in order, when GroupbyVersion was last bumped.
		private List<string> _groupByFieldNames = new List<string>();

		// The fields whose sort status this collection set.
		private HashSet<Field> _sortedFields = new HashSet<Field>();

		#endregion //Private Members

		#region Constructor

		internal FieldSortDescriptionCollection(FieldLayout owner, IList<FieldSortDescription> list)
		{
			_owner = owner;

			foreach (FieldSortDescription sortDescription in list)
				this.Items.Add(sortDescription);

			this.SynchronizeFields();
		}

		#endregion //Constructor

		#region Properties

		#region CountOfGroupByFields

		/// <summary>
		/// Returns the number of descriptions that group the records.
		/// </summary>
		public int CountOfGroupByFields
		{
			get { return _countOfGroupByFields; }
		}

		#endregion //CountOfGroupByFields

		#region GroupbyVersion

		/// <summary>
		/// Bumped whenever the fields the records are grouped by change.
		/// </summary>
		internal int GroupbyVersion
		{
			get { return _groupbyVersion; }
		}

		#endregion //GroupbyVersion

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Brings the fields' sort state up to date, then raises the event; during an update only notes the change.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (_updateCount > 0)
			{
				_changedDuringUpdate = true;
				return;
			}

			this.SynchronizeFields();

			base.OnCollectionChanged(e);
		}

		#endregion //Base Class Overrides

		#region BeginUpdate

		/// <summary>
		/// Suspends the change notifications until the matching <see cref="EndUpdate"/>.
		/// </summary>
		public void BeginUpdate()
		{
			_updateCount++;
		}

		#endregion //BeginUpdate

		#region EndUpdate

		/// <summary>
		/// Ends a <see cref="BeginUpdate"/>; the outermost call raises one reset if the collection changed meanwhile.
		/// </summary>
		public void EndUpdate()
		{
			if (_updateCount == 0 || --_updateCount > 0 || !_changedDuringUpdate)
				return;

			_changedDuringUpdate = false;
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		#endregion //EndUpdate

		#region OnOwnerInitialized

		/// <summary>
		/// The field layout's fields now exist: descriptions added before are matched to their fields.
		/// </summary>
		internal void OnOwnerInitialized()
		{
			this.SynchronizeFields();
		}

		#endregion //OnOwnerInitialized

		#region SynchronizeFields

		/// <summary>
		/// Finds each description's field and sets its sort status and group-by state; fields no longer described are
		/// set back to unsorted. Updates <see cref="CountOfGroupByFields"/> (raising PropertyChanged when it changes) and
		/// <see cref="GroupbyVersion"/>.
		/// </summary>
		private void SynchronizeFields()
		{
			HashSet<Field> sortedFields = new HashSet<Field>();
			List<string> groupByFieldNames = new List<string>();

			foreach (FieldSortDescription sortDescription in this)
			{
				Field field = sortDescription.ResolveField(_owner);

				if (sortDescription.IsGroupBy)
					groupByFieldNames.Add(sortDescription.FieldName);

				// the first description of a field decides its state
				if (null == field || !sortedFields.Add(field))
					continue;

				field.SortStatus = sortDescription.Direction == ListSortDirection.Descending ? SortStatus.Descending : SortStatus.Ascending;
				field.SetIsGroupBy(sortDescription.IsGroupBy);
			}

			foreach (Field field in _sortedFields)
			{
				if (!sortedFields.Contains(field))
				{
					field.SortStatus = SortStatus.NotSorted;
					field.SetIsGroupBy(false);
				}
			}

			_sortedFields = sortedFields;

			if (!groupByFieldNames.SequenceEqual(_groupByFieldNames))
			{
				_groupByFieldNames = groupByFieldNames;
				_groupbyVersion++;
			}

			if (groupByFieldNames.Count != _countOfGroupByFields)
			{
				_countOfGroupByFields = groupByFieldNames.Count;
				this.OnPropertyChanged(new PropertyChangedEventArgs("CountOfGroupByFields"));
			}
		}

		#endregion //SynchronizeFields

		#endregion //Methods
	}
}
