using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Infragistics;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayout Class
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Methods

		#region Private/Internal Methods

		#region OnFieldIsUnboundChanged

		internal void OnFieldIsUnboundChanged( Field field )
		{
			// If we are in the middle of field initialization or a transition is already pending just return
			if ( _isInFieldInitialization || _isUnboundFieldTranitionPending || false == _isInitialized )
				return;

			var dp = this.DataPresenter;

			if ( null == dp )
				return;

			_isUnboundFieldTranitionPending = true;

			dp.Dispatcher.BeginInvoke( (Action)delegate
				{
					_isUnboundFieldTranitionPending = false;

					// refresh the Fields and FieldItems collection 
					this.OnFieldCollectionChanged(this.Fields, GridUtilities.NotifyCollectionChangedEventArgs_Reset);

					// notify the Fields collection so it can verify the current fixed state related cached values
					this.Fields.OnFieldIsUnboundChanged();

				} );   
		}
		
		#endregion //OnFieldIsUnboundChanged	
    
		#region OnFieldRemovedFromCollection

		internal void OnFieldRemovedFromCollection( Field field )
		{
			if ( null != this._presenter )
			{
				Cell activeCell = this._presenter.ActiveCell;

				if ( null != activeCell &&
					 activeCell.Field == field )
				{
					// need to exit the edit mode without committing the value
					if ( activeCell.IsInEditMode )
						activeCell.EndEditMode( false, true );

					// after the items collections are resynchronized, we'll need to verify the active cell
					this._presenter.Dispatcher.BeginInvoke( new GridUtilities.MethodDelegate( this.VerifyActiveCell ) );
				}

				// need to remove any selected cells associated with this field
				SelectedCellCollection selectedCells = this._presenter.SelectedItems.Cells;

				for ( int i = selectedCells.Count - 1; i >= 0; i-- )
				{
					if ( field == selectedCells[i].Field )
						selectedCells.RemoveAt(i);
				}

				// also remove any selected fields
				SelectedFieldCollection selectedFields = this._presenter.SelectedItems.Fields;
				int fieldIndex = selectedFields.IndexOf( field );

				if ( fieldIndex >= 0 )
					selectedFields.RemoveAt(fieldIndex);
			}
		}
		#endregion //OnFieldRemovedFromCollection	
    
		#region OnFieldConverterChanged

		internal void OnFieldConverterChanged( Field field )
		{
			if (this._areFieldsInitialized &&
				this._hasBeenInitializedAfterDataSourceChange &&
				false == this._isInFieldInitialization &&
				field.VisibilityResolved != Visibility.Collapsed)
			{
				if (null == this._pendingFieldsToRefresh )
					this._pendingFieldsToRefresh = new HashSet();

				int prevCount = this._pendingFieldsToRefresh.Count;
				this._pendingFieldsToRefresh.Add(field);
				int newCount = this._pendingFieldsToRefresh.Count;

				if ( newCount == 1 && newCount != prevCount )
					this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new GridUtilities.MethodDelegate(this.ProcessPendingFieldsToRefresh));
			}
		}
		#endregion //OnFieldConverterChanged	
    
		#region OnFieldVisibilityChanged

		internal void OnFieldVisibilityChanged( FieldItem field )
		{
			this.InvalidateGeneratedStylesAsnyc(false, false, true);
		}
		#endregion //OnFieldVisibilityChanged	

		#region OnHasBoundFieldsChanged

		internal void OnHasBoundFieldsChanged()
		{
            RaisePropertyChangedEvent("HasBoundFields");
        }
		#endregion //OnHasBoundFieldsChanged

		#region OnLabelChanged

		internal void OnLabelChanged()
		{
			if (null == this._presenter || !this.IsTreeView || !this.IsInitialized)
				return;

			this.ProcessLabelChangeInTreeViewAsync();

			if (this.IsDefault)
			{
				foreach (FieldLayout fl in this._presenter.FieldLayouts)
				{
					if (fl != this)
						fl.ProcessLabelChangeInTreeViewAsync();
				}
			}
		}
		#endregion //OnLabelChanged

		#region OnPropertyDescriptorAdded
		/// <summary>
		/// called when a property descriptor is added to one of the enumerated property descriptor providers
		/// </summary>
		internal void OnPropertyDescriptorAdded(System.ComponentModel.PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider)
		{
			if (false == this.IsProviderCached(provider))
				return;

			this.PropertyDescriptorAddedHelper(propertyDescriptor, provider, this.AutoGenerateFieldsResolved, true);
		}
        #endregion //OnPropertyDescriptorAdded	
    
		#region OnPropertyDescriptorChanged
		/// <summary>
		/// called when a property descriptor is changed in one of the enumerated property descriptor providers
		/// </summary>
		internal void OnPropertyDescriptorChanged(System.ComponentModel.PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider)
		{
			if ( false == this.IsProviderCached(provider))
				return;

			this.PropertyDescriptorChangedHelper(propertyDescriptor, provider, false, true);
		}
        #endregion //OnPropertyDescriptorChanged	

		#region OnPropertyDescriptorDeleted
		/// <summary>
		///  called when a property descriptor is deleted from one of the enumerated property descriptor providers
		/// </summary>
		internal void OnPropertyDescriptorDeleted(System.ComponentModel.PropertyDescriptor propertyDescriptor, PropertyDescriptorProvider provider)
		{
			if ( false == this.IsProviderCached(provider))
				return;

			this.PropertyDescriptorChangedHelper(propertyDescriptor, provider, true, true);
		}
        #endregion //OnPropertyDescriptorDeleted	

		#region OnProviderPropertyDescriptorsChanged

		/// <summary>
		/// called to verify the state of field that are bound to properties of an object
		/// in response to a change to it's descriptors
		/// </summary>
		internal void OnProviderPropertyDescriptorsChanged(PropertyDescriptorsChangedEventArgs e)
		{
			PropertyDescriptorProvider provider = e.Provider;

			if (false == this.IsProviderCached(provider))
				return;

			bool fSchanged = false;

			if (null != e.PropertiesRemoved && e.PropertiesRemoved.Length > 0)
			{
				foreach (System.ComponentModel.PropertyDescriptor propdesc in e.PropertiesRemoved)
				{
					this.PropertyDescriptorChangedHelper(propdesc, provider, true, false);
					fSchanged = true;
				}
			}

			if (null != e.PropertiesChanged && e.PropertiesChanged.Length > 0)
			{
				foreach (System.ComponentModel.PropertyDescriptor propdesc in e.PropertiesChanged)
				{
					this.PropertyDescriptorChangedHelper(propdesc, provider, false, false);
					fSchanged = true;
				}
			}

			bool autoGenFields = this.AutoGenerateFieldsResolved;

			if (null != e.PropertiesAdded && e.PropertiesAdded.Length > 0)
			{
				foreach (System.ComponentModel.PropertyDescriptor propdesc in e.PropertiesAdded)
				{
					this.PropertyDescriptorAddedHelper(propdesc, e.Provider, autoGenFields, false);
					fSchanged = true;
				}
			}

			if (fSchanged)
				this.PostDelayedInvalidation(true);

		}
        #endregion //OnProviderPropertyDescriptorsChanged	
    
		#region OnTemplatesGenerated

		internal void OnTemplatesGenerated()
		{
			// reset the has x/y star fields values.
			this._hasStarFieldsY = this._hasStarFieldsX = null;

			this.DirtyFixedState();
			this.BumpLayoutManagerVersion();

			// Let the field items know that the templates have been generated
			foreach (var fi in this.FieldItems.GetFieldItems(true, true, true))
			{
				fi.OnFieldLayoutTemplatesGenerated();
			}

			// If auto fit is enabled check if it should be cleared
			this.VerifyAutoFitSettings(true);
		}
		#endregion //OnTemplatesGenerated
        
		#region ProcessFieldLayoutSettingsPropertyChanged
		/// <summary>
		/// Processes a FieldLayoutSettings property changed notification.
		/// </summary>
		/// <param name="e">Event args</param>
		/// <param name="settings">Field settings</param>
		/// <param name="firstPassForPresenterFlag">False if this is the second pass for a DataPresenterBase</param>
		/// <param name="settingsOwner">Object whose FieldLayoutSettings is being processed</param>
		/// <param name="fieldLayout">FieldLayout associated with this field or null if its the defaults</param>
		/// <param name="presenter">DataPresenterBase with which the FieldLayout is associated with or null if a default FieldSettings object is being processed.</param>
		internal static void ProcessFieldLayoutSettingsPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e, FieldLayoutSettings settings, object settingsOwner, bool firstPassForPresenterFlag, FieldLayout fieldLayout, DataPresenterBase presenter)
		{
			bool presenterReady = null != presenter && presenter.IsInitialized;
			string propertyName = e.PropertyName;
			bool bumpLayoutManager = false;
			bool invalidateGeneratedStyles = false;

			switch (propertyName)
			{
				case "AllowActiveRecordToBeFiltered":
				case "CopyFieldLabelsToClipboard":
				case "AllowClipboardOperations":
					break;

				case "HeaderPrefixAreaDisplayMode":
				case "HeaderPrefixAreaMenuOptions":
					bumpLayoutManager = true;
					break;

				case "AssumeFilteredOutUntilInitialCalculationsComplete":
					if (null != fieldLayout)
					{
						fieldLayout._cachedAssumeFilteredOutUntilInitialCalculationsComplete = null;

						if (null != fieldLayout._summaryDefinitions)
							fieldLayout._summaryDefinitions.BumpDataVersion();
					}
					break;

				case "AllowFieldGroupCollapsing":
				case "FieldGroupLabelPresenterStyle":
					if (null != fieldLayout && null != fieldLayout._fieldItems)
					{
						string propertyNameHidden = (propertyName == "AllowFieldGroupCollapsing") ? "AllowCollapsingResolved" : "LabelPresenterStyleResolved";

						foreach (FieldItem fi in fieldLayout._fieldItems.GetFieldItems(false, true, true))
							fi.RaisePropertyChangedEventHelper(propertyNameHidden);
					}
					break;

				case "CalculationScope":
					bumpLayoutManager = true;

					if (null != fieldLayout)
					{
						fieldLayout._cachedAssumeFilteredOutUntilInitialCalculationsComplete = null;

						if (null != fieldLayout._summaryDefinitions)
							fieldLayout._summaryDefinitions.BumpDataVersion();
					}
					break;

				case "SummaryDescriptionVisibility":
				case "GroupBySummaryDisplayMode":
					bumpLayoutManager = true;

					// Need to rebuild summaries for the active records.  This is necessary for a change
					// of GroupBySummaryDisplayMode to DescriptionMode from None, since the summaries need
					// to be created (to determine their text), but the SummaryVersion changes suppress
					// that activity
					if (null != fieldLayout && null != fieldLayout._summaryDefinitions)
						fieldLayout._summaryDefinitions.BumpSummariesVersion();
					break;

				case "AddNewRecordLocation":
				case "AllowAddNew":
				case "SpecialRecordOrder":
				case "RecordSeparatorLocation":
					bumpLayoutManager = "SpecialRecordOrder" != propertyName;

					if (null != fieldLayout)
					{
						fieldLayout.BumpSpecialRecordsVersion();

						// Bump the recalc count version when the AllowAddNew state changes
						// so the scrollbar knows to recalc itself
						if (presenter != null && propertyName == "AllowAddNew")
							presenter.BumpScrollCountRecalcVersion();
					}
					break;

				case "AutoFitMode":
					if (null != fieldLayout)
						fieldLayout.OnFieldWidthHeightChanged();
					break;

				case "FixedFieldUIType":
					if (null != fieldLayout)
					{
						bumpLayoutManager = true;

						// assume that we can still use the same field layout info and simply
						// the fixed state has changed
						fieldLayout.DirtyFixedState();

						if (null != fieldLayout._fields)
						{
							foreach (Field field in fieldLayout._fields)
							{
								field.VerifyFixedState();
							}
						}
					}
					break;

				case "RecordFiltersLogicalOperator":
					bumpLayoutManager = true;

					// Let the DataPresenter know that the filter operator changed
					if (null != fieldLayout)
					{
						fieldLayout._cachedRecordFiltersLogicalOperatorResolved = null;
						fieldLayout.BumpRecordFilterVersion();

						if (null != fieldLayout.DataPresenter)
							fieldLayout.DataPresenter.OnRecordFilterLogicalOperatorChanged(fieldLayout);
					}
						
					break;

				case "AllowRecordFixing":
				case "FixedRecordUIType":
					bumpLayoutManager = true;

					// Notify the auto fit state for field related changes.
					if (fieldLayout != null)
						fieldLayout.RaisePropertyChangedEvent("RecordSelectorExtentResolved");

					invalidateGeneratedStyles = true;
					break;

				case "FixedRecordLimit":
				case "FixedRecordSortOrder":
					bumpLayoutManager = true;
					break;

				case "FieldResizingArea":
				case "RecordResizingArea":
					bumpLayoutManager = true;
					break;

				// Header filtering related options
				case "FilterAction":
				case "FilterClearButtonLocation":
				case "FilterRecordLocation":
				case "FilterUIType":
				case "RecordFilterScope":
				case "ReevaluateFiltersOnDataChange":
				case "ReevaluateFiltersOnRecordsAdded":
					bumpLayoutManager = true;

					if (null == fieldLayout)
						break;

					fieldLayout._cachedReevaluateFiltersOnDataChange = null;
					fieldLayout._cachedReevaluateFiltersOnRecordsAdded = null;

					if ("RecordFilterScope" == propertyName)
					{
						bumpLayoutManager = false;

						fieldLayout._cachedRecordFilterScopeResolvedDefault = null;
						fieldLayout.BumpRecordFilterVersion();
					}
					else if ("FilterAction" == propertyName)
					{
						fieldLayout._cachedRecordFilterActionResolved = RecordFilterAction.Default;
						fieldLayout.BumpRecordFilterVersion();
					}

					// Since the filter on the record may affect the special records (e.g. fixed, separators, etc.)
					fieldLayout.BumpSpecialRecordsVersion();

					if (null != fieldLayout.FieldsIfAllocated)
					{
						// The FilterClearButtonVisibility property takes the
						// FilterClearButtonLocation option into account when resolving it.
						//
						string clearButtonPropertyNameHidden =
							propertyName == "FilterUIType" ? "AllowRecordFiltering"
							: propertyName == "FilterClearButtonLocation" ? "FilterClearButtonVisibility"
							: null;

						foreach (Field field in fieldLayout.FieldsIfAllocated)
						{
							// dirty the cached filter related state of the field
							field.DirtyRecordFilterRelatedCache(true);

							// some enum values can affect whether the field is can be filtered
							if (null != clearButtonPropertyNameHidden)
							{
								Field.ProcessFieldSettingsPropertyChanged(
									new PropertyChangedEventArgs(clearButtonPropertyNameHidden), 
									fieldLayout.FieldSettings, 
									fieldLayout,
									firstPassForPresenterFlag, firstPassForPresenterFlag,
									field, 
									fieldLayout, 
									fieldLayout.DataPresenter);
							}
						}
					}
					break;

				case "GroupByExpansionIndicatorVisibility":
				case "RecordSelectorLocation":
				case "RecordSelectorExtent":
					// notify the record layout if the extent changed so the auto fit state 
					// can be updated
					if (fieldLayout != null)
						fieldLayout.BumpRecordIndentVersionAsync();

					// These options all affect the record selectors of a data record (GroupBy expansion
					// indicators are displayed duirng the record selector)
					invalidateGeneratedStyles = true;

					if (propertyName == "GroupByExpansionIndicatorVisibility")
						bumpLayoutManager = true;
					break;

				case "RecordSelectorNumberType":
					if (null != fieldLayout)
					{
						fieldLayout._cachedRecordSelectorNumberTypeResolved = null;

						// notify the RecordSelectorExtentResolved has changed by using its RaiseEvent helper
						fieldLayout.RaisePropertyChangedEvent("RecordSelectorExtentResolved");
					}

					bumpLayoutManager = true;
					invalidateGeneratedStyles = true;
					break;

                case "ChildRecordsDisplayOrder":
                    if (fieldLayout != null)
                        fieldLayout.ResetCachedChildRecordsDisplayOrderResolvedValue();

                    if (firstPassForPresenterFlag && presenterReady && presenter != null)
                        presenter.OnChildRecordsDisplayOrderChanged();

                    bumpLayoutManager = true;
                    break;

				case "SupportDataErrorInfo":

					// there will need to be UIs that reflect that there is an error. this could be
					// in the form of a validation error presenter or if using card view template and that doesn't
					// reserve space, then the record presenter may alter it's alpha when an even changes.
					invalidateGeneratedStyles = true;

					if (fieldLayout != null)
						fieldLayout._cachedSupportDataErrorInfoResolvedDefault = null;

					break;

				// Need to recalculate the alignment factor for cells when the LabelLocation changes
				case "LabelLocation":
					invalidateGeneratedStyles = true;

					if ( fieldLayout != null )
						fieldLayout.InvalidateCellContentAlignmentResolved();

					break;

				#region CalculationsEvaluationMode

				case "SortEvaluationMode":
				case "FilterEvaluationMode":
				case "SummaryEvaluationMode":
				case "GroupByEvaluationMode":
					// Invalidate the cached value in the field layout
					if (fieldLayout != null)
					{
						fieldLayout._cachedSortEvaluationModeResolved = null;
						fieldLayout._cachedFilterEvaluationModeResolved = null;
						fieldLayout._cachedGroupByEvaluationModeResolved = null;
						fieldLayout._cachedSummaryEvaluationModeResolved = null;

						switch (propertyName)
						{
							case "SortEvaluationMode":
							case "GroupByEvaluationMode":
								fieldLayout.BumpSortVersion();
								break;
							case "FilterEvaluationMode":
								fieldLayout.BumpRecordFilterVersion();
								break;
							case "SummaryEvaluationMode":
								if (fieldLayout.SummaryDefinitionsIfAllocated != null)
									fieldLayout.SummaryDefinitionsIfAllocated.Refresh();
								break;
						}
							
					}
					break;

				#endregion //CalculationsEvaluationMode

				#region Active Record FieldSettings (Resolved) Cached Values

				// Active Record FieldSettings (Resolved) Cached Values
				case "DataRecordChildIndent":
				case "ExpandableFieldRecordChildIndent":
				case "GroupByRecordChildIndent":
					if (fieldLayout != null)
					{
						fieldLayout.BumpRecordIndentVersionAsync();

						fieldLayout._cachedDataRecordChildIndentResolved = null;
						fieldLayout._cachedExpandableFieldRecordChildIndentResolved = null;
						fieldLayout._cachedGroupByRecordChildIndentResolved = null;
					}
					break;

				#endregion //Active Record FieldSettings (Resolved) Cached Values

				default:
					invalidateGeneratedStyles = true;
					break;
			}

			if (invalidateGeneratedStyles)
			{
				if (presenterReady)
				{
					if (null == fieldLayout)
						presenter.InvalidateGeneratedStylesAsync(true);
					else
						fieldLayout.PostDelayedInvalidation(true);
				}
			}

			// If the property belongs to a resolved setting then we need to notify it's used to resolve the currently active setting.
			// We don't need to do this if bumpLayoutManger is false since they only need to optimize Field.RaisePropertyChangedHelper.
			//
			if (bumpLayoutManager &&
				null != fieldLayout)
			{
				fieldLayout.RaisePropertyChangedEvent(propertyName + "Resolved");
			}
		}
		#endregion //ProcessFieldLayoutSettingsPropertyChanged

		#region Reset

		internal void Reset()
		{
			this._styleGenerator = null;
			this._isInitialized = false;
			this._autoFitState = null;

			if ( this._templateDataRecordCache != null )
				this._templateDataRecordCache.BumpCacheVersion( true );
		}
		#endregion //Reset


		#region ResetCachedChildRecordsDisplayOrderResolvedValue

		internal void ResetCachedChildRecordsDisplayOrderResolvedValue()
		{
			_cachedChildRecordsDisplayOrderResolved = null;
		}
		#endregion //ResetCachedChildRecordsDisplayOrderResolvedValue	
    
		#region ReturnHeaderPresenterToCache

		internal void ReturnHeaderPresenterToCache(HeaderPresenter headerPresenter)
		{
			this.HeaderPresenterCache.Add( headerPresenter );
		}
		#endregion //ReturnHeaderPresenterToCache	
    
		#region SetFieldLayoutInfo

		internal void SetFieldLayoutInfo(LayoutInfo newLayoutInfo, bool mergeWithCurrent, bool syncFieldVisibility, FieldItem siblingScope = null, bool? explicitIsVisible = null)
		{
			List<FieldItem> fieldItems = new List<FieldItem>();

			if (_fieldLayoutInfo != newLayoutInfo)
			{
				// iterate all field items and determine which ones have different positions and determine which
				// ones need to have their ActualPosition property notifications set.
				foreach (FieldItem fieldItem in 
					this.FieldItems.GetFieldItems(true, true, true) )
				{
					// Only process items if the sibling scope is null or the parent is the same
					if ( siblingScope != null && 
						 siblingScope.ParentFieldGroup != fieldItem.ParentFieldGroup )
						continue;

					ItemLayoutInfo oldPosition = _fieldLayoutInfo == null ? null : _fieldLayoutInfo[fieldItem];
					ItemLayoutInfo newPosition = newLayoutInfo == null ? null : newLayoutInfo[fieldItem];

					if ( oldPosition != newPosition )
					{
						// note that one of the objects could be null so we'll still need
						// to  notify that the ActualPosition property has changed
						if ( oldPosition != null && newPosition != null &&
							 ItemLayoutInfo.HasSamePosition( oldPosition, newPosition ) )
						{
							// both objects are non-null and they have the same position values
							// so just continue to process the next fieldItem.
							continue;
						}

						fieldItems.Add( fieldItem );
					}
				}

				if (_fieldLayoutInfo != null && mergeWithCurrent)
				{
					_fieldLayoutInfo.Merge(newLayoutInfo, true);
				}
				else
				{
					_fieldLayoutInfo = newLayoutInfo;
				}

				if (_fieldLayoutInfo != null)
					_fieldLayoutInfo.FinalizeArrangement(this.FieldItems.GetCount(false, true, false) > 0);
			}

			// Raise the notification for all of the field items whose position changed
			FieldItem.RaisePropertyChangedEventHelper(fieldItems, "ActualPosition");

			// synchronize the visibility of the fieldLayoutInfo positions with the Visibility property of the FieldItems
			if (syncFieldVisibility && newLayoutInfo != null)
			{
				newLayoutInfo.SynchronizeFieldVisibility();

				if (explicitIsVisible != null && siblingScope != null)
				{
					siblingScope.SetCurrentValue(FieldItem.VisibilityProperty, explicitIsVisible.Value ? Visibility.Visible : Visibility.Collapsed);
				}
			}
		}
		#endregion //SetFieldLayoutInfo	
    
		#region SetGridCounts

		internal void SetGridCounts(int totalColumnsGenerated, int totalRowsGenerated)
		{
			this._totalColumnsGenerated = totalColumnsGenerated;
			this._totalRowsGenerated = totalRowsGenerated;

			this.Fields.DirtyMergedCellFieldCache();
		}
		#endregion //SetGridCounts	
    
		#region SetHasSeparateHeader

		internal void SetHasSeparateHeader(bool separateHeader)
		{
			// cache the value
			this._cachedHasSeparateHeader = separateHeader;

			this.SetValue(FieldLayout.HasSeparateHeaderPropertyKey, Infragistics.KnownBoxes.FromValue(separateHeader));
		}
		#endregion //SetHasSeparateHeader	

		#region ShouldSerialize
		/// <summary>
		/// Indicates if object should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			if (ShouldSerializeSettings() || ShouldSerializeDescription() || ShouldSerializeFields() || ShouldSerializeFieldSettings() || ShouldSerializeRecordFilters() || ShouldSerializeSummaryDefinitions() || ShouldSerializeKey())
				return true;

			return GridUtilities.ShouldSerialize(this);
		}
		#endregion //ShouldSerialize	

		#region SynchronizeFieldCollections

		internal void SynchronizeFieldCollections()
		{
			if (this._isSynchronizingFields)
				return;

			this._isSynchronizingFields = true;

			try
			{
				// get the field counts
				int fieldsCount = this._fields.Count;
				int fieldItemsCount = this._fieldItems.Count;

				// if neither collection have any fields just return
				if (fieldsCount == 0)
				{
					if (fieldItemsCount == 0)
						return;

					// since the Fields collection is empty, copy the FieldItems fields into it
					this._fields.CopyFieldsRecursively(this._fieldItems);
					return;
				}

				// if the fieldItems collection is empty, copy the fields into it
				if (fieldItemsCount == 0)
				{
					this._fieldItems.AddRange(this._fields);
					return;
				}

				// save a list of the fields
				List<Field> tempFields = new List<Field>(this._fields);

				// copy the data into the fields object
				this._fields.CopyFieldsRecursively(this._fieldItems);

				List<Field> top = new List<Field>();

				// if any pre-existing fields are not in the the fieldItems collection
				// we need to add them
				foreach (Field field in tempFields)
				{
					FieldItemCollection fic = field.ParentCollection;

					if (fic.Contains(field))
						continue;

					if (field.ParentFieldGroup != null)
						// if the field have a group parent then we cannot
						// simply insert it at the appropriate index
						fic.Add(field);
					else
						// for top level fields, delay inserting it until after 
						// we have added the rest of the fields.
						top.Add(field);
				}

				// insert the top level fields at the beginning of the collecton
				if (top.Count > 0)
					this._fieldItems.InsertRange(0, top);
			}
			finally
			{
				this._isSynchronizingFields = false;
			}
		}
		#endregion //SynchronizeFieldCollections	
    
		#region SynchronizePrimaryFieldInfoOnClone

		internal void SynchronizePrimaryFieldInfoOnClone(FieldLayout clonedFieldLayout)
		{
			clonedFieldLayout._primaryFieldExpicitlySet = this._primaryFieldExpicitlySet;

			// invoke the PrimaryField in case it is in FieldNameFirstCharacter mode
			Field primary = clonedFieldLayout.PrimaryField;
		}
		#endregion //SynchronizePrimaryFieldInfoOnClone	

		#region VerifyAutoFitSettings
		internal void VerifyAutoFitSettings(bool force)
		{
			if (force || !_autoFitState.HasValue)
			{
				// Since we're here in verify layout we should verify regenerate the templates 
				// to determine if the ItemWidth/ItemHeight are actually specified on the generated
				// item.
				if (null != _styleGenerator && 
					false == _styleGenerator.IsGeneratingTemplates &&
					false == _templateDataRecordCache.IsInitializingCache)
				{
					_styleGenerator.GenerateTemplates();
				}

				AutoFitState newAutoFitState = FieldLayout.ResolveAutoFit( this );

				if ( newAutoFitState != _autoFitState )
				{
					AutoFitState? oldAutoFitState = _autoFitState;

					// Just invalidate if there was a previous value
					bool bHadPreviousValue = _autoFitState != null;

					_autoFitState = newAutoFitState;

					if (bHadPreviousValue)
						this.InvalidateGeneratedStyles(true, true);

					if ((_autoFitState & AutoFitState.Width) != (oldAutoFitState & AutoFitState.Width))
						this.OnPropertyChanged("AutoFitToWidth");

					if ((_autoFitState & AutoFitState.Height) != (oldAutoFitState & AutoFitState.Height))
						this.OnPropertyChanged("AutoFitToHeight"); 
				}
			}
		}
		#endregion //VerifyAutoFitSettings

		#region VerifyAllPropertyDescriptorProviders

		/// <summary>
		/// enumerates all current propertyDescriptorProviders for this object and verifies their field descriptors
		/// </summary>
		internal void VerifyAllPropertyDescriptorProviders()
		{
			if (null == this._propertyDescriptorProviders)
				return;

			// go backwards through the providers
			for (int i = this._propertyDescriptorProviders.Count - 1; i >= 0; i--)
			{
				WeakReference wr = this._propertyDescriptorProviders[i];

				// get the property descriptor provider; note that some of them may no longer exist
				FieldLayout.LayoutPropertyDescriptorProvider provider = CoreUtilities.GetWeakReferenceTargetSafe(wr) as FieldLayout.LayoutPropertyDescriptorProvider;

				if ( null != provider )
					
					// verify each one
					provider.VerifyFieldDescriptors();
			}
		}
		#endregion //VerifyAllPropertyDescriptorProviders	

		#region VerifyStyleGeneratorTemplates

		internal void VerifyStyleGeneratorTemplates()
		{
			var generator = _styleGenerator;

			if (null != generator && false == generator.IsGeneratingTemplates)
				generator.GenerateTemplates();
		}
		#endregion //VerifyStyleGeneratorTemplates

		#region UpdateTreeField
		private void UpdateTreeField()
		{
			ViewBase currentView = _presenter.CurrentViewInternal;
			TreeViewSettings settings = currentView is TreeView
				? ((TreeView)currentView).ViewSettings
				: currentView is TreeReportView
				? ((TreeReportView)currentView).ViewSettingsResolved
				: null;

			// check the tree view settings first
			if (null != settings)
			{
				string treeFieldName = settings.TreeFieldName;
				if (!string.IsNullOrEmpty(treeFieldName))
				{
					int index = _fields.IndexOf(treeFieldName);
					if (index >= 0)
					{
						Field fld = _fields[index];
						if (!fld.IsExpandableResolved)
							_treeField = fld;
					}
				}
			}

			// if no tree field was specified check the primary
			if (_treeField == null)
			{
				Field primary = this.PrimaryField;
				if (primary != null && !primary.IsExpandableResolved)
					_treeField = primary;
			}

			// if not primary field, choose a non expandable visible field
			if (_treeField == null)
			{
				int n = _fields.Count;
				for (int i = 0; i < n; i++)
				{
					Field fld = _fields[i];
					if (!fld.IsExpandableResolved && fld.VisibilityResolved == Visibility.Visible)
					{
						_treeField = fld;
						break;
					}
				}
			}

			// mark the tree field
			if (_treeField != null)
				_treeField.IsTreeField = true;
		}
		#endregion //UpdateTreeField

		#region VerifyTreeMappings
		internal void VerifyTreeMappings()
		{
			if (!_areTreeFieldMappingsDirty || _presenter == null || !this.IsInitialized || _isVerifyingTreeMappings)
				return;

			try
			{
				_isVerifyingTreeMappings = true;

				VerifyTreeMappingsImpl();
			}
			finally
			{
				_isVerifyingTreeMappings = false;
			}
		}
		#endregion //VerifyTreeMappings	
    
		#endregion //Private/Internal Methods

		#endregion //Methods
	}
	#endregion //FieldLayout Class
 
}
