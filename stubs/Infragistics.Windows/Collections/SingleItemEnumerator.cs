// Stand-in for the vendor's Infragistics.Collections library (outside code): only the members part 005 calls.
using System;
using System.Collections;

namespace Infragistics.Collections
{
	/// <summary>
	/// Enumerates a single item (nothing when the item is null), e.g. an element's only logical child.
	/// </summary>
	public class SingleItemEnumerator : IEnumerator
	{
		private object _item;
		private int _position = -1;

		/// <summary>
		/// Creates an enumerator over the item.
		/// </summary>
		public SingleItemEnumerator( object item )
		{
			_item = item;
		}

		/// <summary>
		/// Returns the item once <see cref="MoveNext"/> has returned true.
		/// </summary>
		public object Current
		{
			get
			{
				if ( _position != 0 )
					throw new InvalidOperationException();

				return _item;
			}
		}

		/// <summary>
		/// Advances to the item; returns false after it or when there is none.
		/// </summary>
		public bool MoveNext()
		{
			if ( _position < 1 && _item != null )
				_position++;
			else
				_position = 1;

			return _position == 0;
		}

		/// <summary>
		/// Moves back before the item.
		/// </summary>
		public void Reset()
		{
			_position = -1;
		}
	}
}
