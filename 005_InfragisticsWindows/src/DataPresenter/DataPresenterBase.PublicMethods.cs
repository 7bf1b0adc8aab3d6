using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Collections;
using Infragistics.Controls;
using Infragistics.Shared;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Tiles;
using Infragistics.Windows.Virtualization;

namespace Infragistics.Windows.DataPresenter
{
    #region DataPresenterBase Class

    public abstract partial class DataPresenterBase : IGControlBase,
        IResizeHost
        , ISelectionHost
        , ICommandHost
        , IDeferredScrollHost
        , IViewPanelInfo
		, IAutoResizeHost 
	    , IWeakEventListener
	    , ISupportScrollHelper
        , IEmbeddedVisualPaginatorFactory
        , IAsyncPagingDataSourceConsumer
        , IComplexFocusableControl
    {
		/// <summary>
		/// Exports the contents of this DataPresenterBase synchronously. Uses the specified options.
		/// </summary>
		/// <param name="exporter">The exporter to use.</param>
		/// <param name="options">The export options to use.</param>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void Export(IDataPresenterExporter exporter, IExportOptions options)
        {
            this.ExportHelper.Export(exporter, options);
        }

		/// <summary>
		/// Exports the contents of this DataPresenterBase asynchronously. Uses the specified options.
		/// </summary>
		/// <param name="exporter">The exporter to use.</param>
		/// <param name="options">The export options to use.</param>
		/// <param name="showExportStatus">True to show export status, false otherwise.</param>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void ExportAsync(IDataPresenterExporterAsync exporter, IExportOptions options, bool showExportStatus)
        {
            this.ExportHelper.ExportAsync(exporter, options, showExportStatus);
        }

		/// <summary>
		/// Exports the contents of this DataPresenterBase asynchronously. Uses the specified options.
		/// </summary>
		/// <param name="exporter">The exporter to use.</param>
		/// <param name="options">The export options to use.</param>
		/// <param name="showExportStatus">True to show export status, false otherwise.</param>
		/// <param name="duration">The duration passed on to the export helper.</param>
		/// <param name="interval">The interval passed on to the export helper.</param>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void ExportAsync(IDataPresenterExporterAsync exporter, IExportOptions options, 
            bool showExportStatus, TimeSpan duration, TimeSpan interval)
        {
            this.ExportHelper.ExportAsync(exporter, options, showExportStatus, duration, interval);
        }
		
		/// <summary>
        /// Retrieves the list of cells that are currently in view.
        /// </summary>
        /// <returns>A list of cells that are in view.</returns>
		public List<VisibleDataBlock> GetCellsInView()
		{
			return VisibleDataBlock.Create(this);
        }

        /// <summary>
        /// Returns the <see cref="DataRecord"/> associated with the specified data item.
        /// </summary>
        /// <param name="dataItem">The object for which to locate the <see cref="DataRecord"/>.</param>
        /// <param name="recursive">Specifies whether to locate the <see cref="DataRecord"/> if it is a child record.</param>
        /// <returns>The <see cref="DataRecord"/> associated with the <paramref name="dataItem"/>, or null if
        /// the record can't be found.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="dataItem"/> parameter is null.</exception>
        /// <exception cref="ArgumentException">The located record does not belong to this DataPresenterBase.</exception>
        public DataRecord GetRecordFromDataItem(object dataItem, bool recursive)
        {
            if (dataItem == null)
                throw new ArgumentNullException("dataItem");

            DataRecord dr = ((DataRecordCollection)this.RecordManager.Unsorted).GetDataRecordFromDataItem(dataItem, recursive);

            if (dr != null && dr.DataPresenter != this)
                throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_7"));

            return dr;
        }

        /// <summary>
        /// Returns an array of <see cref="DataRecord"/> instances associated with the specified data items.
        /// </summary>
        /// <param name="dataItems">An array containing the data items to search for.</param>
        /// <param name="recursive">Specifies whether to locate <see cref="DataRecord"/> instances that are child records.</param>
        /// <returns>An array of <see cref="DataRecord"/> instances in the order of the passed in data items.</returns>
        /// <remarks>
        /// <para class="body">
        /// Data items that don't match any <see cref="DataRecord"/> instances are ignored.
        /// </para>
        /// </remarks>
        public DataRecord[] GetRecordsFromDataItems(object[] dataItems, bool recursive)
        {
            DataItemRecordMap map = new DataItemRecordMap(this, dataItems);

            // If we didn't have to map anything then all of the data items were null.
            // In that case just return an empty list of records.
            if (0 == map._itemsRemainingToBeMapped)
                return new DataRecord[0];

            ((DataRecordCollection)this.RecordManager.Unsorted).LoadDataItemRecordMap(map, recursive);

            // Transfer the results to an array. We have to go through the _dataItemsForComparison
            // array to add items in the order they were in the passed in array. 
            List<DataRecord> list = new List<DataRecord>(map._map.Count);
            if (map._dataItemsForComparison != null)
            {
                for (int i = 0; i < map._dataItemsForComparison.Length; i++)
                {
                    DataRecord dr;

                    if (map._map.TryGetValue(map._dataItemsForComparison[i], out dr) && dr != null)
                        list.Add(dr);
                }
            }

            return list.ToArray();
        }

