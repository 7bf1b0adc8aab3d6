using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the <see cref="Field"/>s of a <see cref="FieldLayout"/>, in field order.
	/// </summary>
	/// <remarks>
	/// <p class="body">A field added to the collection is initialized with the owning <see cref="FieldLayout"/>; a field
	/// can belong to one field layout only. Every change bumps <see cref="Version"/>, which the layout's caches compare against.</p>
	/// </remarks>
	/// <seealso cref="FieldLayout.Fields"/>
	public class FieldCollection : ObservableCollection<Field>
	{
		#region Private Members

		private FieldLayout _owner;
		private int _version;

		// Counts over the fields, computed on first use after a change (see VerifyCounts).
		private bool _countsDirty = true;
		private int _unboundFieldsCount;
		private int _unboundFieldsWithFormulasCount;
		private int _expandableFieldsCount;
		private int _notCollapsedExpandableFieldsCount;

		private Field[] _mergedCellFields;
		private List<Field> _fieldsWithDataValueChangedScopeSetToAllRecords;

		#endregion //Private Members

		#region Constructor

		internal FieldCollection(FieldLayout owner)
		{
			_owner = owner;
		}

		#endregion //Constructor

		#region Properties

		#region ExpandableFieldsCount

		/// <summary>
		/// Number of fields whose IsExpandableResolved is true.
		/// </summary>
		internal int ExpandableFieldsCount
		{
			get
			{
				this.VerifyCounts();
				return _expandableFieldsCount;
			}
		}

		#endregion //ExpandableFieldsCount

		#region FieldsWithDataValueChangedScopeSetToAllRecords

		/// <summary>
		/// The fields that keep a data value history for every record, not only for the records in view.
		/// </summary>
		internal List<Field> FieldsWithDataValueChangedScopeSetToAllRecords
		{
			get
			{
				if (null == _fieldsWithDataValueChangedScopeSetToAllRecords)
				{
					_fieldsWithDataValueChangedScopeSetToAllRecords = this.Where(f =>
						f.DataValueChangedNotificationsActiveResolved
						&& f.DataValueChangedScopeResolved != DataValueChangedScope.OnlyRecordsInView).ToList();
				}

				return _fieldsWithDataValueChangedScopeSetToAllRecords;
			}
		}

		#endregion //FieldsWithDataValueChangedScopeSetToAllRecords

		#region MergedCellFieldCount

		/// <summary>
		/// Number of fields whose cells are merged.
		/// </summary>
		internal int MergedCellFieldCount
		{
			get { return this.MergedCellFields.Length; }
		}

		#endregion //MergedCellFieldCount

		#region MergedCellFields

		/// <summary>
		/// The fields whose cells are merged: MergedCellModeResolved is neither Never nor Default, and a field in
		/// OnlyWhenSorted mode is sorted. Cached until <see cref="DirtyMergedCellFieldCache"/> or a change of the collection.
		/// </summary>
		internal Field[] MergedCellFields
		{
			get
			{
				if (null == _mergedCellFields)
					_mergedCellFields = this.Where(this.IsMergedCellField).ToArray();

				return _mergedCellFields;
			}
		}

		#endregion //MergedCellFields

		#region NotCollapsedExpandableFieldsCount

		/// <summary>
		/// Number of expandable fields that are not collapsed.
		/// </summary>
		internal int NotCollapsedExpandableFieldsCount
		{
			get
			{
				this.VerifyCounts();
				return _notCollapsedExpandableFieldsCount;
			}
		}

		#endregion //NotCollapsedExpandableFieldsCount

		#region RecordsThatSkippedINPC

		/// <summary>
		/// Number of records that did not hook the property change notification of their data item; reset by
		/// the field layout when its data source changes.
		/// </summary>
		internal int RecordsThatSkippedINPC { get; set; }

		#endregion //RecordsThatSkippedINPC

		#region UnboundFields

		/// <summary>
		/// The unbound fields, in field order.
		/// </summary>
		internal IEnumerable<Field> UnboundFields
		{
			get { return this.Where(f => f.IsUnbound); }
		}

		#endregion //UnboundFields

		#region UnboundFieldsCount

		/// <summary>
		/// Number of unbound fields.
		/// </summary>
		internal int UnboundFieldsCount
		{
			get
			{
				this.VerifyCounts();
				return _unboundFieldsCount;
			}
		}

		#endregion //UnboundFieldsCount

		#region UnboundFieldsWithFormulasCount

		/// <summary>
		/// Number of unbound fields that have a formula.
		/// </summary>
		internal int UnboundFieldsWithFormulasCount
		{
			get
			{
				this.VerifyCounts();
				return _unboundFieldsWithFormulasCount;
			}
		}

		#endregion //UnboundFieldsWithFormulasCount

		#region Version

		/// <summary>
		/// Bumped on every change of the collection and by <see cref="BumpVersion"/>.
		/// </summary>
		internal int Version
		{
			get { return _version; }
		}

		#endregion //Version

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Removes all fields.
		/// </summary>
		protected override void ClearItems()
		{
			Field[] removed = this.ToArray();

			base.ClearItems();

			this.OnFieldsAddedRemoved(removed, null);
		}

		/// <summary>
		/// Inserts a field; the field is initialized with the owning field layout.
		/// </summary>
		protected override void InsertItem(int index, Field item)
		{
			item.Initialize(_owner);

			base.InsertItem(index, item);

			this.OnFieldsAddedRemoved(null, new Field[] { item });
		}

		/// <summary>
		/// Bumps the version and drops the cached counts before the listeners are notified.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			this.BumpVersion();
			this.DirtyCaches();

			base.OnCollectionChanged(e);
		}

		/// <summary>
		/// Removes the field at the index.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			Field removed = this[index];

			base.RemoveItem(index);

			this.OnFieldsAddedRemoved(new Field[] { removed }, null);
		}

		/// <summary>
		/// Replaces the field at the index.
		/// </summary>
		protected override void SetItem(int index, Field item)
		{
			Field removed = this[index];

			item.Initialize(_owner);

			base.SetItem(index, item);

			this.OnFieldsAddedRemoved(new Field[] { removed }, new Field[] { item });
		}

		#endregion //Base Class Overrides

		#region BumpVersion

		internal void BumpVersion()
		{
			_version++;
		}

		#endregion //BumpVersion

		#region CopyFieldsRecursively

		/// <summary>
		/// Replaces the contents with the fields of the field item hierarchy (fields of groups included, in
		/// depth-first order); one reset notification is raised.
		/// </summary>
		internal void CopyFieldsRecursively(FieldItemCollection fieldItems)
		{
			Field[] oldFields = this.ToArray();
			Field[] newFields = fieldItems.GetFieldItems(true, false, true).OfType<Field>().ToArray();

			this.Items.Clear();

			foreach (Field field in newFields)
			{
				field.Initialize(_owner);
				this.Items.Add(field);
			}

			this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			this.OnFieldsAddedRemoved(oldFields.Except(newFields).ToArray(), newFields.Except(oldFields).ToArray());
		}

		#endregion //CopyFieldsRecursively

		#region DirtyMergedCellFieldCache

		/// <summary>
		/// Drops the cached <see cref="MergedCellFields"/>.
		/// </summary>
		internal void DirtyMergedCellFieldCache()
		{
			_mergedCellFields = null;
		}

		#endregion //DirtyMergedCellFieldCache

		#region GetFieldFromPropertyDescriptor

		/// <summary>
		/// Returns the field bound to the property the descriptor describes, or null.
		/// </summary>
		internal Field GetFieldFromPropertyDescriptor(PropertyDescriptor propertyDescriptor)
		{
			foreach (Field field in this)
			{
				if (field.DoesPropertyMatch(propertyDescriptor))
					return field;
			}

			return null;
		}

		#endregion //GetFieldFromPropertyDescriptor

		#region GetFirstFieldVisibleInCellArea

		/// <summary>
		/// Returns the first field, in field order, that is visible in the cell area, or null.
		/// </summary>
		internal Field GetFirstFieldVisibleInCellArea()
		{
			foreach (Field field in this)
			{
				if (field.IsVisibleInCellArea)
					return field;
			}

			return null;
		}

		#endregion //GetFirstFieldVisibleInCellArea

		#region IndexOf

		/// <summary>
		/// Returns the index of the first field with the name (compared case-sensitively), or -1.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public int IndexOf(string name)
		{
			for (int i = 0, count = this.Count; i < count; i++)
			{
				if (string.Equals(this[i].Name, name, StringComparison.Ordinal))
					return i;
			}

			return -1;
		}

		#endregion //IndexOf

		#region OnFieldFormulaChanged

		internal void OnFieldFormulaChanged(Field field)
		{
			_countsDirty = true;
		}

		#endregion //OnFieldFormulaChanged

		#region OnFieldIsUnboundChanged

		internal void OnFieldIsUnboundChanged()
		{
			this.DirtyCaches();
		}

		#endregion //OnFieldIsUnboundChanged

		#region OnFieldNameChanged

		/// <summary>
		/// A renamed field changes the name lookups, so the version is bumped.
		/// </summary>
		internal void OnFieldNameChanged(FieldItem fieldItem, string newName, string oldName)
		{
			this.BumpVersion();
		}

		#endregion //OnFieldNameChanged

		#region OnIsExpandableFieldInvalidated

		internal void OnIsExpandableFieldInvalidated(Field field)
		{
			_countsDirty = true;
		}

		#endregion //OnIsExpandableFieldInvalidated

		#region RefreshDataValueChangedCounts

		/// <summary>
		/// Drops the cached <see cref="FieldsWithDataValueChangedScopeSetToAllRecords"/> after a data value changed setting changed.
		/// </summary>
		internal void RefreshDataValueChangedCounts()
		{
			_fieldsWithDataValueChangedScopeSetToAllRecords = null;
		}

		#endregion //RefreshDataValueChangedCounts

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any field should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			foreach (Field field in this)
			{
				if (field.ShouldSerialize())
					return true;
			}

			return false;
		}

		#endregion //ShouldSerialize

		#region SynchronizeOrder

		/// <summary>
		/// Moves the fields into the order in which they appear in the items; fields that are not among the
		/// items stay after them.
		/// </summary>
		internal void SynchronizeOrder(IEnumerable<FieldItem> orderedItems)
		{
			int target = 0;

			foreach (FieldItem item in orderedItems)
			{
				Field field = item as Field;
				int index = null != field ? this.IndexOf(field) : -1;

				// already placed (listed twice) or not in this collection
				if (index < target)
					continue;

				if (index != target)
					this.MoveItem(index, target);

				target++;
			}
		}

		#endregion //SynchronizeOrder

		#region Private Methods

		private void DirtyCaches()
		{
			_countsDirty = true;
			_mergedCellFields = null;
			_fieldsWithDataValueChangedScopeSetToAllRecords = null;
		}

		private bool IsMergedCellField(Field field)
		{
			MergedCellMode mode = field.MergedCellModeResolved;

			if (mode == MergedCellMode.Never || mode == MergedCellMode.Default)
				return false;

			if (mode == MergedCellMode.OnlyWhenSorted)
				return _owner.HasSortedFields && _owner.SortedFields.Any(sortDescription => sortDescription.Field == field);

			return true;
		}

		/// <summary>
		/// Tells the owning field layout about the fields that left or joined the collection.
		/// </summary>
		private void OnFieldsAddedRemoved(Field[] removed, Field[] added)
		{
			if (null != removed)
			{
				foreach (Field field in removed)
					_owner.OnFieldRemovedFromCollection(field);
			}

			if (null != added)
			{
				foreach (Field field in added)
					_owner.OnFieldAddedToCollection(field);
			}

			if ((null != removed && removed.Length > 0) || (null != added && added.Length > 0))
				_owner.OnFieldAddedRemovedFromCollection();
		}

		private void VerifyCounts()
		{
			if (!_countsDirty)
				return;

			_countsDirty = false;
			_unboundFieldsCount = 0;
			_unboundFieldsWithFormulasCount = 0;
			_expandableFieldsCount = 0;
			_notCollapsedExpandableFieldsCount = 0;

			foreach (Field field in this)
			{
				if (field.IsUnbound)
				{
					_unboundFieldsCount++;

					if (field.HasFormula)
						_unboundFieldsWithFormulasCount++;
				}

				if (field.IsExpandableResolved)
				{
					_expandableFieldsCount++;

					if (field.VisibilityResolved != Visibility.Collapsed)
						_notCollapsedExpandableFieldsCount++;
				}
			}
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
