using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.Windows.Markup;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Collections;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Represents the definition for a field whose cells present the value associated with data object property. 
	/// </summary>
	/// <remarks>
	/// <para class="body">A <see cref="Field"/> is used to provide settings that determine the behavior, appearance and/or related functionality for the <see cref="CellValuePresenter"/> objects within each cell of the field.</para>
	/// <para class="note"><b>Note:</b> Setting properties on a field definition while the associated data is being displayed may have unpredictable results as many of the settings on a field definition are used to initialize the appearance and behavior of a cell and as such will not impact cells that have already been initialized.</para>
	/// <para class="body">Rather than using unique <see cref="FieldSettings"/>&#160;objects for the fields in a <see cref="FieldLayout"/> collection, it is often useful to share settings objects since the settings will usually apply by default to every field in the collection (see the reference on <see cref="FieldSettings"/> for more information).</para>
	/// </remarks>
	/// <seealso cref="FieldSettings"/>
	/// <seealso cref="FieldLayout"/>
	/// <seealso cref="FieldCollection"/>
	public partial class Field : FieldItem, ISelectableItem
	{
		#region Internal Members

		internal string GetSummaryStringFormat(string calculatorName)
		{
			if (_cachedSummaryStringFormats == null)
			{
				string summaryStringFormats = this.SummaryStringFormats;

				if (string.IsNullOrEmpty(summaryStringFormats) == false)
				{
					string exceptionMessage;

					_cachedSummaryStringFormats = SummaryStringFormatsParser.Parse(summaryStringFormats, out exceptionMessage);
				}
			}

			string result;
			if (_cachedSummaryStringFormats != null && _cachedSummaryStringFormats.TryGetValue(calculatorName, out result))
				return result;

			return null;
		}
		#endregion //Internal Members

		#region Base Class Overrides

		#region ShouldSerializeSummaryStringFormats
		/// <summary>
		/// Indicates whether summaries within the field need to show a format string according to the value of the SummaryStringFormats. 
		/// </summary>
		/// <returns>True if the SummaryStringFormats of the field is different from its default value. Otherwise False.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSummaryStringFormats()
		{
			return Utilities.ShouldSerialize(Field.SummaryStringFormatsProperty, this);
		}
		#endregion //ShouldSerializeSummaryStringFormats

		#region ResetSummaryStringFormats
		/// <summary>
		/// Restores the SummaryStringFormats property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSummaryStringFormats()
		{
			this.ClearValue(Field.SummaryStringFormatsProperty);
		}
		#endregion //ResetSummaryStringFormats

		#region SummaryUITypeResolved
		/// <summary>
		/// Returns the type of summary UI to be used to allow the end user to select the summaries to be shown for the field.
		/// </summary>
		/// <value>
		/// Indicates the type of summary UI to be used for the field
		/// </value>
		/// <remarks>
		/// <para class="body">This property returns the <see cref="FieldLayout.Settings"/>.<see cref="FieldSettings.SummaryUIType"/> value if its not the default value. If it is, then the grid default value is used.</para>
		/// </remarks>
		/// <seealso cref="FieldSettings.SummaryUIType"/>
		/// <seealso cref="SummaryUIType"/>
		/// <seealso cref="DataPresenterBase.DefaultSummaryUIType"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public SummaryUIType SummaryUITypeResolved
		{
			get
			{
				if (null != _settings)
				{
					SummaryUIType type = _settings.SummaryUIType;

					if (SummaryUIType.Default != type)
						return type;
				}

				if (null != _owner)
					return _owner.GetDefaultSummaryUIType(this);

				return SummaryUIType.MultiSelectForNumericsOnly;
			}
		}
		#endregion //SummaryUITypeResolved		
    
		#region Editor Property functionality support

		#region OnValueConstraintChanged

		private static void OnValueConstraintChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			OnEditorPropChangedCallback(target as Field, EditorPropId.ValueConstraint, e.NewValue);
		}
		#endregion //OnValueConstraintChanged

		#region ValueConstraint

		/// <summary>
		/// Get/ set value of ValueConstraint property of the associated ValueEditor.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property is to be used when setting field property settings individually. Alternatively the ValueEditorStyleSettings.ValueConstraint property should be used when setting the property via a Style.</para>
		/// </remarks>		
		public Editors.ValueConstraint ValueConstraint
		{
			get
			{
				return (Editors.ValueConstraint)GetValue(ValueConstraintProperty);
			}
			set
			{
				SetValue(ValueConstraintProperty, value);
			}
		}
		#endregion //ValueConstraint

		#region OnValueToTextConverteChanged

		private static void OnValueToTextConverteChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			OnEditorPropChangedCallback(target as Field, EditorPropId.ValueToTextConverter, e.NewValue);
		}
		#endregion //OnValueToTextConverteChanged

		#region ValueToTextConverter

		/// <summary>
		/// Get/ set value of ValueToTextConverter property of the associated ValueEditor.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property is to be used when setting field property settings individually. Alternatively the ValueEditorStyleSettings.ValueToTextConverter property should be used when setting the property via a Style.</para>
		/// </remarks>	
		public IValueConverter ValueToTextConverter
		{
			get
			{
				return (IValueConverter)GetValue(ValueToTextConverterProperty);
			}
			set
			{
				SetValue(ValueToTextConverterProperty, value);
			}
		}
		#endregion //ValueToTextConverter

		#region OnVerticalContentAlignmentChanged

		private static void OnVerticalContentAlignmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			OnEditorPropChangedCallback(target as Field, EditorPropId.VerticalContentAlignment, e.NewValue);
		}
		#endregion //OnVerticalContentAlignmentChanged

		#region VerticalContentAlignment
		
		/// <summary>
		/// Gets/sets the VerticalContentAlignment property of the associated ValueEditor.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property is to be used when setting field property settings individually. Alternatively the ValueEditorStyleSettings.VerticalContentAlignment property should be used when setting the property via a Style.</para>
		/// </remarks>	
		[TypeConverter(typeof(NullableConverter<VerticalAlignment>))]
		public VerticalAlignment? VerticalContentAlignment
		{
			get { return (VerticalAlignment?)this.GetValue(VerticalContentAlignmentProperty); }
			set { this.SetValue(VerticalContentAlignmentProperty, value); }
		}
		#endregion //VerticalContentAlignment

		#endregion //Editor Property functionality support

		#endregion //Base Class Overrides

		#region Methods

			#region Public Methods

				#region CalculateAutoSizeExtent

		/// <summary>
		/// Computes the minimum extent for this field based on the content in the rows that have already been generated.
		/// </summary>
		/// <returns>The minimum extent for the field.</returns>
		/// <remarks>
		/// <para class="body">This methods simply calls the <see cref="CalculateAutoSizeExtent(FieldAutoSizeOptions, FieldAutoSizeScope)"/> using the resolved values for the <see cref="AutoSizeOptionsResolved"/> and <see cref="AutoSizeScopeResolved"/> properties.</para>
		/// </remarks>
		/// <exception cref="InvalidOperationException">
		/// <para><b>Conditions: </b>if the field is not a member of any field layout.</para>
		/// <para><b>Conditions: </b>if the field's parent field layout isn't running.</para>
		/// </exception>
		/// <seealso cref="CalculateAutoSizeExtent(FieldAutoSizeOptions, FieldAutoSizeScope)"/>
		/// <seealso cref="Field.PerformAutoSize()"/>
		public double CalculateAutoSizeExtent()
		{
			return this.CalculateAutoSizeExtent( this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved );
		}

		/// <summary>
		/// Computes the minimum extent for this field based on the content in the rows that have already been generated.
		/// </summary>
		/// <param name="options">The <see cref="FieldAutoSizeOptions"/> indicating what should be taken into consideration.</param>
		/// <param name="scope">The <see cref="FieldAutoSizeScope"/> indicating which row has to be taken into account for calculating the preferred size of the field.</param>
		/// <returns>The minimum extent for the field or <b>NaN</b> if the operation was aborted for any reason.</returns>
		/// <remarks>
		/// <para class="body">This method examines all of the data records that have already been generated and computes the minimum extent of the field, based on those records, for one or more of the following: supplied field headers and widths and the content of cells. This calculation is identical to the one used when performing <see cref="Field.PerformAutoSize(FieldAutoSizeOptions, FieldAutoSizeScope)"/> except instead of the calculated extent being automatically applied to the field, it is just returned and the resizing operation isn't actually performed.</para>
		/// <para class="note"><b>Note:</b> Calling this method, the field layout will force all data records to generate their cell elements.</para>
		/// </remarks>
		/// <exception cref="InvalidOperationException">
		/// <para><b>Conditions: </b>if the field is not a member of any field layout.</para>
		/// <para><b>Conditions: </b>if the field's parent field layout isn't running.</para>
		/// </exception>
		/// <seealso cref="CalculateAutoSizeExtent()"/>
		/// <seealso cref="Field.PerformAutoSize(FieldAutoSizeOptions, FieldAutoSizeScope)"/>
		public double CalculateAutoSizeExtent( FieldAutoSizeOptions options, FieldAutoSizeScope scope )
		{
			this.PrepareForExplicitAutoSizeOperation();

			AutoSizeFieldHelper helper;
			if ( false == this.CalculateAutoSizeExtent( options, scope, out helper ) )
				return double.NaN;

			return helper.GetExtent( this );
		}

				#endregion //CalculateAutoSizeExtent

				#region CalculateAutoSizeExtent

				/// <summary>
				/// Private helper method called by all the other CalculateAutoSizeExtent methods.
				/// </summary>
				/// <param name="options">Auto sizing options</param>
				/// <param name="scope">Auto sizing scope</param>
				/// <param name="helper">(output) - the Helper used during the operation.</param>
				/// <returns>True if the operation was successfully completed; otherwise false.</returns>
				private bool CalculateAutoSizeExtent( FieldAutoSizeOptions options, FieldAutoSizeScope scope, out AutoSizeFieldHelper helper )
				{
					helper = new AutoSizeFieldHelper( this, options, scope );

					FieldLayout fl = this.Owner;

					if (null == fl)
						throw new System.InvalidOperationException(DataPresenterBase.GetString("LE_NotInFieldLayoutFields"));

					DataPresenterBase dp = fl.DataPresenter;
					if (null == dp)
						throw new InvalidOperationException( DataPresenterBase.GetString("LE_InvalidOperationException_5") );

					// Exit edit mode if needed.
					//
					if ( false == helper.ExitEditModeIfNeeded() )
						return false;

					// Generate the cell elements for all the records that are already generated.
					//
					AutoSizeCalculationFlags flags = AutoSizeCalculationFlags.RecalculateRecords | AutoSizeCalculationFlags.UseTemplateRecordAsFallback;
					
					if ( false == helper.Calculate( dp.Records, AutoSizeFieldHelper.GetNestingDepth( fl ), flags, null ) )
						return false;

					return true;
				}

				#endregion //CalculateAutoSizeExtent

				#region GetExportValue

		/// <summary>
		/// Retrieves the value that will be exported. 
		/// </summary>
		/// <param name="record">Data record whose cell is being exported.</param>
		/// <returns>The value that will be exported.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public object GetExportValue(DataRecord record)
		{
			if (this is ImageField)
			{
				object val = record.GetCellValue(this, false);
				var imgSource = Editors.ImageEditor.ImageSourceFromRawData(val, ((ImageField)this).BaseUri);
				if (null != imgSource)
					return imgSource;
			}

			return record.GetExportValue( this );
		}
				#endregion //GetExportValue

				#region GetMappedFieldInTree

		/// <summary>
		/// Retrieves the mapped field in the supplied <see cref="FieldLayout"/>&#160;instance.
		/// </summary>
		/// <param name="fieldLayout">
		/// <see cref="FieldLayout"/>&#160;instance in which the mapped field instance should be searched.
		/// </param>
		/// <returns>
		/// A <see cref="Field"/>&#160;instance that is mapped to this field minimized field in the supplied <see cref="FieldLayout"/>.
		/// </returns>
		/// <remarks>
		/// <para class="body">
		/// If this method is invoked on a field in a tree, a minimized field or a unbound field that is minimized, the field mapped to this field is retrieved for the supplied <see cref="FieldLayout"/>&#160;instance.
		/// If this field isn't in a tree and isn't minimized, this method simply returns this field.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">
		/// fieldLayout is null (Nothing in Visual Basic).
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="FieldLayout"/> associated with this mapped field and the <see cref="FieldLayout"/> supplied as the parameter to this method are not owned by the same <see cref="DataPresenterBase"/>&#160;instance.
		/// </exception>
		public Field GetMappedFieldInTree( FieldLayout fieldLayout )
		{
			CoreUtilities.ValidateNotNull( fieldLayout, "fieldLayout" );

			if ( null == fieldLayout.DataPresenter )
			{
				GridUtilities.LogDebuggerError( "Can't get mapped field in tree from a fieldLayout that hasn't been initialized." );
				return null;
			}

			DataPresenterBase dp = null != this._owner ? this._owner.DataPresenter : null;
			if ( null == this._owner || null == dp )
			{
				GridUtilities.LogDebuggerError( string.Format( "Can't get mapped field in tree from a field that hasn't been initialized:, Field: {0}", this.Name ) );
				return null;
			}

			if ( this._owner == fieldLayout )
				return this;

			if ( fieldLayout.DataPresenter != dp )
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_29"));

			if ( this._owner.IsDefault )
				return fieldLayout.GetFieldFromMappedField( this ) as Field;

			FieldItem mappedTreeField = this.MappedTreeField;
			if ( null == mappedTreeField || UnMappedField == mappedTreeField )
				return null;

			FieldLayout defaultFieldsLayout = this._owner.AlignmentFieldLayout;

			if ( fieldLayout == defaultFieldsLayout )
				return mappedTreeField as Field;

			FieldItem sibilingField = fieldLayout.GetFieldFromMappedField( mappedTreeField );
			return sibilingField as Field;
		}

				#endregion // GetMappedFieldInTree

				#region GetPropertyDescriptor

		/// <summary>
		/// Method to return the property descriptor associated with the passed in data object. 
		/// </summary>
		/// <param name="dataRecord">Data record associated with the field.</param>
		/// <returns>Returns the property descriptor.</returns>
		public PropertyDescriptor GetPropertyDescriptor( DataRecord dataRecord )
		{
			return dataRecord.GetPropertyDescriptor( this );
		}

				#endregion //GetPropertyDescriptor	
    
				#region PerformAutoSize

		/// <summary>
		/// Resizes the field based on the content of the rows that have already been generated using the resolved values for the <see cref="AutoSizeOptionsResolved"/> and <see cref="AutoSizeScopeResolved"/> properties.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// <para><b>Conditions: </b>if the field is not a member of any field layout.</para>
		/// <para><b>Conditions: </b>if the field's parent field layout isn't running.</para>
		/// </exception>
		/// <remarks>
		/// <para class="body">This methods simply calls the <see cref="PerformAutoSize(FieldAutoSizeOptions, FieldAutoSizeScope)"/> using the resolved values for the <see cref="AutoSizeOptionsResolved"/> and <see cref="AutoSizeScopeResolved"/> properties.</para>
		/// </remarks>
		/// <seealso cref="CalculateAutoSizeExtent()"/>
		public void PerformAutoSize()
		{
			this.PerformAutoSize( this.AutoSizeOptionsResolved, this.AutoSizeScopeResolved );
		}

		/// <summary>
		/// Resizes the field based on the content of the rows that have already been generated.
		/// </summary>
		/// <param name="options">The <see cref="FieldAutoSizeOptions"/> indicating what should be taken into consideration.</param>
		/// <param name="scope">The <see cref="FieldAutoSizeScope"/> indicating which row has to be taken into account for calculating the preferred size of the field.</param>
		/// <exception cref="InvalidOperationException">
		/// <para><b>Conditions: </b>if the field is not a member of any field layout.</para>
		/// <para><b>Conditions: </b>if the field's parent field layout isn't running.</para>
		/// </exception>
		/// <remarks>
		/// <para class="body">This method and <see cref="CalculateAutoSizeExtent(FieldAutoSizeOptions, FieldAutoSizeScope)"/> examine all of the data records that have already been generated and computes the minimum extent of the field, based on those records, for one or more of the following: supplied field headers and widths and the content of cells. This method resizes the field using the computed extent where as the other method just returns the calculated extent. Calling this method, the field layout will force all data records to generate their cell elements.</para>
		/// </remarks>
		/// <seealso cref="CalculateAutoSizeExtent(FieldAutoSizeOptions, FieldAutoSizeScope)"/>
		public void PerformAutoSize( FieldAutoSizeOptions options, FieldAutoSizeScope scope )
		{ 
			this.PrepareForExplicitAutoSizeOperation();
			this.PerformAutoSize( options, scope, false );
		}

		/// <summary>
		/// Resizes only the given field based on the state of the app...
		/// </summary>
		/// <param name="options">Auto sizing options to use</param>
		/// <param name="scope">Auto sizing scope to use</param>
		/// <param name="addToUndo">Whether this operation is undoable</param>
		internal void PerformAutoSize( FieldAutoSizeOptions options, FieldAutoSizeScope scope, bool addToUndo )
		{
			// Calculate the extent first.
			//
			AutoSizeFieldHelper helper;

			if ( false == this.CalculateAutoSizeExtent( options, scope, out helper ) )
				return;

			// Get a handle to the Field's FieldLayout and DataPresenter now.
			//
			FieldLayout fl = this.Owner;
			DataPresenterBase dp = fl.DataPresenter;

			// Make sure we can resize the view control.
			//
			ViewBase view = dp.CurrentViewInternal;
			if ( false == view.IsLogicalFieldWidthResizingAllowed )
				return;

			bool isLayoutHorizontal = fl.IsHorizontal;

			FieldGridBagLayoutManager flm = fl.LabelLayoutManager;
			Size newSize = flm.CalculatePreferredSize();

			bool autoFitHeight = fl.IsGridBagAutoFitHeight;
			bool autoFitWidth = fl.IsGridBagAutoFitWidth;

			if (autoFitHeight || autoFitWidth)
			{
				Utilities.DependencyObjectSearchCallback<DataRecordPresenter> ensureRecordPresenterCallback = rp => rp.FieldLayout == this.Owner;

				DataRecordPresenter drp = Utilities.GetDescendantFromType(dp, true, ensureRecordPresenterCallback, typeof(RecordCellAreaBase), typeof(GroupByAreaBase));

				if (null != drp)
				{
					if (autoFitHeight)
						newSize.Height = drp.AutoFitCellAreaHeight;

					if (autoFitWidth)
						newSize.Width = drp.AutoFitCellAreaWidth;
				}
			}

			object containerSizeObj = new Rect(newSize);

			List<FieldLayoutItemBase> visibleItems = new List<FieldLayoutItemBase>();
			FieldLayoutItemBase headerItem = flm.GetLayoutItem( this, true );
			FieldLayoutItemBase cellItem = flm.GetLayoutItem( this, false );

			// Add the items as long as they were found.
			//
			if (headerItem != null)
				visibleItems.Add(headerItem);

			if (cellItem != null)
				visibleItems.Add(cellItem);

			// Get a list of all the LayoutItems to resize, and their new sizes.
			//
			Dictionary<ILayoutItem, Size> preferredSizes = helper.GetPreferredSizes( flm, visibleItems );

			Dictionary<ILayoutItem, bool> needMinContainerMappings;
			Dictionary<ILayoutItem, bool> needMaxContainerMappings;

			Dictionary<ILayoutItem, Size> newSizes = flm.PerformAutoSize( CalcSizeLayoutContainer.Instance,
				containerSizeObj,
				preferredSizes,
				autoFitWidth,
				autoFitHeight,
				out needMinContainerMappings,
				out needMaxContainerMappings );

			flm.ResizeItems(newSizes, !isLayoutHorizontal, null, addToUndo, ItemSizeType.MaxSize, !isLayoutHorizontal ? needMinContainerMappings : needMaxContainerMappings);
		}
				#endregion //PerformAutoSize	
	
			#endregion // Public Methods
        
			#region Internal Methods

				#region BumpPropertyDescriptorVersion

		internal void BumpPropertyDescriptorVersion()
		{
			this._propertyDescriptorVersion++;
			this.RaisePropertyChangedEvent( "PropertyDescriptorVersion" );
		}

				#endregion // BumpPropertyDescriptorVersion

				#region BumpVersion

		internal void BumpVersion()
		{
			this.InternalVersion++;
			this.Owner.DataPresenter.InvalidateItemsHost();
		}

				#endregion // BumpVersion

				#region ClearEditorProperties

		internal protected virtual void ClearEditorProperties( Infragistics.Windows.Editors.ValueEditor editor, bool isInFilterCell )
		{
			if ( this._wasEverTreeField && 0 == ( this._editorPropsSetBits & ( 1L << (int)EditorPropId.HorizontalContentAlignment ) ) )
				this.ClearEditorProperty( editor, (int)EditorPropId.HorizontalContentAlignment );

			if ( 0 == this._editorPropsSetBits )
				return;

			long remainingEditorPropsSetBits = this._editorPropsSetBits;

			if ( isInFilterCell )
			{
				if ( FilterOperandUIType.UseFieldEditor != this.FilterOperandUITypeResolved )
					return;

				long propBit = 1L << (int)EditorPropId.IsReadOnly;
				if ( this.GetIsEditorPropSet( propBit ) )
					remainingEditorPropsSetBits &= ~propBit;
			}

			int i = 0;
			while ( 0 != remainingEditorPropsSetBits )
			{
				long propBit = 1L << i;

				if ( 0 != ( remainingEditorPropsSetBits & propBit ) )
				{
					remainingEditorPropsSetBits &= ~propBit;
					this.ClearEditorProperty( editor, i );
				}
	
				i++;
			}
		}

				#endregion // ClearEditorProperties

                #region ClearMergedCellCache

        internal void ClearMergedCellCache()
        {
            this._lastRecordTestedForMerge = null;
            this._lastMergedCellValue = null;
        }

                #endregion // ClearMergedCellCache

				#region Clone

		internal Field Clone( bool includeSettings )
		{
			Field newField = Activator.CreateInstance( this.GetType() ) as Field;

			newField.InitializeFrom( this );

			if ( includeSettings && this.HasSettings )
				newField.Settings = DataPresenterExportControlBase.CloneHelper( this.Settings, true ) as FieldSettings;

			return newField;
		}

				#endregion // Clone

				#region ConvertValue

		internal object ConvertValue( object value, DataRecord record )
		{
			if ( null != this._converter )
			{
				Cell cell = null != record ? record.GetCellIfAllocated( this ) : null;
				Type destType = null != cell ? cell.EditAsTypeResolved : this.EditAsTypeResolved;
				object parameter = this.GetConverterParameterResolved( record );
	
				return this._converter.Convert( value, destType, parameter, this.ConverterCultureResolved );
			}
			else
				return value;
		}

				#endregion // ConvertValue

                #region DirtyCellContentAlignmentCache

        internal override void DirtyCellContentAlignmentCache()
        {
            this._cachedCellContentAlignmentResolved = null;
        }

                #endregion // DirtyCellContentAlignmentCache
    
                #region DirtyRecordFilterRelatedCache

		internal void DirtyRecordFilterRelatedCache( bool verify )
		{
			this._isFilterRecordCacheDirty = true;

			if ( verify && null != this._owner )
				this.VerifyRecordFilterRelatedCache( );
		}

                #endregion // DirtyRecordFilterRelatedCache

				#region DoesPropertyMatch

		internal bool DoesPropertyMatch( PropertyDescriptor pd )
		{
			if ( null == pd || BindingType.UseNameBinding != this._cachedBindingType )
				return false;

			return this.Name == pd.Name;
		}

				#endregion // DoesPropertyMatch

        #region GetMappedFields

        internal override IEnumerable<FieldItem> GetMappedFields(bool excludeThisField = false)
        {
            if (!excludeThisField)
                yield return this;

            if (null != this._fieldsMappedToThisField)
            {
                foreach (Field field in this._fieldsMappedToThisField)
                    yield return field;
            }

            if (this._ownerTree is UnboundFieldCollection &&
                this.IsFieldMapped)
            {
                yield return this.MappedTreeField;
            }
        }

        #endregion // GetMappedFields

		#region GetConverterParameterResolved

		internal object GetConverterParameterResolved( DataRecord record )
		{
			object param = this.ConverterParameter;

			// Pass the record along when no converter parameter has been specified.
			//
			if ( null == param )
				param = record;

			return param;
		}

				#endregion // GetConverterParameterResolved

				#region GetWidthOrHeight

		internal override FieldLength GetWidthOrHeight(bool width)
		{
            if (this.IsFieldMapped)
                return this._mappedTreeField.GetWidthOrHeight(width);
            else
			    return base.GetWidthOrHeight( width );
		}

				#endregion // GetWidthOrHeight

				#region GetCellValuePresenter

		internal CellValuePresenter GetCellValuePresenter()
		{
			this.VerifyLayoutVersion();

			// We need to support the display of tree expanders in a cell.
			// 
			bool treeField = this.IsTreeViewExpander;
			if ( null != this._cachedCellValuePresenters && this._cachedCellValuePresenters.Count > 0 )
			{
				CellValuePresenter cvp = this._cachedCellValuePresenters.Pop();

				if ( treeField )
				{
					if ( cvp is TreeCellValuePresenter )
						return cvp;
				}
				else
				{
					if ( ! ( cvp is TreeCellValuePresenter ) )
						return cvp;
				}

				// If we didn't get the right type of cell value presenter then clear the
				// cache.
				// 
				this._cachedCellValuePresenters.Clear( );
			}

			if ( treeField )
				return new TreeCellValuePresenter( );
			else
				return new CellValuePresenter( );
		}

				#endregion // GetCellValuePresenter

                #region GetFieldSettingsStyleResolved

        internal Style GetFieldSettingsStyleResolved(Func<FieldSettings, Style> fieldSettingsGetter, Func<Field, Style> fieldGetter = null)
        {
            // First see if the Field has one
            Style style = fieldGetter != null ? fieldGetter(this) : null;

            if (style == null)
            {
                // Check FieldSettings
                if (null != this._settings)
                    style = fieldSettingsGetter(this._settings);

                if (style == null)
                {
                    FieldLayout fl = this.Owner;
                    if (null != fl)
                    {
                        // Get the Style from the FieldLayout if it has one
                        if (fl.HasFieldSettings)
                            style = fieldSettingsGetter(fl.FieldSettings);

                        if (style == null)
                        {
                            DataPresenterBase dataPresenter = fl.DataPresenter;

                            // Get the Style from the DataPresenter if it has one
                            if (dataPresenter != null && dataPresenter.HasFieldSettings)
                                style = fieldSettingsGetter(dataPresenter.FieldSettings);
                        }
                    }
                }
            }

            return style;
        }

                #endregion //GetFieldSettingsStyleResolved

                #region GetIsEditingAllowed

		internal bool GetIsEditingAllowed( DataRecord record )
		{
			if ( null == record )
				return false;

			return record.GetIsEditingAllowed( this );
		}

                #endregion // GetIsEditingAllowed

		#endregion //Internal Methods

		#endregion //Methods

        #region Properties

			#region Protected Properties

				#region ExpandEnumerablesByDefault

		/// <summary>
		/// Returns whether enumerable values are expanded by default.
		/// </summary>
		protected virtual bool ExpandEnumerablesByDefault
		{
			get { return true; }
		}

				#endregion // ExpandEnumerablesByDefault

			#endregion // Protected Properties

            #region Internal Properties

                #region AllowUnGrouping

        internal override bool AllowUnGrouping
        {
            get
            {	
				bool? allow = null;

                if ( null != this._settings )
					allow = this._settings.AllowGroupBy;

				if ( allow.HasValue )
					return allow.Value;

                if ( null != this._owner )
					return this._owner.GetDefaultAllowGroupBy( this, this.IsPropertyDescriptorInitialized ? null : (bool?)true );

                return true;
            }
        }

                #endregion //AllowUnGrouping	

				#region AltBindingValueHolder
				
		internal ResolvedRecordFilterCollection.AlternatBindingValueHolder AltBindingValueHolder
		{
			get
			{
				if ( null == this._altBindingValueHolder )
				{
					if ( BindingType.UseNameBinding == this.BindingType )
						return null;

					this._altBindingValueHolder = ResolvedRecordFilterCollection.AlternatBindingValueHolder.Create( this, null );
				}

				return this._altBindingValueHolder;
			}
		}

				#endregion // AltBindingValueHolder

		#region CellContentAlignmentBinding

		internal Binding CellContentAlignmentBinding
		{
			get
			{
				if ( null == this._cellContentAlignmentBinding )
					this._cellContentAlignmentBinding = Utilities.CreateBindingObject( "CellContentAlignmentResolved", BindingMode.OneWay, this );

				return this._cellContentAlignmentBinding;
			}
		}
		#endregion //CellContentAlignmentBinding

		#region CellValuePresenterStyleResolved

		internal Style CellValuePresenterStyleResolved
		{
			get
			{
				return this.GetFieldSettingsStyleResolved(fs => 
                        {
							return fs.CellValuePresenterStyle;
						},
                        f => 
                        {
                            return f.CellValuePresenterStyle;
                        });
			}
		}
		#endregion //CellValuePresenterStyleResolved

				#region DataTypeUnderlying

		internal Type DataTypeUnderlying
		{
			get
			{
				return this._cachedDataTypeUnderlying;
			}
		}

				#endregion // DataTypeUnderlying

		#region EditAsTypeResolvedUnderlying
		internal Type EditAsTypeResolvedUnderlying
		{
			get 
			{
				if ( null == this._cachedEditAsTypeResolvedUnderlying )
					this._cachedEditAsTypeResolvedUnderlying = CoreUtilities.GetUnderlyingType( this.EditAsTypeResolved );

				return this._cachedEditAsTypeResolvedUnderlying;
			}
		}
		#endregion //EditAsTypeResolvedUnderlying
  
		#region EditorStyleResolved

		internal Style EditorStyleResolved
		{
			get
			{
				return this.GetFieldSettingsStyleResolved(fs => 
                        {
							return fs.EditorStyle;
						},
                        f => 
                        {
                            return f.EditorStyle;
                        });
			}
		}

		#endregion //EditorStyleResolved

		#region HasValidBinding

		internal virtual bool HasValidBinding
		{
			get
			{
				return
					BindingType.UseNameBinding == this._cachedBindingType ||
					(BindingType.UseAlternateBinding == this._cachedBindingType && this.AlternateBinding != null);
			}
		}
		#endregion //HasValidBinding

				#region IsAutoEditModeEnabledResolved

		internal bool IsAutoEditModeEnabledResolved
		{
			get
			{
				return (bool)this.GetResolvedValue<bool?>( FieldSettings.IsAutoEditModeEnabledProperty, null, false);
			}
		}

				#endregion // IsAutoEditModeEnabledResolved

				#region ExcelStyleFilterUniqueValueComparer

		internal IEqualityComparer ExcelStyleFilterUniqueValueComparer
		{
			get
			{
				if ( FieldSortComparisonType.CaseInsensitive != this.FilterStringComparisonTypeResolved
					|| this.DataType != typeof( string ) )
					return null;

				return new StringCellValueEqualityComparer( StringComparer.CurrentCultureIgnoreCase );
			}
		}

				#endregion // ExcelStyleFilterUniqueValueComparer

		#region FilterEditAsTypeResolved
		internal Type FilterEditAsTypeResolved
		{
			get
			{
				switch ( this.FilterOperandUITypeResolved )
				{
					case FilterOperandUIType.Combo:
					case FilterOperandUIType.DropDownList:
					case FilterOperandUIType.ExcelStyle:
						return typeof(object);

					case FilterOperandUIType.UseFieldEditor:
						return this.EditAsTypeResolved;

					default:
						return typeof(string);
				}
			}
		}
		#endregion //FilterEditAsTypeResolved

		#region FilterEditorTypeResolved
		internal Type FilterEditorTypeResolved
		{
			get
			{
				switch ( this.FilterOperandUITypeResolved )
				{
					case FilterOperandUIType.Combo:
					case FilterOperandUIType.DropDownList:
						return typeof( Infragistics.Windows.Editors.XamComboEditor );

					case FilterOperandUIType.UseFieldEditor:
						return this.EditorTypeResolved;

					default:
						return typeof( Infragistics.Windows.Editors.XamTextEditor );
				}
			}
		}
		#endregion //FilterEditorTypeResolved

		#region FilterLabelIconDropDownTypeResolved
		
		internal FilterLabelIconDropDownType FilterLabelIconDropDownTypeResolved
		{
			get
			{
				return this.GetResolvedValue( FieldSettings.FilterLabelIconDropDownTypeProperty,
					FilterLabelIconDropDownType.Default, FilterLabelIconDropDownType.SingleSelect );
			}
		}

		#endregion // FilterLabelIconDropDownTypeResolved

		#region HasCellBindings
		internal bool HasCellBindings
		{
			get
			{
				return null != this._cellBindings && this._cellBindings.Count > 0;
			}
		}
		#endregion //HasCellBindings

		#region HasCvpBindings

		internal bool HasCvpBindings
		{
			get
			{
				return null != this._cellBindings && this._cellBindings.CvpBindingCount > 0;
			}
		}

		#endregion //HasCvpBindings

		#region HasCellEditorBindings
		internal bool HasCellEditorBindings
		{
			get
			{
				return null != this._cellBindings && this._cellBindings.EditorBindingCount > 0;
			}
		}
		#endregion //HasCellEditorBindings

        #region HasCellValuePresenterStyleSelector

        internal bool HasCellValuePresenterStyleSelector
        {
            get { return this._hasCellValuePresenterStyleSelector; }
        }

        #endregion //HasCellValuePresenterStyleSelector

        #region HasEditorStyleSelector
        internal bool HasEditorStyleSelector
        {
            get { return this._hasEditorStyleSelector; }
        }
        #endregion //HasEditorStyleSelector

				#region HasFormula

		internal bool HasFormula
		{
			get
			{
				return null != this._calculationSettings && false == string.IsNullOrEmpty( this._calculationSettings.Formula );
			}
		}

				#endregion // HasFormula

		#region IsSortableViaCollectionView
		internal bool IsSortableViaCollectionView
		{
			get
			{
				if (String.IsNullOrWhiteSpace(this.Name) || null == this._owner)
					return false;

				return this._owner.HasComparablePropertyDecsciptor( this );
			}
		}
		#endregion //IsSortableViaCollectionView

				#region IgnoreFieldVisibilityOverrides

		internal bool IgnoreFieldVisibilityOverrides
		{
			get { return this._ignoreFieldVisibilityOverrides; }
			set
			{
				if ( this._ignoreFieldVisibilityOverrides != value )
				{
					Visibility oldVis = this.VisibilityResolved;
					this._ignoreFieldVisibilityOverrides = value;

					if ( oldVis != this.VisibilityResolved )
					{
						if ( null != this._owner )
							this._owner.OnFieldVisibilityChanged( this );

						this.RaisePropertyChangedEvent( "VisibilityResolved" );
					}
				}
			}
		}

				#endregion // IgnoreFieldVisibilityOverrides

				#region IsBoundToRootProperty

		internal bool IsBoundToRootProperty
		{
			get { return this._isBoundToRootProperty; }
		}

				#endregion // IsBoundToRootProperty

				#region IsDataTypeExplicitySet

		internal bool IsDataTypeExplicitySet
		{
			get { return this._dataTypeExplicitySet; }
		}

				#endregion // IsDataTypeExplicitySet

				#region IsFieldMapped

		internal override bool IsFieldMapped
		{
			get { return null != this.MappedTreeField && this._mappedTreeField != Field._UnMappedField; }
		}

				#endregion // IsFieldMapped

                #region IsFieldMapped_NoVerify

        internal override bool IsFieldMapped_NoVerify
        {
            get { return null != this._mappedTreeField && this._mappedTreeField != Field._UnMappedField; }
        }

                #endregion // IsFieldMapped_NoVerify
    
				#region IsMergingCells

	internal bool IsMergingCells
	{
		get;
		set;
	}

				#endregion // IsMergingCells
	
                #region IsSortOrGroupBy

        internal bool IsSortOrGroupBy
        {
            get { return Controls.SortStatus.NotSorted != this.SortStatus || this.IsGroupBy; }
        }

                #endregion //IsSortOrGroupBy

		#region IsValid

		internal override bool IsValid
		{
			get { return this.Index >= 0; }
		}
		#endregion //IsValid

		#region IsTreeViewExpander
		internal bool IsTreeViewExpander
		{
			get
			{
				bool isTreeField = null != this._owner && this == this._owner.TreeField;

				if ( isTreeField != this._cachedIsTreeField )
					IsTreeField = isTreeField;

				return isTreeField;
			}
		}
		#endregion //IsTreeViewExpander

        #region LastFilterOperator
        internal ComparisonOperator? LastFilterOperator
        {
            get { return _lastFilterOperator; }
            set { _lastFilterOperator = value; }
        }
        #endregion //LastFilterOperator

		#region MergedCellEvaluationCriteriaResolved
		internal MergedCellEvaluationCriteria MergedCellEvaluationCriteriaResolved
		{
			get
			{
				MergedCellEvaluationCriteria value = this.MergedCellEvaluationCriteria;
				if ( value != MergedCellEvaluationCriteria.Default )
					return value;

				return this.GetResolvedValue<MergedCellEvaluationCriteria>( MergedCellEvaluationCriteriaProperty, MergedCellEvaluationCriteria.Default, MergedCellEvaluationCriteria.EditAsType );
			}
		}
		#endregion // MergedCellEvaluationCriteriaResolved

		#region MergedCellEvaluatorResolved

		internal IMergedCellEvaluator MergedCellEvaluatorResolved
		{
			get
			{
				IMergedCellEvaluator ret = this.MergedCellEvaluator;
				if ( null != ret )
					return ret;

				return this.GetResolvedValue<IMergedCellEvaluator>( MergedCellEvaluatorProperty, null, null );
			}
		}

		#endregion // MergedCellEvaluatorResolved

		#region MergedCellModeResolved

		internal MergedCellMode MergedCellModeResolved
		{
			get
			{
				// tree fields cannot be merged - 
				//
				if ( this.IsTreeViewExpander )
					return MergedCellMode.Never;

				MergedCellMode value = this.MergedCellMode;
                if (value == MergedCellMode.Default)
					value = this.GetResolvedValue<MergedCellMode>(MergedCellModeProperty, MergedCellMode.Default, MergedCellMode.Never);

                if (value != Infragistics.Windows.DataPresenter.MergedCellMode.Never)
                {
                    bool isHorizontal = this.Owner.IsHorizontal;
                    int totalCellCount = isHorizontal ? this.Owner.TotalColumnsGenerated : this.Owner.TotalRowsGenerated;

                    if (totalCellCount > 1)
                    {
                        if (_cellOverallPosition.HasValue)
                        {
                            int currentSpan = isHorizontal
                                  ? _cellOverallPosition.Value.ColumnSpan
                                  : _cellOverallPosition.Value.RowSpan;

                            // cells are only merged when the cell spans the entire section
                            if (currentSpan < totalCellCount)
                            {
                                return MergedCellMode.Never;
                            }
                        }
                    }
                }

				return value;
			}
		}

		#endregion // MergedCellModeResolved

				#region MappedTreeField

		internal override FieldItem MappedTreeField
		{
			get
			{
				// in order to keep it up to date (like if only order changed)
				if ( null != this._owner )
					this._owner.VerifyTreeMappings();

				return this._mappedTreeField;
			}
			set
			{
				if ( this._mappedTreeField != value )
				{
                    if (this.IsFieldMapped_NoVerify)
					{
						// remove from old reverse mapping 
						//
                        if (null != this._mappedTreeField._fieldsMappedToThisField && this._mappedTreeField._fieldsMappedToThisField.Contains(this))
							this._mappedTreeField._fieldsMappedToThisField.Remove( this );

						this._mappedTreeField.PropertyChanged -= this.OnMappedFieldPropertyChanged;
					}

					this._mappedTreeField = value as Field;

                    if (this.IsFieldMapped_NoVerify)
					{
						// add to new reverse mapping 
						//
						this._mappedTreeField.PropertyChanged += this.OnMappedFieldPropertyChanged;

						// keep the reverse reference
						//
						if ( null == this._mappedTreeField._fieldsMappedToThisField )
							this._mappedTreeField._fieldsMappedToThisField = new WeakList<Field>();

						this._mappedTreeField._fieldsMappedToThisField.Add( this );
				
						this.SetValue( IsFixedPropertyKey, this._mappedTreeField.IsFixed );
						this.SetValue( FixedButtonVisibilityPropertyKey, this._mappedTreeField.FixedButtonVisibility );
						this.SetValue( FixedLocationProperty, this._mappedTreeField.FixedLocation );
					}
					else
					{
						// Reset to the default values if we don't have a mapped field
						// set anymore
						this.ClearValue( IsFixedPropertyKey );
						this.ClearValue( FixedButtonVisibilityPropertyKey );
						this.ClearValue( FixedLocationProperty );
					}
				}
			}
		}

				#endregion // MappedTreeField

                #region MappedTreeField_NoVerify

        internal override FieldItem MappedTreeField_NoVerify
        {
            get { return this._mappedTreeField; }
        }

                #endregion // MappedTreeField_NoVerify

		#region NavigationIndex
		internal int NavigationIndex
		{
			get
			{
				// For updating unbound fields when we navigate over, we need the mapped field 
				// navigation positions as well.
				//
                if (this.IsFieldMapped)
                    return this._mappedTreeField.NavigationIndex;

				FieldLayout fl = this._owner;

				if ( null != this._owner && null != this._owner.StyleGenerator )
					this._navigationIndex = this._owner.StyleGenerator.GridFieldMap.GetNavigationIndex( this, this._navigationIndex );
				
				return this._navigationIndex;
			}
		}

		#endregion //NavigationIndex

		#region NavigationIndexCompressedCell

		internal int NavigationIndexCompressedCell
		{
			get
			{
                if (this.IsFieldMapped)
                    return this._mappedTreeField.NavigationIndexCompressedCell;

				FieldLayout fl = this._owner;
				
				// Use the template data record's navigator.
				//
				if ( null != this._owner && null != this._owner.TemplateDataRecordCache )
					this._navigationIndexCompressedCell = this._owner.TemplateDataRecordCache.CellFieldMap.GetNavigationIndex( this, this._navigationIndexCompressedCell );

				return _navigationIndexCompressedCell;
			}
		}

		#endregion //NavigationIndexCompressedCell

		#region NavigationIndexCompressedLabel

		internal int NavigationIndexCompressedLabel
		{
			get
			{
				// For updating unbound fields when we navigate over, we need the mapped field 
				// navigation positions as well
				//
                if (this.IsFieldMapped)
                    return this._mappedTreeField.NavigationIndexCompressedLabel;

				FieldLayout fl = this._owner;

				// Use the template data record's navigator.
				//
				if ( null != this._owner && null != this._owner.TemplateDataRecordCache )
					this._navigationIndexCompressedLabel = this._owner.TemplateDataRecordCache.LabelFieldMap.GetNavigationIndex( this, this._navigationIndexCompressedLabel );

				return _navigationIndexCompressedLabel;
			}
		}

		#endregion NavigationIndexCompressedLabel

		#region InternalVersion

		internal int InternalVersion
		{
			get { return (int) this.GetValue( Field.InternalVersionProperty ); }
			set { this.SetValue( Field.InternalVersionProperty, value ); }
		}

		#endregion //InternalVersion	

		#region IsEditAsTypeNumeric
		internal bool IsEditAsTypeNumeric
		{
			get
			{
				Type t = this.EditAsTypeResolved;
				t = CoreUtilities.GetUnderlyingType( t );
				return Utilities.IsNumericType( t );
			}
		}
		#endregion // IsEditAsTypeNumeric

				#region IsExpandableByDefault

		internal bool IsExpandableByDefault
		{
			get { return this._isExpandableByDefault; }
		}

				#endregion // IsExpandableByDefault

		#region IsPropertyDescriptorInitialized
		internal bool IsPropertyDescriptorInitialized
		{
			get { return this._isPropertyDescriptorInitialized; }
		}
		#endregion //IsPropertyDescriptorInitialized

				#region PropertyDescriptorVersion

		internal int PropertyDescriptorVersion
		{
			get { return this._propertyDescriptorVersion; }
		}

				#endregion // PropertyDescriptorVersion
    
				#region SupportDataErrorInfoResolved

		internal bool SupportDataErrorInfoResolved
		{
			get
			{
				if ( -1 == this._cachedSupportDataErrorInfoResolved )
				{
					bool? resolvedVal = this.GetResolvedValue<bool?>( FieldSettings.SupportDataErrorInfoProperty, null, null );
					this._cachedSupportDataErrorInfoResolved = null == resolvedVal ? 0 : (resolvedVal.Value ? 1 : 2);
				}

				if ( 0 != this._cachedSupportDataErrorInfoResolved )
					return 1 == this._cachedSupportDataErrorInfoResolved;

                FieldLayout fl = this._owner;
                if (fl != null) 
                {
                    SupportDataErrorInfo sdeiProp = fl.SupportDataErrorInfoResolvedDefault;

                    return SupportDataErrorInfo.CellsOnly == sdeiProp ||
                        SupportDataErrorInfo.RecordsAndCells == sdeiProp;
                }

				return false;
			}
		}

				#endregion // SupportDataErrorInfoResolved

				#region UnMappedField

		internal static Field UnMappedField
		{
			get
			{
				if ( null == Field._UnMappedField )
				{
					lock ( typeof( Field.DefaultValueMarker ) )
					{
						if ( null == Field._UnMappedField )
							Field._UnMappedField = new Field();
					}
				}

				return Field._UnMappedField;
			}
		}

				#endregion // UnMappedField
    
            #endregion //Internal Properties

			#region Private Properties

		#region ConverterCultureResolvedImpl

		private System.Globalization.CultureInfo ConverterCultureResolvedImpl
		{
			get
			{
				if ( this._converterCulture != null )
					return this._converterCulture;

				if ( null != this._owner )
				{					
					DataPresenterBase dp = this._owner.DataPresenter;

					if ( null != dp )
						return dp.DefaultConverterCulture;
				}
			
				return null;
			}
		}
		internal System.Globalization.CultureInfo ConverterUICultureResolvedImpl
		{
			get
			{
				if ( this._converterCulture != null )
					return this._converterCulture;
           
				if ( null != this._owner )
				{					
					DataPresenterBase dp = this._owner.DataPresenter;

					if ( null != dp )
						return dp.DefaultConverterUICulture;
				}
        
				return null;
			}
		}   
		#endregion //ConverterCultureResolvedImpl

			#region DefaultCellHeight

		private double DefaultCellHeight
		{
			get { return this.GetDefaultHeight( false ); }
		}

			#endregion // DefaultCellHeight

			#region DefaultCellWidth

		private double DefaultCellWidth
		{
			get { return this.GetDefaultWidth( false ); }
		}

			#endregion // DefaultCellWidth    

			#endregion //Private Properties

        #endregion //Properties
	}
}
