/*
 * Builds and keeps up a record layout's columns from the properties of the bound data.
 * InitializeFields reads a data item's property descriptors, matches them to existing fields or
 * auto-generates new ones, links the layout to a parent expandable field, raises the initializing
 * and initialized events, and then fills in fields that handlers added. IsListObjectCompatible
 * decides whether an incoming item fits this layout by comparing bound field names and types
 * against its properties. A weakly referenced list of wrapped property descriptor providers is
 * shared by GetProvider, IsProviderCached and HasComparablePropertyDecsciptor, and each of them
 * drops collected entries as it walks the list. Template refreshes go through
 * InvalidateGeneratedStyles, and its async variant folds repeated requests into one pending
 * dispatcher operation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Collections.Specialized;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Controls;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Helpers;
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Private Members

		/// <summary>
		/// Created lazily by GetFixedFieldInfo and flipped together with the field positions when
		/// FlipFieldPositions runs.
		/// </summary>
		private FixedFieldLayoutInfo _fixedFieldInfo = null;

		/// <summary>
		/// Set by Initialize once a template generator is attached. FlipFieldPositions and
		/// OnFieldAddedToCollection check it.
		/// </summary>
		private bool _isInitialized = false;

		/// <summary>
		/// Generator supplied by the current view. Initialize stores it, and
		/// InvalidateGeneratedStyles tells it to invalidate its templates.
		/// </summary>
		internal FieldLayoutTemplateGenerator _styleGenerator;

		// Having a cache of header presenters is an improvement, because once we 
		// create all the needed header presenters, we don't need to create any more.
		private List<HeaderPresenter> _headerPresenterCache;

		/// <summary>
		/// Holds data only while InitializeFields runs on a DataView source, so
		/// GetLabelFromPropertyDescriptor can find captions by column name without scanning the
		/// table. The finally block of InitializeFields sets it back to null.
		/// </summary>
		private Dictionary<string, DataColumn> _dataColumnMap;

		/// <summary>
		/// True when the last list object passed to InitializeFields was an
		/// EnumerableObjectWrapper.
		/// </summary>
		private bool _wrapsEnumerableObject;

		/// <summary>
		/// Set just before InitializeFields raises the initialized event.
		/// </summary>
		private bool _fieldLayoutInitializedEventRaised;

		#endregion //Private Members

		#region Internal Methods

		/// <summary>
		/// When verifyTemplate is true, the generator is first asked to produce its templates,
		/// unless it is already generating them. That check keeps generation from being re-entered
		/// from inside itself.
		/// </summary>
		internal Infragistics.Windows.DataPresenter.Internal.FixedFieldLayoutInfo GetFixedFieldInfo( bool verifyTemplate )
		{
			if ( null == _fixedFieldInfo )
				_fixedFieldInfo = new Infragistics.Windows.DataPresenter.Internal.FixedFieldLayoutInfo( this );

			
			if ( verifyTemplate )
			{
				FieldLayoutTemplateGenerator gen = this.StyleGenerator;
				if ( null != gen && ! gen.IsGeneratingTemplates )
					gen.GenerateTemplates( );
			}

			return _fixedFieldInfo;
		}

		/// <summary>
		/// The UI type comes from the layout's own settings first, then from the presenter-wide
		/// settings. If both give Default, it is inferred: any fixable field gives
		/// ButtonAndSplitter, and fixed fields alone give Splitter. For example, settings at
		/// Default with hasFixable false and hasFixed true gives Splitter. When the presenter does
		/// not support fixed fields, or nothing resolves, the result is None, so Default is never
		/// returned.
		/// </summary>
		internal FixedFieldUIType GetFixedFieldUITypeResolved( bool hasFixed, bool hasFixable )
		{
			FixedFieldUIType t = FixedFieldUIType.Default;

			DataPresenterBase dp = _presenter;

			if ( null != dp && dp.IsFixedFieldsSupportedResolved )
			{
				if ( null != _settings )
					t = _settings.FixedFieldUIType;

				if ( FixedFieldUIType.Default == t && _presenter.HasFieldLayoutSettings )
					t = _presenter.FieldLayoutSettings.FixedFieldUIType;

				if ( FixedFieldUIType.Default == t )
				{
					if ( hasFixable )
						t = FixedFieldUIType.ButtonAndSplitter;
					else if ( hasFixed )
						t = FixedFieldUIType.Splitter;
				}
			}

			return FixedFieldUIType.Default == t
				? FixedFieldUIType.None
				: t;
		}

		/// <summary>
		/// Takes the first cached presenter and removes it from the cache so it is not handed out
		/// twice. If the cache is empty, a new presenter is created. Both paths run
		/// InitializeHeaderPresenter, so a reused instance is set up again for this layout.
		/// </summary>
		internal HeaderPresenter GetHeaderPresenterFromCache( )
		{
			// Check if we have a cached header presenter that we can use.
			HeaderPresenter header = null;

			if ( _headerPresenterCache != null && _headerPresenterCache.Count > 0 )
			{
				header = _headerPresenterCache[ 0 ];

				_headerPresenterCache.RemoveAt( 0 );

				this.InitializeHeaderPresenter(header);

				// return the header presenter
				return header;
			}
			

			// don't create the header presenter until it is needed
			header = new HeaderPresenter( );
            
			this.InitializeHeaderPresenter(header);

			// return the header presenter
			return header;
		}

		/// <summary>
		/// A backing DataColumn's Caption is preferred over the descriptor's DisplayName. The
		/// column is looked up in order: from the descriptor itself, then from the map built during
		/// InitializeFields, then by name in the DataView's table. If no column is found, or its
		/// caption is null, DisplayName is used.
		/// </summary>
		internal string GetLabelFromPropertyDescriptor(PropertyDescriptor pd, object pdSource)
		{
			string label = null;

			DataColumn dataColumn = null;

			DataColumnPropertyDescriptor dataColumnPropertyDescriptor = pd as DataColumnPropertyDescriptor;
			if(dataColumnPropertyDescriptor != null)
			{
				dataColumn = dataColumnPropertyDescriptor.Column;
			}
			else if(_dataColumnMap != null)
			{
				_dataColumnMap.TryGetValue(pd.Name, out dataColumn);
			}
			else
			{
				DataView pdView = pdSource as DataView;


				if (pdView != null && pdView.Table != null)
				{
					// IndexOf returns -1 when no column has this name, and dataColumn then stays
					// null.
					int i = pdView.Table.Columns.IndexOf(pd.Name);

					if(i >= 0)
						dataColumn = pdView.Table.Columns[i];

				}
			}

			if(dataColumn != null)
				label = dataColumn.Caption;

			if(label == null)
			{
				label = pd.DisplayName;
			}

			return label;
		}

		/// <summary>
		/// Asks the presenter's layout collection for the raw provider for this item and wraps it
		/// through the other overload. Returns null when the data yields no provider.
		/// </summary>
		internal LayoutPropertyDescriptorProvider GetProvider(object listObject, IEnumerable containingCollection)
		{
			PropertyDescriptorProvider provider = _presenter.FieldLayouts.GetPropertyDescriptorProvider(listObject, containingCollection);

			if (null == provider)
				return null;

			return GetProvider( provider );
		}

		/// <summary>
		/// Returns a cached wrapper whose provider reports itself compatible with the given one;
		/// otherwise creates, caches and returns a new wrapper. The loop runs backward so RemoveAt
		/// on collected entries does not skip items. It keeps scanning after a match so every dead
		/// reference is pruned. Because the scan starts at the end, the wrapper kept is the most
		/// recently added compatible one.
		/// </summary>
		internal LayoutPropertyDescriptorProvider GetProvider(PropertyDescriptorProvider propDescProvider)
		{
			if (_propertyDescriptorProviders == null)
			{
				_propertyDescriptorProviders = new List<WeakReference>();
			}
			else
			{
				LayoutPropertyDescriptorProvider compatLayoutPropDescCollection = null;
				for ( int i = _propertyDescriptorProviders.Count - 1; i >= 0; i-- )
				{
					WeakReference wr = _propertyDescriptorProviders[i];
					LayoutPropertyDescriptorProvider cp = CoreUtilities.GetWeakReferenceTargetSafe( wr ) as LayoutPropertyDescriptorProvider;

					if ( null == cp )
					{
						_propertyDescriptorProviders.RemoveAt( i );
						continue;
					}
					else if ( null == compatLayoutPropDescCollection && cp.Provider.IsCompatibleProvider(propDescProvider ))
					{
						compatLayoutPropDescCollection = cp;
					}
				}

				if (null != compatLayoutPropDescCollection)
					return compatLayoutPropDescCollection;
			}

			LayoutPropertyDescriptorProvider layoutProv = new LayoutPropertyDescriptorProvider( this, propDescProvider );
			// Only a WeakReference is stored, so this list alone does not keep the wrapper alive.
			_propertyDescriptorProviders.Add( new WeakReference( layoutProv ) );
			return layoutProv;
		}

		/// <summary>
		/// With selector numbers turned off, the specified extent is returned unchanged. A header
		/// record is measured using the record it is attached to, so its selector matches that
		/// record's number. For LeftAligned or RightAligned, the result is the larger of the label
		/// height and the specified extent: specified 20 with a 15x30 label gives 30. For other
		/// locations the label width is added: 20 + 15 = 35.
		/// </summary>
		internal double GetRecordSelectorExtent( Record rcd )
		{
			double specifiedExtent = this.RecordSelectorExtentResolved;

			RecordSelectorNumberType recordSelectorNumberType = this.RecordSelectorNumberTypeResolved;
			if (recordSelectorNumberType != RecordSelectorNumberType.None)
			{
				Record rcdForSelector = rcd;

				HeaderRecord headerRecord = rcd as HeaderRecord;

				if (headerRecord != null)
				{
					if (headerRecord.AttachedToRecord != null)
					{
						rcdForSelector = headerRecord.AttachedToRecord;
					}
				}

				Size recordSelectorLabelSize = this.TemplateDataRecordCache.GetRecordSelectorNumberSize(rcdForSelector);

				RecordSelectorLocation recordSelectorLocation = this.RecordSelectorLocationResolved;

				if (recordSelectorLocation == RecordSelectorLocation.LeftAligned
					|| recordSelectorLocation == RecordSelectorLocation.RightAligned)
				{
					return Math.Max(recordSelectorLabelSize.Height, specifiedExtent);
				}
				else
				{
					return specifiedExtent
						 + recordSelectorLabelSize.Width;
				}
			}
			else
			{
				return specifiedExtent;
			}
		}

		/// <summary>
		/// One strategy is cached per kind of item (record, cell, field). Each call passes the
		/// cached strategy and the currently resolved selection type to the factory, and the result
		/// replaces the cached one. Items of any other type get null.
		/// </summary>
		internal Selection.SelectionStrategyBase GetSelectionStrategyForItem( Selection.ISelectableItem item )
		{
			if ( item is Record )
			{
				_selectionStrategyRecord = this.GetSelectionStrategyHelper( this.SelectionTypeRecordResolved, _selectionStrategyRecord );
				return _selectionStrategyRecord;
			}
			else if ( item is Cell )
			{
				_selectionStrategyCell = this.GetSelectionStrategyHelper( this.SelectionTypeCellResolved, _selectionStrategyCell );
				return _selectionStrategyCell;
			}
			else if ( item is Field )
			{
				_selectionStrategyField = this.GetSelectionStrategyHelper( this.SelectionTypeFieldResolved, _selectionStrategyField );
				return _selectionStrategyField;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Forwards to SelectionStrategyBase.GetSelectionStrategy with this layout's DataPresenter.
		/// </summary>
		private Selection.SelectionStrategyBase GetSelectionStrategyHelper( Controls.SelectionType selectionType, Selection.SelectionStrategyBase oldStrategy )
		{
			return Selection.SelectionStrategyBase.GetSelectionStrategy( selectionType, this.DataPresenter, oldStrategy );
		}

		internal void FlipFieldPositions()
		{
			if ( ! this.IsInitialized && this.AutoGenerateFieldsResolved )
				return;

			if ( _autoGeneratedPositions != null )
				_autoGeneratedPositions.FlipFieldPositions();

			// When the FlowDirection is flipped we should flip the field sizing info as well.
			// 
			if ( null != _fieldLayoutInfo )
				_fieldLayoutInfo.FlipFieldPositions( );

			if ( null != _fixedFieldInfo )
				_fixedFieldInfo.FlipFieldPositions( );

			foreach( FieldItem fi in this.FieldItems.GetFieldItems( true, true, true ) )
				fi.FlipFieldPositions();

			this.InvalidateGeneratedStylesAsnyc( true, true );
		}

		/// <summary>
		/// Returns true if any live cached provider has a comparable descriptor for the field's
		/// name. The backward walk removes collected weak references as it goes.
		/// </summary>
		internal bool HasComparablePropertyDecsciptor(Field field)
		{
			for (int i = _propertyDescriptorProviders.Count - 1; i >= 0; i--)
			{
				WeakReference wr = _propertyDescriptorProviders[i];
				LayoutPropertyDescriptorProvider cp = CoreUtilities.GetWeakReferenceTargetSafe(wr) as LayoutPropertyDescriptorProvider;

				if (null == cp)
				{
					_propertyDescriptorProviders.RemoveAt(i);
					continue;
				}

				if (cp.HasComparablePropertyDescriptor(field.Name))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Called from InitializeFields only after fields have been generated. The cached cell
		/// presentation is cleared before the generator's value is copied into the read-only
		/// property. InternalVersion is bumped only when a generator is present.
		/// </summary>
		internal void Initialize(FieldLayoutTemplateGenerator styleGenerator)
		{
			_styleGenerator = styleGenerator;

			if (null != styleGenerator)
			{
				_cachedCellPresentation = null;
				this.SetValue(CellPresentationPropertyKey, styleGenerator.CellPresentation);
			}

			this.InvalidateCellContentAlignmentResolved();

			_isInitialized = true;

			_hasBeenInitializedAfterDataSourceChange = true;

			// Bump the internal version when the field layout is initialized.
			//
			if (null != styleGenerator)
			{
				this.InternalVersion++;
			}
		}

		/// <summary>
		/// Passes a null provider, so the overload below resolves it from the list object.
		/// </summary>
		internal void InitializeFields(object listObject, IEnumerable containingCollection, RecordCollectionBase parentRecordCollection)
		{
			this.InitializeFields( listObject, containingCollection, parentRecordCollection, null );
		}

		/// <summary>
		/// Returns at once without a presenter, or if fields were already initialized. The flag is
		/// set at the start of the try block, so calls that re-enter from the raised events also
		/// return immediately.
		/// </summary>
		internal void InitializeFields(object listObject, IEnumerable containingCollection, RecordCollectionBase parentRecordCollection, PropertyDescriptorProvider propertyDescriptorProvider)
		{
			if (_presenter == null || _areFieldsInitialized)
				return;

			// Track when we are initializing the fields.
			// 
			_isInFieldInitialization = true;

			try
			{
				_areFieldsInitialized = true;

				// Remembers whether the item is an EnumerableObjectWrapper.
				_wrapsEnumerableObject = listObject is EnumerableObjectWrapper;

				_presenter.RaiseFieldLayoutInitializingEvent(this);

				// Make sure the field synchronization is completed before Generating Fields,
				// or else we'll create fields twice
				SynchronizeFieldCollections();

				bool autoGenerate = this.AutoGenerateFieldsResolved;
				// Snapshot of the current fields. InitializeFieldHelper sets each matched entry to
				// null, so the entries left afterward are fields that no property matched.
				Field[] oldFields = new Field[this.Fields.Count];

				if(this.Fields.Count > 0)
					this.Fields.CopyTo(oldFields,0);

				if (null == propertyDescriptorProvider)
				{
					propertyDescriptorProvider = _presenter.FieldLayouts.GetPropertyDescriptorProvider( listObject, containingCollection );
				}

				// The key is taken from the provider only when none has been set.
				if (this.Key == null)
					this.InitializeKey( propertyDescriptorProvider.Key );

				object source = propertyDescriptorProvider.Source;

				// create a map of DataColumns vs column names to prevent O(n^2) search below
				DataView dataView = (source as DataView);
				// Maps column name to DataColumn for this pass only, so each label lookup avoids a
				// linear scan.
				if (dataView != null && dataView.Table != null)
				{
					this._dataColumnMap = new Dictionary<string, DataColumn>();
                    foreach (DataColumn dataColumn in dataView.Table.Columns)
                        this._dataColumnMap.Add(dataColumn.ColumnName, dataColumn);	
				}

				PropertyDescriptorCollection props = propertyDescriptorProvider.GetProperties();
				int fieldsAlreadyGenerated = 0;
				int nProperties = props.Count;

				for (int i = 0; i < nProperties; i++)
				{
					this.InitializeFieldHelper(props[i], source, oldFields, autoGenerate, ref fieldsAlreadyGenerated);
				}

				// For a leftover field, the BindingType decides: any type other than
				// UnboundFieldBindingType just gets a default label from its name if it lacks one.
				// UnboundFieldBindingType means no property matched its name, which throws
				// NotSupportedException unless the provider is XML-node based.
				for (int i = 0; i < oldFields.Length; i++)
				{
					Field field = oldFields[i];

					if ( null != field )
					{
						if ( field.BindingType != Field.UnboundFieldBindingType )
						{
							// if the field does not have a valid label, initialize it with the name
							if (field.Label == null && field.Name != null)
							{
								field.InitializeDefaultLabel(field.Name);
							}
						}
						else
						{
							// If this is a collection of xmlnodes, then the field may not 
							// be accessing a property on the object though since you 
							// could use a select-nodes xpath expression.
							//
							if ( !(propertyDescriptorProvider is XmlNodePropertyDescriptorProvider) )
							{
								throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_8", field.Name, propertyDescriptorProvider.Source.ToString()));
							}
						}				
					}
				}

				// The view's generator is attached only once, after the fields exist.
				FieldLayoutTemplateGenerator styleGenerator = this._presenter.CurrentViewInternal.GetFieldLayoutTemplateGenerator( this );

				// Cannot initialize until after the fields have been newly generated and added
				if (styleGenerator != null && !this.IsInitialized)
					this.Initialize( styleGenerator );

				if (this._sortedFields != null)
				{
					this._sortedFields.OnOwnerInitialized();
				}

				this._areFieldsAutoGenerated = autoGenerate;

				// When the records belong to an expandable field record, that field and its owner
				// layout become this layout's parent. Only the parent key and name that are still
				// null are filled in, so values set explicitly are kept.
				ExpandableFieldRecord recParent = parentRecordCollection != null ? parentRecordCollection.ParentRecord as ExpandableFieldRecord : null;
				Field efParent = recParent != null ? recParent.Field : null;
				if (null != efParent)
				{
					// if the child layout doesn't already have the explicitly set parent 
					// relationship info then set it now.
					if (this.ParentFieldLayoutKey == null && this.ParentFieldName == null)
						this.InitializeParentInfo(efParent.Owner, efParent);
					else
					{
						FieldLayout efParentLayout = efParent.Owner;

						if (this.ParentFieldLayoutKey == null)
						{
							this._parentFieldLayout = efParentLayout;
							this.ParentFieldLayoutKey = efParentLayout.Key;
						}

						if (this.ParentFieldName == null)
						{
						    this._parentField = null;
							this.ParentFieldName = efParent.Name;
						}
					}
				}

				// Caches the provider if none is cached yet, so the provider list that
				// HasComparablePropertyDecsciptor walks exists after initialization.
				if ( null == _propertyDescriptorProviders && null != propertyDescriptorProvider )
					this.GetProvider( propertyDescriptorProvider );

				_fieldLayoutInitializedEventRaised = true;

				// Snapshots the fields before raising the initialized event, because handlers can
				// add fields to the collection.
				HashSet oldFieldsHS = new HashSet();
				oldFieldsHS.AddItems(_fields);    

				this._presenter.RaiseFieldLayoutInitializedEvent(this);

				HashSet newFieldsHS = new HashSet();
				newFieldsHS.AddItems(_fields);

				// Added fields with UnboundFieldBindingType that were not present before the event
				// are matched to properties by name and initialized with autoGenerate false, so
				// nothing new is created. For example, a handler that adds "Price" gets Price's
				// descriptor, type and label.
				if (false == HashSet.AreEqual(oldFieldsHS, newFieldsHS))
				{
					// Get the added fields by doing a difference between the new fields and the version of the fields before
					// raising the events.
					Dictionary<string, Field> addedFields = new Dictionary<string, Field>();
					foreach (Field field in newFieldsHS)
					{
						if (Field.UnboundFieldBindingType == field.BindingType && !oldFieldsHS.Exists(field))
							addedFields[field.Name] = field;
					}

					// If some fields were added, initialize them against the properties.
					if (addedFields.Count > 0)
					{
						// The loop stops early once every added field has found its property.
						int alreadyGenerated = 0;
						for (int i = 0; i < nProperties; i++)
						{
							PropertyDescriptor pd = props[i];
							Field field;

							if (null != pd && addedFields.TryGetValue(pd.Name, out field))
							{
								this.InitializeFieldHelper(pd, source, new Field[] { field }, false, ref alreadyGenerated);

								// Remove the field from the dictionary.
								addedFields.Remove(pd.Name);

								// If no more fields are left, break out of the loop.
								if (0 == addedFields.Count)
									break;
							}
						} 
					}
				}

				// Apply customizations that were deferred until now. These
				// would return right away in case there aren't any.
				//
				_presenter.CustomizationsManager.ApplyCustomizations();

				// Bumps the group-by area style version, then verifies the root field items.
				_presenter.BumpGroupByAreaStyleVersion();

				VerifyRootFieldItems( );
			}
			finally
			{
				// The finally block runs even when the NotSupportedException above is thrown. It
				// marks tree mappings dirty for tree views, notifies record filters, releases the
				// column map and resets the initialization flag.
				_areTreeFieldMappingsDirty = this.IsTreeView;

				if (_recordFilters != null)
					_recordFilters.OnFieldLayoutInitialized();

				// When we reinitialize fields, clear the cached column map.
				_dataColumnMap = null;

				_isInFieldInitialization = false;
				// Copies the presenter's DataContext only while this layout's value is still at
				// its default source.
				GridUtilities.SetCurrentValueIfSourceDefault( this, DataContextProperty, null != _presenter ? _presenter.DataContext : null );

				// Always reset the default flag here, even if an exception occurs.
				// 
				if ( null != _presenter && _isdefault )
				{
					// A default layout registers with the presenter only if it is in the
					// presenter's collection. A tree-view default layout also drops its cached
					// tree field, queues a regeneration and checks its mappings. A synchronous
					// control updates the tree field right away.
					if ( this._presenter.FieldLayouts.Contains( this ) )
					{
						_presenter.DefaultFieldLayoutExplicit = this;
					}

					if ( IsTreeView )
					{
						ClearCachedTreeField( );

						this.InvalidateGeneratedStylesAsnyc( true, true );

						this.VerifyTreeMappings( );

						if ( this.DataPresenter.IsSynchronousControl )
							this.UpdateTreeField( );
					}
				}
			}
		}

		/// <summary>
		/// Takes the first existing field whose DoesPropertyMatch accepts the descriptor. It sets
		/// the field's DataType unless that was set explicitly, then the descriptor, then the
		/// label. The matched slot is set to null so it cannot match twice and is not treated as a
		/// leftover. With no match and autoGenerate on, a new field is added only if it is
		/// expandable by default or fewer than the maximum have been generated. For example, with a
		/// maximum of 3 and 3 already generated, a plain property is skipped but an expandable one
		/// is still added.
		/// </summary>
		private void InitializeFieldHelper( PropertyDescriptor pd, object pdsource, Field[] existingFields, bool autoGenerate, ref int totalFieldsGenerated )
		{
			bool exportFlag = null != this.DataPresenter && this.DataPresenter.IsExportControl;

			string name = pd.Name;
			System.Type pdType = pd.PropertyType;

			string fieldLabel = this.GetLabelFromPropertyDescriptor(pd, pdsource);

			Field field = null;

			for (int i = 0; i < existingFields.Length; i++)
			{
				field = existingFields[i];

				if (field != null && field.DoesPropertyMatch(pd))
				{
					// if the data type on the field has not been set, set it.
					if (field.IsDataTypeExplicitySet == false)
						field.DataType = pdType;

					field.InitializePropertyDescriptor( pd, exportFlag );

					// Initialize the default label after initializing the property descriptor to
					// take advantage of the behaviors that depend on the property descriptor.
					// 
					field.InitializeDefaultLabel( fieldLabel );

					// delete the field from the array
					existingFields[i] = null;

					return;
				}
			}

			// add it to the fields collection
			if ( autoGenerate )
			{
				// create the field
				field = new Field( pdType, name, fieldLabel );

				field.InitializePropertyDescriptor(pd, exportFlag);

				// To decrease memory use when using an object with wide records such as a DataRow
				// limit the number of fields to generate and from that point on only generate
				// expandable fields.
				// 
				bool generateField = field.IsExpandableByDefault || totalFieldsGenerated < this.MaxFieldsToAutoGenerateResolved;

				if ( generateField )
				{
					// The previous flag value is restored, not false, so an outer synchronization
					// keeps its flag.
					bool oldFlag = this._isSynchronizingFields;
					this._isSynchronizingFields = true;

					// add it to the collections
					this.Fields.Add( field );
					( (Collection<FieldItem>)this.FieldItems ).Add( field );

					this._isSynchronizingFields = oldFlag;

					totalFieldsGenerated++;
				}
			}
		}

		/// <summary>
		/// Binding to a different presenter throws InvalidOperationException. Calling again with
		/// the same presenter is allowed and just resets the caches. The cached resolved values are
		/// cleared so they are computed again against this presenter.
		/// </summary>
		internal void InitializeOwner(DataPresenterBase presenter)
		{
			// Allow only the initialization once.
			//
			if (_presenter != null && _presenter != presenter)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_10"));

			this._presenter = presenter;

			// Reset the cached values.
			//
			this._cachedCellPresentation = null;
			this._cachedChildRecordsDisplayOrderResolved = null;
			this._cachedFilterEvaluationModeResolved = null;
			this._cachedGroupByEvaluationModeResolved = null;
			// This cache uses RecordFilterAction.Default, not null, to mean unset.
			this._cachedRecordFilterActionResolved = RecordFilterAction.Default;
			this._cachedRecordFiltersLogicalOperatorResolved = null;
			this._cachedRecordFilterScopeResolvedDefault = null;
			this._cachedReevaluateFiltersOnDataChange = null;
			this._cachedReevaluateFiltersOnRecordsAdded = null;
			this._cachedSortEvaluationModeResolved = null;
			this._cachedSummaryEvaluationModeResolved = null;
			this._cachedSupportDataErrorInfoResolvedDefault = null;

			this._cachedDataRecordChildIndentResolved = null;
			this._cachedExpandableFieldRecordChildIndentResolved = null;
			this._cachedGroupByRecordChildIndentResolved = null;

			this.DirtyFixedState( );

			// If we're not in design mode, copy the default settings object
			// onto this field layout
			if (_presenter == null || 
				System.ComponentModel.DesignerProperties.GetIsInDesignMode(_presenter) == false)
			{
				FieldSettings cellSettings = this.GetValue(FieldSettingsProperty) as FieldSettings;
				if (cellSettings == null)
					this.SetValue(FieldSettingsProperty, this.FieldSettings);
			}

			// Raises change notification for "DataPresenter".
			OnPropertyChanged("DataPresenter");
		}

		/// <summary>
		/// Initializes the field's parent info
		/// </summary>
		/// <param name="parentFieldLayout"></param>
		/// <param name="parentField"></param>
		internal void InitializeParentInfo(FieldLayout parentFieldLayout, Field parentField)
		{
			// SetCurrentValue changes the effective key without replacing a binding on the
			// property.
			this.SetCurrentValue( FieldLayout.ParentFieldLayoutKeyProperty, parentFieldLayout.Key );

			// make sure to set the ParentFieldName before the _parentFieldLayout
			// variable is set.
			this.ParentFieldName = null != parentField ? parentField.Name : null;
			
			this._parentFieldLayout = parentFieldLayout;

			this._parentField = parentField;
		}

		/// <summary>
		/// Defaults regenerateTemplates to true.
		/// </summary>
		internal void InvalidateGeneratedStyles( bool bumpVersion )
		{
			this.InvalidateGeneratedStyles( bumpVersion, true );
		}
		/// <summary>
		/// Defaults bumpSpecialRecords to false.
		/// </summary>
		internal void InvalidateGeneratedStyles(bool bumpVersion, bool regenerateTemplates)
		{
			this.InvalidateGeneratedStyles(bumpVersion, regenerateTemplates, false);
		}

		/// <summary>
		/// Performs the refresh synchronously. Any pending async request is taken, its dispatcher
		/// operation is aborted, and its flags are OR'd in, so the queued work is not done a second
		/// time. Edit mode is ended before the templates change. The special records version is
		/// bumped first, and InternalVersion last.
		/// </summary>
		internal void InvalidateGeneratedStyles(bool bumpVersion, bool regenerateTemplates, bool bumpSpecialRecords, bool? clearAutoFitState = null)
		{
			this.ClearCachedTreeField( );

			// Use a local variable to see what the pending invalidate info was before we clear it.
			GridUtilities.InvalidateStylesAsyncInfo oldPendingInvalidateStyles = _pendingInvalidateGeneratedStyles;
			_pendingInvalidateGeneratedStyles = null;


			if ( null != oldPendingInvalidateStyles )
			{
				bumpVersion = bumpVersion || oldPendingInvalidateStyles._bumpVersion;
				regenerateTemplates = regenerateTemplates || oldPendingInvalidateStyles._regenerateTemplates;

				// Make sure to cancel the pending invalidate operation
				if ( oldPendingInvalidateStyles._dispatcherOperation != null )
					oldPendingInvalidateStyles._dispatcherOperation.Abort();

				bumpSpecialRecords = bumpSpecialRecords || oldPendingInvalidateStyles._bumpSpecialRecordsVersion;
			}


			if ( bumpSpecialRecords )
			{
				this.BumpSpecialRecordsVersion( );
			}

			if ( null != _presenter )
				_presenter.EditHelper.EndEditMode( true, true );

			// Clear the cached autofit state so the headers can be autofit based on the new style.
			//
			if (clearAutoFitState ?? regenerateTemplates)
				this._autoFitState = null;

			if (null != _styleGenerator)
			{
				_styleGenerator.InvalidateGeneratedTemplates(regenerateTemplates);
			}

			// The templated data records are per layout and need to be regenerated. To do
			// that simply release the cache.
			if (_templateDataRecordCache != null)
				_templateDataRecordCache.BumpCacheVersion(regenerateTemplates);

			// bump the internal version *after* clearing cache in TemplateDataRecordManager
			// since bumping the version invalidates all remaining DataItemPresenters and 
			// they need their template rows to be cleared so they can pick up the new ones
			if (bumpVersion)
				this.InternalVersion++;

			// Every time the templates are regenerated, notify that the header area template has changed.
			if (null != _styleGenerator && regenerateTemplates)
			{
				this.RaisePropertyChangedEvent("HeaderAreaTemplate");
			}

			// A default tree-view layout passes the same refresh on to every other initialized
			// layout aligned to it. Their layout managers are dropped first so they are rebuilt.
			if ( this.IsTreeView && this.IsDefault )
			{
				foreach (FieldLayout fl in this._presenter.FieldLayouts)
				{
					if ( fl != this && fl.IsInitialized && fl.AlignmentFieldLayout == this )
					{
						fl._cellLayoutManager = null;
						fl._labelLayoutManager = null;

						fl.InvalidateGeneratedStyles(bumpVersion, regenerateTemplates, bumpSpecialRecords, clearAutoFitState);

						Field f = fl.TreeField;
					}
				}
			}
		}

		// Invalidating styles asynchronously avoids getting into an infinite loop when the
		// field layout settings object is changed during initialization of field layouts.
		// 
		internal void InvalidateGeneratedStylesAsnyc( bool bumpVersion, bool regenerateTemplates )
		{
			this.InvalidateGeneratedStylesAsnyc( bumpVersion, regenerateTemplates, false );
		}

		/// <summary>
		/// Runs synchronously when there is no dispatcher, no presenter, or the control is
		/// synchronous. Otherwise a single Send-priority operation is queued per pending batch, and
		/// later calls before it runs only OR in their flags. For example, (true, false) followed
		/// by (false, true) gives one run with both flags true.
		/// </summary>
		internal void InvalidateGeneratedStylesAsnyc( bool bumpVersion, bool regenerateTemplates, bool bumpSpecialRecords )
		{
			System.Windows.Threading.Dispatcher dispatcher = this.Dispatcher;
			DataPresenterBase dp = this.DataPresenter;

			if ( null == dispatcher || null == dp || dp.IsSynchronousControl )
			{
				this.InvalidateGeneratedStyles(bumpVersion, regenerateTemplates, bumpSpecialRecords);
			}
			else
			{
				// Cache the pending invalidate info so we don't have to pipe the arguments
				// through the callback.
				if ( null == _pendingInvalidateGeneratedStyles )
				{
					_pendingInvalidateGeneratedStyles = new GridUtilities.InvalidateStylesAsyncInfo();
					_pendingInvalidateGeneratedStyles._dispatcherOperation = dispatcher.BeginInvoke( DispatcherPriority.Send, new GridUtilities.MethodDelegate( InvalidateGeneratedStylesAsnycHandler ) );
				}

				_pendingInvalidateGeneratedStyles._bumpVersion = bumpVersion || _pendingInvalidateGeneratedStyles._bumpVersion;
				_pendingInvalidateGeneratedStyles._regenerateTemplates = regenerateTemplates || _pendingInvalidateGeneratedStyles._regenerateTemplates;
				_pendingInvalidateGeneratedStyles._bumpSpecialRecordsVersion = bumpSpecialRecords || _pendingInvalidateGeneratedStyles._bumpSpecialRecordsVersion;
			}
		}

		/// <summary>
		/// The pending info is taken and cleared before any work. The synchronous call below
		/// therefore finds nothing to merge, and calls made during the refresh queue a new request.
		/// </summary>
		private void InvalidateGeneratedStylesAsnycHandler( )
		{
			GridUtilities.InvalidateStylesAsyncInfo invalidateStylesInfo = _pendingInvalidateGeneratedStyles;
			_pendingInvalidateGeneratedStyles = null;

			if ( invalidateStylesInfo != null )
			{
				if ( invalidateStylesInfo._bumpSpecialRecordsVersion )
					this.BumpSpecialRecordsVersion();

				this.InvalidateGeneratedStyles( invalidateStylesInfo._bumpVersion, invalidateStylesInfo._regenerateTemplates );
			}
		}
		
		// Determines whether a provider is already present on our internal providers cache.
		//
		internal bool IsProviderCached(PropertyDescriptorProvider propertyDescriptorProvider)
		{
			// Compares by reference with the wrapped provider, unlike GetProvider, which accepts
			// any compatible provider. Collected entries are removed during the walk.
			if (_propertyDescriptorProviders == null || _propertyDescriptorProviders.Count == 0)
				return false;

			for ( int i = _propertyDescriptorProviders.Count - 1; i >= 0; i-- )
			{
				WeakReference wr = _propertyDescriptorProviders[i];
				LayoutPropertyDescriptorProvider cp = CoreUtilities.GetWeakReferenceTargetSafe( wr ) as LayoutPropertyDescriptorProvider;

				if ( null == cp )
				{
					_propertyDescriptorProviders.RemoveAt( i );
					continue;
				}
				else if ( cp.Provider == propertyDescriptorProvider )
				{
					return true;
				}
			}

			return false;
		}

		// The optional errorLog parameter can be used to collect all the descriptive error messages.
		//
		internal bool IsListObjectCompatible(
			object listObject,
			IEnumerable containingCollection,
			bool ignoreAutoGenerateFlag,
			PropertyDescriptorProvider pp,
			StringBuilder errorLog = null,
			bool assumeFieldMatch = false)
		{
			if ( null == _presenter )
				return false;

			// Auto-created layouts never collect error messages.
			if (this.IsAutoCreated)
			{
                        errorLog = null;
			}
			
			// For XML nodes, ignoreAutoGenerateFlag accepts the node outright. A non-empty string
			// key must equal the node's LocalName, ignoring case, so "Book" matches a "book"
			// element. Any other key is compatible only when it is null.
			if (listObject is XmlNode && pp is XmlNodePropertyDescriptorProvider)
			{
				if (ignoreAutoGenerateFlag)
					return true;

				// Compare the key only if it has been set explicitly.
				// 
				object lyKey = this.Key;
				string key = lyKey as string;
				
				if (null != key && key.Length > 0)
					return string.Compare(key, ((XmlNode)listObject).LocalName, true) == 0;

				return lyKey == null;
			}

			// A layout with no field collection accepts any item.
			if (this._fields == null)
			{
				return true;
			}

			int explicitFieldCount = this._fields.Count;

			bool isAutoCreated = this._areFieldsAutoGenerated && ignoreAutoGenerateFlag == false;

			// if there were no columns specified and this instance isn't
			// autoCreated (which never has explicit columns) then just return true
			if (explicitFieldCount < 1 && isAutoCreated == false)
				return true;

			if (pp == null)
			{
				pp = this._presenter.FieldLayouts.GetPropertyDescriptorProvider( listObject, containingCollection );
			}

			// If the data source is not compatible then the provider could be null.
			//
			if (null == pp)
				return assumeFieldMatch;

			PropertyDescriptorCollection propDescriptors = pp.GetProperties();
			int nDescriptors = propDescriptors.Count;

			// field count doesn't match then fall out as mismatched
			if (isAutoCreated &&
				explicitFieldCount != this._fields.UnboundFieldsCount + nDescriptors)
			{
				return false;
			}

			for (int i = 0; i < explicitFieldCount; ++i)
			{
				Field tempField = this._fields[i];

				if (tempField.BindingType != Field.UnboundFieldBindingType)
				{
					continue;
				}

				if (assumeFieldMatch && false == tempField.AutoGenerated)
					continue;

				// if we cannot find the property or if the property type is not
				// assignable from the field type, we cannot work with this listObj
				PropertyDescriptor prodDescriptor = propDescriptors.Find(tempField.Name, false);

				if (prodDescriptor == null)
				{
					if (null != errorLog)
						UpdateFieldMatchErrorLog(errorLog,
							"There was no property found with a name of: '" + tempField.Name + "'. Note: name matching is case sensitive.");

					return false;
				}
				
				{
					System.Type fieldType = tempField.DataType;
					
					if (fieldType != null)
					{
						// An item with exactly one property that is a ValuePropertyDescriptor,
						// checked against a field typed object, is rejected when the item itself
						// has a more specific type, unless the flag is ignored.
						if(nDescriptors == 1 &&
							!ignoreAutoGenerateFlag &&
							prodDescriptor is ValuePropertyDescriptor &&
							fieldType == typeof(object) &&
							listObject != null &&
							listObject.GetType() != typeof(object))
						{
							if (null != errorLog)
								UpdateFieldMatchErrorLog(errorLog,
									"Field: '" + tempField.Name + "' uses a special ValuePropertyDescriptor which is incompatible with this object."   );

							return false;
						}

						// A null DataType skips the type test. Otherwise the property type must
						// equal the field type or be assignable to it. For example, a field typed
						// object accepts an int property, while a field typed int rejects a string
						// property.
						if (prodDescriptor.PropertyType != fieldType &&
							!fieldType.IsAssignableFrom(prodDescriptor.PropertyType))
						{
							if (null != errorLog)
								UpdateFieldMatchErrorLog(errorLog,
									"Field: '" + tempField.Name + "' has a DataType of '" + fieldType + "' which is not assignable from" +
									" property type: '" + prodDescriptor.PropertyType + "'.");
							
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Each reason goes on a new line after a header that names the layout through its
		/// ToString, and the reason is indented with a tab.
		/// </summary>
		private void UpdateFieldMatchErrorLog(StringBuilder errorLog, string reason)
		{
			errorLog.Append(Environment.NewLine);
			errorLog.AppendFormat("Fieldlayout: '{0}' was not matched because of the following reason:", this);
			errorLog.Append(Environment.NewLine);
			errorLog.Append("\t");
			errorLog.Append(reason);
		}

		/// <summary>
		/// Releases the template record cache, clears the removed flag and, if this layout is
		/// marked default, registers it with the presenter.
		/// </summary>
		internal void OnAddedToCollection()
		{
			if ( this._templateDataRecordCache != null )
				this._templateDataRecordCache.ReleaseCache();
			
            _wasRemovedFromCollection = false;

            // initialize the private member field
            // this will help in access speed as it eliminates the collection check 
            // each time that the field layout is queried for to see if it is default.
            if ( null != _presenter && _isdefault )
                _presenter.DefaultFieldLayoutExplicit = this;
		}

		/// <summary>
		/// The clone's tree mappings are marked dirty when the source layout is a tree view.
		/// </summary>
		internal void OnClonedForExport( FieldLayout sourceFieldLayout )
		{
			this._areTreeFieldMappingsDirty = sourceFieldLayout.IsTreeView;
		}

		/// <summary>
		/// Templates are regenerated only when SynchronizeFieldsFromFieldItems reports that the
		/// collections changed.
		/// </summary>
		internal void OnFieldItemCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// If we re-synchronize fields when a placeholder group is being added/removed then
			// we end up with duplicate field items. So return if sender is placeholder group.
			// 
			FieldItemCollection fics = sender as FieldItemCollection;

			if ( null != fics && fics.ParentGroup is PlaceholderFieldGroup )
				return;

			// Reorganize the collections only if any actions have
			// modified the contents.
			//
			if(this.SynchronizeFieldsFromFieldItems(e))
			{
				// The templated data records are per layout and need to be regenerated.
				this.InvalidateGeneratedStylesAsnyc(true, true);
			}
		}

		/// <summary>
		/// Each template record is removed from the presenter's shared collections only if it is
		/// found there, because IndexOf returns -1 otherwise.
		/// </summary>
		internal void OnRemovedFromCollection()
		{
			// The FieldLayout is being removed from the list of available field layouts.
			// Clean up the data that was used to cache the Template Record, and remove
			// the Template Record itself from the template records.
			//
			if (this._templateDataRecord != null)
			{
				RecordCollectionBase records = this._presenter.FieldLayouts.TemplateDataRecords;
				int index = records.IndexOf(this._templateDataRecord);
				if (index >= 0) records.RemoveAt(index);
				this._templateDataRecord = null;
			}

			if (this._templateGroupByRecord != null)
			{
				RecordCollectionBase records = this._presenter.FieldLayouts.TemplateGroupByRecords;
				int index = records.IndexOf(this._templateGroupByRecord);
				if (index >= 0)
					records.RemoveAt(index);

				this._templateGroupByRecord = null;
			}

			// This should clear the cache for the memory stored away
			if (this._templateDataRecordCache != null)
			{
				this._templateDataRecordCache.OnFieldLayoutRemoved();
			}

            this._wasRemovedFromCollection = true;
		}

		/// <summary>
		/// Clears everything cached for the old view: tree field, alignment layout, field map,
		/// placeholders, view flags, fixed state and mapped tree fields. It then tells each field
		/// item about the change.
		/// </summary>
		internal void OnCurrentViewChanged( bool formatSettingsChanged )
		{
			this.ClearCachedTreeField( );
			this.AlignmentFieldLayout = null;

			_fieldMap = null;

			_placeholderFields = null;

			_cachedIsEmptyCellCollapsingSupportedByView = null;

			_cachedCellPresentation = null;

			_cachedIsHorizontal = null;

			this.DirtyFixedState( );
			
			if (null != _fields)
			{
				foreach (Field field in _fields)
					field.MappedTreeField = null;
			}

			if ( null != _fields )
			{
				foreach ( FieldItem fi in this.FieldItems.GetFieldItems( true, true, true ) )
				{
					fi.OnCurrentViewChanged( formatSettingsChanged );

					// When changing the view the cell content alignment might change so
					// dirty the cell content alignment cache
					fi.DirtyCellContentAlignmentCache();
				}
			}
		}

		/// <summary>
		/// Acts only on the first record loaded after a data source change. If the layout is
		/// initialized with a generator but the flag was cleared by OnDataSourceChanged, the flag
		/// is set again here.
		/// </summary>
		internal void OnDataRecordLoaded( )
		{
			if ( ! _initialRecordLoaded )
			{
				_initialRecordLoaded = true;

				if ( null != _presenter )
				{
					_presenter.BumpGroupByAreaStyleVersion( );

					if (!_hasBeenInitializedAfterDataSourceChange && _isInitialized && null != _styleGenerator)
					{
						_hasBeenInitializedAfterDataSourceChange = true;
					}
				}
			}
		}

		/// <summary>
		/// Resets per-source state. RecordsThatSkippedINPC is reset only if the layout was
		/// initialized since the last change, so back-to-back changes reset it only once.
		/// </summary>
		internal void OnDataSourceChanged( )
		{
			_initialRecordLoaded = false;
			
			_maxRecordManagerDepth = -1;

			this.AutoSizeInfo.HasViewableRecordFields = false;
			this.AutoSizeInfo.HasRecordsInViewFields = false;

			if ( _hasBeenInitializedAfterDataSourceChange )
			{
				_hasBeenInitializedAfterDataSourceChange = false;

				this.Fields.RecordsThatSkippedINPC = 0;
			}
		}

		/// <summary>
		/// Bumps the overall sort version only for an initialized layout in an interactive
		/// presenter (not report or export) that already has group-by fields, when the new field is
		/// group-by.
		/// </summary>
		internal void OnFieldAddedToCollection( Field field )
		{
			if ( _isInitialized && null != _presenter
                && ! _presenter.IsReportControl && !_presenter.IsExportControl
				&& null != _sortedFields && _sortedFields.CountOfGroupByFields > 0
				&& field.IsGroupBy )
			{
				_presenter.BumpOverallSortVersion( );
			}
		}

        internal void OnFieldAddedRemovedFromCollection()
        {
            // This will prevent the fields from getting resynchronized 
            // from the DataSource when the field layout gets reinitialized.
            //
            this._areFieldsAutoGenerated = false;

			// Notifies a label change after any add or remove.
			this.OnLabelChanged();
        }

		/// <summary>
		/// Looks the name up among the alignment layout's fields, then maps that item through
		/// _fieldMap to this layout's field. Returns null when there is no map or alignment layout,
		/// the name is not found, or the mapped item is not a Field.
		/// </summary>
		private Field GetFieldFromMappedField(string fieldName)
		{
			if (null != _fieldMap && null != _alignmentFieldLayout)
			{
				Field f = GridUtilities.GetField(_alignmentFieldLayout.Fields, fieldName, false);
				if (null != f)
					return GetFieldFromMappedField(f) as Field;
			}

			return null;
		}

		/// <summary>
		/// Returns null when there is no map or the item has no mapping.
		/// </summary>
		internal FieldItem GetFieldFromMappedField( FieldItem mappedField )
		{
			FieldItem field = null;

			if ( null != _fieldMap )
				_fieldMap.TryGetValue( mappedField, out field );
			
			return field;
		}

		#endregion // Internal Methods						
	}
}
