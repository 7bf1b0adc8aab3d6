using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Controls;
using System.ComponentModel;
using Infragistics.Windows.Internal;
using System.Collections.Specialized;



namespace Infragistics.Windows.DataPresenter
{
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Properties

		#region Public

		#region MaxFieldsToAutoGenerateResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.MaxFieldsToAutoGenerate"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.MaxFieldsToAutoGenerate"/> property. 
		/// If the property is set at this level, that value is returned. If not, 
		/// the value is taken from the <see cref="FieldLayoutSettings"/> property of the <see cref="DataPresenterBase"/> associated with this FieldLayout. 
		/// If that is not set or not assigned then the default of Int32.MaxValue is returned.</p>
		/// </remarks>
		/// <value>Default settings are resolved to the value of the MaxFieldsToAutoGenerate on FieldLayout Settings associated with the DataPresenterBase.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int MaxFieldsToAutoGenerateResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the local value this.Settings.MaxFieldsToAutoGenerate
					int result = this._settings.MaxFieldsToAutoGenerate;
					if (result > 0)
						return result;
				}

				// get the value of FieldLayoutSettings.MaxFieldsToAutoGenerate for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					int result = this._presenter.FieldLayoutSettings.MaxFieldsToAutoGenerate;
					if (result > 0)
						return result;
				}
				
				// return the max int value
				return int.MaxValue;
			}
		}

		#endregion //MaxFieldsToAutoGenerateResolved

		#region MaxSelectedCellsResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.MaxSelectedCells"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.MaxSelectedCells"/> property. 
		/// If the property is set at this level, that value is returned. If not, 
		/// the value is taken from the <see cref="FieldLayoutSettings"/> property of the <see cref="DataPresenterBase"/> associated with this FieldLayout. 
		/// If that is not set or not assigned then the default of Int32.MaxValue is returned.</p>
		/// </remarks>
		/// <value>Default settings are resolved to the value of the MaxSelectedCells on FieldLayout Settings associated with the DataPresenterBase.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int MaxSelectedCellsResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the local value this.Settings.MaxSelectedCells
					int? result =  this._settings.MaxSelectedCells;
					if (result.HasValue)
						return result.Value;
				}

				// get the value of FieldLayoutSettings.MaxSelectedCells for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					int? result =  this._presenter.FieldLayoutSettings.MaxSelectedCells;
					if (result.HasValue)
						return result.Value;
				}
				
				// return the max int value
				return int.MaxValue;
			}
		}

		#endregion //MaxSelectedCellsResolved

		#region MaxSelectedRecordsResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.MaxSelectedRecords"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.MaxSelectedRecords"/> property. 
		/// If the property is set at this level, that value is returned. If not, 
		/// the value is taken from the <see cref="FieldLayoutSettings"/> property of the <see cref="DataPresenterBase"/> associated with this FieldLayout. 
		/// If that is not set or not assigned then the default of Int32.MaxValue is returned.</p>
		/// </remarks>
		/// <value>Default settings are resolved to the value of the MaxSelectedRecords on FieldLayout Settings associated with the DataPresenterBase.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int MaxSelectedRecordsResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the local value this.Settings.MaxSelectedRecords
					int? result =  this._settings.MaxSelectedRecords;
					if (result.HasValue)
						return result.Value;
				}

				// get the value of FieldLayoutSettings.MaxSelectedRecords for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					int? result =  this._presenter.FieldLayoutSettings.MaxSelectedRecords;
					if (result.HasValue)
						return result.Value;
				}
				
				// return the max int value
				return int.MaxValue;
			}
		}

		#endregion //MaxSelectedRecordsResolved

		#region ParentField

		/// <summary>
		/// Returns the field in the parent layout that the FieldLayout's records are associated with; this is what makes a field-layout 'parented' onto another.
		/// </summary>
		/// <seealso cref="ParentFieldLayout"/>
		/// <seealso cref="ParentFieldLayoutKey"/>
		/// <seealso cref="ParentFieldName"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		public Field ParentField
		{
			get
			{
				if (_parentField != null)
					return _parentField;

				FieldLayout parentFieldLayout = this.ParentFieldLayout;

				if (parentFieldLayout == null)
					return null;

				string fieldName = this.ParentFieldName;
				if (String.IsNullOrEmpty(fieldName))
					return null;

				int fieldIndex = parentFieldLayout.Fields.IndexOf(fieldName);
				if (fieldIndex >= 0)
				{
					this._parentField = parentFieldLayout.Fields[fieldIndex];
				}

				if (this._parentField != null)
				{
					// this is a calculated property so notify listeners once the field has been resolved
					this.RaisePropertyChangedEvent("ParentField");
				}

				return this._parentField;
			}
		}

		#endregion //ParentField

		#region ParentFieldLayout

		/// <summary>
		/// Returns the field layout in the data presenter <see cref="DataPresenterBase.FieldLayouts"/> collection that contains the field which this FieldLayout's records are associated with
		/// </summary>
		/// <seealso cref="ParentField"/>
		/// <seealso cref="ParentFieldLayoutKey"/>
		/// <seealso cref="ParentFieldName"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		public FieldLayout ParentFieldLayout
		{
			get
			{
				if (_parentFieldLayout != null)
					return _parentFieldLayout;

				if (_parentField != null)
					return _parentField.Owner;

				object key = this.ParentFieldLayoutKey;
				if (key == null)
					return null;

				int index = _presenter != null ? _presenter.FieldLayouts.IndexOfKey(key) : -1;
				if (index >= 0 && index != this.Index)
				{
					this._parentFieldLayout = _presenter.FieldLayouts[index];
				}

				if (this._parentFieldLayout != null)
				{
					// this is a calculated property so notify listeners once the field layout has been resolved
					this.RaisePropertyChangedEvent("ParentFieldLayout");
				}
				return this._parentFieldLayout;
			}
		}
		private static void OnParentFieldLayoutKeyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldLayout target_FieldLayout = target as FieldLayout;

			if (null != target_FieldLayout)
			{
				FieldLayout oldValue = target_FieldLayout._parentFieldLayout;

				target_FieldLayout._parentFieldLayout = null;
				target_FieldLayout._parentField = null;

				FieldLayout newValue = target_FieldLayout.ParentFieldLayout;


				// If we resolved the field layout and now they set an invalid key we need to notify property changed.
				if (oldValue != null && newValue == null)
					target_FieldLayout.RaisePropertyChangedEvent("ParentFieldLayout");

				if (oldValue != newValue)
					GridUtilities.NotifyCalcAdapter(target_FieldLayout._presenter, target_FieldLayout, "ParentFieldLayout", null);
			}
		}

		/// <summary>
		/// Returns or sets the key of the fieldlayout in the <see cref="DataPresenterBase.FieldLayouts"/> collection that contains the <see cref="ParentField"/> 
		/// which the records of this field layout are associated with.
		/// </summary>
		/// <seealso cref="ParentField"/>
		/// <seealso cref="ParentFieldLayout"/>
		/// <seealso cref="ParentFieldName"/>
		public object ParentFieldLayoutKey
		{
			get
			{
				return (object)this.GetValue(ParentFieldLayoutKeyProperty);
			}
			set
			{
				this.SetValue(ParentFieldLayoutKeyProperty, value);
			}
		}

		/// <summary>
		/// Returns or sets the name of the <see cref="Field"/> from the <see cref="ParentFieldLayout"/> which the records of this <see cref="FieldLayout"/>
		/// are associated with.
		/// </summary>
		/// <seealso cref="ParentField"/>
		/// <seealso cref="ParentFieldLayout"/>
		/// <seealso cref="ParentFieldLayoutKey"/>
		public string ParentFieldName
		{
			get { return (string)this.GetValue(ParentFieldNameProperty); }
			set { this.SetValue(ParentFieldNameProperty, value); }
		}

		private static void OnParentFieldNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldLayout target_FieldLayout = target as FieldLayout;

			if (null != target_FieldLayout)
			{
				Field oldValue = target_FieldLayout._parentField;

				target_FieldLayout._parentField = null;

				Field newValue = target_FieldLayout.ParentField;

				// If we resolved the field and now they set an invalid name we need to notify property changed.
				if (oldValue != null && newValue == null)
					target_FieldLayout.RaisePropertyChangedEvent("ParentField");
			}
		}

		#endregion //ParentFieldLayout

		#region PrimaryField

		/// <summary>
		/// Returns the primary field for the layout.
		/// </summary>
		/// <remarks>
		/// <p class="body">If no field has been explicitly set as the primary field, or the explicitly set field was removed
		/// from the <see cref="Fields"/> collection, the first field that is visible within the cell area is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Field PrimaryField
		{
			get
			{
				if (this._fields != null)
				{
					// Versioning is now segmented at the collection level so we need
					// to tell if the fields collection has been changed. This is
					// for cases where in this case the current primary field was
					// null and a the collection was changed so the new primary field
					// qualifies
					if (this._fields.Version != this._primaryFieldVersion)
					{
						this._primaryFieldVersion = this._fields.Version;

						// if the current primary field isn't null make sure that
						// it is still valid, given the fields collection version
						// is new
						if (_primaryField != null)
						{
							if (!_primaryFieldExpicitlySet)
								this.PrimaryField = null;
							else
							if (!this._fields.Contains( _primaryField ))
								this.PrimaryField = null;
						}
					}

					// if the reference hasn't been cleared return it
					if (null != _primaryField)
						return _primaryField;

					// return the first field that is visible within the cell area (if any)
					return _primaryField = _fields.GetFirstFieldVisibleInCellArea( );
				}
				return null;
			}
			internal set
			{
				this._primaryFieldExpicitlySet = value != null;

				if (value == _primaryField)
					return;

				Field oldField = _primaryField;

				_primaryField = value;
				
				this.RaisePropertyChangedEvent("PrimaryField");

				if (oldField != null)
					oldField.SetIsPrimaryInternal(false);
			}
		}

		#endregion //PrimaryField

		#region RecordFilters

		/// <summary>
		/// Returns the collection of <see cref="RecordFilter"/> objects that contain filters for specific <see cref="Field"/> within this <see cref="FieldLayout"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The collection is allocated the first time this property is read.</p>
		/// </remarks>
		/// <seealso cref="FieldLayout.RecordFiltersLogicalOperatorResolved"/>
		/// <seealso cref="RecordFilter"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Bindable(true)]
		public RecordFilterCollection RecordFilters
		{
			get 
			{
				if (null == this._recordFilters)
					this._recordFilters = new RecordFilterCollection(this);

				return this._recordFilters; 
			}
		}

		internal RecordFilterCollection RecordFiltersIfAllocated
		{
			get { return this._recordFilters; }
		}

		internal bool HasRecordFilters
		{
			get { return this._recordFilters != null && this._recordFilters.Count > 0; }
		}

		/// <summary>
		/// Determines if the serializer should attempt to serialize the RecordFilters property
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeRecordFilters()
		{
			return this._recordFilters != null && this._recordFilters.ShouldSerialize();
		}

		/// <summary>
		/// Resets the RecordFilters property back to it's initial value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetRecordFilters()
		{
			if (this._recordFilters != null) 
				this._recordFilters.Clear(); 
		}

		#endregion // RecordFilters

		#region RecordFiltersLogicalOperatorResolved

		/// <summary>
		/// Returns the logical operator used to determine if a <see cref="Record"/> is filtered-out or filtered-in based on the evaluation of the
		/// <see cref="RecordFilter"/> objects associated with this <see cref="FieldLayout"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">If the value is set on this field layout's <see cref="Settings"/> it is returned. If not, the
		/// <see cref="FieldLayoutSettings"/> of the <see cref="DataPresenterBase"/> is checked. If neither has a value
		/// <b>And</b> is returned. The resolved value is cached.</p>
		/// </remarks>
		/// <value>Auto settings are resolved to a non-Auto/Default value.</value>
		/// <seealso cref="FieldLayout.RecordFilters"/>
		/// <seealso cref="RecordFilter"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public LogicalOperator RecordFiltersLogicalOperatorResolved
		{
			get
			{ 
				if (null != this._cachedRecordFiltersLogicalOperatorResolved)
					return (LogicalOperator)this._cachedRecordFiltersLogicalOperatorResolved;

				this._cachedRecordFiltersLogicalOperatorResolved = this.InternalRecordFiltersLogicalOperatorResolved;

				return (LogicalOperator)this._cachedRecordFiltersLogicalOperatorResolved;
			}
		}

		private LogicalOperator InternalRecordFiltersLogicalOperatorResolved
		{
			get
			{
				// first get the value of RecordFiltersLogicalOperator for this.Settings
				if (null != this._settings)
				{
					LogicalOperator? result = this._settings.RecordFiltersLogicalOperator;
					if (null != result)
						return (LogicalOperator)result;
				}

				// get the value of RecordFiltersLogicalOperator for the DataPresenter's FieldLayoutSettings
				FieldLayoutSettings fieldLayoutSettings = (null != this._presenter ? this._presenter.FieldLayoutSettingsIfAllocated : null);
				if (null != fieldLayoutSettings)
				{
					LogicalOperator? result = fieldLayoutSettings.RecordFiltersLogicalOperator;
					if (null != result)
						return (LogicalOperator)result;
				}

				// return the default of LogicalOperator.And
				return LogicalOperator.And;
			}
		}

		#endregion //RecordFiltersLogicalOperatorResolved

		#region RecordIndentVersion

		/// <summary>
		/// Returns the globally synchronized version number for indentations depths.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int RecordIndentVersion
		{
			get { return _indentOffsetVersion; }
		}

		#endregion //RecordIndentVersion

		#region RecordSelectorExtentResolved

		/// <summary>
		/// Returns the resolved value for <see cref="FieldLayoutSettings.RecordSelectorExtent"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.RecordSelectorExtent"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.RecordSelectorExtent"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If neither has a value the base extent of the data presenter (or <b>20.0</b>) is used, plus the space needed
		/// for the record error icon and the fix button where those are shown.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public double RecordSelectorExtentResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.RecordSelectorExtent
					double result =  this._settings.RecordSelectorExtent;
						
					if (!double.IsNaN( result ))
						return result;
				}

				// get the value of FieldLayoutSettings.RecordSelectorExtent for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					double result =  this._presenter.FieldLayoutSettings.RecordSelectorExtent;
						
					if (!double.IsNaN( result ))
						return result;
				}

				// if we are in a DataPresenter (not in a report)...
				double result2 = this._presenter != null ? this._presenter.RecordSelectorExtent : double.NaN;

				if (double.IsNaN(result2))
					result2 = DefaultRecordSelectorBaseExtent;

				// Since the expansion indicator is inside the record selector we can't just base it off of 
				// the header. If the recordselectorlocation is above or below the cellarea (regardless of fieldlayout
				// orientation) we only want to account for it once to get the extent for the full record selector.
				bool accountForExtentsIndividually = true;
				RecordSelectorLocation recordSelectorLocation = this.RecordSelectorLocationResolved;
				switch (recordSelectorLocation)
				{
					case RecordSelectorLocation.AboveCellArea:
					case RecordSelectorLocation.BelowCellArea:
						accountForExtentsIndividually = false;
						break;
				}

				// add in the additional space that might be needed for the record error icons
				SupportDataErrorInfo sde = SupportDataErrorInfoResolved;

				if (SupportDataErrorInfo.RecordsOnly == sde ||
					SupportDataErrorInfo.RecordsAndCells == sde)
				{
					double errorIconExtent = this._presenter != null ? this._presenter.RecordSelectorErrorIconExtent : double.NaN;

					if (double.IsNaN(errorIconExtent))
						errorIconExtent = FieldLayout.DefaultRecordSelectorErrorIconExtent;

					if (accountForExtentsIndividually)
						result2 += errorIconExtent;
					else
						result2 = System.Math.Max(result2, errorIconExtent);
				}

				if (null != this._presenter && !this._presenter.IsReportControl && this.AllowRecordFixingResolved != AllowRecordFixing.No 
					&& this.FixedRecordUITypeResolved == FixedRecordUIType.Button)
				{
					double fixButtonExtent = this._presenter != null ? this._presenter.RecordSelectorFixButtonExtent : double.NaN;

					if (double.IsNaN(fixButtonExtent))
						fixButtonExtent = FieldLayout.DefaultRecordSelectorFixButtonExtent;

					if (accountForExtentsIndividually)
						result2 += fixButtonExtent;
					else
						result2 = System.Math.Max(result2, fixButtonExtent);
				}

				return result2;
			}
		}

		#endregion //RecordSelectorExtentResolved	

		#region RecordSelectorLocationResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.RecordSelectorLocation"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.RecordSelectorLocation"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.RecordSelectorLocation"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If neither has a value and the field layout belongs to a data presenter, <see cref="RecordSelectorLocation.LeftOfCellArea"/> is returned, 
		/// or <see cref="RecordSelectorLocation.AboveCellArea"/> if the field-layout is horizontal. Otherwise <see cref="RecordSelectorLocation.None"/> is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public RecordSelectorLocation RecordSelectorLocationResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.RecordSelectorLocation
					RecordSelectorLocation result =  this._settings.RecordSelectorLocation;
						
					if ( RecordSelectorLocation.Default != result )
						return result;
				}

				// get the value of FieldLayoutSettings.RecordSelectorLocation for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					RecordSelectorLocation result =  this._presenter.FieldLayoutSettings.RecordSelectorLocation;
						
					if (RecordSelectorLocation.Default != result )
						return result;
				}

				if (this._presenter != null)
				{
					// if horizontal then the record selector goes to top else left of cell area
					return this.IsHorizontal ? RecordSelectorLocation.AboveCellArea : RecordSelectorLocation.LeftOfCellArea;
				}

				// return the default of RecordSelectorLocation.None
				return RecordSelectorLocation.None;
			}
		}

		#endregion //RecordSelectorLocationResolved

		#region RecordSelectorNumberFormatResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.RecordSelectorNumberFormat"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.RecordSelectorNumberFormat"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.RecordSelectorNumberFormat"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="RecordSelectorNumberFormat.IncludeParentRecordNumber"/> is returned when this
		/// field layout has a parent field layout, otherwise <see cref="RecordSelectorNumberFormat.RecordNumberOnly"/>.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public RecordSelectorNumberFormat RecordSelectorNumberFormatResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.RecordSelectorNumberFormat
					RecordSelectorNumberFormat result =  this._settings.RecordSelectorNumberFormat;
						
					if (RecordSelectorNumberFormat.Auto != result)
						return result;
				}

				// get the value of FieldLayoutSettings.RecordSelectorNumberFormat for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					RecordSelectorNumberFormat result =  this._presenter.FieldLayoutSettings.RecordSelectorNumberFormat;
						
					if (RecordSelectorNumberFormat.Auto != result)
						return result;
				}

				// if we are a tree view, we will want to support including the parent record number so return that as the default
				if (this.IsTreeView)
					return RecordSelectorNumberFormat.IncludeParentRecordNumber;

				// return the default of RecordSelectorNumberFormat.RecordNumberOnly
				return RecordSelectorNumberFormat.RecordNumberOnly;
			}
		}

		#endregion //RecordSelectorNumberFormatResolved

		#region RecordSelectorNumberStartResolved

		/// <summary>
		/// Returns the resolved value for <see cref="FieldLayoutSettings.RecordSelectorNumberStart"/>. The default is 1.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public int RecordSelectorNumberStartResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.RecordSelectorNumberStart
					int? result = this._settings.RecordSelectorNumberStart;
						
					if (null != result)
						return (int)result;
				}

				// get the value of FieldLayoutSettings.RecordSelectorNumberStart for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					int? result = this._presenter.FieldLayoutSettings.RecordSelectorNumberStart;
						
					if (null != result)
						return (int)result;
				}

				// return the default of 1
				return 1;
			}
		}

		#endregion //RecordSelectorNumberStartResolved

		#region RecordSelectorNumberTypeResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.RecordSelectorNumberType"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.RecordSelectorNumberType"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.RecordSelectorNumberType"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="RecordSelectorNumberType.None"/> is returned. The resolved value is cached.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public RecordSelectorNumberType RecordSelectorNumberTypeResolved
		{
			get
			{
				// cache the value into a member variable, so it only needs
				// to be calculated once.
				if (this._cachedRecordSelectorNumberTypeResolved == null)
					this._cachedRecordSelectorNumberTypeResolved = this.RecordSelectorNumberTypeResolvedHelper;

				return (RecordSelectorNumberType)this._cachedRecordSelectorNumberTypeResolved;
			}
		}
		
		private RecordSelectorNumberType RecordSelectorNumberTypeResolvedHelper
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.RecordSelectorNumberType
					RecordSelectorNumberType result =  this._settings.RecordSelectorNumberType;
						
					if (RecordSelectorNumberType.Default != result)
						return result;
				}

				// get the value of FieldLayoutSettings.RecordSelectorNumberType for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					RecordSelectorNumberType result =  this._presenter.FieldLayoutSettings.RecordSelectorNumberType;
						
					if (RecordSelectorNumberType.Default != result)
						return result;
				}

				// return the default of RecordSelectorNumberType.None
				return RecordSelectorNumberType.None;
			}
		}

		#endregion //RecordSelectorNumberTypeResolved	

		#region ReevaluateFiltersOnDataChangeResolved

		/// <summary>
		/// Indicates whether the records filtered-in will be recalculated when one of the underlying data records is updated.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value is resolved from <see cref="FieldLayoutSettings.ReevaluateFiltersOnDataChangeProperty"/> and defaults to true.
		/// The resolved value is cached.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public bool ReevaluateFiltersOnDataChangeResolved
		{
			get
			{
				if (!this._cachedReevaluateFiltersOnDataChange.HasValue)
				{
					// default to true. Return our cached value
					this._cachedReevaluateFiltersOnDataChange = this.GetResolvedValue<bool?>(
						FieldLayoutSettings.ReevaluateFiltersOnDataChangeProperty, null, true);
				}
				return (bool)this._cachedReevaluateFiltersOnDataChange;
			}
		}

		#endregion //ReevaluateFiltersOnDataChangeResolved

		#region ReevaluateFiltersOnRecordsAddedResolved

		/// <summary>
		/// Returns whether records filter states are evaluated when they are added to the <see cref="DataRecordCollectionBase"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value is resolved from <see cref="FieldLayoutSettings.ReevaluateFiltersOnRecordsAddedProperty"/> and defaults to true.
		/// The resolved value is cached.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public bool ReevaluateFiltersOnRecordsAddedResolved
		{
			get
			{
				if (!this._cachedReevaluateFiltersOnRecordsAdded.HasValue)
				{
					// default to true. Return our cached value
					this._cachedReevaluateFiltersOnRecordsAdded = this.GetResolvedValue<bool?>(
						FieldLayoutSettings.ReevaluateFiltersOnRecordsAddedProperty, null, true);
				}
				return (bool)this._cachedReevaluateFiltersOnRecordsAdded;
			}
		}

		#endregion //ReevaluateFiltersOnRecordsAddedResolved

		#region ResizingModeResolved

		/// <summary>
		/// Returns the value for <see cref="FieldLayoutSettings.ResizingMode"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.ResizingMode"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.ResizingMode"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="Infragistics.Windows.Controls.ResizingMode.Deferred"/> is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public Infragistics.Windows.Controls.ResizingMode ResizingModeResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.ResizingMode
					Infragistics.Windows.Controls.ResizingMode result =  this._settings.ResizingMode;
						
					if (Infragistics.Windows.Controls.ResizingMode.Default != result)
						return result;
				}

				// get the value of FieldLayoutSettings.ResizingMode for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					Infragistics.Windows.Controls.ResizingMode result =  this._presenter.FieldLayoutSettings.ResizingMode;
						
					if (Infragistics.Windows.Controls.ResizingMode.Default != result)
						return result;
				}

				// return the default of ResizingMode.Deferred
				return Infragistics.Windows.Controls.ResizingMode.Deferred;
			}
		}

		#endregion //ResizingModeResolved

		#region ScrollTipField

		/// <summary>
		/// Returns the field whose value should be displayed in the scroll tip that appears when the user drags the scroll bar thumb.
		/// </summary>
		/// <remarks>
		/// <p class="body">If no scroll tip field has been set, or the set field was removed from the <see cref="Fields"/> collection,
		/// the field returned by <see cref="FieldLayout.PrimaryField"/> is used.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Field ScrollTipField
		{
			get
			{
				if (null != this._fields)
				{
					// Versioning is segmented at the collection level so we need
					// to tell if the fields collection has been changed.
					if (this._fields.Version != this._scrollTipFieldVersion)
					{
						this._scrollTipFieldVersion = this._fields.Version;

						// if the current scroll tip field isn't null make sure that
						// it is still valid, given the fields collection version
						// is new
						if (null != this._scrollTipField)
						{
							if (!this._fields.Contains(this._scrollTipField))
								this.ScrollTipField = null;
						}
					}

					// if the reference hasn't been cleared return it
					if (null != this._scrollTipField)
						return this._scrollTipField;

					return this.PrimaryField;
				}
				return null;
			}
			internal set
			{
				Field oldField = this._scrollTipField;

				this._scrollTipField = value;

				if (null != oldField)
					oldField.IsScrollTipField = false;
			}

		}

		#endregion

		#region SelectionTypeCellResolved

		/// <summary>
		/// Returns the applicable selection type for cells.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.SelectionTypeCell"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.SelectionTypeCell"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="SelectionType.Extended"/> is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public Infragistics.Windows.Controls.SelectionType SelectionTypeCellResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.SelectionTypeCell
					Infragistics.Windows.Controls.SelectionType result =  this._settings.SelectionTypeCell;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// get the value of FieldLayoutSettings.SelectionTypeCell for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					Infragistics.Windows.Controls.SelectionType result =  this._presenter.FieldLayoutSettings.SelectionTypeCell;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// return the default of SelectionType.Extended
				return Infragistics.Windows.Controls.SelectionType.Extended;
			}
		}

		#endregion	//	SelectionTypeCellResolved

		#region SelectionTypeFieldResolved

		/// <summary>
		/// Returns the applicable selection type for fields.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.SelectionTypeField"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.SelectionTypeField"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="SelectionType.Extended"/> is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public Infragistics.Windows.Controls.SelectionType SelectionTypeFieldResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.SelectionTypeField
					Infragistics.Windows.Controls.SelectionType result =  this._settings.SelectionTypeField;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// get the value of FieldLayoutSettings.SelectionTypeField for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					Infragistics.Windows.Controls.SelectionType result =  this._presenter.FieldLayoutSettings.SelectionTypeField;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// return the default of SelectionType.Extended
				return Infragistics.Windows.Controls.SelectionType.Extended;
			}
		}
		#endregion	//	SelectionTypeFieldResolved

		#region SelectionTypeRecordResolved

		/// <summary>
		/// Returns the applicable selection type for records.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the resolved value for the <see cref="FieldLayoutSettings.SelectionTypeRecord"/> property. 
		/// If the value is set at this level it is returned.
		/// If not, the <see cref="FieldLayoutSettings.SelectionTypeRecord"/> on <see cref="DataPresenterBase.FieldLayoutSettings"/> is checked.
		/// If this also doesn't have a value then <see cref="SelectionType.Extended"/> is returned.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		[Bindable(true)]
		public Infragistics.Windows.Controls.SelectionType SelectionTypeRecordResolved
		{
			get
			{
				if (this._settings != null)
				{
					// get the value of this.Settings.SelectionTypeRecord
					Infragistics.Windows.Controls.SelectionType result =  this._settings.SelectionTypeRecord;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// get the value of FieldLayoutSettings.SelectionTypeRecord for DataPresenterBase.FieldLayoutSettings
				if (this._presenter != null && this._presenter.HasFieldLayoutSettings)
				{
					Infragistics.Windows.Controls.SelectionType result =  this._presenter.FieldLayoutSettings.SelectionTypeRecord;
						
					if (Infragistics.Windows.Controls.SelectionType.Default != result)
						return result;
				}

				// return the default of SelectionType.Extended
				return Infragistics.Windows.Controls.SelectionType.Extended;
			}
		}
		#endregion	//	SelectionTypeRecordResolved

		#region Settings

		/// <summary>
		/// Returns or sets a <see cref="FieldLayoutSettings"/> instance that applies to this <see cref="FieldLayout"/>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public FieldLayoutSettings Settings
		{
			get 
			{ 
				if (null == this._settings)
				{
					// do not allocate if the presenter is in design-mode
					if (null == this._presenter || !DesignerProperties.GetIsInDesignMode(this._presenter))
					{
						this._settings = new FieldLayoutSettings();
						this.OnNewFieldLayoutSettings();
					}
				}

				return _settings; 
			}
			set 
			{
				if (value != this._settings)
				{
					if (null != this._settings)
						this._settings.PropertyChanged -= new PropertyChangedEventHandler(OnSettingsPropertyChanged);

					this._settings = value;

					if (null != this._settings)
						this.OnNewFieldLayoutSettings();

					this.RaisePropertyChangedEvent("Settings");
				}
			}
		}

		internal FieldLayoutSettings SettingsIfAllocated
		{
			get { return this._settings; }
		}

		/// <summary>
		/// Determines if the serializer should attempt to serialize the Settings property
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeSettings()
		{
			return this._settings != null && this._settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Settings property back to it's initial value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSettings()
		{
			this._settings = null;
		}

		#endregion //Settings

		#region SortedFields

		/// <summary>
		/// Returns the collection of <see cref="FieldSortDescription"/>s which identify the order, and by what <see cref="Field"/>'s and specifically how, the <see cref="Record"/>s associated with this <see cref="FieldLayout"/> are sorted. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Reading this property allocates a <see cref="FieldSortDescriptionCollection"/>
		/// if one has not already been allocated.</p>
		/// </remarks>
		public FieldSortDescriptionCollection SortedFields
		{
			get 
			{ 
				if (null == _sortedFields)
				{
					this._sortedFields = new FieldSortDescriptionCollection(this, new List<FieldSortDescription>());
					this._sortedFields.CollectionChanged += new NotifyCollectionChangedEventHandler(OnSortedFieldsCollectionChanged);
					((INotifyPropertyChanged)this._sortedFields).PropertyChanged += new PropertyChangedEventHandler(OnSortedFieldsPropertyChanged);
				}

				return _sortedFields; 
			}
		}

		void OnSortedFieldsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CountOfGroupByFields")
				this.BumpGroupByVersion();
		}

		void OnSortedFieldsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.BumpSortVersion();
		}

		#endregion //SortedFields

		#region SummaryDefinitions

		/// <summary>
		/// Returns the collection of <see cref="SummaryDefinition"/>s defined on this FieldLayout.
		/// </summary>
		/// <remarks>
		/// <p class="body">Reading this property allocates a <see cref="SummaryDefinitionCollection"/>
		/// if one has not already been allocated.</p>
		/// </remarks>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SummaryDefinitionCollection SummaryDefinitions
		{
			get
			{
				if (null == this._summaryDefinitions)
					this._summaryDefinitions = new SummaryDefinitionCollection(this);

				return this._summaryDefinitions;
			}
		}

		internal SummaryDefinitionCollection SummaryDefinitionsIfAllocated
		{
			get { return this._summaryDefinitions; }
		}

		/// <summary>
		/// Determines if the serializer should attempt to serialize the SummaryDefinitions property
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeSummaryDefinitions()
		{
			return this._summaryDefinitions != null && this._summaryDefinitions.Count > 0;
		}

		/// <summary>
		/// Resets the SummaryDefinitions property back to it's initial value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSummaryDefinitions()
		{
			if (this._summaryDefinitions != null)
				this._summaryDefinitions.Clear();
		}

		#endregion // SummaryDefinitions

		#region SummaryDescriptionMask

		/// <summary>
		/// Returns or sets the mask used to create the text of the summary description that is displayed at the end of the summary record. 
		/// </summary>
		/// <seealso cref="SummaryDescriptionMaskProperty"/>
		[Bindable(true)]
		public string SummaryDescriptionMask
		{
			get
			{
				return (string)this.GetValue(FieldLayout.SummaryDescriptionMaskProperty);
			}
			set
			{
				this.SetValue(FieldLayout.SummaryDescriptionMaskProperty, value);
			}
		}

		/// <summary>
		/// Determines if the serializer should attempt to serialize the SummaryDescriptionMask property
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeSummaryDescriptionMask()
		{
			return Utilities.ShouldSerialize(FieldLayout.SummaryDescriptionMaskProperty, this);
		}

		/// <summary>
		/// Resets the SummaryDescriptionMask property back to it's initial value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSummaryDescriptionMask()
		{
			this.ClearValue(SummaryDescriptionMaskProperty);
		}
		#endregion // SummaryDescriptionMask

		#region SummaryDescriptionMaskInGroupBy

		/// <summary>
		/// Returns or sets the mask used to create the text of the summary description that is displayed at the end of the summary record in a group-by. 
		/// </summary>
		/// <seealso cref="FieldLayout.SummaryDescriptionMaskInGroupByProperty"/>
		[Bindable(true)]
		public string SummaryDescriptionMaskInGroupBy
		{
			get
			{
				return (string)this.GetValue(FieldLayout.SummaryDescriptionMaskInGroupByProperty);
			}
			set
			{
				this.SetValue(FieldLayout.SummaryDescriptionMaskInGroupByProperty, value);
			}
		}

		/// <summary>
		/// Determines if the serializer should attempt to serialize the SummaryDescriptionMaskInGroupBy property
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool ShouldSerializeSummaryDescriptionMaskInGroupBy()
		{
			return Utilities.ShouldSerialize(FieldLayout.SummaryDescriptionMaskInGroupByProperty, this);
		}

		/// <summary>
		/// Resets the SummaryDescriptionMaskInGroupBy property back to it's initial value
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void ResetSummaryDescriptionMaskInGroupBy()
		{
			this.ClearValue(SummaryDescriptionMaskInGroupByProperty);
		}
		#endregion // SummaryDescriptionMaskInGroupBy

		#region Tag

		/// <summary>
		/// Returns or sets user data.  This property is not used by the control to store any information; 
		/// it is typeless and is provided exclusively to make it easier for you to store custom data.
		/// </summary>
		/// <seealso cref="TagProperty"/>
		[LocalizabilityAttribute(System.Windows.LocalizationCategory.NeverLocalize)]
		[Infragistics.Windows.Internal.CloneBehavior(Infragistics.Windows.Internal.CloneBehavior.IgnoreValue)]
		public object Tag
		{
			get
			{
				return (object)this.GetValue(FieldLayout.TagProperty);
			}
			set
			{
				this.SetValue(FieldLayout.TagProperty, value);
			}
		}
		#endregion // Tag

		#region ToolTip

		/// <summary>
		/// Gets/sets the ToolTip associated with this field-layout
		/// </summary>
		[Bindable(true)]
		public object ToolTip
		{
			get
			{
				return (object)this.GetValue(FieldLayout.ToolTipProperty);
			}
			set
			{
				this.SetValue(FieldLayout.ToolTipProperty, value);
			}
		}

		#endregion // ToolTip

		#region TotalColumnsGenerated

		/// <summary>
		/// Returns the total number of columns generated for this field layout.
		/// </summary>
		[Browsable(false)]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public int TotalColumnsGenerated
		{
			get
			{
				FieldLayout alignedFieldLayout = this.AlignmentFieldLayout;

				if (alignedFieldLayout != null)
					return alignedFieldLayout.TotalColumnsGenerated;

				return this._totalColumnsGenerated;
			}
		}

		#endregion //TotalColumnsGenerated	
	
		#region TotalRowsGenerated

		/// <summary>
		/// Returns the total number of rows generated for this field layout.
		/// </summary>
		[Bindable(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TotalRowsGenerated
		{
			get
			{
				FieldLayout alignedFieldLayout = this.AlignmentFieldLayout;

				if (alignedFieldLayout != null)
					return alignedFieldLayout.TotalRowsGenerated;

				return this._totalRowsGenerated;
			}
		}

		#endregion //TotalRowsGenerated


		#endregion // Public

		#endregion //Properties
	}
}