		/// <summary>
        /// Returns a list of the <see cref="Record">records</see> that are currently in the visible viewport.
        /// </summary>
        /// <param name="recursive">Specifies whether child records should also be returned.</param>
        /// <returns>A list of currently visible <see cref="Record">records</see>.</returns>        
        public Record[] GetRecordsInView(bool recursive)
        {
			return this.GetRecordsInView(recursive, false);
		}

        internal Record[] GetRecordsInView(bool recursive, bool ignoreAnimations, bool skipUpdateLayout = false
            , bool processPendingInvalidateGeneratedStyles = true
            )
        {
            List<RecordPresenter> visibleRecordPresenters = this.GetRecordPresentersInView( recursive,ignoreAnimations, skipUpdateLayout, processPendingInvalidateGeneratedStyles );
            Record[] visibleRecords = new Record[visibleRecordPresenters.Count];

            for (int i = 0; i < visibleRecordPresenters.Count; i++)
                visibleRecords[i] = visibleRecordPresenters[i].Record;
            return visibleRecords;
        }

        internal List<RecordPresenter> GetRecordPresentersInView( bool recursive, bool ignoreAnimations
            , bool skipUpdateLayout = false
            , bool processPendingInvalidateGeneratedStyles = true
            )
        {
            if (this._invalidateGeneratedStylesPending && processPendingInvalidateGeneratedStyles)
                this.OnInvalidateGeneratedStyles();

            // Call UpdateLayout to make sure everything is up-to-date
            if (!skipUpdateLayout)
                this.UpdateLayout();

            // Get the panel whose children represent the top-level records
            Panel topLevelPanel = this.CurrentPanel;

            List<RecordPresenter> visibleRecords = new List<RecordPresenter>();

            if (null != topLevelPanel)
            {
                this.GetRecordPresentersInViewHelper(topLevelPanel, topLevelPanel, visibleRecords, recursive && this.CurrentViewInternal.IsNestedPanelsSupported, false, false, false, null, ignoreAnimations );
            }

            return visibleRecords;
        }

        #region GetRecordPresentersInViewHelper

