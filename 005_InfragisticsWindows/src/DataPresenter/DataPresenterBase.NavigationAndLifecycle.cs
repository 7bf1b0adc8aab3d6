/*
 * Helper members of the data presenter for keyboard and mouse navigation, range selection,
 * resolving command targets and reacting to load, layout, scroll and input events. During drag
 * selection, VerifyPivots is called first. GetNearestCompatibleRecordPresenter then picks the
 * record presenter under or nearest the point along the view's logical orientation. The
 * GetNearestCompatibleField overloads clamp the point into that presenter's cell or label panel
 * and ask it for a matching field or cell. Range selection walks from the pivot record to the end
 * record and filters by layout, depth, selectability and visibility. The static PreNotifyInput
 * hook buffers IME keystrokes while a cell enters edit mode, and OnLayoutUpdated drains queued
 * nested-content work and trims recycled containers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Virtualization;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase : Infragistics.Windows.Controls.IGControlBase,
		Infragistics.Windows.Resizing.IResizeHost,
		ISelectionHost,
		Infragistics.Windows.Commands.ICommandHost,
		Infragistics.Windows.Scrolling.IDeferredScrollHost,
		IViewPanelInfo,
		Infragistics.Windows.Resizing.IAutoResizeHost,
		IWeakEventListener,
		Infragistics.Controls.ISupportScrollHelper,
		Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
		Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer,
		Infragistics.IComplexFocusableControl
	{
		#region GetFieldLayoutForSelectableItem
		/// <summary>
		/// Records map to their own layout, cells to their record's layout and fields to their
		/// owner; any other selectable item yields null.
		/// </summary>
		private static FieldLayout GetFieldLayoutForSelectableItem( ISelectableItem item )
		{
			if ( item is Record )
				return ( item as Record ).FieldLayout;

			if ( item is Cell )
				return ( item as Cell ).Record.FieldLayout;

			if ( item is Field )
				return ( item as Field ).Owner;

			return null;
		}
		#endregion // GetFieldLayoutForSelectableItem

		#region GetFirstItemExtentHelper
		/// <summary>
		/// Gives the size of the first displayed record along the logical orientation. It returns
		/// DEFAULT_RECORD_HEIGHT when the view lacks panning support or a logical orientation, or
		/// when the requested dimension runs across the orientation (width in a vertical view,
		/// height in a horizontal one).
		/// </summary>
		private double GetFirstItemExtentHelper( bool isWidth )
		{
			ViewBase view = this.CurrentViewInternal;

			if ( !view.IsPanningModeSupported || !view.HasLogicalOrientation )
				return DEFAULT_RECORD_HEIGHT;

			if ( isWidth )
			{
				if ( view.LogicalOrientation == Orientation.Vertical )
					return DEFAULT_RECORD_HEIGHT;
			}
			else if ( view.LogicalOrientation == Orientation.Horizontal )
			{
				return DEFAULT_RECORD_HEIGHT;
			}

			IViewPanel panel = this.CurrentPanel as IViewPanel;

			if ( panel == null )
				return DEFAULT_RECORD_HEIGHT;

			// Data records are preferred, and a record of any type is measured only when no data
			// record is displayed.
			Record firstRecord = panel.GetFirstDisplayedRecord( typeof( DataRecord ) );

			if ( firstRecord == null )
			{
				firstRecord = panel.GetFirstDisplayedRecord( typeof( Record ) );

				if ( firstRecord == null )
					return DEFAULT_RECORD_HEIGHT;
			}

			RecordPresenter rp = firstRecord.AssociatedRecordPresenter;

			// With no presenter to measure, the value cached by the last successful measurement is
			// returned, so the estimate does not fall back to the default while presenters are
			// being swapped.
			if ( rp == null )
				return isWidth ? _previousFirstItemWidth : _previousFirstItemHeight;

			double extent = isWidth ? rp.ActualWidth : rp.ActualHeight;

			// ActualWidth/ActualHeight stay 0 until the presenter is arranged, so the measured
			// desired size is used instead.
			if ( extent == 0d )
				extent = isWidth ? rp.DesiredSize.Width : rp.DesiredSize.Height;

			// Extents under 10 are treated as unusable. A presenter with a desired height of 4,
			// for example, yields DEFAULT_RECORD_HEIGHT, and that default is what gets cached
			// below.
			if ( extent < 10d )
				extent = DEFAULT_RECORD_HEIGHT;

			if ( isWidth )
				_previousFirstItemWidth = extent;
			else
				_previousFirstItemHeight = extent;

			return extent;
		}
		#endregion // GetFirstItemExtentHelper

		#region GetGroupByAndDataAreaRows
		/// <summary>
		/// Both ref values are always overwritten, so their incoming values are ignored.
		/// BelowDataArea gives group-by row 1 and data row 0, and every other location gives
		/// group-by row 0 and data row 1.
		/// </summary>
		private void GetGroupByAndDataAreaRows( ref int groupByAreaRow, ref int dataAreaRow )
		{
			if ( this.GroupByAreaLocation == GroupByAreaLocation.BelowDataArea )
			{
				groupByAreaRow = 1;
				dataAreaRow = 0;
				return;
			}

			groupByAreaRow = 0;
			dataAreaRow = 1;
		}
		#endregion // GetGroupByAndDataAreaRows

		#region GetNavigationTargetCell
		/// <summary>
		/// Delegates the move to a field map, using the style generator's grid map when the layout
		/// uses cell presenters and the template record's cell map otherwise. The result is
		/// returned only if the selection strategy agrees it can be navigated to with the current
		/// Shift/Ctrl state; otherwise the result is null.
		/// </summary>
		private Cell GetNavigationTargetCell( Cell currentCell, PanelNavigationDirection navigationDirection, ISelectionHost selectionHost, bool shiftKeyDown, bool ctlKeyDown, PanelSiblingNavigationStyle siblingNavigationStyle )
		{
			if ( currentCell == null )
				throw new ArgumentNullException( "currentRecord" );

			if ( selectionHost == null )
				throw new ArgumentNullException( "selectionHost" );

			SelectionStrategyBase strategy = selectionHost.GetSelectionStrategyForItem( currentCell );

			// The strategy's veto is needed below, so a host that supplies no strategy for the
			// cell is an error and not a null result.
			if ( strategy == null )
				throw new InvalidOperationException( GetString( "LE_InvalidOperationException_4" ) );

			GridFieldMap fieldMap;
			FieldLayout fieldLayout = currentCell.Record.FieldLayout;

			if ( fieldLayout.UseCellPresenters )
				fieldMap = fieldLayout.StyleGenerator.GridFieldMap;
			else
				fieldMap = currentCell.Record.FieldLayout.TemplateDataRecordCache.CellFieldMap;

			Cell targetCell = fieldMap.GetNavigationTargetCell( currentCell, navigationDirection, this.CurrentPanel as IViewPanel, selectionHost, shiftKeyDown, ctlKeyDown, siblingNavigationStyle );

			if ( targetCell != null && strategy.CanItemBeNavigatedTo( targetCell, shiftKeyDown, ctlKeyDown ) )
				return targetCell;

			return null;
		}
		#endregion // GetNavigationTargetCell

		#region GetNearestCompatibleCell
		/// <summary>
		/// Used while dragging a cell selection. It looks in the cell area (cells = true) of the
		/// nearest compatible record for the field nearest the point, constrained by the pivot
		/// cell's field and record, and returns null when there is no pivot cell or the item is not
		/// a cell.
		/// </summary>
		private Cell GetNearestCompatibleCell( ISelectableItem item, Point pt )
		{
			this.VerifyPivots();

			if ( _pivotCell == null )
				return null;

			if ( !( item is Cell ) )
				return null;

			Record nearestRecord;
			FieldItem nearestField;

			this.GetNearestCompatibleField( item, pt, _pivotCell.Field, _pivotCell.Record, true, null, out nearestRecord, out nearestField );

			if ( !( nearestRecord is DataRecord ) || !( nearestField is Field ) )
				return null;

			// A header record can pass the DataRecord test above, so it is rejected separately.
			if ( nearestRecord is HeaderRecord )
				return null;

			return ( (DataRecord)nearestRecord ).Cells[nearestField as Field];
		}
		#endregion // GetNearestCompatibleCell

		#region GetNearestCompatibleField
		/// <summary>
		/// Used while dragging a field (label) selection with no record constraint. It tries the
		/// label panel first and falls back to the cell panel, returning null only if both searches
		/// fail.
		/// </summary>
		private FieldItem GetNearestCompatibleField( ISelectableItem item, Point pt, RecordPresenter rp )
		{
			this.VerifyPivots();

			if ( _pivotField == null )
				return null;

			if ( !( item is Field ) )
				return null;

			Record nearestRecord;
			FieldItem nearestField;
			Record pivotRecord = null;

			if ( !this.GetNearestCompatibleField( item, pt, _pivotField, pivotRecord, false, rp, out nearestRecord, out nearestField )
				&& !this.GetNearestCompatibleField( item, pt, _pivotField, pivotRecord, true, rp, out nearestRecord, out nearestField ) )
				return null;

			return nearestField;
		}

		/// <summary>
		/// Uses the given presenter when it is a DataRecordPresenter, or else searches for the
		/// nearest one. It then takes its cell panel (the label panel when cells is false) and
		/// clamps the point into the panel's in-view rect before asking the panel for a compatible
		/// field. It returns true, with nearestRecord set to the presenter's record, only when a
		/// field is found.
		/// </summary>
		private bool GetNearestCompatibleField( ISelectableItem item, Point pt, Field pivotField, Record pivotRecord, bool cells, RecordPresenter rp, out Record nearestRecord, out FieldItem nearestField )
		{
			nearestField = null;
			nearestRecord = null;

			this.VerifyPivots();

			if ( pivotField == null )
				return false;

			DataRecordPresenter drp = rp as DataRecordPresenter ?? this.GetNearestCompatibleRecordPresenter( item, pt ) as DataRecordPresenter;
			VirtualizingDataRecordCellPanel cellPanel = GridUtilities.GetCellPanel( drp, !cells );

			if ( cellPanel == null )
				return false;

			Rect inViewRect = cellPanel.GetInViewRect();

			if ( inViewRect.IsEmpty )
				return false;

			// The point is converted to panel coordinates and clamped, with the right and bottom
			// edges treated as exclusive. For an in-view rect spanning X 0..200, X = 250 becomes
			// 199 and X = -5 becomes 0, so a drag outside the visible cells still hits the closest
			// edge cell.
			Point panelPoint = this.TransformToDescendant( cellPanel ).Transform( pt );

			if ( panelPoint.X < inViewRect.X )
				panelPoint.X = inViewRect.X;
			else if ( panelPoint.X >= inViewRect.Right )
				panelPoint.X = inViewRect.Right - 1d;

			if ( panelPoint.Y < inViewRect.Y )
				panelPoint.Y = inViewRect.Y;
			else if ( panelPoint.Y >= inViewRect.Bottom )
				panelPoint.Y = inViewRect.Bottom - 1d;

			nearestField = cellPanel.GetNearestCompatibleField( item, panelPoint, pivotField, pivotRecord );

			if ( nearestField != null )
				nearestRecord = drp.Record;

			return nearestField != null;
		}
		#endregion // GetNearestCompatibleField

		#region GetNearestCompatibleRecordPresenter
		/// <summary>
		/// Chooses the pivot record: the pivot cell's record for cells, or for fields the record of
		/// the presenter containing the owner layout's last selectable label, with a header record
		/// replaced by the record it is attached to. Field items return that record's presenter
		/// directly, with no distance search.
		/// </summary>
		private RecordPresenter GetNearestCompatibleRecordPresenter( ISelectableItem item, Point pt )
		{
			this.VerifyPivots();

			RecordPresenter rp = null;
			Record pivotRecord = _pivotRecord;

			if ( item is Cell )
			{
				if ( _pivotCell != null )
					pivotRecord = _pivotCell.Record;
			}
			else if ( item is Field && _pivotField != null )
			{
				if ( _pivotField.Owner != null )
					rp = Utilities.GetAncestorFromType( _pivotField.Owner.LastSelectableItemLabel, typeof( RecordPresenter ), true, this ) as RecordPresenter;

				if ( rp != null )
				{
					pivotRecord = rp.Record;

					if ( pivotRecord is HeaderRecord )
						pivotRecord = ( (HeaderRecord)pivotRecord ).AttachedToRecord;
				}
			}

			if ( item is Field )
				return pivotRecord != null ? pivotRecord.AssociatedRecordPresenter : null;

			if ( pivotRecord == null )
				return null;

			ViewBase view = this.CurrentViewInternal;

			// Without a logical orientation there is no axis to measure distance along, so no
			// presenter is chosen.
			if ( !view.HasLogicalOrientation )
				return null;

			double nearestDistance = double.NaN;
			double distance;
			RecordPresenter nearestPresenter = null;
			List<RecordPresenter> presentersInView = this.GetRecordPresentersInView( true, true, true, true );
			bool crossLevelSelection = this.CurrentViewInternal.IsCrossLevelSelectionSupported;

			foreach ( RecordPresenter presenter in presentersInView )
			{
				Record record = presenter.Record;

				// Candidates must share the pivot's record type and, unless the view supports
				// cross-level selection, its field layout and nesting depth as well.
				if ( record == null || record.RecordType != pivotRecord.RecordType )
					continue;

				if ( !crossLevelSelection && ( record.FieldLayout != pivotRecord.FieldLayout || record.NestingDepth != pivotRecord.NestingDepth ) )
					continue;

				rp = presenter;

				// Corners are translated into this control's coordinates so they can be compared
				// with pt, which is in the same space.
				Point topLeft = rp.TranslatePoint( new Point( 0d, 0d ), this );
				Point bottomRight = rp.TranslatePoint( new Point( rp.ActualWidth, rp.ActualHeight ), this );

				// Only distance along the scrolling axis counts. In a vertical view with a
				// presenter spanning Y 100..120, pt.Y = 110 returns it at once, while pt.Y = 90
				// and pt.Y = 130 both give a distance of 10.
				if ( view.LogicalOrientation == Orientation.Vertical )
				{
					if ( pt.Y >= topLeft.Y && pt.Y <= bottomRight.Y )
						return rp;

					if ( pt.Y < topLeft.Y )
						distance = topLeft.Y - pt.Y;
					else
						distance = pt.Y - bottomRight.Y;
				}
				else
				{
					if ( pt.X >= topLeft.X && pt.X <= bottomRight.X )
						return rp;

					if ( pt.X < topLeft.X )
						distance = topLeft.X - pt.X;
					else
						distance = pt.X - bottomRight.X;
				}

				// NaN means no candidate has been seen yet. The strict comparison keeps the
				// earlier presenter in list order when two distances tie.
				if ( double.IsNaN( nearestDistance ) || distance < nearestDistance )
				{
					nearestDistance = distance;
					nearestPresenter = rp;
				}
			}

			return nearestPresenter;
		}
		#endregion // GetNearestCompatibleRecordPresenter

		#region GetRecordManagerFromCommandParameter
		/// <summary>
		/// Resolves a command target. A null parameter gives the default layout and root manager. A
		/// Record gives its layout and the parent collection's manager, with a header record
		/// swapped for its attached record. A RecordManager gives its own layout, and a FieldLayout
		/// owned by this presenter gives the root manager. Other parameters are logged; callers
		/// must handle a null rm, with fieldLayout still set for a foreign layout.
		/// </summary>
		private void GetRecordManagerFromCommandParameter( RoutedCommand command, object commandParameter, out FieldLayout fieldLayout, out RecordManager rm )
		{
			if ( commandParameter == null )
			{
				fieldLayout = this.DefaultFieldLayout;
				rm = this.RecordManager;
				return;
			}

			fieldLayout = null;

			Record record = commandParameter as Record;

			if ( record != null )
			{
				HeaderRecord headerRecord = record as HeaderRecord;

				if ( headerRecord != null && headerRecord.AttachedToRecord != null )
					record = headerRecord.AttachedToRecord;

				fieldLayout = record.FieldLayout;
				rm = record.ParentCollection.ParentRecordManager;
				return;
			}

			// A FieldLayout parameter also reaches this cast, which leaves rm null for the layout
			// branch below unless that branch reassigns it.
			rm = commandParameter as RecordManager;

			if ( rm != null )
			{
				fieldLayout = rm.FieldLayout;
				return;
			}

			fieldLayout = commandParameter as FieldLayout;

			if ( fieldLayout != null )
			{
				if ( fieldLayout.DataPresenter == this )
				{
					rm = this.RecordManager;
					return;
				}

				GridUtilities.LogDebuggerError( string.Format( "Command: '{0}' - command paramter invalid field layout: {1}", command, commandParameter ) );
				return;
			}

			GridUtilities.LogDebuggerError( string.Format( "Command: '{0}' - Unrecognized command paramter: {1}", command, commandParameter ) );
		}
		#endregion // GetRecordManagerFromCommandParameter

		#region GetRecord
		/// <summary>
		/// Falls back to the record of the RecordPresenter at or above the original source only
		/// when the parameter is null; a non-null, non-record parameter yields null.
		/// </summary>
		private static Record GetRecord( Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo )
		{
			Record record = commandInfo.Parameter as Record;

			if ( record == null && commandInfo.Parameter == null )
			{
				DependencyObject source = commandInfo.OriginalSource as DependencyObject;

				if ( source != null )
				{
					RecordPresenter rp = source as RecordPresenter ?? Utilities.GetAncestorFromType( source, typeof( RecordPresenter ), true ) as RecordPresenter;

					if ( rp != null )
						record = rp.Record;
				}
			}

			return record;
		}
		#endregion // GetRecord

		#region GetRecordsForSelection
		/// <summary>
		/// Collects the records a range selection covers, with the pivot first. Records between
		/// pivot and end are enumerated only when selecting and the two positions differ. The
		/// enumerator depends on SelectionDepthMode, and the direction flag is true when the end
		/// lies after the pivot (pivot 5, end 8 gives true).
		/// </summary>
		private SelectedRecordCollection GetRecordsForSelection( bool select, DataPresenterBase.RangeSelectionEvaluator evaluator )
		{
			SelectedRecordCollection records = new SelectedRecordCollection( this );
			Record pivotRecord = evaluator.PivotRecord;
			Record endRecord = evaluator.EndOfRangeRecord;
			long endPosition = endRecord.OverallSelectionPosition;
			long pivotPosition = pivotRecord.OverallSelectionPosition;
			FieldLayout pivotFieldLayout = pivotRecord.FieldLayout;
			int pivotNestingDepth = pivotRecord.NestingDepth;
			bool crossLevelSelection = this.CurrentViewInternal.IsCrossLevelSelectionSupported;

			if ( endPosition != pivotPosition & select )
			{
				IEnumerator enumerator;

				switch ( this.SelectionDepthMode )
				{
					case SelectionDepthMode.VisibleOnly:
						enumerator = this.GetCrossLevelVisibleRecordsInRange( endRecord, pivotRecord ).GetEnumerator();
						break;
					case SelectionDepthMode.All:
						enumerator = this.GetCrossLevelRecordsInRange( endRecord, pivotRecord, endPosition > pivotPosition ).GetEnumerator();
						break;
					default:
						enumerator = new DataPresenterBase.RecordSelectionEnumerator( endRecord, pivotRecord, endPosition > pivotPosition );
						break;
				}

				while ( enumerator.MoveNext() )
				{
					Record record = enumerator.Current as Record;

					if ( record == null )
						continue;

					// Without cross-level selection, only records at the pivot's layout and
					// nesting depth join the range.
					if ( !crossLevelSelection && ( record.FieldLayout != pivotFieldLayout || record.NestingDepth != pivotNestingDepth ) )
						continue;

					if ( ( (ISelectableItem)record ).IsSelectable && record.VisibilityResolved == Visibility.Visible )
						records.InternalAdd( record );
				}
			}

			// The pivot is inserted at index 0 so it leads the collection. When deselecting a
			// range that is not a range of cells, nothing is added, so the result stays empty.
			if ( select || evaluator.IsRangeOfCells )
			{
				if ( pivotRecord.IsSelectable )
					records.InternalInsert( 0, pivotRecord );
			}

			return records;
		}
		#endregion // GetRecordsForSelection

		#region GetScrollValueHelper
		/// <summary>
		/// A cached value takes precedence even when it differs: cached 40 with actual 35 returns
		/// 40. The ref parameter is read but never changed.
		/// </summary>
		private static double GetScrollValueHelper( double actualValue, ref double? cachedValue )
		{
			if ( cachedValue.HasValue )
				return cachedValue.Value;

			return actualValue;
		}
		#endregion // GetScrollValueHelper

		#region HookPreNotifyInput
		/// <summary>
		/// Subscribes the static handler to the input manager's PreNotifyInput event, so it sees
		/// input before routing, not only input aimed at one presenter.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private static void HookPreNotifyInput()
		{
			InputManager.Current.PreNotifyInput += new NotifyInputEventHandler( OnPreNotifyInput );
		}
		#endregion // HookPreNotifyInput

		#region InitializeRecordManagerDataSource
		/// <summary>
		/// Returns early only when the content site grid is missing and the data source has not
		/// been initialized yet. Otherwise the data source is verified before the items panel is
		/// built from it.
		/// </summary>
		private void InitializeRecordManagerDataSource()
		{
			if ( _contentSiteGrid == null && !_isRecordManagerDataSourceInitialized )
				return;

			this.VerifyRecordManagerDataSource();
			this.InitializeItemsPanel();
		}
		#endregion // InitializeRecordManagerDataSource

		#region InitializeRecordListControlPanel
		/// <summary>
		/// Builds a panel template whose panelType instances get DataPresenter and CurrentView
		/// bound one-time to this control and its current view. It places the list control in grid
		/// row 1, applies the default layout's style if any, binds ItemsSource to InternalRecords
		/// unless this is an export control that is not a report control, and swaps it into the
		/// data area. The template is returned to the caller and is not assigned here.
		/// </summary>
		private ItemsPanelTemplate InitializeRecordListControlPanel( RecordListControl rlc, Type panelType )
		{
			ItemsPanelTemplate template = new ItemsPanelTemplate();
			FrameworkElementFactory factory = new FrameworkElementFactory( panelType );

			template.VisualTree = factory;

			factory.SetBinding( DataPresenterProperty, Utilities.CreateBindingObject( "", BindingMode.OneTime, this ) );
			factory.SetBinding( CurrentViewProperty, Utilities.CreateBindingObject( "", BindingMode.OneTime, this.CurrentViewInternal ) );

			Grid.SetRow( rlc, 1 );

			Style style = this.GetRecordListControlStyle( this.DefaultFieldLayout );

			if ( style != null )
				rlc.Style = style;

			int viewableRecordCount = this.ViewableRecords != null ? this.RecordManager.ViewableRecords.Count : 0;

			if ( !this.IsExportControl || this.IsReportControl )
			{
				this.VerifyInternalRecords();
				rlc.SetBinding( ItemsControl.ItemsSourceProperty, Utilities.CreateBindingObject( InternalRecordsProperty, BindingMode.OneWay, this ) );
			}

			this.ReplaceDataAreaContent( rlc );

			return template;
		}
		#endregion // InitializeRecordListControlPanel

		#region InitializeSpacingOnResizeController
		/// <summary>
		/// A no-op when either the resize controller or the current view is missing; otherwise the
		/// view's inter-record spacing is copied into the controller.
		/// </summary>
		private void InitializeSpacingOnResizeController()
		{
			if ( _resizeController == null )
				return;

			ViewBase view = this.CurrentViewInternal;

			if ( view == null )
				return;

			_resizeController.InterItemSpacingX = view.InterRecordSpacingX;
			_resizeController.InterItemSpacingY = view.InterRecordSpacingY;
		}
		#endregion // InitializeSpacingOnResizeController

		#region ApplyAsyncCommand
		/// <summary>
		/// Only the command currently held in _asyncCommand is applied, so superseded commands are
		/// ignored. The field is cleared before the loaded/visible check, so a command that arrives
		/// while unloaded or hidden is dropped rather than retried. Page-above and page-left select
		/// the first displayed record and other commands the last.
		/// </summary>
		private void ApplyAsyncCommand( DataPresenterBase.AsyncPageCommand apc )
		{
			if ( apc != _asyncCommand )
				return;

			_asyncCommand = null;

			if ( !this.IsLoaded || !this.IsVisible )
				return;

			RoutedCommand command = apc.Command;

			this.SelectFirstOrLastDisplayedRecord( command == DataPresenterCommands.RecordPageAbove || command == DataPresenterCommands.RecordPageLeft, false, false );
		}
		#endregion // ApplyAsyncCommand

		#region OnChildRecordsDisplayOrderChanged
		/// <summary>
		/// A change in child display order can alter the scroll count, so the count version is
		/// bumped before scrollbar visibility is rechecked.
		/// </summary>
		internal void OnChildRecordsDisplayOrderChanged()
		{
			this.BumpScrollCountRecalcVersion();
			this.UpdateScrollBarVisibility();
		}
		#endregion // OnChildRecordsDisplayOrderChanged

		#region OnCurrentViewStateChanged
		/// <summary>
		/// Each action invalidates the matching layout pass. Resize spacing is refreshed for field
		/// layout, measure and render changes but not for arrange-only changes, and scrollbar
		/// visibility is rechecked for every action.
		/// </summary>
		internal void OnCurrentViewStateChanged( object sender, ViewStateChangedEventArgs e )
		{
			switch ( e.Action )
			{
				case ViewStateChangedAction.InvalidateArrange:
					this.InvalidateArrange();
					break;
				case ViewStateChangedAction.InvalidateFieldLayouts:
					this.BumpScrollCountRecalcVersion();
					this.OnFormatSettingsInvalidated();
					this.InitializeSpacingOnResizeController();
					break;
				case ViewStateChangedAction.InvalidateMeasure:
					this.InvalidateMeasure();

					if ( this.CurrentPanel != null )
						this.CurrentPanel.InvalidateMeasure();

					this.InitializeSpacingOnResizeController();
					break;
				case ViewStateChangedAction.InvalidateRender:
					this.InvalidateVisual();
					this.InitializeSpacingOnResizeController();
					break;
			}

			this.UpdateScrollBarVisibility();
		}
		#endregion // OnCurrentViewStateChanged

		#region OnDataContextChanged
		/// <summary>
		/// Pushes the new DataContext to field layouts owned by this presenter whose fields are
		/// initialized, and to the layout and field settings objects only when they hold field
		/// bindings.
		/// </summary>
		private static void OnDataContextChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			DataPresenterBase dp = target as DataPresenterBase;
			int count = dp._fieldLayouts != null ? dp._fieldLayouts.Count : 0;

			for ( int i = 0; i < count; i++ )
			{
				FieldLayout fieldLayout = dp._fieldLayouts[i];

				if ( fieldLayout.DataPresenter == dp && fieldLayout.AreFieldsInitialized )
					GridUtilities.SetCurrentValueIfSourceDefault( fieldLayout, FrameworkElement.DataContextProperty, e.NewValue );
			}

			if ( dp._x_FieldLayoutSettings != null && dp._x_FieldLayoutSettings.HasFieldBinding )
				dp._x_FieldLayoutSettings.SetCurrentValue( FrameworkElement.DataContextProperty, e.NewValue );

			if ( dp._x_FieldSettings != null && dp._x_FieldSettings.HasFieldBinding )
				dp._x_FieldSettings.SetCurrentValue( FrameworkElement.DataContextProperty, e.NewValue );
		}
		#endregion // OnDataContextChanged

		#region OnDynamicResourceChanged
		/// <summary>
		/// Only a RecordNumberSeparator resource change matters here, and it refreshes record
		/// numbers asynchronously.
		/// </summary>
		private void OnDynamicResourceChanged( string propName )
		{
			if ( propName != null && propName == "RecordNumberSeparator" )
				this.BumpRecordNumberVersionAsync();
		}
		#endregion // OnDynamicResourceChanged

		#region OnInvalidateGeneratedStyles
		/// <summary>
		/// Runs only when an invalidation was requested, and clears the request afterwards.
		/// Templates are included unless the stored flag is exactly false.
		/// </summary>
		private void OnInvalidateGeneratedStyles()
		{
			if ( _invalidateGeneratedStylesPending )
			{
				this.InvalidateGeneratedStyles( true, false, _invalidateTemplatesWithPendingGeneratedStyles != false );
				_invalidateGeneratedStylesPending = false;
			}
		}
		#endregion // OnInvalidateGeneratedStyles

		#region OnLayoutUpdated
		/// <summary>
		/// The queue is detached from the field before it is processed, so the loop works on its
		/// own snapshot. Presenters that are no longer visible are dropped without initialization.
		/// Container trimming happens only when a queue was pending, while pending auto-size
		/// operations are processed on every call.
		/// </summary>
		private void OnLayoutUpdated()
		{
			Queue<RecordPresenter> pendingRecords = _recordsPendingNestedContentInitialization;

			if ( pendingRecords != null )
			{
				_recordsPendingNestedContentInitialization = null;

				while ( pendingRecords.Count > 0 )
				{
					RecordPresenter rp = pendingRecords.Dequeue();

					if ( rp.IsVisible )
						rp.InitializeNestedDataContent();
				}

				RecyclingItemsPanel panel = this.CurrentPanel as RecyclingItemsPanel;

				if ( panel != null )
				{
					bool removeDeactivated = false;

					switch ( _cachedRecordContainerRetentionMode )
					{
						case RecordContainerRetentionMode.RetainDeactivatedContainersUntilResize:
						{
							ViewBase view = this.CurrentViewInternal;

							if ( !view.HasLogicalOrientation )
								break;

							// RetainDeactivatedContainersUntilResize trims only when the extent
							// along the logical orientation has shrunk. With a last extent of 600,
							// a new extent of 500 removes containers and 700 keeps them; either
							// way the new extent is remembered.
							double extent = view.LogicalOrientation == Orientation.Vertical ? this.ActualHeight : this.ActualWidth;

							if ( extent < _lastScrollDimensionExtent )
								removeDeactivated = true;

							_lastScrollDimensionExtent = extent;
							break;
						}
						case RecordContainerRetentionMode.RetainDeactivatedContainers:
						case RecordContainerRetentionMode.RetainDeactivatedContainersPermanently:
							break;
						default:
							removeDeactivated = true;
							break;
					}

					if ( removeDeactivated )
						panel.RemoveAllDeactivatedContainers();
				}
			}

			this.ProcessPendingAutoSizeOperations();
		}
		#endregion // OnLayoutUpdated

		#region OnNewFieldLayoutSettings
		/// <summary>
		/// Listens weakly for changes to every property (empty name) of the new settings object,
		/// and gives it this control's DataContext when it has field bindings so those bindings can
		/// resolve.
		/// </summary>
		private void OnNewFieldLayoutSettings()
		{
			if ( _x_FieldLayoutSettings != null )
			{
				System.ComponentModel.PropertyChangedEventManager.AddListener( _x_FieldLayoutSettings, this, string.Empty );

				if ( _x_FieldLayoutSettings.HasFieldBinding )
					_x_FieldLayoutSettings.SetCurrentValue( FrameworkElement.DataContextProperty, this.DataContext );
			}
		}
		#endregion // OnNewFieldLayoutSettings

		#region OnNewFieldSettings
		/// <summary>
		/// Does the same for field settings as OnNewFieldLayoutSettings does for layout settings.
		/// </summary>
		private void OnNewFieldSettings()
		{
			if ( _x_FieldSettings != null )
			{
				System.ComponentModel.PropertyChangedEventManager.AddListener( _x_FieldSettings, this, string.Empty );

				if ( _x_FieldSettings.HasFieldBinding )
					_x_FieldSettings.SetCurrentValue( FrameworkElement.DataContextProperty, this.DataContext );
			}
		}
		#endregion // OnNewFieldSettings

		#region OnPreNotifyInput
		/// <summary>
		/// Intercepts IME-processed PreviewKeyDown input for the focused presenter or its
		/// descendant. IME mode-switch keys never start editing. When auto edit mode can start, a
		/// buffer is created, and each IME keystroke is then marked handled and stored in it,
		/// including the one that started editing, because the check at the end runs after setup.
		/// </summary>
		private static void OnPreNotifyInput( object sender, NotifyInputEventArgs e )
		{
			KeyEventArgs keyArgs = e.StagingItem.Input as KeyEventArgs;

			if ( keyArgs == null || keyArgs.RoutedEvent != Keyboard.PreviewKeyDownEvent )
				return;

			if ( keyArgs.Key != Key.ImeProcessed )
				return;

			DataPresenterBase dp = Keyboard.FocusedElement as DataPresenterBase;

			if ( dp == null )
				dp = Utilities.GetAncestorFromType( Keyboard.FocusedElement as DependencyObject, typeof( DataPresenterBase ), true ) as DataPresenterBase;

			if ( dp == null )
				return;

			bool canEnterEditMode = true;

			switch ( keyArgs.ImeProcessedKey )
			{
				case Key.KanaMode:
				case Key.JunjaMode:
				case Key.HanjaMode:
				case Key.ImeNonConvert:
				case Key.ImeModeChange:
				case Key.DbeKatakana:
				case Key.DbeHiragana:
				case Key.DbeSbcsChar:
				case Key.DbeDbcsChar:
				case Key.DbeNoRoman:
				case Key.DbeEnterImeConfigureMode:
					canEnterEditMode = false;
					break;
			}

			if ( canEnterEditMode && dp.CheckAutoEnterEditMode() )
			{
				dp.UpdateLayout();
				dp._pendingImeProcessed = new List<KeyEventArgs>();

				// Background priority runs the replay after higher-priority work queued at the
				// time, such as input and rendering, so the editor has a chance to take focus
				// first.
				Dispatcher.CurrentDispatcher.BeginInvoke( DispatcherPriority.Background, new Action( () =>
				{
					List<KeyEventArgs> pending = dp._pendingImeProcessed;
					dp._pendingImeProcessed = null;

					if ( pending != null )
					{
						foreach ( KeyEventArgs pendingArgs in pending )
						{
							// Each buffered key is replayed as a fresh event carrying the real key
							// (ImeProcessed with ImeProcessedKey A replays as A) and aimed at
							// whatever element now has focus.
							KeyEventArgs newArgs = new KeyEventArgs( pendingArgs.KeyboardDevice, pendingArgs.InputSource, pendingArgs.Timestamp, pendingArgs.Key == Key.ImeProcessed ? pendingArgs.ImeProcessedKey : pendingArgs.Key );
							newArgs.RoutedEvent = pendingArgs.RoutedEvent;
							newArgs.Source = Keyboard.FocusedElement;
							InputManager.Current.ProcessInput( newArgs );
						}
					}
				} ) );
			}

			if ( dp._pendingImeProcessed != null )
			{
				keyArgs.Handled = true;
				dp._pendingImeProcessed.Add( keyArgs );
			}
		}
		#endregion // OnPreNotifyInput

		#region OnUnloaded
		/// <summary>
		/// When the enclosing Page itself is unloaded, the handlers are swapped so that the next
		/// load refreshes the field layout. A running is-scrolling timer is flushed immediately.
		/// </summary>
		private void OnUnloaded( object sender, RoutedEventArgs e )
		{
			Page page = Utilities.GetAncestorFromType( this, typeof( Page ), true ) as Page;

			if ( page != null && !page.IsLoaded )
			{
				this.Unloaded -= new RoutedEventHandler( OnUnloaded );
				this.Loaded += new RoutedEventHandler( OnLoaded );
			}

			if ( _isScrollingTimer != null && _isScrollingTimer.IsEnabled )
				this.ProcessIsScrollingTimerTick();
		}
		#endregion // OnUnloaded

		#region OnLoaded
		/// <summary>
		/// Restores the unload handler before refreshing, so the handlers keep alternating across
		/// repeated page navigations.
		/// </summary>
		private void OnLoaded( object sender, RoutedEventArgs e )
		{
			this.Loaded -= new RoutedEventHandler( OnLoaded );
			this.Unloaded += new RoutedEventHandler( OnUnloaded );
			this.RefreshFieldLayout();
		}
		#endregion // OnLoaded

		#region OnPerformFieldAutoSize
		private object OnPerformFieldAutoSize( object parameter )
		{
			this.ProcessPendingAutoSizeOperations();
			return null;
		}
		#endregion // OnPerformFieldAutoSize

		#region OnProcessSortCriteria
		/// <summary>
		/// Does nothing until a record list control exists (unless this is a non-report export
		/// control) and a record manager exists. A change in the default layout's group-by version
		/// resets the overall scroll position to 0; with no sorted fields the version counts as 0.
		/// </summary>
		private void OnProcessSortCriteria( FieldLayout fieldLayout )
		{
			if ( ( _currentRecordListControl == null && ( !this.IsExportControl || this.IsReportControl ) ) || _recordManager == null )
				return;

			int groupbyVersion = 0;

			if ( this.DefaultFieldLayout != null && this.DefaultFieldLayout.HasSortedFields )
				groupbyVersion = this.DefaultFieldLayout.SortedFields.GroupbyVersion;

			this.BumpOverallSortVersion();

			if ( groupbyVersion != _groupbyVersion )
			{
				_groupbyVersion = groupbyVersion;
				( (IViewPanelInfo)this ).OverallScrollPosition = 0;
			}

			// Sorting is not verified while the record manager is resetting.
			if ( !_recordManager.IsInReset )
				_recordManager.VerifySort();
		}
		#endregion // OnProcessSortCriteria

		#region OnRequestBringIntoView
		/// <summary>
		/// Handles only bring-into-view requests raised by this control itself with an empty target
		/// rect, and only after a preview mouse down was recorded; those args are consumed once.
		/// The request is replaced by one for the element under the mouse, clipped to this
		/// control's bounds.
		/// </summary>
		private static void OnRequestBringIntoView( object sender, RequestBringIntoViewEventArgs e )
		{
			if ( e.OriginalSource != sender || !e.TargetRect.IsEmpty )
				return;

			DataPresenterBase dp = sender as DataPresenterBase;

			if ( dp._previewMouseDownArgs == null )
				return;

			Point pt = dp._previewMouseDownArgs.GetPosition( dp );
			dp._previewMouseDownArgs = null;

			DependencyObject element = dp.InputHitTest( pt ) as DependencyObject;

			if ( element != null )
			{
				// Content elements are not visuals, so the walk steps through the logical tree to
				// a visual ancestor before walking up.
				while ( element is ContentElement )
					element = LogicalTreeHelper.GetParent( element );

				DependencyObject firstFocusable = null;

				// Stops at the first recognized presenter type or at this control. If the walk
				// reaches the root without stopping, the first focusable element passed on the way
				// is used instead.
				for ( ; element != null; element = Utilities.GetParent( element, false ) )
				{
					if ( element is CellValuePresenter
						|| element is LabelPresenter
						|| element is FieldGroupLabelPresenter
						|| element is CellPresenterBase
						|| element is RecordCellAreaBase
						|| element is RecordPresenter
						|| element is GroupByAreaBase
						|| element == dp )
						break;

					if ( firstFocusable == null )
					{
						IInputElement inputElement = element as IInputElement;

						if ( inputElement != null && inputElement.Focusable )
							firstFocusable = element;
					}
				}

				if ( element == null )
					element = firstFocusable;

				UIElement uiElement = element as UIElement;

				if ( uiElement != null && uiElement != dp )
				{
					GeneralTransform transform = uiElement.TransformToAncestor( dp );

					if ( transform != null )
					{
						Rect rect = transform.TransformBounds( new Rect( uiElement.RenderSize ) );
						rect.Intersect( new Rect( dp.RenderSize ) );

						if ( !rect.IsEmpty )
							dp.BringIntoView( rect );
					}
				}
			}

			// The original request is always marked handled at this point, even when nothing was
			// brought into view.
			e.Handled = true;
		}
		#endregion // OnRequestBringIntoView

		#region OnScrollViewerScrollChanged
		/// <summary>
		/// Every bubbling scroll change bumps ScrollVersion, but only scroll viewers templated by a
		/// RecordListControl also invalidate arrange.
		/// </summary>
		private static void OnScrollViewerScrollChanged( object sender, RoutedEventArgs e )
		{
			DataPresenterBase dp = sender as DataPresenterBase;

			if ( dp != null )
			{
				ScrollViewer scrollViewer = e.OriginalSource as ScrollViewer;

				if ( scrollViewer != null && scrollViewer.TemplatedParent is RecordListControl )
					dp.InvalidateArrange();

				dp.ScrollVersion++;
			}
		}
		#endregion // OnScrollViewerScrollChanged

		#region OnIsScrollingTimerTick
		private void OnIsScrollingTimerTick( object sender, EventArgs e )
		{
			this.ProcessIsScrollingTimerTick();
		}
		#endregion // OnIsScrollingTimerTick
	}
}
