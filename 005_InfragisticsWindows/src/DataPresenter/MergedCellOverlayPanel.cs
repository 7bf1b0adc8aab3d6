using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Windows.Virtualization;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.DataPresenter
{
    // This panel manages MergedCellPresenters for the data presenter. 
    // 
    internal class MergedCellOverlayPanel : Panel
    {
        #region UNUSED_CELL_LIMIT

        private const int UNUSED_CELL_LIMIT = 100;

        #endregion	//UNUSED_CELL_LIMIT

        #region MergedCellOverlayPanelProperty

        internal static readonly DependencyProperty MergedCellOverlayPanelProperty = 
            DependencyProperty.RegisterAttached( "MergedCellOverlayPanel",
                typeof( Panel ), typeof( MergedCellOverlayPanel ),
                new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.Inherits ) );

        internal static Panel GetMergedCellOverlayPanel( DependencyObject obj )
        {
            return (Panel)obj.GetValue( MergedCellOverlayPanelProperty );
        }

        internal static void SetMergedCellOverlayPanel( DependencyObject obj, Panel value )
        {
            obj.SetValue( MergedCellOverlayPanelProperty, value );
        }
        #endregion // MergedCellOverlayPanelProperty

        #region Constructor



        internal MergedCellOverlayPanel( RecyclingItemsPanel owner, DataPresenterBase dataPresenter )
        {
            _owner = owner;
            SetMergedCellOverlayPanel( owner, this );
            CoreUtilities.ValidateNotNull( _owner, "owner" );

            _isSynchronousControl = dataPresenter.IsSynchronousControl;
            _activeRecordTracker = new PropertyValueTracker( dataPresenter, 
                DataPresenterBase.ActiveRecordProperty, new PropertyValueTracker.PropertyValueChangedHandler( OnActiveRecordChanged ), false );
        }

        #endregion	//Constructor

        #region Data Members

        private RecyclingItemsPanel _owner;

        // _fieldInfoMap is a dictionary of field to FieldInfo instance. FieldInfo instances 
        // allow us to track merged cells per field in the data presenter.
        // 
        private Dictionary<Field, FieldInfo> _fieldInfoMap = new Dictionary<Field, FieldInfo>( );

        // _unusedCellCount tracks the number of unused cells per field. It keeps track of the 
        // the count of merged cells whose ActiveDataRecordCount is 0 per field.
        // 
        private class FieldInfo : IComparable<FieldInfo>
        {
            internal readonly Field _field;
            internal List<MergedCellPresenter> _mergedCells;
            internal int _unusedCellCount;

            internal FieldInfo( Field field )
            {
                _field = field;
                _mergedCells = new List<MergedCellPresenter>( );
            }

            #region IComparable<FieldInfo> Members

            public int CompareTo( FieldInfo other )
            {
                return other._unusedCellCount.CompareTo( _unusedCellCount );
            }

            #endregion
        }

        private int _measureVersion;

        private bool _isSynchronousControl;

        private PropertyValueTracker _activeRecordTracker;	

        #endregion	//Data Members

        #region MeasureOverride

        protected override Size MeasureOverride(Size availableSize)
        {
            if ( _measureVersion < int.MaxValue )
                _measureVersion++;
            else
                _measureVersion = 0;

            Size size = base.MeasureOverride( availableSize );

            // We reuse the same merged cell presenters and check the new state of the panel 
            // (which is known only after the measure pass) against the old state to check
            // to see if any cells can be reused. Also in the same measure pass, a field may 
            // have multiple merged cells representing multiple items in the data collection.
            // To support scenarios like that, merged cell presenters are tracked per field.
            // 
            foreach ( FieldInfo fieldInfo in _fieldInfoMap.Values)
            {
                for ( int i = 0, count = fieldInfo._mergedCells.Count; i < count; i++ )
                {
                    fieldInfo._mergedCells[i].OnMeasurePassStarted( _measureVersion );
                }
            }

            // Have to iterate over the record presenters in the order of the records in the
            // collection because we we have to merge contiguous cells with the same value together
            // i.e. when the field value of a record is same as that of the previous one we have to
            // show them in the same merged cell presenter.
            // 
            // Use of FieldLayout.GetItemAtIndex can be dangerous if the collection is being
            // modified on a different thread, whereas the display is being updated on the foreground.
            // These records do need to match up with what's actually displayed on the screen because:
            // 1) We're iterating over them in the same order that the record presenters are displayed,
            //    so these actually need to match the record presenters.
            // 2) This is directly using the MergedCell.ActiveDataRecords property, in which case we want
            //    to match the actual record presenters.
            // Therefore, rather than iterate over the actual data records, simply iterate over the record
            // presenters directly since they are already in order and are what's actually important.
            //
            List<RecordPresenterSortInfo> recordPresenters = new List<RecordPresenterSortInfo>( );
            foreach( FrameworkElement child in _owner.ChildElements )
            {
                if ( child.Visibility != Visibility.Collapsed )
                {
                    RecordPresenter rp = RecordListControl.GetRecordPresenterFromContainer( child );
                    if ( null != rp )
                        recordPresenters.Add( new RecordPresenterSortInfo( rp ) );
                }
            }
            recordPresenters.Sort();

            Dictionary<Field, MergedCellPresenter> fieldToPrevMergedCellPresenterMap = new Dictionary<Field, MergedCellPresenter>( );
            DataRecord prevRcd = null;
            bool? prevIsOpacityReduced = false;
            bool? prevIsRecordSelected = false;
            foreach( RecordPresenterSortInfo rpsi in recordPresenters)
            {
                #region Walk Record Presenters
                
                RecordPresenter rp = rpsi._rp;

                // Need to consider only data records.
                DataRecord dataRecord = rp.Record as DataRecord;
                if ( null == dataRecord || dataRecord.IsSpecialRecord )
                {
                    prevRcd = null;
                    prevIsOpacityReduced = null;
                    prevIsRecordSelected = null;
                    continue;
                }

                bool opacityReduced = rp.IsOpacityReduced;
                bool isSelected = dataRecord.IsSelected;

                FieldLayout fieldLayout = dataRecord.FieldLayout;
                FieldCollection fields = fieldLayout.Fields;
                ChildRecordsDisplayOrder childRecordsDisplayOrder = fieldLayout.ChildRecordsDisplayOrderResolved;

                bool hasChildBands = rp.HasNestedContent || dataRecord.HasVisibleChildren;
                if ( hasChildBands && ChildRecordsDisplayOrder.BeforeParent == childRecordsDisplayOrder )
                {
                    prevRcd = dataRecord;

                    prevIsOpacityReduced = opacityReduced;
                    prevIsRecordSelected = isSelected;

                    continue;
                }

                // If there is row header, clear out the prev merged cells dictionary since row headers
                // will not be merged.
                // 
                if ( rp.HasHeaderContent || null == prevRcd )
                    fieldToPrevMergedCellPresenterMap.Clear( );

                if ( null != prevRcd && prevIsOpacityReduced == opacityReduced && prevIsRecordSelected == isSelected
                    && prevRcd.FieldLayout == fieldLayout && prevRcd.ParentRecord == dataRecord.ParentRecord )
                {
                    Field[] mergedCellFields = fieldLayout.Fields.MergedCellFields;

                    #region For Each Field

                    for ( int i = 0; i < mergedCellFields.Length; i++ )
                    {
                        Field field = mergedCellFields[ i ];

                        MergedCellPresenter mergedCell = null;
                        object mergedValue;
                        if ( field.ShouldCellsBeMerged( prevRcd, dataRecord, out mergedValue ) )
                        {
                            // If there is no cell presenter for this field so far, look it up in our
                            // dictionary. Note that cell presenters are re-used and recycled for 
                            // performance purposes.
                            //
                            FieldInfo fieldInfo;
                            if ( !_fieldInfoMap.TryGetValue( field, out fieldInfo ) )
                            {
                                fieldInfo = new FieldInfo( field );
                                _fieldInfoMap.Add( field, fieldInfo );
                            }

                            fieldToPrevMergedCellPresenterMap.TryGetValue( field, out mergedCell );
                            if ( null != mergedCell && mergedCell.HasDataRecordContext( prevRcd ) )
                            {
                                if ( mergedCell.HasDataRecordContext( dataRecord ) )
                                {
                                    continue;
                                }
                                else
                                {
                                    mergedCell.AddDataRecordContext( dataRecord );
                                    continue;
                                }
                            }

                            for ( int mcIdx = 0; mcIdx < fieldInfo._mergedCells.Count; mcIdx++ )
                            {
                                MergedCellPresenter mc = fieldInfo._mergedCells[mcIdx];
                                if ( null != mc && mc.ActiveDataRecordCount <= 0 )
                                {
                                    bool mcHasPrevRcd = mc.HasDataRecordContext( prevRcd );
                                    bool mcHasCurrRcd = mc.HasDataRecordContext( dataRecord );
                                    if ( mcHasCurrRcd || mcHasPrevRcd )
                                    {
                                        mergedCell = mc;
                                        fieldToPrevMergedCellPresenterMap[ field ] = mc;

                                        if ( !mcHasCurrRcd )
                                        {
                                            mc.AddDataRecordContext( dataRecord );
                                            break;
                                        }
                                        else if ( mcHasPrevRcd )
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            mc.AddDataRecordContext( prevRcd );
                                            break;
                                        }
                                    }
                                }
                            }

                            // If there is no cell presenter so far allocated for this field, then go through
                            // the cell presenters looking for an inactive or unused one.
                            //
                            if ( null == mergedCell )
                            {
                                for ( int mcIdx = 0; mcIdx < fieldInfo._mergedCells.Count; mcIdx++ )
                                {
                                    MergedCellPresenter mc = fieldInfo._mergedCells[mcIdx];
                                    if ( null != mc && mc.ActiveDataRecordCount <= 0 )
                                    {
                                        mergedCell = mc;
                                        fieldToPrevMergedCellPresenterMap[ field ] = mc;
                                        mc.AddDataRecordContext( prevRcd );
                                        mc.AddDataRecordContext( dataRecord );
                                        break;
                                    }
                                }
                            }

                            // If no unused cell presenters were found, allocate a new one.
                            //
                            if ( null == mergedCell )
                            {
                                mergedCell = new MergedCellPresenter( field, _measureVersion );
                                fieldToPrevMergedCellPresenterMap[ field ] = mergedCell;
                                mergedCell.AddDataRecordContext( prevRcd );
                                mergedCell.AddDataRecordContext( dataRecord );
                                fieldInfo._mergedCells.Add( mergedCell );
                                this.Children.Add( mergedCell );
                            }

                            if ( null != mergedCell )
                            {
                                // Set the value and IsSelected last because that will invalidate the presenter.
                                mergedCell.Value = mergedValue;
                                Cell cell = dataRecord.GetCellIfAllocated( field );
                                mergedCell.SetValue( MergedCellPresenter.IsSelectedProperty, KnownBoxes.FromValue( null != cell && cell.IsSelected ) );
                            }
                        }

                        if ( null == mergedCell )
                            fieldToPrevMergedCellPresenterMap.Remove( field );
                        else
                        {
                            mergedCell.SetValue( RecordPresenter.IsOpacityReducedPropertyKey, KnownBoxes.FromValue( opacityReduced ) );
                            mergedCell.SetValue( CellValuePresenter.IsRecordSelectedPropertyKey, KnownBoxes.FromValue( isSelected ) );
                        }
                    }

                    #endregion	// For Each Field
                }
                else
                {
                    fieldToPrevMergedCellPresenterMap.Clear( );
                }

                if ( 0 == fields.MergedCellFieldCount || hasChildBands && ChildRecordsDisplayOrder.AfterParent == childRecordsDisplayOrder )
                {
                    prevRcd = null;

                    prevIsOpacityReduced = null;
                    prevIsRecordSelected = null;
                }
                else
                {
                    prevRcd = dataRecord;

                    prevIsOpacityReduced = opacityReduced;
                    prevIsRecordSelected = isSelected;
                }

                #endregion	// Walk Record Presenters
            }

            // Traverse the _fieldInfoMap and set each merged cell's final cell value presenter 
            // desired size.
            // 
            List<Field> fieldsToRemove = new List<Field>( );
            List<Field> fieldsWithUnusedCells = new List<Field>( );
            int totalUnusedCells = 0;
            foreach( FieldInfo fieldInfo in _fieldInfoMap.Values )
            {
                FieldLayout fieldLayout = fieldInfo._field.Owner;

                // If the field layout is deallocated, schedule the field info to be removed.
                // 
                if ( null == fieldLayout
                    || !fieldLayout.IsInitialRecordLoaded
                    || !fieldLayout.Fields.MergedCellFields.Contains( fieldInfo._field ) )
                {
                    // Remove deallocated merged cells from the overlay panel.
                    foreach( MergedCellPresenter mergedCell in fieldInfo._mergedCells )
                    {
                        if ( null != mergedCell )
                            this.Children.Remove( mergedCell );
                    }

                    fieldsToRemove.Add( fieldInfo._field );
                    continue;
                }

                Size finalCellValueDesiredSize = new Size( );
                fieldLayout.TemplateDataRecordCache.GetCellValuePresenterDesiredSize( fieldInfo._field, out finalCellValueDesiredSize );
                fieldInfo._unusedCellCount = 0;

                for ( int i = 0; i < fieldInfo._mergedCells.Count; i++ )
                {
                    MergedCellPresenter mergedCell = fieldInfo._mergedCells[i];
                    if ( null != mergedCell )
                    {
                        mergedCell.OnMeasurePassEnded( finalCellValueDesiredSize );

                        if ( 0 == mergedCell.ActiveDataRecordCount )
                            fieldInfo._unusedCellCount++;
                    }
                }

                if ( fieldInfo._unusedCellCount > 0 )
                {
                    totalUnusedCells += fieldInfo._unusedCellCount;
                    fieldsWithUnusedCells.Add( fieldInfo._field );
                }
            }

            if ( totalUnusedCells > UNUSED_CELL_LIMIT )
            {
                int numFields = fieldsWithUnusedCells.Count;

                fieldsWithUnusedCells.Sort( );

                // Remove all the unused cells that go beyond the UNUSED_CELL_LIMIT. We remove
                // more than a single cell at a time to reduce the number for RemoveFromParent / AddToParent
                // calls.
                // 
                int unusedCellsToRemove = totalUnusedCells - UNUSED_CELL_LIMIT;
                while ( unusedCellsToRemove > 0 )
                {
                    int perFieldMinUnusedCellCount = unusedCellsToRemove / numFields;

                    for ( int i = 0; i < numFields; i++ )
                    {
                        FieldInfo fieldInfo = _fieldInfoMap[ fieldsWithUnusedCells[i] ];
                        if ( fieldInfo._unusedCellCount > perFieldMinUnusedCellCount )
                        {
                            int numCellsToRemove = fieldInfo._unusedCellCount - perFieldMinUnusedCellCount;
                            int numMergedCells = fieldInfo._mergedCells.Count;
                            for ( int j = numMergedCells - 1; j >= 0; j-- )
                            {
                                MergedCellPresenter mergedCell = fieldInfo._mergedCells[ j ];
                                if ( null != mergedCell && 0 == mergedCell.ActiveDataRecordCount )
                                {
                                    fieldInfo._unusedCellCount--;
                                    unusedCellsToRemove--;
                                    numCellsToRemove--;
                                    totalUnusedCells--;

                                    fieldInfo._mergedCells.RemoveAt( j );
                                    Children.Remove( mergedCell );

                                    // Make we are not removing more than required.
                                    if ( numCellsToRemove < 1 )
                                        break;
                                }
                            }
                        }

                        // Make we are not removing more than required.
                        if ( unusedCellsToRemove < 1 )
                            break;
                    }
                }
            }

            if ( fieldsToRemove.Count > 0 )
            {
                for ( int i = 0; i < fieldsToRemove.Count; i++ )
                {
                    _fieldInfoMap.Remove( fieldsToRemove[i] );
                }
            }

            return size;
        }

        #endregion	//MeasureOverride

        #region OnChildDesiredSizeChanged

        protected override void OnChildDesiredSizeChanged(UIElement child)
        {
        }

        #endregion	//OnChildDesiredSizeChanged

        #region ArrangeOverride

        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);

            List<MergedCellPresenterSortInfo> listSortInfo = new List<MergedCellPresenterSortInfo>(Children.Count);

            foreach (MergedCellPresenter child in this.Children)
            {
                if (null != child && Visibility.Visible == child.Visibility)
                {
                    listSortInfo.Add(new MergedCellPresenterSortInfo(child));
                }
            }

			listSortInfo.Sort();

            Geometry scrollableAreaClipGeom = null;
            Rect scrollableAreaRect = Rect.Empty;
            Field prevField = null;
            Rect? prevMergedArea = null;
            int count = listSortInfo.Count;


            // Arrange each mergedCellPresenter at appropriate place
            //
            for (int i = 0; i < count; i++)
            {
                MergedCellPresenter mergedCell = listSortInfo[i]._mergedCell;
                if (null != mergedCell)
                {
                    if (0 == mergedCell.ActiveDataRecordCount)
                    {
                        mergedCell.Arrange(new Rect(new Point(-10000, -10000), mergedCell.DesiredSize));
                        continue;
                    }

                    Field field = mergedCell.Field;

					if ( field != prevField )
					{
						prevMergedArea = null;
						prevField = field;
					}


					bool scrollableAreaField = (FixedFieldLocation.Scrollable == field.FixedLocation);

                    // Create the list of items (those displayed in the scrolling area) containing the Field
                    //
                    int itemCnt = mergedCell.DataRecords.Count;
                    DataRecord lastDataRecord = null;
                    Rect? mergedArea = null;

                    for (int j = 0; j < itemCnt; j++)
                    {
                        DataRecord dataRecord = mergedCell.DataRecords[j];
                        if (null != dataRecord)
                        {
                            DataRecordPresenter drp =
                                dataRecord.AssociatedRecordPresenter as DataRecordPresenter;

                            if (null != drp)
                            {
                                VirtualizingDataRecordCellPanel vdr = 
                                    drp.AssociatedVirtualizingDataRecordCellPanel;

                                if (null != vdr)
                                {
                                    Control cvfe = vdr.GetCellElement(field, false);
                                    if (null != cvfe)
                                    {
                                        if (lastDataRecord != null)
                                        {
                                            if (lastDataRecord.ParentRecord != dataRecord.ParentRecord)
                                                scrollableAreaClipGeom = null;
                                        }

                                        lastDataRecord = dataRecord;

                                        // for the scrollingarea fields append a clip to the cvpm and create a
                                        // clip geometry lazily for the visible area
                                        //
                                        if (null == scrollableAreaClipGeom && scrollableAreaField && !_isSynchronousControl)
                                        {
                                            // gets the scrollable area rectangle
                                            // 
                                            scrollableAreaRect = vdr.ScrollableAreaRect;
                                            if (scrollableAreaRect.Width > 0)
                                            {
                                                // Clip is relative to the scrollable area which has to 
                                                // be mapped to the locaton of DataPresenter
                                                //
                                                Point cvpOffset = vdr.TranslatePoint( default(Point), _owner );
                                                if ( dataRecord.FieldLayout.IsHorizontal )
                                                {
                                                    scrollableAreaRect.X = 0;
                                                    scrollableAreaRect.Y += cvpOffset.Y;
                                                    scrollableAreaRect.Width = finalSize.Width;
                                                }
                                                else
                                                {
                                                    scrollableAreaRect.X += cvpOffset.X;
                                                    scrollableAreaRect.Y = 0;
                                                    scrollableAreaRect.Height = finalSize.Height;
                                                }

                                                scrollableAreaClipGeom = new RectangleGeometry(scrollableAreaRect);
                                            }
                                        }

                                        Point offset = cvfe.TranslatePoint(default(Point), _owner);
                                        Rect childBounds 
                                            = new Rect(
                                                offset,
                                                cvfe.RenderSize);

                                        if (childBounds.Bottom < 0 || childBounds.Right < 0)
                                            continue;

                                        if (mergedArea != null)
                                            childBounds.Union((Rect)mergedArea);

                                        mergedArea = childBounds;
                                    }
                                }
                            }
                        }
                    }

                    if (mergedArea != null)
                    {
                        Rect rect = (Rect)mergedArea;

						bool sharesEdgeWithPreviousSibling = false;
						if ( null != prevMergedArea )
						{
							if ( field.Owner.IsHorizontal )
							{
								if ( CoreUtilities.AreClose( rect.Left, prevMergedArea.Value.Right ) )
									sharesEdgeWithPreviousSibling = true;
							}
							else
							{
								if ( CoreUtilities.AreClose( rect.Top, prevMergedArea.Value.Bottom ) )
									sharesEdgeWithPreviousSibling = true;
							}
						}

						mergedCell.SharesEdgeWithPreviousSibling = sharesEdgeWithPreviousSibling;

                        if ( !_isSynchronousControl )
                        {
                            Geometry clipGeom = null;

                            // for the scrollable area fields append a clip to the cvpm, clip is composite of
                            // rect intersection and clipgeom
                            //
                            if (null != scrollableAreaClipGeom && scrollableAreaField)
                            {
                                clipGeom = Geometry.Combine(
                                    new RectangleGeometry(rect), // geometry to combine
                                    scrollableAreaClipGeom, // geometry to clip to
                                    GeometryCombineMode.Intersect, // combining method
                                    new TranslateTransform(-rect.Left, -rect.Top) // relative offset
                                    );

                            }

                            if (null != clipGeom)
                                mergedCell.Clip = clipGeom;
                            else
                                mergedCell.ClearValue(UIElement.ClipProperty);
                        }

                        mergedCell.Measure(rect.Size);
                        mergedCell.Arrange(rect);
                        mergedCell.SyncCVPProperties( );

                        prevMergedArea = mergedArea;
                    }
                    else
                    {
                        mergedCell.Arrange(new Rect(new Point(-10000, -10000), mergedCell.DesiredSize));
                    }
                }
            }


            return finalSize;
        }

        #endregion	//ArrangeOverride

		#region Private Methods

        #region OnActiveRecordChanged
        
        private void OnActiveRecordChanged( )
        {
			// Need to invalidate the measure and arrange when the active record changes.
			// 
			InvalidateMeasure( );
			InvalidateArrange( );
        }

        #endregion	//OnActiveRecordChanged

		#endregion	// Private Methods

		// We need to sort these before merging contiguous cells together hence they need
		// to implement IComparable<T>.
		// 
        #region RecordPresenterSortInfo Struct
        
        private struct RecordPresenterSortInfo : IComparable<RecordPresenterSortInfo>
        {
            internal readonly RecordPresenter _rp;
            internal readonly int _sortPosition;

            internal RecordPresenterSortInfo(RecordPresenter rp)
            {
                _rp = rp;
                _sortPosition = rp.Record.OverallScrollPosition;
            }

            #region IComparable<RecordPresenterSortInfo> Members

            public int CompareTo( RecordPresenterSortInfo other )
            {
                return _sortPosition.CompareTo( other._sortPosition );
            }

            #endregion
        }
        
        #endregion	//RecordPresenterSortInfo Struct

        #region MergedCellPresenterSortInfo Struct
        
        private struct MergedCellPresenterSortInfo : IComparable<MergedCellPresenterSortInfo>
        {
            internal readonly MergedCellPresenter _mergedCell;
            internal readonly int _sortPosition;

            internal MergedCellPresenterSortInfo(MergedCellPresenter mergedCell)
            {
                _mergedCell = mergedCell;
                _sortPosition = mergedCell.DataRecords[0].OverallScrollPosition;
            }

            #region IComparable<MergedCellPresenterSortInfo> Members

            public int CompareTo( MergedCellPresenterSortInfo other )
            {
                Field left = _mergedCell.Field;
                Field right = other._mergedCell.Field;

                if ( left == right )
                    return _sortPosition.CompareTo( other._sortPosition );

                return left.Index.CompareTo( right.Index );
            }

            #endregion
        }
        
        #endregion	//MergedCellPresenterSortInfo Struct
    }
}