        private void GetRecordPresentersInViewHelper(
            FrameworkElement parent,
            Panel topLevelPanel,
            List<RecordPresenter> recordPresenters,
            bool recursive,
            bool onlyFullyInViewInXDimension,
            bool onlyFullyInViewInYDimension,
            bool excludeFixedRootRecords,
            Type restrictToRecordType,
            bool ignoreAnimations,
            bool dontExcludeActiveRecord = false
            )
        {
            RecordPresenter rp = Utilities.GetDescendantFromType<RecordPresenter>(parent, true, null, typeof(RecordCellAreaBase));

            if(null == rp)
            {
                return;
            }

            bool isFlatView = this.IsFlatView;

            Visual notAncestor = VisualTreeHelper.GetParent(parent) as Visual;

            // Walk up the tree up until a top-level panel is found
            Panel p = topLevelPanel;
            DependencyObject o = rp;
            while (p != null)
            {
                p = Utilities.GetAncestorFromType(o, typeof(Panel), true, notAncestor) as Panel;

                if ( p is IViewPanel || p is Reporting.IEmbeddedVisualPaginator )
                    break;

                o = p;
            }

            if (null == p)
                return;

            Rect boundsViewport;

            // Use the size of the ScrollContentPresenter if there is one, otherwise
            // default to the size of the top-level panel
            ScrollContentPresenter contentPresenter = Utilities.GetAncestorFromType(topLevelPanel, typeof(ScrollContentPresenter), true, this) as ScrollContentPresenter;
            if (null != contentPresenter)
                boundsViewport = new Rect(new Size(contentPresenter.ActualWidth, contentPresenter.ActualHeight));
            else
                boundsViewport = new Rect(new Size(topLevelPanel.ActualWidth, topLevelPanel.ActualHeight));

            // Use IList since it is implemented by the UIElementCollection
            IList children;
            if ( p is RecyclingItemsPanel )
                children = ( (RecyclingItemsPanel)p ).ChildElements;
            else
                children = p.Children;

            var tilesPanelBase = p as TilesPanelBase;

            foreach (UIElement ue in children)
            {
                RecordPresenter recordPresenter = ue as RecordPresenter;

                if (recordPresenter == null)
                {
                    recordPresenter = Utilities.GetDescendantFromType(ue, typeof(RecordPresenter), true) as RecordPresenter;

                    if (recordPresenter == null)
                        continue;
                }

                if (recordPresenter.Visibility == Visibility.Visible &&
                    recordPresenter.Opacity >= 0.0001d &&
                    recordPresenter.Record.RecordType != RecordType.HeaderRecord)
                {
                    if (restrictToRecordType != null && !restrictToRecordType.IsAssignableFrom(recordPresenter.Record.GetType()))
                        continue;

                    Rect itemBoundsViewport;
                    Rect pixelsPortionInView = Rect.Empty, logicalPixelsPortionInView = Rect.Empty;

                    if ( ignoreAnimations && null != tilesPanelBase )
                    {
                        logicalPixelsPortionInView = tilesPanelBase.GetInViewRect( ue );
                        if ( logicalPixelsPortionInView.IsEmpty )
                            continue;

                        pixelsPortionInView = new Rect( ue.RenderSize );
                    }                    
                    else 
                    {
                        GeneralTransform gt = null;

                        gt = recordPresenter.TransformToAncestor(topLevelPanel);

                        if (gt != null)
                        {
                            itemBoundsViewport = new Rect(gt.Transform(new Point(0, 0)), new Size(recordPresenter.ActualWidth, recordPresenter.ActualHeight));
                        }
                        else
                        {
                            itemBoundsViewport = new Rect(recordPresenter.TranslatePoint(new Point(0, 0), topLevelPanel), new Size(recordPresenter.ActualWidth, recordPresenter.ActualHeight));
                        }
						
                        if (false == itemBoundsViewport.IntersectsWith(boundsViewport))
                        {
                            continue;
                        }
                    }

                    bool uiVisible = true;

                    // Walk back to the containing panel to make sure that all ancestors are visible
                    //
                    DependencyObject iter1 = VisualTreeHelper.GetParent(recordPresenter);
                    while (iter1 != null && iter1 != p)
                    {
                        FrameworkElement fe = iter1 as FrameworkElement;
                        if (fe != null)
                        {
                            if (fe.Visibility != Visibility.Visible ||
                                fe.Opacity < 0.0001d)
                            {
                                uiVisible = false;
                                break;
                            }
                        }

                        iter1 = VisualTreeHelper.GetParent(iter1);
                    }
                    if (uiVisible == false) continue;

                    bool gotIt = (recordPresenter.ShouldDisplayRecordContent && recordPresenter.Record.OccupiesScrollPosition);

                    if (excludeFixedRootRecords)
                        if (gotIt && recordPresenter.Record.IsFixed)
                            // Don't exclude the active record if so requested
                            if ( !dontExcludeActiveRecord || !object.ReferenceEquals( recordPresenter.Record, this._activeRecord ) )
                                gotIt = false;

                    if (gotIt)
                    {
                        FrameworkElement contentSite = recordPresenter.GetRecordContentSite();
                        if (contentSite != null)
                        {
                            if (!pixelsPortionInView.IsEmpty &&
                                onlyFullyInViewInXDimension &&
                                !GridUtilities.AreClose(pixelsPortionInView.Width, logicalPixelsPortionInView.Width))
                                gotIt = false;

                            if (!pixelsPortionInView.IsEmpty &&
                                onlyFullyInViewInYDimension &&
                                !GridUtilities.AreClose(pixelsPortionInView.Height, logicalPixelsPortionInView.Height))
                                gotIt = false;

                            if (pixelsPortionInView.IsEmpty)
                            {
                                GeneralTransform gt = contentSite.TransformToAncestor(topLevelPanel);
                                if (null != gt)
                                    itemBoundsViewport = new Rect(gt.Transform(new Point(0, 0)),
                                        new Size(contentSite.ActualWidth, contentSite.ActualHeight));
                                else
                                    itemBoundsViewport = new Rect(contentSite.TranslatePoint(new Point(0, 0), topLevelPanel),
                                        new Size(contentSite.ActualWidth, contentSite.ActualHeight));

                                // A record that is outside the viewport or clipped is not fully in view
                                if (onlyFullyInViewInXDimension)
                                {
                                    if (itemBoundsViewport.Left < boundsViewport.Left ||
                                        itemBoundsViewport.Right > boundsViewport.Right)
                                    {
                                        gotIt = false;
                                    }
                                    else
                                    {
                                        RectangleGeometry clipBounds = recordPresenter.InternalClip as RectangleGeometry;

                                        if (clipBounds != null)
                                            if (clipBounds.Bounds.Width < itemBoundsViewport.Width)
                                            {
                                                // if the row is clipped then it's not considered to be in view
                                                gotIt = false;
                                            }
                                    }
                                }
                                if (onlyFullyInViewInYDimension)
                                {
                                    if (itemBoundsViewport.Top < boundsViewport.Top ||
                                        itemBoundsViewport.Bottom > boundsViewport.Bottom)
                                    {
                                        gotIt = false;
                                    }
                                    else
                                    {
                                        RectangleGeometry clipBounds = recordPresenter.InternalClip as RectangleGeometry;

                                        if (clipBounds != null)
                                            if (clipBounds.Bounds.Height < itemBoundsViewport.Height)
                                            {
                                                // if the row is clipped then it's not considered to be in view
                                                gotIt = false;
                                            }
                                    }
                                }
                            }
                        }
                    }

                    if (gotIt)
                        recordPresenters.Add(recordPresenter);

                    if (recursive)
                        if (false == isFlatView)
                            if (recordPresenter.IsExpanded)
                                this.GetRecordPresentersInViewHelper(recordPresenter,
                                    topLevelPanel,
                                    recordPresenters,
                                    recursive,
                                    onlyFullyInViewInXDimension,
                                    onlyFullyInViewInYDimension,
                                    false,
                                    restrictToRecordType,
                                    ignoreAnimations, false );
                }
            }
        }

