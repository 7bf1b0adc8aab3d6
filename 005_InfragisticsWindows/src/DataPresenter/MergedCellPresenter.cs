using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;
using system = System;
using system_windows = System.Windows;
using system_windows_controls = System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Used to display merged cells.
	/// </summary>
	[TemplateVisualState(Name = "FieldSelected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
	[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
	[TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
	[TemplatePart(Name = "PART_CellValuePresenter", Type = typeof(CellValuePresenter))]
	[DesignTimeVisible(false)]

	// Used to be Panel but we need to pass a constrained size and the panel always
	// asks with an infinite size.
	public class MergedCellPresenter : Control, system.Windows.IWeakEventListener
	{
		#region CellStyleSelectorHelper

		private class CellStyleSelectorHelper : StyleSelectorHelperBase
		{
			private MergedCellPresenter _mergedCell;

			internal CellStyleSelectorHelper(MergedCellPresenter mergedCell) : base(mergedCell)
			{
				_mergedCell = mergedCell;
			}

			#region Overrides

			/// <summary>
			/// Returns the style to use for the resolved style
			/// </summary>
			public override Style Style
			{
				get
				{
					if (_mergedCell == null)
						return null;

					Field field = _mergedCell.Field;

					if (field == null)
						return null;

					FieldLayout layout = field.Owner;

					if (layout == null)
						return null;

					DataPresenterBase dp = layout.DataPresenter;

					if (dp == null)
						return null;

					return dp.InternalMergedCellPresenterStyleSelector.SelectStyle(field, _mergedCell);
				}
			} 
			#endregion // Overrides
		}
		#endregion // CellStyleSelectorHelper

		#region Static Constructor

		static MergedCellPresenter()
		{
			FieldPropertyKey = DependencyProperty.RegisterReadOnly("Field",
				typeof(Field), typeof(MergedCellPresenter),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFieldChanged)));

			FieldProperty = FieldPropertyKey.DependencyProperty;

			IsFieldSelectedProperty = CellValuePresenter.IsFieldSelectedProperty.AddOwner(typeof(MergedCellPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnVisualStatePropertyChanged));

			IsFixedPropertyKey = DependencyProperty.RegisterReadOnly("IsFixed",
				typeof(bool), typeof(MergedCellPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnVisualStatePropertyChanged));

			IsFixedProperty = IsFixedPropertyKey.DependencyProperty;

			IsOpacityReducedProperty = RecordPresenter.IsOpacityReducedProperty.AddOwner(typeof(MergedCellPresenter));

            // use the logic from the cvp
            IsRecordSelectedProperty = CellValuePresenter.IsRecordSelectedProperty.AddOwner(typeof(MergedCellPresenter));

			IsSelectedProperty = CellValuePresenter.IsSelectedProperty.AddOwner(typeof(MergedCellPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnVisualStatePropertyChanged));

			// Restructured draw order for cell borders in a merged cell.
			//
			SharesEdgeWithPreviousSiblingPropertyKey = DependencyProperty.RegisterReadOnly("SharesEdgeWithPreviousSibling",
				typeof(bool), typeof(MergedCellPresenter),
				new FrameworkPropertyMetadata());

			SharesEdgeWithPreviousSiblingProperty = SharesEdgeWithPreviousSiblingPropertyKey.DependencyProperty;

			ValuePropertyKey = DependencyProperty.RegisterReadOnly("Value",
                typeof(object), typeof(MergedCellPresenter),
                new FrameworkPropertyMetadata());

			ValueProperty = ValuePropertyKey.DependencyProperty;

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MergedCellPresenter), new FrameworkPropertyMetadata(typeof(MergedCellPresenter)));
 
			// Override the default focusable and hittestvisible propertys
			// - We don't want our CP to be hittestvisible since we do hittest testing ourselves agains the
			// visuals contained by the cvp's in the template.
			// - Since we don't want to show a focus rectangle for the merged cell we don't want it to be focusable
            UIElement.IsHitTestVisibleProperty.OverrideMetadata(
				typeof(MergedCellPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			UIElement.FocusableProperty.OverrideMetadata(
                typeof(MergedCellPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		} 
		#endregion //Static Constructor		
    
		#region Private Members

		private Infragistics.Collections.ObservableCollectionExtended<DataRecord> _dataRecordsInternal = new Infragistics.Collections.ObservableCollectionExtended<DataRecord>();
		private System.Collections.ObjectModel.ReadOnlyObservableCollection<DataRecord> _dataRecords;
		private int _panelMeasureVersion = -1;        
		private CellStyleSelectorHelper _styleSelectorHelper;
		private CellValuePresenter _cvp;
		private Field _cachedField;
		private bool _hasVisualStateGroups;
		#endregion //Private Members	

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="MergedCellPresenter"/>
		/// </summary>
		public MergedCellPresenter()
		{
			_dataRecords = new system.Collections.ObjectModel.ReadOnlyObservableCollection<DataRecord>(_dataRecordsInternal);
		}

		internal MergedCellPresenter(Field field, int measureVersion) : this()
		{
			_styleSelectorHelper = new CellStyleSelectorHelper(this);

			this.Field = field;

			this.VerifyVersion(measureVersion);
		}

		#endregion Constructor

        #region Methods

        #region OnApplyTemplate

        /// <summary>
        /// Invoked when the control or one of its containing controls has had a new template applied after this element has already been initialized.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _cvp = this.GetTemplateChild("PART_CellValuePresenter") as CellValuePresenter;
            this.SyncCVPProperties();

            _hasVisualStateGroups = VisualStateUtilities.GetHasVisualStateGroups(this);
            this.UpdateVisualStates(false);
        }
        #endregion //OnApplyTemplate

        #endregion // Methods

        #region Public Members

        #region Properties

        #region DataRecords

        /// <summary>
        /// Returns the data records that share this merged cell (read-only)
        /// </summary>
        [System.ComponentModel.BindableAttribute(true), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.ReadOnlyAttribute(true)]
        public system.Collections.ObjectModel.ReadOnlyObservableCollection<DataRecord> DataRecords
        {
            get 
            {    
                // We need to get the data records even if it isn't in a merged range now since the DataContext of the merged cellpresenter
                // is initialized to the middle record.
				return _dataRecords;
            }
        }
        #endregion //DataRecords

		#region Field

		private static readonly DependencyPropertyKey FieldPropertyKey;

		/// <summary>
		/// Identifies <see cref="MergedCellPresenter.Field"/>
		/// </summary>
		public static readonly DependencyProperty FieldProperty;

		private static void OnFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			MergedCellPresenter mergedCells = target as MergedCellPresenter;

			if (null != mergedCells._cachedField)
				PropertyChangedEventManager.RemoveListener(mergedCells._cachedField, mergedCells, String.Empty);

			mergedCells._cachedField = e.NewValue as Field;

			if (null != mergedCells._cachedField)
			{
				PropertyChangedEventManager.AddListener(mergedCells._cachedField, mergedCells, String.Empty);

				mergedCells.SetValue(IsFieldSelectedProperty, mergedCells._cachedField.IsSelected ? KnownBoxes.TrueBox : KnownBoxes.FalseBox);

                // For merged cell virtualization we need to base it on the IsFixed so if the field is fixed we'll
                // remain in the tree.
                //
                mergedCells.SetValue(MergedCellPresenter.IsFixedPropertyKey, mergedCells._cachedField.IsFixed ? KnownBoxes.TrueBox : KnownBoxes.FalseBox);

                mergedCells.UpdateVisualStates(false);
				mergedCells.InvalidateStyleSelector();
			}
		}

		/// <summary>
		/// Returns the field that this presenter is displaying (read-only)
		/// </summary>
		/// <seealso cref="FieldProperty"/>
		public Field Field
		{
			get
			{
				return _cachedField;
			}
			internal set
			{
				this.SetValue(FieldPropertyKey, value);
			}
		}
		#endregion //Field

		#region IsFieldSelected

		/// <summary>
		/// Identifies <see cref="MergedCellPresenter.IsFieldSelected"/>
		/// </summary>
        public static readonly DependencyProperty IsFieldSelectedProperty;

		/// <summary>
		/// Returns true if the <see cref="MergedCellPresenter.Field"/> is selected or false otherwise (read-only)
		/// </summary>
		/// <seealso cref="IsFieldSelectedProperty"/>
		public bool IsFieldSelected
		{
			get
			{
				return (bool)this.GetValue(IsFieldSelectedProperty);
			}
			set
			{
				throw new System.NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_3"));
			}
		}
		#endregion //IsFieldSelected
        
		#region IsFixed

		private static DependencyPropertyKey IsFixedPropertyKey;

		/// <summary>
		/// Identifies <see cref="MergedCellPresenter.IsFixed"/>
		/// </summary>
		public static readonly DependencyProperty IsFixedProperty;

		/// <summary>
		/// Returns true if the field is fixed (read-only)
		/// </summary>
		/// <seealso cref="IsFixedProperty"/>
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsFixed
		{
			get
			{
				return (bool)this.GetValue(IsFixedProperty);
			}
		}

		#endregion //IsFixed

        #region IsOpacityReduced

        /// <summary>
        /// Identifies <see cref="MergedCellPresenter.IsOpacityReduced"/>
        /// </summary>
        public static readonly DependencyProperty IsOpacityReducedProperty;

        /// <summary>
        /// Returns true if the opacity of the presenter is reduced (read-only)
        /// </summary>
        /// <seealso cref="IsOpacityReducedProperty"/>
        public bool IsOpacityReduced
        {
            get
            {
                return (bool)this.GetValue(IsOpacityReducedProperty);
            }
        }

        #endregion // IsOpacityReduced

		#region IsRecordSelected

		/// <summary>
		/// Identifies <see cref="MergedCellPresenter.IsRecordSelected"/>
		/// </summary>
		public static readonly DependencyProperty IsRecordSelectedProperty;

		/// <summary>
		/// Returns true if the record is selected (read-only)
		/// </summary>
		/// <seealso cref="IsRecordSelectedProperty"/>
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsRecordSelected
		{
			get
			{
				return (bool)this.GetValue(IsRecordSelectedProperty);
			}
		}

        #endregion // IsRecordSelected

		#region IsSelected

		/// <summary>
		/// Identifies <see cref="MergedCellPresenter.IsSelected"/>
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty;

		/// <summary>
		/// Returns true if the cell is selected (read-only)
		/// </summary>
		/// <seealso cref="IsSelectedProperty"/>
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsSelected
		{
			get
			{
				return (bool)this.GetValue(IsSelectedProperty);
			}
		}

		#endregion //IsSelected

		#region SharesEdgeWithPreviousSibling

		// Restructured draw order for cell borders in a merged cell.
		//
		private static readonly DependencyPropertyKey SharesEdgeWithPreviousSiblingPropertyKey;

		/// <summary>
		/// Identifies the 'SharesEdgeWithPreviousSibling' dependency property 
		/// </summary>
		/// <seealso cref="SharesEdgeWithPreviousSibling"/>
		public static readonly DependencyProperty SharesEdgeWithPreviousSiblingProperty;

		/// <summary>
		/// Indicates whether the edge of the cell is shared by another cell (read-only)
		/// </summary>
		/// <see cref="SharesEdgeWithPreviousSiblingProperty"/>
		public bool SharesEdgeWithPreviousSibling
		{
			get { return (bool)this.GetValue(SharesEdgeWithPreviousSiblingProperty); }
			internal set { this.SetValue(SharesEdgeWithPreviousSiblingPropertyKey, KnownBoxes.FromValue(value)); }
		}
		#endregion //SharesEdgeWithPreviousSibling

        #region Value

        private static readonly DependencyPropertyKey ValuePropertyKey;

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ValueProperty;

        /// <summary>
        /// Returns the value associated with the merged cell (read-only)
        /// </summary>
        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            internal set { this.SetValue(ValuePropertyKey, value); }
        }
        #endregion //Value
        
        #endregion //Properties

        #endregion //Public Members

        #region Private Members

        #region AddDataRecordContext

        internal bool AddDataRecordContext(DataRecord dataRecord)
        {
            _dataRecordsInternal.Add(dataRecord);
            return false;
        }
        #endregion //AddDataRecordContext	
    
		#region ActiveDataRecordCount

		internal int ActiveDataRecordCount
		{
			get { return _dataRecordsInternal.Count; }
		}
		#endregion //ActiveDataRecordCount	
    
		#region HasDataRecordContext

		internal bool HasDataRecordContext(DataRecord dataRecord)
		{
			return _dataRecords.Contains(dataRecord);
		}
		#endregion //HasDataRecordContext	

		#region InvalidateStyleSelector

		private void InvalidateStyleSelector()
		{
			if (this.Field != null && null != _styleSelectorHelper)
				this._styleSelectorHelper.InvalidateStyle();
		}
		#endregion //InvalidateStyleSelector	
    
		#region OnFieldPropertyChanged

		/// <summary>
		/// Invoked when a property changes on the associated field
		/// </summary>
		protected virtual void OnFieldPropertyChanged(PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;

			if (propertyName == "IsFixed")
			{
                // For merged cell virtualization we need to base it on the IsFixed so if the field is fixed we'll
                // remain in the tree.
                //
                this.SetValue(IsFixedPropertyKey, _cachedField != null && _cachedField.IsFixed ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue);
                this.UpdateVisualStates(); // some parts are bound to IsFixed via template binding so we cannot rely on the property value changing to trigger the vsm.
                return;
			}

			if (propertyName == "MergedCellPresenterStyleResolved")
			{
				this.InvalidateStyleSelector();
				return;
			}

			if (propertyName == "IsSelected")
			{
				this.SetValue(IsFieldSelectedProperty, _cachedField != null && _cachedField.IsSelected ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue);
				this.UpdateVisualStates();
				return;
			}
		} 
		#endregion //OnFieldPropertyChanged	

		#region OnVisualStatePropertyChanged

		internal static void OnVisualStatePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			MergedCellPresenter item = target as MergedCellPresenter;

			if (null != item)
			{
				item.UpdateVisualStates();

                if (item._cvp != null)
                    item._cvp.SynchWithMergedCellState(item);
            }
		}
		#endregion //OnVisualStatePropertyChanged	

		#region SetVisualState

		private void SetVisualState(bool useTransitions)
		{
			if (this.IsMouseOver)
			{
				VisualStateUtilities.GoToState(this, useTransitions, "MouseOver", "Normal");
			}
			else
			{
				VisualStateManager.GoToState(this, "Normal", useTransitions);
			}

			if (this.IsSelected)
			{
				VisualStateManager.GoToState(this, "Selected", useTransitions);
			}
			else if (this.Field != null && this.Field.IsSelected)
			{
				VisualStateUtilities.GoToState(this, useTransitions, "FieldSelected", "Selected");
			}
			else
			{
				VisualStateManager.GoToState(this, "Unselected", useTransitions);
			}
		}
		#endregion //SetVisualState	

        #region SyncCVPProperties
        internal void SyncCVPProperties()
        {
            if (_cvp != null)
            {
                _cvp.SynchWithMergedCellState(this);
            }
        }

        #endregion // SyncCVPProperties

        #region UpdateVisualStates

        protected void UpdateVisualStates()
        {
            this.UpdateVisualStates(true);
        }

        protected void UpdateVisualStates(bool useTransitions)
        {
            if (_hasVisualStateGroups == false)
                return;

            if (!this.IsLoaded)
                useTransitions = false;

            this.SetVisualState(useTransitions);
        }
        #endregion //UpdateVisualStates	

		#region VerifyVersion

		private void VerifyVersion(int measureVersion)
		{
			if (measureVersion == _panelMeasureVersion)
				return;

			_dataRecordsInternal.BeginUpdate();

			_panelMeasureVersion = measureVersion;

			_dataRecordsInternal.Clear();
		}
		#endregion //VerifyVersion

        #region OnMeasurePassStarted

        internal void OnMeasurePassStarted(int measureVersion)
        {
            this.VerifyVersion(measureVersion);
        }

        #endregion //OnMeasurePassStarted	
    
        #region OnMeasurePassEnded

        internal void OnMeasurePassEnded(Size size)
        {
			_dataRecordsInternal.EndUpdate();

            if (this.ActiveDataRecordCount < 2)
            {
                this.SetCurrentValue(VisibilityProperty, KnownBoxes.VisibilityCollapsedBox);
                this.DataContext = null;
                return;
            }

            this.SetCurrentValue(VisibilityProperty, KnownBoxes.VisibilityVisibleBox);

            DataRecord current = this.DataContext as DataRecord;

			if (current == null || !_dataRecordsInternal.Contains(current))
				this.DataContext = _dataRecordsInternal[_dataRecordsInternal.Count / 2];

			// Used to be Panel but we need to pass a constrained size and the panel always
			// asks with an infinite size.
            //
            this.Measure(size);
        }
        #endregion //OnMeasurePassEnded	

        #region IWeakEventListener Members

        bool system_windows.IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                PropertyChangedEventArgs pceArgs = e as PropertyChangedEventArgs;

                if (pceArgs != null)
                {
                    Field field = sender as Field;

                    if (field != null)
                    {
                        this.OnFieldPropertyChanged(pceArgs);
                    }
                    else
                    {
                        Debug.Assert(false, "Unexpected target");
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }
        #endregion 

        #endregion // Private Members
    }   
}
