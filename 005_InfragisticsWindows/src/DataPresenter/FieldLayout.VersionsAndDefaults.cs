#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows.Internal;
using Infragistics.Collections;
using System.ComponentModel;
using System.Xml;
using Infragistics.Windows.Controls;
using System.Reflection;
using Infragistics.Windows.Licensing;
using System.Collections;
using System.ComponentModel.Design;
using Infragistics.Windows.Themes;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Windows.DataPresenter.Internal;

#endregion //Using directives

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayout

	/// <summary>
	/// Defines the layout of a record.
	/// </summary>
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Properties

		#region Public Properties
		#region SortVersion
		/// <summary>
		/// Internal property - for notifiying others of internal field sort version changes (ie.. if one is added or removed)
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int SortVersion { get { return this._sortVersion; } }
		#endregion //SortVersion

		#region SortOperationVersion

		/// <summary>
		/// Internal property used to notify anything that needs to know when a sort operation takes place..
		/// </summary>
		internal int SortOperationVersion
		{
			get { return (int)this.GetValue(FieldLayout.SortOperationVersionProperty); }
			set { this.SetValue(FieldLayout.SortOperationVersionProperty, value); }
		}

		#endregion //SortOperationVersion

		#region SpecialRecordsVersion

		// the sum of all changes to the collection of special records that we've received while
		// we were not in a deferred-change mode
		//
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int SpecialRecordsVersion
		{
			get
			{
				return this._cachedSpecialRecordsVersion;
			}
			set
			{
				this.SetValue(FieldLayout.SpecialRecordsVersionProperty, value);				
			}
		}

		#region OnSpecialRecordsVersionChanged

		private static void OnSpecialRecordsVersionChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			FieldLayout fieldLayout = (FieldLayout)dependencyObject;
			fieldLayout._cachedSpecialRecordsVersion = (int)e.NewValue;
		}

		#endregion //OnSpecialRecordsVersionChanged	
	
		#endregion //SpecialRecordsVersion

		#region SummaryDescriptionVisibility

		internal Visibility SummaryDescriptionVisibilityResolved
		{
			get
			{
				if (_settings != null)
					if (_settings.SummaryDescriptionVisibility != null)
						return (Visibility)_settings.SummaryDescriptionVisibility;

				DataPresenterBase dp = _presenter;
				if (dp != null)
				{
					FieldLayoutSettings settings = dp.FieldLayoutSettingsIfAllocated;
					if (settings != null)
						if (settings.SummaryDescriptionVisibility != null)
							return (Visibility)settings.SummaryDescriptionVisibility;
				}

				if (IsTreeView)
					return Visibility.Visible;

				return Visibility.Collapsed;
			}
		}
		#endregion //SummaryDescriptionVisibility

		#region SummaryEvaluationModeResolved
		internal SummaryEvaluationMode SummaryEvaluationModeResolved
		{
			get
			{
				if (_cachedSummaryEvaluationModeResolved == null)
				{
					this._cachedSummaryEvaluationModeResolved = this.GetResolvedValue<SummaryEvaluationMode>(
						FieldLayoutSettings.SummaryEvaluationModeProperty,
						SummaryEvaluationMode.Default,
						SummaryEvaluationMode.Auto);
				}

				return this._cachedSummaryEvaluationModeResolved.Value;
			}
		} 
		#endregion //SummaryEvaluationModeResolved

		#region SupportDataErrorInfoResolved

		internal SupportDataErrorInfo SupportDataErrorInfoResolved
		{
			get
			{
				SupportDataErrorInfo supportValue = this.SupportDataErrorInfoResolvedDefault;

				if (SupportDataErrorInfo.Default != supportValue)
					return supportValue;

				return SupportDataErrorInfo.None;
			}
		}
		#endregion //SupportDataErrorInfoResolved

		#region SupportDataErrorInfoResolvedDefault

		internal SupportDataErrorInfo SupportDataErrorInfoResolvedDefault
		{
			get
			{
				if (_cachedSupportDataErrorInfoResolvedDefault == null)
				{
					this._cachedSupportDataErrorInfoResolvedDefault = this.GetResolvedValue<SupportDataErrorInfo>(
						FieldLayoutSettings.SupportDataErrorInfoProperty,
						SupportDataErrorInfo.Default,
						SupportDataErrorInfo.Default);

				}

				return _cachedSupportDataErrorInfoResolvedDefault.Value;
			}
		} 
		#endregion //SupportDataErrorInfoResolvedDefault

		#region StyleGenerator

		// this can be used to access the generated styles and templates. This will be null 
		// if we haven't been associated with a FieldLayoutManager
		//
		internal FieldLayoutTemplateGenerator StyleGenerator
		{
			get { return this._styleGenerator; }
		}

		#endregion //StyleGenerator

		#region TemplateDataRecord

		// this will be lazily created and will be an instance of the datarecord that can represent any
		// record in this layout. It is used to host the actual element templates. 
		//
		internal DataRecord TemplateDataRecord
		{
			get 
			{ 
				if (this._templateDataRecord == null)
					DataRecord.CreateTemplateDataRecord(this, out _templateDataRecord);

				return this._templateDataRecord;
			}
		}

		#endregion //TemplateDataRecord

		#region TemplateGroupByRecord

		// this will be lazily created and will be an instance of a GroupByRecord that can represent any
		// groupby record in this layout. It is used to host the actual element templates. This can only 
		// be created when the layout is hooked into the field layout settings of a datapresenter
		internal GroupByRecord TemplateGroupByRecord
		{
			get
			{
				if (this._templateGroupByRecord == null && this._presenter != null)
				{
					var fieldLayouts = this._presenter.FieldLayouts;
					RecordCollectionBase recordsCollection = fieldLayouts.TemplateGroupByRecords;

					// create a shared template groupby record for this fieldlayout
					GroupByRecord groupByRecord = new GroupByRecord(this, recordsCollection);

					this._templateGroupByRecord = groupByRecord;

					// set it as expanded so we can get it to pick up cell virtualization settings
					groupByRecord.SetIsExpanded(true, null);

					recordsCollection.BeginUpdate();

					recordsCollection.AddRecord(groupByRecord);
					recordsCollection.EndUpdate(true);
				}

				return this._templateGroupByRecord;
			}
		}

		#endregion //TemplateGroupByRecord

		#region TemplateDataRecordCache
		internal Internal.TemplateDataRecordCache TemplateDataRecordCache
		{
			get
			{
				if (this._templateDataRecordCache == null)
					this._templateDataRecordCache = new Internal.TemplateDataRecordCache(this);

				return this._templateDataRecordCache;
			}
		} 
		#endregion //TemplateDataRecordCache

		#region TemplateVersion

		private static void OnTemplateVersion(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FieldLayout fieldLayout = (FieldLayout)d;
			fieldLayout._templateVersion = (int)e.NewValue;
			fieldLayout.RaisePropertyChangedEvent("LayoutManagerVersion");
		}

		// notifies things of any template changes. Can also be used to indicate that the datarecordpresenter
		// templates need to be updated.
		//

		internal int TemplateVersion
		{
			get { return this._templateVersion; }
		}
		#endregion //TemplateVersion

		#region TreeField

		internal Field TreeField
		{
			get
			{
				// verify we have some fields before trying to cache it
				if (this._fields == null || this._fields.Count == 0)
					return null;

				// If we are not in tree view mode, there can't be a tree field.
				if (this.IsTreeView == false)
					return null;

				if (this._treeField != null)
					return this._treeField;

				DataPresenterBase dp = this._presenter;

				// the treefield is not accurate unless the layout is initialized
				if (dp == null || !this.IsInitialized)
					return null;

				if (this.IsDefault == false)
				{
					// make sure the labellocations that were initialized to default are verified
					this.VerifyTreeMappings();

					FieldLayout defaultLayout = dp.DefaultFieldLayout;

					if (null == defaultLayout)
						return null;

					Field defaultLayoutTreeField = defaultLayout.TreeField;

					if (null == defaultLayoutTreeField)
						return null;

					this._treeField = this.GetFieldFromMappedField(defaultLayoutTreeField) as Field;

					if (null != this._treeField)
					{
						this._treeField.IsTreeField = true;
						return this._treeField; 
					}

					StringBuilder sb = new StringBuilder();

					sb.Append(string.Format("There is no field in FieldLayout: '{0}'", this));

					if (null != this.ParentField)
						sb.Append(string.Format(" (from parent field: '{0}')", this.ParentField));

					sb.Append(" that maps to the tree field in the default FieldLayout. ");
					sb.Append(Environment.NewLine);
					sb.Append("  - To map a tree field from this FieldLayout set its 'Label' property to '");
					sb.Append(defaultLayoutTreeField.Name);
					sb.Append("'.");
					sb.Append(Environment.NewLine);

					GridUtilities.LogDebuggerError(sb.ToString());
					return null;
				}

				this.UpdateTreeField();

				return this._treeField;
			}
		}

		#endregion //TreeField

		#region UseCellPresenters

		internal bool UseCellPresenters
		{
			get 
			{ 
				if (null != this._styleGenerator)
					return this._styleGenerator.UseCellPresenters;

				return this.HasSeparateHeader == false && this.LabelLocationResolved == LabelLocation.InCells;
			}
		}

		#endregion //UseCellPresenters

		#region WasRemovedFromCollection

		/// <summary>
		/// Indicates that this <see cref="FieldLayout"/> had been added to a <see cref="FieldLayoutCollection"/> and then removed from the collection.
		/// </summary>
		internal bool WasRemovedFromCollection
		{
			get
			{
				// We should reset the flag when it is added back to any FieldLayoutCollection.
				//
				if (this._wasRemovedFromCollection && this.Index >= 0)
					this._wasRemovedFromCollection = false;

				return this._wasRemovedFromCollection;
			}
		}

		#endregion //WasRemovedFromCollection

		#region WrapsEnumerableObject

		// Keep track of whether this layout is associated with the underlying data 
		// source(s) or if it was generated due to the data source being a 
		// non-IEnumerable which was wrapped.
		//
		internal bool WrapsEnumerableObject
		{
			get { return this._wrapsEnumerableObject; }
		}

		#endregion //WrapsEnumerableObject

		#endregion //Public Properties

		#region Non-Public Properties

		private List<HeaderPresenter> HeaderPresenterCache
		{
			get
			{
				if (null == this._headerPresenterCache)
					this._headerPresenterCache = new List<HeaderPresenter>(3);

				return _headerPresenterCache;
			}
		}

		#endregion //Non-Public Properties

		#endregion //Properties

		#region Methods

		#region Internal/Private Methods

		#region BumpRecordFilterVersion
		internal void BumpRecordFilterVersion()
		{
			// only do something if we have a collection - this is important to be efficient
			if (this._recordFilters != null || this._crossFieldRecordFilters != null)
				// Property change notification for item bindings is done in the RecordFilters.OnVersionChanged,
				// because that needs to be handled both with and without _recordFilters instantiated.
				this.RecordFilters.BumpVersion();
		}
		#endregion //BumpRecordFilterVersion

		#region BumpGridColumnWidthVersion
		internal void BumpGridColumnWidthVersion()
		{
			this.GridColumnWidthVersion++;
		}
		#endregion //BumpGridColumnWidthVersion

		#region BumpGroupByVersion
		internal void BumpGroupByVersion()
		{
			this._groupByVersion++;
			this.RaisePropertyChangedEvent("GroupByVersion");

			// Refresh the generated thumbnails
			if ( this._presenter != null)
			{
				this._presenter.InvalidateGeneratedStyles(true, false, false);
				this._presenter.InvalidateItemsHost();
				// optimization
				// Make sure to defer the calling of this method until our dispatcher
				// has a chance to layout the record presenters
				this.BumpRecordIndentVersionAsync();
			}
		}
		#endregion //BumpGroupByVersion	
    
		#region BumpRecordIndentVersion
		internal void BumpRecordIndentVersion()
		{
			// optimization
			// Reset the async operation member to null 
			this._bumpRecordIndentVersionPending = null;

			this._indentOffsetVersion++;
			this.RaisePropertyChangedEvent("RecordIndentVersion");

			this.BumpGridColumnWidthVersion();
		}
		#endregion //BumpRecordIndentVersion

		#region BumpRecordIndentVersionAsync
		internal void BumpRecordIndentVersionAsync()
		{
			if (this._presenter == null)
				return;

			if (this._presenter.IsSynchronousControl)
			{
				this.BumpRecordIndentVersion();
				return;
			}

			// optimization
			// Use the _bumpRecordIndentVersionPending member to only queue
			// bump up a single operation to not queue up a bunch of operations needlessly.
			if (this._bumpRecordIndentVersionPending == null)
			{
				// Queue up a call to BumpRecordIndentVersion at 
				// the Render priority.
				this._bumpRecordIndentVersionPending = this._presenter.Dispatcher.BeginInvoke(
					DispatcherPriority.Render,
					new GridUtilities.MethodDelegate(this.BumpRecordIndentVersion));
			}
		}
		#endregion //BumpRecordIndentVersionAsync	

		#region BumpLayoutItemVersion
		internal void BumpLayoutItemVersion()
		{
			this.BumpLayoutItemVersion(true);
		}

		internal void BumpLayoutItemVersion(bool bumpFieldLayoutVersion)
		{
			if ( this._bumpLayoutItemOp != null)
			{
				if ( this._bumpLayoutItemOp.Status == DispatcherOperationStatus.Pending)
					this._bumpLayoutItemOp.Abort();

				this._bumpLayoutItemOp = null;
			}

			// optimization
			// The caller can set the first param to false to suppress this bump which
			// doesn't cause a relayout
			if ( bumpFieldLayoutVersion )
				this._layoutItemVersion++;

			this.BumpGridColumnWidthVersion();

			if (this._presenter != null)
				this._presenter.RaiseCellsInViewChangedAsyncHelper();
		}
		#endregion //BumpLayoutItemVersion	
        
		#region BumpLayoutItemVersionAsync

		internal void BumpLayoutItemVersionAsync()
		{
			// optimization
			// Use the _bumpLayoutItemOp member to only queue up a single async call
			if ( this._bumpLayoutItemOp == null)
			{
				// Queue up a call to BumpLayoutItemVersion at 
				// the Send priority.
				this._bumpLayoutItemOp = this.Dispatcher.BeginInvoke(DispatcherPriority.Send, 
					new GridUtilities.MethodDelegate(this.BumpLayoutItemVersion));
			}
		}
		#endregion //BumpLayoutItemVersionAsync	

		#region BumpLayoutManagerVersion
		internal void BumpLayoutManagerVersion()
		{
			if(this.PreventBumpLayoutManagerVersionRequired)
				return;

			this._layoutManagerVersion++;
			this.BumpLayoutItemVersion();
			this.RaisePropertyChangedEvent("LayoutManagerVersion");
		}
		#endregion //BumpLayoutManagerVersion	
    
		#region BumpRecordSelectorNumberSizeVersion
		internal void BumpRecordSelectorNumberSizeVersion()
		{
			// optimization
			// Reset the async operation member to null 
			this._bumpRecordNumberSizeVersionPending = null;
			this.SetValue(FieldLayout.RecordSelectorNumberSizeVersionPropertyKey, this.RecordSelectorNumberSizeVersion + 1);
		}
		#endregion //BumpRecordSelectorNumberSizeVersion


		#region BumpRecordSelectorNumberSizeVersionAsync

		internal void BumpRecordSelectorNumberSizeVersionAsync()
		{
			if (this._presenter == null)
				return;

			if (this._presenter.IsSynchronousControl)
			{
				this.BumpRecordSelectorNumberSizeVersion();
				return;
			}

			// optimization
			// Use the _bumpRecordNumberSizeVersionPending member to only queue
			// bump up a single operation to not queue up a bunch of operations needlessly
			if (this._bumpRecordNumberSizeVersionPending == null)
			{
				// Queue up a call to BumpRecordSelectorNumberSizeVersion at 
				// the Send priority.
				this._bumpRecordNumberSizeVersionPending = this._presenter.Dispatcher.BeginInvoke(
					DispatcherPriority.Send,
				new GridUtilities.MethodDelegate(this.BumpRecordSelectorNumberSizeVersion));
			}
		}
		#endregion //BumpRecordSelectorNumberSizeVersionAsync	

		#region BumpSortVersion
		internal void BumpSortVersion()
		{
			// use local member instead of property to avoid publicly settable error
			this._sortVersion++;

			// Refresh any affected summaries that are refreshed on sort,
			// such as the rank summary 
			if ( this._summaryDefinitions != null )
				this._summaryDefinitions.RefreshSummariesAffectedBySort();

			this.RaisePropertyChangedEvent("SortVersion");

			// Notify the DataPresenterBase that the SortCriteria has changed
			if (this.DataPresenter != null)
				this.DataPresenter.OnSortCriteriaChanged(this);
		}
		#endregion //BumpSortVersion	
    
		#region BumpSortOperationVersion

		internal void BumpSortOperationVersion()
		{
			// optimization
			// Increment the property 
		    this.SortOperationVersion++;

			// optimization
			// Reset the async operation member to null 
			this._sortOperationVersionPending = null;
		}

		#endregion //BumpSortOperationVersion	

		#region BumpSortOperationVersionAsync

		internal void BumpSortOperationVersionAsync()
		{
			// optimization
			// Use the _sortOperationVersionPending member to only queue
			// bump up a single operation to not queue up a bunch of operations needlessly
			if (this._sortOperationVersionPending == null)
			{
				// Queue up a call to BumpSortOperationVersion at 
				// the Loaded priority.
				this._sortOperationVersionPending = Dispatcher.CurrentDispatcher.BeginInvoke(
					(Action)delegate() { this.BumpSortOperationVersion(); },
					DispatcherPriority.Loaded);
			}
		}
		#endregion //BumpSortOperationVersionAsync	

		#region BumpSpecialRecordsVersion
		internal void BumpSpecialRecordsVersion()
		{
			this.SpecialRecordsVersion++;
		}
		#endregion //BumpSpecialRecordsVersion	
    
		#region BumpTemplateVersion

		// this will bump the templateversion and forces any datarecordpresenters based on this 
		// layout to regenerate their templates. This is used when the cached data record is
		// no longer the appropriate.
		//
		internal void BumpTemplateVersion(bool releaseTemplateCache)
		{
			this.SetValue(FieldLayout.TemplateVersionProperty, this._templateVersion + 1);

            if ( !this.TemplateDataRecordCache.IsInitializingCache)
				this.TemplateDataRecordCache.BumpCacheVersion(releaseTemplateCache);
		}
		#endregion //BumpTemplateVersion	
    
		#region CloneDragFieldLayoutInfo

		internal void CloneDragFieldLayoutInfo(FieldLayout clonedLayout)
		{
			if (this._fieldLayoutInfo == null || this._fieldLayoutInfo.Count == 0)
				return;

			// To prevent an invalid cast exception map individual fields from one fieldlayoyt to the other
			List<FieldItem> originalFieldItems = new List<FieldItem>(this.FieldItems.GetFieldItems(true, true, true));
			List<FieldItem> clonedFieldItems = new List<FieldItem>(clonedLayout.FieldItems.GetFieldItems(true, true, true));

			int count = originalFieldItems.Count;

			if (count != clonedFieldItems.Count)
				return;

			clonedLayout._fieldLayoutInfo = new LayoutInfo(clonedLayout);

			for (int i = 0; i < count; i++)
			{
				FieldItem originalFieldItem = originalFieldItems[i];

				if (_fieldLayoutInfo.ContainsKey(originalFieldItem))
				{
					FieldItem clonedFieldItem = clonedFieldItems[i];
					clonedLayout._fieldLayoutInfo.Add(clonedFieldItem, this._fieldLayoutInfo[originalFieldItem].Clone());
				}
			}
		} 

		#endregion //CloneDragFieldLayoutInfo

		#region ClearCustomizations
		internal void ClearCustomizations( CustomizationType customizations )
		{
			bool wasModified = false;

			// We need a copy of the fields list in case we clear the fields.
			//
			List<Field> fields = null;

			if (null != this._fields)
				fields = new List<Field>(this._fields);

			if (fields != null && (CustomizationType.FieldExtent & customizations) != 0)
			{
				foreach (Field field in fields)
				{
					// clear any persisted user setting
					field.ClearUserResize();
					wasModified = true;
				}
			}

			if ((CustomizationType.FieldDescriptions & customizations) != 0)
			{
				if (null != fields)
				{
					foreach (Field field in fields)
						field.CalculationSettings = null;
				}

				if (this._summaryDefinitions != null)
				{
					List<SummaryDefinition> summaryDefinitions = new List<SummaryDefinition>(this._summaryDefinitions);

					foreach (SummaryDefinition field in summaryDefinitions)
						field.CalculationSettings = null;
				}
			}

			if ((CustomizationType.FieldPositionsAndFixedLocations & customizations) != 0)
			{
				if (null != fields)
				{
					foreach (Field field in fields)
					{
						field.FixedLocation = FixedFieldLocation.Scrollable;
						field.IgnoreFieldVisibilityOverrides = false;
					}
				}

				this._createDragFieldLayout = false;
				this._fieldLayoutInfo = null;
				this._autoGeneratedPositions = null;
				wasModified = true;
			}

			if ((CustomizationType.FieldSortDirection & customizations) != 0)
			{
				if (null != this._sortedFields)
					this._sortedFields.Clear();
			}

			// clear the filters
			if ((CustomizationType.FilterConditions & customizations) != 0)
			{
				if (null != this._recordFilters)
				{
					// We should be clearing up the conditions on the list.
					List<RecordFilter> filters = new List<RecordFilter>(this._recordFilters);

					foreach (RecordFilter rf in filters)
						rf.Clear();
				}

				// We should also clear the last filter operator because that will mess up the filter
				// dropdown for fields that no longer allow multiple conditions.
				if (null != fields)
				{
					foreach (Field field in fields)
						field.SetLastFilterOperator(null);
				}
			}

			if ((CustomizationType.CrossFieldRecordFilters & customizations) != 0)
				CrossFieldRecordFilters = null;

			if ((CustomizationType.GroupBySummaryDefinitions & customizations) != 0 && null != this._summaryDefinitions)
				this._summaryDefinitions.Clear();

			if (null != this._presenter)
				this._presenter.History.OnCustomizationsChanged(this, customizations);

			if (wasModified && null != this._presenter)
			{
				this.PostDelayedInvalidation(false);
			}
		}
		#endregion //ClearCustomizations	
    
		#region ClearFieldIdMap
		internal void ClearFieldIdMap()
		{
			this._fieldIdMap = null;
		}
		#endregion //ClearFieldIdMap

		#region ClearFieldLayoutInfos
		internal void ClearFieldLayoutInfos()
		{
			this._fieldLayoutInfo = null;
			this._fixedFieldInfo = null;

			// We need to clear the cached auto-sizes - this was overlooked.
			this._autoSizeInfo = null;

			// The auto-generated positions must be reset along with the field layout info.
			//
			this._autoGeneratedPositions = null;
		}
		#endregion //ClearFieldLayoutInfos	
    
		#region DirtyFixedState
		internal void DirtyFixedState()
		{
			this._fixedFieldVersion++;
			this.BumpLayoutManagerVersion();
		}
		#endregion //DirtyFixedState	
    
		// AS 12-1-08
		#region DoesKeyMatchExplicitParentKey
		internal bool DoesKeyMatchExplicitParentKey(FieldLayout parentFieldLayout)
		{
			// if we don't have a parent layout or if we do but the key doesn't
			// match then return false
			if (null == parentFieldLayout)
				return false;

			// check the specific dependency object since we want to check the explicit value only
			object parentKey = this.ParentFieldLayoutKey;

			if (parentKey == null)
				return false;

			if (DependencyPropertyHelper.GetValueSource(this, FieldLayout.ParentFieldLayoutKeyProperty).BaseValueSource == BaseValueSource.Default)
				return false;

			return parentKey.Equals(parentFieldLayout.Key);
		}
		#endregion //DoesKeyMatchExplicitParentKey	

		#region DoesParentFieldMatch
		internal bool DoesParentFieldMatch(Field fieldToTest)
		{
			if (null != fieldToTest)
			{
				if (fieldToTest.Owner == this)
					return false;

				return fieldToTest == this.ParentField;
			}

			// We cannot walk up the explicitly bound parent's hierarchy to find a Field. In those cases the field
			// would be null so we have to handle that first.
			//
			if (null != this._parentFieldLayout)
				return false; // we can't match the parentfield when we have a parent fieldlayout. Not if it is null anyway.

			// return true if the field layouts match
			return this.ParentFieldLayoutKey == null; // the layout doesn't have a parent layout or key so they match
		}
		#endregion //DoesParentFieldMatch	

		#region DoesParentFieldLayoutMatch
		internal bool DoesParentFieldLayoutMatch(FieldLayout layoutToTest)
		{
			if (layoutToTest != null)
			{
				if (layoutToTest == this)
					return false;

				return layoutToTest == this.ParentFieldLayout;
			}

			// we cannot walk up the explicitly bound parent's hierarchy to find a layout. In those cases the field
			// layout would be null so we have to handle that first
			if (null != this._parentFieldLayout)
				return false; // we can't match the parentfieldlayout when we have a parent fieldlayout. Not if it is null anyway.

			// return true if the field layouts match
			return this.ParentFieldLayoutKey == null; // the layout doesn't have a parent layout or key so they match
		}
		#endregion //DoesParentFieldLayoutMatch	
    
		#region DoesProviderMatchKeyByName
		internal bool DoesProviderMatchKeyByName(PropertyDescriptorProvider propertyDescriptorProvider)
		{
			string key = this.Key as string;

			if (key == null || key.Length == 0 || propertyDescriptorProvider == null)
				return false;

			string name = propertyDescriptorProvider.Name;

			if (name == null)
				return false;

			// Comparison should be case-sensitive.
			//
			if (name != key)
				return false;

			return true;
		}
		#endregion //DoesProviderMatchKeyByName	
    
		#region DoesProviderMatchKeyExactly
		internal bool DoesProviderMatchKeyExactly(PropertyDescriptorProvider propertyDescriptorProvider)
		{
			object key = this.Key;

			if (key == null || propertyDescriptorProvider == null)
				return false;

			if (key == propertyDescriptorProvider.Source)
				return true;

			XmlNode keyXml = key as XmlNode;
			XmlNode xmlProviderRootNode = propertyDescriptorProvider.Source as XmlNode;

			if (keyXml != null && xmlProviderRootNode != null)
			{
				// If we have schema info set then compare identity.
				//
				if (null != keyXml.SchemaInfo || null != xmlProviderRootNode.SchemaInfo)
					if (keyXml.SchemaInfo == xmlProviderRootNode.SchemaInfo)
						return true;

				return keyXml.LocalName == xmlProviderRootNode.LocalName;
			}

			return false;
		}
		#endregion //DoesProviderMatchKeyExactly	
    
		#region EnsureStyleGeneratorInitialized
		internal void EnsureStyleGeneratorInitialized()
		{
			if (this.StyleGenerator == null)
				this.Initialize(this.DataPresenter.CurrentViewInternal.GetFieldLayoutTemplateGenerator(this));
		}
		#endregion //EnsureStyleGeneratorInitialized	

    
		#region GetAllFieldItemsForFieldChooser
		internal IEnumerable<FieldItem> GetAllFieldItemsForFieldChooser(bool includeFieldsNotInLayout = false, bool includeGroups = true, bool includeFields = true)
		{
			bool isTreeView = this.IsTreeView;

			if (isTreeView)
			{
				// make sure the labellocations that were initialized to default are verified. 
				// this must occur before we cache the TreeField property
				this.VerifyTreeMappings();
			}

			// use the shared field layout
			if (isTreeView && null != this._alignmentFieldLayout)
				return this._alignmentFieldLayout.GetAllFieldItemsForFieldChooserImpl(includeFieldsNotInLayout, includeGroups, includeFields);

			return this.GetAllFieldItemsForFieldChooserImpl(includeFieldsNotInLayout, includeGroups, includeFields);
		} 
		#endregion //GetAllFieldItemsForFieldChooser

		#region GetAllFieldItemsForFieldChooserImpl
		private IEnumerable<FieldItem> GetAllFieldItemsForFieldChooserImpl(bool includeFieldsNotInLayout = false, bool includeGroups = true, bool includeFields = true)
		{
			// Moved into the static class.
			foreach (FieldItem fieldItem in FieldItem.GetAllFieldItemsForFieldChooser(this, includeFieldsNotInLayout, includeGroups, includeFields))
			{
				yield return fieldItem;
			}
			yield break;
		}
		#endregion //GetAllFieldItemsForFieldChooserImpl

		#region GetColumnDefinitions
		internal ColumnDefinition[] GetCellAreaColumnDefinitions()
		{
			if (this._styleGenerator == null)
				return new ColumnDefinition[0];

			return this._styleGenerator.GetCellAreaColumnDefinitions();
		}
		#endregion //GetColumnDefinitions

		#region GetRowDefinitions
		internal RowDefinition[] GetCellAreaRowDefinitions()
		{
			if (this._styleGenerator == null)
				return new RowDefinition[0];

			return this._styleGenerator.GetCellAreaRowDefinitions();
		}
		#endregion //GetRowDefinitions

		#region GetDefaultAllowFieldFixing
		internal AllowFieldFixing GetDefaultAllowFieldFixing()
		{
			AllowFieldFixing allowFixing = AllowFieldFixing.Default;

			if (this._cachedFieldSettings != null)
				allowFixing = this._cachedFieldSettings.AllowFixing;

			FieldSettings fieldSettings = this._presenter != null ? this._presenter.FieldSettingsIfAllocated : null;

			if (allowFixing == AllowFieldFixing.Default && fieldSettings != null)
				allowFixing = fieldSettings.AllowFixing;

			return allowFixing;
		}
		#endregion //GetDefaultAllowFieldFixing
		
		#region GetDefaultAllowGroupBy
		internal bool GetDefaultAllowGroupBy(Field field, bool? defaultValue)
		{
			bool? value = null;

			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.AllowGroupBy;

				if (value != null)
					return (bool)value;
			}

			if (this._presenter != null && this._presenter.HasFieldSettings)
			{
				value = this._presenter.FieldSettings.AllowGroupBy;

				if (value != null)
					return (bool)value;
			}

			if (defaultValue != null)
				return (bool)defaultValue;

			if (field != null)
			{
				if (!field.HasSettings || field.Settings.SortComparer == null)
				{
					// JJD 10/02/08
					// Only return true if the field value type is IComparable
					if (typeof(IComparable).IsAssignableFrom(field.DataTypeUnderlying) == false)
						return false;
				}
			}

			return true;
		}
		#endregion //GetDefaultAllowGroupBy	

		#region GetDefaultAllowResize
		internal bool GetDefaultAllowResize(FieldItem field)
		{
			bool? value = null;

			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.AllowResize;

				if (value != null)
					return (bool)value;
			}

			if (this._presenter != null && this._presenter.HasFieldSettings)
			{
				value = this._presenter.FieldSettings.AllowResize;

				if (value != null)
					return (bool)value;
			}

			return true;
		}
		#endregion //GetDefaultAllowResize	

		#region GetDefaultAllowSummaries
		internal bool GetDefaultAllowSummaries(Field field)
		{
			bool? value = null;

			// AS 6/30/08 AllowSummaries
			// Numeric SummaryUITypes only make sense if the field will return a 
			// value that can be treated as numeric.
			//
			SummaryUIType resolvedType = field.SummaryUITypeResolved;

			if (SummaryUIType.MultiSelectForNumericsOnly == resolvedType ||
				SummaryUIType.SingleSelectForNumericsOnly == resolvedType)
			{
				if (!field.IsEditAsTypeNumeric)
					return false;
			}

			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.AllowSummaries;

				if (value != null)
					return (bool)value;
			}

			FieldSettings fieldSettings = this._presenter != null ? this._presenter.FieldSettingsIfAllocated : null;

			if (fieldSettings != null)
			{
				value = fieldSettings.AllowSummaries;

				if (value != null)
					return (bool)value;
			}

			return false;
		}
		#endregion //GetDefaultAllowSummaries

		#region GetDefaultCellClickAction
		internal CellClickAction GetDefaultCellClickAction(Field field)
		{
			CellClickAction action = CellClickAction.Default;

			if (this._cachedFieldSettings != null)
			{
				action = this._cachedFieldSettings.CellClickAction;

				if (action != CellClickAction.Default)
					return action;
			}

			if (null != this._presenter)
			{
				if (this._presenter.HasFieldSettings)
				{
					action = this._presenter.FieldSettings.CellClickAction;

					if (action != CellClickAction.Default)
						return action;
				}

				if (this._presenter.CurrentViewInternal.DefaultCellClickAction != CellClickAction.Default)
					return this._presenter.CurrentViewInternal.DefaultCellClickAction;
			}

			return CellClickAction.EnterEditModeIfAllowed;
		}
		#endregion //GetDefaultCellClickAction	

		#region GetDefaultCellContentAlignment
		internal CellContentAlignment GetDefaultCellContentAlignment(Field field)
		{
			CellContentAlignment alignment = CellContentAlignment.Default;

			if (this._cachedFieldSettings != null)
			{
				alignment = this._cachedFieldSettings.CellContentAlignment;

				if (alignment != CellContentAlignment.Default)
					return alignment;
			}

			if (null != this._presenter)
			{
				if (this._presenter.HasFieldSettings)
				{
					alignment = this._presenter.FieldSettings.CellContentAlignment;

					if (alignment != CellContentAlignment.Default)
						return alignment;
				}

				if (this.LabelLocationResolved == LabelLocation.Hidden)
					return CellContentAlignment.ValueOnly;

				if (this._presenter.CurrentViewInternal.DefaultCellContentAlignment != CellContentAlignment.Default)
					return this._presenter.CurrentViewInternal.DefaultCellContentAlignment;
			}

			if (this._styleGenerator != null)
			{
				// For fast scrolling modes, must apply different content alignment to Primary fields to avoid overly complex control logic.
				bool isPrimaryField = (null != field) ? field.IsPrimary : false;
				if (isPrimaryField)
					return this._styleGenerator.PrimaryFieldDefaultCellContentAlignment;
				else
					return this._styleGenerator.DefaultCellContentAlignment;
			}

			return CellContentAlignment.LabelAboveValueStretch;
		}
		#endregion //GetDefaultCellContentAlignment	

		#region GetDefaultExpandableFieldRecordExpansionMode
		internal ExpandableFieldRecordExpansionMode GetDefaultExpandableFieldRecordExpansionMode(Field field)
		{
			ExpandableFieldRecordExpansionMode mode = ExpandableFieldRecordExpansionMode.Default;

			if (this._cachedFieldSettings != null)
			{
				mode = this._cachedFieldSettings.ExpandableFieldRecordExpansionMode;

				if (mode != ExpandableFieldRecordExpansionMode.Default)
					return mode;
			}

			if (null != this._presenter && this._presenter.HasFieldSettings)
			{
				mode = this._presenter.FieldSettings.ExpandableFieldRecordExpansionMode;

				if (mode != ExpandableFieldRecordExpansionMode.Default)
					return mode;
			}

			return ExpandableFieldRecordExpansionMode.ShowExpansionIndicatorIfSiblingsExist;
		}
		#endregion //GetDefaultExpandableFieldRecordExpansionMode	

		#region GetDefaultExpandableFieldRecordHeaderDisplayMode
		internal ExpandableFieldRecordHeaderDisplayMode GetDefaultExpandableFieldRecordHeaderDisplayMode(Field field)
		{
			ExpandableFieldRecordHeaderDisplayMode mode = ExpandableFieldRecordHeaderDisplayMode.Default;

			if (this._cachedFieldSettings != null)
			{
				mode = this._cachedFieldSettings.ExpandableFieldRecordHeaderDisplayMode;

				if (mode != ExpandableFieldRecordHeaderDisplayMode.Default)
					return mode;
			}

			if (null != this._presenter && this._presenter.HasFieldSettings)
			{
				mode = this._presenter.FieldSettings.ExpandableFieldRecordHeaderDisplayMode;

				if (mode != ExpandableFieldRecordHeaderDisplayMode.Default)
					return mode;
			}

			if (this.Fields.ExpandableFieldsCount < 2)
				return ExpandableFieldRecordHeaderDisplayMode.NeverDisplayHeader;

			return ExpandableFieldRecordHeaderDisplayMode.AlwaysDisplayHeader;
		}
		#endregion //GetDefaultExpandableFieldRecordHeaderDisplayMode	

		#region GetDefaultLabelClickAction
		internal LabelClickAction GetDefaultLabelClickAction(Field field)
		{
			LabelClickAction action = LabelClickAction.Default;

			if (this._cachedFieldSettings != null)
			{
				action = this._cachedFieldSettings.LabelClickAction;

				if (action != LabelClickAction.Default)
					return action;
			}

			if (null != this._presenter && this._presenter.HasFieldSettings)
			{
				action = this._presenter.FieldSettings.LabelClickAction;

				if (action != LabelClickAction.Default)
					return action;
			}

			if (field != null)
			{
				if (!field.HasSettings || field.Settings.SortComparer == null)
				{
					// JJD 10/02/08
					// Only return Nothing if the field value type is not IComparable
					if (typeof(IComparable).IsAssignableFrom(field.DataTypeUnderlying) == false)
						return LabelClickAction.Nothing;
				}
			}

			if (null != this._presenter && this._presenter.CurrentViewInternal.DefaultLabelClickAction != LabelClickAction.Default)
				return this._presenter.CurrentViewInternal.DefaultLabelClickAction;

			return LabelClickAction.SortByMultipleFields;
		}
		#endregion //GetDefaultLabelClickAction	
    
		#region GetDefaultLabelTextAlignment
		internal TextAlignment GetDefaultLabelTextAlignment(FieldItem field)
		{
			TextAlignment? value = null;
			
			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.LabelTextAlignment;

				if (value != null)
					return (TextAlignment)value;
			}

			if (this._presenter != null && this._presenter.HasFieldSettings)
			{
				value = this._presenter.FieldSettings.LabelTextAlignment;

				if (value != null)
					return (TextAlignment)value;
			}

			return TextAlignment.Left;
		}
		#endregion //GetDefaultLabelTextAlignment	
   
		#region GetDefaultLabelTextTrimming
		internal TextTrimming GetDefaultLabelTextTrimming(FieldItem field)
		{
			TextTrimming? value = null;

			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.LabelTextTrimming;

				if (value != null)
					return (TextTrimming)value;
			}

			if (this._presenter != null && this._presenter.HasFieldSettings)
			{
				value = this._presenter.FieldSettings.LabelTextTrimming;

				if (value != null)
					return (TextTrimming)value;
			}

			return TextTrimming.None;
		}
		#endregion //GetDefaultLabelTextTrimming	
    
		#region GetDefaultLabelTextWrapping
		internal TextWrapping GetDefaultLabelTextWrapping(FieldItem field)
		{
			TextWrapping? value = null;

			if (this._cachedFieldSettings != null)
			{
				value = this._cachedFieldSettings.LabelTextWrapping;

				if (value != null)
					return (TextWrapping)value;
			}

			if (this._presenter != null)
			{
				if (this._presenter.HasFieldSettings)
				{
					value = this._presenter.FieldSettings.LabelTextWrapping;

					if (value != null)
						return (TextWrapping)value;
				}

				if (this._presenter.IsReportControl)
					return TextWrapping.Wrap;
			}

			return TextWrapping.NoWrap;
		}
		#endregion //GetDefaultLabelTextWrapping	

		#region GetDefaultSummaryUIType
		internal SummaryUIType GetDefaultSummaryUIType(Field field)
		{
			SummaryUIType uiType;

			if (this._cachedFieldSettings != null)
			{
				uiType = this._cachedFieldSettings.SummaryUIType;

				if (uiType != SummaryUIType.Default)
					return uiType;
			}

			FieldSettings fieldSettings = this._presenter != null ? this._presenter.FieldSettingsIfAllocated : null;

			if (fieldSettings != null)
			{
				uiType = fieldSettings.SummaryUIType;

				if (uiType != SummaryUIType.Default)
					return uiType;
			}

			return SummaryUIType.MultiSelectForNumericsOnly;
		}
		#endregion //GetDefaultSummaryUIType	
    
		#region GetFieldLayoutInfo

		internal LayoutInfo GetFieldLayoutInfo(bool fallbackToAutogenerated, bool createNewIfNecessary)
		{
			if (null != this._fieldLayoutInfo)
				return this._fieldLayoutInfo;

			// Fall back to the auto-generated positions if requested.
			if (fallbackToAutogenerated && this._autoGeneratedPositions != null)
				return this._autoGeneratedPositions;

			if (createNewIfNecessary)
				return LayoutInfo.Create(this);

			return null;
		}
		#endregion //GetFieldLayoutInfo	

		#endregion //Internal/Private Methods

		#endregion //Methods
	}
	#endregion //FieldLayout
}
