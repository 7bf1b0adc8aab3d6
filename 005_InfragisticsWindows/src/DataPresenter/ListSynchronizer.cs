using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Mirrors a source list into a list of records: one destination item per source item, created, initialized and disposed
	/// through the callbacks given to <see cref="Initialize"/>, and kept in step with the source's change notifications.
	/// </summary>
	/// <remarks>
	/// <p class="body">On a reset the destination is rebuilt from the source; destination items whose source item (as
	/// <see cref="Comparer"/> sees it) is still there are kept. A derived class can defer or veto a change through the
	/// PreProcess methods and raises the record collection's notifications in <see cref="RaiseDestCollectionEvent"/>.</p>
	/// </remarks>
	internal abstract class ListSynchronizer<TSource, TDest> : IWeakEventListener
		where TDest : class
	{
		#region Member Variables

		protected IList<TSource> _source;
		protected readonly IList<TDest> _dest;
		protected readonly Disposable _disposable;

		// Set by a derived class while it has deferred a reset; changes then go to Process_CollectionChangedWhenAsyncResetPending.
		protected bool _asyncResetPending;

		// Set when the next removal can't be mapped by index and is to be handled as a reset.
		protected bool _treatNextRemoveAsReset;

		private Func<TSource, TDest> _createItem;
		private Action<TDest> _initializeItem;
		private Action<TDest> _disposeItem;
		private Func<TDest, TSource> _getSourceItem;
		private Action<TDest> _onItemMoved;
		private Action<TDest, TSource> _onItemRecycled;
		private Action _onResetCompleted;

		#endregion //Member Variables

		#region Constructor

		protected ListSynchronizer(IList<TSource> source, IList<TDest> dest, Disposable disposable)
		{
			_source = source;
			_dest = dest;
			_disposable = disposable;

			this.HookSource(true);
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the equality comparer that matches source items (by default the items' own equality).
		/// </summary>
		internal virtual IEqualityComparer<TSource> Comparer
		{
			get { return EqualityComparer<TSource>.Default; }
		}

		/// <summary>
		/// Returns the record collection the destination list belongs to.
		/// </summary>
		internal abstract RecordCollectionBase RecordCollection
		{
			get;
		}

		/// <summary>
		/// Returns the source list.
		/// </summary>
		internal IList<TSource> Source
		{
			get { return _source; }
		}

		#endregion //Properties

		#region Methods

		#region Dispose

		/// <summary>
		/// Stops following the source.
		/// </summary>
		internal void Dispose()
		{
			this.HookSource(false);

			if (null != _disposable)
				_disposable.Dispose();
		}

		#endregion //Dispose

		#region Initialize

		/// <summary>
		/// Registers the callbacks and fills the destination from the source.
		/// </summary>
		/// <param name="createItem">Creates the destination item of a source item.</param>
		/// <param name="initializeItem">Called for each new destination item once it is in the list (may be null).</param>
		/// <param name="disposeItem">Called for each destination item that leaves the list (may be null).</param>
		/// <param name="getSourceItem">Returns the source item of a destination item.</param>
		/// <param name="onItemMoved">Called for each destination item that was moved (may be null).</param>
		/// <param name="onItemRecycled">Called when a destination item is kept for an equal source item on a reset (may be null).</param>
		/// <param name="onResetCompleted">Called after the destination was rebuilt (may be null).</param>
		protected void Initialize(
			Func<TSource, TDest> createItem,
			Action<TDest> initializeItem,
			Action<TDest> disposeItem,
			Func<TDest, TSource> getSourceItem,
			Action<TDest> onItemMoved,
			Action<TDest, TSource> onItemRecycled,
			Action onResetCompleted)
		{
			_createItem = createItem;
			_initializeItem = initializeItem;
			_disposeItem = disposeItem;
			_getSourceItem = getSourceItem;
			_onItemMoved = onItemMoved;
			_onItemRecycled = onItemRecycled;
			_onResetCompleted = onResetCompleted;

			this.Rebuild();
			this.RaiseDestCollectionEvent(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		#endregion //Initialize

		#region OnSource_CollectionChanged

		/// <summary>
		/// Applies a change of the source to the destination.
		/// </summary>
		internal void OnSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (null != _disposable && _disposable.IsDisposed)
				return;

			if (_asyncResetPending)
			{
				this.Process_CollectionChangedWhenAsyncResetPending(sender, e);
				return;
			}

			if (!this.PreProcess_CollectionChanged(sender, e))
				return;

			NotifyCollectionChangedAction action = e.Action;

			if (NotifyCollectionChangedAction.Remove == action && _treatNextRemoveAsReset)
			{
				_treatNextRemoveAsReset = false;
				action = NotifyCollectionChangedAction.Reset;
			}

			int oldCount = null != e.OldItems ? e.OldItems.Count : 0;
			int newCount = null != e.NewItems ? e.NewItems.Count : 0;
			bool applied = false;

			switch (action)
			{
				case NotifyCollectionChangedAction.Add:
					applied = e.NewStartingIndex >= 0 && e.NewStartingIndex <= _dest.Count
						&& this.ReplaceItems(e.NewStartingIndex, 0, e.NewItems);
					break;

				case NotifyCollectionChangedAction.Remove:
					applied = e.OldStartingIndex >= 0 && e.OldStartingIndex + oldCount <= _dest.Count
						&& this.ReplaceItems(e.OldStartingIndex, oldCount, null);
					break;

				case NotifyCollectionChangedAction.Replace:
					applied = e.NewStartingIndex >= 0 && e.NewStartingIndex + oldCount <= _dest.Count
						&& this.ReplaceItems(e.NewStartingIndex, oldCount, e.NewItems);
					break;

				case NotifyCollectionChangedAction.Move:
					if (e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0 && Math.Max(e.OldStartingIndex, e.NewStartingIndex) + oldCount <= _dest.Count)
					{
						List<TDest> moved = new List<TDest>();

						for (int i = 0; i < oldCount; i++)
						{
							moved.Add(_dest[e.OldStartingIndex]);
							_dest.RemoveAt(e.OldStartingIndex);
						}

						for (int i = 0; i < moved.Count; i++)
						{
							_dest.Insert(e.NewStartingIndex + i, moved[i]);

							if (null != _onItemMoved)
								_onItemMoved(moved[i]);
						}

						applied = true;
					}
					break;
			}

			if (!applied)
			{
				// a source that was emptied may have its reset deferred by the derived class (not the one it replays itself)
				if (0 == _source.Count && _dest.Count > 0 && sender != this && !this.PreProcess_CollectionCleared(sender, e))
					return;

				this.Rebuild();
			}

			this.RaiseDestCollectionEvent(e);
		}

		#endregion //OnSource_CollectionChanged

		#region Overridables

		/// <summary>
		/// Called before a change is applied; returning false skips it.
		/// </summary>
		protected virtual bool PreProcess_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// Called before the destination is emptied because the source was; returning false skips it.
		/// </summary>
		protected virtual bool PreProcess_CollectionCleared(object sender, NotifyCollectionChangedEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// Called instead of applying a change while a reset is deferred.
		/// </summary>
		protected virtual void Process_CollectionChangedWhenAsyncResetPending(object sender, NotifyCollectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Called after the destination changed.
		/// </summary>
		protected abstract void RaiseDestCollectionEvent(NotifyCollectionChangedEventArgs args);

		#endregion //Overridables

		#region ReinitializeSource

		/// <summary>
		/// Follows another source list; the caller then applies a reset.
		/// </summary>
		internal void ReinitializeSource(IList<TSource> source)
		{
			this.HookSource(false);
			_source = source;
			this.HookSource(true);
		}

		#endregion //ReinitializeSource

		#region Private Methods

		private void HookSource(bool hook)
		{
			INotifyCollectionChanged notifyingSource = _source as INotifyCollectionChanged;

			if (null == notifyingSource)
				return;

			if (hook)
				CollectionChangedEventManager.AddListener(notifyingSource, this);
			else
				CollectionChangedEventManager.RemoveListener(notifyingSource, this);
		}

		/// <summary>
		/// Rebuilds the destination from the source, keeping the destination items of the source items still there.
		/// </summary>
		private void Rebuild()
		{
			Dictionary<TSource, Queue<TDest>> existing = new Dictionary<TSource, Queue<TDest>>(this.Comparer);
			List<TDest> created = new List<TDest>();

			foreach (TDest item in _dest)
			{
				TSource sourceItem = null != item ? _getSourceItem(item) : default(TSource);

				if (null == item || null == sourceItem)
					continue;

				Queue<TDest> items;

				if (!existing.TryGetValue(sourceItem, out items))
					existing[sourceItem] = items = new Queue<TDest>();

				items.Enqueue(item);
			}

			_dest.Clear();

			foreach (TSource sourceItem in _source)
			{
				Queue<TDest> items;
				TDest item;

				if (null != sourceItem && existing.TryGetValue(sourceItem, out items) && items.Count > 0)
				{
					item = items.Dequeue();

					if (null != _onItemRecycled)
						_onItemRecycled(item, sourceItem);
				}
				else
				{
					item = _createItem(sourceItem);
					created.Add(item);
				}

				_dest.Add(item);
			}

			foreach (Queue<TDest> items in existing.Values)
			{
				foreach (TDest item in items)
				{
					if (null != _disposeItem)
						_disposeItem(item);
				}
			}

			if (null != _initializeItem)
				created.ForEach(_initializeItem);

			if (null != _onResetCompleted)
				_onResetCompleted();
		}

		/// <summary>
		/// Removes <paramref name="removeCount"/> destination items at the index and inserts those of the new source items.
		/// </summary>
		private bool ReplaceItems(int index, int removeCount, IList newItems)
		{
			for (int i = 0; i < removeCount; i++)
			{
				TDest item = _dest[index];

				_dest.RemoveAt(index);

				if (null != _disposeItem && null != item)
					_disposeItem(item);
			}

			List<TDest> created = new List<TDest>();

			for (int i = 0, count = null != newItems ? newItems.Count : 0; i < count; i++)
			{
				TDest item = _createItem((TSource)newItems[i]);

				created.Add(item);
				_dest.Insert(index + i, item);
			}

			if (null != _initializeItem)
				created.ForEach(_initializeItem);

			return true;
		}

		#endregion //Private Methods

		#endregion //Methods

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// a notification of a list that is no longer the source
			if (sender == _source)
				this.OnSource_CollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);

			return true;
		}

		#endregion //IWeakEventListener Members
	}
}
