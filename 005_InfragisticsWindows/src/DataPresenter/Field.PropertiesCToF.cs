using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// An object used to describe a unique aspect of a data structure.
    /// </summary>
    partial class Field
    {
        #region CellMinWidthResolved

        /// <summary>
        /// Gets the resolved min width of the cell within this field.
        /// </summary>
        /// <seealso cref="CellMinWidth"/>
        /// <seealso cref="FieldSettings.CellMinWidth"/>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public double CellMinWidthResolved
        {
            get
            {
                double result = double.NaN;

				// the field overrides everything
				if (null != _settings)
				{
					result = _settings.CellMinWidth;

					if (!double.IsNaN(result))
						return result;
				}

				FieldLayout layout = this.Owner;

				if (null != layout)
				{
					// if we have a non-default fieldLayout setting associated with 
					// the field then we should use the value. We perform this check
					// because the fieldlayout can't tell the difference between a value
					// explicitly set on its FieldSettings and the one it got from
					// the presenter it was associated with at the time it was created.
					if (layout.HasFieldSettings)
					{
						result = layout.FieldSettings.CellMinWidth;

						// if the value was set use it
						if (!double.IsNaN(result))
							return result;
					}

					DataPresenterBase dataPresenter = layout.DataPresenter;
					if (null != dataPresenter && dataPresenter.HasFieldSettings)
					{
						result = dataPresenter.FieldSettings.CellMinWidth;

						if (!double.IsNaN(result))
							return result;
					}
				}

                return 0.0;

            }
        }

        #endregion CellMinWidthResolved
 
        #region CellValuePresenterStyle

        private static void OnCellValuePresenterStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field item = target as Field;
            item._cachedCellValuePresenterStyle = e.NewValue as Style;
			Field.ProcessResolvedFieldPropertyChanged(item, e);
        }

        /// <summary>
        /// Gets/sets the Style that will be used for the CellValuePresenter for cells in this field.
        /// </summary>
		/// <seealso cref="CellValuePresenterStyleProperty"/>
        [Bindable(true),]
        public Style CellValuePresenterStyle
        {
            get
            {
				return _cachedCellValuePresenterStyle;
            }
            set
            {
                this.SetValue(CellValuePresenterStyleProperty, value);
            }
        }

        #endregion CellValuePresenterStyle

		#region CellWidth properties

		#region CellWidthResolved

        /// <summary>
        /// Gets the resolved width of the cell within this field. This property always returns a pixel based width. If this
        /// is being used within a TemplateDataRecord and the width is Auto then a measurement will be made against the template
        /// as if it wasn't constrained.
        /// </summary>
        /// <seealso cref="CellWidth"/>
        /// <seealso cref="FieldSettings.CellWidth"/>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public double CellWidthResolved
		{
			get
			{
				if (null != _owner)
				{
					Size size = VirtualizingDataRecordCellPanel.GetTemplateItemSize(this, false);

					double cellMaxWidthResolved = this.CellMaxWidthResolved;

					if (false == double.IsNaN(cellMaxWidthResolved))
					{
						// Make sure the width doesn't exceed the max width.
						if (size.Width > cellMaxWidthResolved)
							size.Width = cellMaxWidthResolved;
					}

					return size.Width;
				}

                return this.CellWidthResolvedInternal;
			}
		} 

		#endregion CellWidthResolved

		#region CellWidthResolvedInternal

		internal double CellWidthResolvedInternal
		{
			get
			{
				double value = this.GetCellWidthResolvedHelper(false);

				// Is value known?
				if (false == double.IsNaN(value))
					return value;

				if (this.CellPositionInternal.ColumnSpan > 1)
					return double.NaN;

				FieldLayout layout = this.Owner;

				// Do we have to measure the elements?
				bool doMeasure;

				if (null == layout)
					doMeasure = true;
				else if (false == layout.IsHorizontal)
					doMeasure = false;
				else
					doMeasure = layout.IsDataRecordSizedToContent;

				if (doMeasure)
					return double.NaN;

				value = this.GetLabelWidthResolvedHelper(false, false);

				// Is value known?
				if (false == double.IsNaN(value))
					return value;

				return this.DefaultCellWidth;
			}
		} 
		#endregion //CellWidthResolvedInternal

		#region GetCellWidthResolvedHelper
		internal override double GetCellWidthResolvedHelper(bool provideDefault)
		{
			// If the field is resized, use that size.
			FieldSize resizeSize = this.GetResizeSize(false, true);

			if (resizeSize.HasExplicitSize)
			{
				ViewBase currentView = GridUtilities.GetView(this);

				System.Windows.Controls.Orientation viewOrientation = currentView != null ? currentView.LogicalOrientation : System.Windows.Controls.Orientation.Vertical;

				// In horizontal views, only resize the width of fields when the field layout uses a synchronized data record sizing. If the
				// field layout isn't sycnhonized, the height of the field could change but the width should be determined by the settings.
				if (System.Windows.Controls.Orientation.Vertical == viewOrientation || (_owner != null && _owner.DataRecordSizingModeResolved == DataRecordSizingMode.SizableSynchronized))
					return resizeSize.Value;
			}

			FieldLength width = this.GetWidthOrHeight(true);

			Debug.Assert(false == width.IsEmpty);

			// If the width is an actual pixel length, use it.
			if (width.IsAbsolute)
				return width.Value;

			// If the width is one of the Auto or Syncronized modes, use the size of the cell in autosize mode. This size was 
			// recorded the last time the parent field layout measured the cells for the various auto modes.
			if (width.IsAnyAuto && resizeSize.HasAutoModeSize)
				return resizeSize.Value;

			double value = double.NaN;

			if (null != _settings)
			{
				value = _settings.CellWidth;

				if (!double.IsNaN(value))
					return value;
			}

			FieldLayout layout = this.Owner;

			if (null != layout)
			{
				// if we have a non-default fieldLayout setting associated with 
				// the field then we should use the value. We perform this check
				// because the fieldlayout can't tell the difference between a value
				// explicitly set on its FieldSettings and the one it got from
				// the presenter it was associated with at the time it was created.
				if (layout.HasFieldSettings)
				{
					value = layout.FieldSettings.CellWidth;

					// if the value was set use it
					if (!double.IsNaN(value))
						return value;
				}

				DataPresenterBase dataPresenter = layout.DataPresenter;
				if (null != dataPresenter && dataPresenter.HasFieldSettings)
				{
					value = dataPresenter.FieldSettings.CellWidth;

					if (!double.IsNaN(value))
						return value;
				}
			}

			// return the result
			if (provideDefault)
			{
				return this.DefaultCellWidth;
			}
				return double.NaN;
		}
		#endregion //GetCellWidthResolvedHelper

		#endregion // CellWidth properties

		#region CollapseWhenEmptyResolved

        /// <summary>
        /// Gets the resolved CollapseWhenEmpty option of this field.
        /// </summary>
		/// <seealso cref="CellVisibilityWhenGroupedResolved"/>
		/// <seealso cref="FieldSettings.CollapseWhenEmpty"/>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
		public bool CollapseWhenEmptyResolved
		{
			get
			{
				return GetResolvedValue<bool?>( FieldSettings.CollapseWhenEmptyProperty, null, true ).Value;
			}
		}

		#endregion CollapseWhenEmptyResolved 

		#region Converter/ConverterParameter properties

		#region Converter
		/// <summary>
        /// Identifies the <see cref="Converter"/> dependency property
        /// </summary>
        /// <seealso cref="Converter"/>
        public static readonly DependencyProperty ConverterProperty = DependencyProperty.Register("Converter", typeof(System.Windows.Data.IValueConverter), typeof(Field), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(Field.OnConverterChanged)));

        private static void OnConverterChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field item = target as Field;
            if (item != null)
            {
                item._converter = e.NewValue as System.Windows.Data.IValueConverter;
				item._altBindingValueHolder = null;

				// Notify the field layout that the converter changed.
				if (item.DataPresenter != null)
					item._owner.OnFieldConverterChanged( item );
            }
        }	    

		/// <summary>
        /// Gets/sets the IValueConverter used for the field.
        /// </summary>
        [Bindable(true),]
        public System.Windows.Data.IValueConverter Converter
        {
            get
            {
                return _converter;
            }
            set
            {
                this.SetValue(ConverterProperty, value);
            }
        }	
		#endregion //Converter	

		#region ConverterCulture

		/// <summary>
        /// Identifies the <see cref="ConverterCulture"/> dependency property
        /// </summary>
        /// <seealso cref="ConverterCulture"/>
        public static readonly DependencyProperty ConverterCultureProperty = DependencyProperty.Register("ConverterCulture", typeof(System.Globalization.CultureInfo), typeof(Field), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(Field.OnConverterCultureChanged)));

        private static void OnConverterCultureChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field item = target as Field;
            if (item != null)
            {
                item._converterCulture = e.NewValue as System.Globalization.CultureInfo;
				item._altBindingValueHolder = null;
				item._cachedCellTextConverterInfo = null;

				if (item.DataPresenter != null)
				{
					// Recompute the cached resolved value to keep things like filter editors up to date.
					System.Globalization.CultureInfo converterCulture = item.ConverterCultureResolved;
					item._owner.OnFieldConverterChanged( item );
				}
            }
        }

		/// <summary>
        /// Gets/sets the culture that will be used by the converter.
        /// </summary>
        [Bindable(true),]
        [TypeConverter( typeof( CultureInfoIetfLanguageTagConverter ) )]
        public System.Globalization.CultureInfo ConverterCulture
        {
            get
            {
                return _converterCulture;
            }
            set
            {
                this.SetValue(ConverterCultureProperty, value);
            }
        } 
		#endregion //ConverterCulture

		#region ConverterCultureResolved

		/// <summary>
        /// Gets the ConverterCulture used by the FieldLayout or default.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Globalization.CultureInfo ConverterCultureResolved
        {
            get
            {
                System.Globalization.CultureInfo converterCulture = this.ConverterCultureResolvedImpl;
                if (converterCulture != _converterCultureResolved)
                {
					_altBindingValueHolder = null;

					bool hadOldValue = _converterCultureResolved != null;
					_converterCultureResolved = converterCulture;

					// Raise the change notification only if there was a previous value.
					if (hadOldValue)
						this.RaisePropertyChangedEvent("ConverterCultureResolved");
                }

                return _converterCultureResolved;
            }
        } 
		#endregion //ConverterCultureResolved

		#region ConverterParameter
		/// <summary>
        /// Identifies the <see cref="ConverterParameter"/> dependency property
        /// </summary>
        /// <seealso cref="ConverterParameter"/>
        public static readonly DependencyProperty ConverterParameterProperty = DependencyProperty.Register("ConverterParameter", typeof(object), typeof(Field), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(Field.OnConverterParameterChanged)));

        private static void OnConverterParameterChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field item = target as Field;
            if (item != null)
            {
                item._converterParameter = e.NewValue;

				// Notify the field layout that the converter parameter changed.
				if (item.DataPresenter != null)
					item._owner.OnFieldConverterChanged( item );
            }
        }	    

		/// <summary>
        /// Gets/sets the parameter passed to the converter of the field.
        /// </summary>
        [Bindable(true),]
        [Localizability(LocalizationCategory.NeverLocalize)]
        [Browsable(false)]
        public object ConverterParameter
        {
            get
            {
                return _converterParameter;
            }
            set
            {
                this.SetValue(ConverterParameterProperty, value);
            }
        } 
		#endregion //ConverterParameter

		#endregion Converter/ConverterParameter properties

		#region DataContext

        private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field item = target as Field;

            // if there are field binding do not update the owners
            if (null != item._settings && item._settings.HasFieldBinding)
            {
                item._settings.SetCurrentValue(DataContextProperty, e.NewValue);
            }
        }

		/// <summary>
		/// Gets/sets the data source of the field.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizability(LocalizationCategory.NeverLocalize)]
		public object DataContext
		{
			get
			{
				return GetValue( DataContextProperty );
			}
			set
			{
				this.SetValue(DataContextProperty, value);
			}
		}
		#endregion //DataContext

		#region DataItemUpdateTriggerResolved

		/// <summary>
		/// Returns the resolved update/source trigger
		/// </summary>
		public DataItemUpdateTrigger DataItemUpdateTriggerResolved
		{
			get
			{
				// field
				if ( null != _settings )
				{
					DataItemUpdateTrigger value = _settings.DataItemUpdateTrigger;

					if ( default(DataItemUpdateTrigger) != value )
						return value;
				}

				// owner
				FieldLayout fl = this._owner;

				if ( null != fl )
				{
					var flSettings = fl.FieldSettingsIfAllocated;

					if ( null != flSettings )
					{
						var value = flSettings.DataItemUpdateTrigger;

						if ( default(DataItemUpdateTrigger) != value )
							return value;
					}

					// datapresenter
					var dp = fl.DataPresenter;

					flSettings = ( null != dp ) 
							   ?  dp.FieldSettingsIfAllocated 
							   : null;

					if ( null != flSettings )
					{
						var value = flSettings.DataItemUpdateTrigger;

						if ( default(DataItemUpdateTrigger) != value )
							return value;
					}
				}

				// defaults
				return DataItemUpdateTrigger.OnLeaveCell;
			}
		}

		#endregion //DataItemUpdateTriggerResolved

		#region DataType

		#region Common

		#region OnValidateDataType

		private static bool OnValidateDataType( object value )
		{
			var type = value as Type;

			return ( null != type );
		}
		#endregion //OnValidateDataType

		#region ShouldSerializeDataType

		/// <summary>
		/// Indicates whether or not the <see cref="DataType"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="DataType"/> property should be persisted in code gen; otherwise false.</returns>
		/// <remarks>
		/// <para class="body">
		/// This method is automatically called at design-time by 
		/// the code serialization engine to determine if the property 
		/// should be persisted. To control serializability of a property, 
		/// add (or remove) the ShouldSerialize&lt;PropertyName /&gt; whose 
		/// sole function is to determine if the property should be persisted. 
		/// Note: making this method private will cause the code serializer to ignore it.
		/// </para>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeDataType()
		{
			object defaultValue = DataTypeProperty.GetMetadata( this ).DefaultValue;

			return (   _dataTypeExplicitySet 
					&& _cachedDataType != defaultValue as Type );
		}

		#endregion //ShouldSerializeDataType	

		#endregion //Common	

		#region DataType property

		/// <summary>
		/// Gets/sets the data type of the values in this field.
		/// </summary>
		/// <seealso cref="DataTypeProperty"/>
		[Bindable(true)]
		public Type DataType
		{
			get
			{
				return _cachedDataType;
			}
			set
			{
				this.SetValue(DataTypeProperty, value);
			}
		}

		#endregion //DataType property
    
		#endregion //DataType

		#region DataValueChangedHistoryLimitResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="FieldSettings.DataValueChangedHistoryLimitProperty"/>
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly(true)]
		public int DataValueChangedHistoryLimitResolved
		{
			get
			{
				if ( null == _cachedDataValueChangedHistoryLimitResolved )
				{
					this._cachedDataValueChangedHistoryLimitResolved = this.GetResolvedValue<int?>( FieldSettings.DataValueChangedHistoryLimitProperty, null, 1 );
				}

				return _cachedDataValueChangedHistoryLimitResolved.Value;
			}
		}

		#endregion //DataValueChangedHistoryLimitResolved

		#region DataValueChangedNotificationsActiveResolved
		
		/// <summary>
		/// Gets the resolved value of the <see cref="FieldSettings.DataValueChangedNotificationsActiveProperty"/>
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly(true)]
		public bool DataValueChangedNotificationsActiveResolved
		{
			get
			{
				if ( null == _cachedDataValueChangedNotificationsActiveResolved )
				{
					this._cachedDataValueChangedNotificationsActiveResolved = this.GetResolvedValue<bool?>( FieldSettings.DataValueChangedNotificationsActiveProperty, null, false );
				}

				return _cachedDataValueChangedNotificationsActiveResolved.Value;
			}
		}

		#endregion //DataValueChangedNotificationsActiveResolved

		#region DataValueChangedScopeResolved
		/// <summary>
		/// Gets the resolved value of the <see cref="FieldSettings.DataValueChangedScopeProperty"/>
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly(true)]
		public DataValueChangedScope DataValueChangedScopeResolved
		{
			get
			{
				if ( null == _cachedDataValueChangedScopeResolved )
				{
					this._cachedDataValueChangedScopeResolved = this.GetResolvedValue( FieldSettings.DataValueChangedScopeProperty, DataValueChangedScope.Default, DataValueChangedScope.OnlyRecordsInView );
				}

				return _cachedDataValueChangedScopeResolved.Value;
			}
		}


		#endregion //DataValueChangedScopeResolved
    
		#region DefaultEditorType

		/// <summary>
		/// Identifies the default editor type for this data type. This is a virtual and is used when no editor type is explicitly specified.
		/// </summary>
		protected virtual Type DefaultEditorType
		{
			get { return null; }
		}

		#endregion //DefaultEditorType

		#region DefaultEditAsType
		/// <summary>
		/// Identifies the default type that should be used for editing. This is a virtual and is used when no editor asType is explicitly specified, and no editor type is explicitly specified.
		/// </summary>
		protected virtual Type DefaultEditAsType
		{
			get { return null; }
		}

		#endregion //DefaultEditAsType

		#region DisallowModificationViaClipboard
		/// <summary>
		/// Identifies the <see cref="DisallowModificationViaClipboard"/> dependency property
		/// </summary>
		/// <seealso cref="DisallowModificationViaClipboard"/>
		public static readonly DependencyProperty DisallowModificationViaClipboardProperty = DependencyProperty.Register("DisallowModificationViaClipboard", typeof(bool), typeof(Field), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// True if the Clipboard operations are not allowed to modify this field's value.
		/// </summary>
		[Bindable(true)]
		public bool DisallowModificationViaClipboard
		{
			get
			{
				return (bool)this.GetValue(DisallowModificationViaClipboardProperty);
			}
			set
			{
				this.SetValue(DisallowModificationViaClipboardProperty, value);
			}
		}
		#endregion //DisallowModificationViaClipboard

		#region EditorStyle

		/// <summary>
		/// Gets/sets the Style that will be used for the cells in this field.
		/// </summary>
		[Description("Description")]
		[Category("Behavior")]
		public Style EditorStyle
		{
			get
			{
				return (Style)this.GetValue(EditorStyleProperty);
			}
			set
			{
				this.SetValue(EditorStyleProperty, value);
			}
		}
		#endregion //EditorStyle

		#region EditorType

		/// <summary>
		/// Gets/sets the FieldEditType that will be used for the cellss in this field.
		/// </summary>
		[Description("Description")]
		[Category("Behavior")]
		public Type EditorType
		{
			get
			{
                return (Type)this.GetValue(EditorTypeProperty);
			}
			set
			{
				this.SetValue(EditorTypeProperty, value);
			}
		}
		#endregion //EditorType

		#region EditorTypeResolved
		/// <summary>
		/// Gets the resolved type of a field editor that will be displayed in the cells of this field.
		/// </summary>
		/// <seealso cref="EditorType"/>
		/// <seealso cref="EditorTypeProperty"/>
		/// <seealso cref="FieldSettings.EditorType"/>
		[Browsable(false)]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public Type EditorTypeResolved
		{
			get
			{
				Type result = null;

				// Get it from the EditorType
				result = this.EditorType;

				// final check?
				if (null != result)
				{
					return result;
				}

				// Get it from the FieldSettings
				if (null != _settings)
				{
					result = _settings.EditorType;
				}

				// final check?
				if (null != result)
				{
					return result;
				}

				// Do we have a FieldLayout?
				if (null != _owner)
				{
					if (_owner.HasFieldSettings)
						result = _owner.FieldSettings.EditorType;

					if (null != result)
					{
						return result;
					}

					// Do we have a Datapresenter?
					DataPresenterBase dataPresenter = _owner.DataPresenter;
					if (null != dataPresenter && dataPresenter.HasFieldSettings)
					{
						// Get it from the DataPresenter
						result = dataPresenter.FieldSettings.EditorType;
					}

					if (null != result)
					{
						return result;
					}
				}

				// the default editor type
				result = this.DefaultEditorType;
				if (null != result)
				{
					return result;
				}

				// base it off the edit as type
				Type asType = this.EditAsTypeResolved;

				if (null == asType)
					return null;

				return Infragistics.Windows.Editors.ValueEditor.GetDefaultEditorForType(asType);
			}
		}

		#endregion //EditorTypeResolved

		#region EditAsType

		/// <summary>
		/// Gets/sets the data that will be used for editing cells in this field.
		/// </summary>
		[Description("Description")]
		[Category("Behavior")]
		public Type EditAsType
		{
			get
			{
				return (Type)this.GetValue(EditAsTypeProperty);
			}
			set
			{
				this.SetValue(EditAsTypeProperty, value);
			}
		}
		#endregion //EditAsType

		#region EditAsTypeResolved
		/// <summary>
		/// Gets the resolved type that will be used for editing cells in this field.
		/// </summary>
		/// <seealso cref="EditAsType"/>
		/// <seealso cref="EditAsTypeProperty"/>
		/// <seealso cref="FieldSettings.EditAsType"/>
		[Browsable(false)]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public Type EditAsTypeResolved
		{
			get
			{
                if (_cachedEditAsTypeResolved == null)
                    _cachedEditAsTypeResolved = this.GetEditAsTypeResolvedInternal();
                
                return _cachedEditAsTypeResolved;
			}
		}

        private Type GetEditAsTypeResolvedInternal()
        {
			Type result = null;

			result = this.EditAsType;
			if (null != result)
				return result;

			// Get it from the FieldSettings
			if (null != _settings)
			{
				result = _settings.EditAsType;
			}

			if (null == result && null != _owner)
			{
				// From the owner FieldLayout
				if (_owner.HasFieldSettings)
					result = _owner.FieldSettings.EditAsType;

				if (null == result)
				{
					// From the owner FieldLayout's DataPresenter
					DataPresenterBase dataPresenter = _owner.DataPresenter;
					if (null != dataPresenter && dataPresenter.HasFieldSettings)
					{
						result = dataPresenter.FieldSettings.EditAsType;
					}
				}
			}

			if (result == null)
				result = DefaultEditAsType;

			if (null != result)
				return result;

			// string default
			if (null == result)
			{
				result = this.DataType as Type;
			}
			if (null == result)
			{
				result = typeof(System.String);
			}
			return result;
        }
		#endregion //EditAsTypeResolved

		#region CellVisibilityWhenGroupedResolved

		/// <summary>
		/// Gets the resolved visibility of this field within cells in a record which has been displayed in a group by record.
		/// </summary>
		public Visibility CellVisibilityWhenGroupedResolved
		{
			get
			{
				if ( _ignoreFieldVisibilityOverrides)
					return Visibility.Visible;

				// Get it from the FieldSettings
				Nullable<Visibility> value = null;
				if (null != _settings)
				{
					value = _settings.CellVisibilityWhenGrouped;
				}

				// final check?
				if (false == value.HasValue && null != _owner)
				{
					// Get it from the FieldLayout
					if (this._owner.HasFieldSettings)
						value = this._owner.FieldSettings.CellVisibilityWhenGrouped;

					if (null == value)
					{
						// Get it form the DataPresenter
						if (null != _owner.DataPresenter && _owner.DataPresenter.HasFieldSettings)
						{
							value = _owner.DataPresenter.FieldSettings.CellVisibilityWhenGrouped;
						}
					}
				}

				return value.GetValueOrDefault();
			}
		}

		#endregion //CellVisibilityWhenGroupedResolved

		#region EditModeBehaviorOnDataUpdateResolved
		/// <summary>
		/// Gets the resolved value of the FieldSettings.EditModeBehaviorOnDataUpdate.
		/// </summary>
		public EditModeBehaviorOnDataUpdate EditModeBehaviorOnDataUpdateResolved
		{
			get
			{
				return this.GetResolvedValue<EditModeBehaviorOnDataUpdate>( FieldSettings.EditModeBehaviorOnDataUpdateProperty, EditModeBehaviorOnDataUpdate.Default, EditModeBehaviorOnDataUpdate.UpdateEditValue );
			}
		}
		#endregion //EditModeBehaviorOnDataUpdateResolved

		#region ExcelStyleFilterSearchOperatorResolved
		/// <summary>
		/// Gets the resolved search condition logic used when multiple items are selected in the filter drop down.
		/// </summary>
		public ExcelStyleFilterSearchOperator ExcelStyleFilterSearchOperatorResolved
		{
			get
			{
				return this.GetResolvedValue<ExcelStyleFilterSearchOperator>( FieldSettings.ExcelStyleFilterSearchOperatorProperty, ExcelStyleFilterSearchOperator.Default, ExcelStyleFilterSearchOperator.Like );
			}
		}
		#endregion //ExcelStyleFilterSearchOperatorResolved

		#region ExpandableFieldRecordExpansionModeResolved
		
		/// <summary>
		/// Returns the resolved value of the ExpandableFieldRecordExpansionMode
		/// </summary>
		[Browsable(false)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public ExpandableFieldRecordExpansionMode ExpandableFieldRecordExpansionModeResolved
		{
			get
			{
				// Always expand in tree views.
				//
				if ( this._owner != null &&
					this._owner.IsTreeView )
					return ExpandableFieldRecordExpansionMode.ExpandAlways;

				ExpandableFieldRecordExpansionMode val = ExpandableFieldRecordExpansionMode.Default;

				//	Evaluate settings.
				//
				if ( null != _settings )
					val = _settings.ExpandableFieldRecordExpansionMode;

				if ( val != ExpandableFieldRecordExpansionMode.Default )
					return val;

				if ( null != _owner )
					return _owner.GetDefaultExpandableFieldRecordExpansionMode( this );

				return ExpandableFieldRecordExpansionMode.ShowExpansionIndicatorIfSiblingsExist;
			}
		}

		#endregion //ExpandableFieldRecordExpansionModeResolved	
    
		#region ExpandableFieldRecordHeaderDisplayModeResolved
		
		/// <summary>
		/// Returns the resolved value of the ExpandableFieldRecordHeaderDisplayMode
		/// </summary>
		[Browsable(false)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public ExpandableFieldRecordHeaderDisplayMode ExpandableFieldRecordHeaderDisplayModeResolved
		{
			get
			{
				// Never display field headers in tree view style data presenters.
				//
				if ( this._owner != null &&
					this._owner.IsTreeView )
					return ExpandableFieldRecordHeaderDisplayMode.NeverDisplayHeader;

				ExpandableFieldRecordHeaderDisplayMode val = ExpandableFieldRecordHeaderDisplayMode.Default;

				if ( null != _settings )
					val = _settings.ExpandableFieldRecordHeaderDisplayMode;

				if ( val != ExpandableFieldRecordHeaderDisplayMode.Default )
					return val;

				if ( null != _owner )
					return _owner.GetDefaultExpandableFieldRecordHeaderDisplayMode( this );

				return ExpandableFieldRecordHeaderDisplayMode.AlwaysDisplayHeader;
			}
		}

		#endregion //ExpandableFieldRecordHeaderDisplayModeResolved

		#region ExpandGroupByRecordsByDefault

        private static void OnExpandGroupByRecordsByDefaultChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            Field item = target as Field;

            item._cachedExpandGroupByRecordsByDefault = (Nullable<bool>)e.NewValue;
        }

		/// <summary>
		/// Returns/sets whether groupby records related to this field will be expanded by default. This is just a default and the user can still toggle the expansion.
		/// </summary>
		[Bindable(true)]
        [TypeConverter( typeof( NullableBoolConverter ) )]
		public Nullable<bool> ExpandGroupByRecordsByDefault
		{
			get
			{
				return (Nullable<bool>)this.GetValue(ExpandGroupByRecordsByDefaultProperty);
			}
			set
			{
				this.SetValue(ExpandGroupByRecordsByDefaultProperty, value);
			}
		} 

        internal bool ExpandGroupByRecordsByDefaultResolved
        {
            get
            {
                if (false == _cachedExpandGroupByRecordsByDefault.HasValue)
                {
                    _cachedExpandGroupByRecordsByDefault = this.ExpandGroupByRecordsByDefault;

                    if (false == _cachedExpandGroupByRecordsByDefault.HasValue)
                    {
                        _cachedExpandGroupByRecordsByDefault = this.GetResolvedValue<bool?>(FieldSettings.ExpandGroupByRecordsByDefaultProperty, null, false).Value;
                    }
                }

                return _cachedExpandGroupByRecordsByDefault.Value;
            }
        }

        #endregion //ExpandGroupByRecordsByDefault

		#region Filter Properties

		#region FilterCellEditorStyleResolved
		/// <summary>
		/// Resolved filter cell editor style.
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public Style FilterCellEditorStyleResolved
		{
			get
			{
				if ( FilterOperandUIType.None == this.FilterOperandUITypeResolved )
				{
					return null;
				}

				Style style = null;
				if ( null != _settings )
				{
					style = this._settings.FilterCellEditorStyle;
				}
				if ( null != style )
				{
					return style;
				}
				if ( null != _owner )
				{
					if ( this._owner.HasFieldSettings )
						style = this._owner.FieldSettings.FilterCellEditorStyle;
					if ( null != style )
					{
						return style;
					}
					DataPresenterBase dp = _owner.DataPresenter;
					if ( null != dp && dp.HasFieldSettings )
					{
						style = _owner.DataPresenter.FieldSettings.FilterCellEditorStyle;
					}
					if ( null != style )
					{
						return style;
					}
				}

				if ( this.FilterOperandUITypeResolved == FilterOperandUIType.UseFieldEditor )
				{
					return this.EditorStyleResolved;
				}

				return null;
			}
		}

		#endregion //FilterCellEditorStyleResolved

		#region FilterCellValuePresenterStyleResolved

		/// <summary>
		/// Resolved filter cell value presenter style.
		/// </summary>
		[Browsable( false )]
		[Bindable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public Style FilterCellValuePresenterStyleResolved
		{
			get
			{
				Style style = null;
				if ( null != _settings )
				{
					style = this._settings.FilterCellValuePresenterStyle;
				}
				if ( null != style )
				{
					return style;
				}
				if ( null != _owner )
				{
					if ( this._owner.HasFieldSettings )
						style = this._owner.FieldSettings.FilterCellValuePresenterStyle;
					if ( null != style )
					{
						return style;
					}
					DataPresenterBase dp = _owner.DataPresenter;
					if ( null != dp && dp.HasFieldSettings )
					{
						style = _owner.DataPresenter.FieldSettings.FilterCellValuePresenterStyle;
					}
					if ( null != style )
					{
						return style;
					}
				}

				return null;
			}
		}

		#endregion //FilterCellValuePresenterStyleResolved

		#region FilterClearButtonVisibilityResolved

		/// <summary>
		/// Returns visibility for the Clear Filters button.
		/// </summary>
		public Visibility FilterClearButtonVisibilityResolved
		{
			get
			{
				Nullable<Visibility> resolved = null;

				// check if the Field's FieldSettings has FilterClearButtonVisibility
				if ( null != this._settings )
				{
					resolved = this._settings.FilterClearButtonVisibility;
					if ( resolved != null )
						return resolved.Value;
				}

				// check if the Field's owner FieldLayout's FieldSettings has the FilterClearButtonVisibility
				if ( null != this._owner )
				{
					FieldSettings fieldSettings = this._owner.FieldSettingsIfAllocated;
					if ( null != fieldSettings )
					{
						resolved = fieldSettings.FilterClearButtonVisibility;
						if ( resolved != null )
							return resolved.Value;
					}

					// check if the Field's owner FieldLayout's FieldSettings and DataPresenter FieldSettings have the FilterClearButtonVisibility
					DataPresenterBase dp = this._owner.DataPresenter;
					fieldSettings = null != dp ? dp.FieldSettingsIfAllocated : null;
					if ( null != fieldSettings )
					{
						resolved = fieldSettings.FilterClearButtonVisibility;

						if ( resolved != null )
							return resolved.Value;
					}

					// check wether the Field's owner FieldLayout has FilterClearButtonLocation set to FilterCell or RecordSelectorAndFilterCell
					FilterClearButtonLocation location = this._owner.FilterClearButtonLocationResolved;
					resolved = new Nullable<Visibility>( location == FilterClearButtonLocation.FilterCell || location == FilterClearButtonLocation.RecordSelectorAndFilterCell ? Visibility.Visible : Visibility.Collapsed );
				}

				if ( resolved == null )
					return Visibility.Visible;

				return resolved.Value;
			}
		}

		#endregion //FilterClearButtonVisibilityResolved

		#region FilterConditionOptimizationThresholdResolved
		/// <summary>
		/// Gets the resolved value of the FieldSettings.FilterConditionOptimizationThreshold property.
		/// </summary>
		public int FilterConditionOptimizationThresholdResolved
		{
			get
			{
				return this.GetResolvedValue<int?>( FieldSettings.FilterConditionOptimizationThresholdProperty,
					null,
					this.FilterOperandUITypeResolved == FilterOperandUIType.ExcelStyle ? 2 : 3 ).Value;
			}
		}
		#endregion //FilterConditionOptimizationThresholdResolved

		#region FilterEvaluationTriggerResolved

		/// <summary>
		/// Resolves the FieldSettings.FilterEvaluationTrigger
		/// </summary>
		public FilterEvaluationTrigger FilterEvaluationTriggerResolved
		{
			get
			{
				// Field
				FilterEvaluationTrigger value;

				if ( null != _settings )
				{
					value = _settings.FilterEvaluationTrigger;

					if ( default( FilterEvaluationTrigger ) != value )
						return value;
				}

				// owner
				FieldLayout fl = this._owner;

				if ( null != fl )
				{
					var flSettings = fl.FieldSettingsIfAllocated;

					if ( null != flSettings )
					{
						value = flSettings.FilterEvaluationTrigger;

						if ( default( FilterEvaluationTrigger ) != value )
							return value;
					}

					// datapresenter
					var dp = fl.DataPresenter;

					flSettings = ( null != dp ) 
							   ?  dp.FieldSettingsIfAllocated 
							   : null;

					if ( null != flSettings )
					{
						value = flSettings.FilterEvaluationTrigger;

						if ( default( FilterEvaluationTrigger ) != value )
							return value;
					}
				}

				return FilterEvaluationTrigger.OnCellValueChange;
			}
		}

		#endregion //FilterEvaluationTriggerResolved

		#region FilterOperandUITypeResolved
		/// <summary>
		/// Determines how operands are provided to the filter operator during Row Filtering.
		/// </summary>
		public FilterOperandUIType FilterOperandUITypeResolved
		{
			get
			{
				if ( !this.AllowRecordFilteringResolved )
					return FilterOperandUIType.None;

				// from the field's field settings
				FilterOperandUIType value;

				if ( null != _settings )
				{
					value = _settings.FilterOperandUIType;

					if ( default( FilterOperandUIType ) != value )
						return value;
				}

				// owner
				FieldLayout fl = this._owner;

				if ( null != fl )
				{
					var flSettings = fl.FieldSettingsIfAllocated;

					if ( null != flSettings )
					{
						value = flSettings.FilterOperandUIType;

						if ( default( FilterOperandUIType ) != value )
							return value;
					}

					// datapresenter
					var dp = fl.DataPresenter;

					flSettings = ( null != dp ) 
							   ?  dp.FieldSettingsIfAllocated 
							   : null;

					if ( null != flSettings )
					{
						value = flSettings.FilterOperandUIType;

						if ( default( FilterOperandUIType ) != value )
							return value;
					}
				}

				this.VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperandUIType;
			}
		} 
		#endregion //FilterOperandUITypeResolved

		#region FilterOperatorDefaultValueResolved

		/// <summary>
		/// Resolves the default operator provided to the filter operator during Row Filtering.
		/// </summary>
		public Infragistics.Windows.Controls.ComparisonOperator FilterOperatorDefaultValueResolved
		{
			get
			{
				// from the field's field settings
				if ( null != _settings )
				{
                    Nullable <Infragistics.Windows.Controls.ComparisonOperator> value = this._settings.FilterOperatorDefaultValue;

					if ( null != value )
						return value.Value;
				}

				// owner
				FieldLayout fl = this._owner;

				if ( null != fl )
				{
					var flSettings = fl.FieldSettingsIfAllocated;

					if ( null != flSettings )
					{
						var value = flSettings.FilterOperatorDefaultValue;

						if ( null != value )
							return value.Value;
					}

					// datapresenter
					var dp = fl.DataPresenter;

					flSettings = ( null != dp ) 
							   ?  dp.FieldSettingsIfAllocated 
							   : null;

					if ( null != flSettings )
					{
						var value = flSettings.FilterOperatorDefaultValue;

						if ( null != value )
							return value.Value;
					}
				}

				this.VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperatorDefaultValue;
			}
		}

		#endregion //FilterOperatorDefaultValueResolved	
    
		#region FilterOperatorDropDownItemsResolved

		/// <summary>
		/// Resolves the operators that are displayed in the filter operator drop down.
		/// </summary>
		public Infragistics.Windows.Controls.ComparisonOperatorFlags FilterOperatorDropDownItemsResolved
		{
			get
			{
				// from the field's field settings
				if ( null != _settings )
				{
					Nullable<Infragistics.Windows.Controls.ComparisonOperatorFlags> value = this._settings.FilterOperatorDropDownItems;

					if ( null != value )
						return VerifyComparisonOperatorFlags( value.Value );
				}
				
				// owner
				FieldLayout fl = this._owner;

				if ( null != fl )
				{
					var fieldSettings = fl.FieldSettingsIfAllocated;

					if ( null != fieldSettings )
					{
						var value = fieldSettings.FilterOperatorDropDownItems;

						if ( null != value )
							return VerifyComparisonOperatorFlags( value.Value );
					}

					// datapresenter
					var dp = fl.DataPresenter;

					fieldSettings = dp != null
								? dp.FieldSettingsIfAllocated
								: null;

					if ( fieldSettings != null )
					{
						var value = fieldSettings.FilterOperatorDropDownItems;

						if ( null != value )
							return VerifyComparisonOperatorFlags( value.Value );
					}
				}

				this.VerifyRecordFilterRelatedCache();
				return VerifyComparisonOperatorFlags( _cachedDefaultFilterOperatorDropDownItems);
			}
		}

		#endregion //FilterOperatorDropDownItemsResolved
    
		#region FilterOperatorVisibilityResolved

		/// <summary>
		/// Resolves the Filter Operator visibility
		/// </summary>
		public Visibility FilterOperatorVisibilityResolved
		{
			get
			{
				this.VerifyRecordFilterRelatedCache();
				return this._cachedDefaultFilterOperatorVisibility;
			}
		}
		
		#endregion //FilterOperatorVisibilityResolved

		#endregion //Filter Properties
    }
}
