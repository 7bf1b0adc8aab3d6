using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Pushes the sorted and group-by fields of a field layout into a collection view data source, as its sort descriptions and
	/// group descriptions, when the field layout sorts or groups through the collection view.
	/// </summary>
	/// <seealso cref="SortEvaluationMode"/>
	/// <seealso cref="GroupByEvaluationMode"/>
	internal class SortedFieldsToCollectionViewSynchronizer
	{
		#region Member Variables

		private readonly RecordManager _recordManager;
		private readonly FieldLayout _fieldLayout;
		private readonly ICollectionView _view;
		private readonly bool _sortsView;
		private readonly bool _groupsView;
		private bool _isSynchronizing;

		#endregion //Member Variables

		#region Constructor

		internal SortedFieldsToCollectionViewSynchronizer(RecordManager recordManager, FieldLayout fieldLayout, ICollectionView view, bool sortsView, bool groupsView)
		{
			_recordManager = recordManager;
			_fieldLayout = fieldLayout;
			_view = view;
			_sortsView = sortsView;
			_groupsView = groupsView;
		}

		#endregion //Constructor

		#region Properties

		internal FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		/// <summary>
		/// True if the group-by fields become group descriptions of the view.
		/// </summary>
		internal bool GroupsView
		{
			get { return _groupsView; }
		}

		/// <summary>
		/// True if the sorted fields become sort descriptions of the view.
		/// </summary>
		internal bool SortsView
		{
			get { return _sortsView; }
		}

		#endregion //Properties

		#region Methods

		#region EnsureGroupDescriptionsSynchronized

		/// <summary>
		/// Returns true if the view's group descriptions are those of the group-by fields. Otherwise they are set (the view then
		/// resets again) and false is returned, as the view's current groups are out of date.
		/// </summary>
		internal bool EnsureGroupDescriptionsSynchronized()
		{
			if (!_groupsView || this.AreGroupDescriptionsSynchronized(this.GetSortDescriptions(true)))
				return true;

			if (!_isSynchronizing)
				this.Synchronize();

			return false;
		}

		#endregion //EnsureGroupDescriptionsSynchronized

		#region GetGroupByField

		/// <summary>
		/// Returns the group-by field of the group level (0 for the top level groups), or null.
		/// </summary>
		internal Field GetGroupByField(int level)
		{
			List<FieldSortDescription> groupBy = this.GetSortDescriptions(true);

			return level >= 0 && level < groupBy.Count ? groupBy[level].Field : null;
		}

		#endregion //GetGroupByField

		#region Synchronize

		/// <summary>
		/// Sets the view's sort and group descriptions from the field layout's sorted fields, if they differ.
		/// </summary>
		internal void Synchronize()
		{
			List<FieldSortDescription> groupBy = this.GetSortDescriptions(true);
			List<FieldSortDescription> sorted = this.GetSortDescriptions(false);

			sorted.InsertRange(0, groupBy);

			bool sortChanged = _sortsView && !this.AreSortDescriptionsSynchronized(sorted);
			bool groupChanged = _groupsView && !this.AreGroupDescriptionsSynchronized(groupBy);

			if (!sortChanged && !groupChanged)
				return;

			_isSynchronizing = true;

			try
			{
				using (_view.DeferRefresh())
				{
					if (sortChanged)
					{
						_view.SortDescriptions.Clear();

						foreach (FieldSortDescription description in sorted)
							_view.SortDescriptions.Add(new SortDescription(description.FieldName, description.Direction));
					}

					if (groupChanged)
					{
						_view.GroupDescriptions.Clear();

						foreach (FieldSortDescription description in groupBy)
							_view.GroupDescriptions.Add(new FieldPropertyGroupDescription(_recordManager, _fieldLayout, description));
					}
				}
			}
			finally
			{
				_isSynchronizing = false;
			}
		}

		#endregion //Synchronize

		#region Private Methods

		private bool AreGroupDescriptionsSynchronized(List<FieldSortDescription> groupBy)
		{
			if (null == _view.GroupDescriptions || _view.GroupDescriptions.Count != groupBy.Count)
				return false;

			for (int i = 0; i < groupBy.Count; i++)
			{
				FieldPropertyGroupDescription description = _view.GroupDescriptions[i] as FieldPropertyGroupDescription;

				if (null == description || description.Field != groupBy[i].Field || description._direction != groupBy[i].Direction)
					return false;
			}

			return true;
		}

		private bool AreSortDescriptionsSynchronized(List<FieldSortDescription> sorted)
		{
			if (_view.SortDescriptions.Count != sorted.Count)
				return false;

			for (int i = 0; i < sorted.Count; i++)
			{
				SortDescription description = _view.SortDescriptions[i];

				if (description.PropertyName != sorted[i].FieldName || description.Direction != sorted[i].Direction)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the field layout's sort descriptions with a field that group (or, without <paramref name="groupBy"/>, that
		/// only sort) the records.
		/// </summary>
		private List<FieldSortDescription> GetSortDescriptions(bool groupBy)
		{
			List<FieldSortDescription> descriptions = new List<FieldSortDescription>();

			if (_fieldLayout.HasSortedFields)
			{
				foreach (FieldSortDescription description in _fieldLayout.SortedFields)
				{
					if (description.IsGroupBy == groupBy && null != description.Field)
						descriptions.Add(description);
				}
			}

			return descriptions;
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
