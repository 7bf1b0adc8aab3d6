/*
 * Resolves FieldLayout display and behavior settings, and supplies its identity values:
 * description, key and default-layout status. Most "Resolved" getters follow the same chain. They
 * check the layout's own settings in _settings first, then the presenter's field layout settings,
 * sometimes the current view's defaults, and finally fall back to a hard-coded value. A few
 * resolved values are cached in fields (nullable doubles, or a filter action kept at Inherit until
 * filled), so their resolution runs only when the cache is empty. Description and Key back
 * dependency properties whose current values are mirrored in the _cachedDescription and _cachedKey
 * fields. The getters read those fields instead of calling GetValue.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.Internal;
using System.Data;
using System.Xml;
using System.Windows.Threading;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Controls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
    #region FieldLayout Class

    /// <summary>
    /// An object that identifies a logical grouping of <see cref="Field"/> objects.
    /// </summary>
    /// <seealso cref="FieldLayoutSettings"/>
    /// <seealso cref="Field"/>
    /// <seealso cref="FieldCollection"/>
    /// <seealso cref="DataPresenterBase.FieldLayoutSettings"/>
    /// <seealso cref="DataPresenterBase.FieldLayouts"/>
    /// <seealso cref="ViewBase.FieldLayouts"/>
    /// <seealso cref="DataPresenterBase.DefaultFieldLayout"/>
    public partial class FieldLayout : DependencyObjectNotifier
    {
        #region Public Properties

        #region DataErrorDisplayModeResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public DataErrorDisplayMode DataErrorDisplayModeResolved
        {
            // Resolution order is the layout's own settings, then the presenter's settings, then
            // ErrorIcon; a level whose value is Default is skipped.
            get
            {
                if (null != _settings)
                {
                    // _settings may be null when nothing was set on this layout, so that level is
                    // bypassed entirely rather than allocated.
                    DataErrorDisplayMode localMode = _settings.DataErrorDisplayMode;
                    if (localMode != DataErrorDisplayMode.Default)
                        return localMode;
                }

                // FieldLayoutSettingsIfAllocated is used instead of FieldLayoutSettings; a null
                // result just skips the presenter level.
                FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                if (null != additionalSettings)
                {
                    DataErrorDisplayMode setting = additionalSettings.DataErrorDisplayMode;

                    if (setting != DataErrorDisplayMode.Default)
                        return setting;
                }

                // Reached when no level supplies a non-Default value, e.g. no local settings and
                // presenter settings left at Default.
                return DataErrorDisplayMode.ErrorIcon;
            }
        }
        #endregion //DataErrorDisplayModeResolved	

        #region DataPresenter

        /// <summary>
        /// Returns the presenter that this one is associated with
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public DataPresenterBase DataPresenter
        {
            // Every resolved property below treats a null value here as having no presenter-level
            // settings, view or presenter-specific rules.
            get { return _presenter; }
        }
        #endregion //DataPresenter	

        #region DataRecordChildIndentResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public double DataRecordChildIndentResolved
        {
            get
            {
                // The resolved indent is computed once and kept in the nullable cache; later reads
                // return the stored value until the cache is set back to null.
                if (!_cachedDataRecordChildIndentResolved.HasValue)
                {
                    // The same GetResolvedValue helper is used for the other indents and the
                    // header prefix properties. Here NaN is passed for both trailing arguments,
                    // where those calls pass an enum Default and a concrete value.
                    _cachedDataRecordChildIndentResolved = this.GetResolvedValue<double>(FieldLayoutSettings.DataRecordChildIndentProperty, double.NaN, double.NaN);
                }

                return _cachedDataRecordChildIndentResolved.Value;
            }
        }

        #endregion //DataRecordChildIndentResolved	
        
        #region DataRecordSizingModeResolved
        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Bindable(true)]
        public DataRecordSizingMode DataRecordSizingModeResolved
        {
            get
            {
                // Unlike most properties in this region, this chain has a third level: the current
                // view's DefaultDataRecordSizingMode.
                DataRecordSizingMode localMode;
                if (null != _settings)
                {
                    localMode = _settings.DataRecordSizingMode;
                    if (localMode != DataRecordSizingMode.Default)
                        return localMode;
                }

                DataPresenterBase presenter = _presenter;
                if (null != presenter)
                {
                    // HasFieldLayoutSettings is checked first so the presenter's
                    // FieldLayoutSettings object is only read when it exists.
                    if (presenter.HasFieldLayoutSettings)
                    {
                        localMode = presenter.FieldLayoutSettings.DataRecordSizingMode;
                        if (localMode != DataRecordSizingMode.Default)
                            return localMode;
                    }

                    // The view default is consulted only when a presenter is present, since the
                    // view is obtained from it.
                    ViewBase currentView = presenter.CurrentViewInternal;
                    if (null != currentView)
                    {
                        localMode = currentView.DefaultDataRecordSizingMode;
                        if (localMode != DataRecordSizingMode.Default)
                            return localMode;
                    }
                }

                // Used when the layout, the presenter and the view all report Default, or when
                // there is no presenter at all.
                return DataRecordSizingMode.SizedToContentAndFixed;
            }
        }
        #endregion //DataRecordSizingModeResolved	
        
        #region Description

        /// <summary>
        /// Coercion callback for DescriptionProperty. A non-empty string is kept as given. An empty
        /// or null string is replaced with the computed Description, so the property ends up
        /// holding the derived name.
        /// </summary>
        private static object CoerceDescription(DependencyObject target, object value)
        {
            FieldLayout fl = target as FieldLayout;

            // The cast assumes the incoming value is a string or null; string.IsNullOrEmpty treats
            // both null and "" as needing replacement.
            if (!string.IsNullOrEmpty((string)value))
                return value;

            // The setter stores the value in _cachedDescription before SetValue runs. An empty
            // value therefore makes the getter skip the cache and derive a name, e.g. from the
            // parent field's label.
            if (fl != null)
                return fl.Description;

            // Only reached when the target is not a FieldLayout, in which case the empty value
            // passes through unchanged.
            return value;
        }

        /// <summary>
        /// Gets/sets a value used to identify the this <see cref="FieldLayout"/> in the user interface. (Read/Write)
        /// </summary>
        /// <seealso cref="Key"/>
        [Bindable(true)]
        public string Description
        {
            get
            {
                // An explicitly set, non-empty description always wins; an empty cached string
                // falls through to the derived names below.
                if (_cachedDescription != null && _cachedDescription.Length > 0)
                    return _cachedDescription;

                // For a layout that belongs to a parent field, the field's label is used if it is
                // a non-empty string, otherwise the field's name. A label of another type (e.g. a
                // UI element) is ignored by the as-cast.
                Field field = this.ParentField;
                if (field != null)
                {
                    string text = field.Label as string;
                    if (text != null && text.Length > 0)
                        return text;

                    text = field.Name;
                    if (text != null && text.Length > 0)
                        return text;
                }

                // With no parent field name, the description is derived from the key; with no key
                // either, string.Empty is returned.
                if (_cachedKey != null)
                {
                    // Only the first weakly referenced provider is inspected. Its ToString is used
                    // only when that provider is the very same object as the key, compared by
                    // reference through the object casts.
                    if (_propertyDescriptorProviders != null && _propertyDescriptorProviders.Count > 0)
                    {
                        // GetWeakReferenceTargetSafe may yield null for a collected target, which
                        // the null check on wrapper below covers.
                        LayoutPropertyDescriptorProvider wrapper = CoreUtilities.GetWeakReferenceTargetSafe(_propertyDescriptorProviders[0]) as LayoutPropertyDescriptorProvider;

                        if (wrapper != null && wrapper.Provider != null && (object)wrapper.Provider == _cachedKey)
                            return ((object)wrapper.Provider).ToString();
                    }

                    // A Type key yields its short Name, e.g. a key of typeof(Customer) gives
                    // "Customer" rather than the namespace-qualified name.
                    Type keyType = _cachedKey as Type;

                    if (keyType != null)
                        return keyType.Name;

                    string keyName = null;

                    // Harvest the name from specific key types.
                    //
                    XmlElement xe = _cachedKey as XmlElement;

                    // For an XmlElement key the element's LocalName is used, without any namespace
                    // prefix.
                    if (xe != null)
                    {
                        keyName = xe.LocalName;
                    }
                    else
                    {
                        // A DataTable key gives its TableName directly; a DataView key is mapped
                        // to its underlying Table first, so both produce the same name.
                        DataTable table = _cachedKey as DataTable;

                        if (table == null)
                        {
                            DataView view = _cachedKey as DataView;

                            if (view != null)
                                table = view.Table;
                        }

                        if (table != null)
                            keyName = table.TableName;
                    }

                    // An empty table or element name is not returned; it falls through to the
                    // key's ToString instead.
                    if (keyName != null && keyName.Length > 0)
                        return keyName;

                    return _cachedKey.ToString();
                }

                return string.Empty;
            }
            set
            {
                // The cache is updated before SetValue so the coercion callback, which may call
                // the getter, sees the new value.
                _cachedDescription = value;
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Called to determine whether to serialize the Description
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDescription()
        {
            // Only an explicit non-empty description is serialized; names derived from the parent
            // field or key are recomputed and never persisted.
            return _cachedDescription != null && _cachedDescription.Length > 0 ? true : false;
        }

        /// <summary>
        /// Called to reset the Description property
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetDescription()
        {
            // Only the dependency property value is cleared here; _cachedDescription is not
            // touched by this method.
            ClearValue(FieldLayout.DescriptionProperty);
        }
        #endregion //Description	

        #region ExpandableFieldRecordChildIndentResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public double ExpandableFieldRecordChildIndentResolved
        {
            get
            {
                // Same one-time caching pattern as DataRecordChildIndentResolved, using its own
                // nullable cache field.
                if (!_cachedExpandableFieldRecordChildIndentResolved.HasValue)
                {
                    _cachedExpandableFieldRecordChildIndentResolved = this.GetResolvedValue<double>(FieldLayoutSettings.ExpandableFieldRecordChildIndentProperty, double.NaN, double.NaN);
                }

                return _cachedExpandableFieldRecordChildIndentResolved.Value;
            }
        }
        #endregion //ExpandableFieldRecordChildIndentResolved	

        #region FieldMovingMaxColumnsResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true)]
        public int FieldMovingMaxColumnsResolved
        {
            get
            {
                // A null _settings or an unset local value leaves value null so the presenter
                // level is consulted.
                Nullable<int> value = null != _settings ? _settings.FieldMovingMaxColumns : null;

                if (!value.HasValue)
                {
                    // The presenter's settings are only read if already allocated; a null there
                    // leaves value null.
                    FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                    if (null != additionalSettings)
                        value = additionalSettings.FieldMovingMaxColumns;

                    // With no value at either level the result is 0, e.g. nothing set locally or
                    // on the presenter gives 0.
                    if (!value.HasValue)
                        value = 0;
                }

                return value.Value;
            }
        }
        #endregion //FieldMovingMaxColumnsResolved

        #region FieldMovingMaxRowsResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Bindable(true), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Browsable(false)]
        public int FieldMovingMaxRowsResolved
        {
            get
            {
                // Mirrors FieldMovingMaxColumnsResolved: local value, then the presenter's
                // allocated settings, then 0.
                Nullable<int> value = null != _settings ? _settings.FieldMovingMaxRows : null;

                if (!value.HasValue)
                {
                    FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                    if (null != additionalSettings)
                        value = additionalSettings.FieldMovingMaxRows;

                    if (!value.HasValue)
                        value = 0;
                }

                return value.Value;
            }
        }
        #endregion //FieldMovingMaxRowsResolved
        
        #region FieldItems
        /// <summary>
        /// Gets the collection of FieldItem objects (Field objects or groups of Field objects) used to generate data records and summaries. (Read-Only)
        /// <seealso cref="Fields"/>
        /// <seealso cref="Field"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FieldItemCollection FieldItems
        {
            // Returns the backing collection as is, with no lazy allocation in this getter.
            get { return _fieldItems; }
        }
        #endregion //FieldItems

        #region Fields

        /// <summary>
        /// Returns the collection of fields contained in the layout
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FieldCollection Fields
        {
            get
            {
                return _fields;
            }
        }

        /// <summary>
        /// Returns the field collection if it's already been created.
        /// </summary>
        internal FieldCollection FieldsIfAllocated
        {
            get
            {
                // Returns the same field as Fields; the separate name marks call sites that must
                // cope with a null collection.
                return _fields;
            }
        }

        /// <summary>
        /// The collection is serialized only when it exists and reports that it has content worth
        /// saving.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeFields()
        {
            return _fields != null && _fields.ShouldSerialize();
        }

        #endregion //Fields	
        
        #region FieldSettings
        /// <summary>
        /// Handles a change on this layout's FieldSettings. The change is pushed to each field item
        /// first and then applied once at the layout level with a null field item. Only the
        /// layout-level call passes whether a presenter is attached.
        /// </summary>
        private void OnFieldSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reading FieldSettings here can allocate a new settings object if none exists yet,
            // except in design mode.
            FieldSettings settings = this.FieldSettings;
            DataPresenterBase dataPresenter = this.DataPresenter;

            // The guard checks _fields although the loop enumerates FieldItems; with no field
            // collection no item-level processing occurs.
            if (_fields != null)
            {
                foreach (FieldItem fieldItem in this.FieldItems.GetFieldItems(true, true, true))
                {
                    Field.ProcessFieldSettingsPropertyChanged(e, settings, this, false, false, fieldItem, this, dataPresenter);
                }
            }

            // The fourth argument is true only when a presenter is attached, so the final
            // layout-level processing differs for a detached layout.
            Field.ProcessFieldSettingsPropertyChanged(e, settings, this, dataPresenter != null, true, null, this, dataPresenter);
        }

        /// <summary>
        /// Returns or sets an object that contains default settings for <see cref="Field"/> objects in the collection.
        /// </summary>
        public FieldSettings FieldSettings
        {
            get
            {
                // Settings are created lazily on first read and OnNewFieldSettings is run right
                // after allocation.
                if (_cachedFieldSettings == null)
                {
                    // With a presenter in design mode no object is created and the getter returns
                    // null; without a presenter, allocation always happens.
                    if (null == this._presenter || !DesignerProperties.GetIsInDesignMode(this._presenter))
                    {
                        this._cachedFieldSettings = new FieldSettings();

                        this.OnNewFieldSettings();
                    }
                }

                return _cachedFieldSettings;
            }
            set
            {
                // The setter goes through the dependency property instead of assigning
                // _cachedFieldSettings directly.
                this.SetValue(FieldSettingsProperty, value);
            }
        }

        internal FieldSettings FieldSettingsIfAllocated
        {
            get
            {
                // Unlike FieldSettings this never allocates, so it returns null when no settings
                // object exists yet.
                return _cachedFieldSettings;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeFieldSettings()
        {
            // Serialized only when a settings object exists and it reports changed values; reading
            // the public getter here would allocate one.
            return _cachedFieldSettings != null && _cachedFieldSettings.ShouldSerialize();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetFieldSettings()
        {
            this.ClearValue(FieldSettingsProperty);
        }
        #endregion //FieldSettings

        #region FilterActionResolved
        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Bindable(true)]
        public RecordFilterAction FilterActionResolved
        {
            get
            {
                // Inherit marks the cache as empty. InternalFilterActionResolved never returns
                // Inherit, so after the first read the cached value is kept.
                if (_cachedRecordFilterActionResolved == RecordFilterAction.Inherit)
                    _cachedRecordFilterActionResolved = this.InternalFilterActionResolved;

                return _cachedRecordFilterActionResolved;
            }
        }

        private RecordFilterAction InternalFilterActionResolved
        {
            get
            {
                // Order is local settings, then the presenter's allocated settings, then Hide;
                // Inherit at a level means skip it.
                if (null != _settings)
                {
                    RecordFilterAction localMode = _settings.FilterAction;
                    if (localMode != RecordFilterAction.Inherit)
                        return localMode;
                }

                FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                if (null != additionalSettings)
                {
                    RecordFilterAction localMode = additionalSettings.FilterAction;
                    if (localMode != RecordFilterAction.Inherit)
                        return localMode;
                }

                // e.g. both levels left at Inherit, or no presenter, resolves to Hide.
                return RecordFilterAction.Hide;
            }
        }
        #endregion //FilterActionResolved	
        
        #region FilterClearButtonLocationResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), ReadOnly(true), 
        Bindable(true)]
        public FilterClearButtonLocation FilterClearButtonLocationResolved
        {
            get
            {
                // Order is local settings, then the presenter's allocated settings; Default at a
                // level means skip it.
                if (null != _settings)
                {
                    FilterClearButtonLocation localMode = _settings.FilterClearButtonLocation;
                    if (localMode != FilterClearButtonLocation.Default)
                        return localMode;
                }

                FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                if (null != additionalSettings)
                {
                    FilterClearButtonLocation loc = additionalSettings.FilterClearButtonLocation;

                    if (loc != FilterClearButtonLocation.Default)
                        return loc;
                }

                // Used when neither level sets a location.
                return FilterClearButtonLocation.RecordSelectorAndFilterCell;
            }
        }
        #endregion //FilterClearButtonLocationResolved	
        
        #region FilterRecordLocationResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), ReadOnly(true), 
        Bindable(true)]
        public FilterRecordLocation FilterRecordLocationResolved
        {
            get
            {
                // Same two-level chain as the clear button location, ending at OnTopFixed.
                if (null != _settings)
                {
                    FilterRecordLocation localMode = _settings.FilterRecordLocation;
                    if (localMode != FilterRecordLocation.Default)
                        return localMode;
                }

                FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                if (null != additionalSettings)
                {
                    FilterRecordLocation loc = additionalSettings.FilterRecordLocation;

                    if (loc != FilterRecordLocation.Default)
                        return loc;
                }

                return FilterRecordLocation.OnTopFixed;
            }
        }
        #endregion //FilterRecordLocationResolved	

        #region FilterUITypeResolved
        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true), Browsable(false), 
        Bindable(true)]
        public FilterUIType FilterUITypeResolved
        {
            get
            {
                // Two presenter conditions are checked before any setting, so they override
                // whatever the layout or presenter settings specify.
                if (null != _presenter && _presenter.IsReportControl)
                    return FilterUIType.LabelIcons;

                // With asynchronous paging whose source cannot supply distinct values,
                // FilterRecord is forced regardless of settings.
                if (null != _presenter && _presenter.IsDataSourceAsyncPaging && !_presenter.AsyncPagingDataSource.IsDistinctValuesSupported)
                    return FilterUIType.FilterRecord;

                if (null != _settings)
                {
                    FilterUIType localMode = _settings.FilterUIType;
                    if (localMode != FilterUIType.Default)
                        return localMode;
                }

                // With no forcing condition, the usual chain applies: local settings, presenter's
                // allocated settings, then FilterRecord.
                FieldLayoutSettings additionalSettings = _presenter != null ? _presenter.FieldLayoutSettingsIfAllocated : null;

                if (null != additionalSettings)
                {
                    FilterUIType setting = additionalSettings.FilterUIType;

                    if (setting != FilterUIType.Default)
                        return setting;
                }

                return FilterUIType.FilterRecord;
            }
        }
        #endregion //FilterUITypeResolved	
        
        #region FixedFieldUITypeResolved

        /// <summary>
        /// Identifies the <see cref="FixedFieldUITypeResolved"/>
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true), 
        Bindable(true)]
        public FixedFieldUIType FixedFieldUITypeResolved
        {
            get
            {
                // The fixed-field info is obtained with true as its argument, and its two flags
                // decide the UI type through GetFixedFieldUITypeResolved.
                Infragistics.Windows.DataPresenter.Internal.FixedFieldLayoutInfo info = GetFixedFieldInfo(true);

                return this.GetFixedFieldUITypeResolved(info.HasFixedFields, info.HasFixableFields);
            }
        }

        #endregion //FixedFieldUITypeResolved	
        
        #region FixedRecordLimitResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public int FixedRecordLimitResolved
        {
            get
            {
                Nullable<int> value = null;

                DataPresenterBase presenter = _presenter;

                // Settings are consulted only when a presenter exists and reports fixed records as
                // supported; otherwise value stays null.
                if (null != presenter && presenter.IsFixedRecordsSupportedResolved)
                {
                    if (null != _settings)
                    {
                        value = _settings.FixedRecordLimit;
                    }

                    // A local value takes precedence; the presenter's limit is read only when the
                    // local one is null and presenter settings exist.
                    if (!value.HasValue && _presenter.HasFieldLayoutSettings)
                    {
                        value = _presenter.FieldLayoutSettings.FixedRecordLimit;
                    }
                }

                if (value.HasValue)
                    return value.Value;

                // With no limit at any level, or no fixed record support, the result is
                // int.MaxValue, e.g. support off with a local limit of 3 still gives int.MaxValue.
                return int.MaxValue;

            }
        }
        #endregion //FixedRecordLimitResolved	
        
        #region FixedRecordUITypeResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true), 
        Bindable(true)]
        public FixedRecordUIType FixedRecordUITypeResolved
        {
            get
            {
                // Starts at Default so that the Button fallback applies whenever fixed records are
                // unsupported or nothing is set.
                FixedRecordUIType uiType = FixedRecordUIType.Default;
                DataPresenterBase presenter = _presenter;

                if (null != presenter && presenter.IsFixedRecordsSupportedResolved)
                {
                    if (null != _settings)
                    {
                        uiType = _settings.FixedRecordUIType;
                    }

                    // The presenter level is only consulted when the local level left the value at
                    // Default.
                    if (uiType == FixedRecordUIType.Default && _presenter.HasFieldLayoutSettings)
                    {
                        uiType = _presenter.FieldLayoutSettings.FixedRecordUIType;
                    }
                }

                if (uiType != FixedRecordUIType.Default)
                    return uiType;

                // Any Default result, including the unsupported case, becomes Button.
                return FixedRecordUIType.Button;
            }
        }

        #endregion //FixedRecordUITypeResolved	
        
        #region FixedRecordSortOrderResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true), 
        Bindable(true)]
        public FixedRecordSortOrder FixedRecordSortOrderResolved
        {
            get
            {
                // Follows the same gated chain as FixedRecordUITypeResolved, ending at Sorted.
                FixedRecordSortOrder sortOrder = FixedRecordSortOrder.Default;
                DataPresenterBase presenter = _presenter;

                if (null != presenter && presenter.IsFixedRecordsSupportedResolved)
                {
                    if (null != _settings)
                    {
                        sortOrder = _settings.FixedRecordSortOrder;
                    }

                    if (sortOrder == FixedRecordSortOrder.Default && _presenter.HasFieldLayoutSettings)
                    {
                        sortOrder = _presenter.FieldLayoutSettings.FixedRecordSortOrder;
                    }
                }

                if (sortOrder != FixedRecordSortOrder.Default)
                    return sortOrder;

                return FixedRecordSortOrder.Sorted;
            }
        }

        #endregion //FixedRecordSortOrderResolved	
        
        #region GroupByExpansionIndicatorVisibilityResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Bindable(true)]
        public Visibility GroupByExpansionIndicatorVisibilityResolved
        {
            get
            {
                // Nullable value: null at a level means not set, so the next level is consulted.
                Nullable<Visibility> value = null;

                if (null != _settings)
                {
                    value = _settings.GroupByExpansionIndicatorVisibility;
                }

                // The presenter's settings are read only when the layout gave no value and the
                // presenter already has settings.
                if (value == null && _presenter != null && _presenter.HasFieldLayoutSettings)
                {
                    value = _presenter.FieldLayoutSettings.GroupByExpansionIndicatorVisibility;
                }

                // e.g. nothing set at either level resolves to Visible.
                if (value == null)
                    return Visibility.Visible;

                return value.Value;

            }
        }

        #endregion //GroupByExpansionIndicatorVisibilityResolved	
        
        #region GroupByRecordChildIndentResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public double GroupByRecordChildIndentResolved
        {
            get
            {
                // Third indent using the shared one-time caching pattern, with its own cache
                // field.
                if (!_cachedGroupByRecordChildIndentResolved.HasValue)
                {
                    _cachedGroupByRecordChildIndentResolved = this.GetResolvedValue<double>(FieldLayoutSettings.GroupByRecordChildIndentProperty, double.NaN, double.NaN);
                }

                return _cachedGroupByRecordChildIndentResolved.Value;
            }
        }
        #endregion //GroupByRecordChildIndentResolved	
        
        #region HasFieldSettings

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true)]
        public bool HasFieldSettings
        {
            get
            {
                // Reports whether the settings object has been allocated, without allocating it as
                // the FieldSettings getter would.
                return _cachedFieldSettings != null;
            }
        }
        #endregion //HasFieldSettings

        #region HasGroupBySortFields

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGroupBySortFields
        {
            get
            {
                // HasSortedFields is checked first, so SortedFields is only read when
                // _sortedFields holds entries; true needs at least one group-by field among them.
                return this.HasSortedFields && this.SortedFields.CountOfGroupByFields > 0;
            }
        }
        #endregion //HasGroupBySortFields

        #region HasSeparateHeader

        /// <summary>
        /// Indicates whether the record cell element has a cell value presenter with a separate header.
        /// </summary>
        [Bindable(true), Browsable(false), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSeparateHeader
        {
            get
            {
                // Returns a cached flag; this getter does not recompute it.
                return _cachedHasSeparateHeader;
            }
        }
        #endregion //HasSeparateHeader	
        
        #region HasSettings

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true)]
        public bool HasSettings
        {
            get
            {
                // True only when a local settings object exists; it does not say whether any value
                // in it is set.
                return _settings != null;
            }
        }
        #endregion //HasSettings

        #region HasSortedFields

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasSortedFields
        {
            get
            {
                // Null and empty sorted-field collections are treated alike.
                return _sortedFields != null && _sortedFields.Count > 0;
            }
        }
        #endregion //HasSortedFields

        #region HeaderAreaTemplate

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Bindable(true)]
        public DataTemplate HeaderAreaTemplate
        {
            get
            {
                // Returns null when no style generator exists.
                return _styleGenerator != null ? _styleGenerator.GeneratedHeaderTemplate : null;
            }
        }
        #endregion //HeaderAreaTemplate	
        
        #region HeaderPlacementResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Bindable(true), ReadOnly(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HeaderPlacement HeaderPlacementResolved
        {
            get
            {
                // The explicit value reflects only local and presenter settings; OnTopOnly is
                // substituted here only for the public result.
                HeaderPlacement tempSingleValue = this.HeaderPlacementExplicitResolved;

                if (HeaderPlacement.Default != tempSingleValue)
                    return tempSingleValue;

                return HeaderPlacement.OnTopOnly;
            }
        }

        private HeaderPlacement HeaderPlacementExplicitResolved
        {
            get
            {
                // Local setting first, then presenter settings. Unlike the public property,
                // Default is returned when neither is set, so callers can tell an explicit
                // OnTopOnly from the fallback.
                if (null != _settings)
                {
                    HeaderPlacement setting = _settings.HeaderPlacement;
                    if (setting != HeaderPlacement.Default)
                        return setting;
                }

                if (_presenter != null && _presenter.HasFieldLayoutSettings)
                {
                    HeaderPlacement setting = _presenter.FieldLayoutSettings.HeaderPlacement;

                    if (setting != HeaderPlacement.Default)
                        return setting;
                }

                return HeaderPlacement.Default;
            }
        }
        #endregion //HeaderPlacementResolved	
        
        #region HeaderPlacementInGroupByResolved

        /// <summary>
        /// Returns the resolved for where the column headers should be displayed relative to grouped data records (Read-Only)
        /// </summary>
        [ReadOnly(true), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public HeaderPlacementInGroupBy HeaderPlacementInGroupByResolved
        {
            get
            {
                // Horizontal layouts always get WithDataRecords, ignoring any setting.
                if (this.IsHorizontal)
                    return HeaderPlacementInGroupBy.WithDataRecords;

                if (null != _settings)
                {
                    HeaderPlacementInGroupBy localSetting = _settings.HeaderPlacementInGroupBy;
                    if (localSetting != HeaderPlacementInGroupBy.Default)
                        return localSetting;
                }

                if (null != _presenter && _presenter.HasFieldLayoutSettings)
                {
                    HeaderPlacementInGroupBy setting = _presenter.FieldLayoutSettings.HeaderPlacementInGroupBy;
                    if (setting != HeaderPlacementInGroupBy.Default)
                        return setting;
                }

                // The explicit header placement is used, not the resolved one. With nothing set,
                // HeaderPlacementResolved would be OnTopOnly, but here the value is Default and
                // the check falls through.
                HeaderPlacement singleHeaderPlacement = this.HeaderPlacementExplicitResolved;

                if (singleHeaderPlacement == HeaderPlacement.OnTopOnly)
                    return HeaderPlacementInGroupBy.OnTopOnly;

                // e.g. no settings and a report control, whose filter UI resolves to LabelIcons,
                // give OnTopOnly; with FilterRecord the result is WithDataRecords.
                if (this.FilterUITypeResolved == FilterUIType.LabelIcons)
                    return HeaderPlacementInGroupBy.OnTopOnly;

                return HeaderPlacementInGroupBy.WithDataRecords;
            }
        }
        #endregion //HeaderPlacementInGroupByResolved

        #region HeaderPrefixAreaDisplayModeResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public HeaderPrefixAreaDisplayMode HeaderPrefixAreaDisplayModeResolved
        {
            get
            {
                // Resolved through the shared helper with Default as the enum's unset member and
                // None as the final value.
                return GetResolvedValue<HeaderPrefixAreaDisplayMode>(FieldLayoutSettings.HeaderPrefixAreaDisplayModeProperty, HeaderPrefixAreaDisplayMode.Default, HeaderPrefixAreaDisplayMode.None);
            }
        }
        #endregion //HeaderPrefixAreaDisplayModeResolved	
        
        #region HeaderPrefixAreaMenuOptionsResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [ReadOnly(true), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public HeaderPrefixAreaMenuOptions HeaderPrefixAreaMenuOptionsResolved
        {
            get
            {
                // Same helper call, ending at All when nothing is set.
                return GetResolvedValue<HeaderPrefixAreaMenuOptions>(FieldLayoutSettings.HeaderPrefixAreaMenuOptionsProperty, HeaderPrefixAreaMenuOptions.Default, HeaderPrefixAreaMenuOptions.All);
            }
        }
        #endregion //HeaderPrefixAreaMenuOptionsResolved	
        
        #region HighlightAlternateRecordsResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true), 
        Bindable(true)]
        public bool HighlightAlternateRecordsResolved
        {
            get
            {
                if (null != this._settings)
                {
                    // Nullable value: null means not set at this level and passes on to the
                    // presenter level.
                    Nullable<bool> value = this._settings.HighlightAlternateRecords;

                    if (value != null)
                        return value.Value;
                }

                if (null != this._presenter &&
                    this._presenter.HasFieldLayoutSettings)
                {
                    Nullable<bool> value = this._presenter.FieldLayoutSettings.HighlightAlternateRecords;

                    if (value != null)
                        return value.Value;
                }

                // e.g. no local value and no presenter settings resolve to false.
                return false;
            }
        }
        #endregion //HighlightAlternateRecordsResolved	
        
        #region HighlightPrimaryFieldResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public bool HighlightPrimaryFieldResolved
        {
            get
            {
                DataPresenterBase presenter = _presenter;
                // Without a presenter the primary field is never highlighted; otherwise the
                // presenter decides for this layout.
                if (null == presenter)
                    return false;

                return presenter.GetHighlightPrimaryFieldResolved(this);
            }
        }
        #endregion //HighlightPrimaryFieldResolved

        #region IsDefault

        /// <summary>
        /// Gets/sets whether the instance is the default field layout for the control. (Read/Write)
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDefault
        {
            get
            {
                // While attached, the presenter's DefaultFieldLayout is the source of truth and
                // _isdefault is ignored.
                if (_presenter != null)
                    return this == _presenter.DefaultFieldLayout;

                return _isdefault;
            }
            set
            {
                // The flag is always stored, so the value survives while no presenter is attached.
                _isdefault = value;

                if (_presenter != null)
                {
                    // Setting true makes this layout the presenter's default, replacing any other.
                    if (value)
                    {
                        _presenter.DefaultFieldLayout = this;
                    }
                    else if (_presenter.DefaultFieldLayout == this)
                    {
                        // Setting false clears the presenter's default only when it is this
                        // layout, so another layout's default status is left alone.
                        _presenter.DefaultFieldLayout = null;
                    }
                }
            }
        }
        #endregion //IsDefault	

        #region IsInitialized

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true)]
        public bool IsInitialized
        {
            get { return _isInitialized; }
        }
        #endregion //IsInitialized	
        
        #region Key

        /// <summary>
        /// Returns or sets the key associated with this field layout.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Key can be used to specify the <b>FieldLayout</b> that should
        /// be used when creating records based on the item. For example,
        /// by specifying a <b>Type</b>, the <see cref="FieldLayout"/> will
        /// be used to create records based on that particular <b>Type</b>.
        /// So when the corresponding record is created in the 
        /// <see cref="DataPresenterBase.Records"/> collection, those represent
        /// it will be targeted to use this <see cref="FieldLayout"/>.
        /// </p>
        /// </remarks>
        /// <seealso cref="DataPresenterBase.KeyComparer"/>
        public object Key
        {
            // Reads the mirrored field rather than calling GetValue; the setter goes through
            // KeyProperty.
            get { return _cachedKey; }
            set { SetValue(KeyProperty, value); }
        }

        internal void InitializeKey(object value)
        {
            // The key is assigned through the public setter first and _keyExplicitlySet is cleared
            // afterwards. A key supplied this way is therefore not reported by ShouldSerializeKey.
            this.Key = value;
            _keyExplicitlySet = false;
        }

        /// <summary>
        /// Called to determine whether to serialize the Key
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeKey()
        {
            // A key is serialized only if it was set explicitly and is non-null.
            return _keyExplicitlySet && _cachedKey != null;
        }
        #endregion //Key	

        #region KeyMatchingEnforced

        /// <summary>
        /// Property-changed callback that mirrors the new value into _keyMatchingEnforced, so the
        /// getter can read the field directly.
        /// </summary>
        private static void OnKeyMatchingEnforcedChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            FieldLayout fl = target as FieldLayout;

            // The unboxing cast relies on the dependency property holding a bool.
            if (fl != null)
                fl._keyMatchingEnforced = (bool)e.NewValue;
        }

        /// <summary>
        /// Returns or sets a value indicating if the layout should require exact matching
        /// on <see cref="Field.Name"/> instead of allowing a relaxed checking of matching
        /// based on <see cref="Field.Name"/> and string representations of <see cref="Field.ExactDataType"/>
        /// and <see cref="Field.InferredDataType"/> (Read/Write)
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This <see cref="DependencyProperty"/> can be used to enforce exact matching
        /// on an individual <see cref="FieldLayout"/> basis when one or more layouts in a
        /// collection has this property set to <b>true</b>. Resetting the property or
        /// setting it to <b>False</b> will mean that this layout will use relaxed checking.
        /// </p>
        /// </remarks>
        [Bindable(true)]
        public bool KeyMatchingEnforced
        {
            get { return _keyMatchingEnforced; }
            set { SetValue(KeyMatchingEnforcedProperty, value); }
        }
        #endregion //KeyMatchingEnforced	
        
        #region LabelLocationResolved

        /// <summary>
        /// NOTE: THIS API IS PRELIMINARY
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        ReadOnly(true), Bindable(true)]
        public LabelLocation LabelLocationResolved
        {
            get
            {
                // The chain result is computed first; the tree-view adjustment is applied only to
                // an InCells result.
                LabelLocation value = this.GetLabelLocationResolved();

                // By default fields should be presented in their own column so we'll use InCells but in a treeview
                // we would see that show in the primary column which pushes the expansion away from the records so
                // instead we'll always do a separate header in treeview.
                //
                if (value == LabelLocation.InCells && this.IsTreeView)
                    return LabelLocation.SeparateHeader;

                return value;
            }
        }
        
        /// <summary>
        /// Order is local settings, presenter settings, the current view's DefaultLabelLocation,
        /// then the style generator; a Default value at any level is skipped.
        /// </summary>
        private LabelLocation GetLabelLocationResolved()
        {
            if (null != _settings)
            {
                LabelLocation localSetting = _settings.LabelLocation;
                if (localSetting != LabelLocation.Default)
                    return localSetting;
            }

            if (null != _presenter)
            {
                LabelLocation localAdditionalSetting;
                if (_presenter.HasFieldLayoutSettings)
                {
                    localAdditionalSetting = _presenter.FieldLayoutSettings.LabelLocation;
                    if (localAdditionalSetting != LabelLocation.Default)
                        return localAdditionalSetting;
                }

                // The view level is only reached when a presenter exists.
                ViewBase view = _presenter.CurrentViewInternal;
                if (null != view)
                {
                    localAdditionalSetting = view.DefaultLabelLocation;
                    if (localAdditionalSetting != LabelLocation.Default)
                        return localAdditionalSetting;
                }
            }

            // Without a generator, labels are treated as unsupported in headers and the result is
            // InCells.
            FieldLayoutTemplateGenerator generator = this.StyleGenerator;
            bool supportsLabelHeaders = generator != null ? generator.SupportsLabelHeaders : false;
            // e.g. nothing set anywhere and a generator that supports label headers gives
            // SeparateHeader; otherwise InCells.
            if (supportsLabelHeaders)
                return LabelLocation.SeparateHeader;

            return LabelLocation.InCells;
        }
        #endregion //LabelLocationResolved	
        
        #endregion //Public Properties	
    }
    #endregion //FieldLayout Class
}
