// Stand-in for the vendor's Infragistics.Collections library (outside code): only the members part 005 calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Collections
{
	/// <summary>
	/// A list holding its items through weak references. <see cref="Count"/> and the indexer see every slot (a collected
	/// item reads as null); enumeration yields only the live items; <see cref="Compact"/> drops the collected slots.
	/// </summary>
	public class WeakList<T> : IEnumerable<T> where T : class
	{
		private readonly List<WeakReference> _list = new List<WeakReference>();

		/// <summary>
		/// Returns the number of slots, collected ones included.
		/// </summary>
		public int Count
		{
			get { return _list.Count; }
		}

		/// <summary>
		/// Returns the item at the index, or null if it was collected.
		/// </summary>
		public T this[int index]
		{
			get { return CoreUtilities.GetWeakReferenceTargetSafe( _list[index] ) as T; }
		}

		/// <summary>
		/// Appends the item.
		/// </summary>
		public void Add( T item )
		{
			_list.Add( new WeakReference( item ) );
		}

		/// <summary>
		/// Removes the collected slots.
		/// </summary>
		public void Compact()
		{
			_list.RemoveAll( wr => CoreUtilities.GetWeakReferenceTargetSafe( wr ) == null );
		}

		/// <summary>
		/// Returns whether the item is in the list.
		/// </summary>
		public bool Contains( T item )
		{
			return this.IndexOf( item ) >= 0;
		}

		/// <summary>
		/// Returns the index of the item or -1.
		/// </summary>
		public int IndexOf( T item )
		{
			for ( int i = 0; i < _list.Count; i++ )
			{
				if ( item != null && item == this[i] )
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Removes the item; returns false if it was not in the list.
		/// </summary>
		public bool Remove( T item )
		{
			int index = this.IndexOf( item );
			if ( index < 0 )
				return false;

			_list.RemoveAt( index );
			return true;
		}

		/// <summary>
		/// Removes the slot at the index.
		/// </summary>
		public void RemoveAt( int index )
		{
			_list.RemoveAt( index );
		}

		/// <summary>
		/// Enumerates the live items.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			for ( int i = 0; i < _list.Count; i++ )
			{
				T item = this[i];
				if ( item != null )
					yield return item;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
