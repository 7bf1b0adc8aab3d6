/*
 * Keeps a layout's fields and its grouped field-item hierarchy in step, and in tree views maps
 * this layout's fields onto the default layout's fields. Notifications that a property descriptor
 * was added, changed or deleted pass through PropertyDescriptorAddedHelper,
 * PropertyDescriptorChangedHelper and ProcessPropertyDescriptorsChanged into the Fields
 * collection. The collection's change events then reach OnFieldCollectionChanged, which mirrors
 * the change into FieldItems and invalidates caches and generated styles. VerifyTreeMappingsImpl
 * matches fields by label, then by label against name, then by name, and builds placeholders for
 * default fields that have no match. Several steps are posted to the dispatcher, and flags such as
 * _isSynchronizingFields and _fieldCollectionChangePending block re-entry and duplicate posts. The
 * remaining helpers resolve the auto-fit state, bind header presenters and restore focus after the
 * custom filter dialog closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Editors;

using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Element used to define a logical set of &lt;see cref="P:DataPresenterBase.DataSource"/&gt; and &lt;see cref="P:DataPresenterBase.DataSource"/&gt; items based on a specific definition..
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// A FieldLayout defines a logical set of &lt;see cref="P:DataPresenterBase.DataSource"/&gt; items and a layout for the items. In addition it defines the styling for the &lt;see cref="P:DataPresenterBase.DataSource"/&gt;, a set of default settings via the &lt;see cref="P:FieldLayout.Settings"/&gt; property and a set of fields.
	/// </para><para class="body">
	/// At their most simple the purpose of the FieldLayout is
	/// to represent the items within a &lt;see cref="P:DataPresenterBase.DataSource"/&gt;.  Each item within the &lt;see cref="P:DataPresenterBase.DataSource"/&gt; is represented by a &lt;see cref="T:Record"/&gt; element. Each &lt;see cref="T:DataRecord"/&gt; element is a visual representation of an item from the &lt;see cref="P:DataPresenterBase.DataSource"/&gt;.
	/// </para><para class="body">
	/// In most cases there will be one FieldLayout for each type of item in the &lt;see cref="P:DataPresenterBase.DataSource"/&gt;. However in cases where the &lt;see cref="P:DataPresenterBase.DataSource"/&gt; is heterogeneous by nature it is possible to configure more than on FieldLayout. In these cases a function of the FieldLayout is to provided a way to select specific items from the &lt;see cref="P:DataPresenterBase.DataSource"/&gt; for display.
	/// </para>
	/// </remarks>
	/// <seealso cref="P:DataPresenterBase.FieldLayouts"/>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldLayoutSettings"/>
	public partial class FieldLayout : DependencyObjectNotifier
	{
        #region Methods	

        #region Internal Methods

        #region ClearCachedTreeField

        /// <summary>
        /// Drops the cached tree field and marks the tree mappings dirty so that the next
        /// verification rebuilds them. When nothing was cached, the mappings become dirty only for
        /// an initialized layout whose presenter is a tree view.
        /// </summary>
        private void ClearCachedTreeField()
        {
            if (null != _treeField)
            {
                // Get the old tree field and marshal its change notification after we have
                // set this.TreeField to null. This will allow the Field.IsTreeField.get to
                // correctly return false and the field will make sure that IsTreeField flag
                // is set to false.
                // 
                Field oldTreeField = _treeField;
                // Without a presenter the old field's flag is left untouched, and only the cache
                // and the dirty flag are reset.
                if (null != _presenter)
                {
                    // A synchronous control clears the flag at once. Otherwise the update is
                    // posted, and the posted delegate reads TreeField again when it runs, so a
                    // field that has been cached again by then keeps its flag set to true.
                    if (_presenter.IsSynchronousControl)
                        oldTreeField.IsTreeField = false;
                    else
                    {
                        this.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            oldTreeField.IsTreeField = oldTreeField == this.TreeField;
                        }));
                    }
                }

                // Returning here means that clearing a cached field always leaves the mappings
                // dirty, whatever the view type.
                _treeField = null;
                _areTreeFieldMappingsDirty = true;
                return;
            }

            // Mappings to the default layout exist only in tree views, so outside a tree view the
            // flag is cleared. For a layout that is not initialized, or has no presenter, the flag
            // stays as it was.
            if (null != _presenter && this.IsInitialized)
                _areTreeFieldMappingsDirty = _presenter.IsTreeView;
        }

        #endregion // ClearCachedTreeField	

        #region GetResolvedValue

        /// <summary>
        /// Resolves a setting in order of precedence: this layout's own Settings, then the
        /// presenter's FieldLayoutSettings, then defaultResolvedValue. A level counts only when its
        /// value differs from defaultValue under object.Equals, so a level set explicitly to the
        /// default value is treated as unset. Example: the layout's Settings holds defaultValue and
        /// the presenter's holds X, so the method returns X. If neither differs,
        /// defaultResolvedValue is returned.
        /// </summary>
        internal T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
        {
            T value;

            if (null != _settings)
            {
                // The unboxing cast requires the property's value type to be T; a property of
                // another type throws InvalidCastException.
                value = (T)_settings.GetValue(property);
                if (!object.Equals(defaultValue, value))
                    return value;
            }

            // With no presenter attached, only the layout's own settings are consulted before the
            // method falls back to the default.
            FieldLayoutSettings presenterSettings = null != _presenter ? _presenter.FieldLayoutSettingsIfAllocated : null;
            if (null != presenterSettings)
            {
                value = (T)presenterSettings.GetValue(property);
                if (!object.Equals(defaultValue, value))
                    return value;
            }

            return defaultResolvedValue;
        }

        #endregion // GetResolvedValue
    
        #region FindFieldInsertionIndex
        
        /// <summary>
		/// Finds the index in the Fields collection at which the given field is to be inserted, right after its previous sibling field.
		/// </summary>
		/// <param name="fld">Field being inserted.</param>
        /// <returns>The index to insert the field into.</returns>
        private int FindFieldInsertionIndex( Field fld )
        {
            // An ungrouped field's siblings are the root FieldItems; a grouped field's siblings
            // are its parent group's children.
            FieldGroup fldParent = fld.ParentFieldGroup;
            FieldItemCollection siblings = null != fldParent ? fldParent.Children : this.FieldItems;

            Field prevSibling = siblings.GetPreviousSiblingField( fld );

            // The result is an index into Fields, not into the sibling collection: the slot right
            // after the previous sibling's Fields index. Example: a previous sibling at Fields
            // index 3 gives 4. With no previous sibling the field goes to index 0.
            int insertAt = null != prevSibling ? prevSibling.Index + 1 : 0;
                
            return insertAt;
        }

        #endregion // FindFieldInsertionIndex	
    
        #region HasStarFields
		
		/// <summary>
		/// Returns true at the first field in the layout whose width (when width is true) or height
		/// (when width is false) is star sized. Fields outside the layout are ignored, so an empty
		/// Fields or one with only hidden star fields yields false.
		/// </summary>
		internal bool HasStarFields( bool width )
		{
            // we need to use the IsInLayout state - this is true if any of the 
            // visibility configurations indicate that the field is visible
            foreach (Field field in this.Fields)
			{
				if ( field.IsInLayout )
				{
					if ( field.GetWidthOrHeight( width ).IsStar )
						return true;
				}
			}

			return false;
		}

		#endregion // HasStarFields	
   
        #region InitializeHeaderPresenter

        /// <summary>
        /// Makes this layout the header presenter's content and binds two of the presenter's
        /// properties one-way back to this layout.
        /// </summary>
        private void InitializeHeaderPresenter(HeaderPresenter headerPresenter)
        {
            headerPresenter.Content = this;

            // Bind the header presenter's ContentTemplate to the layout's HeaderAreaTemplate and
            // its InternalVersion to the layout's InternalVersionProperty so the header presenter
            // updates itself when the field layout changes.
            // 
            headerPresenter.SetBinding(
                System.Windows.Controls.ContentControl.ContentTemplateProperty, 
                Utilities.CreateBindingObject(
                    "HeaderAreaTemplate",
                    System.Windows.Data.BindingMode.OneWay,
                    this));

            // This binding makes each bump of the layout's InternalVersionProperty arrive at the
            // header presenter as a property change.
            headerPresenter.SetBinding(
                HeaderPresenter.InternalVersionProperty,
                Utilities.CreateBindingObject(
                    InternalVersionProperty,
                    System.Windows.Data.BindingMode.OneWay,
                    this));
        }

        #endregion // InitializeHeaderPresenter	

        #region InvalidateCellContentAlignmentResolved

        /// <summary>
        /// Marks the cached content alignment dirty on every field item returned by
        /// FieldItems.GetFieldItems.
        /// </summary>
        private void InvalidateCellContentAlignmentResolved()
        {
            // The _fields collection can be null
            FieldCollection fieldColletion = _fields;
            // Reads the backing field, so a layout whose Fields collection was never created does
            // nothing.
            if (fieldColletion != null)
            {
                foreach (FieldItem fieldItem in this.FieldItems.GetFieldItems(true, true, true))
                    fieldItem.DirtyCellContentAlignmentCache();
            }
        }

        #endregion // InvalidateCellContentAlignmentResolved
  
        #region OnAlignmentLayoutFilterVersionChanged

        /// <summary>
        /// Marks the filters as out of sync and posts VerifyFiltersAreSynchronized to the current
        /// thread's dispatcher. The sync therefore runs after the current notification has finished
        /// rather than inside it.
        /// </summary>
        private void OnAlignmentLayoutFilterVersionChanged()
        {
            _areFiltersSynchronized = false;
            System.Windows.Threading.Dispatcher currentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            currentDispatcher.BeginInvoke(new Action(VerifyFiltersAreSynchronized));
        }


        #endregion // OnAlignmentLayoutFilterVersionChanged	
    
        #region OnCustomFilterDialogClosed

        /// <summary>
        /// Runs however the dialog closed; dialogResult is not read. Focus is restored only when
        /// keyboard focus is still within the presenter.
        /// </summary>
        private void OnCustomFilterDialogClosed(ToolWindow toolWindow, bool? dialogResult)
        {
            // Clear the resources off the tool window so we ensure references
            // are released.
            //
            toolWindow.Resources = null;

            // Set the focus to the appropriate element.
            // 
            if (null != _presenter && _presenter.IsKeyboardFocusWithin)
            {
                // We should restore the focus on the presenter's focus scope because
                // focus could have been set to another focus scope if the user clicked
                // on set focus on an element that's in another focus scope or when the
                // click causes a popup to close, restoring the active element inside 
                // its focus scope.
                // 
                DependencyObject ds = FocusManager.GetFocusScope(_presenter);
                // GetFocusedElement returns the logical focus of the presenter's focus scope,
                // which can differ from keyboard focus. An element that is not a FrameworkElement
                // yields null, and then focus is left alone.
                FrameworkElement focusedElem = FocusManager.GetFocusedElement(ds) as FrameworkElement;

                if (null != focusedElem)
                {
                    // Walks up from the focused element, stopping at the presenter, to look for a
                    // LabelPresenter. Focus is moved only when a field label held logical focus.
                    LabelPresenter labelPresenter = Utilities.GetAncestorFromType(focusedElem, typeof(LabelPresenter), true, _presenter) as LabelPresenter;

                    // We need to also check that the found LabelPresenter is a descentant of the presenter
                    // otherwise we may be mistakenly setting focuse on an element that is not a descendant
                    // of the given presenter.
                    // 
                    if (null != labelPresenter && labelPresenter.DataPresenter == _presenter)
                    {
                        // If the active record is present, then set the focus to the record presenter.
                        Record activeRecord = _presenter.ActiveRecord;
                        // When the active record has no record presenter, focus falls back to the
                        // presenter itself.
                        RecordPresenter activeRecordPresenter = null != activeRecord ? activeRecord.AssociatedRecordPresenter : null;
                        if (null != activeRecordPresenter)
                        {
                            activeRecordPresenter.Focus();
                            // Returning here keeps the presenter fallback below from taking focus
                            // away from the record presenter.
                            return;
                        }

                        _presenter.Focus();
                    }
                }
            }
        }

        #endregion // OnCustomFilterDialogClosed	
   
        #region OnAlignmentFieldLayoutPropertyChanged

        /// <summary>
        /// Handles version properties raised by the alignment field layout, which
        /// VerifyTreeMappingsImpl sets to the default layout in tree views. A column width change
        /// bumps the layout item version, a layout manager change dirties the fixed state, and sort
        /// or special-record changes resynchronize the sorted fields and summary definitions. Other
        /// property names are ignored.
        /// </summary>
        private void OnAlignmentFieldLayoutPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "GridColumnWidthVersion":
                    this.BumpLayoutItemVersion();
                    break;
                case "LayoutManagerVersion":
                    this.DirtyFixedState();
                    break;
                case "SortVersion":
                    this.SynchronizeSortedFields();
                    break;
                case "SpecialRecordsVersion":
                    this.SynchronizeSummaryDefinitions();
                    break;
            }
        }

        #endregion // OnAlignmentFieldLayoutPropertyChanged	
    
        #region OnFieldCollectionChanged 

        /// <summary>
        /// Handler for the Fields collection. It first mirrors the change into FieldItems, then
        /// runs the common invalidation, passing whether the change was a reset and whether any
        /// fields remain.
        /// </summary>
        private void OnFieldCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SynchronizeFieldItemsFromFields(e);
            this.OnFieldCollectionChanged(e.Action == NotifyCollectionChangedAction.Reset, ((FieldCollection)sender).Count > 0);
        }

        /// <summary>
        /// Common invalidation after Fields changes. The default arguments (reset, fields present)
        /// make the parameterless call from the posted tree-view label change behave as a full
        /// reset.
        /// </summary>
        private void OnFieldCollectionChanged(bool isReset = true, bool hasFields = true)
        {
            // Clearing the handle lets ProcessLabelChangeInTreeViewAsync post again. It happens
            // before the early return so that a direct collection change also re-enables posting.
            _fieldCollectionChangePending = null;

            // Reset to null so that the cached answer is worked out again for the new set of
            // fields.
            _hasUnboundFieldsWithoutBindings = null;

            // During field initialization only the two caches above are reset; the rest of the
            // invalidation is skipped.
            if (_isInFieldInitialization)
                return;

            // While a layout is being cloned for export, the initialized flag is left alone.
            // Otherwise a reset, or a change that leaves Fields empty, marks the fields as needing
            // initialization. Example: removing the last field gives hasFields false, so
            // _areFieldsInitialized becomes false.
            if (null == DataPresenterExportControlBase.FieldLayoutBeingCloned)
                if (!hasFields || isReset)
                    _areFieldsInitialized = false;

            this.DirtyFixedState();

            // Also pass in true for the transferOtherRecords parameter.
            // 
            this.TemplateDataRecordCache.BumpCacheVersion(true);

            // Style regeneration and the calc adapter notification need an initialized presenter.
            // Before that, only the fixed state and the template record cache are invalidated.
            if (null != _presenter && _presenter.IsInitialized)
            {
                // We need to regenerate the templates for panel value presenters only if the new
                // fields are added or existing ones are removed. Simply by changing the field
                // orders, we don't need to not generate them.
                this.InvalidateGeneratedStylesAsnyc(true, isReset);

                GridUtilities.NotifyCalcAdapter(_presenter, this, "Fields");
            }
        }
        #endregion //OnFieldCollectionChanged

        #region OnSettingsPropertyChanged

        /// <summary>
        /// Forwards each settings change to the shared processing routine, along with the presenter
        /// and whether one is attached.
        /// </summary>
        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ProcessFieldLayoutSettingsPropertyChanged( e, _settings, this, this.DataPresenter != null, this, this.DataPresenter );
        }

        #endregion // OnSettingsPropertyChanged

        #region OnNewFieldLayoutSettings

        /// <summary>
        /// Subscribes to the layout's current settings object. When that object has field bindings
        /// and a presenter is attached, it receives this layout's DataContext through
        /// SetCurrentValue, which keeps any binding set on the property in place.
        /// </summary>
        private void OnNewFieldLayoutSettings()
        {
            if (null != _settings)
            {
                _settings.PropertyChanged += new PropertyChangedEventHandler(this.OnSettingsPropertyChanged);

                if (_settings.HasFieldBinding)
                {
                    DataPresenterBase dp = this.DataPresenter;
                    if (null != dp)
                    {
                        _settings.SetCurrentValue(FieldLayout.DataContextProperty, this.DataContext);
                    }
                }
            }
        }

        #endregion // OnNewFieldLayoutSettings

        #region OnNewFieldSettings

        /// <summary>
        /// Does for the cached field settings what OnNewFieldLayoutSettings does for the layout
        /// settings: subscribes to changes and, when the settings have field bindings and a
        /// presenter exists, pushes DataContext with SetCurrentValue.
        /// </summary>
        private void OnNewFieldSettings()
        {
            if (null != this._cachedFieldSettings)
            {
                this._cachedFieldSettings.PropertyChanged += new PropertyChangedEventHandler(this.OnFieldSettingsPropertyChanged);

                if (_cachedFieldSettings.HasFieldBinding)
                {
                    DataPresenterBase dp = this.DataPresenter;                    
                    if ( null != dp )
                    {
                        _cachedFieldSettings.SetCurrentValue(FieldLayout.DataContextProperty, this.DataContext);
                    }
                }
            }
        }
        #endregion // OnNewFieldSettings	

        #region PostDelayedInvalidation

        /// <summary>
        /// Asks the presenter to regenerate its styles asynchronously. Nothing is posted without a
        /// presenter or while fields are being initialized.
        /// </summary>
        internal void PostDelayedInvalidation(bool invalidateTemplates = true)
        {
            if (this._presenter != null && !this._isInFieldInitialization)
            {
                _presenter.InvalidateGeneratedStylesAsync(invalidateTemplates);                
            }
        }

        #endregion // PostDelayedInvalidation

        #region ProcessLabelChangeInTreeViewAsync

        /// <summary>
        /// Clears the tree field at once and posts at most one deferred refresh. While
        /// _fieldCollectionChangePending is non-null, later calls only clear the cache. The posted
        /// delegate clears the cache again, since it may have been filled in the meantime, and then
        /// runs the full reset path of OnFieldCollectionChanged, which nulls the handle.
        /// </summary>
        private void ProcessLabelChangeInTreeViewAsync()
        {
            this.ClearCachedTreeField();
            if (null == _fieldCollectionChangePending)
            {
                _fieldCollectionChangePending = System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(delegate
                {
                    this.ClearCachedTreeField();
                    this.OnFieldCollectionChanged();
                }));
            }
        }

        #endregion // ProcessLabelChangeInTreeViewAsync	
    
        #region ProcessPendingFieldsToRefresh

        /// <summary>
        /// Copies the pending set into a list and nulls the field before any refresh work, so
        /// fields queued during the refresh start a new batch. The pending set must be non-null
        /// when this is called, because the foreach throws on null.
        /// </summary>
        private void ProcessPendingFieldsToRefresh()
        {
            List<Field> fieldsToRefresh = new List<Field>();
            foreach (Field mappedField in _pendingFieldsToRefresh)
            {
                fieldsToRefresh.Add(mappedField);
            }

            _pendingFieldsToRefresh = null;

            // The pending set is discarded even when no presenter is attached.
            DataPresenterBase dp = this.DataPresenter;
            if (null == dp)
                return;

            // Records are gathered into a hash set so that an active record that is also in view
            // is refreshed only once.
            Record[] records = dp.GetRecordsInView(true);
            Infragistics.Windows.Helpers.HashSet dataRecords = new Infragistics.Windows.Helpers.HashSet();

            // The records in view don't include filter records, so we also need to check the
            // ActiveRecordInternal manually.
            DataRecord activeRecord = dp.ActiveRecordInternal as DataRecord;

            foreach (Record record in records)
            {
                DataRecord dr = record as DataRecord;
                if (null != dr)
                {
                    if (dr.FieldLayout == this)
                        dataRecords.Add(dr);
                }
            }

            // The active record is added only when it belongs to this layout and currently has a
            // record presenter.
            if (activeRecord != null && activeRecord.AssociatedRecordPresenter != null)
            {
                if ( activeRecord.FieldLayout == this)
                    dataRecords.Add(activeRecord);
            }

            // Only the cells of the pending fields are refreshed, and only on this layout's
            // records. The filter version is then bumped so that filtering is evaluated again
            // against the new values.
            foreach (DataRecord record in dataRecords)
            {
                record.RefreshCellValues(fieldsToRefresh, true);
            }

            this.BumpRecordFilterVersion();

            // Summaries depend on the shared data too so they will need to get recalculated.
            // We can add SummariesDataVersion to make this more efficient, but for now lets
            // just junk all the summaries data.
            // 
            if (null != _summaryDefinitions)
                _summaryDefinitions.BumpDataVersion();
        } 
        #endregion // ProcessPendingFieldsToRefresh

        #region ProcessPropertyDescriptorsChanged

        // This is how we raise our own propdescriptor added/deleted/replaced events.
        // 
        private void ProcessPropertyDescriptorsChanged(Infragistics.Windows.Internal.PropertyDescriptorProvider provider, bool postInvalidation)
        {
            // Reconciles the fields bound to property descriptors with the provider's current
            // properties. Matched fields receive the new descriptor, unmatched ones are removed,
            // and new properties become fields while under the auto-generate limit. The method
            // returns at once when auto-generation is off, so such a layout keeps its fields as
            // they are.
            if (!this.AutoGenerateFieldsResolved)
                return;

            FieldCollection fieldsColl = this.Fields;
            // Keyed by name, so when two descriptors share a name the later one wins.
            Dictionary<string, PropertyDescriptor> newProps = new Dictionary<string, PropertyDescriptor>();

            foreach (PropertyDescriptor pd in provider.GetProperties())
            {
                newProps[pd.Name] = pd;
            }

            Dictionary<string, Field> matchedFields = new Dictionary<string, Field>();
            List<Field> removedFields = new List<Field>();
            int autoGeneratedFields = 0;

            // for each field, check to see if the propertydescriptor still exists
            foreach (Field field in fieldsColl)
            {
                // Only fields bound to property descriptors take part; other fields are never
                // matched or removed here.
                if (field.BindingType == BindingType.UseNameBinding)
                {
                    PropertyDescriptor pdOld;
                    if (newProps.TryGetValue(field.Name, out pdOld))
                    {
                        field.OnPropertyDescriptorChanged(pdOld, provider);

                        matchedFields[field.Name] = field;
                        
                        if (field.AutoGenerated)
                            autoGeneratedFields++;
                    }
                    else
                    {
                        // The field is collected rather than removed here because Fields is being
                        // enumerated. The removal happens after the add pass.
                        removedFields.Add(field);
                    }
                }
            }

            // add the new ones
            foreach (KeyValuePair<string, PropertyDescriptor> pair in newProps)
            {
                if (!matchedFields.ContainsKey(pair.Key))
                {
                    if (autoGeneratedFields < this.MaxFieldsToAutoGenerateResolved)
                    {
                        this.OnPropertyDescriptorAdded(pair.Value, provider);
                        autoGeneratedFields++;
                    }
                }
            }

            // now clean up the collection
            foreach (Field field in removedFields)
                fieldsColl.Remove(field);
        }

        #endregion // ProcessPropertyDescriptorsChanged
        
        #region PropertyDescriptorAddedHelper

        /// <summary>
        /// Handles a descriptor added by the provider. If a field already exists for the
        /// descriptor, the addition is processed as a change instead. Otherwise a field is created
        /// only when autoGenerate is true.
        /// </summary>
        internal void PropertyDescriptorAddedHelper(PropertyDescriptor propertyDescriptor, Infragistics.Windows.Internal.PropertyDescriptorProvider provider, bool autoGenerate, bool postInvalidation)
        {
            // if there is already a field, then we shouldn't treat this as added
            Field fld = this.Fields.GetFieldFromPropertyDescriptor(propertyDescriptor);

            if (null != fld)
            {
                this.PropertyDescriptorChangedHelper(propertyDescriptor, provider, false, postInvalidation);
                return;
            }

            // If we are not auto generating then just exit.
            if ( autoGenerate == false )
                return;

            // If auto generating fields, we need to make new fields, but now check if the property descriptor
            // represents a list. When starting a transaction on a DataView, the PropertyDescriptors are reloaded,
            // but we don't want the list types to get added as fields.
            Type propPropType = propertyDescriptor.PropertyType;

            if (null != propPropType)
            {
                // The underlying type is tested rather than the declared one. string is excluded
                // because it implements IEnumerable but is shown as a scalar.
                Type underlyingType = CoreUtilities.GetUnderlyingType(propPropType);

                if (underlyingType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(underlyingType))
                {
                    PropertyDescriptorCollection pdc = provider.GetProperties();

                    // A list-typed descriptor is kept only if the provider's current property
                    // collection contains it. Example: an IEnumerable property that
                    // GetProperties() does not return is ignored.
                    if (false == pdc.Contains(propertyDescriptor))
                        return;
                }
            }

            // A fresh counter and an empty array of existing fields are passed; the counter's
            // updated value is not read here.
            int autoInsertedFields = 0;
            InitializeFieldHelper(propertyDescriptor, provider.Source, new Field[0], true, ref autoInsertedFields);

            if (postInvalidation)
                this.PostDelayedInvalidation();
        }
        #endregion // PropertyDescriptorAddedHelper

        #region PropertyDescriptorChangedHelper

        /// <summary>
        /// Handles a changed or deleted descriptor. A null descriptor triggers a full reconcile,
        /// and a descriptor with no field is ignored. Otherwise the matching provider wrappers are
        /// dirtied, and the field is updated in place, cloned or removed.
        /// </summary>
        private void PropertyDescriptorChangedHelper(PropertyDescriptor propertyDescriptor, Infragistics.Windows.Internal.PropertyDescriptorProvider provider, bool deleted, bool postInvalidation)
        {
            bool foundMatchInOtherLayout = false;

            // If there is not a PropertyDescriptor, we should call OnPropertyDescriptorChanged on the
            // FieldLayout, just so it will look to see if there is a schema problem and we should remove
            // some of the auto-generated fields.
            if (propertyDescriptor == null)
            {
                // A null descriptor names no single property, so every field is compared against
                // the provider.
                this.ProcessPropertyDescriptorsChanged(provider, postInvalidation);
                return;
            }

            Field field = this.Fields.GetFieldFromPropertyDescriptor(propertyDescriptor);

            if (null == field)
                return;

            // When we validate the field it compares the proptype against the datatype. In this scenario someone 
            // had the collection declared and was not sure if we were using untyped. When the collection is empty
            // we would create an untyped based field type and then when the prop descriptors were updated we would 
            // end up having a mismatch.
            //
            bool wasReplaced = false;
            if (!deleted)
            {
                var fieldType = field != null ? field.DataType : null;
                // The field counts as replaced when it has a concrete type other than object that
                // differs from the new descriptor's type. Example: DataType int and a new
                // PropertyType string give true. DataType object gives false, so an untyped field
                // is simply updated.
                wasReplaced = fieldType != null && fieldType != typeof(object) && fieldType != propertyDescriptor.PropertyType;
            }

            // Check all providers in the event that the providers match but they are not the
            // same instance. This can occur when the data source is reset.
            for (int i = this._propertyDescriptorProviders.Count - 1; i >= 0; i--)
            {
                // Walks backwards so that RemoveAt on collected entries leaves the remaining
                // indices valid.
                WeakReference wr = this._propertyDescriptorProviders[i];
                LayoutPropertyDescriptorProvider pdProvider = CoreUtilities.GetWeakReferenceTargetSafe(wr) as LayoutPropertyDescriptorProvider;

                // We maintain an accumulating list of providers so this may return null if the
                // provider was already collected by the gc or someone else released it.
                //
                if (pdProvider == null)
                {
                    this._propertyDescriptorProviders.RemoveAt(i);
                    continue;
                }

                if (pdProvider.Provider == provider)
                {
                    pdProvider.Dirty();

                    // If the property was deleted and it was not an auto-generated field, stop checking.
                    // If it was deleted and it WAS an auto-generated layout, we still need to make the other layouts dirty.
                    if (deleted && (field == null || !field.AutoGenerated))
                        return;
                }
                else if (null != field && field.AutoGenerated)
                {
                    // if the field being replaced is an autogenerated field and this provider 
                    // has a descriptor for the field then we should not delete from the layout
                    // so the other providers can work with it, in addition when we replace
                    // the auto-generated field we should only do it if this isn't attached to
                    // an existing layout otherwise we'd do it twice
                    FieldLayout.FieldDescriptor descriptor = pdProvider.GetFieldDescriptor(field);

                    if (descriptor != null)
                    {
                        foundMatchInOtherLayout = true;
                        break;
                    }
                }
            }

            // If the property was deleted, we already did all the work we need to do, so just remove the field 
            // and exit out
            if (deleted)
            {
                // In the delete case we need to remove the field from our collection unless another
                // layout still has a descriptor for it.
                // 
                if (false == foundMatchInOtherLayout)
                    this.Fields.Remove(field);

                // For deletes the invalidation is posted even when postInvalidation is false.
                this.PostDelayedInvalidation();
                return;
            }

            // In the case where a property descriptor is being replaced and the auto-generated field
            // is being replaced it should be cloned and the clone processed through the code below.
            //
            if (wasReplaced && foundMatchInOtherLayout)
            {
                // The clone receives the new descriptor and is added as a non-primary field. The
                // original stays for the other provider whose descriptor still matches it.
                Field newField = field.Clone(true);
                newField.IsPrimary = false;
                newField.OnPropertyDescriptorChanged(propertyDescriptor, provider);

                this.Fields.Add(newField);
            }
            else
            {
                // Otherwise the field is updated in place, and its descriptor version is bumped so
                // that dependents see the change.
                field.OnPropertyDescriptorChanged(propertyDescriptor, provider);
                field.BumpPropertyDescriptorVersion();
            }

            // This invalidation needs to be done here, after OnPropertyDescriptorChanged has been called
            if (postInvalidation)
                this.PostDelayedInvalidation();
        }        

        #endregion // PropertyDescriptorChangedHelper		
    
        #region ReslotFieldInFieldsCollection

        /// <summary>
		/// Removes a field with the given index from the Fields collection if the field is located in the Fields collection 
		/// and figures out the  new index to insert a field at. This is used when inserting a new field in the Fields collection.
		/// </summary>
		/// <param name="insertAt">The given index to insert at. </param>
		/// <param name="fld">The field being inserted.</param>
		/// <returns>New index to insert at taking into account removal of the field.</returns>
		private int ReslotFieldInFieldsCollection( int insertAt, Field fld )
		{
			// A field already in Fields (Index >= 0) is removed from both Fields and FieldItems,
			// and its position is worked out from its previous sibling, ignoring the caller's
			// index. The return value is the slot after the inserted field, so successive calls
			// place fields in sequence. Example: insertAt 2 for a new field inserts it at 2 and
			// returns 3.
			int fldIndex = fld.Index;

			if ( fldIndex >= 0 )
			{
				this.Fields.RemoveAt( fldIndex );			
				
				// FieldItems is searched by IndexOf because the field's position there can differ
				// from its index in Fields.
				fldIndex = this.FieldItems.IndexOf( fld );
				
				if ( fldIndex >= 0 )
					this.FieldItems.RemoveAt( fldIndex );
                    
				insertAt = -1;
			}
            
			// A negative insertAt from the caller also means the field goes right after its
			// previous sibling.
			if ( insertAt < 0 )
			{
				insertAt = FindFieldInsertionIndex( fld );
			}
            
			this.Fields.Insert( insertAt, fld );
			return insertAt = insertAt + 1;
		}
        #endregion //ReslotFieldInFieldsCollection

		#region ResolveAutoFit

		/// <summary>
		/// Combines the layout's AutoFitMode with the presenter's AutoFit, then clears any
		/// direction the current view cannot auto-fit. Without a presenter the result is None.
		/// </summary>
		private static AutoFitState ResolveAutoFit( FieldLayout fl )
		{
			DataPresenterBase dp = fl._presenter;

			if ( null == dp )
				return AutoFitState.None;

			AutoFitState autoFit = AutoFitState.None;

			ViewBase view = dp.CurrentViewInternal;

			var autoFitMode = fl.AutoFitModeResolved;
			// Default mode defers to the presenter. When AutoFit resolves to true, both directions
			// are fitted. When AutoFit is unset (null), the mode acts like
			// OnlyWithVisibleStarFields. When AutoFit is set but does not resolve to true, the
			// mode acts like Never.
			if ( AutoFitMode.Default == autoFitMode )
			{
				// When the AutoFit of the presenter isn't set, only auto fit when there are
				// visible star fields.
				if ( dp.AutoFitResolved )
					autoFit = AutoFitState.WidthAndHeight;
				else if ( dp.AutoFit == null )
					autoFitMode = AutoFitMode.OnlyWithVisibleStarFields;
				else 
				    autoFitMode = AutoFitMode.Never;
			}

			// A mode that is still Default here, because the presenter's AutoFit resolved to true,
			// matches no case and keeps WidthAndHeight.
			switch ( autoFitMode)
			{
				case AutoFitMode.OnlyWithVisibleStarFields:
					// Width and height are tested separately. Example: a star width with only
					// fixed heights gives Width alone.
					if ( fl.HasStarFields( true ) )
						autoFit |= AutoFitState.Width;

					if ( fl.HasStarFields( false ) )
						autoFit |= AutoFitState.Height;
					break;
				case AutoFitMode.Never:
					autoFit = AutoFitState.None;
					break;
				case AutoFitMode.Always:
				case AutoFitMode.ExtendLastField:
					// always autosize since we don't know what the fields have or might
					// yet to have either in terms of star-sized fields or layout-driven
					// configuration.
					autoFit = AutoFitState.WidthAndHeight;
					break;
			}

			// The view's abilities override the mode: a view that cannot auto-fit width clears the
			// Width flag even in Always mode.
			if ( false == view.IsAutoFitWidthSupported )
				autoFit &= ~AutoFitState.Width;

			if ( false == view.IsAutoFitHeightSupported )
				autoFit &= ~AutoFitState.Height;

			return autoFit;
		}

		#endregion //ResolveAutoFit

        #region SlotNewFieldInGroup

        /// <summary>
        /// Places a newly added field in FieldItems to match its position in Fields. Index 0 goes
        /// first at the root, and the last position is appended at the root. Any other position is
        /// inserted just before the next field in Fields, inside whichever collection holds that
        /// field. Example: a new field at Fields index 2, where Fields[3] is child 1 of a group, is
        /// inserted at child index 1 of that group.
        /// </summary>
        private void SlotNewFieldInGroup(Field fld)
        {
            int newIndex = fld.Index;

            if (0 == newIndex)
                this.FieldItems.Insert(0, fld);
            else if (newIndex >= Fields.Count - 1)
                this.FieldItems.Add(fld);
            else
            {
                Field nextField = (Field)Fields[newIndex + 1];

                int groupIndex = nextField.IndexInParentGroup;
                FieldItemCollection owner = nextField.ParentCollection;

                // When the next field has no parent collection, the new field is not inserted
                // anywhere.
                if (null != owner)
                    owner.Insert(groupIndex, fld);
            }
        }
        #endregion // SlotNewFieldInGroup	
    
        #region SynchronizeFieldItemsFromFields

        /// <summary>
        /// Mirrors a Fields change into the FieldItems hierarchy. Adds, removes and moves within a
        /// flat list are applied directly. A reset, a replace, a move among groups, or an event
        /// without item lists falls through to a full reconcile.
        /// </summary>
        private void SynchronizeFieldItemsFromFields(NotifyCollectionChangedEventArgs e)
        {
            // _isSynchronizingFields makes calls that arrive during this method's own updates
            // return early. The method is also skipped while a layout is being cloned for export
            // and its fields are not yet initialized.
            if (_isSynchronizingFields || null != DataPresenterExportControlBase.FieldLayoutBeingCloned && !_areFieldsInitialized)
                return;

            // If the fields are being initialized and the field layout initialized event hasn't
            // been raised yet, the FieldItems collection will be synchronized later.
            // 
            if (_isInFieldInitialization && !_fieldLayoutInitializedEventRaised)
                return;

            bool synched = true;

            switch ( e.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    if (null != e.NewItems)
                    {
                        synched = false;
                        // The flag is set for the duration of each batch of mutations, so
                        // re-entrant calls return early.
                        _isSynchronizingFields = true;

                        foreach (object item in e.NewItems)
                        {
                            Field fld = item as Field;
                            if (null != fld)
                                this.SlotNewFieldInGroup(fld);
                        }
                        
                        _isSynchronizingFields = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (null != e.OldItems)
                    {
                        synched = false;
                        _isSynchronizingFields = true;
                        foreach (object item in e.OldItems)
                        {
                            Field fld = item as Field;
                            if (null != fld)
                            {
                                FieldItemCollection fldItemColl = fld.ParentCollection;
                                fldItemColl.Remove(fld);
                            }
                        }
                        _isSynchronizingFields = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Direct moves apply only to a flat FieldItems. In a flat list the Fields
                    // target index is used directly as the FieldItems target; with groups, the
                    // move falls through to the full reconcile below.
                    if (null != _fieldItems && !_fieldItems.HasGroups)
                    {
                        if (null != e.OldItems)
                        {
                            synched = false;
                            _isSynchronizingFields = true;
                            foreach (object item in e.OldItems)
                            {
                                Field fld = item as Field;
                                if (null != fld && _fieldItems == fld.ParentCollection)
                                    _fieldItems.Move(fld.IndexInParentGroup, e.NewStartingIndex);
                            }
                            _isSynchronizingFields = false;
                        }
                    }
                    break;
            }

            // Full reconcile: items not present in Fields are removed, missing fields are slotted
            // in, and Fields is then realigned to the order in the snapshot.
            if (synched)
            {
                _isSynchronizingFields = true;

                List<FieldItem> allfldItems = new List<FieldItem>(_fieldItems.GetFieldItems(true, false, true));
                List<Field> allflds = new List<Field>(this.Fields);
                HashSet<FieldItem> allfldsSet = new HashSet<FieldItem>(allflds);

                // Remove the items (fields and groups) that we didn't have in our 
                // logical hierarchy (this.FieldItems).
                //
                for (int i = allfldItems.Count - 1; i >= 0; i--)
                {
                    // Walks backwards so that removing from allfldItems leaves the indices still
                    // to be visited valid.
                    FieldItem fi = allfldItems[i];

                    if (false == allfldsSet.Contains(fi))
                    {
                        FieldItemCollection col = fi.ParentCollection;
                        if (null != col)
                        {
                            int index = fi.IndexInParentGroup;
                            if (index >= 0)
                                col.RemoveAt(index);
                        }

                        allfldItems.RemoveAt(i);
                    }
                }

                // Rebuilt from the surviving items for constant-time membership tests while
                // adding.
                HashSet<FieldItem> allfldItemsSet = new HashSet<FieldItem>(allfldItems);

                // Add info in this.Fields to the this.FieldItems.
                //
                int count = allflds.Count;
                if (count > allfldItems.Count)
                {
                    for (int i = 0; i < count; i++)
                    {
                        Field fld = allflds[i];
                        if (null != fld && false == allfldItemsSet.Contains(fld))
                            this.SlotNewFieldInGroup(fld);
                    }
                }
                
                // Handle field index changes.
                //
                this.Fields.SynchronizeOrder(allflds);
                _isSynchronizingFields = false;
            }

			// Don't verify the root field items unless all the fields have been initialized. If the fields are
			// being initialzied, we will re-verify the root field items inside InitializeFields once all the
			// fields have been initialized.
			//
			if (this.IsInitialized)
				this.VerifyRootFieldItems();
        }
        #endregion // SynchronizeFieldItemsFromFields	

        #region VerifyTreeMappingsImpl

        /// <summary>
        /// Rebuilds the map from the default layout's field items to this layout's fields and
        /// placeholders in tree views. The dirty flag is cleared first. The method dereferences
        /// _presenter, so a presenter must be attached.
        /// </summary>
        private void VerifyTreeMappingsImpl()
        {
            _areTreeFieldMappingsDirty = false;

            FieldLayout defaultFieldLayout = _presenter.DefaultFieldLayout;

            // An alignment layout that is no longer the default one is detached before remapping.
            if ( null != _alignmentFieldLayout && defaultFieldLayout != _alignmentFieldLayout )
                this.AlignmentFieldLayout = null;

			// With no default layout every mapping is dropped. _placeholderFieldsVersion is bumped
			// only when placeholders existed, so readers see a change only when the list actually
			// changed.
			if (null == defaultFieldLayout)
			{
                if ( null != _fieldMap )
                    _fieldMap.Clear();
                if ( null != _placeholderFields )
                {
                    _placeholderFields = null;
                    _placeholderFieldsVersion++;
                }
                _fieldItemsForLayout = null;

				return;
			}
            
            // Non-expandable default fields are keyed by label through LabelComparer; expandable
            // fields never take part in mapping.
            Dictionary<object, FieldItem> defaultTreeFields = new Dictionary<object, FieldItem>( new LabelComparer( ) );
            foreach (Field defField in defaultFieldLayout.Fields)
            {
                if (false == defField.IsExpandableResolved)
                {
                    object label = defField.Label;

					// Support for when the field has duplicate names. Usually that's the case when the
					// field doesn't have a name set on it. Then we'll have 2 nulls in the dictionary and
					// we'll have to work around that.
					// 
					if (null == label || defaultTreeFields.ContainsKey(label))
						label = new object();
					
					// A null or repeated label gets a fresh object key. The field stays in the
					// dictionary, and so can still be matched by name later, but can never be
					// matched by label. Example: for two default fields labelled "Total", the
					// second is stored under a new object key.
					defaultTreeFields[label] = defField;
                    
                    // reset MappedTreeField to null since the default field layout's fields aren't
                    // mapped to other fields
                    defField.MappedTreeField = null;
                }
            }
            
            // The default layout itself, and any layout outside a tree view, keeps no map; the
            // loop above has just cleared the default fields' own mappings.
            if (defaultFieldLayout == this ||  !_presenter.IsTreeView)
            {
                _fieldMap = null;
                if (null != _placeholderFields)
                {
                    _placeholderFields = null;
                    _placeholderFieldsVersion++;
                }
                _fieldItemsForLayout = null;
                return;
            }
            
            // Auto size field layout info is defined in terms of our own mapped fields
            // so if mappings change, it needs to be recalced.
            _autoSizeInfo = null;
          
            // The previous map and placeholders are kept so that placeholders can be reused and an
            // unchanged order can be detected.
            Dictionary<FieldItem, FieldItem> prevMap = _fieldMap;
            FieldItem[] oldPlaceholderFields = _placeholderFields;
            
            _fieldMap = new Dictionary<FieldItem, FieldItem>();
            
            // Set the alignment field layout and let it handle the mapping.
            // 
            this.AlignmentFieldLayout = defaultFieldLayout;            

            #region Initial mapping of fields between this and the default field layout

            List<Field> unmappedFields = new List<Field>();

            // Determine all the fields in the field layout that we need to map.
            List<Field> allthisFields = new List<Field>(this.Fields);
            // When Fields is empty but FieldItems has content, the fields to map are gathered from
            // the item hierarchy instead.
            if (allthisFields.Count == 0 && this.FieldItems.Count > 0)
            {
                foreach (FieldItem fi in this.FieldItems.GetFieldItems(true, false, true))
                {
                    Field fld = fi as Field;
                    if (null != fld)
                        allthisFields.Add(fld);
                }
            }

            // First try to map them based on the Label property of the field.
            foreach (Field candidateField in allthisFields)
            {
                // Pass 1 matches labels exactly. Each default field is removed once matched, so
                // two fields never map to the same target. Fields with a null label are skipped
                // entirely: they enter none of the later passes and are not marked as unmapped.
                if (!candidateField.IsExpandableResolved && null != candidateField.Label)
                {
                    FieldItem defField;
                    if (defaultTreeFields.TryGetValue(candidateField.Label, out defField))
                    {
                        candidateField.MappedTreeField = defField as Field;
                        defaultTreeFields.Remove( candidateField.Label );                        
                        _fieldMap.Add(defField, candidateField);
                    }
                    else
                        unmappedFields.Add(candidateField);
                }
            }
            
            // The remaining default items are indexed by Name for the passes that follow. A later
            // item with the same Name overwrites an earlier one.
            Dictionary<string, FieldItem> namedFieldMap = new Dictionary<string, FieldItem>( );
            foreach (FieldItem fi in defaultTreeFields.Values)
            {
                namedFieldMap[fi.Name] = fi;
            }
            
            // Then try to map the fields that had labels but they didn't match using the field name.
            if ( unmappedFields.Count > 0 )
            {
                // Pass 2 compares a string label on this field against the default items' names.
                // Example: label "Qty" maps to a default field named "Qty" whose label is
                // "Quantity". The i-- after RemoveAt keeps the loop from skipping the next entry.
                for ( int i = 0; i < unmappedFields.Count; i++ )
                {
                    Field fld = unmappedFields[i];

                    if ( fld.Label is string )
                    {
                        FieldItem defField;
                        if ( namedFieldMap.TryGetValue( (string)fld.Label, out defField ) )
                        {
                            fld.MappedTreeField = defField as Field;
                            namedFieldMap.Remove( (string)fld.Label );
                            _fieldMap.Add( defField, fld );

                            unmappedFields.RemoveAt( i );
                            i--;
                        }
                    }
                }

                // Then try to map the rest of the unmapped fields using their names.
                if ( unmappedFields.Count > 0 )
                {
                    // Pass 3 compares this field's Name with the remaining default names and
                    // accepts only a Field as the target, not a group.
                    for ( int i = 0; i < unmappedFields.Count; i++ )
                    {
                        Field fld = unmappedFields[i];
                        string name = fld.Name;

                        FieldItem defField;
                        if ( namedFieldMap.TryGetValue( name, out defField ) && defField is Field )
                        {
                            fld.MappedTreeField = defField as Field;
                            namedFieldMap.Remove( name );
                            _fieldMap.Add( defField, fld );

                            unmappedFields.RemoveAt( i );
                            i--;
                        }
                    }
                }
            }
            
            // Finally mark the remaining ones as unmapped. 
            if ( unmappedFields.Count > 0 )
            {
                foreach ( Field fld in unmappedFields )
                {
                    // Unmatched fields receive the shared UnMappedField marker rather than null,
                    // which sets them apart from the default layout's own fields.
                    fld.MappedTreeField = Field.UnMappedField;
                }
            }

            // Debug explanation.
            // ------------------
            if ( 0 == _fieldMap.Count )
            {
                // When no field maps, a diagnostic explaining how to map or collapse these records
                // is logged, and the mapping continues.
                Field parentField = this.ParentField;

                StringBuilder debugStr = new StringBuilder( );
                debugStr.Append( string.Format( "There are no fields in FieldLayout: '{0}'", this ) );

                if ( null != parentField )
                    debugStr.Append( string.Format( " (from parent field: '{0}')", parentField ) );
                
                debugStr.Append( " that map to fields in the default FieldLayout. " );
                debugStr.Append( Environment.NewLine );

                if ( null != parentField )
                {
                    debugStr.Append( string.Format( "  - To collapse these records set the {0} Field's Visibility property to 'Collapsed'. ", parentField.Name ) );
                    debugStr.Append( Environment.NewLine );
                }

                debugStr.Append( "  - To map a field from this FieldLayout set its 'Label' property so that it matches a field's Label or Name in the default FieldLayout." );
                debugStr.Append( Environment.NewLine );

                GridUtilities.LogDebuggerError( debugStr.ToString( ) );
            }
            
            #endregion // Initial mapping of fields between this and the default field layout

            #region Create placeholders and maps for unmapped fields in this FieldLayout

            // Don't add the hidden fields in the default FieldLayout to the placeholders.
            // 
            if ( namedFieldMap.Count > 0 )
            {
                // Collapsed or invalid default items are dropped so that no placeholders are made
                // for them. They are copied to a list first because namedFieldMap changes inside
                // the loop.
                List<FieldItem> hiddenFields = new List<FieldItem>( namedFieldMap.Values );
                for ( int i = 0; i < hiddenFields.Count; i++ )
                {
                    FieldItem fi = hiddenFields[i];

                    if ( fi.VisibilityResolved == Visibility.Collapsed || !fi.IsValid )
                        namedFieldMap.Remove( fi.Name );
                }
            }
            
            // Placeholders cover the unmatched default items followed by the items returned by the
            // default layout's GetFieldItems(false, true, true), in that order.
            List<FieldItem> combinedFilds = new List<FieldItem>( namedFieldMap.Values );
            combinedFilds.AddRange( defaultFieldLayout.FieldItems.GetFieldItems( false, true, true ) );

            // Only remove placeholders excplicitly if we can't guarantee the order of them.
            // 
            bool orderUnchanged = false;
            // The old placeholders are kept only when the count is the same and every old
            // placeholder's target is still among the combined items. The check tests membership,
            // not position.
            if ( null != oldPlaceholderFields && oldPlaceholderFields.Length > 0 )
            {
                if ( oldPlaceholderFields.Length == combinedFilds.Count )
                {
                    // If the count is the same, verify that all the fields are in the same order in
                    // the defaultFieldLayout.
                    orderUnchanged = true;
                    for ( int i = 0; i < oldPlaceholderFields.Length; i++ )
                    {
                        FieldItem fi = oldPlaceholderFields[i];
                        
                        // If the placeholder is no longer in the field layout or in a different 
                        // order index, then we can no longer be sure the order has remained the
                        // same.
                        // 
                        if ( null != fi && false == combinedFilds.Contains( fi.MappedTreeField ) )
                        {
                            orderUnchanged = false;
                            break;
                        }
                    }
                }

                // If we can't establish that the order has remained the same, then we need
                // to recreate the placeholders. So clear the old placeholders explicitly.
                //
                if ( false == orderUnchanged )
                {
                    // Setting index -1 detaches each old placeholder before new ones are assigned.
                    for ( int i = 0; i < oldPlaceholderFields.Length; i++ )
                        oldPlaceholderFields[i].SetPlaceholderIndex( -1 );
                }
            }
            
            // When the order is kept, the existing placeholders are added to the new map again and
            // the version is not bumped.
            if ( orderUnchanged )
            {
                if ( null != _placeholderFields )
                {
                    for ( int i = 0; i < _placeholderFields.Length; i++ )
                    {
                        FieldItem fi = _placeholderFields[i];
                        _fieldMap.Add( fi.MappedTreeField, fi );
                    }
                }
            }
            else
            {
                // Determine the combined set of fields and create placeholders for the
                // entire set.
                //
                if ( combinedFilds.Count == 0 )
                    _placeholderFields = null;
                else
                {
                    _placeholderFields = new FieldItem[combinedFilds.Count];

                    int index = 0;
                    foreach ( FieldItem fieldItem in combinedFilds )
                    {
                        FieldItem placeholder;
                        FieldItem prevPlaceholder;

                        // Try to reuse the placeholder from the previous map if possible so the
                        // pointers to the fields don't change. This way page fields' and outlook fields'
                        // selected fields won't get cleared.
                        // 
                        if ( null != prevMap 
                            && prevMap.TryGetValue( fieldItem, out prevPlaceholder )
                            && prevPlaceholder.IsPlaceholderForTreeViewInternal )
                        {
                            // Reuse the old placeholder.                                
                            //
                            placeholder = prevPlaceholder;
                        }
                        else
                        {
                            // A group target gets a PlaceholderFieldGroup; any other item gets a
                            // PlaceholderField.
                            placeholder = fieldItem is FieldGroup 
                                ? (FieldItem) new PlaceholderFieldGroup( this, fieldItem as FieldGroup )
                                : new PlaceholderField( this, fieldItem as Field );
                        }

                        _fieldMap.Add( fieldItem, placeholder );
                        // Each placeholder's index is its position in _placeholderFields. Example:
                        // three combined items give indices 0, 1 and 2.
                        placeholder.SetPlaceholderIndex( index );

                        _placeholderFields[index] = placeholder;
                        index++;
                    }
                }

                // Bumped once after rebuilding so that readers of the placeholder list see the new
                // set.
                _placeholderFieldsVersion++;
            }

            #endregion // Create placeholders and maps for unmapped fields in this FieldLayout
			
            #region Initialize parent group refs of the placeholders

            // Initialize parent group refs of the placeholders.
            //
            if ( null != _placeholderFields )
            {
				// Two passes: every placeholder's parent group is reset first, and only then does
				// each placeholder group initialize its children.
				foreach ( FieldItem item in _placeholderFields )
					item.InitializeParentGroup( null );

                foreach ( FieldItem item in _placeholderFields )
                {
					PlaceholderFieldGroup grp = item as PlaceholderFieldGroup;
					if ( null != grp )
						grp.InitializeChildren( );
                }
				
            }

            #endregion // Initialize parent group refs of the placeholders

            // Create a new field item collection out of the fields/placeholders in this FieldLayouts.Fields.
            // 
            _fieldItemsForLayout = new FieldItemCollection( this );
            // Runs only after the map and the placeholders are complete, because the new
            // collection is built from them against the default layout.
            _fieldItemsForLayout.InitializeFromMappedFields( defaultFieldLayout, null );			

            // Sorted fields, summary definitions and filters are then synchronized against the new
            // mapping. The final Fields version bump notifies dependents that the mapping has
            // changed.
            SynchronizeSortedFields( );
            SynchronizeSummaryDefinitions( );

            VerifyFiltersAreSynchronized( );

            _fields.BumpVersion( );
        }        

        #endregion // VerifyTreeMappingsImpl
        
		#endregion //Internal Methods	
		
		#endregion //Methods
   
	}
}
