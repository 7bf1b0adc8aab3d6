/*
 * The explicit positions of a field layout's items, keyed by field item. Positions of items in a
 * field group are relative to the group; the flattened info adds the origins of the enclosing
 * groups (and, for the header, the row or column the group's label takes), cached until the
 * positions change. A dropped item makes room in its new row (column when the cells are arranged
 * top to bottom): the siblings between its old place and the new one move over toward the old one.
 * Overlapping siblings are resolved in favour of the item placed last: the others move past the
 * far end of their siblings along the layout's orientation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	#region LayoutInfo

	/// <summary>
	/// Holds an <see cref="ItemLayoutInfo"/> for field items of a <see cref="FieldLayout"/>.
	/// </summary>
	internal class LayoutInfo
	{
		#region Member Variables

		private readonly FieldLayout _fieldLayout;
		private readonly Dictionary<FieldItem, ItemLayoutInfo> _items = new Dictionary<FieldItem, ItemLayoutInfo>();

		// flattened infos of the cells [0] and of the header [1]; null while dirty
		private Dictionary<FieldItem, ItemLayoutInfo>[] _flattened;
		private bool _hasFieldGroups;

		#endregion //Member Variables

		#region Constructor

		internal LayoutInfo( FieldLayout fieldLayout )
		{
			GridUtilities.ValidateNotNull( fieldLayout, "fieldLayout" );

			_fieldLayout = fieldLayout;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Number of field items with an info.
		/// </summary>
		internal int Count
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// Returns the info of the field item or null.
		/// </summary>
		internal ItemLayoutInfo this[FieldItem fieldItem]
		{
			get
			{
				ItemLayoutInfo info;
				return fieldItem != null && _items.TryGetValue( fieldItem, out info ) ? info : null;
			}
		}

		#endregion //Properties

		#region Methods

		#region Add / ContainsKey / TryGetValue

		/// <summary>
		/// Adds (or replaces) the info of the field item.
		/// </summary>
		internal void Add( FieldItem fieldItem, ItemLayoutInfo info )
		{
			_items[fieldItem] = info;
			this.DirtyFlattenedInfo();
		}

		/// <summary>
		/// Returns true when the field item has an info.
		/// </summary>
		internal bool ContainsKey( FieldItem fieldItem )
		{
			return _items.ContainsKey( fieldItem );
		}

		/// <summary>
		/// Gets the info of the field item, if it has one.
		/// </summary>
		internal bool TryGetValue( FieldItem fieldItem, out ItemLayoutInfo info )
		{
			return _items.TryGetValue( fieldItem, out info );
		}

		#endregion //Add / ContainsKey / TryGetValue

		#region Create

		/// <summary>
		/// Creates an info holding the current positions of the field layout's items shown in the cell area; hidden
		/// items take none, so that shown again they find free cells.
		/// </summary>
		internal static LayoutInfo Create( FieldLayout fieldLayout )
		{
			LayoutInfo li = new LayoutInfo( fieldLayout );

			foreach ( FieldItem fieldItem in fieldLayout.FieldItems.GetFieldItems( true, true, true ) )
			{
				if ( fieldItem.IsVisibleInCellArea )
					li._items[fieldItem] = ItemLayoutInfo.Create( fieldItem, fieldItem.ActualPosition );
			}

			li._hasFieldGroups = fieldLayout.FieldItems.GetCount( false, true, false ) > 0;

			return li;
		}

		#endregion //Create

		#region DirtyFlattenedInfo

		/// <summary>
		/// Discards the cached flattened infos.
		/// </summary>
		internal void DirtyFlattenedInfo()
		{
			_flattened = null;
		}

		#endregion //DirtyFlattenedInfo

		#region EnsureItemDoesntOverlap

		/// <summary>
		/// Moves the siblings that share a grid cell with the field item past the far end of their siblings.
		/// </summary>
		internal bool EnsureItemDoesntOverlap( FieldItem fieldItem )
		{
			ItemLayoutInfo info = this[fieldItem];

			if ( info == null )
				return false;

			bool moved = false;

			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in _items.ToList() )
			{
				if ( entry.Key != fieldItem
					&& entry.Key.ParentFieldGroup == fieldItem.ParentFieldGroup
					&& entry.Value.Intersects( info ) )
				{
					this.MoveAfterSiblings( entry.Key, entry.Value );
					moved = true;
				}
			}

			if ( moved )
				this.DirtyFlattenedInfo();

			return moved;
		}

		#endregion //EnsureItemDoesntOverlap

		#region EnsureItemsDontOverlap

		/// <summary>
		/// Resolves all overlaps, keeping the items placed last where they are; returns true when an item moved.
		/// </summary>
		internal bool EnsureItemsDontOverlap()
		{
			bool moved = false;
			List<KeyValuePair<FieldItem, ItemLayoutInfo>> placed = new List<KeyValuePair<FieldItem, ItemLayoutInfo>>();

			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in _items.OrderByDescending( e => e.Value._explicitSetPositionTimeStamp ).ToList() )
			{
				if ( placed.Any( p => p.Key.ParentFieldGroup == entry.Key.ParentFieldGroup && p.Value.Intersects( entry.Value ) ) )
				{
					this.MoveAfterSiblings( entry.Key, entry.Value );
					moved = true;
				}

				placed.Add( entry );
			}

			if ( moved )
				this.DirtyFlattenedInfo();

			return moved;
		}

		#endregion //EnsureItemsDontOverlap

		#region FinalizeArrangement

		/// <summary>
		/// Called once the positions are set: remembers whether the layout has field groups, whose
		/// children's positions then need flattening.
		/// </summary>
		internal void FinalizeArrangement( bool hasFieldGroups )
		{
			_hasFieldGroups = hasFieldGroups;
			this.DirtyFlattenedInfo();
		}

		#endregion //FinalizeArrangement

		#region FlipFieldPositions

		/// <summary>
		/// Swaps rows and columns of every info.
		/// </summary>
		internal void FlipFieldPositions()
		{
			foreach ( ItemLayoutInfo info in _items.Values )
			{
				int row = info.Row, rowSpan = info.RowSpan;

				info.Row = info.Column;
				info.RowSpan = info.ColumnSpan;
				info.Column = row;
				info.ColumnSpan = rowSpan;
			}

			this.DirtyFlattenedInfo();
		}

		#endregion //FlipFieldPositions

		#region GetFlattenedFieldInfo

		/// <summary>
		/// Returns the position of the field item in the field layout's grid (rather than in its
		/// group's), or null when it has no info.
		/// </summary>
		internal ItemLayoutInfo GetFlattenedFieldInfo( FieldItem fieldItem, bool isHeader )
		{
			ItemLayoutInfo info = this[fieldItem];

			if ( info == null || !_hasFieldGroups )
				return info;

			if ( _flattened == null )
				_flattened = new Dictionary<FieldItem, ItemLayoutInfo>[2];

			int index = isHeader ? 1 : 0;

			if ( _flattened[index] == null )
				_flattened[index] = new Dictionary<FieldItem, ItemLayoutInfo>();

			ItemLayoutInfo flat;

			if ( !_flattened[index].TryGetValue( fieldItem, out flat ) )
			{
				flat = info.Clone();

				ItemLayoutInfo groupInfo = this.GetFlattenedFieldInfo( fieldItem.ParentFieldGroup, isHeader );

				if ( groupInfo != null )
				{
					flat.Column += groupInfo.Column;
					flat.Row += groupInfo.Row;
					flat._fixedLocation = groupInfo._fixedLocation;

					// in the header the group's label takes the first row (column when horizontal) of the group
					if ( isHeader )
					{
						if ( _fieldLayout.IsHorizontal )
							flat.Column++;
						else
							flat.Row++;
					}
				}

				_flattened[index][fieldItem] = flat;
			}

			return flat;
		}

		#endregion //GetFlattenedFieldInfo

		#region Intersects

		/// <summary>
		/// Returns true when the range starting at origin with span items shares an index with the
		/// range starting at start with count items.
		/// </summary>
		internal static bool Intersects( int origin, int span, int start, int count )
		{
			return origin < start + count && start < origin + span;
		}

		#endregion //Intersects

		#region MakeRoom

		/// <summary>
		/// Makes room for the field item at the position in the row (column when the cells are arranged top to bottom) of
		/// the position: the siblings from its place in that row up to the position move over by its span toward that
		/// place; with no place in that row, the siblings at or after the position move on.
		/// </summary>
		internal void MakeRoom( FieldItem fieldItem, FieldPosition position )
		{
			bool leftToRight = _fieldLayout.AutoArrangeCellsResolved != AutoArrangeCells.TopToBottom;
			int row = leftToRight ? position.Row : position.Column;
			int to = leftToRight ? position.Column : position.Row;
			int span = leftToRight ? position.ColumnSpan : position.RowSpan;
			ItemLayoutInfo info = this[fieldItem];
			int from = info != null && ( leftToRight ? info.Row : info.Column ) == row ? ( leftToRight ? info.Column : info.Row ) : int.MaxValue;

			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in _items )
			{
				ItemLayoutInfo other = entry.Value;
				int start = leftToRight ? other.Column : other.Row;

				if ( entry.Key == fieldItem || entry.Key.ParentFieldGroup != fieldItem.ParentFieldGroup || ( leftToRight ? other.Row : other.Column ) != row )
					continue;

				int delta = from < to
					? ( start > from && start <= to ? -span : 0 )
					: ( start >= to && start < from ? span : 0 );

				if ( leftToRight )
					other.Column += delta;
				else
					other.Row += delta;
			}

			this.DirtyFlattenedInfo();
		}

		#endregion //MakeRoom

		#region Merge

		/// <summary>
		/// Takes the infos of the other layout info: all of them when replaceExisting, else only those of field items without one.
		/// </summary>
		internal void Merge( LayoutInfo other, bool replaceExisting )
		{
			if ( other == null || other == this )
				return;

			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in other._items )
			{
				if ( replaceExisting || !_items.ContainsKey( entry.Key ) )
					_items[entry.Key] = entry.Value;
			}

			_hasFieldGroups |= other._hasFieldGroups;
			this.DirtyFlattenedInfo();
		}

		#endregion //Merge

		#region SynchronizeFieldVisibility

		/// <summary>
		/// Gives each field item the visibility recorded in its info.
		/// </summary>
		internal void SynchronizeFieldVisibility()
		{
			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in _items )
			{
				if ( entry.Key.Visibility != entry.Value._visibility )
					entry.Key.SetCurrentValue( FieldItem.VisibilityProperty, entry.Value._visibility );
			}
		}

		#endregion //SynchronizeFieldVisibility

		#region Private Methods

		// places the info past the far end of its siblings: below them when the layout is horizontal, else right of them
		private void MoveAfterSiblings( FieldItem fieldItem, ItemLayoutInfo info )
		{
			bool isHorizontal = _fieldLayout.IsHorizontal;
			int end = 0;

			foreach ( KeyValuePair<FieldItem, ItemLayoutInfo> entry in _items )
			{
				if ( entry.Key != fieldItem && entry.Key.ParentFieldGroup == fieldItem.ParentFieldGroup )
					end = Math.Max( end, isHorizontal ? entry.Value.Row + entry.Value.RowSpan : entry.Value.Column + entry.Value.ColumnSpan );
			}

			if ( isHorizontal )
				info.Row = end;
			else
				info.Column = end;
		}

		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //LayoutInfo
}
