// Stand-in for the vendor's Infragistics core library (outside code): only the members part 005 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infragistics
{
	/// <summary>
	/// General purpose helpers: comparisons, validation, weak references and a stable sort.
	/// </summary>
	public static class CoreUtilities
	{
		#region AreClose

		/// <summary>
		/// Returns true if the two values are equal within a small relative tolerance.
		/// </summary>
		public static bool AreClose( double value1, double value2 )
		{
			if ( value1 == value2 )
				return true;

			double eps = ( Math.Abs( value1 ) + Math.Abs( value2 ) + 10.0 ) * 2.2204460492503131E-16;
			double delta = value1 - value2;
			return -eps < delta && eps > delta;
		}

		#endregion //AreClose

		#region AreEqual

		/// <summary>
		/// Returns true if both lists are null or hold equal items in the same order.
		/// </summary>
		public static bool AreEqual<T>( IList<T> x, IList<T> y )
		{
			if ( x == y )
				return true;

			return x != null && y != null && x.SequenceEqual( y );
		}

		#endregion //AreEqual

		#region CreateComparer

		/// <summary>
		/// Returns an <see cref="IComparer{T}"/> that calls the specified comparison.
		/// </summary>
		public static IComparer<T> CreateComparer<T>( Comparison<T> comparison )
		{
			return Comparer<T>.Create( comparison );
		}

		#endregion //CreateComparer

		#region GetUnderlyingType

		/// <summary>
		/// Returns the underlying type of a nullable type, otherwise the type itself.
		/// </summary>
		public static Type GetUnderlyingType( Type type )
		{
			if ( type == null )
				return null;

			return Nullable.GetUnderlyingType( type ) ?? type;
		}

		#endregion //GetUnderlyingType

		#region GetWeakReferenceTargetSafe

		/// <summary>
		/// Returns the target of the weak reference, or null if the reference is null or its target was collected.
		/// </summary>
		public static object GetWeakReferenceTargetSafe( WeakReference weakReference )
		{
			if ( weakReference == null )
				return null;

			try
			{
				return weakReference.Target;
			}
			catch ( InvalidOperationException )
			{
				return null;
			}
		}

		#endregion //GetWeakReferenceTargetSafe

		#region SortMerge / SortMergeGeneric

		/// <summary>
		/// Sorts the array in place with a stable sort: items the comparer rates equal keep their order.
		/// </summary>
		public static void SortMerge<T>( T[] items, IComparer comparer )
		{
			ValidateNotNull( comparer, "comparer" );
			SortMergeGeneric( items, Comparer<T>.Create( ( x, y ) => comparer.Compare( x, y ) ) );
		}

		/// <summary>
		/// Sorts the array in place with a stable sort: items the comparer rates equal keep their order.
		/// </summary>
		public static void SortMergeGeneric<T>( T[] items, IComparer<T> comparer )
		{
			ValidateNotNull( items, "items" );
			ValidateNotNull( comparer, "comparer" );

			// OrderBy is a stable sort
			Array.Copy( items.OrderBy( item => item, comparer ).ToArray(), items, items.Length );
		}

		#endregion //SortMerge / SortMergeGeneric

		#region ValidateEnum

		/// <summary>
		/// Throws an <see cref="InvalidEnumArgumentException"/> if the value is not defined by the enum type.
		/// </summary>
		public static void ValidateEnum( Type enumType, object value )
		{
			if ( !Enum.IsDefined( enumType, value ) )
				throw new InvalidEnumArgumentException( string.Format( "The value '{0}' is not a valid {1}.", value, enumType.Name ) );
		}

		#endregion //ValidateEnum

		#region ValidateNotNull

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> if the value is null.
		/// </summary>
		public static void ValidateNotNull( object value, string paramName )
		{
			if ( value == null )
				throw new ArgumentNullException( paramName );
		}

		#endregion //ValidateNotNull

		#region TypedList class

		/// <summary>
		/// Exposes a non-generic list as an <see cref="IList{T}"/>; reads and writes go straight to the wrapped list.
		/// </summary>
		public class TypedList<T> : IList<T>
		{
			private IList _list;

			/// <summary>
			/// Wraps the specified list.
			/// </summary>
			public TypedList( IList list )
			{
				ValidateNotNull( list, "list" );
				_list = list;
			}

			/// <summary>
			/// Gets or sets the item at the index.
			/// </summary>
			public T this[int index]
			{
				get { return (T)_list[index]; }
				set { _list[index] = value; }
			}

			/// <summary>
			/// Returns the number of items.
			/// </summary>
			public int Count { get { return _list.Count; } }

			/// <summary>
			/// Returns whether the wrapped list is read-only.
			/// </summary>
			public bool IsReadOnly { get { return _list.IsReadOnly; } }

			/// <summary>
			/// Appends an item.
			/// </summary>
			public void Add( T item )
			{
				_list.Add( item );
			}

			/// <summary>
			/// Removes all items.
			/// </summary>
			public void Clear()
			{
				_list.Clear();
			}

			/// <summary>
			/// Returns whether the item is in the list.
			/// </summary>
			public bool Contains( T item )
			{
				return _list.Contains( item );
			}

			/// <summary>
			/// Copies the items to the array.
			/// </summary>
			public void CopyTo( T[] array, int arrayIndex )
			{
				_list.CopyTo( array, arrayIndex );
			}

			/// <summary>
			/// Returns the index of the item or -1.
			/// </summary>
			public int IndexOf( T item )
			{
				return _list.IndexOf( item );
			}

			/// <summary>
			/// Inserts an item at the index.
			/// </summary>
			public void Insert( int index, T item )
			{
				_list.Insert( index, item );
			}

			/// <summary>
			/// Removes the item; returns false if it was not in the list.
			/// </summary>
			public bool Remove( T item )
			{
				int index = _list.IndexOf( item );
				if ( index < 0 )
					return false;

				_list.RemoveAt( index );
				return true;
			}

			/// <summary>
			/// Removes the item at the index.
			/// </summary>
			public void RemoveAt( int index )
			{
				_list.RemoveAt( index );
			}

			/// <summary>
			/// Enumerates the items.
			/// </summary>
			public IEnumerator<T> GetEnumerator()
			{
				foreach ( object item in _list )
					yield return (T)item;
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		#endregion //TypedList class
	}
}
