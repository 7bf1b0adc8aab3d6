// Stand-in for the vendor's Infragistics.Collections library (outside code): only the members part 005 calls.
// A plain list with null slots; it keeps no scroll-count index.
using System.Collections;

namespace Infragistics.Collections
{
	/// <summary>
	/// A list whose slots may be empty (null) until an item is stored in them.
	/// </summary>
	public class SparseArray : CollectionBase
	{
		/// <summary>
		/// Gets or sets the item at the index (null for an empty slot).
		/// </summary>
		public object this[int index]
		{
			get { return this.InnerList[index]; }
			set { this.InnerList[index] = value; }
		}

		/// <summary>
		/// Grows the array to the specified number of slots, adding empty ones.
		/// </summary>
		public void Expand( int newCount )
		{
			while ( this.InnerList.Count < newCount )
				this.InnerList.Add( null );
		}

		/// <summary>
		/// Called when the number of scroll positions an item occupies changed. This array keeps no cached scroll
		/// counts, so there is nothing to recompute.
		/// </summary>
		public virtual void NotifyItemScrollCountChanged( object item )
		{
		}
	}
}
