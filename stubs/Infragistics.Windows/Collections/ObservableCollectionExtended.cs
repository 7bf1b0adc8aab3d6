// Stand-in for the vendor's Infragistics.Collections library (outside code): only the members part 005 calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Collections
{
	/// <summary>
	/// An <see cref="ObservableCollection{T}"/> whose notifications can be batched (<see cref="BeginUpdate"/> /
	/// <see cref="EndUpdate"/>) and which tells derived classes about each added and removed item.
	/// </summary>
	public class ObservableCollectionExtended<T> : ObservableCollection<T>
	{
		#region Member Variables

		private int _updateCount;
		private bool _changedDuringUpdate;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Returns whether <see cref="OnItemAdded"/> and <see cref="OnItemRemoved"/> are called; false by default.
		/// </summary>
		protected virtual bool NotifyItemsChanged
		{
			get { return false; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Suspends change notifications until the matching <see cref="EndUpdate"/>.
		/// </summary>
		public void BeginUpdate()
		{
			_updateCount++;
		}

		/// <summary>
		/// Ends a <see cref="BeginUpdate"/>; the outermost call raises a single Reset if anything changed meanwhile.
		/// </summary>
		public void EndUpdate()
		{
			if ( _updateCount == 0 || --_updateCount > 0 || !_changedDuringUpdate )
				return;

			_changedDuringUpdate = false;
			this.OnPropertyChanged( new PropertyChangedEventArgs( "Count" ) );
			this.OnPropertyChanged( new PropertyChangedEventArgs( "Item[]" ) );
			this.OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );
		}

		/// <summary>
		/// Adds the items at the end, raising one Reset.
		/// </summary>
		public void AddRange( IEnumerable<T> items )
		{
			this.InsertRange( this.Count, items );
		}

		/// <summary>
		/// Inserts the items at the index, in order, raising one Reset.
		/// </summary>
		public void InsertRange( int index, IEnumerable<T> items )
		{
			this.BeginUpdate();
			try
			{
				foreach ( T item in items )
					this.Insert( index++, item );
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Replaces the contents with the specified items, raising one Reset.
		/// </summary>
		public void ReInitialize( IList<T> items )
		{
			this.BeginUpdate();
			try
			{
				this.Clear();

				if ( items != null )
				{
					foreach ( T item in items )
						this.Add( item );
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Called after an item was added when <see cref="NotifyItemsChanged"/> is true.
		/// </summary>
		protected virtual void OnItemAdded( T item )
		{
		}

		/// <summary>
		/// Called after an item was removed when <see cref="NotifyItemsChanged"/> is true.
		/// </summary>
		protected virtual void OnItemRemoved( T item )
		{
		}

		#endregion //Methods

		#region Base class overrides

		/// <summary>
		/// Inserts the item and reports it.
		/// </summary>
		protected override void InsertItem( int index, T item )
		{
			base.InsertItem( index, item );

			if ( this.NotifyItemsChanged )
				this.OnItemAdded( item );
		}

		/// <summary>
		/// Removes the item and reports it.
		/// </summary>
		protected override void RemoveItem( int index )
		{
			T item = this[index];
			base.RemoveItem( index );

			if ( this.NotifyItemsChanged )
				this.OnItemRemoved( item );
		}

		/// <summary>
		/// Replaces the item and reports the old and the new one.
		/// </summary>
		protected override void SetItem( int index, T item )
		{
			T oldItem = this[index];
			base.SetItem( index, item );

			if ( this.NotifyItemsChanged )
			{
				this.OnItemRemoved( oldItem );
				this.OnItemAdded( item );
			}
		}

		/// <summary>
		/// Removes all items and reports each.
		/// </summary>
		protected override void ClearItems()
		{
			List<T> oldItems = this.NotifyItemsChanged ? new List<T>( this ) : null;
			base.ClearItems();

			if ( oldItems != null )
			{
				foreach ( T item in oldItems )
					this.OnItemRemoved( item );
			}
		}

		/// <summary>
		/// Raises CollectionChanged unless an update is in progress.
		/// </summary>
		protected override void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
		{
			if ( _updateCount > 0 )
				_changedDuringUpdate = true;
			else
				base.OnCollectionChanged( e );
		}

		/// <summary>
		/// Raises PropertyChanged unless an update is in progress.
		/// </summary>
		protected override void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			if ( _updateCount > 0 )
				_changedDuringUpdate = true;
			else
				base.OnPropertyChanged( e );
		}

		#endregion //Base class overrides
	}
}