        #endregion // GetRecordPresentersInViewHelper

        #region HasRegisteredFieldChoosers

        internal bool HasRegisteredFieldChoosers( )
        {
            return null != this._registeredFieldChoosers && GridUtilities.GetCountNonOptimized( this._registeredFieldChoosers ) > 0;
        }

        #endregion // HasRegisteredFieldChoosers

        #region LoadCustomizations

        /// <summary>
        /// Loads the customizations by deserializing the data from the given stream, 
        /// optionally except ones that are to be excluded.
        /// </summary>
        /// <param name="stream">
        /// A <see cref="Stream"/> to deserialize the customization settings from.
        /// </param>
        /// <param name="customizationsToExclude">
        /// Optionally specifies which customization settings not to load.
        /// </param>
        public void LoadCustomizations(Stream stream, CustomizationType customizationsToExclude = CustomizationType.None )
        {
            this.CustomizationsManager.LoadCustomizations(stream, customizationsToExclude, false );
        }

        /// <summary>
        /// Loads the customizations from the given stream and applies them to this data grid.
        /// </summary>
        /// <param name="stream">Stream to load from.</param>
        /// <param name="useStrictFieldMatching">Specifies whether field matching during loading of customizations should be strict.</param>
        /// <param name="customizationsToExclude">Optionally specifies which customization settings not to load.</param>
        public void LoadCustomizations(Stream stream, bool useStrictFieldMatching, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            this.CustomizationsManager.LoadCustomizations(stream, customizationsToExclude, useStrictFieldMatching);
        }

        /// <summary>
        /// Loads the customizations from the given text and applies them to this <see cref="DataPresenterBase"/>.
        /// </summary>
        /// <param name="Customizations">String containing the Customization(s) to load.</param>
        /// <param name="customizationsToExclude">Optionally specifies which customization settings not to load.</param>
        public void LoadCustomizations(String Customizations, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            LoadCustomizations(Customizations, false, customizationsToExclude);
        }

        /// <summary>
        /// Loads the customizations from the given text and applies them to this <see cref="DataPresenterBase"/>.
        /// </summary>
        /// <param name="Customizations">String containing the Customization(s) to load.</param>
        /// <param name="useStrictFieldMatching">Specifies whether field matching during loading of customizations should be strict.</param>
        /// <param name="customizationsToExclude">Optionally specifies which customization settings not to load.</param>
        public void LoadCustomizations(String Customizations, bool useStrictFieldMatching, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            this.CustomizationsManager.LoadCustomizations(Customizations, customizationsToExclude, useStrictFieldMatching);
        }


        /// <summary>
        /// Loads the customizations by deserializing the data from the given stream, 
        /// optionally except ones that are to be excluded.
        /// </summary>
        /// <param name="stream">
        /// A <see cref="Stream"/> to deserialize the customization settings from.
        /// </param>
        /// <param name="error">An error message if the loading of customizations fails.</param>
        /// <param name="customizationsToExclude">
        /// Optionally specifies which customization settings not to load.
        /// </param>
        public void LoadCustomizations(Stream stream, out String error, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            LoadCustomizations(stream, false, out error, customizationsToExclude);
        }

        /// <summary>
        /// Loads the customizations from the given stream and applies them to this data grid.
        /// </summary>
        /// <param name="stream">Stream to load from.</param>
        /// <param name="useStrictFieldMatching">Specifies whether field matching during loading of customizations should be strict.</param>
        /// <param name="error">An error message if the loading of customizations fails.</param>
        /// <param name="customizationsToExclude">Optionally specifies which customization settings not to load.</param>
        public void LoadCustomizations(Stream stream, bool useStrictFieldMatching, out String error, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            try
            {
                this.CustomizationsManager.LoadCustomizations(stream, customizationsToExclude, useStrictFieldMatching);
                error = null;
            }
            catch (System.Exception ex)
            {
                error = ex.Message;
            }
        }

        /// <summary>
        /// Loads the customizations by deserializing the data from the given text, 
        /// optionally except ones that are to be excluded.
        /// </summary>
        /// <param name="Customizations">String containing the Customization(s) to load.</param>
        /// <param name="error">An error message if the loading of customizations fails.</param>
        /// <param name="customizationsToExclude">
        /// Optionally specifies which customization settings not to load.
        /// </param>
        public void LoadCustomizations(String Customizations, out String error, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            LoadCustomizations(Customizations, false, out error, customizationsToExclude);
        }

        /// <summary>
        /// Loads the customizations from the given text and applies them to this data grid.
        /// </summary>
        /// <param name="Customizations">String containing the Customization(s) to load.</param>
        /// <param name="useStrictFieldMatching">Specifies whether field matching during loading of customizations should be strict.</param>
        /// <param name="error">An error message if the loading of customizations fails.</param>
        /// <param name="customizationsToExclude">Optionally specifies which customization settings not to load.</param>
        public void LoadCustomizations(String Customizations, bool useStrictFieldMatching, out String error, CustomizationType customizationsToExclude = CustomizationType.None)
        {
            try
            {
                this.CustomizationsManager.LoadCustomizations(Customizations, customizationsToExclude, useStrictFieldMatching);
                error = null;
            }
            catch (System.Exception ex)
            {
                error = ex.Message;
            }
        }
		#endregion //LoadCustomizations

