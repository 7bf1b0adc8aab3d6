/*
 * The grid bag layout of a field layout's labels (header) or cells (records). Each item in the
 * layout gets a CellLayoutItem at the field's grid position (its overall label or cell position
 * when the template generator set one), with the field's auto-fit weights; the template grid's
 * constraining column and row definitions are added as items of their own. The items are rebuilt
 * when the field layout's layout manager version changes and the cached extents are dropped when
 * its grid column width version changes (bumped with its layout item version and on each size
 * change). On top of the grid bag it answers the resizing questions: how far an item may shrink or
 * grow, the sizes a resize or an auto-size gives the items, and it applies new sizes to the items
 * (for the record it belongs to, or to the fields).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldGridBagLayoutManager

	/// <summary>
	/// Arranges the label or cell items of a <see cref="FieldLayout"/> in a grid of columns and rows.
	/// </summary>
	internal class FieldGridBagLayoutManager : GridBagLayoutManager
	{
		#region ItemConstraint

		// the position of a field's label or cell in the field layout's grid
		private class ItemConstraint : IGridBagConstraint
		{
			private readonly FieldItem _field;
			private readonly bool _isLabel;

			internal ItemConstraint( FieldItem field, bool isLabel )
			{
				_field = field;
				_isLabel = isLabel;
			}

			private FieldPosition Position
			{
				get
				{
					Field cellField = _field as Field;
					FieldPosition? overall = _isLabel ? _field.OverallLabelPosition : cellField != null ? cellField.OverallCellPosition : null;

					if ( overall != null )
						return overall.Value;

					GridBagConstraint gc = _field.LayoutConstraint;
					return new FieldPosition( gc.Column, gc.Row, gc.ColumnSpan, gc.RowSpan );
				}
			}

			private float GetWeight( bool weightX )
			{
				FieldLayout fl = _field.Owner;

				return fl != null ? _field.GetAutoFitWeight( !_isLabel, weightX, fl.AutoFitModeResolved ) : 0f;
			}

			public int Column { get { return this.Position.Column; } }
			public int ColumnSpan { get { return this.Position.ColumnSpan; } }
			public int Row { get { return this.Position.Row; } }
			public int RowSpan { get { return this.Position.RowSpan; } }
			public float ColumnWeight { get { return this.GetWeight( true ); } }
			public float RowWeight { get { return this.GetWeight( false ); } }
			public HorizontalAlignment HorizontalAlignment { get { return HorizontalAlignment.Stretch; } }
			public VerticalAlignment VerticalAlignment { get { return VerticalAlignment.Stretch; } }
			public Thickness Margin { get { return new Thickness(); } }
		}

		#endregion //ItemConstraint

		#region Member Variables

		private readonly FieldLayout _fieldLayout;
		private readonly LayoutManagerType _type;
		private Record _record;
		private VirtualizingDataRecordCellPanel _cellPanel;

		// the items by field, label [1] and cell [0]
		private Dictionary<FieldItem, CellLayoutItem[]> _items = new Dictionary<FieldItem, CellLayoutItem[]>();
		private int _verifiedLayoutManagerVersion = -1;
		private int _verifiedGridColumnWidthVersion = -1;

		private Rect? _cachedDimensionsRect;
		private GridBagLayoutItemDimensionsCollection _cachedDimensions;

		#endregion //Member Variables

		#region Constructor

		internal FieldGridBagLayoutManager( FieldLayout fieldLayout, LayoutManagerType type )
		{
			GridUtilities.ValidateNotNull( fieldLayout, "fieldLayout" );

			_fieldLayout = fieldLayout;
			_type = type;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The panel whose cached dimensions are in use while a resize is calculated, or null.
		/// </summary>
		internal VirtualizingDataRecordCellPanel CellPanel
		{
			get { return _cellPanel; }
		}

		/// <summary>
		/// Widths of the columns at the items' preferred sizes.
		/// </summary>
		internal double[] ColumnWidths
		{
			get { return GetExtents( this.GetPreferredDimensions().ColumnDims ); }
		}

		/// <summary>
		/// The field layout whose items are arranged.
		/// </summary>
		internal FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		/// <summary>
		/// The record this manager belongs to (sizes set on its items then apply to the record only), or null.
		/// </summary>
		internal Record Record
		{
			get { return _record; }
			set { _record = value; }
		}

		/// <summary>
		/// Heights of the rows at the items' preferred sizes.
		/// </summary>
		internal double[] RowHeights
		{
			get { return GetExtents( this.GetPreferredDimensions().RowDims ); }
		}

		#endregion //Properties

		#region Methods

		#region CalculatePreferredSize

		/// <summary>
		/// Returns the size the items need at their preferred sizes.
		/// </summary>
		internal Size CalculatePreferredSize()
		{
			this.EnsureItems();

			return this.CalculatePreferredSize( CalcSizeLayoutContainer.Instance, null );
		}

		#endregion //CalculatePreferredSize

		#region Clone

		/// <summary>
		/// Returns a manager of the same items whose sizes can be set independently (for a record).
		/// </summary>
		internal FieldGridBagLayoutManager Clone()
		{
			FieldGridBagLayoutManager clone = new FieldGridBagLayoutManager( _fieldLayout, _type );
			clone.ExpandToFitWidth = this.ExpandToFitWidth;
			clone.ExpandToFitHeight = this.ExpandToFitHeight;

			return clone;
		}

		#endregion //Clone

		#region ConvertLayoutItems

		/// <summary>
		/// Returns the items as layout items (null for null).
		/// </summary>
		internal static IList<ILayoutItem> ConvertLayoutItems( IList<FieldLayoutItemBase> items )
		{
			return items != null ? items.Cast<ILayoutItem>().ToList() : null;
		}

		#endregion //ConvertLayoutItems

		#region GetLayoutItem

		/// <summary>
		/// Returns the label or cell item of the field, or null when the manager has none.
		/// </summary>
		internal FieldLayoutItemBase GetLayoutItem( FieldItem field, bool isLabel )
		{
			this.EnsureItems();

			CellLayoutItem[] items;

			return field != null && _items.TryGetValue( field, out items ) ? items[isLabel ? 1 : 0] : null;
		}

		#endregion //GetLayoutItem

		#region GetLayoutItemDimensionsCached

		/// <summary>
		/// Returns the column and row edges within the bounds of the context, calculated once until the layout is invalidated.
		/// </summary>
		internal GridBagLayoutItemDimensionsCollection GetLayoutItemDimensionsCached( ILayoutContainer container, object containerContext )
		{
			this.EnsureItems();

			Rect bounds = container.GetBounds( containerContext );

			if ( _cachedDimensions == null || _cachedDimensionsRect != bounds )
			{
				_cachedDimensions = this.GetLayoutItemDimensions( container, containerContext );
				_cachedDimensionsRect = bounds;
			}

			return _cachedDimensions;
		}

		#endregion //GetLayoutItemDimensionsCached

		#region GetResizeRange

		/// <summary>
		/// Returns how far the item can shrink (left, top) and grow (right, bottom) within the
		/// container: down to its minimum, up to its maximum, and under auto-fit no further than
		/// the tracks after it extend. Items resized along with it narrow the range the same way.
		/// </summary>
		internal void GetResizeRange( ILayoutContainer container, object containerContext, FieldLayoutItemBase item,
			out double leftExtent, out double rightExtent, out double topExtent, out double bottomExtent,
			bool autoFitWidth, bool autoFitHeight, IList<ILayoutItem> resizeItems )
		{
			GridBagLayoutItemDimensionsCollection dims = this.GetLayoutItemDimensions( container, containerContext );

			leftExtent = rightExtent = topExtent = bottomExtent = double.PositiveInfinity;

			List<ILayoutItem> items = new List<ILayoutItem>();
			items.Add( item );

			if ( resizeItems != null )
				items.AddRange( resizeItems );

			foreach ( ILayoutItem layoutItem in items )
			{
				Rect rect = this.GetItemRect( dims, layoutItem );
				Size min = layoutItem.MinimumSize, max = layoutItem.MaximumSize;

				leftExtent = Math.Min( leftExtent, Math.Max( 0, rect.Width - min.Width ) );
				rightExtent = Math.Min( rightExtent, Math.Max( 0, max.Width - rect.Width ) );
				topExtent = Math.Min( topExtent, Math.Max( 0, rect.Height - min.Height ) );
				bottomExtent = Math.Min( bottomExtent, Math.Max( 0, max.Height - rect.Height ) );

				if ( autoFitWidth )
					rightExtent = Math.Min( rightExtent, Math.Max( 0, dims.ColumnDims[dims.ColumnDims.Length - 1] - rect.Right ) );

				if ( autoFitHeight )
					bottomExtent = Math.Min( bottomExtent, Math.Max( 0, dims.RowDims[dims.RowDims.Length - 1] - rect.Bottom ) );
			}
		}

		#endregion //GetResizeRange

		#region InitializePanelReference

		/// <summary>
		/// Sets (or with null clears) the panel in use while a resize is calculated.
		/// </summary>
		internal void InitializePanelReference( VirtualizingDataRecordCellPanel panel )
		{
			_cellPanel = panel;
		}

		#endregion //InitializePanelReference

		#region InvalidateLayout

		/// <summary>
		/// Discards the cached extents and dimensions.
		/// </summary>
		public override void InvalidateLayout()
		{
			base.InvalidateLayout();

			_cachedDimensions = null;
			_cachedDimensionsRect = null;
		}

		#endregion //InvalidateLayout

		#region PerformAutoSize

		/// <summary>
		/// Returns the sizes that give the items their preferred (content) sizes within their
		/// minimum and maximum; a dimension not asked for keeps the current size. The sizes are kept
		/// within the items' minimums, so no minimum is reported as overridden (the dictionaries stay null).
		/// </summary>
		internal Dictionary<ILayoutItem, Size> PerformAutoSize( ILayoutContainer container, object containerContext,
			Dictionary<ILayoutItem, Size> preferredSizes, bool autoFitWidth, bool autoFitHeight,
			ref Dictionary<ILayoutItem, bool> widthMinWidthOverridden, ref Dictionary<ILayoutItem, bool> heightMinHeightOverridden,
			bool width, bool height )
		{
			GridBagLayoutItemDimensionsCollection dims = this.GetLayoutItemDimensions( container, containerContext );
			Dictionary<ILayoutItem, Size> newSizes = new Dictionary<ILayoutItem, Size>();

			if ( preferredSizes == null )
				return newSizes;

			foreach ( KeyValuePair<ILayoutItem, Size> entry in preferredSizes )
			{
				ILayoutItem item = entry.Key;
				Rect rect = this.GetItemRect( dims, item );
				Size min = item.MinimumSize, max = item.MaximumSize;

				double w = width && !double.IsNaN( entry.Value.Width ) ? Clamp( entry.Value.Width, min.Width, max.Width ) : rect.Width;
				double h = height && !double.IsNaN( entry.Value.Height ) ? Clamp( entry.Value.Height, min.Height, max.Height ) : rect.Height;

				newSizes[item] = new Size( w, h );
			}

			return newSizes;
		}

		/// <summary>
		/// Returns the sizes that give the items their preferred (content) sizes in both dimensions.
		/// </summary>
		internal Dictionary<ILayoutItem, Size> PerformAutoSize( ILayoutContainer container, object containerContext,
			Dictionary<ILayoutItem, Size> preferredSizes, bool autoFitWidth, bool autoFitHeight,
			out Dictionary<ILayoutItem, bool> needMinContainerMappings, out Dictionary<ILayoutItem, bool> needMaxContainerMappings )
		{
			needMinContainerMappings = null;
			needMaxContainerMappings = null;

			return this.PerformAutoSize( container, containerContext, preferredSizes, autoFitWidth, autoFitHeight,
				ref needMinContainerMappings, ref needMaxContainerMappings, true, true );
		}

		#endregion //PerformAutoSize

		#region ResizeItem

		/// <summary>
		/// Returns the sizes the item and the items resized along with it take when the item's
		/// current size changes by the deltas, each kept within its minimum and maximum (so no
		/// minimum is reported as overridden).
		/// </summary>
		internal Dictionary<ILayoutItem, Size> ResizeItem( ILayoutContainer container, object containerContext, FieldLayoutItemBase item,
			double deltaX, double deltaY, bool autoFitWidth, bool autoFitHeight, IList<ILayoutItem> resizeItems,
			ref Dictionary<ILayoutItem, bool> widthMinWidthOverridden, ref Dictionary<ILayoutItem, bool> heightMinHeightOverridden )
		{
			GridBagLayoutItemDimensionsCollection dims = this.GetLayoutItemDimensions( container, containerContext );
			Dictionary<ILayoutItem, Size> newSizes = new Dictionary<ILayoutItem, Size>();

			List<ILayoutItem> items = new List<ILayoutItem>();
			items.Add( item );

			if ( resizeItems != null )
				items.AddRange( resizeItems.Where( i => i != item ) );

			foreach ( ILayoutItem layoutItem in items )
			{
				Rect rect = this.GetItemRect( dims, layoutItem );
				Size min = layoutItem.MinimumSize, max = layoutItem.MaximumSize;

				newSizes[layoutItem] = new Size(
					Clamp( rect.Width + deltaX, min.Width, max.Width ),
					Clamp( rect.Height + deltaY, min.Height, max.Height ) );
			}

			return newSizes;
		}

		#endregion //ResizeItem

		#region ResizeItems

		/// <summary>
		/// Gives the items their new widths (resizeInXAxis) or heights with the size type; the
		/// sizes apply to the record when this manager belongs to one, else to the fields. Returns
		/// false when there was nothing to apply.
		/// </summary>
		internal bool ResizeItems( Dictionary<ILayoutItem, Size> newSizes, bool resizeInXAxis, Record record, bool addToUndo,
			ItemSizeType sizeType, Dictionary<ILayoutItem, bool> minOverridden )
		{
			bool resized = false;

			if ( newSizes != null )
			{
				foreach ( KeyValuePair<ILayoutItem, Size> entry in newSizes )
				{
					FieldLayoutItemBase item = entry.Key as FieldLayoutItemBase;

					if ( item == null )
						continue;

					if ( resizeInXAxis )
						item.SetPreferredWidth( entry.Value.Width, sizeType );
					else
						item.SetPreferredHeight( entry.Value.Height, sizeType );

					resized = true;
				}
			}

			if ( resized )
				this.InvalidateLayout();

			return resized;
		}

		#endregion //ResizeItems

		#region VerifyLayout

		/// <summary>
		/// Rebuilds the items when the field layout's items or positions changed (arranging the
		/// fields again first when the template generator was invalidated) and drops the cached
		/// extents when sizes changed.
		/// </summary>
		internal void VerifyLayout()
		{
			_fieldLayout.VerifyStyleGeneratorTemplates();

			this.ExpandToFitWidth = _fieldLayout.IsGridBagAutoFitWidth;
			this.ExpandToFitHeight = _fieldLayout.IsGridBagAutoFitHeight;

			if ( _verifiedLayoutManagerVersion != _fieldLayout.LayoutManagerVersion )
				this.BuildItems();

			// the field layout bumps this version with its layout item version, and alone on a size change
			if ( _verifiedGridColumnWidthVersion != _fieldLayout.GridColumnWidthVersion )
			{
				_verifiedGridColumnWidthVersion = _fieldLayout.GridColumnWidthVersion;
				this.InvalidateLayout();
			}
		}

		#endregion //VerifyLayout

		#region Private Methods

		private void AddItem( FieldItem field, bool isLabel, Dictionary<FieldItem, CellLayoutItem[]> oldItems )
		{
			CellLayoutItem[] items;

			if ( !_items.TryGetValue( field, out items ) )
				_items[field] = items = new CellLayoutItem[2];

			int index = isLabel ? 1 : 0;
			CellLayoutItem[] oldPair;

			// keep the existing item (and the sizes set on it for the record)
			items[index] = oldItems.TryGetValue( field, out oldPair ) && oldPair[index] != null
				? oldPair[index]
				: new CellLayoutItem( this, field, isLabel ? (FieldLayoutItemBase)field.LabelLayoutItem : field.CellLayoutItem );

			this.LayoutItems.Add( items[index], new ItemConstraint( field, isLabel ) );
		}

		private void BuildItems()
		{
			_verifiedLayoutManagerVersion = _fieldLayout.LayoutManagerVersion;

			Dictionary<FieldItem, CellLayoutItem[]> oldItems = _items;
			_items = new Dictionary<FieldItem, CellLayoutItem[]>();
			this.LayoutItems.Clear();

			LabelLocation labelLocation = _fieldLayout.LabelLocationResolved;
			bool useCellPresenters = _fieldLayout.UseCellPresenters;

			foreach ( FieldItem field in _fieldLayout.GetAllFieldItems( false, true, true ) )
			{
				if ( !field.IsInLayout )
					continue;

				if ( _type == LayoutManagerType.Header )
				{
					if ( labelLocation == LabelLocation.SeparateHeader )
						this.AddItem( field, true, oldItems );
				}
				else if ( field is Field )
				{
					this.AddItem( field, false, oldItems );

					// labels in the cells have grid cells of their own unless a cell presenter holds label and value
					if ( labelLocation == LabelLocation.InCells && !useCellPresenters )
						this.AddItem( field, true, oldItems );
				}
			}

			Internal.TemplateDataRecordCache cache = _fieldLayout.TemplateDataRecordCache;

			foreach ( GridDefinitionLayoutItem item in cache.GridColumnLayoutItems.Concat( cache.GridRowLayoutItems ) )
				this.LayoutItems.Add( item, item );

			this.InvalidateLayout();
		}

		private static double Clamp( double value, double min, double max )
		{
			return Math.Max( min, Math.Min( max, value ) );
		}

		private void EnsureItems()
		{
			if ( _verifiedLayoutManagerVersion < 0 )
				this.VerifyLayout();
		}

		private static double[] GetExtents( double[] edges )
		{
			double[] extents = new double[Math.Max( 0, edges.Length - 1 )];

			for ( int i = 0; i < extents.Length; i++ )
				extents[i] = edges[i + 1] - edges[i];

			return extents;
		}

		// the rectangle of the tracks the item spans
		private Rect GetItemRect( GridBagLayoutItemDimensionsCollection dims, ILayoutItem item )
		{
			IGridBagConstraint gc = this.LayoutItems.GetConstraint( item ) as IGridBagConstraint ?? item as IGridBagConstraint;

			if ( gc == null || dims.ColumnDims.Length < 2 || dims.RowDims.Length < 2 )
				return new Rect( item.PreferredSize );

			int column = Math.Min( Math.Max( gc.Column, 0 ), dims.ColumnDims.Length - 2 );
			int row = Math.Min( Math.Max( gc.Row, 0 ), dims.RowDims.Length - 2 );
			int columnEnd = Math.Min( column + Math.Max( gc.ColumnSpan, 1 ), dims.ColumnDims.Length - 1 );
			int rowEnd = Math.Min( row + Math.Max( gc.RowSpan, 1 ), dims.RowDims.Length - 1 );

			return new Rect( dims.ColumnDims[column], dims.RowDims[row],
				dims.ColumnDims[columnEnd] - dims.ColumnDims[column],
				dims.RowDims[rowEnd] - dims.RowDims[row] );
		}

		private GridBagLayoutItemDimensionsCollection GetPreferredDimensions()
		{
			Size size = this.CalculatePreferredSize();

			return this.GetLayoutItemDimensionsCached( CalcSizeLayoutContainer.Instance, new Rect( size ) );
		}

		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //FieldGridBagLayoutManager
}
