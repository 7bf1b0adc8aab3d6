using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// <para class="body">Provides base implementation for <see cref="XamDataGrid"/> and <see cref="XamDataCarousel"/>.</para>
	/// </summary>
	/// <seealso cref="DataPresenterBase.DataSource"/>
	public abstract partial class DataPresenterBase : Infragistics.Windows.Controls.IGControlBase, 
		IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, 
		Infragistics.Controls.ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer,
		Infragistics.IComplexFocusableControl
	{
		#region AutoFitResolved

		// This is similar to the cached value used by the views to track if the view is using autofit
		//
		/// <summary>
		/// Indicates if AutoFit is being applied. This is for internal use only.
		/// </summary>
		public bool AutoFitResolved
		{
			get
			{
				if (this._cachedAutoFit == null)
					return this.CurrentViewInternal.DefaultAutoFit;

				return this._cachedAutoFit.Value;
			}
		}
		#endregion //AutoFitResolved	
 
		#region BindToSampleData

		private static void OnBindToSampleDataChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (dp != null)
			{
				if ((bool)e.NewValue)
				{
					dp.DataSource = DataBindingUtilities.GetSampleData();
				}
				else
				{
					if (dp.DataSource == DataBindingUtilities.GetSampleData())
						dp.DataSource = null;
				}
			}
		}

		/// <summary>
		/// Identifies whether the data presenter should be bound to a sample data source
		/// </summary>
		/// <seealso cref="DataPresenterBase.DataSource"/>
		/// <seealso cref="DataPresenterBase.BindToSampleDataProperty"/>
		[DefaultValue(false)]
		public bool BindToSampleData
		{
			get
			{
				return (bool)this.GetValue(DataPresenterBase.BindToSampleDataProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.BindToSampleDataProperty, value);
			}
		}
		#endregion //BindToSampleData

		#region CalculationAdapter

		private static void OnCalculationAdapterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			DataPresenter.Calculations.IDataPresenterCalculationAdapterInternal oldAdapter = e.OldValue as DataPresenter.Calculations.IDataPresenterCalculationAdapterInternal;

			if (null != oldAdapter)
			{
				dp.InternalRemoveLogicalChild(oldAdapter);

				if (oldAdapter.DataPresenter == dp)
					oldAdapter.DataPresenter = null;
			}

			DataPresenter.Calculations.IDataPresenterCalculationAdapterInternal newAdapter = e.NewValue as DataPresenter.Calculations.IDataPresenterCalculationAdapterInternal;

			dp._calculationAdapter = newAdapter;

			if (null != newAdapter)
			{
				if (null != newAdapter.DataPresenter && newAdapter.DataPresenter != dp)
					throw new NotSupportedException(DataPresenterBase.GetString("CalculationAdapter_NotMultiUse"));

				// set the value to this instance
				newAdapter.DataPresenter = dp;
				dp.InternalAddLogicalChild(newAdapter);
			}
			else if (null != e.NewValue)
			{
				throw new NotSupportedException(DataPresenterBase.GetString("CalculationAdapter_InvalidValue"));
			}
		}

		/// <summary>
		/// Indicates the adapter object that allows custom management of calculations
		/// </summary>
		/// <seealso cref="CalculationAdapterProperty"/>
		public DataPresenter.Calculations.IDataPresenterCalculationAdapter CalculationAdapter
		{
			get
			{
				return (DataPresenter.Calculations.IDataPresenterCalculationAdapter)this.GetValue(DataPresenterBase.CalculationAdapterProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.CalculationAdapterProperty, value);
			}
		}
		#endregion //CalculationAdapter

		#region CellContainerGenerationMode

		private static void OnCellContainerGenerationModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = (DataPresenterBase)dependencyObject;
			CellContainerGenerationMode value = (CellContainerGenerationMode)e.NewValue;

			dp._cachedCellContainerGenerationMode = value;

			dp.InvalidateGeneratedStyles(true, false);
		}

		/// <summary>
		/// Indicates whether cell contents should be preserved when the cell is not visible
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// While the <see cref="RecordContainerGenerationMode"/> is used to control whether the actual record objects should be preserved
		/// when not visible, this property controls whether the contents of the cell should be preserved independently of the cell objects 
		/// or whether those contents should be preserved as part of the cell objects.
		/// </para>
		/// </remarks>
		/// <seealso cref="CellContainerGenerationModeProperty"/>
		/// <seealso cref="RecordContainerGenerationMode"/>
		public CellContainerGenerationMode CellContainerGenerationMode
		{
			get
			{
				return (CellContainerGenerationMode)this.GetValue(DataPresenterBase.CellContainerGenerationModeProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.CellContainerGenerationModeProperty, value);
			}
		}
		#endregion //CellContainerGenerationMode

		#region ClipboardCellDelimiter

		/// <summary>
		/// Indicates the text that should be put around the cell data when copying to the clipboard.
		/// </summary>
		/// <seealso cref="ClipboardCellDelimiterProperty"/>
		/// <seealso cref="ClipboardCellSeparator"/>
		/// <seealso cref="ClipboardRecordSeparator"/>
		[Bindable(true)]
		public string ClipboardCellDelimiter
		{
			get
			{
				return (string)this.GetValue(DataPresenterBase.ClipboardCellDelimiterProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.ClipboardCellDelimiterProperty, value);
			}
		}

		#endregion //ClipboardCellDelimiter	
    
		#region ClipboardCellSeparator

		/// <summary>
		/// Indicates the text that should be used to separate the text of each cell when copying to the clipboard.
		/// </summary>
		/// <seealso cref="ClipboardCellSeparatorProperty"/>
		/// <seealso cref="ClipboardCellDelimiterProperty"/>
		/// <seealso cref="ClipboardRecordSeparatorProperty"/>
		[Bindable(true)]
		public string ClipboardCellSeparator
		{
			get
			{
				return (string)this.GetValue(DataPresenterBase.ClipboardCellSeparatorProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.ClipboardCellSeparatorProperty, value);
			}
		}

		#endregion //ClipboardCellSeparator	
    
		#region ClipboardRecordSeparator

		/// <summary>
		/// Indicates the text that should be used to separate each record when copying to the clipboard.
		/// </summary>
		/// <seealso cref="ClipboardRecordSeparatorProperty"/>
		/// <seealso cref="ClipboardCellSeparatorProperty"/>
		[Bindable(true)]
		public string ClipboardRecordSeparator
		{
			get
			{
				return (string)this.GetValue(DataPresenterBase.ClipboardRecordSeparatorProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.ClipboardRecordSeparatorProperty, value);
			}
		}

		#endregion //ClipboardRecordSeparator

		#region CurrentViewProperty (internal)

		#region GetCurrentView (internal)
		/// <summary>
		/// GetCurrentView
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ViewBase GetCurrentView(DependencyObject d)
		{
			return (ViewBase)d.GetValue(DataPresenterBase.CurrentViewProperty);
		}

		#endregion //GetCurrentView

		#region SetCurrentView (internal)
		/// <summary>
		/// SetCurrentView
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetCurrentView(DependencyObject d, ViewBase value)
		{
			d.SetValue(DataPresenterBase.CurrentViewProperty, value);
		}

		#endregion //SetCurrentView	

		#endregion //CurrentViewProperty (internal)	
	
		#region DataItemEqualityComparer

		private static void OnDataItemEqualityComparerChanged(DependencyObject d,	DependencyPropertyChangedEventArgs e)
		{
			((DataPresenterBase)d).InitializeDataItemEqualityComparerResolved();
		}

		private void InitializeDataItemEqualityComparerResolved()
		{
			var comparer = this.DataItemEqualityComparer;

			if (comparer == null)
				this._dataItemEqualityComparerResolved = ReferenceEqualityComparer.Instance;
			else
			{
				this._dataItemEqualityComparerResolved = comparer as IEqualityComparer<object>;

				if (null == this._dataItemEqualityComparerResolved)
					this._dataItemEqualityComparerResolved = new EqualityComparerWrapper(comparer);
			}
		}

		/// <summary>
		/// Indicates the equality comparer used to compare data items.
		/// </summary>
		[Bindable(true)]
		public System.Collections.IEqualityComparer DataItemEqualityComparer
		{
			get { return (System.Collections.IEqualityComparer)this.GetValue(DataItemEqualityComparerProperty); }
			set { this.SetValue(DataItemEqualityComparerProperty, value); }
		}

		internal IEqualityComparer<object> DataItemEqualityComparerResolved
		{
			get { return this._dataItemEqualityComparerResolved; }
		}
		#endregion //DataItemEqualityComparer

		#region DataItems

		/// <summary>
		/// Indicates the data items of records directly associated with this data presenter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DataItemsCollection DataItems
		{
			get
			{
				if (this._dataItems == null)
				{
					this._dataItems = new DataItemsCollection(this);
				}
				return this._dataItems;
			}
		}
		#endregion //DataItems

		#region DataSource

		/// <summary>
		/// Indicates the data items whose records are associated with the data presenter.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="DataSource"/> is an <see cref="System.Collections.IEnumerable"/> that determines the data source, inclusive of any nested data items.
		/// </para>
		/// </remarks>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Collections.IEnumerable DataSource
		{
			get
			{
				return (System.Collections.IEnumerable)this.GetValue(DataSourceProperty);
			}
			set
			{
				this.SetValue(DataSourceProperty, value);
			}
		}
		#endregion //DataSource

		#region DataSourceResetBehavior

		/// <summary>
		/// Indicates behavior after a data source reset notification is received.
		/// </summary>
		/// <seealso cref="DataSource"/>
		/// <seealso cref="DataSourceResetBehaviorProperty"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public DataSourceResetBehavior DataSourceResetBehavior
		{
			get
			{
				return (DataSourceResetBehavior)this.GetValue(DataPresenterBase.DataSourceResetBehaviorProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.DataSourceResetBehaviorProperty, value);
			}
		}
		#endregion DataSourceResetBehavior

		#region DefaultFieldLayout

		/// <summary>
		/// Indicates which <see cref="FieldLayout"/> object this container uses by default.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// If <see cref="DefaultFieldLayout"/> is not defined ( <b>null</b> ) and the <see cref="FieldLayouts"/> collection is not empty,
		/// the <see cref="FieldLayout"/> of the <see cref="RecordManager"/> is returned if there is one; otherwise a default
		/// <see cref="FieldLayout"/> is determined by the <see cref="FieldLayoutCollection"/>.
		/// </para>
		/// <para class="body">
		/// A value that has been removed from the <see cref="FieldLayouts"/> collection is no longer used.
		/// </para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public FieldLayout DefaultFieldLayout
		{
			get
			{
				if (null != _defaultLayout && _defaultLayout.WasRemovedFromCollection)
					_defaultLayout = null;

				if (_defaultLayout == null
					&& _fieldLayouts != null
					&& _fieldLayouts.Count > 0
					)
				{
					if (this.RecordManager != null &&
						this.RecordManager.FieldLayout != null)
						return this.RecordManager.FieldLayout;

					return _fieldLayouts.GetDefaultFieldLayout();
				}

				return _defaultLayout;
			}
			set
			{
				if ( value != null && !this.FieldLayouts.Contains(value) )
					throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_3"));

				this._defaultLayout = value;

				if (this.IsInitialized && this.IsTreeView && this.FieldLayouts.Count > 0)
				{
					this.InvalidateFormatSettings();

					this.InvalidateGeneratedStyles(true, true);
				}
			}
		}

		internal FieldLayout DefaultFieldLayoutExplicit
		{
			get
			{
				return _defaultLayout;
			}
			set
			{
				_defaultLayout = value;
			}
		}
		#endregion //DefaultFieldLayout

		#region DropIndicatorClipBehavior

		/// <summary>
		/// Returns or sets a value that indicates how the drop indicator should be clipped.
		/// </summary>
		/// <seealso cref="DropIndicatorClipBehaviorProperty"/>
		public DropIndicatorClipBehavior? DropIndicatorClipBehavior
		{
			get
			{
				return (DropIndicatorClipBehavior?)this.GetValue(DataPresenterBase.DropIndicatorClipBehaviorProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.DropIndicatorClipBehaviorProperty, value);
			}
		}

		internal DropIndicatorClipBehavior DropIndicatorClipBehaviorResolved
		{
			get
			{
				DropIndicatorClipBehavior? explicitValue = this.DropIndicatorClipBehavior;

				return explicitValue.GetValueOrDefault();
			}
		}
		#endregion //DropIndicatorClipBehavior

		#region ExportStatus

		private static void OnExportStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = d as DataPresenterBase;

			RecordExportStatus newStatus  = (RecordExportStatus)dp.GetValue(ExportStatusProperty);
			dp._cachedExportStatus = newStatus;

			// synchronize isexporting with the export status
			dp.IsExporting = (RecordExportStatus.None != newStatus);
		}

		/// <summary>
		/// Read only property that indicates the current state of the export
		/// </summary>	
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public RecordExportStatus ExportStatus
		{
			get { return this._cachedExportStatus; }
			internal set
			{
				this.SetValue(DataPresenterBase.ExportStatusPropertyKey, value);
			}
		}
		#endregion //ExportStatus

		#region FieldLayouts

		/// <summary>
		/// Indicates the field layouts that have been defined for this data presenter.
		/// </summary>
		/// <value>The <see cref="FieldLayoutCollection"/> object that contains the associated <see cref="FieldLayout"/> objects.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FieldLayoutCollection FieldLayouts
		{
			get
			{
				if (this._fieldLayouts == null)
				{
					this._fieldLayouts = new FieldLayoutCollection(this);
				}
				return this._fieldLayouts;
			}
		}


		internal FieldLayoutCollection FieldLayoutsIfAllocated
		{
			get
			{
				return this._fieldLayouts;
			}
		}

		/// <summary>
		/// Returns a value that indicates whether the FieldLayouts property has been modified and thus should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFieldLayouts()
		{
			return this._fieldLayouts != null && this._fieldLayouts.ShouldSerialize();
		}

		/// <summary>
		/// Resets the collection property to its default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFieldLayouts()
		{
			if (this.ShouldSerializeFieldLayouts())
				this._fieldLayouts.Clear();
		}
		#endregion //FieldLayouts

		#region FieldLayoutSettings

		private static object CoerceFieldLayoutSettings(DependencyObject target, object value)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (null == value && !DesignerProperties.GetIsInDesignMode(dp))
				return dp.FieldLayoutSettings;

			return value;
		}

		private void OnFieldLayoutSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// first iterate all FieldLayouts and notify them of the change in the DP level FieldLayoutSettings
			if (null != this._fieldLayouts)
			{
				foreach (FieldLayout fl in this._fieldLayouts)
				{
					FieldLayout.ProcessFieldLayoutSettingsPropertyChanged(e, this._x_FieldLayoutSettings, this, false, fl, this);
				}
			}

			// finally call ProcessFieldLayoutSettingsPropertyChanged so the record manager (our proxy) can
			// deal with the change
			//
			FieldLayout.ProcessFieldLayoutSettingsPropertyChanged(e, this._x_FieldLayoutSettings, this, true, null, this);
		}

		/// <summary>
		/// Returns or sets an object whose properties define the default settings for the <see cref="FieldLayout"/> instances associated with this control unless overridden.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="FieldLayoutSettings"/> object can be used to control numerous features of a <see cref="FieldLayout"/>, such as editing, sorting and filtering.
		/// Please refer to <see cref="FieldLayoutSettings"/> for a complete list.</p>
		/// </remarks>
		public FieldLayoutSettings FieldLayoutSettings
		{
			get
			{
				if (_x_FieldLayoutSettings == null && false == System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				{
					_x_FieldLayoutSettings = new FieldLayoutSettings();
					this.OnNewFieldLayoutSettings();
				}
				return _x_FieldLayoutSettings;
			}
			set
			{
				this.SetValue(DataPresenterBase.FieldLayoutSettingsProperty, value);
			}
		}


		internal FieldLayoutSettings FieldLayoutSettingsIfAllocated
		{
			get
			{
				return this._x_FieldLayoutSettings;
			}
		}

		/// <summary>
		/// Returns a value that indicates whether the FieldLayoutSettings property has been modified and thus should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFieldLayoutSettings()
		{
			return _x_FieldLayoutSettings != null && _x_FieldLayoutSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the collection property to its default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFieldLayoutSettings()
		{
			if (this.ShouldSerializeFieldLayoutSettings())
			{
				// In the designer we need to make sure to use ClearValue since SetValue 
				// will actually commit a value to the xaml even if we pass it null.
				//
				if (DesignerProperties.GetIsInDesignMode(this))
					this.ClearValue(DataPresenterBase.FieldLayoutSettingsProperty);
				else
					this.FieldLayoutSettings = new FieldLayoutSettings();
			}
		}
		#endregion //FieldLayoutSettings

		#region FieldSettings

		private static object CoerceFieldSettings(DependencyObject target, object value)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (null == value && !DesignerProperties.GetIsInDesignMode(dp))
				return dp.FieldSettings;

			return value;
		}

		private void OnFieldSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// first iterate all FieldLayouts and notify them of the change in the DP level FieldSettings
			if (null != this._fieldLayouts)
			{
				foreach (FieldLayout fl in this._fieldLayouts)
				{
					FieldCollection fields = fl.FieldsIfAllocated;

					// When setting multiple properties, the FieldLayout.FieldSettings may be allocated and assigned
					// but the layout will not be inited so we cannot simply call .Fields since that will
					// cause the system to be initialized.
					//

					// first iterate all of the Fields in each FieldLayout and notify them of the change in the DP level FieldSettings
					if (null != fields)
					{
						// We need to iterate the FieldItems not the Fields for Fields that are associated with the GroupBy.
						// The Fields in the GroupByRecords do not have their own field settings.
						//
						foreach (FieldItem fi in fl.FieldItems.GetFieldItems(true, true, true))
						{
							Field.ProcessFieldSettingsPropertyChanged(e, this._x_FieldSettings, this, false, false, fi, fl, this);
						}
					}

					Field.ProcessFieldSettingsPropertyChanged(e, this._x_FieldSettings, this, false, true, null, fl, this);
				}
			}

			// finally call ProcessFieldSettingsPropertyChanged so the record manager (our proxy) can
			// deal with the change
			//
			Field.ProcessFieldSettingsPropertyChanged(e, this._x_FieldSettings, this, true, false, null, null, this);
		}
		
		/// <summary>
		/// Returns or sets an object whose properties define the default settings for the <see cref="Field"/> instances associated with this control unless overridden.
		/// </summary>
        /// <remarks>
		/// <p class="body">The <see cref="FieldSettings"/> object can be used to control numerous features of a <see cref="Field"/>, such as various widths and heights.
		/// Please refer to <see cref="FieldSettings"/> for a complete list.</p>
		/// </remarks>
		public FieldSettings FieldSettings
		{
			get
			{
				if (_x_FieldSettings == null && false == System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				{
					_x_FieldSettings = new FieldSettings();
					this.OnNewFieldSettings();
				}
				return _x_FieldSettings;
			}
			set
			{
				this.SetValue(FieldSettingsProperty, value);
			}
		}



		internal FieldSettings FieldSettingsIfAllocated
		{
			get
			{
				return this._x_FieldSettings;
			}
		}

		/// <summary>
		/// Returns a value that indicates whether the FieldSettings property has been modified and thus should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFieldSettings()
		{
			return _x_FieldSettings != null && _x_FieldSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the collection property to its default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetFieldSettings()
		{
			if (this.ShouldSerializeFieldSettings())
			{
				// In the designer we need to make sure to use ClearValue since SetValue 
				// will actually commit a value to the xaml even if we pass it null.
				//
				if (DesignerProperties.GetIsInDesignMode(this))
					this.ClearValue(DataPresenterBase.FieldSettingsProperty);
				else
					this.FieldSettings = new FieldSettings();
			}
		}		
		#endregion //FieldSettings

		#region GroupByArea

		private static void OnGroupByAreaChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (null != dp)
			{
				GroupByArea oldArea = e.OldValue as GroupByArea;

				if (null != oldArea)
				{
					oldArea.InitializeDataPresenter(null);

					if (oldArea.Parent == dp)
						dp.InternalRemoveLogicalChild(oldArea);
				}

				dp._groupByArea = e.NewValue as GroupByArea;

				if (null != dp._groupByArea)
				{
					dp._groupByArea.InitializeDataPresenter(dp);

					if (dp.IsInitialized && dp._groupByArea.Parent == null)
						dp.InternalAddLogicalChild(dp._groupByArea);
				}
				
				dp.SetGroupByAreaStyle();
				dp.VerifyGroupByAreaLocation();
			}
		}

		private void SetGroupByAreaStyle()
		{
			if (this._groupByArea == null)
				return;

			Style groupByAreaStyle = this.GroupByAreaStyle;

			if (null != groupByAreaStyle && groupByAreaStyle != this._groupByArea.Style)
			{
				this._groupByArea.Style = groupByAreaStyle;
			}
		}

		/// <summary>
		/// Indicates the area where value fields have been dragged to group records by their values.
		/// </summary>
		[Bindable(true)]
		public GroupByArea GroupByArea
		{
			get
			{
				return this._groupByArea;
			}
			set
			{
				this.SetValue(GroupByAreaProperty, value);
			}
		}
		#endregion // GroupByArea

		#region GroupByAreaFieldLabelStyle

		/// <summary>
		/// Returns or sets the style assigned to the <see cref="GroupByAreaFieldLabel"/> instances associated with this <see cref="DataPresenterBase"/> instance.
		/// </summary>
		/// <seealso cref="GroupByAreaFieldLabelStyleProperty"/>
		/// <seealso cref="GroupByAreaFieldLabelStyleSelectorProperty"/>
		/// <seealso cref="GroupByArea"/>
		[Bindable(true)]
		[DefaultValue(null)]
		public Style GroupByAreaFieldLabelStyle
		{
			get
			{
				return (Style)this.GetValue(DataPresenterBase.GroupByAreaFieldLabelStyleProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.GroupByAreaFieldLabelStyleProperty, value);
			}
		}
		#endregion //GroupByAreaFieldLabelStyle

		#region GroupByAreaFieldLabelStyleSelector

		/// <summary>
		/// StyleSelector that determines the style assigned to <see cref="GroupByAreaFieldLabel"/> instances.
		/// </summary>
		/// <seealso cref="GroupByAreaFieldLabelStyleSelectorProperty"/>
		/// <seealso cref="GroupByAreaFieldLabelStyleProperty"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StyleSelector GroupByAreaFieldLabelStyleSelector
		{
			get
			{
				return (StyleSelector)this.GetValue(DataPresenterBase.GroupByAreaFieldLabelStyleSelectorProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.GroupByAreaFieldLabelStyleSelectorProperty, value);
			}
		}
		#endregion //GroupByAreaFieldLabelStyleSelector

		#region GroupByAreaLocation

		/// <summary>
		/// Indicates where the <see cref="GroupByArea"/> should be placed.
		/// </summary>
		/// <seealso cref="GroupByAreaLocation"/>
		[Bindable(true)]
		[DefaultValue(GroupByAreaLocation.AboveDataArea)]
		public GroupByAreaLocation GroupByAreaLocation
		{
			get
			{
				return (GroupByAreaLocation)this.GetValue(DataPresenterBase.GroupByAreaLocationProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.GroupByAreaLocationProperty, value);
			}
		}
		#endregion //GroupByAreaLocation

		#region GroupByAreaMode

		private static void OnGroupByAreaModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (dp != null)
			{
				dp.VerifyGroupByAreaLocation();

				if (dp.IsInitialized && null != dp.DataSource)
				{
					dp.BumpGroupByAreaStyleVersion();
				}
			}
		}


		/// <summary>
		/// Indicates whether the <see cref="GroupByArea"/> should be displayed.
		/// </summary>
		/// <seealso cref="GroupByAreaMode"/>
		public GroupByAreaMode GroupByAreaMode
		{
			get
			{
				return (GroupByAreaMode)this.GetValue(DataPresenterBase.GroupByAreaModeProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.GroupByAreaModeProperty, value);
			}
		}
		#endregion //GroupByAreaMode

		#region GroupByAreaMulti

		private static void OnGroupByAreaMultiChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if (null != dp)
			{
				GroupByAreaMulti oldArea = e.OldValue as GroupByAreaMulti;

				if (null != oldArea)
				{
					oldArea.InitializeDataPresenter(null);

					if (oldArea.Parent == dp)
						dp.InternalRemoveLogicalChild(oldArea);
				}

				dp._groupByAreaMulti = e.NewValue as GroupByAreaMulti;

				if (null != dp._groupByAreaMulti)
				{
					dp._groupByAreaMulti.InitializeDataPresenter(dp);

					if (dp._groupByAreaMulti.Parent == null)
						dp.InternalAddLogicalChild(dp._groupByAreaMulti);
				}
				
				dp.VerifyGroupByAreaLocation();
			}
		}

		/// <summary>
		/// Indicates the area where value fields have been dragged to group records by their values.
		/// </summary>
		[Bindable(true)]
		public GroupByAreaMulti GroupByAreaMulti
		{
			get
			{
				return this._groupByAreaMulti;
			}
			set
			{
				this.SetValue(GroupByAreaMultiProperty, value);
			}
		}
		#endregion // GroupByAreaMulti

		#region GroupByAreaStyle

		/// <summary>
		/// Returns or sets the style used to display the GroupByArea
		/// </summary>
		/// <seealso cref="GroupByAreaStyleProperty"/>
		/// <seealso cref="GroupByArea"/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Bindable(true)]
		[DefaultValue(null)]
		public Style GroupByAreaStyle
		{
			get
			{
				return (Style)this.GetValue(DataPresenterBase.GroupByAreaStyleProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.GroupByAreaStyleProperty, value);
			}
		}
		#endregion //GroupByAreaStyle

		#region IsAsyncDataPending

		private static void OnIsAsyncDataPendingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = d as DataPresenterBase;
			System.Windows.Input.CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Indicates whether a paging job is associated with this data presenter.
		/// </summary>
		/// <seealso cref="IsAsyncDataPendingProperty"/>
		[Browsable(false)]
		[Bindable(true)]
		public bool IsAsyncDataPending
		{
			get { return (bool)this.GetValue(DataPresenterBase.IsAsyncDataPendingProperty); }
			internal set { this.SetValue(DataPresenterBase.IsAsyncDataPendingPropertyKey, KnownBoxes.FromValue(value)); }
		}
		#endregion //IsAsyncDataPending

		#region IsExporting

		private static void OnIsExportingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = d as DataPresenterBase;

			dp._isExporting = (bool)e.NewValue;

			// notify the tree filter manager to verify its timer
			if (dp._treeFilterManager != null)
				dp._treeFilterManager.VerifyTimer();

			System.Windows.Input.CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Returns true if the data presenter is currently exporting.
		/// </summary>
		/// <seealso cref="IsExportingProperty"/>
		[Browsable(false)]
		public bool IsExporting
		{
			get { return this._isExporting; }
			internal set { this.SetValue(DataPresenterBase.IsExportingPropertyKey, KnownBoxes.FromValue(value)); }
		}
		#endregion //IsExporting

		#region IsGroupByAreaExpanded

		/// <summary>
		/// Indicates whether the <see cref="GroupByArea"/> is expanded to show all of its children or just collapsed so only a single row is visible.
		/// </summary>
		/// <remarks>
		/// <para>If you bind this property to a view model you need to set it as a two-way binding if you want to allow the end user to expand or collapse
		/// the group by area.</para>
		/// </remarks>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsGroupByAreaExpanded
		{
			get
			{
				return (bool)this.GetValue(IsGroupByAreaExpandedProperty);
			}
			set
			{
				this.SetValue(IsGroupByAreaExpandedProperty, value);
			}
		}
		#endregion //IsGroupByAreaExpanded

		#region IsNestedDataDisplayEnabled

		private static void OnIsNestedDataDisplayEnabledChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			bool newValue = (bool)e.NewValue;

			dp._cachedIsNestedDataDisplayEnabled = newValue;

			if (null != dp && null != dp._recordManager)
				dp._recordManager.OnIsNestedDataDisplayEnabledChanged(); 
		}

		/// <summary>
		/// Determines whether the associated data presenter supports nested data.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// If this property is true, nested data records associated with the displayed data records are displayed. The default value is true.
		/// </para>
		/// </remarks>
		/// <seealso cref="IsNestedDataDisplayEnabledProperty"/>
		[Bindable(true)]
		[DefaultValue(true)]
		public bool IsNestedDataDisplayEnabled
		{
			get
			{
				return _cachedIsNestedDataDisplayEnabled;
			}
			set
			{

				this.SetValue(IsNestedDataDisplayEnabledProperty, value);
				
			}
		}
		#endregion //IsNestedDataDisplayEnabled	
    
		#region IsSynchronizedWithCurrentItem

		private static void OnIsSynchronizedWithCurrentItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;

			if ( null != dp && true.Equals(e.NewValue) )
				dp.RecordManager.OnIsSynchronizedWithCurrentItemSet();
		}

		/// <summary>
		/// Indicates whether the selection should be synchronized with the <see cref="System.Windows.Data.CollectionView.CurrentItem"/> when the <see cref="DataSource"/> is a <see cref="System.ComponentModel.ICollectionView"/>.
		/// </summary>
		/// <seealso cref="IsSynchronizedWithCurrentItemProperty"/>
		/// <seealso cref="System.ComponentModel.ICollectionView"/>
        /// <seealso cref="System.Windows.Data.CollectionView.CurrentItem"/>
        /// <seealso cref="DataSource"/>
		public bool IsSynchronizedWithCurrentItem
		{
			get
			{
				return (bool)this.GetValue(DataPresenterBase.IsSynchronizedWithCurrentItemProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.IsSynchronizedWithCurrentItemProperty, value);
			}
		}
		#endregion //IsSynchronizedWithCurrentItem

		#region IsTouchSupportEnabled

		private static void OnIsTouchSupportEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = (DataPresenterBase)d;

			dp._scrollHelper.IsEnabled = (bool)e.NewValue;

			// Turn on IsManipulationEnabled property now to support touch scenarios
            dp.SetCurrentValue(UIElement.IsManipulationEnabledProperty, KnownBoxes.FromValue((bool)e.NewValue));
		}

		/// <summary>
		/// Indicates whether touch support is enabled.
		/// </summary>
		/// <seealso cref="IsTouchSupportEnabledProperty"/>
		public bool IsTouchSupportEnabled
		{
			get
			{
                return (bool)GetValue(DataPresenterBase.IsTouchSupportEnabledProperty);
			}
			set
			{
                SetValue(DataPresenterBase.IsTouchSupportEnabledProperty, value);
			}
		}
		#endregion //IsTouchSupportEnabled

		#region IsUndoEnabled

		private static void OnIsUndoEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = (DataPresenterBase)d;

			dp._cachedIsUndoEnabled = (bool)e.NewValue; 

			if (false.Equals(e.NewValue) && dp._history != null)
				dp._history.Clear();
		}

		/// <summary>
		/// Returns or sets whether the end-users can undo the changes they have made.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Setting this property to false clears the undo history.
		/// </p>
		/// </remarks>
		[Bindable(true)]
		public bool IsUndoEnabled
		{
			get
			{
				return this._cachedIsUndoEnabled;
			}
			set
			{
				this.SetValue(DataPresenterBase.IsUndoEnabledProperty, value);
			}
		}
		#endregion //IsUndoEnabled

		#region ProcessCellInvalidationsSynchronously

		/// <summary>
		/// Indicates whether the control should process cell invalidations synchronously.
		/// </summary>
		public static bool ProcessCellInvalidationsSynchronously { get; set; }

		#endregion // ProcessCellInvalidationsSynchronously

        #region RecordContainerGenerationMode

        /// <summary>
        /// Indicates how <see cref="Record"/> containers are generated as the user scrolls in the element.
        /// </summary>
        /// <seealso cref="RecordContainerGenerationModeProperty"/>
		/// <seealso cref="CellContainerGenerationMode"/>
        public Controls.ItemContainerGenerationMode RecordContainerGenerationMode
        {
            get
            {
                return (Controls.ItemContainerGenerationMode)this.GetValue(DataPresenterBase.RecordContainerGenerationModeProperty);
            }
            set
            {
                this.SetValue(DataPresenterBase.RecordContainerGenerationModeProperty, value);
            }
        }
        #endregion //RecordContainerGenerationMode

		#region RecordLoadMode

		/// <summary>
		/// Indicates the mode used to load data.
		/// </summary>
		/// <seealso cref="RecordLoadModeProperty"/>
		/// <seealso cref="DataPresenterBase.DataSource">DataPresenter.DataSource</seealso>
		[DefaultValue(RecordLoadMode.LoadOnDemand)]
		public RecordLoadMode RecordLoadMode
		{
			get
			{
				return (RecordLoadMode)this.GetValue(DataPresenterBase.RecordLoadModeProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.RecordLoadModeProperty, value);
			}
		}
		#endregion //RecordLoadMode

		#region RecordManager

		/// <summary>
		/// Returns the associated <see cref="RecordManager"/> object.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="RecordManager"/> object provides access to the <see cref="RecordCollectionBase"/> object that contains the associated <see cref="Record"/> objects.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RecordManager RecordManager
		{
			get
			{
				if (this._recordManager == null)
				{
					this._recordManager = new RecordManager(this, null, null);
					this._recordManager.PropertyChanged += new PropertyChangedEventHandler(OnRecordManagerPropertyChanged);
					this.SetValue(DataPresenterBase.RecordsPropertyKey, this._recordManager.Current);
				}

				return this._recordManager;
			}
		}


		internal RecordManager RecordManagerIfAllocated
		{
			get
			{
				return this._recordManager;
			}
		}

		private void OnRecordManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if ("Current" == e.PropertyName)
			{
				this.SetValue(DataPresenterBase.RecordsPropertyKey, this._recordManager.Current);
				this.SetValue(DataPresenterBase.ViewableRecordsPropertyKey, this._recordManager.ViewableRecords);
			}
		}
		#endregion //RecordManager	
    
		#region Records

		/// <summary>
		/// Returns the top level records of the data presenter.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RecordCollectionBase Records
		{
			get
			{
				// for run-mode, we must force everything to be initialized
				if (!this._isRecordManagerDataSourceInitialized)
					this.VerifyRecordManagerDataSource();

				return (RecordCollectionBase)this.GetValue(DataPresenterBase.RecordsProperty);
			}
		}
		#endregion //Records

		#region RecordSelectorExtent

		private static bool ValidateRecordSelectorExtent(object value)
		{
			double extent = (double)value;

			if (double.IsNaN(extent))
				return true;

			if (extent < 0 || double.IsInfinity(extent))
				return false;

			return true;
		}

		private static void OnRecordSelectorExtentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;
			dp._cachedRecordSelectorExtent = (double)e.NewValue;
			dp.InvalidateGeneratedStylesAsync(true);
		}

		/// <summary>
		/// Indicates the default extent of record selector elements.
		/// </summary>
		/// <seealso cref="RecordSelectorExtentProperty"/>
		public double RecordSelectorExtent
		{
			get { return this._cachedRecordSelectorExtent; }
			set { this.SetValue(DataPresenterBase.RecordSelectorExtentProperty, value); }
		}
	
		#endregion //RecordSelectorExtent

		#region RecordSelectorErrorIconExtent

		private static void OnRecordSelectorErrorIconExtentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;
			dp._cachedRecordSelectorErrorIconExtent = (double)e.NewValue;
			dp.InvalidateGeneratedStylesAsync(true);
		}

		/// <summary>
		/// Indicates the default amount of space that should be reserved for the error icon within the record selector.
		/// </summary>
		/// <seealso cref="RecordSelectorErrorIconExtentProperty"/>
		public double RecordSelectorErrorIconExtent
		{
			get { return this._cachedRecordSelectorErrorIconExtent; }
			set { this.SetValue(DataPresenterBase.RecordSelectorErrorIconExtentProperty, value); }
		}
		#endregion //RecordSelectorErrorIconExtent

		#region RecordSelectorFixButtonExtent

		private static void OnRecordSelectorFixButtonExtentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = target as DataPresenterBase;
			dp._cachedRecordSelectorFixButtonExtent = (double)e.NewValue;
			dp.InvalidateGeneratedStylesAsync(true);
		}
		/// <summary>
		/// Indicates the default amount of space that should be reserved for the fix button within the record selector.
		/// </summary>
		/// <seealso cref="RecordSelectorFixButtonExtentProperty"/>
		public double RecordSelectorFixButtonExtent
		{
			get { return this._cachedRecordSelectorFixButtonExtent; }
			set { this.SetValue(DataPresenterBase.RecordSelectorFixButtonExtentProperty, value); }
		}
		#endregion //RecordSelectorFixButtonExtent

		#region ReportView
		/// <summary>
		/// Returns or sets the view used when the data presenter is rendered into a report.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ReportViewBase ReportView
		{
			get
			{
				return (ReportViewBase)this.GetValue(DataPresenterBase.ReportViewProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.ReportViewProperty, value);
			}
		}
		#endregion ReportView
	}
}