		#region RegisterFieldChooser

		internal void RegisterFieldChooser(FieldChooser fieldChooser)
		{
			WeakList<FieldChooser> registeredFieldChoosers = this._registeredFieldChoosers;
			if (registeredFieldChoosers == null)
				this._registeredFieldChoosers = registeredFieldChoosers = new WeakList<FieldChooser>();

			if (false == registeredFieldChoosers.Contains(fieldChooser))
				registeredFieldChoosers.Add(fieldChooser);
		}

		#endregion //RegisterFieldChooser	
    
		#region SaveCustomizations

		/// <summary>
		/// Saves the Customizations to the specified Stream.
		/// </summary>
        /// <param name="stream">Stream to save to.</param>
        /// <param name="saveFieldPositionInfoAlways">
        /// Specifies whether field position information is always saved.
        /// </param>        
		public void SaveCustomizations(Stream stream, bool saveFieldPositionInfoAlways = false)
		{
            this.CustomizationsManager.SaveCustomizations(stream, saveFieldPositionInfoAlways );
		}
		
		/// <summary>
		/// Returns a string containing the serialized customizations.
		/// </summary>        
        /// <returns>Returns a string containing customized information.</returns>
        /// <param name="saveFieldPositionInfoAlways">
        /// Specifies whether field position information is always saved.
        /// </param>
		public String SaveCustomizations(bool saveFieldPositionInfoAlways = false)
		{
			return this.CustomizationsManager.SaveCustomizations( saveFieldPositionInfoAlways );
		}
		#endregion //SaveCustomizations	
    
		#region ShowFieldChooser

		/// <summary>
		/// Displays the field chooser.
		/// </summary>
        public void ShowFieldChooser()
		{
			this.ShowFieldChooserHelper(null, true, true, null);
		}
		
		/// <summary>
		/// Displays the field chooser with the specified Field Layout visible to the selector.
		/// </summary>
		/// <param name="fieldLayout">The FieldLayout whose Fields are to be visible to the selector.</param>
		/// <param name="allowFieldLayoutSelection">Determines whether the UI will permit the user to select another FieldLayout.</param>
		public void ShowFieldChooser(FieldLayout fieldLayout, bool allowFieldLayoutSelection)
		{
			this.ShowFieldChooserHelper(fieldLayout, allowFieldLayoutSelection, true, null);
		}

        /// <summary>
        /// Displays the field chooser with the specified Field Layout visible to the selector.
        /// </summary>
        /// <param name="fieldLayout">The FieldLayout whose Fields are to be visible to the selector.</param>
        /// <param name="allowFieldLayoutSelection">Determines whether the UI will permit the user to select another FieldLayout.</param>
        /// <param name="retainFieldChooser">If true the same Field Chooser window will be used when the field chooser is shown again.</param>
        public void ShowFieldChooser(FieldLayout fieldLayout, bool allowFieldLayoutSelection, bool retainFieldChooser)
        {
            this.ShowFieldChooserHelper(fieldLayout, allowFieldLayoutSelection, retainFieldChooser, null);
        }

        /// <summary>
        /// Displays the field chooser with the specified Field Layout visible to the selector.
        /// </summary>
        /// <param name="fieldLayout">The FieldLayout whose Fields are to be visible to the selector.</param>
        /// <param name="allowFieldLayoutSelection">Determines whether the UI will permit the user to select another FieldLayout.</param>
        /// <param name="retainFieldChooser">If true the same Field Chooser window will be used when the field chooser is shown again.</param>
        /// <param name="windowCaption">A string to be displayed in the field chooser window title bar. When null, a localized default title is used.</param>
        public void ShowFieldChooser(FieldLayout fieldLayout, bool allowFieldLayoutSelection, bool retainFieldChooser, String windowCaption)
        {
            this.ShowFieldChooserHelper(fieldLayout, allowFieldLayoutSelection, retainFieldChooser, windowCaption);
        }

