using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base for the collections of selected records, cells and fields held by a <see cref="DataPresenterBase.SelectedItemHolder"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The Internal methods only change the list; the presenter uses them to build a new selection
	/// and then copies it into <see cref="DataPresenterBase.SelectedItems"/>, setting the items' selected state itself.
	/// Adding, removing or clearing through the public members of the collections of <see cref="DataPresenterBase.SelectedItems"/>
	/// also selects or unselects the items and raises <see cref="DataPresenterBase.SelectedItemsChanged"/> once the
	/// current dispatcher operation is done.</p>
	/// </remarks>
	/// <typeparam name="T">The type of the selected items.</typeparam>
	public abstract class SelectedItemCollectionBase<T> : ObservableCollection<T> where T : class
	{
		#region Private Members

		private DataPresenterBase _dp;
		private DataPresenterBase.SelectedItemHolder _owner;

		#endregion //Private Members

		#region Constructor

		internal SelectedItemCollectionBase(ISelectionHost selectionHost)
		{
			_dp = selectionHost as DataPresenterBase;
		}

		#endregion //Constructor

		#region Properties

		#region IsLive

		/// <summary>
		/// True for the collections of the presenter's SelectedItems; the collections of a selection being built
		/// (or of a snapshot) are plain lists.
		/// </summary>
		private bool IsLive
		{
			get { return null != _dp && null != _owner && _owner == _dp.SelectedItems; }
		}

		#endregion //IsLive

		#region Owner

		/// <summary>
		/// The holder this collection belongs to; null until <see cref="Initialize"/> is called.
		/// </summary>
		internal DataPresenterBase.SelectedItemHolder Owner
		{
			get { return _owner; }
		}

		#endregion //Owner

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Removes all items; on the presenter's selection the items are unselected too.
		/// </summary>
		protected override void ClearItems()
		{
			if (this.IsLive && this.Count > 0)
			{
				foreach (T item in this)
					this.SelectItem(item, false);

				base.ClearItems();
				_dp.RaiseSelectedItemsChangedAsync(typeof(T));
			}
			else
				base.ClearItems();
		}

		/// <summary>
		/// Inserts an item; on the presenter's selection the item is selected too.
		/// </summary>
		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);

			if (this.IsLive)
			{
				this.SelectItem(item, true);
				_dp.RaiseSelectedItemsChangedAsync(typeof(T));
			}
		}

		/// <summary>
		/// Removes the item at the index; on the presenter's selection the item is unselected too.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			T item = this[index];

			base.RemoveItem(index);

			if (this.IsLive)
			{
				this.SelectItem(item, false);
				_dp.RaiseSelectedItemsChangedAsync(typeof(T));
			}
		}

		/// <summary>
		/// Replaces the item at the index; on the presenter's selection the old item is unselected and the new one selected.
		/// </summary>
		protected override void SetItem(int index, T item)
		{
			T oldItem = this[index];

			base.SetItem(index, item);

			if (this.IsLive)
			{
				this.SelectItem(oldItem, false);
				this.SelectItem(item, true);
				_dp.RaiseSelectedItemsChangedAsync(typeof(T));
			}
		}

		#endregion //Base Class Overrides

		#region Contains

		/// <summary>
		/// Returns true if the item is of this collection's type and in the collection.
		/// </summary>
		internal bool Contains(ISelectableItem item)
		{
			T typedItem = item as T;

			return null != typedItem && base.Contains(typedItem);
		}

		#endregion //Contains

		#region Initialize

		/// <summary>
		/// Associates the collection with the holder that exposes it.
		/// </summary>
		internal void Initialize(DataPresenterBase.SelectedItemHolder owner)
		{
			_owner = owner;
		}

		#endregion //Initialize

		#region InternalAdd

		/// <summary>
		/// Appends the item without changing its selected state.
		/// </summary>
		internal void InternalAdd(T item)
		{
			this.InternalInsert(this.Count, item);
		}

		#endregion //InternalAdd

		#region InternalAddRange

		/// <summary>
		/// Appends the items without changing their selected state; one reset notification is raised.
		/// </summary>
		internal void InternalAddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
				this.Items.Add(item);

			this.RaiseReset();
		}

		#endregion //InternalAddRange

		#region InternalClear

		/// <summary>
		/// Empties the collection; the items are unselected when resetItemSelectionStates is true.
		/// </summary>
		internal void InternalClear(bool resetItemSelectionStates = true)
		{
			if (resetItemSelectionStates)
			{
				foreach (T item in this)
					this.SelectItem(item, false);
			}

			this.Items.Clear();
			this.RaiseReset();
		}

		#endregion //InternalClear

		#region InternalInsert

		/// <summary>
		/// Inserts the item at the index without changing its selected state.
		/// </summary>
		internal void InternalInsert(int index, T item)
		{
			base.InsertItem(index, item);
		}

		#endregion //InternalInsert

		#region InternalSetList

		/// <summary>
		/// Replaces the contents with the items of the other collection without changing any selected state.
		/// </summary>
		internal void InternalSetList(SelectedItemCollectionBase<T> source)
		{
			this.Items.Clear();

			if (null != source)
			{
				foreach (T item in source)
					this.Items.Add(item);
			}

			this.RaiseReset();
		}

		#endregion //InternalSetList

		#region RaiseReset

		private void RaiseReset()
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		#endregion //RaiseReset

		#region SelectItem

		/// <summary>
		/// Sets the selected state of the item.
		/// </summary>
		internal abstract void SelectItem(T item, bool select);

		#endregion //SelectItem

		#endregion //Methods
	}
}
