/*
 * Measures what auto-sizing fields needs: for each field the extent (width in a vertical layout,
 * height in a horizontal one) of its label, taken from the template record's label presenter, and
 * the largest extent of its cells, taken from the cell value presenters of the records in view or
 * of the viewable records down to a nesting depth. Records without a presenter are not measured;
 * when no cell of a field was measured the template record's cell can stand in. From the extents
 * it builds the preferred sizes of layout items, a label and cell that share a size taking the
 * larger of the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region AutoSizeFieldHelper

	/// <summary>
	/// Calculates the content extents of fields for auto-sizing.
	/// </summary>
	internal class AutoSizeFieldHelper
	{
		#region Member Variables

		private readonly Dictionary<FieldItem, AutoSizeFieldSettings> _settings;
		private readonly FieldLayout _fieldLayout;
		private readonly Dictionary<FieldItem, double> _labelExtents = new Dictionary<FieldItem, double>();
		private readonly Dictionary<FieldItem, double> _cellExtents = new Dictionary<FieldItem, double>();

		#endregion //Member Variables

		#region Constructors

		internal AutoSizeFieldHelper( Field field, FieldAutoSizeOptions options, FieldAutoSizeScope scope )
			: this( new Dictionary<FieldItem, AutoSizeFieldSettings> { { field, new AutoSizeFieldSettings( options, scope ) } }, field.Owner )
		{
		}

		internal AutoSizeFieldHelper( Dictionary<FieldItem, AutoSizeFieldSettings> settings, FieldLayout fieldLayout )
		{
			GridUtilities.ValidateNotNull( settings, "settings" );

			_settings = settings;
			_fieldLayout = fieldLayout;
		}

		#endregion //Constructors

		#region Properties

		// the extent measured: widths unless the records are laid out horizontally
		private bool IsWidth
		{
			get { return _fieldLayout == null || !_fieldLayout.IsHorizontal; }
		}

		#endregion //Properties

		#region Methods

		#region Calculate

		/// <summary>
		/// Measures the labels and cells of the fields. Cells of fields measuring the records in
		/// view use the recordsInView helper (or the data presenter's records in view when null);
		/// the others walk the viewable records from the given ones down to the nesting depth.
		/// Returns false when the field layout isn't in a data presenter.
		/// </summary>
		internal bool Calculate( IEnumerable<Record> records, int maxDepth, AutoSizeCalculationFlags flags, RecordsInViewHelper recordsInView )
		{
			_labelExtents.Clear();
			_cellExtents.Clear();

			DataPresenterBase dp = _fieldLayout != null ? _fieldLayout.DataPresenter : null;

			if ( dp == null )
				return false;

			bool remeasure = ( flags & AutoSizeCalculationFlags.RecalculateRecords ) != 0;
			List<Field> inViewFields = new List<Field>();
			List<Field> viewableFields = new List<Field>();

			foreach ( KeyValuePair<FieldItem, AutoSizeFieldSettings> entry in _settings )
			{
				if ( ( entry.Value.Options & FieldAutoSizeOptions.Label ) != 0 )
					Include( _labelExtents, entry.Key, this.MeasureLabel( entry.Key ) );

				Field field = entry.Key as Field;

				if ( field != null && ( entry.Value.Options & FieldAutoSizeOptions.DataCells ) != 0 )
				{
					if ( entry.Value.Scope == FieldAutoSizeScope.ViewableRecords )
						viewableFields.Add( field );
					else
						inViewFields.Add( field );
				}
			}

			if ( inViewFields.Count > 0 )
			{
				IEnumerable<Record> inView = ( recordsInView ?? new RecordsInViewHelper( dp ) ).GetRecords( _fieldLayout );

				foreach ( Record record in inView )
					this.MeasureCells( record, inViewFields, remeasure );
			}

			if ( viewableFields.Count > 0 && records != null )
				this.MeasureViewableRecords( records, maxDepth, viewableFields, remeasure );

			if ( ( flags & AutoSizeCalculationFlags.UseTemplateRecordAsFallback ) != 0 )
			{
				foreach ( Field field in inViewFields.Concat( viewableFields ) )
				{
					Size size;

					if ( !_cellExtents.ContainsKey( field ) && _fieldLayout.TemplateDataRecordCache.GetCellValuePresenterDesiredSize( field, out size ) )
						Include( _cellExtents, field, this.IsWidth ? size.Width : size.Height );
				}
			}

			return true;
		}

		#endregion //Calculate

		#region ExitEditModeIfNeeded

		/// <summary>
		/// Ends the edit mode of the active cell when it belongs to one of the fields; returns false when the cell stays in edit mode.
		/// </summary>
		internal bool ExitEditModeIfNeeded()
		{
			DataPresenterBase dp = _fieldLayout != null ? _fieldLayout.DataPresenter : null;
			Cell cell = dp != null ? dp.ActiveCell : null;

			if ( cell == null || !cell.IsInEditMode || !_settings.ContainsKey( cell.Field ) )
				return true;

			cell.EndEditMode();

			return !cell.IsInEditMode;
		}

		#endregion //ExitEditModeIfNeeded

		#region GetCellElement

		/// <summary>
		/// Returns the label presenter (label) or cell value presenter of a cell element: the element
		/// itself when it is one, else the one its cell presenter holds.
		/// </summary>
		internal static FrameworkElement GetCellElement( FrameworkElement element, bool label )
		{
			CellPresenter cp = element as CellPresenter;

			if ( cp != null )
				return label ? (FrameworkElement)cp.LabelPresenter : cp.CellValuePresenter;

			if ( label ? element is LabelPresenter || element is FieldGroupLabelPresenter : element is CellValuePresenter )
				return element;

			return null;
		}

		#endregion //GetCellElement

		#region GetExtent

		/// <summary>
		/// Returns the larger of the field's measured label and cell extents, or NaN when nothing was measured.
		/// </summary>
		internal double GetExtent( FieldItem field )
		{
			return Max( GetValue( _labelExtents, field ), GetValue( _cellExtents, field ) );
		}

		#endregion //GetExtent

		#region GetNestingDepth

		/// <summary>
		/// Returns the deepest nesting level of the record managers holding records of the field layout.
		/// </summary>
		internal static int GetNestingDepth( FieldLayout fieldLayout )
		{
			return fieldLayout != null ? Math.Max( 0, fieldLayout.MaxRecordManagerDepth ) : 0;
		}

		/// <summary>
		/// Returns the nesting level of the record manager.
		/// </summary>
		internal static int GetNestingDepth( RecordManager recordManager )
		{
			return recordManager != null ? recordManager.NestingDepth : 0;
		}

		#endregion //GetNestingDepth

		#region GetPreferredSizes

		/// <summary>
		/// Returns the measured extents of the items (as the manager's items) as preferred sizes; the
		/// other dimension is NaN (unchanged). Items without a measured extent are left out.
		/// </summary>
		internal Dictionary<ILayoutItem, Size> GetPreferredSizes( FieldGridBagLayoutManager layoutManager, IList<FieldLayoutItemBase> items )
		{
			Dictionary<ILayoutItem, Size> sizes = new Dictionary<ILayoutItem, Size>();

			if ( items == null )
				return sizes;

			LayoutItemSize which = this.IsWidth ? LayoutItemSize.PreferredWidth : LayoutItemSize.PreferredHeight;

			foreach ( FieldLayoutItemBase item in items )
			{
				FieldItem field = item.Field;
				double extent = FieldLayoutItemBase.ShouldSynchronize( which, field )
					? this.GetExtent( field )
					: GetValue( item.IsLabel ? _labelExtents : _cellExtents, field );

				if ( double.IsNaN( extent ) )
					continue;

				ILayoutItem key = ( layoutManager != null ? layoutManager.GetLayoutItem( field, item.IsLabel ) : null ) ?? item;

				sizes[key] = this.IsWidth ? new Size( extent, double.NaN ) : new Size( double.NaN, extent );
			}

			return sizes;
		}

		#endregion //GetPreferredSizes

		#region Private Methods

		private static double GetValue( Dictionary<FieldItem, double> extents, FieldItem field )
		{
			double value;
			return extents.TryGetValue( field, out value ) ? value : double.NaN;
		}

		private static void Include( Dictionary<FieldItem, double> extents, FieldItem field, double extent )
		{
			if ( !double.IsNaN( extent ) && !double.IsInfinity( extent ) )
				extents[field] = Max( GetValue( extents, field ), extent );
		}

		private static double Max( double x, double y )
		{
			return double.IsNaN( x ) ? y : double.IsNaN( y ) ? x : Math.Max( x, y );
		}

		private void MeasureCells( Record record, List<Field> fields, bool remeasure )
		{
			DataRecord dr = record as DataRecord;

			if ( dr == null || dr.FieldLayout != _fieldLayout )
				return;

			foreach ( Field field in fields )
			{
				CellValuePresenter cvp = CellValuePresenter.FromRecordAndField( dr, field );

				if ( cvp == null )
					continue;

				if ( remeasure )
					cvp.InvalidateMeasure();

				cvp.Measure( new Size( double.PositiveInfinity, double.PositiveInfinity ) );

				Include( _cellExtents, field, this.IsWidth ? cvp.DesiredSize.Width : cvp.DesiredSize.Height );
			}
		}

		private double MeasureLabel( FieldItem field )
		{
			if ( _fieldLayout == null )
				return double.NaN;

			Internal.TemplateDataRecordCache cache = _fieldLayout.TemplateDataRecordCache;

			return this.IsWidth ? cache.GetLabelPresenterWidth( field ) : cache.GetLabelPresenterHeight( field );
		}

		// measures the visible records and the children of expanded ones down to maxDepth
		private void MeasureViewableRecords( IEnumerable<Record> records, int maxDepth, List<Field> fields, bool remeasure )
		{
			foreach ( Record record in records )
			{
				if ( record.VisibilityResolved == Visibility.Collapsed || record.RecordManagerNestingDepth > maxDepth )
					continue;

				this.MeasureCells( record, fields, remeasure );

				ViewableRecordCollection children = record.IsExpanded ? record.ViewableChildRecords : null;

				if ( children != null )
					this.MeasureViewableRecords( children, maxDepth, fields, remeasure );
			}
		}

		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //AutoSizeFieldHelper
}