        private void ShowFieldChooserHelper(FieldLayout fieldLayout, bool allowFieldLayoutSelection, bool retainFieldChooser, String windowCaption)
        {
            ToolWindow fieldChooserWindow = null;
            bool retainedWindow = false;
            if( null != this._retainedFieldChooserWindow )
            {
                fieldChooserWindow = this._retainedFieldChooserWindow;
                retainedWindow = true;
            }
            else
            {
                retainedWindow = false;
                fieldChooserWindow = new ToolWindow();
                fieldChooserWindow.AllowClose = true;
                fieldChooserWindow.ResizeMode = ResizeMode.CanResize;
            }

            if( retainFieldChooser )
                this._retainedFieldChooserWindow = fieldChooserWindow;

            if( null != windowCaption )
            {
                fieldChooserWindow.Title = windowCaption;
            }
            else
            {
                DynamicResourceString windowTitleBinding = Infragistics.Windows.DataPresenter.Resources.GetDynamicResourceString( "FieldChooser_Title" );
                fieldChooserWindow.SetBinding( ToolWindow.TitleProperty, Utilities.CreateBindingObject( "Value", BindingMode.OneWay, windowTitleBinding ) );
            }

            if( false == retainedWindow )
            {
                fieldChooserWindow.MaxWidth = 600;
                fieldChooserWindow.Height = 300;
            }

            FieldChooser fieldChooser = fieldChooserWindow.Content as FieldChooser;
            if ( null == fieldChooser )
            {
                fieldChooser = new FieldChooser();
                fieldChooserWindow.Content = fieldChooser;
                fieldChooser.DataPresenter = this;
            }

			fieldChooser.FieldGroupSelectorVisibility = !allowFieldLayoutSelection ? Visibility.Collapsed : (Visibility?)null;

            FieldChooserGroup fieldLayoutGroup = fieldChooser.CurrentFieldGroup;
            if ( null != fieldLayout && fieldLayout != fieldLayoutGroup.FieldLayout )
                fieldChooser.CurrentFieldGroup = new FieldChooserGroup( fieldLayout, null );

			FieldChooserOpeningEventArgs e = new FieldChooserOpeningEventArgs(fieldChooserWindow, fieldChooser);

			this.RaiseFieldChooserOpening(e);

			if ( false == e.Cancel )
			{
				if ( false == fieldChooserWindow.IsVisible )
				{
					fieldChooserWindow.Show( this );
				}
				else
				{
					fieldChooserWindow.Activate();
				}
			}
		}

		#endregion //ShowFieldChooser	
    
		#region UnregisterFieldChooser

		internal void UnregisterFieldChooser(FieldChooser fieldChooser)
		{
			WeakList<FieldChooser> registeredFieldChoosers = this._registeredFieldChoosers;
			if (registeredFieldChoosers != null)
				registeredFieldChoosers.Remove(fieldChooser);
		}

		#endregion //UnregisterFieldChooser
        
        #region AddAssumedFilteredOutRecord

        internal void AddAssumedFilteredOutRecord( DataRecord dr )
        {
            if ( null == this._assumedFilteredOutRecords )
                this._assumedFilteredOutRecords = new HashSet<DataRecord>( );

            if ( null == this._assumedFilteredOutRecordsQueue )
                this._assumedFilteredOutRecordsQueue = new Queue<DataRecord>( );

            if ( null == this._assumedFilteredOutRecordsPending )
                this._assumedFilteredOutRecordsPending = new List<DataRecord>( MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS );

            if ( this._assumedFilteredOutRecords.Add( dr ) )
            {
                this._assumedFilteredOutRecordsQueue.Enqueue( dr );

                if ( 1 == this._assumedFilteredOutRecords.Count )
                    this.RaiseRecordsInViewChanged( new RecordsInViewChangedEventArgs( ) );
            }
        }

        #endregion // AddAssumedFilteredOutRecord

        #region AddStatusControl

        internal void AddStatusControl( RecordExportStatusControl ctrl )
        {
            if ( null != ctrl && null != this._dataAreaGrid && null == VisualTreeHelper.GetParent( ctrl ) )
                this._dataAreaGrid.Children.Add( ctrl );
        }

        #endregion // AddStatusControl

        #region BringFieldIntoView
        internal void BringFieldIntoView( Field field )
        {
            if ( this._bypassScrollIntoView )
                return;

			Record[] visibleRecords = this.GetRecordsInView( true );

			FieldLayout fieldLayout = field.Owner;

			for( int i = 0; i < visibleRecords.Length; i++ )
			{
				Record record = visibleRecords[i];

				if ( record is HeaderRecord || !( record is DataRecord ) || record.FieldLayout != fieldLayout )
					continue;

				IViewPanel viewPanel = this.CurrentPanel as IViewPanel;
				if ( viewPanel == null )
					break;

				viewPanel.EnsureCellIsVisible( ( (DataRecord)record ).Cells[field] );
 
				return;
			}
        }
        #endregion //BringFieldIntoView

        internal void BumpAlternateIndexOrderVersion()
        {
            this._alternateIndexOrderVersion++;
        }

        internal void BumpGroupByAreaStyleVersion()
        {
            GroupByAreaBase groupByArea = this.GetGroupByAreaResolved( false );
            if ( null != groupByArea )
                groupByArea.StyleVersionNumber++;
        }

        internal void BumpOverallSortVersion()
		{
            this.OverallSortVersion++;
		}

        internal void BumpRecordNumberVersion()
        {
            this._bumpRecordNumberVersionPending = null;
            this.SetValue( DataPresenterBase.RecordNumberVersionPropertyKey, this.RecordNumberVersion + 1 );
        }

        internal void BumpRecordNumberVersionAsync( )
        {
            if ( this.IsSynchronousControl )
                this.BumpRecordNumberVersion();
            else if ( null == this._bumpRecordNumberVersionPending )
                this._bumpRecordNumberVersionPending = this.Dispatcher.BeginInvoke( DispatcherPriority.Render, (GridUtilities.MethodDelegate)this.BumpRecordNumberVersion );
        }

