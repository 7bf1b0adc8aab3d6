/*
 * Base of the generators a view creates for each field layout. GenerateTemplates places the fields
 * of the layout in a grid of rows and columns: a field with a position in the layout's LayoutInfo
 * keeps its cells (all such moved on alike past the near-fixed fields' span) and, when shown and
 * scrollable, stands there; the others follow in order in the free cells along the AutoArrangeCells
 * direction (the fields fixed to the near edge first and those fixed to the far edge after every
 * other field, the primary field first among the rest), and fields collapsed in the cell area are
 * left out of the layout. When a field's fixed location changed, the shown fields first store the
 * places they are shown at. It then tells the layout its row and column counts and whether it has
 * a separate header, builds the template grid whose row and column definitions the record cache
 * reads, and the data templates of the header area (a
 * HeaderPrefixArea beside a HeaderLabelArea holding a panel named HeaderItemGrid) and of
 * the record content area (a DataRecordCellArea holding a panel named ContentItemGrid): a
 * VirtualizingDataRecordCellPanel that
 * creates the labels or cells, or, for the template record the layout measures its fields with, a
 * Grid the record cache fills with placeholders. Invalidating marks all of
 * it stale; it is built again on the next GenerateTemplates. The derived generators give the
 * view-specific defaults: orientation, cell presentation, content alignment and navigation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayoutTemplateGenerator Class

	/// <summary>
	/// Abstract base class for the objects that arrange the fields of a <see cref="FieldLayout"/> and generate the templates of its records.
	/// </summary>
	public abstract class FieldLayoutTemplateGenerator
	{
		#region Private Members

		private FieldLayout _fieldLayout;
		private GridFieldMap _gridFieldMap;
		private Grid _templateGrid;
		private ColumnDefinition _defaultColumnDefinition;
		private RowDefinition _defaultRowDefinition;
		private DataTemplate _headerTemplate;
		private DataTemplate _templateRecordHeaderTemplate;
		private DataTemplate _virtualRecordContentAreaTemplate;
		private DataTemplate _templateRecordContentAreaTemplate;
		private DataTemplate _summaryRecordContentAreaTemplate;
		private bool _areTemplatesValid;
		private bool _isGeneratingTemplates;
		private bool _invalidatedWhileGenerating;
		private int _storedPositionShift;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new generator for the field layout.
		/// </summary>
		protected FieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			_fieldLayout = fieldLayout;
		}

		#endregion //Constructor

		#region Properties

		#region AreRecordsArrangedInRowsAndCols

		/// <summary>
		/// True when the records themselves are arranged in rows and columns (cards).
		/// </summary>
		internal virtual bool AreRecordsArrangedInRowsAndCols
		{
			get { return false; }
		}

		#endregion //AreRecordsArrangedInRowsAndCols

		#region CellPresentation

		/// <summary>
		/// Returns the cell presentation that the generator creates.
		/// </summary>
		public abstract CellPresentation CellPresentation { get; }

		#endregion //CellPresentation

		#region DefaultAutoArrangeCells

		/// <summary>
		/// Gets the default direction in which the cells of a record are arranged.
		/// </summary>
		public abstract AutoArrangeCells DefaultAutoArrangeCells { get; }

		#endregion //DefaultAutoArrangeCells

		#region DefaultAutoArrangePrimaryFieldReservation

		/// <summary>
		/// Gets whether the first cell is reserved for the primary field when the cells are auto-arranged.
		/// </summary>
		protected virtual AutoArrangePrimaryFieldReservation DefaultAutoArrangePrimaryFieldReservation
		{
			get { return AutoArrangePrimaryFieldReservation.ReserveFirstCell; }
		}

		#endregion //DefaultAutoArrangePrimaryFieldReservation

		#region DefaultCellContentAlignment

		/// <summary>
		/// Returns the default alignment for the content of the cells: the label left of the stretched value.
		/// </summary>
		public virtual CellContentAlignment DefaultCellContentAlignment
		{
			get { return CellContentAlignment.LabelLeftOfValueStretch; }
		}

		#endregion //DefaultCellContentAlignment

		#region DefaultColumnDefinition

		/// <summary>
		/// The definition of a column the template grid does not define.
		/// </summary>
		internal ColumnDefinition DefaultColumnDefinition
		{
			get
			{
				this.GenerateTemplates();
				return _defaultColumnDefinition;
			}
		}

		#endregion //DefaultColumnDefinition

		#region DefaultRowDefinition

		/// <summary>
		/// The definition of a row the template grid does not define.
		/// </summary>
		internal RowDefinition DefaultRowDefinition
		{
			get
			{
				this.GenerateTemplates();
				return _defaultRowDefinition;
			}
		}

		#endregion //DefaultRowDefinition

		#region FieldLayout

		/// <summary>
		/// Returns the field layout the generator works for.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		#endregion //FieldLayout

		#region GeneratedHeaderTemplate

		/// <summary>
		/// The template of the header area: a <see cref="HeaderLabelArea"/> holding a <see cref="VirtualizingDataRecordCellPanel"/>
		/// named HeaderItemGrid that creates the labels of the field layout.
		/// </summary>
		internal DataTemplate GeneratedHeaderTemplate
		{
			get
			{
				this.GenerateTemplates();
				return _headerTemplate;
			}
		}

		#endregion //GeneratedHeaderTemplate

		#region GeneratedVirtualRecordContentAreaTemplate

		/// <summary>
		/// The template of the content area of a record: a <see cref="DataRecordCellArea"/> holding a <see cref="VirtualizingDataRecordCellPanel"/>
		/// named ContentItemGrid that creates the cells in view.
		/// </summary>
		internal DataTemplate GeneratedVirtualRecordContentAreaTemplate
		{
			get
			{
				this.GenerateTemplates();
				return _virtualRecordContentAreaTemplate;
			}
		}

		#endregion //GeneratedVirtualRecordContentAreaTemplate

		#region GridFieldMap

		/// <summary>
		/// The map of the fields by row and column, used for cell navigation.
		/// </summary>
		internal GridFieldMap GridFieldMap
		{
			get
			{
				if (_gridFieldMap == null)
					_gridFieldMap = new GridFieldMap(this);

				return _gridFieldMap;
			}
		}

		#endregion //GridFieldMap

		#region HasLogicalOrientation

		/// <summary>
		/// Returns true if the records have a logical orientation that cell navigation follows.
		/// </summary>
		public abstract bool HasLogicalOrientation { get; }

		#endregion //HasLogicalOrientation

		#region IsGeneratingTemplates

		/// <summary>
		/// True while <see cref="GenerateTemplates"/> runs.
		/// </summary>
		internal bool IsGeneratingTemplates
		{
			get { return _isGeneratingTemplates; }
		}

		#endregion //IsGeneratingTemplates

		#region LogicalOrientation

		/// <summary>
		/// Returns the logical orientation of the records.
		/// </summary>
		public abstract Orientation LogicalOrientation { get; }

		#endregion //LogicalOrientation

		#region PrimaryFieldDefaultCellContentAlignment

		/// <summary>
		/// Returns the default alignment for the content of the primary field's cell.
		/// </summary>
		public virtual CellContentAlignment PrimaryFieldDefaultCellContentAlignment
		{
			get { return this.DefaultCellContentAlignment; }
		}

		#endregion //PrimaryFieldDefaultCellContentAlignment

		#region SupportsLabelHeaders

		/// <summary>
		/// Determines if per-column label headers are supported.
		/// </summary>
		public virtual bool SupportsLabelHeaders
		{
			get { return false; }
		}

		#endregion //SupportsLabelHeaders

		#region SummaryRecordContentAreaTemplate

		/// <summary>
		/// The template of the content area of a summary record: a <see cref="SummaryRecordCellArea"/> holding a
		/// <see cref="VirtualizingDataRecordCellPanel"/> named ContentItemGrid that places the summary results under the fields.
		/// </summary>
		internal DataTemplate SummaryRecordContentAreaTemplate
		{
			get
			{
				if (null == _summaryRecordContentAreaTemplate)
					_summaryRecordContentAreaTemplate = CreateTemplate(typeof(SummaryRecordCellArea), typeof(VirtualizingDataRecordCellPanel), "ContentItemGrid");

				return _summaryRecordContentAreaTemplate;
			}
		}

		#endregion //SummaryRecordContentAreaTemplate

		#region TemplateDataRecordContentAreaTemplate

		/// <summary>
		/// The template of the content area of the template record used for measuring: a <see cref="DataRecordCellArea"/> holding a
		/// <see cref="Grid"/> named ContentItemGrid that the record cache fills with a placeholder for each field.
		/// </summary>
		internal DataTemplate TemplateDataRecordContentAreaTemplate
		{
			get
			{
				this.GenerateTemplates();
				return _templateRecordContentAreaTemplate;
			}
		}

		#endregion //TemplateDataRecordContentAreaTemplate

		#region TemplateDataRecordHeaderTemplate

		/// <summary>
		/// The template of the header area of the template record used for measuring: a <see cref="HeaderLabelArea"/> holding a
		/// <see cref="Grid"/> named HeaderItemGrid that the record cache fills with a placeholder for each label.
		/// </summary>
		internal DataTemplate TemplateDataRecordHeaderTemplate
		{
			get
			{
				this.GenerateTemplates();
				return _templateRecordHeaderTemplate;
			}
		}

		#endregion //TemplateDataRecordHeaderTemplate

		#region TemplateGrid

		/// <summary>
		/// A grid with a column and row definition for each generated column and row.
		/// </summary>
		internal Grid TemplateGrid
		{
			get
			{
				this.GenerateTemplates();
				return _templateGrid;
			}
		}

		#endregion //TemplateGrid

		#region UseCellPresenters

		/// <summary>
		/// True when a cell shows its label with its value, i.e. the labels are in the cells and there is no separate header.
		/// </summary>
		internal bool UseCellPresenters
		{
			get { return _fieldLayout.HasSeparateHeader == false && _fieldLayout.LabelLocationResolved == LabelLocation.InCells; }
		}

		#endregion //UseCellPresenters

		#endregion //Properties

		#region Methods

		#region GenerateTemplates

		/// <summary>
		/// Arranges the fields and builds the templates if they are not up to date.
		/// </summary>
		internal void GenerateTemplates()
		{
			FieldLayout fl = _fieldLayout;

			if (_areTemplatesValid || _isGeneratingTemplates || fl == null || !fl.IsInitialized)
				return;

			_isGeneratingTemplates = true;
			_invalidatedWhileGenerating = false;

			// the layout's auto-fit check (OnTemplatesGenerated) reads the record cache
			Internal.TemplateDataRecordCache cache = fl.TemplateDataRecordCache;

			try
			{
				int rowCount, columnCount;

				this.ArrangeFields(out rowCount, out columnCount);

				fl.SetGridCounts(columnCount, rowCount);
				fl.SetHasSeparateHeader(fl.LabelLocationResolved == LabelLocation.SeparateHeader);

				GridLength columnWidth = fl.IsAutoFitWidth ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
				GridLength rowHeight = fl.IsAutoFitHeight ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;

				_templateGrid = new Grid();

				for (int i = 0; i < columnCount; i++)
					_templateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = columnWidth });

				for (int i = 0; i < rowCount; i++)
					_templateGrid.RowDefinitions.Add(new RowDefinition { Height = rowHeight });

				_defaultColumnDefinition = new ColumnDefinition { Width = columnWidth };
				_defaultRowDefinition = new RowDefinition { Height = rowHeight };

				if (_headerTemplate == null)
				{
					_headerTemplate = CreateTemplate(typeof(HeaderLabelArea), typeof(VirtualizingDataRecordCellPanel), "HeaderItemGrid", typeof(HeaderPrefixArea));
					_templateRecordHeaderTemplate = CreateTemplate(typeof(HeaderLabelArea), typeof(Grid), "HeaderItemGrid");
					_virtualRecordContentAreaTemplate = CreateTemplate(typeof(DataRecordCellArea), typeof(VirtualizingDataRecordCellPanel), "ContentItemGrid");
					_templateRecordContentAreaTemplate = CreateTemplate(typeof(DataRecordCellArea), typeof(Grid), "ContentItemGrid");
				}

				if (_gridFieldMap != null)
					_gridFieldMap.ResetMap();

				_areTemplatesValid = !_invalidatedWhileGenerating;
			}
			finally
			{
				_isGeneratingTemplates = false;
			}

			// the presenter regenerates the templates on request once there are any
			if (fl.DataPresenter != null)
				fl.DataPresenter.OnFieldLayoutTemplateGeneration();

			fl.OnTemplatesGenerated();
		}

		#endregion //GenerateTemplates

		#region GetCellAreaColumnDefinitions

		/// <summary>
		/// Returns new column definitions like those of the template grid.
		/// </summary>
		internal ColumnDefinition[] GetCellAreaColumnDefinitions()
		{
			Grid grid = this.TemplateGrid;
			int count = grid == null ? 0 : grid.ColumnDefinitions.Count;
			ColumnDefinition[] definitions = new ColumnDefinition[count];

			// a definition belongs to one grid only, so copies are returned
			for (int i = 0; i < count; i++)
				definitions[i] = new ColumnDefinition { Width = grid.ColumnDefinitions[i].Width };

			return definitions;
		}

		#endregion //GetCellAreaColumnDefinitions

		#region GetCellAreaRowDefinitions

		/// <summary>
		/// Returns new row definitions like those of the template grid.
		/// </summary>
		internal RowDefinition[] GetCellAreaRowDefinitions()
		{
			Grid grid = this.TemplateGrid;
			int count = grid == null ? 0 : grid.RowDefinitions.Count;
			RowDefinition[] definitions = new RowDefinition[count];

			for (int i = 0; i < count; i++)
				definitions[i] = new RowDefinition { Height = grid.RowDefinitions[i].Height };

			return definitions;
		}

		#endregion //GetCellAreaRowDefinitions

		#region GetRecordNavigationDirectionFromCellNavigationDirection

		/// <summary>
		/// Gets the direction of the record to move to when cell navigation leaves a record in the given direction.
		/// </summary>
		public abstract PanelNavigationDirection GetRecordNavigationDirectionFromCellNavigationDirection(PanelNavigationDirection cellNavigationDirection);

		#endregion //GetRecordNavigationDirectionFromCellNavigationDirection

		#region InvalidateGeneratedTemplates

		/// <summary>
		/// Marks the arrangement and the templates stale; with regenerateTemplates the data templates are created anew too.
		/// </summary>
		internal void InvalidateGeneratedTemplates(bool regenerateTemplates = true)
		{
			_areTemplatesValid = false;

			if (_isGeneratingTemplates)
				_invalidatedWhileGenerating = true;

			if (regenerateTemplates)
				_headerTemplate = _templateRecordHeaderTemplate = _virtualRecordContentAreaTemplate = _templateRecordContentAreaTemplate = null;

			if (_gridFieldMap != null)
				_gridFieldMap.ResetMap();
		}

		#endregion //InvalidateGeneratedTemplates

		#region ArrangeFields

		// Gives each field item its grid position and IsInLayout state and returns the grid's size.
		private void ArrangeFields(out int rowCount, out int columnCount)
		{
			FieldLayout fl = _fieldLayout;

			// a field's fixed location changed since the fields were arranged: the others keep the places they are shown at
			if (fl.ShouldCreateDragFieldLayout)
			{
				fl.ShouldCreateDragFieldLayout = false;
				this.StoreShownPositions();
			}

			LayoutInfo layoutInfo = fl.GetFieldLayoutInfo(true, false);
			bool leftToRight = fl.AutoArrangeCellsResolved != AutoArrangeCells.TopToBottom;
			List<FieldItem> autoFields = new List<FieldItem>();
			HashSet<int> usedSlots = new HashSet<int>();

			rowCount = columnCount = 0;

			// a fixed field stands at its edge whether or not it has a position, so the near-fixed fields lead; when the
			// stored positions begin within their span, all of these move on by one amount, which keeps their order and
			// keeps fields of different rows (columns) out of one cell
			int nearSpan = fl.GetAllFieldItems(true, false, true)
				.Where(item => item.FixedLocation == FixedFieldLocation.FixedToNearEdge && item.VisibilityInCellArea != Visibility.Collapsed)
				.Sum(item => leftToRight ? item.ColumnSpan : item.RowSpan);
			Dictionary<FieldItem, ItemLayoutInfo> positions = new Dictionary<FieldItem, ItemLayoutInfo>();

			// every field's position in the layout info (explicit or flipped) keeps its cells; a shown scrollable field
			// stands there, and those of hidden or fixed fields stay free for them
			foreach (FieldItem item in fl.GetAllFieldItems(true, false, true))
			{
				item.IsInLayout = item.VisibilityInCellArea != Visibility.Collapsed;

				// the flattened info adds the origins of the enclosing groups
				ItemLayoutInfo position = layoutInfo != null ? layoutInfo.GetFlattenedFieldInfo(item, false) : null;

				if (position != null)
					positions.Add(item, position);

				if (item.IsInLayout && (position == null || item.FixedLocation != FixedFieldLocation.Scrollable))
					autoFields.Add(item);
			}

			int shift = positions.Count == 0 ? 0 : System.Math.Max(0, nearSpan - positions.Values.Min(position => leftToRight ? position.Column : position.Row));

			_storedPositionShift = shift;

			foreach (KeyValuePair<FieldItem, ItemLayoutInfo> entry in positions)
			{
				ItemLayoutInfo position = entry.Value;

				// the auto-arranged fields go along the first row (or column) around these
				int start = (leftToRight ? position.Column : position.Row) + shift;
				int span = leftToRight ? position.ColumnSpan : position.RowSpan;

				if (entry.Key.IsInLayout && entry.Key.FixedLocation == FixedFieldLocation.Scrollable)
					this.SetPosition(entry.Key, position.Row + (leftToRight ? 0 : shift), position.Column + (leftToRight ? shift : 0), position.RowSpan, position.ColumnSpan, ref rowCount, ref columnCount);

				if ((leftToRight ? position.Row : position.Column) == 0)
				{
					for (int i = 0; i < span; i++)
						usedSlots.Add(start + i);
				}
			}

			Field primaryField = fl.PrimaryField;

			if (this.DefaultAutoArrangePrimaryFieldReservation == AutoArrangePrimaryFieldReservation.ReserveFirstCell &&
				primaryField != null && autoFields.Remove(primaryField))
				autoFields.Insert(0, primaryField);

			// fields fixed to the near edge lead and those fixed to the far edge end, each in their order
			autoFields = autoFields.OrderBy(item => item.FixedLocation == FixedFieldLocation.FixedToNearEdge ? 0 : item.FixedLocation == FixedFieldLocation.FixedToFarEdge ? 2 : 1).ToList();

			int slot = 0;

			foreach (FieldItem item in autoFields)
			{
				int span = leftToRight ? item.ColumnSpan : item.RowSpan;

				// the far-fixed fields follow every other field
				if (item.FixedLocation == FixedFieldLocation.FixedToFarEdge)
					slot = System.Math.Max(slot, leftToRight ? columnCount : rowCount);

				while (IsAnySlotUsed(usedSlots, slot, span))
					slot++;

				if (leftToRight)
					this.SetPosition(item, 0, slot, item.RowSpan, span, ref rowCount, ref columnCount);
				else
					this.SetPosition(item, slot, 0, span, item.ColumnSpan, ref rowCount, ref columnCount);

				slot += span;
			}

			// a group covers the cells of its children
			foreach (FieldItem item in fl.GetAllFieldItems(true, true, false))
			{
				FieldGroup group = item as FieldGroup;

				if (group == null)
					continue;

				int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;

				foreach (FieldItem child in group.Children.GetFieldItems(true, false, true))
				{
					if (!child.IsInLayout)
						continue;

					Field.FieldGridPosition position = child.CellPositionInternal;

					top = System.Math.Min(top, position.Row);
					left = System.Math.Min(left, position.Column);
					bottom = System.Math.Max(bottom, position.Row + position.RowSpan);
					right = System.Math.Max(right, position.Column + position.ColumnSpan);
				}

				group.IsInLayout = top != int.MaxValue && group.VisibilityInCellArea != Visibility.Collapsed;

				if (group.IsInLayout)
					this.SetPosition(group, top, left, bottom - top, right - left, ref rowCount, ref columnCount);
			}
		}

		#endregion //ArrangeFields

		#region CreateTemplate

		// An area (a content control) whose content is the named panel; with a prefix area type, the prefix area (which
		// places itself like the record selectors) beside it and, between them, the room of the expansion indicator the
		// record showing the header has between its selector and its cells, so that the labels stand over the cells.
		private static DataTemplate CreateTemplate(System.Type areaType, System.Type panelType, string panelName, System.Type prefixAreaType = null)
		{
			FrameworkElementFactory area = new FrameworkElementFactory(areaType);
			area.AppendChild(new FrameworkElementFactory(panelType, panelName));

			if (prefixAreaType != null)
			{
				System.Windows.Data.Binding indicatorVisibility = new System.Windows.Data.Binding(RecordPresenter.ExpansionIndicatorVisibilityProperty.Name);
				indicatorVisibility.RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.FindAncestor, typeof(RecordPresenter), 1);

				FrameworkElementFactory indicatorRoom = new FrameworkElementFactory(typeof(Border));
				indicatorRoom.SetValue(DockPanel.DockProperty, Dock.Left);
				indicatorRoom.SetBinding(UIElement.VisibilityProperty, indicatorVisibility);

				FrameworkElementFactory indicator = new FrameworkElementFactory(typeof(Infragistics.Windows.Controls.ExpansionIndicator));
				indicator.SetValue(UIElement.VisibilityProperty, Visibility.Hidden);
				indicatorRoom.AppendChild(indicator);

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
				root.AppendChild(new FrameworkElementFactory(prefixAreaType));
				root.AppendChild(indicatorRoom);
				root.AppendChild(area);
				area = root;
			}

			DataTemplate template = new DataTemplate();
			template.VisualTree = area;
			template.Seal();

			return template;
		}

		#endregion //CreateTemplate

		#region IsAnySlotUsed

		private static bool IsAnySlotUsed(HashSet<int> usedSlots, int start, int span)
		{
			for (int i = 0; i < span; i++)
			{
				if (usedSlots.Contains(start + i))
					return true;
			}

			return false;
		}

		#endregion //IsAnySlotUsed

		#region SetPosition

		private void SetPosition(FieldItem item, int row, int column, int rowSpan, int columnSpan, ref int rowCount, ref int columnCount)
		{
			RowColInfo rcInfo = new RowColInfo { Row = row, Column = column };
			SpanInfo spanInfo = new SpanInfo { RowSpan = System.Math.Max(1, rowSpan), ColumnSpan = System.Math.Max(1, columnSpan) };

			item.SetGridPositions(ref rcInfo, ref spanInfo);

			rowCount = System.Math.Max(rowCount, row + spanInfo.RowSpan);
			columnCount = System.Math.Max(columnCount, column + spanInfo.ColumnSpan);
		}

		#endregion //SetPosition

		#region StoreShownPositions

		/// <summary>
		/// Gives each field shown without a position in the layout info the one it is shown at, less the amount the
		/// stored positions are moved on, so that it keeps its place among them; returns the layout info.
		/// </summary>
		internal LayoutInfo StoreShownPositions()
		{
			FieldLayout fl = _fieldLayout;
			LayoutInfo layoutInfo = fl.GetFieldLayoutInfo(true, false) ?? new LayoutInfo(fl);
			bool leftToRight = fl.AutoArrangeCellsResolved != AutoArrangeCells.TopToBottom;

			// hidden fields take none: shown again, they find free cells
			foreach (FieldItem item in fl.GetAllFieldItems(false, false, true))
			{
				if (layoutInfo.ContainsKey(item))
					continue;

				FieldPosition shown = item.ActualPosition;

				layoutInfo.Add(item, ItemLayoutInfo.Create(item, leftToRight
					? new FieldPosition(shown.Column - _storedPositionShift, shown.Row, shown.ColumnSpan, shown.RowSpan)
					: new FieldPosition(shown.Column, shown.Row - _storedPositionShift, shown.ColumnSpan, shown.RowSpan)));
			}

			fl.SetFieldLayoutInfo(layoutInfo, true, false);

			return layoutInfo;
		}

		#endregion //StoreShownPositions

		#endregion //Methods

		#region RowColInfo Struct

		/// <summary>
		/// The row and column of a cell in the generated grid.
		/// </summary>
		internal struct RowColInfo
		{
			internal int Row;
			internal int Column;
		}

		#endregion //RowColInfo Struct

		#region SpanInfo Struct

		/// <summary>
		/// The number of rows and columns a cell spans in the generated grid.
		/// </summary>
		internal struct SpanInfo
		{
			internal int RowSpan;
			internal int ColumnSpan;
		}

		#endregion //SpanInfo Struct
	}

	#endregion //FieldLayoutTemplateGenerator Class
}
