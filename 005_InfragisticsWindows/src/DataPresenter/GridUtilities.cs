/*
 * Small shared helpers of the grid: argument checks, tolerant comparisons, device pixel snapping,
 * lookups from an element, record or selectable item to its field, field layout, view, record
 * manager or cell panel, the coercion of a field element's visibility through FieldVisibility,
 * the factory of the field layout's grid bag layout managers and the templated parent bindings of
 * the templates built in code. Three nested types go with it: the parameterless MethodDelegate
 * handed to the dispatcher, the arguments of a pending asynchronous style invalidation, and the
 * tree view filter manager, which walks the root records in time slices so that filtered out
 * ancestors of matching records stay visible and expanded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	#region GridUtilities

	internal static class GridUtilities
	{
		#region MethodDelegate

		/// <summary>
		/// A method without arguments or result, used for dispatcher callbacks.
		/// </summary>
		internal delegate void MethodDelegate();

		#endregion //MethodDelegate

		#region Static Fields

		/// <summary>
		/// A shared Reset notification.
		/// </summary>
		internal static readonly NotifyCollectionChangedEventArgs NotifyCollectionChangedEventArgs_Reset =
			new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset );

		#endregion //Static Fields

		#region FieldVisibility

		/// <summary>
		/// The visibility of the field an element displays; while it hides the field, it overrides the element's own Visibility.
		/// </summary>
		internal static readonly DependencyProperty FieldVisibilityProperty = DependencyProperty.RegisterAttached( "FieldVisibility",
			typeof( object ), typeof( GridUtilities ), new FrameworkPropertyMetadata( null, new PropertyChangedCallback( OnFieldVisibilityChanged ) ) );

		private static void OnFieldVisibilityChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			d.CoerceValue( UIElement.VisibilityProperty );
		}

		/// <summary>
		/// Coerces an element's Visibility to the FieldVisibility set on it when that hides the field.
		/// </summary>
		internal static object CoerceFieldElementVisibility( DependencyObject d, object value )
		{
			object fieldVisibility = d.GetValue( FieldVisibilityProperty );

			return fieldVisibility is Visibility && (Visibility)fieldVisibility != Visibility.Visible ? fieldVisibility : value;
		}

		/// <summary>
		/// Coerces an element's Margin: an element whose field is collapsed keeps no margin.
		/// </summary>
		internal static object CoerceFieldElementMargin( DependencyObject d, object value )
		{
			object fieldVisibility = d.GetValue( FieldVisibilityProperty );

			if ( fieldVisibility is Visibility && (Visibility)fieldVisibility == Visibility.Collapsed )
				return new Thickness();

			return value;
		}

		#endregion //FieldVisibility

		#region Methods

		#region AddVisualStateGroup

		/// <summary>
		/// Adds to the root of an element's template a group of two visual states: while the first is current the
		/// element's properties have the given values (property, value, property, value, ...), the second leaves them as
		/// they are.
		/// </summary>
		internal static void AddVisualStateGroup( FrameworkElement root, string groupName, string stateName, string otherStateName,
			DependencyObject element, params object[] propertiesAndValues )
		{
			Storyboard storyboard = new Storyboard();

			for ( int i = 0; i < propertiesAndValues.Length; i += 2 )
			{
				ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
				animation.KeyFrames.Add( new DiscreteObjectKeyFrame( propertiesAndValues[i + 1], KeyTime.FromTimeSpan( TimeSpan.Zero ) ) );
				Storyboard.SetTarget( animation, element );
				Storyboard.SetTargetProperty( animation, new PropertyPath( propertiesAndValues[i] ) );
				storyboard.Children.Add( animation );
			}

			VisualStateGroup group = new VisualStateGroup { Name = groupName };
			group.States.Add( new VisualState { Name = stateName, Storyboard = storyboard } );
			group.States.Add( new VisualState { Name = otherStateName, Storyboard = new Storyboard() } );

			VisualStateManager.GetVisualStateGroups( root ).Add( group );
		}

		#endregion //AddVisualStateGroup

		#region AdjustPoint

		/// <summary>
		/// Moves the point so that a line of the given thickness drawn through it covers whole device pixels.
		/// </summary>
		internal static Point AdjustPoint( Point point, double dpiFactor, Thickness thickness )
		{
			double halfX = thickness.Left / 2;
			double halfY = thickness.Top / 2;

			return new Point(
				RoundToIntegralDevicePixel( dpiFactor, point.X - halfX ) + halfX,
				RoundToIntegralDevicePixel( dpiFactor, point.Y - halfY ) + halfY );
		}

		#endregion //AdjustPoint

		#region AreClose

		/// <summary>
		/// Returns true when the values differ by no more than rounding noise.
		/// </summary>
		internal static bool AreClose( double value1, double value2 )
		{
			return CoreUtilities.AreClose( value1, value2 );
		}

		#endregion //AreClose

		#region AreEqual

		/// <summary>
		/// Returns true when both values are null or equal.
		/// </summary>
		internal static bool AreEqual( object x, object y )
		{
			return object.Equals( x, y );
		}

		#endregion //AreEqual

		#region CreateGridBagLayoutManager

		/// <summary>
		/// Creates a layout manager holding the items of the field layout's labels or cells.
		/// </summary>
		internal static FieldGridBagLayoutManager CreateGridBagLayoutManager( FieldLayout fieldLayout, LayoutManagerType type )
		{
			ValidateNotNull( fieldLayout, "fieldLayout" );

			return new FieldGridBagLayoutManager( fieldLayout, type );
		}

		#endregion //CreateGridBagLayoutManager

		#region CreateTemplatedBorder

		/// <summary>
		/// Returns a border (for the templates the controls build in code) drawing the templated parent's Background and,
		/// one pixel wide, its BorderBrush, which the visual states of the element may set.
		/// </summary>
		internal static FrameworkElementFactory CreateTemplatedBorder()
		{
			FrameworkElementFactory border = new FrameworkElementFactory( typeof( Border ) );
			border.SetValue( Border.BorderThicknessProperty, new Thickness( 1 ) );
			border.SetBinding( Border.BackgroundProperty, CreateTemplatedParentBinding( "Background", BindingMode.OneWay ) );
			border.SetBinding( Border.BorderBrushProperty, CreateTemplatedParentBinding( "BorderBrush", BindingMode.OneWay ) );

			return border;
		}

		#endregion //CreateTemplatedBorder

		#region CreateTemplatedParentBinding

		/// <summary>
		/// Returns a binding to the property path of the templated parent (for the templates the controls build in code),
		/// through the converter when one is given.
		/// </summary>
		internal static Binding CreateTemplatedParentBinding( string path, BindingMode mode, IValueConverter converter = null )
		{
			Binding binding = new Binding( path );
			binding.RelativeSource = RelativeSource.TemplatedParent;
			binding.Mode = mode;
			binding.Converter = converter;

			return binding;
		}

		#endregion //CreateTemplatedParentBinding

		#region Distance

		/// <summary>
		/// Returns the distance between two points.
		/// </summary>
		internal static double Distance( Point point1, Point point2 )
		{
			return ( point1 - point2 ).Length;
		}

		#endregion //Distance

		#region FocusTrivialAncestor

		/// <summary>
		/// Gives the keyboard focus to the nearest focusable ancestor of the element.
		/// </summary>
		internal static void FocusTrivialAncestor( DependencyObject element )
		{
			for ( DependencyObject d = Utilities.GetParent( element ); d != null; d = Utilities.GetParent( d ) )
			{
				UIElement ancestor = d as UIElement;

				if ( ancestor != null && ancestor.Focusable && ancestor.IsEnabled && ancestor.Focus() )
					return;
			}
		}

		#endregion //FocusTrivialAncestor

		#region GetCellPanel

		/// <summary>
		/// Returns the cell panel of the record presenter: the one holding its labels when header is true, else the one holding its cells.
		/// </summary>
		internal static VirtualizingDataRecordCellPanel GetCellPanel( DataRecordPresenter drp, bool header )
		{
			if ( drp == null )
				return null;

			if ( header )
			{
				return Utilities.GetDescendantFromType<VirtualizingDataRecordCellPanel>( drp, true,
					panel => Utilities.GetAncestorFromType( panel, typeof( HeaderLabelArea ), true, drp ) != null );
			}

			return drp.AssociatedVirtualizingDataRecordCellPanel
				?? Utilities.GetDescendantFromType<VirtualizingDataRecordCellPanel>( drp, true, null, typeof( HeaderLabelArea ) );
		}

		#endregion //GetCellPanel

		#region GetCountNonOptimized

		/// <summary>
		/// Counts the items by enumerating them.
		/// </summary>
		internal static int GetCountNonOptimized( IEnumerable items )
		{
			int count = 0;

			if ( items != null )
			{
				foreach ( object item in items )
					count++;
			}

			return count;
		}

		#endregion //GetCountNonOptimized

		#region GetExpansionIndicator

		/// <summary>
		/// Returns the expansion indicator within the record presenter, or null.
		/// </summary>
		internal static ExpansionIndicator GetExpansionIndicator( RecordPresenter rp )
		{
			if ( rp == null )
				return null;

			return Utilities.GetDescendantFromType( rp, typeof( ExpansionIndicator ), true ) as ExpansionIndicator;
		}

		#endregion //GetExpansionIndicator

		#region GetField

		/// <summary>
		/// Returns the field with the name, or null (or an exception when throwIfNotFound) when there is none.
		/// </summary>
		internal static Field GetField( FieldCollection fields, string name, bool throwIfNotFound )
		{
			int index = fields != null ? fields.IndexOf( name ) : -1;

			if ( index < 0 )
			{
				if ( throwIfNotFound )
					throw new ArgumentException( string.Format( "There is no field named '{0}'.", name ), "name" );

				return null;
			}

			return fields[index];
		}

		#endregion //GetField

		#region GetFieldFromControl

		/// <summary>
		/// Returns the field (or field group) a cell, label or cell presenter displays.
		/// </summary>
		internal static FieldItem GetFieldFromControl( DependencyObject control )
		{
			if ( control is CellValuePresenter )
				return ( (CellValuePresenter)control ).Field;

			if ( control is LabelPresenter )
				return ( (LabelPresenter)control ).Field;

			if ( control is FieldGroupLabelPresenter )
				return ( (FieldGroupLabelPresenter)control ).FieldGroup;

			if ( control is CellPresenter )
				return ( (CellPresenter)control ).FieldItem;

			return null;
		}

		#endregion //GetFieldFromControl

		#region GetFieldLayout

		/// <summary>
		/// Returns the field layout of a selectable cell, record or field.
		/// </summary>
		internal static FieldLayout GetFieldLayout( ISelectableItem item )
		{
			Cell cell = item as Cell;
			if ( cell != null )
				return cell.Field != null ? cell.Field.Owner : null;

			Record record = item as Record;
			if ( record != null )
				return record.FieldLayout;

			FieldItem field = item as FieldItem;
			if ( field != null )
				return field.Owner;

			return null;
		}

		#endregion //GetFieldLayout

		#region GetFieldRecordManager

		/// <summary>
		/// Returns the record manager of the records the element shows the field for: that of the
		/// record (or the record a header is attached to) of the nearest record presenter of the
		/// field's layout. When none is found (a label in a header outside the records) and a
		/// record presenter isn't required, a root field layout gets the data presenter's record manager.
		/// </summary>
		internal static RecordManager GetFieldRecordManager( DependencyObject element, FieldItem field, bool requireRecordPresenter )
		{
			FieldLayout fl = field != null ? field.Owner : null;

			for ( DependencyObject d = element; d != null; d = Utilities.GetAncestorFromType( d, typeof( RecordPresenter ), true ) )
			{
				RecordPresenter rp = d as RecordPresenter;
				Record record = rp != null ? rp.Record : null;

				// a header stands for the records it is attached to
				if ( record is HeaderRecord && ( (HeaderRecord)record ).AttachedToRecord != null )
					record = ( (HeaderRecord)record ).AttachedToRecord;

				if ( record != null && record.FieldLayout == fl && record.RecordManager != null )
					return record.RecordManager;
			}

			DataPresenterBase dp = fl != null ? fl.DataPresenter : null;

			if ( requireRecordPresenter || dp == null || fl.NestingDepth != 0 )
				return null;

			return dp.RecordManager;
		}

		#endregion //GetFieldRecordManager

		#region GetView

		/// <summary>
		/// Returns the current view of the data presenter the field belongs to.
		/// </summary>
		internal static ViewBase GetView( FieldItem field )
		{
			DataPresenterBase dp = field != null ? field.DataPresenter : null;

			return dp != null ? dp.CurrentViewInternal : null;
		}

		#endregion //GetView

		#region HasItems

		/// <summary>
		/// Returns true when the collection exists and has items.
		/// </summary>
		internal static bool HasItems( ICollection items )
		{
			return items != null && items.Count > 0;
		}

		#endregion //HasItems

		#region IncludesFixedButton

		/// <summary>
		/// Returns true when the fixed field UI type shows a fixing button.
		/// </summary>
		internal static bool IncludesFixedButton( FixedFieldUIType type )
		{
			return type == FixedFieldUIType.ButtonAndSplitter;
		}

		#endregion //IncludesFixedButton

		#region IsAddRecordTemplate

		/// <summary>
		/// Returns true for the template add record.
		/// </summary>
		internal static bool IsAddRecordTemplate( Record record )
		{
			DataRecord dr = record as DataRecord;

			return dr != null && dr.IsAddRecordTemplate;
		}

		#endregion //IsAddRecordTemplate

		#region IsLabelAboveBelowCell / IsLabelLeftRightCell

		/// <summary>
		/// Returns true when the label is placed above or below the value.
		/// </summary>
		internal static bool IsLabelAboveBelowCell( CellContentAlignment alignment )
		{
			switch ( alignment )
			{
				case CellContentAlignment.LabelAboveValueAlignLeft:
				case CellContentAlignment.LabelAboveValueAlignCenter:
				case CellContentAlignment.LabelAboveValueAlignRight:
				case CellContentAlignment.LabelAboveValueStretch:
				case CellContentAlignment.LabelBelowValueAlignLeft:
				case CellContentAlignment.LabelBelowValueAlignCenter:
				case CellContentAlignment.LabelBelowValueAlignRight:
				case CellContentAlignment.LabelBelowValueStretch:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true when the label is placed left or right of the value.
		/// </summary>
		internal static bool IsLabelLeftRightCell( CellContentAlignment alignment )
		{
			switch ( alignment )
			{
				case CellContentAlignment.LabelLeftOfValueAlignTop:
				case CellContentAlignment.LabelLeftOfValueAlignMiddle:
				case CellContentAlignment.LabelLeftOfValueAlignBottom:
				case CellContentAlignment.LabelLeftOfValueStretch:
				case CellContentAlignment.LabelRightOfValueAlignTop:
				case CellContentAlignment.LabelRightOfValueAlignMiddle:
				case CellContentAlignment.LabelRightOfValueAlignBottom:
				case CellContentAlignment.LabelRightOfValueStretch:
					return true;
			}

			return false;
		}

		#endregion //IsLabelAboveBelowCell / IsLabelLeftRightCell

		#region IsNullOrEmpty

		/// <summary>
		/// Returns true for null, DBNull and the empty string.
		/// </summary>
		internal static bool IsNullOrEmpty( object value )
		{
			return value == null || value is DBNull || ( value is string && ( (string)value ).Length == 0 );
		}

		#endregion //IsNullOrEmpty

		#region IsRecordOfType

		/// <summary>
		/// Returns true when the record exists and is of the type.
		/// </summary>
		internal static bool IsRecordOfType( Record record, RecordType type )
		{
			return record != null && record.RecordType == type;
		}

		#endregion //IsRecordOfType

		#region IsVariableHeightRecordMode

		/// <summary>
		/// Returns true when records of the sizing mode can differ in size from one another.
		/// </summary>
		internal static bool IsVariableHeightRecordMode( DataRecordSizingMode mode )
		{
			return mode == DataRecordSizingMode.IndividuallySizable || mode == DataRecordSizingMode.SizedToContentAndFixed;
		}

		#endregion //IsVariableHeightRecordMode

		#region LogDebuggerError / LogDebuggerWarning

		/// <summary>
		/// Writes an error message to an attached debugger.
		/// </summary>
		internal static void LogDebuggerError( string message )
		{
			if ( Debugger.IsLogging() )
				Debugger.Log( 1, "Error", message + Environment.NewLine );
		}

		/// <summary>
		/// Writes a warning message to an attached debugger.
		/// </summary>
		internal static void LogDebuggerWarning( string message )
		{
			if ( Debugger.IsLogging() )
				Debugger.Log( 2, "Warning", message + Environment.NewLine );
		}

		#endregion //LogDebuggerError / LogDebuggerWarning

		#region NotifyCalcAdapter

		/// <summary>
		/// Tells the calculation adapter of the data presenter that a property of the object changed.
		/// The adapter interfaces declare no notification member, so there is nothing to tell an
		/// adapter yet: the call only checks that one is assigned.
		/// </summary>
		internal static void NotifyCalcAdapter( DataPresenterBase dp, object sender, string propertyName, object extraInfo = null )
		{
			if ( dp == null || dp._calculationAdapter == null )
				return;
		}

		#endregion //NotifyCalcAdapter

		#region RoundToIntegralDevicePixel

		/// <summary>
		/// Rounds a logical value to a whole number of device pixels of dpiFactor logical units each.
		/// </summary>
		internal static double RoundToIntegralDevicePixel( double dpiFactor, double value )
		{
			if ( dpiFactor <= 0 )
				return value;

			return Math.Round( value / dpiFactor ) * dpiFactor;
		}

		#endregion //RoundToIntegralDevicePixel

		#region SetCurrentValueIfSourceDefault

		/// <summary>
		/// Sets the value as current value unless the property has a value from any other source than its default.
		/// </summary>
		internal static void SetCurrentValueIfSourceDefault( DependencyObject d, DependencyProperty property, object value )
		{
			ValueSource source = DependencyPropertyHelper.GetValueSource( d, property );

			if ( source.BaseValueSource == BaseValueSource.Default || source.IsCurrent )
				d.SetCurrentValue( property, value );
		}

		#endregion //SetCurrentValueIfSourceDefault

		#region ShouldSerialize

		/// <summary>
		/// Returns true when any writable property of the object has a value that should be serialized.
		/// </summary>
		internal static bool ShouldSerialize( DependencyObject d )
		{
			LocalValueEnumerator enumerator = d.GetLocalValueEnumerator();

			while ( enumerator.MoveNext() )
			{
				DependencyProperty property = enumerator.Current.Property;

				if ( !property.ReadOnly && Utilities.ShouldSerialize( property, d ) )
					return true;
			}

			return false;
		}

		#endregion //ShouldSerialize

		#region ValidateNonNegativeInt

		/// <summary>
		/// Validation callback accepting integers of 0 and more.
		/// </summary>
		internal static bool ValidateNonNegativeInt( object value )
		{
			return value is int && (int)value >= 0;
		}

		#endregion //ValidateNonNegativeInt

		#region ValidateNotNull

		/// <summary>
		/// Throws an ArgumentNullException when the value is null.
		/// </summary>
		internal static void ValidateNotNull( object value )
		{
			ValidateNotNull( value, null );
		}

		/// <summary>
		/// Throws an ArgumentNullException naming the parameter when the value is null.
		/// </summary>
		internal static void ValidateNotNull( object value, string paramName )
		{
			CoreUtilities.ValidateNotNull( value, paramName );
		}

		#endregion //ValidateNotNull

		#endregion //Methods

		#region InvalidateStylesAsyncInfo

		/// <summary>
		/// The arguments of a pending asynchronous invalidation of a field layout's generated styles.
		/// </summary>
		internal class InvalidateStylesAsyncInfo
		{
			internal DispatcherOperation _dispatcherOperation;
			internal bool _bumpVersion;
			internal bool _regenerateTemplates;
			internal bool _bumpSpecialRecordsVersion;
		}

		#endregion //InvalidateStylesAsyncInfo

		#region TreeViewFilterManager

		/// <summary>
		/// Walks the root records of a tree view in time slices once filters change: a record with a
		/// descendant that passes the filters stays visible when it is filtered out itself, and is
		/// expanded so that the descendant shows. The walk pauses while the data presenter exports.
		/// </summary>
		internal class TreeViewFilterManager
		{
			private const int TicksPerSlice = 500000; // 50 ms

			private readonly DataPresenterBase _dp;
			private DispatcherTimer _timer;
			private Queue<Record> _pending;

			internal TreeViewFilterManager( DataPresenterBase dp )
			{
				ValidateNotNull( dp, "dp" );
				_dp = dp;
			}

			/// <summary>
			/// True while root records remain to be walked.
			/// </summary>
			internal bool IsActive
			{
				get { return _pending != null; }
			}

			/// <summary>
			/// (Re)starts the walk with the current root records.
			/// </summary>
			internal void Start()
			{
				_pending = new Queue<Record>();

				RecordCollectionBase records = _dp.Records;

				if ( records != null )
				{
					foreach ( Record record in records )
						_pending.Enqueue( record );
				}

				this.VerifyTimer();
			}

			/// <summary>
			/// Ends the walk.
			/// </summary>
			internal void Stop()
			{
				_pending = null;
				this.VerifyTimer();
			}

			/// <summary>
			/// Runs the timer while the walk is active and the data presenter isn't exporting.
			/// </summary>
			internal void VerifyTimer()
			{
				bool run = this.IsActive && !_dp.IsExporting;

				if ( run && _timer == null )
				{
					_timer = new DispatcherTimer( DispatcherPriority.Background, _dp.Dispatcher );
					_timer.Interval = TimeSpan.FromMilliseconds( 1 );
					_timer.Tick += delegate { this.ProcessRecords( TicksPerSlice ); };
				}

				if ( _timer != null )
					_timer.IsEnabled = run;
			}

			/// <summary>
			/// Walks root records until the time budget is spent; returns true when records remain.
			/// </summary>
			internal bool ProcessRecords( int maxTicksPerSlice )
			{
				if ( !this.IsActive )
					return false;

				long end = DateTime.UtcNow.Ticks + maxTicksPerSlice;

				while ( _pending != null && _pending.Count > 0 )
				{
					ShowAncestorsOfMatches( _pending.Dequeue() );

					if ( DateTime.UtcNow.Ticks >= end )
						break;
				}

				if ( _pending != null && _pending.Count == 0 )
					this.Stop();

				return this.IsActive;
			}

			// Returns true when the record or one of its descendants passes the filters.
			private static bool ShowAncestorsOfMatches( Record record )
			{
				record.EnsureFiltersEvaluated();

				bool descendantMatches = false;
				RecordCollectionBase children = record.HasChildren ? record.ChildRecordsInternal : null;

				if ( children != null )
				{
					foreach ( Record child in children )
						descendantMatches |= ShowAncestorsOfMatches( child );
				}

				bool filteredOut = record.InternalIsFilteredOutHelper( true );

				record.SetIsVisibleWhenFilteredOut( descendantMatches, true );

				if ( descendantMatches )
					record.ExpandCollapse( true, false, true );

				return descendantMatches || !filteredOut;
			}
		}

		#endregion //TreeViewFilterManager
	}

	#endregion //GridUtilities
}
