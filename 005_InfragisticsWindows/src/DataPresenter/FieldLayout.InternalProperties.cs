/*
 * Resolves the layout's effective settings and exposes internal state that the rest of the grid
 * reads. Most resolved properties check this layout's own settings (_settings or its
 * FieldSettings), then the presenter's shared settings, and finally a fixed default or one derived
 * from the current view or tree mode. Several results are computed once into nullable _cached
 * fields and then reused until those fields are set back to null. When an alignment layout is
 * assigned, this layout binds its splitter flags to it and hands several sizing properties to it.
 * Getters for tree mappings and layout managers call their Verify methods before returning the
 * backing field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

using System.Windows.Data;


using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Editors;
using System.Runtime.CompilerServices;
using Infragistics.Collections;
using ItemCollection = System.Windows.Controls.ItemCollection;
using System.Linq;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// This class defines the layout and certain behavior of Fields.
	/// </summary>
	/// <seealso cref="FieldItems"/>
	/// <seealso cref="FieldItem"/>
	/// <seealso cref="LabelLocation"/>
	/// <seealso cref="XamDataGrid.FieldLayoutSettingsProperty"/>
	/// <seealso cref="FieldLayoutSettings"/>
	/// <seealso cref="XamDataPresenter.FieldLayoutsProperty"/>
	/// <seealso cref="XamDataPresenter.FieldLayoutTemplateProperty"/>
	public partial class FieldLayout : DependencyObjectNotifier
	{
		#region Private Members

		#region AlignmentFieldLayout
		/// <summary>
		/// Setting an alignment layout subscribes to its PropertyChanged and binds
		/// IsOverFarSplitter and IsOverNearSplitter one way from it. It also tracks its
		/// RecordFilters Version. Replacing or clearing it first undoes all three for the previous
		/// layout. Setting null also clears MappedTreeField on the fields returned by
		/// GetAllFields(true).
		/// </summary>
		internal FieldLayout AlignmentFieldLayout
		{
			get 
			{ 
				// Reads go through VerifyTreeMappings first; code in this class that reads
				// _alignmentFieldLayout directly skips that step.
				this.VerifyTreeMappings();
				return _alignmentFieldLayout; 
			}
			private set
			{
				// Assigning the same layout again does nothing, so handlers and bindings are never
				// attached twice.
				if (_alignmentFieldLayout != value)
				{
					// Detaching before the swap stops the old layout's PropertyChanged from still
					// calling this instance and its splitter values from still flowing in through
					// the old bindings.
					if (_alignmentFieldLayout != null)
					{
						_alignmentFieldLayout.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnAlignmentFieldLayoutPropertyChanged);
						BindingOperations.ClearBinding(this, IsOverFarSplitterProperty);
						BindingOperations.ClearBinding(this, IsOverNearSplitterProperty);

						// The tracker watches the old layout's filters, so it is dropped along
						// with them.
						_alignmentLayoutFilterVersionTracker = null;
					}

					_alignmentFieldLayout = value;

					if (_alignmentFieldLayout != null)
					{
						// The handler is attached only after the field holds the new layout, so it
						// always belongs to the layout stored in _alignmentFieldLayout.
						_alignmentFieldLayout.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnAlignmentFieldLayoutPropertyChanged);
						
						// We should not sync the Width and Height since we will use the alignment's fieldlayout for
						// the filtering.
						//
						BindingOperations.SetBinding(this, IsOverFarSplitterProperty,
								Utilities.CreateBindingObject(IsOverFarSplitterProperty, BindingMode.OneWay, _alignmentFieldLayout));
						BindingOperations.SetBinding(this, IsOverNearSplitterProperty,
								Utilities.CreateBindingObject(IsOverNearSplitterProperty, BindingMode.OneWay, _alignmentFieldLayout));

						// OnAlignmentLayoutFilterVersionChanged runs when the alignment layout's
						// RecordFilters Version changes. Setting _areFiltersSynchronized to false
						// marks this layout's filters as not yet matched to the newly assigned
						// layout.
						_alignmentLayoutFilterVersionTracker = new Infragistics.Windows.Internal.PropertyValueTracker(_alignmentFieldLayout.RecordFilters, "Version", OnAlignmentLayoutFilterVersionChanged, true);
						_areFiltersSynchronized = false;
					}
					else
					{
						// clear the mapping on all the fields
						foreach (Field field in this.GetAllFields(true))
							field.MappedTreeField = null;
					}
				}
			}
		}
		#endregion //AlignmentFieldLayout

		#region AllowActiveRecordToBeFilteredResolved
		/// <summary>
		/// Returns the first non-null value from this layout's settings, then the presenter's
		/// settings, and false if neither sets one. The presenter's FieldLayoutSettings is read
		/// only when HasFieldLayoutSettings reports that it has some.
		/// </summary>
		internal bool AllowActiveRecordToBeFilteredResolved
		{
			get
			{
				if (_settings != null)
				{
					bool? value = _settings.AllowActiveRecordToBeFiltered;
					if (value != null)
						return value.Value;
				}

				if (_presenter != null && _presenter.HasFieldLayoutSettings)
				{
					bool? value = _presenter.FieldLayoutSettings.AllowActiveRecordToBeFiltered;
					if (value != null)
						return value.Value;
				}

				return false;
			}
		}
		#endregion //AllowActiveRecordToBeFilteredResolved	

		#region AllowClipboardOperationsResolved

		internal AllowClipboardOperations AllowClipboardOperationsResolved
		{
			get
			{
				// The nullable type argument lets null be passed as the second argument, and None
				// as the third. The non-nullable result is taken with .Value.
				return GetResolvedValue<AllowClipboardOperations?>(FieldLayoutSettings.AllowClipboardOperationsProperty, null, AllowClipboardOperations.None).Value;
			}
		}

		#endregion //AllowClipboardOperationsResolved

		#region AllowCrossFieldRecordFilteringResolvedDefault

		/// <summary>
		/// Unlike AllowRecordFilteringResolvedDefault, this returns null when neither this layout's
		/// FieldSettings nor the presenter's sets a value, so the final choice is left to the
		/// caller. A report control always gets false.
		/// </summary>
		internal bool? AllowCrossFieldRecordFilteringResolvedDefault
		{
			get
			{
				DataPresenterBase dp = _presenter;
				if (dp != null && dp.IsReportControl)
					return false;

				var fieldSettings = FieldSettingsIfAllocated;
				if (fieldSettings != null)
				{
					bool? value = fieldSettings.AllowCrossFieldRecordFiltering;
					if (value != null)
						return value.Value;
				}

				// The null-conditional covers a layout that has no presenter; fieldSettings then
				// becomes null and the method falls through to null.
				fieldSettings = dp?.FieldSettingsIfAllocated;
				if (fieldSettings != null)
				{
					bool? value = fieldSettings.AllowCrossFieldRecordFiltering;
					if (value != null)
						return value.Value;
				}


				return null;
			}
		}

		#endregion //AllowCrossFieldRecordFilteringResolvedDefault	
    
		#region AllowRecordFilteringResolvedDefault
		internal bool AllowRecordFilteringResolvedDefault
		{
			get
			{
				// XamReportControl doesn't support record filter UI
				DataPresenterBase dp = _presenter;
				if (dp != null && dp.IsReportControl)
					return false;

				// Only FieldSettings that already exist are checked, at this layout level and then
				// at presenter level. When neither holds a non-null value, the result is false.
				var fieldSettings = FieldSettingsIfAllocated;
				if (fieldSettings != null)
				{
					bool? value = fieldSettings.AllowRecordFiltering;
					if (value != null)
						return value.Value;
				}

				fieldSettings = dp?.FieldSettingsIfAllocated;
				if (fieldSettings != null)
				{
					bool? value = fieldSettings.AllowRecordFiltering;
					if (value != null)
						return value.Value;
				}

				return false;
			}
		}
		#endregion //AllowRecordFilteringResolvedDefault	
    
		#region AreFieldsInitialized
		/// <summary>
		/// Returns the flag as it stands.
		/// </summary>
		internal bool AreFieldsInitialized
		{ get { return _areFieldsInitialized; } }
		#endregion //AreFieldsInitialized

		#region AssumeFilteredOutUntilInitialCalculationsCompleteResolved

		/// <summary>
		/// Cached on first read. Example: with no CalculationScope set anywhere and the helper
		/// true, the scope resolves to FullSortedList, so the result is true. With the helper
		/// false, the scope resolves to FilteredSortedList, so the result is false. An explicit
		/// FilteredSortedList scope gives false without evaluating the helper.
		/// </summary>
		internal bool AssumeFilteredOutUntilInitialCalculationsCompleteResolved
		{
			get
			{
				if (_cachedAssumeFilteredOutUntilInitialCalculationsComplete == null)
					_cachedAssumeFilteredOutUntilInitialCalculationsComplete = CalculationScopeResolved != CalculationScope.FilteredSortedList && this.AssumeFilteredOutUntilInitialCalculationsComplete_Helper;

				return _cachedAssumeFilteredOutUntilInitialCalculationsComplete.Value;
			}
		} 

		#endregion //AssumeFilteredOutUntilInitialCalculationsCompleteResolved

		#region AssumeFilteredOutUntilInitialCalculationsComplete_Helper

		/// <summary>
		/// This is the raw setting used both here and by CalculationScopeResolved. It uses the same
		/// chain of this layout's settings, then the presenter's when HasFieldLayoutSettings is
		/// true, then false.
		/// </summary>
		private bool AssumeFilteredOutUntilInitialCalculationsComplete_Helper
		{
			get
			{
				if (_settings != null)
				{
					bool? value = _settings.AssumeFilteredOutUntilInitialCalculationsComplete;
					if (value != null)
						return value.Value;
				}

				if (_presenter != null && _presenter.HasFieldLayoutSettings)
				{
					bool? value = _presenter.FieldLayoutSettings.AssumeFilteredOutUntilInitialCalculationsComplete;
					if (value != null)
						return value.Value;
				}

				return false;
			}
		} 

		#endregion //AssumeFilteredOutUntilInitialCalculationsComplete_Helper	

		#region AutoArrangeCellsResolved
		/// <summary>
		/// An aligned layout always returns its alignment layout's value. Otherwise Default falls
		/// through these levels in turn: this layout's settings, the presenter's settings, and the
		/// view's DefaultAutoArrangeCells. After that comes the view's orientation: Vertical gives
		/// LeftToRight, Horizontal gives TopToBottom, and no logical orientation also gives
		/// TopToBottom.
		/// </summary>
		internal AutoArrangeCells AutoArrangeCellsResolved
		{
			get
			{
				FieldLayout alignmentFieldLayout = this.AlignmentFieldLayout;
				if (null != alignmentFieldLayout)
					return alignmentFieldLayout.AutoArrangeCellsResolved;

				AutoArrangeCells autoArrangeCells = AutoArrangeCells.Default;

				if ( null != _settings )
					autoArrangeCells = _settings.AutoArrangeCells;

				if ( AutoArrangeCells.Default == autoArrangeCells )
				{

					if ( this.DataPresenter.HasFieldLayoutSettings )
						autoArrangeCells = this.DataPresenter.FieldLayoutSettings.AutoArrangeCells;
				}

				if ( AutoArrangeCells.Default == autoArrangeCells )
				{
					ViewBase view = this.DataPresenter.CurrentViewInternal;

					autoArrangeCells = view.DefaultAutoArrangeCells;

					// If the view still doesn't specify then use the logical orientation
					if ( AutoArrangeCells.Default == autoArrangeCells )
					{
						if ( view.HasLogicalOrientation )
						{
							if ( view.LogicalOrientation == Orientation.Vertical )
								autoArrangeCells = AutoArrangeCells.LeftToRight;
							else
								autoArrangeCells = AutoArrangeCells.TopToBottom;
						}
						else
						{
							autoArrangeCells = AutoArrangeCells.TopToBottom;
						}
					}
				}

				return autoArrangeCells;
			}
		}
		#endregion //AutoArrangeCellsResolved

		#region AutoFitModeResolved
		/// <summary>
		/// Aligned layouts take their alignment layout's mode. Otherwise this calls
		/// GetResolvedValue with AutoFitMode.Default as both the second and the third argument.
		/// </summary>
		internal AutoFitMode AutoFitModeResolved
		{
			get
			{
				FieldLayout alignmentFieldLayout = this.AlignmentFieldLayout;
				if (null != alignmentFieldLayout)
					return alignmentFieldLayout.AutoFitModeResolved;

				return this.GetResolvedValue(FieldLayoutSettings.AutoFitModeProperty, AutoFitMode.Default, AutoFitMode.Default);
			}
		} 
		#endregion //AutoFitModeResolved

		#region AutoSizeInfo

		/// <summary>
		/// Aligned layouts share the alignment layout's AutoSizeFieldLayoutInfo, so auto-size data
		/// for both lives in one object. Other layouts create their own on first read and keep it.
		/// </summary>
		internal AutoSizeFieldLayoutInfo AutoSizeInfo
		{
			get
			{
				// delegate to aligned layout
				FieldLayout alignmentLayout = this.AlignmentFieldLayout;
				if (null != alignmentLayout)
					return alignmentLayout.AutoSizeInfo;
				
				if ( null == _autoSizeInfo )
					_autoSizeInfo = new AutoSizeFieldLayoutInfo(this);

				return _autoSizeInfo;
			}
		} 
		#endregion //AutoSizeInfo

		#region CalculationScopeResolved

		/// <summary>
		/// A non-Default CalculationScope from this layout's settings wins, then one from the
		/// presenter's FieldLayoutSettingsIfAllocated. Without either, the assume-filtered-out
		/// setting decides: false gives FilteredSortedList and true gives FullSortedList.
		/// </summary>
		internal CalculationScope CalculationScopeResolved
		{
			get
			{
				if (_settings != null)
				{
					var value = _settings.CalculationScope;
					if (value != CalculationScope.Default)
						return value;
				}

				var fieldLayoutSettings = _presenter?.FieldLayoutSettingsIfAllocated;
				if (fieldLayoutSettings != null)
				{
					var value = fieldLayoutSettings.CalculationScope;
					if (value != CalculationScope.Default)
						return value;
				}

				if (!this.AssumeFilteredOutUntilInitialCalculationsComplete_Helper)
					return CalculationScope.FilteredSortedList;

				return CalculationScope.FullSortedList;
			}
		}

		#endregion //CalculationScopeResolved

		#region CellLayoutManager
		/// <summary>
		/// Returns the <see cref="FieldGridBagLayoutManager"/> that manages the locations of the cells.
		/// </summary>
		internal FieldGridBagLayoutManager CellLayoutManager	
		{
			get 
			{
				// VerifyLayoutManagers runs on every read, before the backing field is returned.
				this.VerifyLayoutManagers();
				return _cellLayoutManager; 
			}
		}
		#endregion //CellLayoutManager

		#region CopyFieldLabelsToClipboardResolved

		internal bool CopyFieldLabelsToClipboardResolved
		{
			get
			{
				// Passes null as the second argument and false as the third, then takes the
				// non-nullable result.
				return GetResolvedValue<bool?>(FieldLayoutSettings.CopyFieldLabelsToClipboardProperty, null, false).Value;
			}
		}

		#endregion //CopyFieldLabelsToClipboardResolved
    
		#region CreateDragFieldLayout
		/// <summary>
		/// Holds a plain flag with no side effects; the code here never reads it.
		/// </summary>
		internal bool ShouldCreateDragFieldLayout
		{
			get { return _createDragFieldLayout; }
			set { _createDragFieldLayout = value; }
		} 
		#endregion //CreateDragFieldLayout

		#region DataRecordCellAreaTemplateGridResolved

		/// <summary>
		/// Returns the grid from this layout's settings, else the presenter's when
		/// HasFieldLayoutSettings is true, else null.
		/// </summary>
		internal Grid DataRecordCellAreaTemplateGridResolved
		{
			get
			{
				Grid value = null;

				if (_settings != null)
				{
					value = _settings.DataRecordCellAreaTemplateGrid;
					if (value != null)
						return value;
				}

				if (_presenter != null && _presenter.HasFieldLayoutSettings)
				{
					value = _presenter.FieldLayoutSettings.DataRecordCellAreaTemplateGrid;
				}

				return value;
			}
		}

		#endregion //DataRecordCellAreaTemplateGridResolved	

		#region DefaultColumnDefinitionResolved

		/// <summary>
		/// A single shared Auto-width column created lazily under a lock on typeof(FieldLayout),
		/// with a second null check inside the lock. Every layout that falls back gets this same
		/// instance.
		/// </summary>
		static ColumnDefinition FallbackColumnDefinition
		{
			get
			{
				if (null == g_fallbackColumnDefinition)
				{
					lock (typeof(FieldLayout))
					{
						if (null == g_fallbackColumnDefinition)
						{
							g_fallbackColumnDefinition = new ColumnDefinition();
							g_fallbackColumnDefinition.Width = new GridLength(0.0, GridUnitType.Auto);
						}
					}
				}

				return g_fallbackColumnDefinition;
			}
		}

		/// <summary>
		/// The star counterpart to FallbackColumnDefinition: one shared column with a width of 1*,
		/// built the same lazy way.
		/// </summary>
		static ColumnDefinition FallbackColumnDefinitionAutoFit
		{
			get
			{
				if (null == g_fallbackColumnDefinitionAutoFit)
				{
					lock (typeof(FieldLayout))
					{
						if (null == g_fallbackColumnDefinitionAutoFit)
						{
							g_fallbackColumnDefinitionAutoFit = new ColumnDefinition();
							g_fallbackColumnDefinitionAutoFit.Width = new GridLength(1.0, GridUnitType.Star);
						}
					}
				}

				return g_fallbackColumnDefinitionAutoFit;
			}
		}

		/// <summary>
		/// An explicit definition from this layout's settings or the presenter's settings wins.
		/// Otherwise, with a presenter, width auto-fit or a template grid with an explicit Width
		/// gives the shared star column. Example: no settings, no auto-fit, and a template grid
		/// Width of 300 gives 1*. Without a presenter, the Auto column is always returned.
		/// </summary>
		internal ColumnDefinition DefaultColumnDefinitionResolved
		{
			get
			{
				ColumnDefinition cd;

				if (_settings != null)
				{
					cd = _settings.DefaultColumnDefinition;
					if (cd != null)
						return cd;
				}

				if (_presenter != null)
				{
					if (_presenter.HasFieldLayoutSettings)
					{
						cd = _presenter.FieldLayoutSettings.DefaultColumnDefinition;
						if (cd != null)
							return cd;
					}

					// If we're using auto-fit then we should use * sizing.
					if (IsAutoFitWidth)
						return FallbackColumnDefinitionAutoFit;

					// If the areas have a width specified then use *
					// Added the check for the data record cell area grid
					Grid grid = this.DataRecordCellAreaTemplateGridResolved;
					// A Width of NaN means the grid has no fixed width, so only a grid with a set
					// width leads to star sizing.
					if (null != grid && !double.IsNaN(grid.Width))
						return FallbackColumnDefinitionAutoFit;
				}

				return FallbackColumnDefinition;
			}
		}

		#endregion //DefaultColumnDefinitionResolved	
    
		#region DefaultRowDefinitionResolved

		/// <summary>
		/// A single shared Auto-height row, created lazily under the same double-checked lock as
		/// the column fallbacks.
		/// </summary>
		private static RowDefinition FallbackRowDefinition
		{
			get
			{
				if (null == g_fallbackRowDefinition)
				{
					lock(typeof(FieldLayout))
					{
						if (null == g_fallbackRowDefinition)
						{
							g_fallbackRowDefinition = new RowDefinition();

							g_fallbackRowDefinition.Height = new GridLength(0.0, GridUnitType.Auto);
						}
					}
				}

				return g_fallbackRowDefinition;
			}
		}

		/// <summary>
		/// The shared row with a height of 1*, used when height auto-fit or an explicit template
		/// grid height applies.
		/// </summary>
		private static RowDefinition FallbackRowDefinitionAutoFit
		{
			get
			{
				if (null == g_fallbackRowDefinitionAutoFit)
				{
					lock (typeof(FieldLayout))
					{
						if (null == g_fallbackRowDefinitionAutoFit)
						{
							g_fallbackRowDefinitionAutoFit = new RowDefinition();

							g_fallbackRowDefinitionAutoFit.Height = new GridLength(1.0, GridUnitType.Star);
						}
					}
				}

				return g_fallbackRowDefinitionAutoFit;
			}
		}

		/// <summary>
		/// Mirrors DefaultColumnDefinitionResolved for rows, using IsAutoFitHeight and the template
		/// grid's Height in place of the width checks.
		/// </summary>
		internal RowDefinition DefaultRowDefinitionResolved
		{
			get
			{
				RowDefinition rd;

				if (_settings != null)
				{
					rd = _settings.DefaultRowDefinition;
					if (rd != null)
						return rd;
				}

				if (_presenter != null)
				{
					if (_presenter.HasFieldLayoutSettings)
					{
						rd = _presenter.FieldLayoutSettings.DefaultRowDefinition;
						if (rd != null)
							return rd;
					}

					// If we're using auto-fit then we should use * sizing.
					if (IsAutoFitHeight)
						return FallbackRowDefinitionAutoFit;

					// If the areas have a height specified then use *
					// Added the check for the data record cell area grid
					Grid grid = this.DataRecordCellAreaTemplateGridResolved;
					if (null != grid && !double.IsNaN(grid.Height))
						return FallbackRowDefinitionAutoFit;
				}

				return FallbackRowDefinition;
			}
		} 
		#endregion //DefaultRowDefinitionResolved	
    
		#region ExpandGroupByRecordsByDefaultResolved

		/// <summary>
		/// Reads _cachedFieldSettings directly, then the presenter's FieldSettings only when
		/// HasFieldSettings is true. The first non-null value wins; otherwise the result is false.
		/// </summary>
		internal bool ExpandGroupByRecordsByDefaultResolved
		{
			get
			{
				bool? value = null;

				if (null != _cachedFieldSettings)
				{
					value = _cachedFieldSettings.ExpandGroupByRecordsByDefault;

					if (null != value)
						return value.Value;
				}

				if (null != _presenter && _presenter.HasFieldSettings)
				{
					value = _presenter.FieldSettings.ExpandGroupByRecordsByDefault;

					if (null != value)
						return value.Value;
				}

				return false;
			}
		}
		#endregion //ExpandGroupByRecordsByDefaultResolved
  
		#region FieldIdMap
		/// <summary>
		/// A map of the fields to the ids used to identify them.
		/// </summary>
		internal Dictionary<Field, int> FieldIdMap
		{
			// Created empty on first access, so callers never get null, and the same dictionary is
			// returned from then on.
			get
			{
				if (_fieldIdMap == null)
					_fieldIdMap = new Dictionary<Field, int>();

				return _fieldIdMap;
			}
		}
		#endregion //FieldIdMap	

		#region FieldItemsForLayout
		/// <summary>
		/// Gets the items for the <see cref="FieldLayout"/> to use. 
		/// </summary>
		internal FieldItemCollection FieldItemsForLayout
		{
			get
			{
				// A separately assigned _fieldItemsForLayout takes precedence; FieldItems is used
				// only while that field is null.
				if (_fieldItemsForLayout != null)
					return _fieldItemsForLayout;

				return this.FieldItems;
			}
		}
		#endregion //FieldItemsForLayout

		#region FieldLayoutInitializedEventRaised

		internal bool FieldLayoutInitializedEventRaised
		{
			get { return _fieldLayoutInitializedEventRaised; }
		} 
		#endregion //FieldLayoutInitializedEventRaised	
    
		#region FilterEvaluationModeResolved
		internal FilterEvaluationMode FilterEvaluationModeResolved
		{
			get 
			{
				// The settings-based value, with Auto as the fallback, is cached. The tree-view
				// override is applied on every read and not stored, so a cached UseCollectionView
				// still returns Auto whenever IsTreeView is true.
				if ( _cachedFilterEvaluationModeResolved == null )
					 _cachedFilterEvaluationModeResolved = this.GetResolvedValue(FieldLayoutSettings.FilterEvaluationModeProperty, FilterEvaluationMode.Default, FilterEvaluationMode.Auto);

				//  We need resolve to *Auto* when property is *UseCollectionView*and when providing FieldLayout for tree
				if ( FilterEvaluationMode.UseCollectionView == _cachedFilterEvaluationModeResolved && this.IsTreeView)  
					return FilterEvaluationMode.Auto;  

				return _cachedFilterEvaluationModeResolved.Value;
			}
		} 
		#endregion //FilterEvaluationModeResolved

		#region ExpansionIndictorSize
		internal Size ExpansionIndicatorSize
		{
			get { return _expansionIndicatorSize; }
			set { _expansionIndicatorSize = value; }
		}
		#endregion //ExpansionIndictorSize

		#region FixedFieldVersion
		/// <summary>
		/// Adding TemplateVersion means a consumer holding an earlier sum sees a change when either
		/// the fixed-field counter or TemplateVersion is bumped.
		/// </summary>
		internal int FixedFieldVersion
		{
			get { return _fixedFieldVersion + this.TemplateVersion; }
		} 
		#endregion //FixedFieldVersion

		#region ExpansionIndicatorDisplayModeResolved
		/// <summary>
		/// Non-Default values from this layout's settings, then from the presenter's, take
		/// precedence. Otherwise tree view gives CheckOnDisplay and every other case gives
		/// CheckOnExpand.
		/// </summary>
		internal ExpansionIndicatorDisplayMode ExpansionIndicatorDisplayModeResolved
		{
			get
			{
				if (_settings != null)
				{
					var value = _settings.ExpansionIndicatorDisplayMode;
					if (value != ExpansionIndicatorDisplayMode.Default)
						return value;
				}

				if (_presenter != null && _presenter.HasFieldLayoutSettings)
				{
					var value = _presenter.FieldLayoutSettings.ExpansionIndicatorDisplayMode;
					if (value != ExpansionIndicatorDisplayMode.Default)
						return value;
				}

				if (this.IsTreeView)
					return ExpansionIndicatorDisplayMode.CheckOnDisplay;

				return ExpansionIndicatorDisplayMode.CheckOnExpand;
			}
		} 
		#endregion //ExpansionIndicatorDisplayModeResolved	
    
		#region FieldResizingAreaResolved

		internal FieldResizingArea FieldResizingAreaResolved
		{
			get
			{
				// Passes FieldResizingArea.Default as the second argument and LabelsAndCells as
				// the third.
				return this.GetResolvedValue(FieldLayoutSettings.FieldResizingAreaProperty, FieldResizingArea.Default, FieldResizingArea.LabelsAndCells);
			}
		}

		#endregion //FieldResizingAreaResolved

		#region GroupByEvaluationModeResolvedDefault
		internal GroupByEvaluationMode GroupByEvaluationModeResolvedDefault
		{
			get 
			{
				// Computed once with Auto as the third argument. Unlike the filter mode, tree view
				// does not override it.
				if ( _cachedGroupByEvaluationModeResolved == null )
					 _cachedGroupByEvaluationModeResolved = this.GetResolvedValue(FieldLayoutSettings.GroupByEvaluationModeProperty, GroupByEvaluationMode.Default, GroupByEvaluationMode.Auto);

				return _cachedGroupByEvaluationModeResolved.Value;
			}
		} 
		#endregion //GroupByEvaluationModeResolvedDefault

		#region GroupBySummaryDisplayModeResolved
		/// <summary>
		/// Returns the resolved <see cref="GroupBySummaryDisplayMode"/>, which determine how the group by record should display
		/// summaries with a <see cref="SummaryPosition"/> of <i>TopGroupBy</i> or <i>BottomGroupBy</i>.
		/// </summary>
		/// <remarks>
		/// <para class="body">The initial "global" value is set via the <see cref="FieldLayoutSettings.GroupBySummaryDisplayMode"/> property, which
		/// returns the settings from a DataPresenter's <see cref="DataPresenterBase.FieldLayoutSettings"/> property. That "global" value, however,
		/// can be overridden on a per-field-layout basis via <see cref="XamDataPresenter.FieldLayoutSettingsProperty"/>.</para>
		/// </remarks>
		/// <seealso cref="FieldLayoutSettings.GroupBySummaryDisplayMode"/>
		/// <seealso cref="XamDataPresenter.FieldLayoutSettingsProperty"/>
		[Bindable( true ), ReadOnly( true ), Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public GroupBySummaryDisplayMode GroupBySummaryDisplayModeResolved
		{
			get
			{
				// A non-Default value from this layout's settings wins, then a non-Default value
				// from the presenter's settings if they are allocated, else Text.
				if (_settings != null)
				{
					var value = _settings.GroupBySummaryDisplayMode;
					if (value != GroupBySummaryDisplayMode.Default)
						return value;
				}

				if (_presenter != null)
				{
					var fieldLayoutSettings = _presenter.FieldLayoutSettingsIfAllocated;
					if (fieldLayoutSettings != null)
					{
						var value = fieldLayoutSettings.GroupBySummaryDisplayMode;
						if (value != GroupBySummaryDisplayMode.Default)
							return value;
					}
				}

				return GroupBySummaryDisplayMode.Text;
			}
		}
		#endregion // GroupBySummaryDisplayModeResolved

		#region GroupByVersion

		/// <summary>
		/// Returns a value that, whenever it changes, indicates that one or more <see cref="GroupByFields"/> has changed.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Bindable( true ), ReadOnly( true ), Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int GroupByVersion
		{
            get { return _groupByVersion; }
        }
		#endregion //GroupByVersion

		#region HasUnboundFieldsWithoutBindings

		internal bool HasUnboundFieldsWithoutBindings
		{
			get
			{
				// Computed once. The field is set to false before the loop, so the cached answer
				// stays false when no field matches or Fields is empty.
				if (_hasUnboundFieldsWithoutBindings == null)
				{
					_hasUnboundFieldsWithoutBindings = false;

					foreach (Field field in this.Fields)
					{
						// A field counts only when none of the three ways of getting a value
						// applies: it does not use name binding, has no UnboundField.BindingPath
						// value, and has no AlternateBinding. The loop stops at the first such
						// field.
						if (field != null &&
							field.BindingType != BindingType.UseNameBinding &&
							field.GetValue(UnboundField.BindingPathProperty) == null &&
							field.AlternateBinding == null)
						{
							_hasUnboundFieldsWithoutBindings = true;
							break;
						}
					}
				}

				return _hasUnboundFieldsWithoutBindings == true;
			}
		}

		#endregion //HasUnboundFieldsWithoutBindings

		#region HasStarFieldsX

		internal bool HasStarFieldsX
		{
			get
			{
				// Cached until OnFieldWidthHeightChanged clears it. HasStarFieldsX passes true and
				// HasStarFieldsY passes false.
				if (!_hasStarFieldsX.HasValue)
					_hasStarFieldsX = this.HasStarFields(true);

				return _hasStarFieldsX.Value;
			}
		}

		#endregion //HasStarFieldsX

		#region HasStarFieldsY

		internal bool HasStarFieldsY
		{
			get
			{
				if (!_hasStarFieldsY.HasValue)
					_hasStarFieldsY = this.HasStarFields(false);

				return _hasStarFieldsY.Value;
			}
		}

		#endregion //HasStarFieldsY

		#region GridColumnWidthVersion

		/// <summary>
		/// Copies the dependency property's new value into a plain int field, so the getter below
		/// avoids a GetValue call.
		/// </summary>
		private static void OnGridColumnWidthVersionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FieldLayout fl = (FieldLayout)d;
			fl._cachedGridColumnWidthVersion = (int)e.NewValue;
		}

		/// <summary>
		/// Writes go through SetValue, while reads return the int field that
		/// OnGridColumnWidthVersionChanged keeps up to date.
		/// </summary>
		internal int GridColumnWidthVersion
		{
			get { return _cachedGridColumnWidthVersion; }
			set { this.SetValue(GridColumnWidthVersionProperty, value); }
		}

		#endregion //GridColumnWidthVersion	

		#region HasBeenInitializedAfterDataSourceChange

		internal bool HasBeenInitializedAfterDataSourceChange
		{
			get { return _hasBeenInitializedAfterDataSourceChange; }
		}

		#endregion //HasBeenInitializedAfterDataSourceChange

		#region Index

		/// <summary>
		/// Returns -1 when the layout has no presenter. A cached index is reused only while it is
		/// in range and still points at this exact instance; the object casts compare references.
		/// Example: a layout cached at 2 after the item at 0 is removed finds another layout at 2,
		/// so IndexOf rescans and returns 1, or -1 if the layout has left the collection.
		/// </summary>
		internal int Index
		{
			get
			{
				if (_presenter == null)
					return -1;

				FieldLayoutCollection fieldLayouts = _presenter.FieldLayouts;

				// re-verify the cached index if it no longer points to this layout
				if (_index < 0 || _index >= fieldLayouts.Count || (object)fieldLayouts[_index] != (object)this)
					_index = fieldLayouts.IndexOf(this);

				return _index;
			}
		}

		#endregion //Index

		#region InternalVersion

		internal int InternalVersion
		{
			get { return (int)this.GetValue(InternalVersionProperty); }
			set { this.SetValue(InternalVersionProperty, value); }
		}

		#endregion //InternalVersion

		#region IsAutoFit
		internal bool IsAutoFit
		{
			get 
			{ 
				// True when either direction is auto-fitting.
				return this.IsAutoFitWidth || this.IsAutoFitHeight; 
			}
		} 
		#endregion //IsAutoFit

		#region IsAutoFitWidth
		internal bool IsAutoFitWidth
		{
			get 
			{
				// Called before _autoFitState.Value is read; the flag test depends on it having
				// given _autoFitState a value.
				this.VerifyAutoFitSettings(false);

				return (AutoFitState.Width & _autoFitState.Value) != 0;
			}
		} 
		#endregion //IsAutoFitWidth

		#region IsAutoFitHeight
		internal bool IsAutoFitHeight
		{
			get 
			{
				this.VerifyAutoFitSettings(false);

				return (AutoFitState.Height & _autoFitState.Value) != 0;
			}
		} 
		#endregion //IsAutoFitHeight

		#region IsGridBagAutoFitWidth
		/// <summary>
		/// Width auto-fit as seen by the grid bag layout: true only when auto-fit applies to width
		/// and the mode is not ExtendLastField.
		/// </summary>
		internal bool IsGridBagAutoFitWidth { get { return this.IsAutoFitWidth && !(this.AutoFitModeResolved == AutoFitMode.ExtendLastField); } }
		#endregion //IsGridBagAutoFitWidth

		#region IsGridBagAutoFitHeight
		/// <summary>
		/// The height counterpart of IsGridBagAutoFitWidth, again excluding ExtendLastField.
		/// </summary>
		internal bool IsGridBagAutoFitHeight { get { return this.IsAutoFitHeight && !(this.AutoFitModeResolved == AutoFitMode.ExtendLastField); } }
		#endregion //IsGridBagAutoFitHeight

		#region IsDataRecordSizedToContent
		internal bool IsDataRecordSizedToContent
		{
			get
			{
				// Only the two AutoSizeOn modes count as sized to content.
				DataRecordSizingMode selectedDataRecordSizing = this.DataRecordSizingModeResolved;

				return selectedDataRecordSizing == DataRecordSizingMode.AutoSizeOnFirstInViewport ||
					selectedDataRecordSizing == DataRecordSizingMode.AutoSizeOnEachInViewport;
			}
		} 
		#endregion //IsDataRecordSizedToContent

		#region IsFieldChooserUIEnabled

		internal bool IsFieldChooserUIEnabled
		{
			get
			{
				// A FieldChooserButton prefix area enables it outright, and a Menu does so only
				// with the ShowFieldChooserDialog flag. A Menu without that flag, and every other
				// mode, falls through to whether the presenter has registered field choosers.
				switch (this.HeaderPrefixAreaDisplayModeResolved)
				{
					case HeaderPrefixAreaDisplayMode.FieldChooserButton:
						return true;
					case HeaderPrefixAreaDisplayMode.Menu:
						if ((this.HeaderPrefixAreaMenuOptionsResolved & HeaderPrefixAreaMenuOptions.ShowFieldChooserDialog) != 0)
							return true;
						break;
				}

				DataPresenterBase dp = this.DataPresenter;

				if (null != dp)
				{
					return dp.HasRegisteredFieldChoosers();
				}
				return false;
			}
		}
		#endregion //IsFieldChooserUIEnabled

		// Freeze/Fix Fields
		#region IsFixedFieldsEnabled

		internal bool IsFixedFieldsEnabled
		{
			get
			{
				// Requires a presenter that supports fixed fields. It then needs at least one
				// field that is either fixable or already fixed, according to
				// GetFixedFieldInfo(true).
				DataPresenterBase dp = _presenter;

				if (null != dp && dp.IsFixedFieldsSupportedResolved)
				{
					var fixedFieldInfo = this.GetFixedFieldInfo(true);

					return fixedFieldInfo.HasFixableFields || fixedFieldInfo.HasFixedFields;
				}

				return false;
			}
		}
		#endregion //IsFixedFieldsEnabled	

		#region IsHorizontal
		internal bool IsHorizontal
		{
			get
			{
				// Without a presenter, nothing is cached and the result is false, so the next read
				// tries again. With a presenter, true is cached only for a view whose logical
				// orientation is Horizontal.
				if ( null == _cachedIsHorizontal )
				{
					if (null != _presenter)
					{
						ViewBase view = _presenter.CurrentViewInternal;

						this._cachedIsHorizontal = view.HasLogicalOrientation && view.LogicalOrientation == Orientation.Horizontal;
					}
				}
			
				return _cachedIsHorizontal == true;
			}
		} 
		#endregion //IsHorizontal	
	
		#region IsInFieldInitialization
		internal bool IsInFieldInitialization
		{
			get { return _isInFieldInitialization; }
		}
		#endregion //IsInFieldInitialization

		#region IsInitialRecordLoaded
		internal bool IsInitialRecordLoaded
		{
			get { return _initialRecordLoaded; }
		} 
		#endregion //IsInitialRecordLoaded

		#region IsOverNearSplitter

		internal bool IsOverNearSplitter
		{
			get { return (bool)this.GetValue( IsOverNearSplitterProperty ); }
			set { this.SetValue( IsOverNearSplitterProperty, value ); }
		} 
		#endregion //IsOverNearSplitter

		#region IsOverFarSplitter

		internal bool IsOverFarSplitter
		{
			get { return (bool)this.GetValue( IsOverFarSplitterProperty ); }
			set { this.SetValue( IsOverFarSplitterProperty, value ); }
		} 
		#endregion //IsOverFarSplitter	
    
		#region IsTreeView
		internal bool IsTreeView
		{
			// False whenever the layout has no presenter.
			get { return _presenter != null && _presenter.IsTreeView; }
		} 
		#endregion //IsTreeView	

		#region IsEmptyCellCollapsingSupportedByView
		internal bool IsEmptyCellCollapsingSupportedByView
		{
			get 
			{
				// False is stored before the view is checked. With no presenter or view, false
				// stays cached for good, unlike IsHorizontal, which retries later.
				if ( null == _cachedIsEmptyCellCollapsingSupportedByView )
				{
					_cachedIsEmptyCellCollapsingSupportedByView = false;

					ViewBase view = _presenter == null ? null : _presenter.CurrentViewInternal;

					if ( null != view )
						_cachedIsEmptyCellCollapsingSupportedByView = view.IsEmptyCellCollapsingSupported;
				}

				return _cachedIsEmptyCellCollapsingSupportedByView.Value;
			}
		} 
		#endregion // IsEmptyCellCollapsingSupportedByView

		#region LabelLayoutManager
		/// <summary>
		/// Returns the <see cref="FieldGridBagLayoutManager"/> that manages the locations of the labels.
		/// </summary>
		internal FieldGridBagLayoutManager LabelLayoutManager	
		{
			get 
			{
				// Like CellLayoutManager, this verifies the layout managers before returning the
				// label manager.
				this.VerifyLayoutManagers();
				return _labelLayoutManager; 
			}
		}
		#endregion //LabelLayoutManager
    
		#region LastSelectableItemLabel
		internal LabelPresenter LastSelectableItemLabel
		{
			// Held through a WeakReference, so this reference alone does not keep the label alive.
			// The getter returns null once the label has been collected or if the target is not a
			// LabelPresenter.
			get { return Infragistics.CoreUtilities.GetWeakReferenceTargetSafe(_lastSelectableItemLabel) as LabelPresenter; }
			set
			{
				if (value == null)
					_lastSelectableItemLabel = null;
				else
					_lastSelectableItemLabel = new WeakReference(value);
			}
		}
		#endregion //LastSelectableItemLabel

		#region LayoutItemVersion
		internal int LayoutItemVersion
		{
			get { return _layoutItemVersion; }
		}
		#endregion //LayoutItemVersion

		#region LayoutManagerVersion

		internal int LayoutManagerVersion
		{
			get 
			{ 
				// Also includes TemplateVersion, so a template change shows up as a layout manager
				// version change.
				return _layoutManagerVersion + this.TemplateVersion; 
			}
		} 
		#endregion //LayoutManagerVersion	

		#region MaxRecordManagerDepth
		internal int MaxRecordManagerDepth
		{
			get 
			{ 
				// An aligned layout reads and writes its alignment layout's depth, so both share
				// one value.
				FieldLayout alignmentFieldLayout = AlignmentFieldLayout;
				if ( null != alignmentFieldLayout)
					return alignmentFieldLayout.MaxRecordManagerDepth;

				return _maxRecordManagerDepth; 
			}
			set
			{
				FieldLayout alignmentFieldLayout = AlignmentFieldLayout;
				if ( null != alignmentFieldLayout)
				{
					alignmentFieldLayout.MaxRecordManagerDepth = value;
				}
				else
				{
					// The depth only grows: smaller or equal values are ignored. Example: with a
					// depth of 3, setting 2 keeps 3, while setting 5 stores 5 and resets the
					// auto-size caches.
					if ( value > _maxRecordManagerDepth )
					{
						this._maxRecordManagerDepth = value;

						// Reset the auto size caches
						this.AutoSizeInfo.OnMaxDepthChanged();
					}
				}
			}
		}
		#endregion //MaxRecordManagerDepth

		#region NestingDepth
		/// <summary>
		/// Returns the depth of the nesting of field layouts
		/// </summary>
		internal int NestingDepth
		{
			get
			{
				// Counts parents recursively: a root returns 0 and a direct child returns 1. The
				// check against this stops a layout listed as its own parent from recursing.
				FieldLayout parentLayout = ParentFieldLayout;

				if (null != parentLayout && parentLayout != this)
				{
					return 1 + parentLayout.NestingDepth;
				}

				return 0;
			}
		}

		#endregion //NestingDepth	
    
		#region OnFieldWidthHeightChanged

		internal void OnFieldWidthHeightChanged()
		{
			// Auto-fit state is re-verified with true only if it has already been computed; a
			// state never computed is left for the next read.
			if (null != _autoFitState)
			{
				// Guard against changed width/height if we're auto-fitting.
				//
				this.VerifyAutoFitSettings(true);
			}

			// Clearing both caches makes the next HasStarFieldsX or HasStarFieldsY read recompute
			// them from the changed sizes.
			_hasStarFieldsX = _hasStarFieldsY = null;

			this.BumpLayoutManagerVersion();

			// a field whose width (or height) became an auto length is sized to its content
			this.AutoSizeInfo.OnAutoSizeSettingsChanged();
		}

		#endregion //OnFieldWidthHeightChanged

		#region PlaceholderFields

		/// <summary>
		/// For tree mode, this method will ensure that a placeholder field is available for every field in the source. The order of the resulting
		/// array should be the same order as the fields in the source layout.
		/// </summary>
		internal FieldItem[] PlaceholderFields
		{
			get
			{
				// Tree mappings are verified before the array is returned.
				this.VerifyTreeMappings();
				return _placeholderFields;
			}
		}

		internal int PlaceholderFieldsVersion
		{
			// Returns the counter as stored.
			get { return _placeholderFieldsVersion; }
		} 

		#endregion //PlaceholderFields

		#region PreventBumpLayoutManagerVersionRequired

		internal bool PreventBumpLayoutManagerVersionRequired
		{
			// Holds a plain flag with no side effects of its own.
			get { return _preventBumpLayoutManagerVersionRequired; }
			set { _preventBumpLayoutManagerVersionRequired = value; }

		} 
		#endregion //PreventBumpLayoutManagerVersionRequired	

		#region RecordFilterScopeResolvedDefault

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[BindableAttribute(true)]
		[ReadOnly(true)]
		[Browsable(false)]
		internal RecordFilterScope RecordFilterScopeResolvedDefault
		{
			get
			{
				// Computed once by InternalRecordFilterScopeResolvedDefault and reused from then
				// on.
				if (_cachedRecordFilterScopeResolvedDefault != null)
					return _cachedRecordFilterScopeResolvedDefault.Value;

				_cachedRecordFilterScopeResolvedDefault = this.InternalRecordFilterScopeResolvedDefault;
				return _cachedRecordFilterScopeResolvedDefault.Value;
			}
		}

		private RecordFilterScope InternalRecordFilterScopeResolvedDefault
		{
			get
			{
				// Tree view always gets AllRecords, whatever the settings say. Otherwise the first
				// non-Default scope from this layout's settings and then the presenter's is used.
				// When neither sets one, Default itself is returned.
				if(this.IsTreeView)
					return RecordFilterScope.AllRecords;

				if (_settings != null)
				{
					var value= _settings.RecordFilterScope;
					if (value != RecordFilterScope.Default)
						return value;
				}

				var fieldLayoutSettings = _presenter?.FieldLayoutSettingsIfAllocated;
				if (fieldLayoutSettings != null)
				{
					var value = fieldLayoutSettings.RecordFilterScope;
					if (value != RecordFilterScope.Default)
						return value;
				}

				return RecordFilterScope.Default;
			}
		}

		#endregion //RecordFilterScopeResolvedDefault	
    
		#region RecordResizingAreaResolved

		internal RecordResizingArea RecordResizingAreaResolved
		{
			get
			{
				// Passes RecordResizingArea.Default as the second argument and CellsOnly as the
				// third.
				return this.GetResolvedValue(FieldLayoutSettings.RecordResizingAreaProperty, RecordResizingArea.Default, RecordResizingArea.CellsOnly);
			}
		}

		#endregion //RecordResizingAreaResolved

		#region RecordSelectorNumberSizeVersion

		internal int RecordSelectorNumberSizeVersion
		{
			// Read from the dependency property; no setter is exposed here.
			get { return (int)this.GetValue(RecordSelectorNumberSizeVersionProperty); }
		}

		#endregion //RecordSelectorNumberSizeVersion	

		#region RecordSeparatorLocationResolved

		internal RecordSeparatorLocation RecordSeparatorLocationResolved
		{
			get
			{
				// The first non-null location from this layout's settings and then the presenter's
				// allocated settings wins. Otherwise the result is FixedRecords.
				if (_settings != null)
				{
					var value = _settings.RecordSeparatorLocation;
					if (value != null)
						return value.Value;
				}

				if (_presenter != null)
				{
					var fieldLayoutSettings = _presenter.FieldLayoutSettingsIfAllocated;
					if (fieldLayoutSettings != null)
					{
						var value = fieldLayoutSettings.RecordSeparatorLocation;
						if (value != null)
							return value.Value;
					}
				}

				return RecordSeparatorLocation.FixedRecords;
			}
		}

		#endregion //RecordSeparatorLocationResolved

        #region RootFieldLayout

        internal FieldLayout RootFieldLayout
        {
            get
            {
                // Walks ParentFieldLayout upward until a layout with no parent is reached, and
                // returns that layout. A root returns itself.
                FieldLayout parentFieldLayout = this.ParentFieldLayout;

                if ( null != parentFieldLayout )
                    return parentFieldLayout.RootFieldLayout;

                return this;
            }
        }
        #endregion //RootFieldLayout	

		#region SortEvaluationModeResolvedDefault
		internal SortEvaluationMode SortEvaluationModeResolvedDefault
		{
			get 
			{
				if ( _cachedSortEvaluationModeResolved == null )
				{
					// The third argument is CollectionView while the presenter reports async
					// paging, and Auto otherwise. It is evaluated only when the cache is empty, so
					// the paging state at that moment stays in effect until the cache is cleared.
					_cachedSortEvaluationModeResolved = this.GetResolvedValue(
						FieldLayoutSettings.SortEvaluationModeProperty, 
						SortEvaluationMode.Default,
						this.DataPresenter != null && this.DataPresenter.IsDataSourceAsyncPaging ? SortEvaluationMode.CollectionView : SortEvaluationMode.Auto);
				}

				return _cachedSortEvaluationModeResolved.Value;
			}
		} 
		#endregion //SortEvaluationModeResolvedDefault

		#endregion //Private Members
	}
}
