#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Input;
using System.Diagnostics;
using System.Collections.Generic;
using Infragistics;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Controls;

using Infragistics.Collections;

#endregion // Using directives

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A <see cref="RecordPresenter"/> for <see cref="DataRecord"/>s.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class represents the user interface elements for display of a <see cref="DataRecord"/>.</para>
	/// <para class="body">The ControlTemplate for this control is determined by the <see cref="ViewTypeBase.TemplateDataRecord"/> property.</para>
	/// </remarks>
	/// <seealso cref="RecordPresenter"/> 
	/// <seealso cref="DataRecord"/> 
	/// <seealso cref="ViewTypeBase.TemplateDataRecord"/>
	[DesignTimeVisible(false)]
	[TemplateVisualState(GroupName = "RecordStates", Name = "AddRecord")]
	[TemplateVisualState(GroupName = "RecordStates", Name = "DataRecord")]
	[TemplateVisualState(GroupName = "RecordStates", Name = "DataRecord_AlternateRow")]
	[TemplateVisualState(GroupName = "RecordStates", Name = "FilterRecord")]
	[TemplateVisualState(GroupName = "ChangeStates", Name = "Changed")]
	[TemplateVisualState(GroupName = "ChangeStates", Name = "Unchanged")]
	[TemplateVisualState(GroupName = "ValidationStatesEx", Name = "ValidEx")]
	[TemplateVisualState(GroupName = "ValidationStatesEx", Name = "InvalidEx")]
	public class DataRecordPresenter : RecordPresenter
	{
		#region Private Members

        #region Record Alternation

        private int _alternateIndexOrderVersion = -1;

        #endregion // Record Alternation

        private WeakReference associatedVirtualizingDataRecordCellPanel;
        private WeakReference _headerRecordCollection;

        private CachedAutoFitExtent _cachedAutoFitExtent;
        private class CachedAutoFitExtent
        {
            internal double? _height;
            internal double? _width;
        }

        private static bool s_DefaultTemplatesCached = false;
        private static ControlTemplate s_DefaultTemplate = null;
        private static ControlTemplate s_DefaultTemplateTabluar = null;
        private static ControlTemplate s_DefaultTemplateCardView = null;
        
        #endregion //Private Members			

		#region Dependency Properties


		#region AutoFitCellAreaHeight


		private static readonly DependencyPropertyKey AutoFitCellAreaHeightPropertyKey =
			DependencyProperty.RegisterReadOnly("AutoFitCellAreaHeight", typeof(double), typeof(DataRecordPresenter),
            new FrameworkPropertyMetadata(double.NaN, OnAutoFitExtentChanged));

        internal static readonly DependencyProperty AutoFitCellAreaHeightProperty =
			AutoFitCellAreaHeightPropertyKey.DependencyProperty;


		#endregion //AutoFitCellAreaHeight	
    
		#region AutoFitCellAreaWidth


		private static readonly DependencyPropertyKey AutoFitCellAreaWidthPropertyKey =
			DependencyProperty.RegisterReadOnly("AutoFitCellAreaWidth", typeof(double), typeof(DataRecordPresenter),
            new FrameworkPropertyMetadata(double.NaN, OnAutoFitExtentChanged));

        internal static readonly DependencyProperty AutoFitCellAreaWidthProperty =
			AutoFitCellAreaWidthPropertyKey.DependencyProperty;


		#endregion //AutoFitCellAreaWidth	

		#region DataError
        
		internal static readonly DependencyPropertyKey DataErrorPropertyKey =
			DependencyProperty.RegisterReadOnly("DataError", typeof(object), typeof(DataRecordPresenter),
			new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="DataError"/> dependency property
		/// </summary>
		/// <seealso cref="DataError"/>
		public static readonly DependencyProperty DataErrorProperty =
			DataErrorPropertyKey.DependencyProperty;

		#endregion //DataError	
    
		#region DataRecord
        
		private static readonly DependencyPropertyKey DataRecordPropertyKey =
			DependencyProperty.RegisterReadOnly("DataRecord", typeof(DataRecord), typeof(DataRecordPresenter),
			new FrameworkPropertyMetadata());

		/// <summary>
		/// Identifies the <see cref="DataRecord"/> dependency property
		/// </summary>
		/// <seealso cref="DataRecord"/>
		public static readonly DependencyProperty DataRecordProperty =
			DataRecordPropertyKey.DependencyProperty;

		#endregion //DataRecord	 
            
		#region HasDataError

		internal static readonly DependencyPropertyKey HasDataErrorPropertyKey =
			DependencyProperty.RegisterReadOnly("HasDataError", typeof(bool), typeof(DataRecordPresenter),
			new FrameworkPropertyMetadata(KnownBoxes.FalseBox, FrameworkPropertyMetadataOptions.None, OnVisualStatePropertyChanged));

		/// <summary>
		/// Identifies the <see cref="HasDataError"/> dependency property
		/// </summary>
		/// <seealso cref="HasDataError"/>
		public static readonly DependencyProperty HasDataErrorProperty =
			HasDataErrorPropertyKey.DependencyProperty;

		#endregion //HasDataError

		#region IsAddRecord

		private static readonly DependencyPropertyKey IsAddRecordPropertyKey =
				DependencyProperty.RegisterReadOnly("IsAddRecord", typeof(bool), typeof(DataRecordPresenter),
					new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Returns true if the <see cref="RecordPresenter.Record"/> is an <see cref="AddRecord"/>.
		/// </summary>
		/// <seealso cref="IsAddRecord"/>
		/// <seealso cref="DataPresenterBase.ActiveRecord"/>
		/// <seealso cref="DataRecord.IsAddRecord"/>
		/// <seealso cref="Record.RecordType"/>
		public static readonly DependencyProperty IsAddRecordProperty = IsAddRecordPropertyKey.DependencyProperty;

		#endregion // IsAddRecord

		#region IsDataChanged

		private static readonly DependencyPropertyKey IsDataChangedPropertyKey =
				DependencyProperty.RegisterReadOnly("IsDataChanged", typeof(bool), typeof(DataRecordPresenter),
					new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnVisualStatePropertyChanged));

		/// <summary>
		/// Returns true if the <see cref="RecordPresenter.Record"/>'s <see cref="HasDataChangeActions"/> or if the record is an <see cref="AddRecord"/> and it <see cref="AddRecord.CanCommit"/>. Read-only.
		/// </summary>
		/// <seealso cref="IsDataChanged"/>
		/// <seealso cref="IsAddRecord"/>
		/// <seealso cref="DataRecord.IsDataChanged"/>
		public static readonly DependencyProperty IsDataChangedProperty = IsDataChangedPropertyKey.DependencyProperty;

		#endregion //IsDataChanged

		#region HeaderAreaBackground

		/// <summary>
		/// Identifies the <see cref="HeaderAreaBackground"/> dependency property.
		/// </summary>
		/// <seealso cref="HeaderAreaBackground"/>
		public static readonly DependencyProperty HeaderAreaBackgroundProperty = DependencyProperty.Register("HeaderAreaBackground",
			typeof(Brush), typeof(DataRecordPresenter),
			new FrameworkPropertyMetadata(null));

		#endregion //HeaderAreaBackground


		#endregion //Dependency Properties


		#region Constructor

        static DataRecordPresenter()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DataRecordPresenter), new FrameworkPropertyMetadata(typeof(DataRecordPresenter)));
		}

		#endregion //Constructor

        #region Base class overrides

        internal override ControlTemplate GetDefaultTemplateProperty(DependencyProperty templateProperty)
            {
            if (s_DefaultTemplatesCached == false)
                {
                lock (typeof(DataRecordPresenter))
                    {
                    if (s_DefaultTemplatesCached == false)
                        {
                        Style style = Infragistics.Windows.Themes.DataPresenterResourceSet<Infragistics.Windows.Themes.DataPresenterGeneric.Locator>.DataRecordPresenter;
                        if (style != null)
                            {
                            s_DefaultTemplate = Utilities.GetPropertyValueFromStyle(style, DataRecordPresenter.TemplateProperty, true, false) as ControlTemplate;
                            s_DefaultTemplateTabluar = Utilities.GetPropertyValueFromStyle(style, TemplateGridViewProperty, true, false) as ControlTemplate;
                            s_DefaultTemplateCardView = Utilities.GetPropertyValueFromStyle(style, TemplateCardViewProperty, true, false) as ControlTemplate;
                            }
                        s_DefaultTemplatesCached = true;
                        }
                    }
                }

            if (templateProperty == TemplateProperty)
                return s_DefaultTemplate;
            else if (templateProperty == TemplateGridViewProperty)
                return s_DefaultTemplateTabluar;
            else if (templateProperty == TemplateCardViewProperty)
                return s_DefaultTemplateCardView;
            return null;
        }

        internal override DataTemplate GetRecordContentAreaTemplate(FieldLayoutTemplateGenerator generator)
        {
            if (this.Record is TemplateDataRecord)
                return generator.TemplateDataRecordContentAreaTemplate;
            else
                return generator.GeneratedVirtualRecordContentAreaTemplate;
        }

        internal override Record GetRecordForMeasure()
        {
            // First, check the ViewableRecordCollection.
            if (_headerRecordCollection != null)
            {
                ViewableRecordCollection records = CoreUtilities.GetWeakReferenceTargetSafe(_headerRecordCollection) as ViewableRecordCollection;
                if (records != null && records.Count > 0)
                    {
                    return records[0];
                    }
            }

            return this.Record;
        }

        #region OnApplyTemplate

        /// <summary>
		/// Invoked when the <see cref="System.Windows.Controls.Control.Template"/> property changes.
		/// </summary>
		public override void OnApplyTemplate()
		{
            base.OnApplyTemplate();
		}

		#endregion //OnApplyTemplate

        #region OnMouseLeftButtonDown

        /// <summary>
        /// Called to raise the MouseLeftButtonDown event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (!e.Handled)
            {
                if (this.IsHeaderRecord
                    && !this.ShouldDisplayRecordContent
                    && !this.ShouldDisplayGroupByRecordContent)
                {
                    DependencyObject originalSourceObject = e.OriginalSource as DependencyObject;
                    if (originalSourceObject != null)
                    {
                        // If label click was handled, we do not want to handle the original routed event.
                        //
                        // Check if the click occurred on the label area of the presenter before handling the event.
                        LabelPresenter labelPresenter = originalSourceObject as LabelPresenter;

                        if (labelPresenter == null)
                            labelPresenter = Utilities.GetAncestorFromType(originalSourceObject, typeof(LabelPresenter), true, this) as LabelPresenter;

                        // If we found the label presenter and it is for a field with label click action enabled,
                        // don't handle the event so that the label click can occur.
                        if (labelPresenter != null &&
                            labelPresenter.Field != null &&
                            labelPresenter.Field.LabelClickActionResolved != LabelClickAction.Nothing)
                            return;
                    }

                    e.Handled = true;
                }
            }
        }

        #endregion //OnMouseLeftButtonDown

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a property has changed
        /// </summary>
        /// <param name="e">An object containing the event data</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (this.IsClearingBindings)
                return;

            DependencyProperty dp = e.Property;
            if (dp == RecordPresenter.RecordProperty)
            {
                DataRecord dataRecord = e.NewValue as DataRecord;
                this.SetValue(DataRecordPropertyKey, dataRecord);

                if (dataRecord != null && !this.IsHeaderRecord)
                {
                    this.SetValue(IsAddRecordPropertyKey, KnownBoxes.FromValue(dataRecord.IsAddRecord));
                    this.SetValue(IsDataChangedPropertyKey, KnownBoxes.FromValue(dataRecord.IsDataChanged));
                }
            }
            else if (dp == VisibilityProperty)
            {
                if (Visibility.Collapsed.Equals(e.OldValue))
                {
                    this.RefreshAutoFitExtent(false);
                }
            }
            else if (dp == FrameworkElement.ActualHeightProperty || dp == FrameworkElement.ActualWidthProperty)
            {
                FieldLayout fl = this.FieldLayout;
                if (fl != null)
                {
                    if (dp == FrameworkElement.ActualHeightProperty && fl.IsAutoFitHeight)
                        this.UpdateAutoFitProperties();

                    if (dp == FrameworkElement.ActualWidthProperty && fl.IsAutoFitWidth)
                        this.UpdateAutoFitProperties();
                }
            }


        }

        #endregion //OnPropertyChanged	

        #region OnRecordChanged

        /// <summary>
        /// Invoked when the value of the <see cref="DataRecordPresenter.Record"/> property has changed.
        /// </summary>
        /// <param name="oldRecord">Previous Record property value</param>
        /// <param name="newRecord">New Record property value</param>
        protected override void OnRecordChanged(Record oldRecord, Record newRecord)
        {
            base.OnRecordChanged(oldRecord, newRecord);

            this.SyncAlternateIndexOrderVersion();

            this.UpdateDataError();
        } 

        #endregion //OnRecordChanged

        #region OnRecordPropertyChanged

        protected override void OnRecordPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnRecordPropertyChanged(e);

            switch (e.PropertyName)
            {
                case "IsAddRecord":
                    DataRecord dataRecord = (DataRecord)this.Record;
                    if (dataRecord == null)
                        break;

                    this.SetValue(DataRecordPresenter.IsAddRecordPropertyKey, KnownBoxes.FromValue(dataRecord.IsAddRecord));
                    break;
                case "IsDataChanged":
                    DataRecord dataRecord2 = (DataRecord)this.Record;
                    if (dataRecord2 == null)
                        break;

                    this.SetValue(DataRecordPresenter.IsDataChangedPropertyKey, KnownBoxes.FromValue(dataRecord2.IsDataChanged));
                    break;
                case "DataError":
                    this.UpdateDataError();
                    break;
            }
        }

        #endregion //OnRecordPropertyChanged

        #region SetVisualState

        /// <summary>
		/// Applies the appropriate visual states to the control.
		/// </summary>
		/// <param name="useTransitions"><b>true</b> to use animations when changing states;
		/// <b>false</b> to change state immediately, without animations.</param>
		protected override void SetVisualState(bool useTransitions)
		{
			base.SetVisualState( useTransitions );

            if (this.IsFilterRecord)
                VisualStateManager.GoToState(this, "FilterRecord", useTransitions);
            else if (this.IsAddRecord)
				VisualStateManager.GoToState(this, "AddRecord", useTransitions);
            else if (this.IsAlternate)
            {
                // Try to use the special state for alternate rows, but if it doesn't
                // exist, fall back to normal state.
                //
                VisualStateUtilities.GoToState(this, useTransitions, "DataRecord_AlternateRow", "DataRecord");
            }
            else
                VisualStateManager.GoToState(this, "DataRecord", useTransitions);

			if (this.IsDataChanged)
				VisualStateManager.GoToState(this, "Changed", useTransitions);
			else
				VisualStateManager.GoToState(this, "Unchanged", useTransitions);

			if (this.HasDataError)
				VisualStateManager.GoToState(this, "InvalidEx", useTransitions);
			else
				VisualStateManager.GoToState(this, "ValidEx", useTransitions);
		}

		#endregion //SetVisualState	

        #endregion //Base class overrides

        #region Internal Properties

        #region AlternateIndexOrderVersion

        internal int AlternateIndexOrderVersion
        {
            get { return _alternateIndexOrderVersion; }
        }

        #endregion // AlternateIndexOrderVersion

        #region AssociatedVirtualizingDataRecordCellPanel
        internal VirtualizingDataRecordCellPanel AssociatedVirtualizingDataRecordCellPanel
        {
            get 
            {
                if (this.associatedVirtualizingDataRecordCellPanel == null)
                    return null;

                VirtualizingDataRecordCellPanel panel = CoreUtilities.GetWeakReferenceTargetSafe(this.associatedVirtualizingDataRecordCellPanel) as VirtualizingDataRecordCellPanel;
                if (panel == null)
                    this.associatedVirtualizingDataRecordCellPanel = null;

                return panel;
            }
            set 
            {
                if (value == null)
                    this.associatedVirtualizingDataRecordCellPanel = null;
                else
                    this.associatedVirtualizingDataRecordCellPanel = new WeakReference(value);
            }
        }
        #endregion //AssociatedVirtualizingDataRecordCellPanel			

        #region OnAutoFitExtentChanged

        /// <summary>
        /// Stores a changed auto-fit extent in the template data record cache of the record's field layout.
        /// </summary>
        private static void OnAutoFitExtentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataRecordPresenter presenter = target as DataRecordPresenter;
            if (presenter == null ||
                presenter.TreatAsCollapsed ||
                !presenter.IsVisible)
                return;

            DataRecord record = presenter.Record as DataRecord;
            if (record == null || (record.RecordType != RecordType.DataRecord))
                return;

            FieldLayout fl = record.FieldLayout;
            if (null == fl)
            {
                Debug.Fail("Unable to save autofit extent to template data record when FieldLayout is null.");
                return;
            }

            if (fl.IsAutoFitWidth)
            {
                if (e.Property == AutoFitCellAreaWidthProperty)
                    fl.TemplateDataRecordCache.SetCachedAutoFitWidth(record, (double)e.NewValue);
            }

            if (fl.IsAutoFitHeight)
            {
                if (e.Property == AutoFitCellAreaHeightProperty)
                    fl.TemplateDataRecordCache.SetCachedAutoFitHeight(record, (double)e.NewValue);
            }
        }

        #endregion //OnAutoFitExtentChanged

        #region AutoFitCellAreaHeight


        /// <summary>
        /// Indicates what the height of the <see cref="VirtualizingDataRecordCellPanel"/> should be if it were to be auto-fit to just accommodate its child elements. Read-only.
        /// </summary>
        /// <value>
        /// A <see cref="Double"/> value representing the minimum height of the <see cref="VirtualizingDataRecordCellPanel"/> to be able to accommodate its child elements without actually having a scrollbar. If the precalculated value is <see cref="Double.NaN"/> then it hasn't been calculated yet.
        /// </value>
        /// <seealso cref="DataPresenterBase.IsAutoFitHeight"/>
        /// <seealso cref="DataPresenterBase.AutoSizeMode"/>
        /// <seealso cref="AutoFitCellAreaWidthProperty"/>
        internal double AutoFitCellAreaHeight
        {
            get
            {
                return CalculateCellAreaAutoFitExtent(this, false);
            }
        }

        #endregion //AutoFitCellAreaHeight

        #region AutoFitCellAreaWidth


        /// <summary>
        /// Indicates what the width of the <see cref="VirtualizingDataRecordCellPanel"/> should be if it were to be auto-fit to just accommodate its child elements. Read-only.
        /// </summary>
        /// <value>
        /// A <see cref="Double"/> value representing the minimum width of the <see cref="VirtualizingDataRecordCellPanel"/> to be able to accommodate its child elements without actually having a scrollbar. If the precalculated value is <see cref="Double.NaN"/> then it hasn't been calculated yet.
        /// </value>
        /// <seealso cref="DataPresenterBase.IsAutoFitWidth"/>
        /// <seealso cref="DataPresenterBase.AutoSizeMode"/>
        /// <seealso cref="AutoFitCellAreaHeightProperty"/>
        internal double AutoFitCellAreaWidth
        {
            get
            {
                return CalculateCellAreaAutoFitExtent(this, true);
            }
        }

        #endregion //AutoFitCellAreaWidth

        #region DataError

        /// <summary>
        /// Returns an object that contains information about the error state of a DataRecord object. Returns null if there is no error.
        /// </summary>
        /// <value>The value of the dependency property is an object of the type used as the 
        /// ItemsSource of the <see cref="DataPresenterBase"/>.
        /// </value>
        /// <remarks>
        /// <p class="body">The <see cref="HasDataError"/> property can be used to identify whether a property has caused a violation since this property is set to the result of the DataError.HasError property. When this value is true, the DataError property will contain a ValidationError object that implements the IErrorInfo interface.</p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [ReadOnly(true), Bindable(true)]
        public object DataError
        {
            get
            {
                return this.GetValue(DataErrorProperty);
            }
        }

        internal void UpdateDataError()
        {
            bool hasError = false;
            object error = null;

            DataRecord dataRecord = this.DataRecord;
            if (dataRecord != null)
            {
                error = dataRecord.DataError;
                hasError = dataRecord.HasDataError;
            }

            this.SetValue(DataErrorPropertyKey, error);
            this.SetValue(HasDataErrorPropertyKey, hasError);
        }

        #endregion //DataError	

        #region DataRecord

        /// <summary>
		/// Return the Record casted to a DataRecord.
		/// </summary>
		/// <seealso cref="RecordPresenter.Record"/>
		/// <seealso cref="DataRecordProperty"/>
		/// <seealso cref="DataRecord"/>
		public DataRecord DataRecord
		{
			get
			{
				return this.Record as DataRecord;
			}
        }

        #endregion //DataRecord	
    
        #region HasDataError

        /// <summary>
		/// Returns true if the <see cref="DataRecord"/> has a data error. Read-only.
		/// </summary>
		/// <seealso cref="HasDataErrorProperty"/>
        [Browsable(false)]
        [ReadOnly(true), Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDataError
		{
			get
			{
				return (bool)this.GetValue(HasDataErrorProperty);
			}
		}

		#endregion //HasDataError

		#region IsAddRecord

		/// <summary>
		/// Returns true if the <see cref="RecordPresenter.Record"/> is an <see cref="DataRecord.IsAddRecord"/>. Read-only.
		/// </summary>
		/// <seealso cref="IsAddRecordProperty"/>
		/// <seealso cref="DataPresenterBase.ActiveRecord"/>
		/// <seealso cref="DataRecord.IsAddRecord"/>
		/// <seealso cref="Record.RecordType"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true), Bindable(true)]
        public bool IsAddRecord
		{
			get
			{
				return (bool)this.GetValue(DataRecordPresenter.IsAddRecordProperty);
			}
		}
		#endregion //IsAddRecord

		#region IsDataChanged

		/// <summary>
		/// Returns true if the <see cref="RecordPresenter.Record"/>'s <see cref="DataRecord.HasDataChangeActions"/> or if the record is an <see cref="AddRecord"/> and it <see cref="AddRecord.CanCommit"/>. Read-only.
		/// </summary>
		/// <seealso cref="IsDataChangedProperty"/>
		/// <seealso cref="IsAddRecord"/>
		/// <seealso cref="DataRecord.IsDataChanged"/>
        [ReadOnly(true), Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDataChanged
		{
			get
			{
				return (bool)this.GetValue(DataRecordPresenter.IsDataChangedProperty);
			}
		}

		#endregion //IsDataChanged

		#region HeaderAreaBackground

		/// <summary>
        /// Returns or sets the background for the area of the record that temporarily displays column headers corresponding to the horizontal location of the cells associated with fields with <see cref="Field.ShowHeaderDuringScroll"/> set to <b>True</b>.
		/// </summary>
		/// <seealso cref="HeaderAreaBackgroundProperty"/>
		public Brush HeaderAreaBackground
		{
			get
			{
				return (Brush)this.GetValue(HeaderAreaBackgroundProperty);
			}
			set
			{
				this.SetValue(HeaderAreaBackgroundProperty, value);
			}
		}

		#endregion //HeaderAreaBackground

        #endregion //Internal Properties			

        #region Internal Methods

        #region UpdateAutoFitProperties
        internal override void UpdateAutoFitProperties()
        {
            if (this.IsArrangedInView == false)
            {
                // During reporting scenarios, there is no view, no coordinates
                // defined for the data records, yet we need a valid cached height.
                if (!Infragistics.Windows.Reporting.ReportSection.GetIsInReport(this))
                    DataRecordPresenter.ClearAutoFitCellAreaProperties(this);
                return;
            }

            base.UpdateAutoFitProperties();

            DataRecordPresenter.UpdateAutoFitPropertiesHelper(this);
		}
		#endregion //UpdateAutoFitProperties

        #region PrepareContainerForItem

        internal override void PrepareContainerForItem(object item, bool isUsedForHeaderOnly)
        {
            base.PrepareContainerForItem(item, isUsedForHeaderOnly);

            if (null == item)
                return;

            this.RefreshAutoFitExtent(true);
        }

        #endregion //PrepareContainerForItem	

        #region GetChildCellValuePresenters
        /// <summary>
        /// Returns an array of the CellValuePresenters of which the DataRecordPresenter is composed.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <para class="body">Note that the length of the array returned may not equal the number of fields in the Fields collection or the number of fields in the record, it may be fewer.</para>
        /// </remarks>
        public CellValuePresenter[] GetChildCellValuePresenters()
        {
            List<CellValuePresenter> childList = this.GetChildCellValuePresenterList();
            CellValuePresenter[] childArray = new CellValuePresenter[childList.Count];
            if (childList.Count > 0)
                childList.CopyTo(childArray);
            return childArray;
        }
        #endregion //GetChildCellValuePresenters	

        #region OnRecordResized
        internal void OnRecordResized()
        {
            this.InvalidateMeasure();

            UIElement uiElement = null;
            // Verify they are cells rather than record presenters etc.
            List<CellPresenter> value = this.GetChildCellPresenterList();
            if (value.Count > 0)
            {
                foreach (CellPresenter childCell in value)
                    childCell.OnRecordResized();

                uiElement = VisualTreeHelper.GetParent(value[0]) as UIElement;
            }
            else
            {
                List<CellValuePresenter> childCellList = this.GetChildCellValuePresenterList();

                // Invalidate the measure of all the child cell objects associated with
                // this record.
                //
                foreach (CellValuePresenter childCellPresenter in childCellList)
                    childCellPresenter.InvalidateMeasure();

                uiElement = childCellList.Count > 0
                    ? VisualTreeHelper.GetParent(childCellList[0]) as UIElement
                    : null;

            }

            // If the parent is a VirtualizingDataRecordCellPanel, we need to invalidate its measure
            // as well to force it to regenerate the children.
            //
            if (uiElement is VirtualizingDataRecordCellPanel)
                uiElement.InvalidateMeasure();
        }
        #endregion //OnRecordResized

        #region SetHeaderRecordCollection
        internal void SetHeaderRecordCollection(ViewableRecordCollection records)
        {
            _headerRecordCollection = records == null ? null : new WeakReference(records);
        } 
        #endregion //SetHeaderRecordCollection

        #region SyncAlternateIndexOrderVersion

        internal void SyncAlternateIndexOrderVersion()
        {
            DataPresenterBase dataPresenter = this.DataPresenter;
            if (dataPresenter != null)
                _alternateIndexOrderVersion = dataPresenter.AlternateIndexOrderVersion;
        }

        #endregion // SyncAlternateIndexOrderVersion	

        #endregion //Internal Methods

        #region Private Methods


        #region CalculateCellAreaAutoFitExtent
        internal static double CalculateCellAreaAutoFitExtent(RecordPresenter rp, bool isAutoFitWidth)
        {
            FieldLayout fl = rp.FieldLayout;
            if (fl == null)
                return double.NaN;

            if (isAutoFitWidth)
            {
                if (fl.IsAutoFitWidth == false)
                    return double.NaN;

                DataRecordPresenter drp = rp as DataRecordPresenter;
                if (drp != null && drp._cachedAutoFitExtent != null && drp._cachedAutoFitExtent._width != null)
                    return (double)drp._cachedAutoFitExtent._width;
            }
            else
            {
                if (fl.IsAutoFitHeight == false)
                    return double.NaN;

                DataRecordPresenter drp = rp as DataRecordPresenter;
                if (drp != null && drp._cachedAutoFitExtent != null && drp._cachedAutoFitExtent._height != null)
                    return (double)drp._cachedAutoFitExtent._height;
            }

            FrameworkElement cellPanel = null;
            FrameworkElement clipToElement = null;
            bool isScaled;

            GetCellAreaAndRestrictToElement( rp, ref cellPanel, ref clipToElement, out isScaled );

            if ( clipToElement == null ||
                ( isAutoFitWidth && clipToElement.ActualWidth < 1 ) ||
                ( isAutoFitWidth == false && clipToElement.ActualHeight < 1 ) ||
                cellPanel == null )
            {
                return double.NaN;
            }

            Point virtCellPanelLocation;
            if ( VisualTreeHelper.GetParent(cellPanel) == null ||
                isScaled == true )
            {
                virtCellPanelLocation = new Point(0, 0);
            }
            else
            {
                try
                {
                    GeneralTransform transform = cellPanel.TransformToAncestor(clipToElement);
                    virtCellPanelLocation = transform.Transform(new Point(0, 0));
                }
                catch
                {
                    return double.NaN;
                }
            }

            // This code exists to adjust for the horizontal or vertical offset caused by 
            // parent cell areas. It does so by checking various parents to see if it is a 
            // cell area and if it is and it has a render transform, we get the inverse
            // transform and map the point in that areas coordinate system.
            //
            if (false == isScaled)
            {
                RecordCellAreaBase parentCellArea = Utilities.GetAncestorFromType(cellPanel, typeof(RecordCellAreaBase), true, rp) as RecordCellAreaBase;

                if (null != parentCellArea)
                {
                    GeneralTransform transform = parentCellArea.RenderTransform;

                    // If the transform is the identity, it has no effect so we can avoid the extra
                    // processing.
                    if (transform != null && transform != Transform.Identity)
                    {
                        transform = transform.Inverse;
                        virtCellPanelLocation = transform.Transform(virtCellPanelLocation);
                    }
                }
            }

            double minExtent = 0;
            if (fl != null)
            {
                Record record = rp.Record;
                if (record != null)
                    minExtent += record.FieldLayout.TemplateDataRecordCache.GetVirtPanelOffset(true, true);

                // accumulated amount from the ancestor records
                while (record != null)
                {
                    minExtent += record.FarOffset;
                    record = record.ParentRecord;
                    if (record != null)
                        minExtent += record.FieldLayout.TemplateDataRecordCache.GetNestedContentChrome(record, true);
                }
            }

            IScrollInfo scrollInfo = null;
            ScrollContentPresenter scp = clipToElement as ScrollContentPresenter;

            if (scp != null)
            {
                if (scp.CanContentScroll)
                {
                    scrollInfo = scp.Content as IScrollInfo;

                    if (scrollInfo == null)
                    {
                        ItemsPresenter itemsPresenter = scp.Content as ItemsPresenter;

                        if (itemsPresenter != null && VisualTreeHelper.GetChildrenCount(itemsPresenter) > 0)
                            scrollInfo = VisualTreeHelper.GetChild(itemsPresenter, 0) as IScrollInfo;
                    }
                }

                if (scrollInfo == null)
                    scrollInfo = scp;

                if (scrollInfo != null)
                {
                    if (isAutoFitWidth)
                        minExtent += scrollInfo.HorizontalOffset;
                    else
                        minExtent += scrollInfo.VerticalOffset;
                }
            }

            // If the view has a record selector, we adjust the minextent based on
            // the amount of space the record selector takes up.
            //
            if (rp.Record != null && fl != null)
            {
                if ((fl.RecordSelectorLocationResolved == RecordSelectorLocation.RightOfCellArea && isAutoFitWidth) ||
                    (fl.RecordSelectorLocationResolved == RecordSelectorLocation.BelowCellArea && isAutoFitWidth == false))
                    minExtent += fl.GetRecordSelectorExtent(rp.Record);
            }

            Transform presenterTransform = rp.RenderTransform;
            if (presenterTransform != Transform.Identity && presenterTransform != null && rp.IsDescendantOf(clipToElement))
            {
                GeneralTransform inverseTransform = presenterTransform.Inverse;

                if (isAutoFitWidth)
                {
                    Point mappedMaxPos = inverseTransform.Transform(new Point(clipToElement.ActualWidth - virtCellPanelLocation.X, 0));
                    return Math.Max(mappedMaxPos.X - minExtent, 1);
                }
                else
                {
                    Point mappedMaxPos = inverseTransform.Transform(new Point(0, clipToElement.ActualHeight - virtCellPanelLocation.Y));
                    return Math.Max(mappedMaxPos.Y - minExtent, 1);
                }
            }
            else
            {
                if (isAutoFitWidth)
                    return Math.Max(clipToElement.ActualWidth - (minExtent + virtCellPanelLocation.X), 1);
                else
                    return Math.Max(clipToElement.ActualHeight - (minExtent + virtCellPanelLocation.Y), 1);
            }
        }

        private static void GetCellAreaAndRestrictToElement(RecordPresenter rp, ref FrameworkElement cellPanel, ref FrameworkElement clipToElement, out bool isScaled)
        {
            Type viewRecordPresenterContainerType;

            DataPresenterBase dp = rp.DataPresenter;

            ViewBase view = dp == null
                ? null
                : dp.CurrentViewInternal;
            
            if (null != view && view.AutoFitToRecord)
                viewRecordPresenterContainerType = view.RecordPresenterContainerType;
            else
                viewRecordPresenterContainerType = typeof(RecordListControl);

            if (viewRecordPresenterContainerType != (Type)null)
            {
                clipToElement = GetAutoFitScrollPresenter(rp, viewRecordPresenterContainerType, out isScaled) as ScrollContentPresenter;
            }
            else
            {
                isScaled = false;
            }

            if (null == clipToElement && viewRecordPresenterContainerType != typeof(RecordListControl))
                clipToElement = rp;

            if (null == clipToElement)
                return;

            DataRecordPresenter drp = rp as DataRecordPresenter;
            if (drp != null)
                cellPanel = drp.AssociatedVirtualizingDataRecordCellPanel;

            // If the record presenter didn't have the association for some reason, try to locate
            // it by looking for the virt panel and not going past the presenter.
            //
            if (null == cellPanel)
                cellPanel = Utilities.GetDescendantFromType(rp, typeof(VirtualizingDataRecordCellPanel), true) as VirtualizingDataRecordCellPanel;

            // If the virt panel control isn't working for us or isn't there,
            // ie. the record is the header label area or they aren't using the panel, 
            // try using the cell area or the panel.
            //
            // If we are working with summaries, we need to use the summary record presenter
            //
            if (null == cellPanel)
            {
                if (rp is SummaryRecordPresenter)
                    cellPanel = Utilities.GetDescendantFromType(rp, typeof(SummaryRecordCellArea), true) as SummaryRecordCellArea;
                else
                    cellPanel = Utilities.GetDescendantFromType(rp, typeof(DataRecordCellArea), true) as DataRecordCellArea;

                if (null == cellPanel)
                {
                    cellPanel = Utilities.GetDescendantFromType(rp, typeof(HeaderLabelArea), true) as HeaderLabelArea;
                    return;
                }
            }

            // if nested panels aren't supported for the view then we are done.
            if (null != view && false == view.IsNestedPanelsSupported)
                return;

            // Nested data records may be nested inside each other by way of template
            // records, so walk up through the hosting record presenters to find the
            // element to clip to.
            //
            System.Windows.Controls.Panel currentPanel = dp.CurrentPanel;

            if (null != currentPanel)
            {
                clipToElement = Utilities.GetAncestorFromType(currentPanel, typeof(ScrollContentPresenter), true, null, viewRecordPresenterContainerType) as ScrollContentPresenter;

                if (null != clipToElement)
                    return;
            }

            while (null != clipToElement && null != rp.Record && null != rp.Record.ParentDataRecord)
            {
                rp = Utilities.GetAncestorFromType(clipToElement, typeof(DataRecordPresenter), true, dp) as RecordPresenter;

                if (null == rp)
                    return;

                clipToElement = Utilities.GetAncestorFromType(rp, typeof(ScrollContentPresenter), true, null, viewRecordPresenterContainerType) as ScrollContentPresenter;
            }
        }

        private static DependencyObject GetAutoFitScrollPresenter(FrameworkElement descendant, Type stopAtType, out bool isScaled)
        {
            isScaled = false;
            DependencyObject ancestor = descendant;

            do
            {
                ancestor = VisualTreeHelper.GetParent(ancestor);

                // If we get a viewbox, we said we would determine that it was scaled only if the 
                // scale was 'useful' - if the scalemode we defined is none then we can still process it
                if (ancestor is Viewbox && ((Viewbox)ancestor).Stretch != Stretch.None)
                {
                    isScaled = true;
                    continue;
                }

                ScrollContentPresenter sv = ancestor as ScrollContentPresenter;
                if (null != sv)
                    return sv;
            } while (null != ancestor && false == stopAtType.IsAssignableFrom(ancestor.GetType()));

            return ancestor;
        }
        #endregion //CalculateCellAreaAutoFitExtent

        #region GetChildCellValuePresenterList
        private List<CellValuePresenter> GetChildCellValuePresenterList()
        {
            if (this.FieldLayout == null)
                return new List<CellValuePresenter>();

            List<CellValuePresenter> cellValuePresenters = new List<CellValuePresenter>(this.FieldLayout.Fields.Count);

            DataRecordCellArea dataRecordCellArea = Utilities.GetDescendantFromType(this, typeof(DataRecordCellArea), false) as DataRecordCellArea;

            if (dataRecordCellArea == null)
                return cellValuePresenters;

            UIElement contentPanel = dataRecordCellArea.Content as UIElement;

            // If we are using groups then the child elements will be grids - otherwise its our VirtualizingDataRecordCellPanel
            if (!(contentPanel is Grid) && !(contentPanel is VirtualizingDataRecordCellPanel))
                return cellValuePresenters;

            int fieldArea, visibleFieldAreas = VisualTreeHelper.GetChildrenCount(contentPanel);

            // The cell value presenters could also be descendants of the child elements.
            for (fieldArea = 0; fieldArea < visibleFieldAreas; fieldArea++)
            {
                DependencyObject childDependencyObject = VisualTreeHelper.GetChild(contentPanel, fieldArea);
                if (childDependencyObject is CellValuePresenter)
                    cellValuePresenters.Add(childDependencyObject as CellValuePresenter);
                else
                {
                    CellValuePresenter presenter = Utilities.GetDescendantFromType(childDependencyObject, typeof(CellValuePresenter), true) as CellValuePresenter;
                    if (presenter != null)
                        cellValuePresenters.Add(presenter);
                }
            }

            return cellValuePresenters;
        }
        #endregion //GetChildCellValuePresenterList

        #region GetChildCellPresenterList
        private List<CellPresenter> GetChildCellPresenterList()
        {
            if (this.FieldLayout == null)
                return new List<CellPresenter>();

            List<CellPresenter> cellPresenters = new List<CellPresenter>(this.FieldLayout.Fields.Count);

            DataRecordCellArea dataRecordCellArea = Utilities.GetDescendantFromType(this, typeof(DataRecordCellArea), false) as DataRecordCellArea;

            if (dataRecordCellArea == null)
                return cellPresenters;

            UIElement contentPanel = dataRecordCellArea.Content as UIElement;

            // If we are using groups then the child elements will be grids - otherwise its our VirtualizingDataRecordCellPanel
            if (!(contentPanel is Grid) && !(contentPanel is VirtualizingDataRecordCellPanel))
                return cellPresenters;

            int fieldArea, visibleFieldAreas = VisualTreeHelper.GetChildrenCount(contentPanel);

            for (fieldArea = 0; fieldArea < visibleFieldAreas; fieldArea++)
            {
                DependencyObject childDependencyObject = VisualTreeHelper.GetChild(contentPanel, fieldArea);
                if (childDependencyObject is CellPresenter)
                    cellPresenters.Add(childDependencyObject as CellPresenter);
            }

            return cellPresenters;
        }
        #endregion //GetChildCellPresenterList

        #region RefreshAutoFitExtent
        private void RefreshAutoFitExtent(bool calledFromPrepare)
        {
            _cachedAutoFitExtent = null;
            DataRecord dataRecord = this.Record as DataRecord;
            if (null != dataRecord && dataRecord.RecordType == RecordType.DataRecord)
            {
                FieldLayout fl = dataRecord.FieldLayout;

                if (null != fl && fl.IsAutoFit )
                {
                    double? autoFitWidth = new double?();
                    if (fl.IsAutoFitWidth)
                    {

                        autoFitWidth = fl.TemplateDataRecordCache.GetCachedAutoFitWidth(dataRecord);
                        if (null != autoFitWidth)
                            this.SetValue(DataRecordPresenter.AutoFitCellAreaWidthPropertyKey, (double)autoFitWidth);
                    }

                    double? autoFitHeight = new double?();
                    if (fl.IsAutoFitHeight)
                    {
                        autoFitHeight = fl.TemplateDataRecordCache.GetCachedAutoFitHeight(dataRecord);
                        if (null != autoFitHeight)
                            this.SetValue(DataRecordPresenter.AutoFitCellAreaHeightPropertyKey, (double)autoFitHeight);
                    }

                    if (autoFitWidth != null || autoFitHeight != null)
                    {
                        _cachedAutoFitExtent = new CachedAutoFitExtent();
                        _cachedAutoFitExtent._width = autoFitWidth;
                        _cachedAutoFitExtent._height = autoFitHeight;

                        if (false == calledFromPrepare)
                        {
                            UIElement cp = CoreUtilities.GetWeakReferenceTargetSafe(this.associatedVirtualizingDataRecordCellPanel) as UIElement;

                            if (null != cp)
                            {
                                Utilities.InvalidateMeasure(cp, this);
                                cp.InvalidateMeasure();
                            }
                        }
                    }
                }
            }
        }
        #endregion //RefreshAutoFitExtent

        #region Static Methods

        #region ClearAutoFitCellAreaProperties


        internal static void ClearAutoFitCellAreaProperties(RecordPresenter rp)
        {
            rp.ClearValue(DataRecordPresenter.AutoFitCellAreaWidthPropertyKey);
            rp.ClearValue(DataRecordPresenter.AutoFitCellAreaHeightPropertyKey);
        }
        
        #endregion //ClearAutoFitCellAreaProperties

        #region UpdateAutoFitPropertiesHelper


        internal static void UpdateAutoFitPropertiesHelper(RecordPresenter rp)
        {
            if (rp.IsHeaderRecord)
            {
                if (!rp.HasHeaderContent)
                    return;
            }
            else
            {
                if (!rp.ShouldDisplayRecordContent)
                    return;
            }

            FieldLayout fl = rp.FieldLayout;
            if (null == fl)
                return;

            DataRecordPresenter drp = rp as DataRecordPresenter;
            if (drp != null && drp._cachedAutoFitExtent != null)
                drp._cachedAutoFitExtent = null;

            if (fl.IsAutoFitWidth)
            {
                double autoFitWidth = CalculateCellAreaAutoFitExtent( rp, true );

                if (drp != null)
                    fl.TemplateDataRecordCache.SetCachedAutoFitWidth(rp.Record, autoFitWidth);

                rp.SetValue(DataRecordPresenter.AutoFitCellAreaWidthPropertyKey, autoFitWidth);
            }
            else
                rp.ClearValue(DataRecordPresenter.AutoFitCellAreaWidthPropertyKey);

            if (fl.IsAutoFitHeight)
            {
                double autoFitHeight = CalculateCellAreaAutoFitExtent( rp, false );

                if (drp != null)
                    fl.TemplateDataRecordCache.SetCachedAutoFitHeight(rp.Record, autoFitHeight);

                rp.SetValue(DataRecordPresenter.AutoFitCellAreaHeightPropertyKey, autoFitHeight);
            }
            else
            {
                rp.ClearValue(DataRecordPresenter.AutoFitCellAreaHeightPropertyKey);
            }
        }
        
        #endregion //UpdateAutoFitPropertiesHelper

        #endregion //Static Methods

        #endregion // Private Methods
    }
}