        internal void BumpRecordsInViewVersion()
        {
            int val = this.RecordsInViewVersion;
            if ( int.MaxValue == val )
                val = 1;
            else
                val++;

            this.SetValue( DataPresenterBase.RecordsInViewVersionPropertyKey, val );

            this.RaiseCellsInViewChangedAsyncHelper( );
        }

        internal void BumpScrollableRecordCountVersion()
        {
            this._bumpScrollCountOperation = null;
            this.ScrollableRecordCountVersion++;
        }
        internal void BumpSortVersion()
		{
            if (null == this._fieldLayouts || this._fieldLayouts.Count < 1)
                return;

            foreach (FieldLayout fieldLayout in this.FieldLayouts)
                fieldLayout.BumpSortVersion();
		}

        internal DataPresenterBase.SelectedItemHolder CalculateNewSelection( ISelectableItem item, bool clearExistingSelection, bool select )
        {
            SelectedItemHolder newSelection = new SelectedItemHolder( this );

            if ( !clearExistingSelection )
            {
                // keep the currently selected cells unless a record is being selected
                if ( !( item is Record ) && this.SelectedItems.Cells.Count > 0 )
                {
                    newSelection.Cells.InternalAddRange( this.SelectedItems.Cells );
                }

                // keep the currently selected records unless a cell is being selected
                if ( !( item is Cell ) && this.SelectedItems.Records.Count > 0 )
                {
                    newSelection.Records.InternalAddRange( this.SelectedItems.Records );
                }

                // keep the currently selected fields
                if ( this.SelectedItems.Fields.Count > 0 )
                {
                    newSelection.Fields.InternalAddRange( this.SelectedItems.Fields );
                }
            }
            else
            {
                // When ctrl key is down, keep the selection of the other item types
                bool isCtrlDown = ModifierKeys.Control == ( ModifierKeys.Control & Keyboard.Modifiers );
                if ( isCtrlDown )
                {
                    if ( item is Cell || item is Record )
                    {
                        if ( this.SelectedItems.Fields.Count > 0 )
                            newSelection.SetFields( this.SelectedItems.Fields );
                    }
                }

                if ( isCtrlDown && typeof( Field ) == item.GetType( ) )
                {
                    if ( this.SelectedItems.Cells.Count > 0 )
                        newSelection.SetCells( this.SelectedItems.Cells );

                    if ( this.SelectedItems.Records.Count > 0 )
                        newSelection.SetRecords( this.SelectedItems.Records );
                }
            }

            // add the new item to the appropriate new collection (only if select is true)
            if ( select )
                this.AddToSelectedCollection( newSelection, item );
            else
                this.RemoveFromSelectedCollection( newSelection, item );

            if ( item != null & select )
                this.EnsureItemsWithinMaxSelectedItemsBounds( item, newSelection );

            return newSelection;
        }

        internal DataPresenterBase.SelectedItemHolder CalculateNewSelectionRange( ISelectableItem item, bool clearExistingSelection, bool select )
        {
            SelectedItemHolder newSelection = new SelectedItemHolder( this );

            if ( item is Record )
            {
                this.CalculateSelectionRange( item as Record, newSelection, clearExistingSelection, select );
            }
            else if ( item is Cell )
            {
                this.CalculateSelectionRange( item as Cell, newSelection, clearExistingSelection, select );
            }
            else if ( item is Field )
            {
                this.CalculateSelectionRange( item as Field, newSelection, clearExistingSelection, select );
            }

            this.EnsureItemsWithinMaxSelectedItemsBounds( item, newSelection );

            return newSelection;
        }

        internal bool ClearActiveCell()
        {
            return this.ClearActiveCell( false, false );
        }

        internal bool ClearActiveCell( bool shutdown )
        {
            return this.ClearActiveCell( shutdown, false );
        }

        internal bool ClearActiveCell( bool shutdown, bool calledFromSetActiveCell )
        {
            if ( null == this._activeCell )
				return true;

            if ( false == shutdown )
            {
                // see whether the active cell is in edit mode. If so then end the edit mode
                //
                if ( this._activeCell.IsInEditMode )
                {
                    // keep track of the cell being deactivated and clear it in the finally block
                    this._cellInEditModeBeingDeactivated = this._activeCell;

                    try
                    {
                        this._activeCell.EndEditMode( );

                        if ( null != this._activeCell && this._activeCell.IsInEditMode )
                            return false;
                    }
                    finally
                    {
                        this._cellInEditModeBeingDeactivated = null;
                    }
                }

                CellDeactivatingEventArgs e = new CellDeactivatingEventArgs( this._activeCell );

                this.RaiseCellDeactivating( e );

                if ( e.Cancel )
                    return false;

                if ( null == this._activeCell )
                    return false;
            }

            Cell currentActiveCell = this._activeCell;

            try
            {
                this._clearingActiveCell = true;

                if ( calledFromSetActiveCell )
                    this._activeCell = null;
                else
                    this.ActiveCell = null;
            }
            finally
            {
                this._clearingActiveCell = false;

                if ( shutdown )
                    this.EditHelper.ClearCellValuePresenter( );
            }

            if ( !calledFromSetActiveCell )
                currentActiveCell.OnActiveCellChanged( );

			return true;
		}

