using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Collections;
using System.Windows.Data;
using System.ComponentModel;
using Infragistics.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Diagnostics;
using Infragistics.Windows.Internal;
using System.Reflection;
using Infragistics.Windows.DataPresenter.Calculations;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A <see cref="FieldItem"/> object that acts as the metadata for a column of the <see cref="DataRecord">records</see> in the <see cref="DataPresenterBase"/> derived control or the <see cref="SummaryResult"/> objects in the <see cref="SummaryRecord"/>.
    /// This object contains information about how the column data should be presented within the <see cref="DataRecord">records</see>, 
    /// such as its format, which <see cref="CellValuePresenter"/> should be used to display the data and the <see cref="ValueEditor"/> 
    /// that is used to edit the field value if <see cref="DataPresenterBase.AllowEdit"/> is true.
    /// </summary>
    /// <remarks>
    /// <para><b>Note:</b> an instance of this class should not be used more than once, for example to set 
    /// multiple <see cref="DataPresenterBase.Fields">DataPresenterBase.Fields</see> on one control or to add
    /// to a control's DataPresenterBase.Fields property and then add also added to another control's <see cref="DataPresenterBase.Fields">DataPresenterBase.Fields</see>.</para>
    /// </remarks>
    public partial class Field : FieldItem
        , Infragistics.Windows.Selection.ISelectableItem
    {
        #region Base Class Overrides

        #region AllowLabelVirtualizationResolved

        /// <summary>
        /// Indicates if the labels can be virtualized.
        /// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public override bool AllowLabelVirtualizationResolved
        {
            get
            {
				// label virtualization is disabled for report controls
				DataPresenterBase dp = null;
				if ( this._owner != null )
					dp = this._owner.DataPresenter;
				if ( dp != null && dp.IsReportControl )
					return false;

                bool? allowLabelVirtualization = null;

                // if the label LabelVirtualization is not overriden in the settings, check the appropriate setting object
                if (null != this._settings)
                    allowLabelVirtualization = this._settings.AllowLabelVirtualization;
                
                if (false == allowLabelVirtualization.HasValue && null != this._owner)
                {
					if (this._owner.HasFieldSettings)
						allowLabelVirtualization = this._owner.FieldSettings.AllowLabelVirtualization;
					
					if ( !allowLabelVirtualization.HasValue && dp != null && dp.HasFieldSettings )
						allowLabelVirtualization = dp.FieldSettings.AllowLabelVirtualization;
                }

                if ( allowLabelVirtualization.HasValue && false == allowLabelVirtualization.Value )
                    return false;

                // return false if the CachedLabel is not set
                if (null == this.CachedLabel)
                    return false;

                if (this.HasSettings)
                {
                    FieldSettings settings = this.Settings;
   
                    if ( null != settings.LabelPresenterStyle 
                        || null != settings.LabelPresenterStyleSelector 
                        || settings.CellContentAlignment == CellContentAlignment.ValueOnly )
                        return false;
                }
                
                // virtualize only if the label is a non-empty string and the label text is not wrapped
                //
                if (this.CachedLabel is string && false == String.IsNullOrEmpty((string)this.CachedLabel) && TextWrapping.NoWrap == this.LabelTextWrappingResolved)
                    return true;
 
                return false;
            }
        }

        #endregion //AllowLabelVirtualizationResolved

        #region CellMaxHeightResolved, CellMaxWidthResolved, CellMinHeightResolved, CellMinWidthResolved

        internal override FieldAutoSizeOptions AutoSizeOptionsDefault
        {
            get
            {
                return FieldAutoSizeOptions.All;
            }
        }

        internal override double CellMaxHeightResolved_Internal
        {
            get
            {
                return this.CellMaxHeightResolved;
            }
        }

        internal override double CellMaxWidthResolved_Internal
        {
            get
            {
                return this.CellMaxWidthResolved;
            }
        }

        internal override double CellMinHeightResolved_Internal
        {
            get
            {
                return this.CellMinHeightResolved;
            }
        }

        internal override double CellMinWidthResolved_Internal
        {
            get
            {
                return this.CellMinWidthResolved;
            }
        }

        #endregion // CellMaxHeightResolved, CellMaxWidthResolved, CellMinHeightResolved, CellMinWidthResolved

        #region CreateLabelPresenter

        internal override ContentControl CreateLabelPresenter( )
		{
            return new LabelPresenter( );
        }

        #endregion // CreateLabelPresenter

        #region IndexForCompare

        internal override int IndexForCompare
        {
            get
            {
                // If the field is mapped than use the index of the mapped TreeField.
                //
                if ( this.IsFieldMapped )
                    return this._mappedTreeField.Index;

                return this.Index;
            }
        }

        #endregion // IndexForCompare

        #region IndexInternal

        internal override int IndexInternal
        {
            get { return this.Index; }
        } 

        #endregion // IndexInternal

        #region IsFieldItemEquatable

        internal override bool IsFieldItemEquatable( FieldItem fieldItem )
        {
            Field f = fieldItem as Field;
            return null != f && this.IsFieldEquatable( f );
        }

        #endregion // IsFieldItemEquatable

        #region IsGroupBy_Internal

        internal override bool IsGroupBy_Internal
        {
            get { return this.IsGroupBy; }
        } 

        #endregion // IsGroupBy_Internal

        #region IsInLayout

        internal override bool IsInLayout
        {
            get
            {
                if ( this._mappedTreeField == UnMappedField )
                    return false;

                FieldItem mappedTreeField = this.MappedTreeField_NoVerify;
                if ( null != mappedTreeField )
                {
                    if ( false == base.IsInLayout )
                        return false;

                    return mappedTreeField.IsInLayout;
                }

                return base.IsInLayout;
            }
            set
            {
                base.IsInLayout = value;
            }
        }

        #endregion // IsInLayout

        #region IsPlaceholderForTreeViewInternal

        internal override bool IsPlaceholderForTreeViewInternal
        {
            get { return this.IsPlaceholderForTreeView; }
        }

        #endregion // IsPlaceholderForTreeViewInternal

        #region LabelTextAlignmentResolved

        /// <summary>
        /// <b>Read-Only:</b> Gets the resolved LabelTextAlignment based on <see cref="TextAlignment"/> of the <see cref="LabelPresenter"/> used by this control. This value is based on the value of <see cref="P:LabelTextAlignment"/> and the <see cref="FieldSettings.LabelTextAlignment"/> property in the <see cref="DataPresenterBase.FieldSettings"/>.
        /// </summary>
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override TextAlignment LabelTextAlignmentResolved
        {
            get
            {
                if (null != this.LabelTextAlignment)
                    return this.LabelTextAlignment.Value;
				
				if (null != this._settings)
				{
					TextAlignment? textAlignment = this._settings.LabelTextAlignment;
					if ( null != textAlignment )
						return textAlignment.Value;
				}
				
				return base.LabelTextAlignmentResolved;
            }
        }

        #endregion LabelTextAlignmentResolved

        #region LabelTextTrimmingResolved

        /// <summary>
		/// <b>Read-Only:</b> Gets the resolved LabelTextTrimming value. The value is determined by first checking the <see cref="P:LabelTextTrimming"/> property, then the <see cref="FieldSettings.LabelTextTrimming"/> property of the field's settings and finally the base class default.
        /// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public override TextTrimming LabelTextTrimmingResolved
        {
            get
            {
                if (null != this.LabelTextTrimming)
                    return this.LabelTextTrimming.Value;
				
				if (null != this._settings)
				{
					TextTrimming? textTrimming = this._settings.LabelTextTrimming;
					if ( null != textTrimming )
						return textTrimming.Value;
				}

				return base.LabelTextTrimmingResolved;
            }
        }

        #endregion //LabelTextTrimmingResolved

        #region LabelTextWrappingResolved

        /// <summary>
		/// <b>Read-Only:</b> Gets the resolved LabelTextWrapping value. The value is determined by first checking the <see cref="P:LabelTextWrapping"/> property, then the <see cref="FieldSettings.LabelTextWrapping"/> property of the field's settings and finally the base class default.
        /// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public override TextWrapping LabelTextWrappingResolved
        {
            get
            {
                if (null != this.LabelTextWrapping)
                    return this.LabelTextWrapping.Value;
				
				if ( null != this._settings )
				{
					TextWrapping? textWrapping = this._settings.LabelTextWrapping;
					if ( null != textWrapping )
						return textWrapping.Value;
				}

				return base.LabelTextWrappingResolved;
            }
        }

        #endregion //LabelTextWrappingResolved

        #region OnLayoutVersionChanged

        internal override void OnLayoutVersionChanged( )
        {
            base.OnLayoutVersionChanged( );

            if ( null != this._cachedCellValuePresenters )
                this._cachedCellValuePresenters.Clear( );
        }

        #endregion // OnLayoutVersionChanged

        #region OnPropertyChanged

        /// <summary>
        /// Indicates when a property on this class has changed and raises <see cref="INotifyPropertyChanged.PropertyChanged"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed, such as 'Name' or 'Description'. This name does not include the path to a related object - the property name only.</param>
        /// <EditingParent>DataPresenterConfigurationCategory_Fields</EditingParent>
        /// <EditingUserLevel>Standard</EditingUserLevel>
        /// <EditingDescription>Called when a property changes in the Field. This method is provided to facilitate tracking changes to a Field during design time.</EditingDescription>
        /// <Keywords>OnPropertyChanged OnChanged Property Changed PropertyChange Property_Changed PropertyChanged Field</Keywords>
        protected override void OnPropertyChanged( string propertyName )
        {
            long editorPropsChangedBits = this._editorPropsChangedBits;

            base.OnPropertyChanged(propertyName);

			// Clear out the editor props changed only after base.OnPropertyChanged.
			//
            this._editorPropsChangedBits &= ~editorPropsChangedBits;
        }

        /// <summary>
        /// Called when a dependency property has changed.
        /// </summary>
        /// <param name="e">Additional information about the event.</param>
        /// <EditingParent>DataPresenterConfigurationCategory_Fields</EditingParent>
        /// <EditingUserLevel>Standard</EditingUserLevel>
        /// <EditingDescription>Called when a dependency property changes in the <see cref="Field"/>.</EditingDescription>
        /// <Keywords>Dependency Property Changed OnPropertyChanged OnChanged PropertyChange Property_Changed PropertyChanged Field</Keywords>
        protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
        {
            DependencyProperty property = e.Property;

            base.OnPropertyChanged(e);

            if ( DataTypeProperty == property)
            {
                this._dataTypeExplicitySet = true;

                #region BASE - DataType

                this.CacheDataType((Type)this.GetValue(DataTypeProperty));

                bool oldIsExpandable = this.IsExpandableResolved;

                if (null == this._cachedDataTypeUnderlying || this._cachedDataTypeUnderlying == typeof(string))
                    this._isExpandableByDefault = false;
                else
        			this._isExpandableByDefault = typeof( IEnumerable ).IsAssignableFrom( this._cachedDataTypeUnderlying );

                if ( null != this._owner && oldIsExpandable != this.IsExpandableResolved )
                {
                    this._owner.Fields.OnIsExpandableFieldInvalidated( this );
                    this.ProcessIsExpandableChanged();
                }

				// When the data type changes, we will now need to recreate the record filters.
				this.DirtyRecordFilterRelatedCache( true );

                #endregion //BASE - DataType
            }
            else if ( IsExpandableProperty == property )
            {
                this._cachedIsExpandable = (bool?)e.NewValue;
                if ( null != this._owner )
					this._owner.Fields.OnIsExpandableFieldInvalidated( this );

                this.ProcessIsExpandableChanged( );
            }

            // Invalidte SummaryString cache since display format might have changed.
            //
            else if (SummaryStringFormatsProperty == property)
            {
                SummaryDefinitionCollection summaryDefinitions = this._owner != null ? this._owner.SummaryDefinitionsIfAllocated : null;
                if (summaryDefinitions != null)
                    summaryDefinitions.BumpDataVersion();
            }

            this.RaisePropertyChangedEvent(property.Name);
        }

        #endregion //OnPropertyChanged

        #region OnPropertyDescriptorChanged

        internal override void OnPropertyDescriptorChanged( PropertyDescriptor pd, Infragistics.Windows.Internal.PropertyDescriptorProvider provider )
        {
            base.OnPropertyDescriptorChanged( pd, provider );

            this.DataType          = pd.PropertyType;
            this._dataTypeExplicitySet = false;

            this.Initialize();
            this.InitializePropertyDescriptor( pd, true );
        }

        #endregion //OnPropertyDescriptorChanged

        #region ToString

        /// <summary>
        /// Overridden.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("Field: ");
            builder.Append(this.Name);

            return builder.ToString();
        }

        #endregion //ToString

        #region VisibilityInCellArea

        internal override System.Windows.Visibility VisibilityInCellArea
        {
            get
            {
                if ( this.IsFieldMapped )
                    return this._mappedTreeField.VisibilityInCellArea;

                // Expandable fields are not displayed in the cell area.
                //
                if ( this.IsExpandableResolved )
                    return Visibility.Collapsed;

                return this.VisibilityResolved;
            }
        }

        #endregion // VisibilityInCellArea

        #region VisibilityResolved

        /// <summary>
        /// <b>Read-Only:</b> Gets a value indicating the resolved visibility of the field (<see cref="Field.Visibility"/> property) 
        /// </summary>
        /// <value>One of the <see cref="System.Windows.Visibility"/> enum values.</value>
        /// <remarks>
        /// <p class="body">This property determines the whether the field is visible or not. 
        /// If the field is not visible then the cells or headers for the field are not displayed.</p>
        /// </remarks>
        /// <seealso cref="Visibility"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public override System.Windows.Visibility VisibilityResolved
        {
            get
            {
                if ( this._mappedTreeField == UnMappedField )
                    return Visibility.Collapsed;

                System.Windows.Visibility visibility = base.VisibilityResolved;

                if ( Visibility.Visible != visibility )
                    return visibility;

                if ( null != this._mappedTreeField )
                    return this._mappedTreeField.VisibilityResolved;

                if ( this._isGroupBy && Visibility.Collapsed != visibility )
                {
                    Visibility visibilityInCellArea = this.CellVisibilityWhenGroupedResolved;
                    
                    if ( Visibility.Visible != visibilityInCellArea )
                        return visibilityInCellArea;
                }
				
                return visibility;
            }
        }

        #endregion VisibilityResolved
        
        #endregion // Base Class Overrides

        #region Public Properties

			#region AcceptsArrowKeysInEditMode

		private static void OnAcceptsArrowKeysInEditModeChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
            Field.OnEditorPropChangedCallback(target as Field, Field.EditorPropId.AcceptsArrowKeysInEditMode, e.NewValue);
		}

        /// <summary>
		/// Specifies whether arrow keys navigate within an editor, or whether they're used to navigate among cells.
		/// </summary>
		/// <EditingParent>DataPresenterConfigCategory_Editors</EditingParent>
		/// <EditingUserLevel>Standard</EditingUserLevel>
		/// <EditingDescription>This editor property specifies whether arrow keys navigate within an editor, or whether they're used to navigate among cells.</EditingDescription>
		[TypeConverter( typeof( NullableBoolConverter ) )]
		public bool? AcceptsArrowKeysInEditMode
		{
			get
			{
				return ( bool? )this.GetValue( Field.AcceptsArrowKeysInEditModeProperty );
			}
			set
			{
				this.SetValue( Field.AcceptsArrowKeysInEditModeProperty, ( bool? )value );
			}
		}

			#endregion // AcceptsArrowKeysInEditMode


        #region AlternateBinding

        /// <summary>
        /// Gets or sets the <see cref="System.Windows.Data.BindingBase"/> object that is used to obtain the cell values of this field.
        /// </summary>
        /// <seealso cref="AlternateBindingRetentionMode"/>
        [Bindable(false)]
        [DefaultValue((string)null)]
        public BindingBase AlternateBinding
        {
            get
            {
                return this._alternateBinding;
            }

            set
            {
                if ( value != this._alternateBinding )
                {
                    this.ValidateBindingSetting( value );

                    this._alternateBinding = value;

                    // If the IsBoundToRootProperty in the binding was changed then we need to update the
                    // IsBindingPath property.
                    //
                    this.InitializeIsBoundToRootProperty( );

                    // We also need to effect the BindingType so it will also pick up whether the field
                    // should be bound or unbound because of the constructors used and whether there is
                    // an alternate binding.
                    //
                    this.CoerceValue(BindingTypeProperty);

                    // We need to fire a property changed since we use this property as a resolved property.
                    //
                    this.RaisePropertyChangedEvent("AlternateBinding");
                }
            }
        }

        #endregion AlternateBinding

        #region AlternateBindingRetentionMode

        /// <summary>
        /// Specifies whether the cell has to retain the originally bound value even if the value is modified by the user after an edit. Applies only if the field is manually bound to data by AlternateBinding
        /// </summary>
        /// <EditingParent>DataPresenterConfigCategory_Fields</EditingParent>
        /// <EditingUserLevel>Advanced</EditingUserLevel>
        /// <EditingDescription>Specifies whether the cell has to retain the originally bound value even if the value is modified by the user after an edit. Applies only if the field is manually bound to data by AlternateBinding.</EditingDescription>
        /// <seealso cref="AlternateBinding"/>
        public BindingRetentionMode AlternateBindingRetentionMode
        {
            get
            {
                return (BindingRetentionMode)this.GetValue(Field.AlternateBindingRetentionModeProperty);
            }
            set
            {
                this.SetValue(Field.AlternateBindingRetentionModeProperty, value);
            }
        }
        #endregion AlternateBindingRetentionMode

        #region AllowCrossFieldRecordFiltering

        /// <summary>
        /// Gets or sets a boolean value indicating if the user can filter records using cross-field record filters of this field
        /// </summary>		
        /// <seealso cref="Field.AllowRecordFiltering" />
        /// <seealso cref="RecordFilterCollection" />
        /// <seealso cref="RecordFilter" />
        [TypeConverter( typeof( Helpers.NullableConverter<bool> ) )]
        [Bindable( true )]
        public bool? AllowCrossFieldRecordFiltering
        {
            get
            {
                return (bool?)this.GetValue( Field.AllowCrossFieldRecordFilteringProperty );
            }
            set
            {
                this.SetValue( Field.AllowCrossFieldRecordFilteringProperty, value );
            }
        }

        /// <summary>
        /// <b>Read-Only:</b> Indicates if the filtering of the field's records is allowed using cross-field record filters
        /// </summary>
        /// <value>True if the user can filter records using cross-field record filters of this field</value>
        /// <seealso cref="Field.AllowCrossFieldRecordFiltering" />
        /// <seealso cref="Field.AllowRecordFilteringResolved" />
        /// <seealso cref="RecordFilterCollection" />
        /// <seealso cref="RecordFilter" />
        public bool AllowCrossFieldRecordFilteringResolved
        {
            get
            {
                DataPresenterBase dp = null != this._owner ? this._owner.DataPresenter : null;
                if ( null != dp && dp.IsReportControl )
                    return false;

                if ( BindingType.Unbound != _cachedBindingType && null != this._owner &&
                    FilterEvaluationMode.UseCollectionView == this._owner.FilterEvaluationModeResolved && !this.HasValidBinding )
                {
                    return false;
                }

                bool? allowCrossFieldRecordFiltering = this.AllowCrossFieldRecordFiltering;
                if ( allowCrossFieldRecordFiltering.HasValue )
                    return allowCrossFieldRecordFiltering.Value;

                if ( null != this._settings && null != (allowCrossFieldRecordFiltering = this._settings.AllowCrossFieldRecordFiltering) )
                    return allowCrossFieldRecordFiltering.Value;

                // Expandable fields don't allow cross-field record filtering.
                if ( this.IsExpandableResolved )
                    return false;

                if ( null != this._owner &&
                    null != (allowCrossFieldRecordFiltering = this._owner.AllowCrossFieldRecordFilteringResolvedDefault) )
                    return allowCrossFieldRecordFiltering.Value;

                return this.AllowRecordFilteringResolved;
            }
        }

        #endregion //AllowCrossFieldRecordFiltering

        #region AllowEdit

        /// <summary>
        /// Gets or sets a Boolean value that determines if the field data is editable.
        /// </summary>
        /// <value>True if the field data is editable, otherwise false</value>
        /// <seealso cref="AllowEditResolved"/>
        /// <seealso cref="DataPresenterBase.FieldSettings"/>
        /// <seealso cref="DataPresenterBase.Fields"/>
        /// <seealso cref="FieldSettings.AllowEdit"/>
        [TypeConverter(typeof(Helpers.NullableConverter< bool >))]
		[Bindable( true )]
        public bool? AllowEdit
        {
            get
            {
                return (bool?)this.GetValue(Field.AllowEditProperty);
            }
            set
            {
                this.SetValue(Field.AllowEditProperty, value);
            }
        }
        
        /// <summary>
        /// Read-Only. Returns a Boolean value indicating if the cells of this <see cref="Field"/> will allow editing. 
        /// </summary>
        /// <value>True if the cells of this field allow editing, otherwise false</value>
        /// <seealso cref="AllowEdit"/>
        [Browsable(  false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public bool AllowEditResolved
        {
            get
            {
                if ( this.HasFormula )
                    return false;

                bool? allowEdit = this.AllowEdit;
                if (allowEdit.HasValue)
                    return allowEdit.Value;
            
                if (null != this._settings)
                    allowEdit = this._settings.AllowEdit;
                if (allowEdit.HasValue)
                    return allowEdit.Value;

                if (null != this._owner)
                {
                    DataPresenterBase dpb = this._owner.DataPresenter;
						if ( this._owner.HasFieldSettings )
						{
							allowEdit = this._owner.FieldSettings.AllowEdit;

							if ( allowEdit.HasValue )
								return allowEdit.Value;
						}

					// Default AllowEdit to false when wrapping an enumerable object by itself (not in a collection)
					if (this._owner.WrapsEnumerableObject)
						return false;

					if ( null != dpb && dpb.HasFieldSettings )
					{
						allowEdit = dpb.FieldSettings.AllowEdit;

						if ( allowEdit.HasValue )
							return allowEdit.Value;
					}
                }

                return true;
            }
        }

        #endregion // AllowEdit

        #region AllowGroupBy

        /// <summary>
        /// Gets or sets a boolean value indicating whether the field's data can be grouped using <see cref="GroupByBox"/>.
        /// </summary>
        /// <seealso cref="AllowGroupByResolved">Field.AllowGroupByResolved property</seealso>
        [Bindable( true )]
        [TypeConverter( typeof( Helpers.NullableConverter<bool> ) )]
        public bool? AllowGroupBy
        {
            get
            {
                return (bool?)this.GetValue( Field.AllowGroupByProperty );
            }
            set
            {
                this.SetValue( Field.AllowGroupByProperty, value );
            }
        }


        /// <summary>
        /// Returns a boolean value that determines if the field can be dragged to <see cref="GroupByBox"/> to group the records by it.
        /// </summary>
        /// <value>True if field can be grouped, false otherwise.</value>
        /// <remarks>
        /// <p class="note"><b>Note</b>: This property returns the resolved value which means that it first checks the <see cref="AllowGroupBy"/> value of the field, 
        /// then the <see cref="FieldSettings.AllowGroupBy"/> value of the field's settings and then the default provided by the field's <see cref="Field.Owner"/>. If no settings provide a value, true is returned.</p>
        /// </remarks>
        /// <seealso cref="GroupByBox"/>
        [Browsable(  false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public bool AllowGroupByResolved
        {
            get
            {
                bool? returnvalue = this.AllowGroupBy;

				if ( false == returnvalue.HasValue && null != this._settings )
					returnvalue = this._settings.AllowGroupBy;

                if ( false == returnvalue.HasValue && null != this._owner )
					returnvalue = this._owner.GetDefaultAllowGroupBy(this, null);
						
                if ( false == returnvalue.HasValue )
                    returnvalue = true;

                // Do not allow grouping when data binding to a list that doesn't support sorting when the GroupByEvaluationMode is
                // set to UseCollectionView or we fall into that mode.
                // 
                if ( returnvalue.Value && null != this._owner
                    && BindingType.Unbound != _cachedBindingType )
                {
                    if ( ! this.HasValidBinding || FieldPropertyGroupDescription.CustomSortPropertyInfo == null )
                    {
                        if ( GroupByEvaluationMode.UseCollectionView == this._owner.GroupByEvaluationModeResolvedDefault )
                            returnvalue = false;
                    }
                }

                return returnvalue.Value;
            }
        }

        #endregion AllowGroupBy

        #region AllowRecordFiltering

        /// <summary>
        /// Gets or sets a boolean value indicating if the user can filter records of this field
        /// </summary>
        /// <seealso cref="Field.AllowRecordFilteringResolved" />
        [Bindable( true )]
        [TypeConverter( typeof( Helpers.NullableConverter<bool> ) )]
        public bool? AllowRecordFiltering
        {
            get
            {
                return (bool?)this.GetValue( Field.AllowRecordFilteringProperty );
            }
            set
            {
                this.SetValue( Field.AllowRecordFilteringProperty, value );
            }
        }

        /// <summary>
        /// <b>Read-Only:</b> Indicates if the filtering of field's records is allowed
        /// </summary>
        /// <value>True if the user can filter records.</value>
        /// <remarks>
        /// <para class="note"> 
        /// <i>Note</i>: this property returns the resolved value which means that it first checks the <see cref="AllowRecordFiltering"/> value of the field, 
        /// then the <see cref="FieldSettings.AllowRecordFiltering"/> value of the field's settings 
        /// and then the default provided by the field's <see cref="Owner"/>.
        /// </para>
        /// </remarks>
        /// <seealso cref="Field.AllowRecordFiltering" />
        public bool AllowRecordFilteringResolved
        {
            get
            {
                DataPresenterBase dp = null != this._owner ? this._owner.DataPresenter : null;
                if ( null != dp && dp.IsReportControl )
                    return false;

                if ( BindingType.Unbound != _cachedBindingType && null != this._owner &&
                    FilterEvaluationMode.UseCollectionView == this._owner.FilterEvaluationModeResolved && !this.HasValidBinding )
                {
                    return false;
                }

                bool? allowRecordFiltering = this.AllowRecordFiltering;
                if ( allowRecordFiltering.HasValue )
                    return allowRecordFiltering.Value;

                if ( null != this._settings && null != (allowRecordFiltering = this._settings.AllowRecordFiltering) )
                    return allowRecordFiltering.Value;

                if ( this is ImageField )
                    return false;

                return null != this._owner && this._owner.AllowRecordFilteringResolvedDefault;
            }
        }

        #endregion //AllowRecordFiltering

		#region AllowSorting

		/// <summary>
		/// Gets/sets the AllowSorting. When this is set to true then the user can click on the header and the data will be sorted on that field.
		/// </summary>
		[Bindable( true )]
		[TypeConverter( typeof( Helpers.NullableConverter<bool> ) )]
		public bool? AllowSorting
		{
			get
			{
				return (bool?)this.GetValue( Field.AllowSortingProperty );
			}
			set
			{
				this.SetValue( Field.AllowSortingProperty, value );
			}
		}
		#endregion AllowSorting

		#region AllowSortingResolved

		/// <summary>
		/// <b>Read-Only:</b> Indicates wether the end user can sort this field.
		/// </summary>
        [Browsable(  false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public bool AllowSortingResolved
        {
            get
            {
                bool? returnValue = this.AllowSorting;

				if ( returnValue.HasValue )
					return returnValue.Value;

				returnValue = this.GetResolvedValue<bool?>( FieldSettings.AllowSortingProperty, null, null );
				if ( returnValue.HasValue )
					return returnValue.Value;

                returnValue = true;
                // If the binding type is not unbound and we can't obtain property 
                // descriptor info and the SortEvaluationMode is UseCollectionView, don't allow
                // sorting.
                // 
                if ( BindingType.Unbound != _cachedBindingType && null != this._owner
                    && SortEvaluationMode.UseCollectionView == _owner.SortEvaluationModeResolvedDefault 
                    && ! this.IsSortableViaCollectionView )
                {
                    returnValue = false;
                }

                return returnValue.Value;
            }
        }

        #endregion // AllowSortingResolved

        #region AllowSummariesResolved

        /// <summary>
        /// <b>Read-Only:</b> Returns a boolean value indicating if the user interface for summaries is allowed for this field.
        /// </summary>
        /// <seealso cref="Field.SummaryUIType"/>
        [Browsable(  false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public bool AllowSummariesResolved
        {
            get
            {
                // If the current view doesn't support summary records then we don't want to allow summaries.
                // 
                DataPresenterBase dp = this.DataPresenter;
                ViewBase view = null != dp ? dp.CurrentViewInternal : null;
                if ( null != view && ! view.IsSummaryRecordSupported )
                    return false;

                if ( null != dp && dp.IsReportControl )
                    return false;

                if (null != this._settings)
				{
					bool? ret = this._settings.AllowSummaries;
					if (ret.HasValue)
						return ret.Value;
				}

				return null == this._owner || this._owner.GetDefaultAllowSummaries( this );				
								
            }
        }

		#endregion //AllowSummariesResolved

        #region AlwaysValidate

        private static void OnAlwaysValidateChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field.OnEditorPropChangedCallback(target as Field, Field.EditorPropId.AlwaysValidate, e.NewValue);
        }

		/// <summary>
		/// Identified the Editor's <see cref="P:Infragistics.Windows.Editors.ValueEditor.AlwaysValidate"/> property that determines if the editor will always validate its value, in which case editor's <see cref="P:Infragistics.Windows.Editors.ValueEditor.Value"/> property will be in a valid state even while the user is typing. If true, <see cref="P:Infragistics.Windows.Editors.ValueEditor.Value"/> property does not reflect the editor's text. Otherwise editor's <see cref="P:Infragistics.Windows.Editors.EditorWithText.Text"/> property will be different from the <see cref="P:Infragistics.Windows.Editors.ValueEditor.Value"/> property until the user commits the changes.
		/// </summary>
        [TypeConverter( typeof( NullableBoolConverter ) )]
        [Bindable( true )]
        public bool? AlwaysValidate
		{
			get
			{
                return (bool?)this.GetValue( Field.AlwaysValidateProperty );
			}
			set
			{
                this.SetValue( Field.AlwaysValidateProperty, value );
			}
		}

        #endregion //AlwaysValidate 

        #region AutoGenerated

        /// <summary>
        /// Returns true if this field was auto generated by the DataPresenter.
        /// </summary>
        [Browsable(  false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public bool AutoGenerated
        {
            get
            {
                return this._autoGenerated;
            }
        }

        #endregion AutoGenerated
     
        #region BindingType
		
		private static System.Object CoerceBindingType( DependencyObject target, object value )
		{
			Field field = target as Field;
			if (null != field)
			{
				// if the alternate property is set, it has to be used
				if (null != field._alternateBinding)
					return BindingType.UseAlternateBinding;

				// a field CANNOT be bound to anything other than 'Unbound' if the type
				// is UnboundField
				if (field is UnboundField)
					return BindingType.Unbound;
			}

			return value;
		}

		private static void OnBindingTypeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;

			if (null == field)
				return;

			bool wasMapped = ( BindingType.Unbound != field._cachedBindingType );

			field._cachedBindingType = (BindingType)e.NewValue;

			// clear the alternate value holder since the data context may have changed
			field._altBindingValueHolder = null;

			bool isMapped = BindingType.Unbound != field._cachedBindingType;

			if ( null != field._owner && wasMapped != isMapped )
				field._owner.OnFieldIsUnboundChanged( field );

			// Whenever we change the type of field, we need to re-evaluate the 
			// cached data type but we should only do this if they haven't 
			// explicitly set it.
			//
			if (field is UnboundField == false && wasMapped != isMapped && false == field._dataTypeExplicitySet)
			{
				if (isMapped)
				{
					if (field._cachedDataTypeUnderlying == typeof(object))
						field.CacheDataType(typeof(string));
				}
				else
				{
					// clear out the data type
					if ( field._cachedDataTypeUnderlying == typeof( string ) )
						field.CacheDataType(typeof(object));
				}
			}
		}

        /// <summary>
        /// Gets or sets how the value of the <see cref="Cell"/> is accessed.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> The BindingType is also based upon the state of the <see cref="AlternateBinding"/> property and constructors for the field.<br/><br/></p>
        /// </remarks>
        /// <seealso cref="BindingType"/>
        /// <seealso cref="AlternateBinding"/>
        public BindingType BindingType
        {
            get
            {
                return this._cachedBindingType;
            }
            set
            {
				this.SetValue(Field.BindingTypeProperty, value);
            }
        }
		#endregion //BindingType

        #region CalculationSettings

        private static void OnCalculationSettingsChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field fld = target as Field;

            fld._calculationSettings = e.NewValue as Infragistics.Windows.DataPresenter.Calculations.FieldCalculationSettings;

            if ( null != fld.Owner )
                fld.Owner.Fields.OnFieldFormulaChanged( fld );

            if ( null != fld._calcSettingsPropertyTracker )
            {
                fld._calcSettingsPropertyTracker.Deactivate( );
                fld._calcSettingsPropertyTracker = null;
            }

            if ( null != fld._calculationSettings )
            {
                fld._calcSettingsPropertyTracker = new Infragistics.Windows.Internal.PropertyValueTracker( fld._calculationSettings,
                    "Formula", delegate( ) { if ( null != fld.Owner ) fld.Owner.Fields.OnFieldFormulaChanged( fld ); }, false );
            }
        }

        /// <summary>
        /// Gets/sets the calculation settings.
        /// </summary>
        public Infragistics.Windows.DataPresenter.Calculations.FieldCalculationSettings CalculationSettings
        {
            get
            {
                return _calculationSettings;
            }
            set
            {
                this.SetValue( Field.CalculationSettingsProperty, value );
            }
        }

        #endregion // CalculationSettings

		#region CellBindings

		/// <summary>
		/// Collection of <see cref="CellBinding"/> objects.
		/// </summary>
		/// <remarks>
		/// <seealso cref="CellBinding"/>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CellBindingCollection CellBindings
		{
			get
			{
                if (this._cellBindings == null)
                    this._cellBindings = new CellBindingCollection(this);

				return this._cellBindings;
			}
		}

		#endregion //CellBindings

		#region CellClickActionResolved

		/// <summary>
		/// <b>Read-Only:</b> Gets a value that defines the action to be performed when the cell is clicked on. The value is determined by the field's settings and otherwise by the default provided by the field's owner.
		/// </summary>
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.Field.Settings"/>
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/>
		/// <seealso cref="CellClickAction"/>
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public CellClickAction CellClickActionResolved
        {
            get
            {
                CellClickAction cellClickAction = CellClickAction.Default;

                if ( null != this._settings )
                    cellClickAction = this._settings.CellClickAction;

                if ( CellClickAction.Default != cellClickAction )
                    return cellClickAction;

				if ( null != this._owner )
					return this._owner.GetDefaultCellClickAction( this );

                return CellClickAction.EnterEditModeIfAllowed;
            }
        }

		#endregion //CellClickActionResolved	

		#region CellContentAlignmentResolved

		/// <summary>
		/// Read-only. Gets the resolved cell content alignment (Field.Settings.CellContentAlignment -> owner's default -> defaults to LabelAboveValueStretch).
		/// </summary>
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override CellContentAlignment CellContentAlignmentResolved
		{
			get
			{
				// Cache the Field.CellContentAlignmentResolved.
				//
				if ( null == this._cachedCellContentAlignmentResolved )
				{
					CellContentAlignment alignment = CellContentAlignment.Default;

					if ( null != this._settings )
						alignment = this._settings.CellContentAlignment;

					if ( alignment == CellContentAlignment.Default )
					{
						if ( null != this._owner )
							alignment = this._owner.GetDefaultCellContentAlignment( this );
						else
							alignment = CellContentAlignment.LabelAboveValueStretch;
					}

					this._cachedCellContentAlignmentResolved = alignment;
				}

				return (CellContentAlignment)this._cachedCellContentAlignmentResolved;
			}
		}

		#endregion // CellContentAlignmentResolved

		#region CellHeightResolved

		/// <summary>
		/// <b>Read-Only</b>: Gets the resolved height of the <see cref="Cell"/> in the <see cref="DataRecordCellArea"/>. 
		/// </summary>
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.Field.CellMaxHeightResolved"/>
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public double CellHeightResolved
        {
			get
			{
                // Obtain the field size of the item from the template containing the cell presenter.
                // 
				if ( null != this._owner )
				{
                    Size templateSize = VirtualizingDataRecordCellPanel.GetTemplateItemSize( this, false );
					
					double maxHeight = this.CellMaxHeightResolved;
                    if ( ! double.IsNaN( maxHeight ) && templateSize.Height > maxHeight )
                        templateSize.Height = maxHeight;

					return templateSize.Height;
				}

				return this.CellHeightResolvedInternal;
            }
        }

		/// <summary>
		/// Internal implementation of the CellHeightResolved property without the auto modfe sizes.
		/// </summary>
		internal double CellHeightResolvedInternal
		{
			get
			{
				double ret = this.GetCellHeightResolvedHelper( false );

				// If we were able to get it from something then return it.
				//
				if ( ! double.IsNaN( ret ) )
					return ret;


                if ( this.CellPositionInternal.RowSpan > 1 )
                    return double.NaN;

				FieldLayout flSettings = this.Owner;
                
                // If the field layout is auto sized, then no need to assign
                // a cell height. Just return NaN.
                // 
                bool isAutoSized = true;
                if ( null != flSettings )
                {
                    if ( flSettings.IsHorizontal )
                        isAutoSized = false;
                    else
                        isAutoSized = flSettings.IsDataRecordSizedToContent;
                }

                if ( isAutoSized ) 
                    return double.NaN;

				ret = this.GetLabelHeightResolvedHelper( false, false );

				if ( !double.IsNaN( ret ) )
					return ret;

				return DefaultCellHeight;
			}
		}

        internal override double GetCellHeightResolvedHelper( bool provideDefault )
        {
            FieldSize size = this.GetResizeSize( false, false );

            if ( size.HasExplicitSize )
            {
                ViewBase viewBase = GridUtilities.GetView( this );
                System.Windows.Controls.Orientation orientation = null != viewBase ? viewBase.LogicalOrientation : System.Windows.Controls.Orientation.Vertical;

                if ( System.Windows.Controls.Orientation.Horizontal == orientation
                    || null != this._owner && DataRecordSizingMode.SizableSynchronized == this._owner.DataRecordSizingModeResolved )
                    return size.Value;
            }

            FieldLength height = this.GetWidthOrHeight( false );

            if ( height.IsAbsolute )
                return height.Value;

            if ( height.IsAnyAuto && size.HasAutoModeSize )
                return size.Value;

            double ret = double.NaN;

            if ( null != this._settings )
            {
                ret = this._settings.CellHeight;
                if ( !double.IsNaN( ret ) )
                    return ret;
            }

            // Check the field settings directly on the data presenter. If we don't do that then
            // changes made to the field.Settings.CellHeight don't have any affect.
            // 
            FieldLayout flSettings = this.Owner;
            if ( null != flSettings )
            {
                // next check for the settings provided on the FieldLayout
                if ( flSettings.HasFieldSettings )
                {
                    ret = flSettings.FieldSettings.CellHeight;
                    if ( !double.IsNaN( ret ) )
                        return ret;
                }

                DataPresenterBase dp = flSettings.DataPresenter;
                Debug.Assert( null != dp );

                // next check for the settings provided on the DataPresenterBase
                if ( dp != null && dp.HasFieldSettings )
                {
                    ret = dp.FieldSettings.CellHeight;
                    if ( !double.IsNaN( ret ) )
                        return ret;
                }
            }


            return provideDefault ? DefaultCellHeight : double.NaN;
        }

		#endregion // CellHeightResolved

		#region CellMaxHeightResolved

		/// <summary>
		/// <b>Read-Only:</b> Determines the maximum height of the Cell when the LabelLocation is SeparateCell.  
		/// </summary>
		/// <remarks>
		/// <p class="body">The <i>CellMaxHeightResolved</i> property determines the maximum height of the Cell when the LabelLocation is SeparateCell.  If no setting provides a value, Double.PositiveInfinity is returned.</p>
		/// <p class="body">The <i>CellMaxHeightResolved</i> property returns the field's FieldSettings.CellMaxHeight if explicity set, otherwise the FieldLayout's FieldSettings.CellMaxHeight if explicity set. Otherwise, the DataPresenterBase's FieldSettings.CellMaxHeight is used. </p>
		/// </remarks>
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.Field.CellMaxWidthResolved"/> 
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.FieldLayout.FieldSettings"/> 
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/> 
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public double CellMaxHeightResolved
        {
            get
            {
                if (null != this._settings)
                {
                    double ret = this._settings.CellMaxHeight;
                    if (false == double.IsNaN(ret))
                        return ret;
                }

				FieldLayout flSettings = this.Owner;

				if (null != flSettings)
				{
					// next check for the settings provided on the FieldLayout

					if (flSettings.HasFieldSettings)
					{
						double ret = flSettings.FieldSettings.CellMaxHeight;
						if (false == double.IsNaN(ret))
							return ret;
					}

					DataPresenterBase dp = flSettings.DataPresenter;
					Debug.Assert(null != dp);

					// next check for the settings provided on the DataPresenterBase
					if (null != dp && dp.HasFieldSettings)
					{
						double ret = dp.FieldSettings.CellMaxHeight;
						if (false == double.IsNaN(ret)) 
                            return ret;
					}
				}
				
				return double.PositiveInfinity;
			}
        }

        #endregion // CellMaxHeightResolved

        #region CellMaxWidthResolved

        /// <summary>
        /// <b>Read-Only:</b> Returns the maximum width of the Cell when the LabelLocation is SeparateCell.  
        /// </summary>
        /// <remarks>
        /// <p class="body">The <i>CellMaxWidthResolved</i> property determines the maximum width of the Cell when the LabelLocation is SeparateCell.  If no setting provides a value, Double.PositiveInfinity is returned.</p>
        /// <p class="body">The <i>CellMaxWidthResolved</i> property returns the field's FieldSettings.CellMaxWidth if explicity set, otherwise the FieldLayout's FieldSettings.CellMaxWidth if explicity set. Otherwise, the DataPresenterBase's FieldSettings.CellMaxWidth is used. </p>
        /// </remarks>
        /// <seealso cref="P:Infragistics.Windows.DataPresenter.Field.CellMaxHeightResolved"/>
        /// <seealso cref="P:Infragistics.Windows.DataPresenter.FieldLayout.FieldSettings"/> 
        /// <seealso cref="P:Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/> 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable(  false )]
		[Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
        public double CellMaxWidthResolved
        {
            get
            {
                if (null != this._settings)
                {
                    double ret = this._settings.CellMaxWidth;
                    if (false == double.IsNaN(ret))
                        return ret;
                }

				FieldLayout flSettings = this.Owner;

				if (null != flSettings)
				{
					// next check for the settings provided on the FieldLayout

					if (flSettings.HasFieldSettings)
					{
						double ret = flSettings.FieldSettings.CellMaxWidth;
						if (false == double.IsNaN(ret))
							return ret;
					}

					DataPresenterBase dp = flSettings.DataPresenter;
					Debug.Assert(null != dp);

					// next check for the settings provided on the DataPresenterBase
					if (null != dp && dp.HasFieldSettings)
					{
						double ret = dp.FieldSettings.CellMaxWidth;
						if (false == double.IsNaN(ret)) 
                            return ret;
					}
				}
				
				return double.PositiveInfinity;
			}
        }

        #endregion // CellMaxWidthResolved

        #region CellMinHeightResolved

		/// <summary>
		/// <b>Read-Only:</b> Determines the minimum height of the Cell when the LabelLocation is SeparateCell.  
		/// </summary>
		/// <remarks>
		/// <p class="body">The <i>CellMinHeightResolved</i> property determines the minimum height of the Cell when the LabelLocation is SeparateCell.  If no setting provides a value, 0 is returned.</p>
		/// <p class="body">The <i>CellMinHeightResolved</i> property returns the field's FieldSettings.CellMinHeight if explicity set, otherwise the FieldLayout's FieldSettings.CellMinHeight if explicity set. Otherwise, the DataPresenterBase's FieldSettings.CellMinHeight is used. </p>
		/// </remarks>
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.Field.CellMaxHeightResolved"/> 
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.FieldLayout.FieldSettings"/> 
		/// <seealso cref="P:Infragistics.Windows.DataPresenter.DataPresenterBase.FieldSettings"/> 
        [Browsable(  false )]
        [Bindable( true, BindingDirection.OneWay )]
        [ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public double CellMinHeightResolved
        {
            get
            {
                if (null != this._settings)
                {
                    double ret = this._settings.CellMinHeight;
                    if (false == double.IsNaN(ret))
                        return ret;
                }

				FieldLayout flSettings = this.Owner;

				if (null != flSettings)
				{
					// next check for the settings provided on the FieldLayout

					if (flSettings.HasFieldSettings)
					{
						double ret = flSettings.FieldSettings.CellMinHeight;
						if (false == double.IsNaN(ret))
							return ret;
					}

					DataPresenterBase dp = flSettings.DataPresenter;
					Debug.Assert(null != dp);

					// next check for the settings provided on the DataPresenterBase
					if (null != dp && dp.HasFieldSettings)
					{
						double ret = dp.FieldSettings.CellMinHeight;
						if (false == double.IsNaN(ret)) 
                            return ret;
					}
				}
				
				// Defaults to 0.
				return 0;
			}
        }

        #endregion // CellMinHeightResolved
        #endregion // Public Properties
    }
}
