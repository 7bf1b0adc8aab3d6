// Stand-in for the vendor's Infragistics.Controls.Layouts.Primitives library (outside code): only the members part 005 calls.
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Controls.Layouts.Primitives
{
	#region ILayoutItem

	/// <summary>
	/// An item arranged by a layout manager.
	/// </summary>
	public interface ILayoutItem
	{
		/// <summary>Largest size the item may take.</summary>
		Size MaximumSize { get; }

		/// <summary>Smallest size the item may take.</summary>
		Size MinimumSize { get; }

		/// <summary>Size the item would like.</summary>
		Size PreferredSize { get; }

		/// <summary>A collapsed item takes no space.</summary>
		Visibility Visibility { get; }
	}

	#endregion //ILayoutItem

	#region IAutoSizeLayoutItem

	/// <summary>
	/// Implemented by a layout item whose extent follows its content.
	/// </summary>
	public interface IAutoSizeLayoutItem
	{
		/// <summary>Whether the height follows the content.</summary>
		bool IsHeightAutoSized { get; }

		/// <summary>Whether the width follows the content.</summary>
		bool IsWidthAutoSized { get; }
	}

	#endregion //IAutoSizeLayoutItem

	#region ILayoutContainer

	/// <summary>
	/// The area a layout manager arranges its items in.
	/// </summary>
	public interface ILayoutContainer
	{
		/// <summary>Returns the rectangle available for the items.</summary>
		Rect GetBounds( object containerContext );

		/// <summary>Receives the rectangle calculated for an item.</summary>
		void PositionItem( ILayoutItem item, Rect rect, object containerContext );
	}

	#endregion //ILayoutContainer

	#region IGridBagConstraint

	/// <summary>
	/// The cell (origin and span), weights, alignment and margin of an item in a grid bag layout.
	/// </summary>
	public interface IGridBagConstraint
	{
		/// <summary>First column of the item.</summary>
		int Column { get; }

		/// <summary>Number of columns the item spans.</summary>
		int ColumnSpan { get; }

		/// <summary>Share of extra width given to the item's columns.</summary>
		float ColumnWeight { get; }

		/// <summary>Horizontal alignment within the cell.</summary>
		HorizontalAlignment HorizontalAlignment { get; }

		/// <summary>Space around the item within the cell.</summary>
		Thickness Margin { get; }

		/// <summary>First row of the item.</summary>
		int Row { get; }

		/// <summary>Number of rows the item spans.</summary>
		int RowSpan { get; }

		/// <summary>Share of extra height given to the item's rows.</summary>
		float RowWeight { get; }

		/// <summary>Vertical alignment within the cell.</summary>
		VerticalAlignment VerticalAlignment { get; }
	}

	#endregion //IGridBagConstraint

	#region GridBagConstraint

	/// <summary>
	/// A settable <see cref="IGridBagConstraint"/>: one column and row, no weight, stretched, no margin by default.
	/// </summary>
	public class GridBagConstraint : IGridBagConstraint
	{
		private int _columnSpan = 1;
		private int _rowSpan = 1;

		/// <summary>First column of the item.</summary>
		public int Column { get; set; }

		/// <summary>Number of columns the item spans (at least 1).</summary>
		public int ColumnSpan
		{
			get { return _columnSpan; }
			set { _columnSpan = value > 0 ? value : 1; }
		}

		/// <summary>First row of the item.</summary>
		public int Row { get; set; }

		/// <summary>Number of rows the item spans (at least 1).</summary>
		public int RowSpan
		{
			get { return _rowSpan; }
			set { _rowSpan = value > 0 ? value : 1; }
		}

		/// <summary>Share of extra width given to the item's columns.</summary>
		public float ColumnWeight { get; set; }

		/// <summary>Share of extra height given to the item's rows.</summary>
		public float RowWeight { get; set; }

		/// <summary>Horizontal alignment within the cell.</summary>
		public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;

		/// <summary>Vertical alignment within the cell.</summary>
		public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;

		/// <summary>Space around the item within the cell.</summary>
		public Thickness Margin { get; set; }

		/// <summary>
		/// Returns a copy of this constraint.
		/// </summary>
		public GridBagConstraint Clone()
		{
			return (GridBagConstraint)this.MemberwiseClone();
		}
	}

	#endregion //GridBagConstraint

	#region CalcSizeLayoutContainer

	/// <summary>
	/// A container used only to calculate sizes: its bounds are the context (a Rect or a Size) and it places nothing.
	/// </summary>
	public class CalcSizeLayoutContainer : ILayoutContainer
	{
		/// <summary>The shared instance.</summary>
		public static readonly CalcSizeLayoutContainer Instance = new CalcSizeLayoutContainer();

		/// <summary>
		/// Returns the context as a rectangle.
		/// </summary>
		public Rect GetBounds( object containerContext )
		{
			if ( containerContext is Rect )
				return (Rect)containerContext;

			if ( containerContext is Size )
				return new Rect( (Size)containerContext );

			return new Rect();
		}

		/// <summary>
		/// Does nothing: sizes are only calculated.
		/// </summary>
		public void PositionItem( ILayoutItem item, Rect rect, object containerContext )
		{
		}
	}

	#endregion //CalcSizeLayoutContainer

	#region LayoutItemsCollection

	/// <summary>
	/// The items of a <see cref="GridBagLayoutManager"/>, each with its constraint, in the order they were added.
	/// </summary>
	public class LayoutItemsCollection : IEnumerable<ILayoutItem>
	{
		private readonly GridBagLayoutManager _owner;
		private readonly List<ILayoutItem> _items = new List<ILayoutItem>();
		private readonly Dictionary<ILayoutItem, object> _constraints = new Dictionary<ILayoutItem, object>();

		internal LayoutItemsCollection( GridBagLayoutManager owner )
		{
			_owner = owner;
		}

		/// <summary>
		/// Adds the item with its constraint (usually an <see cref="IGridBagConstraint"/>).
		/// </summary>
		public void Add( ILayoutItem item, object constraint )
		{
			CoreUtilities.ValidateNotNull( item, "item" );

			if ( !_constraints.ContainsKey( item ) )
				_items.Add( item );

			_constraints[item] = constraint;
			_owner.InvalidateLayout();
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			_items.Clear();
			_constraints.Clear();
			_owner.InvalidateLayout();
		}

		/// <summary>
		/// Returns the constraint the item was added with, or null.
		/// </summary>
		public object GetConstraint( ILayoutItem item )
		{
			object constraint;
			return item != null && _constraints.TryGetValue( item, out constraint ) ? constraint : null;
		}

		/// <summary>
		/// Enumerates the items.
		/// </summary>
		public IEnumerator<ILayoutItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion //LayoutItemsCollection
}