        internal void ClearActiveRecord()
        {
            this.ClearActiveRecord( false );
        }

        internal void ClearActiveRecord( bool force )
        {
            this._forceClearActiveRecord = force;

            try
            {
				this.ActiveCell = null;
				this.ActiveRecord = null;
            }
            finally
            {
                this._forceClearActiveRecord = false;
            }
        }

        internal bool ClearAllSelected()
        {
            Type type = null;

            // Get the type of item to deselect
            if ( null != this.SelectedItems.Cells && this.SelectedItems.Cells.Count > 0 )
                type = this.SelectedItems.Cells[ 0 ].GetType( );
            else if ( null != this.SelectedItems.Records && this.SelectedItems.Records.Count > 0 )
                type = this.SelectedItems.Records[ 0 ].GetType( );
            else if ( null != this.SelectedItems.Fields && this.SelectedItems.Fields.Count > 0 )
                type = this.SelectedItems.Fields[ 0 ].GetType( );
            else
                return true;

            SelectedItemHolder newSelection = new SelectedItemHolder(  this );
            bool fireEvents = false == this.SelectNewSelection( type, newSelection );

            if ( fireEvents )
                return false;

            // clear any pivot items
            //
            this.SetPivotMember<Record>( ref this._pivotRecord, null );
            this.SetPivotMember<Field>( ref this._pivotField, null );
            this.SetPivotMember<Cell>( ref this._pivotCell, null );

            return true;
        }

        internal void ClearPendingActiveRecordPresenter()
        {
            if ( null != this._pendingActiveRecordPresenter )
            {
                this._pendingActiveRecordPresenter.ClearContainerForItem( this._pendingActiveRecordPresenter.Record );

                this._pendingActiveRecordPresenter = null;
            }
        }

        internal bool ClearSelectedItemsOfType( ISelectableItem item )
        {
            if ( item is Cell )
            {
                return this.ClearSelectedCells( );
            }
            else if ( item is Field )
            {
                return this.ClearSelectedFields( );
            }
            else if ( item is Record )
            {
                return this.ClearSelectedRecords( );
            }

            return false;
        }
        internal void ClearGroupBy()
        {
            if (null == this.DefaultFieldLayout)
                return;

            if (this.DefaultFieldLayout.HasGroupBySortFields)
            {
                RecordSortFieldCollection recordSortFieldCollection = this.DefaultFieldLayout.SortedFields;

                for (int i = recordSortFieldCollection.Count - 1; i >= 0; i--)
                {
                    if (recordSortFieldCollection[i].IsGroupBy)
                        recordSortFieldCollection.RemoveAt(i);
                }
                this.OnProcessSortCriteria( this.DefaultFieldLayout );
			}
		}

        internal void ClearItemsHost()
        {
            if( null != this._currentRecordListControl )
            {
                // Clearing the panel settings clears the items and their containers
                SetPanelSettings( this._currentRecordListControl, null );
            }
		}

        internal void ClearMergedCells( )
        {
            GridViewPanel gridViewPanel = this.CurrentPanel as GridViewPanel;

            if ( null != gridViewPanel )
            {
                gridViewPanel.ClearMergedCells( );
                gridViewPanel.InvalidateMeasure( );
            }
        }

        internal bool ClearSelectedCells()
        {
            // check whether there are any cells selected
            if ( null != this.SelectedItems.Cells &&
                this.SelectedItems.Cells.Count > 0 )
            {
                SelectedItemHolder newSelection = new SelectedItemHolder( this );
                bool fireEvents = false == this.SelectNewSelection( typeof( Cell ), newSelection );

                if ( fireEvents )
                    return false;

                // clear pivot cell
                //
                this.SetPivotMember<Record>( ref this._pivotRecord, null );
                this.SetPivotMember<Cell>( ref this._pivotCell, null );
            }

            return true;
        }

        internal bool ClearSelectedFields()
        {
            // check whether there are any fields selected
            if ( null != this.SelectedItems.Fields &&
                this.SelectedItems.Fields.Count > 0 )
            {
                SelectedItemHolder newSelection = new SelectedItemHolder(  this );
                bool fireEvents = false == this.SelectNewSelection( typeof( Field ), newSelection );

                if ( fireEvents )
                    return false;

                // clear pivot field
                //
                this.SetPivotMember<Field>( ref this._pivotField, null );
            }

            return true;
        }

        internal bool ClearSelectedRecords()
        {
            // check whether there are any records selected
            if ( null != this.SelectedItems.Records &&
                this.SelectedItems.Records.Count > 0 )
            {
                SelectedItemHolder newSelection = new SelectedItemHolder(  this );
                bool fireEvents = false == this.SelectNewSelection( typeof( Record ), newSelection );

                if ( fireEvents )
                    return false;

                // clear pivot record
                //
                this.SetPivotMember<Record>( ref this._pivotRecord, null );
            }

            return true;
        }

		internal void ClearStyleCache()
		{
        }

		internal bool DataSourceHasBeenCleared
		{
			get { return this._dataSourceHasBeenCleared; }
		}
    }
    #endregion // DataPresenterBase Class
}
