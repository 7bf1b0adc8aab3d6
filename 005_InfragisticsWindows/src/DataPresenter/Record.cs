using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using Infragistics.Windows;
using System.Windows.Threading;
using Infragistics.Windows.Selection;

using Infragistics.Windows.Editors;

using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.AutomationPeers;

using Infragistics.Windows.Reporting;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using Infragistics.Collections;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Themes;

namespace Infragistics.Windows.DataPresenter 
{
	/// <summary>
	/// Base class for the records displayed by a data presenter.
	/// </summary>
	/// <seealso cref="RecordCollectionBase"/> 
	/// <seealso cref="DataRecord"/> 
	public abstract class Record : PropertyChangeNotifier, ISparseArrayMultiItem, ISparseArrayItem, ISelectableItem
	{
		#region Member Vars

		internal const FilterState FILTERED_IN_OUT_FLAGS = Record.FilterState.FilteredOut | Record.FilterState.FilteredIn;
		internal const FilterState FILTER_ACTION_FLAGS = FilterState.Hide | FilterState.Disable | FilterState.NoAction | FilterState.ReduceOpacity;
		internal const FilterState FILTER_IN_OUT_AND_ACTION_FLAGS = Record.FilterState.FilteredOut | Record.FilterState.FilteredIn | FilterState.Hide | FilterState.Disable | FilterState.NoAction | FilterState.ReduceOpacity;

		private FieldLayout								_fieldLayout;
		private RecordCollectionBase					_parentCollection;

		private string									_description;
		private bool									_isExpanded;

		private bool _isFixedLastReturned = false;
		private bool _selected;
		private System.WeakReference _associatedRecordPresenter;

		private Visibility _visibility = Visibility.Visible;

		private System.Nullable<Visibility>				_explicitExpansionIndicatorVisibility;
			
		internal object									_sparseArrayOwnerData_Sorted;
		internal object									_sparseArrayOwnerData_Unsorted;
		internal object									_sparseArrayOwnerData_Grouped;

		private double _lastLayoutExtent;
		private int _lastLayoutExtentVersion;

		private object _tag;

		private System.WeakReference _automationPeer;

		private FixedRecordLocationInternal _fixedRecordLocationOverride;

		private RecordSeparatorVisibility _separatorVisibility;

		internal FixedRecordLocation _fixedLocation;

		private bool _isVisibleWhenFilteredOut = false;

		private bool _expandedToRevealFilteredInDescendants;

		private FieldGridBagLayoutManager _layoutManager;

		private bool? _isContainingCardCollapsed;
		private bool? _shouldCollapseEmptyCells;

		private bool _enabled = true;
		private Visibility _expansionIndicatorVisibilityLastReturned = Visibility.Collapsed;
		private int										_index = -1;
		internal FilterState _cachedFilterState = FilterState.NeedsToRefilter;

		#endregion Member Vars

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layout">The <see cref="FieldLayout"/> to which the new record belongs.</param>
		/// <param name="parentCollection">The <see cref="RecordCollectionBase"/> object containing the new record.</param>
		protected Record(FieldLayout layout, RecordCollectionBase parentCollection)
		{
			if ( null == layout )
				throw new ArgumentNullException("layout");

			if (null == parentCollection)
				throw new ArgumentNullException("parentCollection");
			
			this._fieldLayout = layout;

			this._parentCollection = parentCollection;

			if ( !(this is TemplateDataRecord) )
				layout.MaxRecordManagerDepth = parentCollection.ParentRecordManager.NestingDepth;
		}

		internal Record( FieldLayout layout, RecordCollectionBase parentCollection, bool isExpanded ) : this(layout, parentCollection)
		{
			_isExpanded = isExpanded;
		}
		#endregion Constructor

		#region Abstract Members

		#region RecordType

		/// <summary>
		/// Returns the type of the record.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public abstract RecordType RecordType
		{
			get;
		}
		#endregion RecordType

		#region ChildRecordsInternal

		internal abstract RecordCollectionBase ChildRecordsInternal
		{
			get;
		}
		#endregion ChildRecordsInternal

		#region HasChildrenInternal

		internal abstract bool HasChildrenInternal
		{
			get;
		}
		#endregion HasChildrenInternal

		#region CreateRecordPresenter

		internal abstract RecordPresenter CreateRecordPresenter();

		#endregion CreateRecordPresenter

		#region GetAssociatedRecord

		/// <summary>
		/// Returns the record associated with this record.
		/// </summary>
		public abstract Record GetAssociatedRecord();

		#endregion GetAssociatedRecord

		#region SortChildren

		internal abstract void SortChildren();

		#endregion SortChildren

		#endregion Abstract Members

		#region Overrides

		#region OnHasListenersChanged

		private Infragistics.Windows.Internal.PropertyValueTracker _parentCollectionVersionTracker;

		/// <summary>
		/// Called when the record gains its first listener or loses its last one.
		/// </summary>
		protected override void OnHasListenersChanged()
		{
			// Only hook up the version tracker when there are listeners.
			if (this.HasListeners && _index != -1 && _parentCollectionVersionTracker == null)
				_parentCollectionVersionTracker = new Infragistics.Windows.Internal.PropertyValueTracker(_parentCollection, "CollectionVersion", OnParentCollectionVersionChanged);
			else
				_parentCollectionVersionTracker = null;

			base.OnHasListenersChanged();
		}
		#endregion //OnHasListenersChanged

		#endregion Overrides

		#region Public Properties

		#region DataPresenter

		/// <summary>
		/// The <see cref="DataPresenterBase"/> to which the record belongs.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public DataPresenterBase DataPresenter
		{
			get 
			{ 
				return this._parentCollection.ParentRecordManager.DataPresenter; 
			}
		}
		#endregion //DataPresenter

		#region Description

		/// <summary>
		/// String that could be displayed in a tool tip associated with the record. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public virtual string Description
		{
			get 
			{ 
				if ( this._description != null && this._description.Length > 0 )  
					return this._description;

				return string.Empty;
			}
			set 
			{ 
				if (this._description != value) 
				{ 
					this._description = value;

					this.RaisePropertyChangedEvent("Description");
				}
			}
		}
		#endregion Description

		#region ExpansionIndicatorVisibility

		/// <summary>
		/// Determines visibility of the expansion indicator on the record.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns the explicitly set value if there is one. To reset the explicit value use <see cref="ResetExpansionIndicatorVisibility"/> method. 
		/// Otherwise the value is resolved based on the record type, the field layout settings and the record's content.
		/// </para>
		/// </remarks>
		/// <seealso cref="ResetExpansionIndicatorVisibility"/>
		public Visibility ExpansionIndicatorVisibility
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;

				if (dp is DataPresenterReportControl && !dp.IsTreeView )
					return Visibility.Collapsed;

				Visibility? expansionIndicatorVisibility = null;

				if ( !this.CanExpand )
				{
					expansionIndicatorVisibility = Visibility.Collapsed;
				}
				else if ( this is GroupByRecord ) 
				{
					if ( this._explicitExpansionIndicatorVisibility.HasValue ) 
					{
						expansionIndicatorVisibility = this._explicitExpansionIndicatorVisibility.Value;
					}
					else 
					{
						expansionIndicatorVisibility = this.FieldLayout.GroupByExpansionIndicatorVisibilityResolved;

						if ( expansionIndicatorVisibility.Value == Visibility.Collapsed && this.ParentRecord is GroupByRecord )
							expansionIndicatorVisibility = Visibility.Hidden;
					}
				}
				else 
				{
					if ( this._explicitExpansionIndicatorVisibility.HasValue ) 
						expansionIndicatorVisibility = this._explicitExpansionIndicatorVisibility.Value;

					// An expandable field record that is always expanded never shows an indicator.
					if (!expansionIndicatorVisibility.HasValue &&
						this is ExpandableFieldRecord && ((ExpandableFieldRecord)this).IsExpandedAlways)
					{
						expansionIndicatorVisibility = Visibility.Collapsed;
					}

					DataRecord record = this as DataRecord;
					ExpandableFieldRecord expFieldRecord = this as ExpandableFieldRecord;

					bool isADataItem = record != null && record.IsAddRecord ||
						( this is SummaryRecord ) || ( this is FilterRecord );

					bool parentIsAFieldLayout = this.ParentCollection.RecordsType == RecordType.DataRecord;

					ExpansionIndicatorDisplayMode expansionIndicatorDisplayMode = ExpansionIndicatorDisplayMode.Default;

					if ( !expansionIndicatorVisibility.HasValue 
						&& ( parentIsAFieldLayout || expFieldRecord != null ) )
					{
						expansionIndicatorDisplayMode = this.FieldLayout.ExpansionIndicatorDisplayModeResolved;

						switch ( expansionIndicatorDisplayMode )
						{
							case ( ExpansionIndicatorDisplayMode.CheckOnDisplay ):
							{
								break;
							}

							case ( ExpansionIndicatorDisplayMode.Always ):
							{
								expansionIndicatorVisibility = Visibility.Visible;
								break;
							}

							case ( ExpansionIndicatorDisplayMode.Never ):
							{
								expansionIndicatorVisibility = Visibility.Collapsed;
								break;
							}
						}
					}

					if ( !expansionIndicatorVisibility.HasValue &&
						( parentIsAFieldLayout || expFieldRecord != null ))
					{
						if ( parentIsAFieldLayout )
						{
							if ( !dp.IsNestedDataDisplayEnabled ||
								0 == this.FieldLayout.Fields.NotCollapsedExpandableFieldsCount )
							{
								// Without expandable fields or nested data display there is nothing
								// to expand so there is no need to examine the content.
								expansionIndicatorVisibility = Visibility.Collapsed;
							}
						}

						if ( !expansionIndicatorVisibility.HasValue )
						{
							if ( isADataItem )
							{
								expansionIndicatorVisibility = Visibility.Hidden;
							}
							else if ( expansionIndicatorDisplayMode == ExpansionIndicatorDisplayMode.CheckOnDisplay ||
								this.IsExpanded == true )
							{
								expansionIndicatorVisibility = this.GetExpansionIndicatorVisibilityBasedOnContent();
							}
							else
							{
								expansionIndicatorVisibility = Visibility.Visible;
							}
						}
					}

					if ( isADataItem && expansionIndicatorVisibility != Visibility.Collapsed )
						expansionIndicatorVisibility = Visibility.Hidden;
				}

				if ( !expansionIndicatorVisibility.HasValue )
					expansionIndicatorVisibility = Visibility.Visible;

				// In a tree view a collapsed indicator is made hidden so that the record
				// is indented to leave room for the indicator.
				if ( expansionIndicatorVisibility == Visibility.Collapsed
					&& dp.IsTreeView && this is DataRecord )
				{
					expansionIndicatorVisibility = Visibility.Hidden;
				}

				if (expansionIndicatorVisibility.Value != _expansionIndicatorVisibilityLastReturned)
				{
					_expansionIndicatorVisibilityLastReturned = expansionIndicatorVisibility.Value;
					this.RaisePropertyChangedEvent("ExpansionIndicatorVisibility");
				}

				return expansionIndicatorVisibility.Value;
			}
			set
			{
				if ( !this._explicitExpansionIndicatorVisibility.HasValue || this._explicitExpansionIndicatorVisibility.Value != value )
				{
					this._explicitExpansionIndicatorVisibility = value;

					this.RaisePropertyChangedEvent( "ExpansionIndicatorVisibility" );
				}
			}
		}
		#endregion ExpansionIndicatorVisibility

		#region FieldLayout

		/// <summary>
		/// The <see cref="FieldLayout"/> owning this <see cref="Record"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
		}
		#endregion FieldLayout

		#region FixedLocation

		/// <summary>
		/// Returns or sets a value that determines whether the record is to be fixed at the top or the bottom of 
		/// the visible scrolling area.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when the specified location is not allowed for the record.
		/// </exception>
		/// <seealso cref="IsFixed"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public FixedRecordLocation FixedLocation
		{
			get
			{
				return this._fixedLocation;
			}
			set
			{
				if (this._fixedLocation != value)
				{
					if (false == this.IsFixedLocationAllowed(value)) 
					{
						throw new InvalidOperationException( DataPresenterBase.GetString("LE_InvalidOperationException_14", this.ToString() ) );
					}

					// Notify the viewable records so they can update their special records.
					ViewableRecordCollection vrc = this._parentCollection != null ? this._parentCollection.ViewableRecords : null;

					this._fixedRecordLocationOverride = FixedRecordLocationInternal.Default;

					this._fixedLocation = value;

					if (null != vrc)
						vrc.OnFixedStatusChanged(this);

					this.RaisePropertyChangedEvent("IsFixed");
					this.RaisePropertyChangedEvent( "FixedLocation" );

					this.CheckFixedAndExpandedStates();
				}
			}
		}
		#endregion FixedLocation

		#region HasChildren

		/// <summary>
		/// Indicates whether or not a record is the parent of child records.
		/// </summary>
		public virtual bool HasChildren
		{
			get
			{
				return this.HasChildrenInternal;
			}
		}
		#endregion //HasChildren

		#region Index
		/// <summary>
		/// Position of the record relative to its containing collection.
		/// </summary>
		/// <seealso cref="Record.VisibleIndex"/>
		public int Index
		{
			get
			{
				if (_parentCollection == null)
					return -1;

				if (_index < 0 || _index >= _parentCollection.Count || _parentCollection[_index] != this)
				{
					if ( this._index < 0 && this.HasListeners
						&& null == this._parentCollectionVersionTracker
						)
					{
						this._parentCollectionVersionTracker = new Infragistics.Windows.Internal.PropertyValueTracker( this._parentCollection, "CollectionVersion", this.OnParentCollectionVersionChanged );
					}

					_index = _parentCollection.IndexOf(this);
				}

				return _index;
			}
		}

		#endregion //Index

		#region IsActive

		/// <summary>
		/// Determines if this is the active <see cref="Record"/>
		/// </summary>
		public bool IsActive
		{
			get
			{
				return this.DataPresenter.ActiveRecord == this;
			}
			set
			{
				bool oldValue = this.IsActive;

				if ( oldValue != value )
				{
					if ( value )
						this.DataPresenter.SetActiveRecord( this, false );
					else
						this.DataPresenter.SetActiveRecord( null, false );
				}
			}
		}
		#endregion // IsActive

		#region IsContainingCardCollapsed

		/// <summary>
		/// Gets or sets whether the card containing the record is collapsed. A null value indicates the default behavior.
		/// </summary>
		/// <seealso cref="IsContainingCardCollapsedResolved"/>
		public bool? IsContainingCardCollapsed
		{
			get { return _isContainingCardCollapsed; }
			set
			{
				if ( Nullable.Equals( _isContainingCardCollapsed, value ) )
					return;

				_isContainingCardCollapsed = value;

				this.RaisePropertyChangedEvent( "IsContainingCardCollapsed" );
				this.RaisePropertyChangedEvent( "IsContainingCardCollapsedResolved" );
			}
		}

		/// <summary>
		/// Returns whether the containing card is collapsed, resolving a null <see cref="IsContainingCardCollapsed"/> 
		/// from the current view's default.
		/// </summary>
		/// <seealso cref="IsContainingCardCollapsed"/>
		public bool IsContainingCardCollapsedResolved
		{
			get
			{
				if ( this._isContainingCardCollapsed.HasValue )
					return this._isContainingCardCollapsed.Value;

				return this.FieldLayout != null && this.FieldLayout.DataPresenter != null &&
					this.FieldLayout.DataPresenter.CurrentViewInternal != null &&
					this.FieldLayout.DataPresenter.CurrentViewInternal.DefaultShouldCollapseCards;
			}
		}
		#endregion //IsContainingCardCollapsed	
    
		#region Enabled

		/// <summary>
		/// Use <see cref="IsEnabled"/> instead. Both properties refer to the same underlying property. This property is preserved for backward compatibility.
		/// </summary>
		/// <seealso cref="IsEnabled"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete( "Use IsEnabled property instead", false )]
        public bool Enabled
		{
			get
			{
				return this.IsEnabled;
			}
			set
			{
				this.IsEnabled = value;
			}
		}

		/// <summary>
		/// Determines whether the record's content is enabled.
		/// </summary>
		/// <seealso cref="IsEnabledResolved"/>
		public bool IsEnabled
		{
			get
			{
				return this._enabled;
			}
			set
			{
				if (this._enabled != value)
				{
					this._enabled = value;

					this.RaisePropertyChangedEvent("Enabled");
					this.RaisePropertyChangedEvent("IsEnabled");

                    this.RaisePropertyChangedEvent("IsEnabledResolved");
                }
			}
		}
		#endregion Enabled    
    
		#region IsEnabledResolved

		/// <summary>
		/// Returns whether the record is enabled, taking into account <see cref="IsEnabled"/> and whether the 
		/// record is filtered out with a disable filter action.
		/// </summary>
		/// <seealso cref="IsEnabled"/>
        public bool IsEnabledResolved
        {
            get 
            { 
                if (!this._enabled)
                    return false;

                if ((this._cachedFilterState & Record.FilterState.Disable) != 0 &&
                    (this._cachedFilterState & FilterState.FilteredOut) != 0)
                {
                    return false;
                }

                return true; 
            }
        }
		#endregion IsEnabledResolved

        #region IsExpanded

        /// <summary>
		/// Indicates whether or not a record is expanded.
		/// </summary>
		public virtual bool IsExpanded
		{
			get
			{
				return this._isExpanded && this.CanExpand;
			}
			set
			{
				this.ExpandCollapse(value, false);
			}
		}
		#endregion // IsExpanded

		#region IsFixed

		/// <summary>
		/// Indicates whether a record is fixed or scrolls with other records.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when the fixed status of the record cannot be changed.
		/// </exception>
		/// <seealso cref="FixedLocation"/>
		public bool IsFixed
		{
			get
			{
				bool? isFixed = null;

				if (false == this.DataPresenter.CurrentViewInternal.IsFixedRecordsSupported)
					isFixed = false;

				if (!isFixed.HasValue && this._fixedRecordLocationOverride != FixedRecordLocationInternal.Default)
				{
					isFixed = this._fixedRecordLocationOverride == FixedRecordLocationInternal.Top ||
						this._fixedRecordLocationOverride == FixedRecordLocationInternal.Bottom;
				}

				if (!isFixed.HasValue)
					isFixed = this._fixedLocation != FixedRecordLocation.Scrollable;

				if (this._isFixedLastReturned != isFixed.Value)
				{
					this._isFixedLastReturned = isFixed.Value;

					this.RaisePropertyChangedEvent( "IsFixed" );
				}

				return this._isFixedLastReturned;
			}
			set
			{
				if ( value == ( this._fixedLocation == FixedRecordLocation.Scrollable ) )
				{
					if ( !this.CanFixedStatusBeChanged )
						throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_14", this.ToString( ) ) );

					if (null != this._fieldLayout)
					{
						FixedRecordLocation newLocation = FixedRecordLocation.Scrollable;

						if (value)
						{
							if (AllowRecordFixing.Bottom == this._fieldLayout.AllowRecordFixingResolved)
								newLocation = FixedRecordLocation.FixedToBottom;
							else
								newLocation = FixedRecordLocation.FixedToTop;
						}

						this.FixedLocation = newLocation;
					}
				}
			}
		}
		#endregion IsFixed

		#region IsSelected

		/// <summary>
		/// Determines if the item is selected
		/// </summary>
		public bool IsSelected
		{
			get { return this._selected; }
			set
			{
				if (this._selected != value)
				{
					DataPresenterBase dp = this.DataPresenter;
					if (dp == null)
						return;

					FieldLayout fl = this.FieldLayout;
					if (fl == null)
						return;

					// The record is selected regardless of the multi-select modifier key, so use
					// the selection strategy of the item to decide whether only one item can be selected.
					bool selectSingleRecord = true;

					SelectionStrategyBase selectionStrategy = fl.GetSelectionStrategyForItem(this);
					if ( null != selectionStrategy )
						selectSingleRecord = selectionStrategy.IsSingleSelect;
					

					if ( !dp.ClearSelectedCells( ) )
						return;

					bool pivotChanged = dp.InternalSelectItem( this, selectSingleRecord, value );
					if ( pivotChanged && dp.SelectedItems.Records.Count == 1 )
						( dp as Infragistics.Windows.Selection.ISelectionHost ).SetPivotItem( this, false );
				}
			}
		}

		#endregion IsSelected

		#region NestingDepth

		/// <summary>
		/// Returns the depth of nesting for the record. This is the same as the number of ancestors this record has.
		/// The highest level records start at 0 and ascend with each level of child records.
		/// </summary>
		public int NestingDepth
		{
			get
			{
				int depth = 0;

				for(Record parent = this.ParentRecord; parent != null; parent = parent.ParentRecord)
					depth++;

				return depth;
			}
		}
		#endregion NestingDepth

		#region ParentDataRecord

		/// <summary>
		/// Gets the immediate parent <see cref="DataRecord"/> for the <see cref="Record"/>. If there is no parent <see cref="DataRecord"/> it returns null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public DataRecord ParentDataRecord
		{
			get 
			{
				return this._parentCollection.ParentDataRecord;
			}
		}
		#endregion ParentDataRecord

		#region ParentRecord

		/// <summary>
		/// Gets the immediate parent <see cref="Record"/> for the <see cref="Record"/>. If there is no parent <see cref="Record"/> it returns null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public Record ParentRecord
		{
			get 
			{
				return this._parentCollection.ParentRecord; 
			}
		}
		#endregion ParentRecord

		#region ParentCollection

		/// <summary>
		/// Gets the <see cref="RecordCollectionBase"/> object containing this <see cref="Record"/>.
		/// </summary>
		public RecordCollectionBase ParentCollection
		{
			get { return this._parentCollection; }
		}
		#endregion ParentCollection

		#region ShouldCollapseEmptyCells

		/// <summary>
		/// Gets or sets whether empty cells are collapsed or visible. A null value means the layout is controlled automatically.
		/// </summary>
		/// <seealso cref="ShouldCollapseEmptyCellsResolved"/>
		public bool? ShouldCollapseEmptyCells
		{
			get { return this._shouldCollapseEmptyCells;  }
			set
			{
				if ( Nullable.Equals( value, this._shouldCollapseEmptyCells ) )
					return;

				this._shouldCollapseEmptyCells = value;

				this.RaisePropertyChangedEvent( "ShouldCollapseEmptyCells" );
				this.RaisePropertyChangedEvent( "ShouldCollapseEmptyCellsResolved" );

				this.BumpCellLayoutVersion();
			}
		}

		/// <summary>
		/// Returns the resolved value of the <see cref="ShouldCollapseEmptyCells"/> property.
		/// </summary>
		/// <seealso cref="ShouldCollapseEmptyCells"/>
		public virtual bool ShouldCollapseEmptyCellsResolved
		{
			get 
			{
				return false;
			}
		}
		#endregion //ShouldCollapseEmptyCells

		#region Tag

		/// <summary>
		/// Any value you want associated with the record.
		/// </summary>
		public object Tag
		{
			get { return this._tag; }
			set
			{
				if (this._tag != value)
				{
					this._tag = value;

					this.RaisePropertyChangedEvent("Tag");
				}
			}
		}
		#endregion Tag

		#region TopLevelGroup

		/// <summary>
		/// Indicates the top level group by record this record belongs to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public GroupByRecord TopLevelGroup
		{
			get
			{
				Record parentRecord = this.ParentRecord;

				if (parentRecord == null)
					return this as GroupByRecord;

				if (parentRecord is GroupByRecord)
					return parentRecord.TopLevelGroup;

				return this as GroupByRecord;
			}
		}
		#endregion TopLevelGroup

		#region UltimateParentRecord

		/// <summary>
		/// Returns the top most ancestor of the record, or the record itself if it has no parent. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Record UltimateParentRecord
		{
			get
			{ 
				Record parent = this.ParentRecord;

				if (parent != null)
					return parent.UltimateParentRecord;

				return this;
			}
		}

		#endregion

		#region ViewableChildRecords

		/// <summary>
		/// A <see cref="ViewableRecordCollection"/> referencing the child <see cref="Record"/> objects in the 
		/// container. If there are no Child <see cref="Record"/> objects, null is returned.
		/// </summary>
		public ViewableRecordCollection ViewableChildRecords
		{
			get 
			{
				RecordCollectionBase collection = this.ChildRecordsInternal;

				if (collection != null)
					return collection.ViewableRecords;

				return null;
			}
		}
		#endregion ViewableChildRecords

		#region Visibility

		/// <summary>
		/// Determines the visibility of the <see cref="Record"/>.
		/// </summary>
		/// <seealso cref="VisibilityResolved"/>
		public Visibility Visibility
		{
			get { return this._visibility; }
			set
			{
				if ( this._visibility != value )
				{
					this.ChangeVisibilityHelper( value, default( FilterState? ) );
				}
			}
		}

		/// <summary>
		/// Determines the resolved visibility of the record after considering record filtering.
		/// </summary>
		/// <seealso cref="Visibility"/>
		public virtual Visibility VisibilityResolved
		{
			get 
			{
				return this.GetVisibilityResolved(true);
					
			}
		}
		#endregion Visibility 

		#region VisibleIndex

		/// <summary>
		/// Index of the <see cref="Record"/> within the viewable records of its containing collection.
		/// </summary>
		/// <seealso cref="Record.Index"/>
		public int VisibleIndex
		{
			get
			{
				ViewableRecordCollection vrc = null != _parentCollection ? _parentCollection.ViewableRecords : null;

				if ( null == vrc )
					return -1;

				return vrc.IndexOf( this );
			}
		}
		#endregion VisibleIndex
		#endregion Public Properties

		#region Public Methods

		#region IsAncestorOf

		/// <summary>
		/// Returns whether this record is an ancestor of the specified record. 
		/// </summary>
		/// <param name="record">The <see cref="Record"/> object which may be a descendant of this record.</param>
		/// <returns>True if this record is in the parent chain of the specified record.</returns>
		public bool IsAncestorOf( Record record )
		{
			if ( record == this )
				return false;

			while( record != null )
			{
				Record rec = record.ParentRecord;

				if ( rec == this )
					return true;

				record = rec;
			}

			return false;
		}
		#endregion IsAncestorOf

		#region RefreshSortPosition

		/// <summary>
		/// Evaluates if the record needs to be moved to a new position in the list based on
		/// the sort settings and then does so if necessary.
		/// </summary>
		public virtual void RefreshSortPosition()
		{
			RecordCollectionBase oldCollection = this.ParentCollection;
			RecordManager manager = null == oldCollection ? null : oldCollection.ParentRecordManager;

			if ( null == manager || manager.IsInReset )
				return;

			GroupByRecord oldParentGBR = this.ParentRecord as GroupByRecord;
			if ( null != oldParentGBR )
			{
				// Move the record into the matching group if it no longer belongs to its current one.
				if ( this is DataRecord && ! oldParentGBR.DoesRecordMatchGroup( (DataRecord)this ) )
				{
					oldParentGBR.ChildRecords.ViewableRecords.RemoveRecord( this, true );
					manager.Groups.ViewableRecords.InsertDataRecordInGroupBySlot( (DataRecord)this );
				}

				oldParentGBR = this.ParentRecord as GroupByRecord;
			}

			ViewableRecordCollection parentsViewableRecords = this.ParentCollection.ViewableRecords;
			if ( null != parentsViewableRecords )
				parentsViewableRecords.OnRecordRefreshSortPosition( this );

			RecordCollectionBase newCollection = this.ParentCollection;

			if ( newCollection != oldCollection )
			{
				RecordManager.DirtySummaryResults( null, null, oldCollection, null );
				RecordManager.DirtySummaryResults( null, null, newCollection, null );
			}
		}
		#endregion // RefreshSortPosition	
    
		#region ResetExpansionIndicatorVisibility

		/// <summary>
		/// Removes any explicit setting for the <see cref="ExpansionIndicatorVisibility"/> to return it to its default resolution.
		/// </summary>
		/// <seealso cref="ExpansionIndicatorVisibility"/>
		public void ResetExpansionIndicatorVisibility()
		{
			if ( this._explicitExpansionIndicatorVisibility.HasValue )
			{
				Visibility oldValue = this._explicitExpansionIndicatorVisibility.Value;
				this._explicitExpansionIndicatorVisibility = null;

				if ( oldValue != this.ExpansionIndicatorVisibility )
					this.RaisePropertyChangedEvent( "ExpansionIndicatorVisibility" );
			}
		}
		#endregion // ResetExpansionIndicatorVisibility
		#endregion Public Methods

		#region Internal Properties

		#region AreChildrenAfterParent

		/// <summary>
		/// Indicates whether the child records are displayed below the parent.
		/// </summary>
		internal bool AreChildrenAfterParent
		{
			get { return this.FieldLayout.ChildRecordsDisplayOrderResolved == ChildRecordsDisplayOrder.AfterParent; }
		}
		#endregion AreChildrenAfterParent

		#region AssociatedField

		/// <summary>
		/// Returns the field that the record is associated with. Returns null for non-field based records.
		/// </summary>
		internal virtual Field AssociatedField
		{
			get { return null; }
		}
		#endregion AssociatedField

		#region AssociatedRecordPresenter

		internal RecordPresenter AssociatedRecordPresenter
		{
			get 
			{
				if ( this._associatedRecordPresenter == null )
					return null;

				RecordPresenter rp = CoreUtilities.GetWeakReferenceTargetSafe( this._associatedRecordPresenter ) as RecordPresenter;

				if ( rp == null || rp.Record != this )
				{
					this._associatedRecordPresenter = null;
					this.OnAssociatedRecordPresenterChanged( );
					return null;
				}

				return rp;
			}
			set
			{
				RecordPresenter rpOld = this.AssociatedRecordPresenter;

				if ( value != rpOld )
				{
					if ( value != null )
					{
						Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer recordPeer = this.AutomationPeer;

						if ( recordPeer != null )
						{
							System.Windows.Automation.Peers.AutomationPeer ap = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement( value );

							if ( ap != null )
								ap.EventsSource = recordPeer;
						}
					}

					if ( value == null )
						this._associatedRecordPresenter = null;
					else
						this._associatedRecordPresenter = value.WeakRef;

					this.OnAssociatedRecordPresenterChanged();
				}
			}
		}
		#endregion AssociatedRecordPresenter

		#region AutomationPeer

		internal Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer AutomationPeer
		{
			get
			{
				if ( this._automationPeer == null )
					return null;
				else
					return CoreUtilities.GetWeakReferenceTargetSafe( this._automationPeer ) as Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer;
			}
		}
		#endregion AutomationPeer

		#region CanDelete

		internal virtual bool CanDelete
		{
			get
			{
				return false;
			}
		}
		#endregion CanDelete

		#region CanExpand

		internal bool CanExpand
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;

				if (dp == null || (this is DataRecord && !dp.IsNestedDataDisplayEnabled))
				{
					return false;
				}

				ViewBase view = dp.CurrentViewInternal;

				return view != null && view.SupportedDataDisplayMode != DataDisplayMode.None;
			}
		}
		#endregion CanExpand

		#region CanFixedStatusBeChanged

		internal virtual bool CanFixedStatusBeChanged 
		{
			get { return true; }
		}
		#endregion // CanFixedStatusBeChanged

		#region ChildRecordsIfNeeded

		/// <summary>
		/// Just like <see cref="ChildRecordsInternal"/> except the derived classes
		/// can decide when they want to lazy create the records.
		/// </summary>
		internal virtual RecordCollectionBase ChildRecordsIfNeeded
		{
			get
			{
				return ChildRecordsInternal;
			}
		}
		#endregion // ChildRecordsIfNeeded

		#region FarOffset

		/// <summary>
		/// Indicates the far offset of the record.
		/// </summary>
		internal double FarOffset
		{
			get
			{
				return this._fieldLayout.TemplateDataRecordCache.GetRecordOffset( this, false );
			}
		}
		#endregion FarOffset

		#region FixedRecordLocationOverride

		internal FixedRecordLocationInternal FixedRecordLocationOverride
		{
			get { return this._fixedRecordLocationOverride; }
			set { this._fixedRecordLocationOverride = value; }
		}
		#endregion FixedRecordLocationOverride

		#region HasVisibleChildren

		internal virtual bool HasVisibleChildren 
		{
			get 
			{
				if ( this.IsExpanded == false )
					return false;

				ViewableRecordCollection vc = this.ViewableChildRecordsIfNeeded;

				if ( vc == null )
					return false;

				return vc.Count > 0;
			}
		}

		/// <summary>
		/// Determines if the record has any visible child data.
		/// </summary>
		internal virtual bool HasChildData
		{
			get
			{
				return this.HasVisibleChildren;
			}
		}
		#endregion HasVisibleChildren

		#region HasCollapsedAncestor
		internal bool HasCollapsedAncestor
		{
			get
			{
				Record parent = this.ParentRecord;

				while (parent != null)
				{
					if (parent.IsExpanded == false)
						return true;

					parent = parent.ParentRecord;
				}

				return false;
			}
		}

		#endregion HasCollapsedAncestor

		#region HasFilterCriteriaBeenApplied
		/// <summary>
		/// Gets a value indicating whether filter criteria has been applied
		/// to the record.
		/// </summary>
		internal bool HasFilterCriteriaBeenApplied
		{
			get
			{
				return ( this._cachedFilterState & ( FilterState.FilteredIn | FilterState.FilteredOut ) ) != 0;
			}
		}		
		#endregion HasFilterCriteriaBeenApplied
    
		#region IsAncestorChainExpanded

		internal bool IsAncestorChainExpanded
		{
			get
			{
				Record parent = this.ParentRecord;
				return null == parent || parent.IsExpanded && parent.IsAncestorChainExpanded;
			}
		}
		#endregion // IsAncestorChainExpanded

		#region InternalIsFilteredOut

		internal bool InternalIsFilteredOut_NoVerify
		{
			get { return this.InternalIsFilteredOutHelper( false ); }
		}

		internal bool InternalIsFilteredOut_Verify
		{
			get { return this.InternalIsFilteredOutHelper( true ); }
		}

		internal bool? InternalIsFilteredOutNullable_NoVerify
		{
			get { return this.InternalIsFilteredOutNullableHelper( false ); }
		}

		internal bool? InternalIsFilteredOutNullable_Verify
		{
			get { return this.InternalIsFilteredOutNullableHelper( true ); }
		}
		#endregion InternalIsFilteredOut

		#region IsActivatable

		/// <summary>
		/// Indicates whether the record can be activated via navigation. Can be overridden in a derived class.
		/// </summary>
		protected internal virtual bool IsActivatable
		{
			get { return this.IsEnabledResolved && this.VisibilityResolved == Visibility.Visible; }
		}
		#endregion IsActivatable

		#region IsDataRecord

		/// <summary>
		/// Indicates whether or not the record is a DataRecord. 
		/// </summary>
		public virtual bool IsDataRecord
		{
			get { return false; }
		}
		#endregion IsDataRecord

		#region IsFirstVisibleSibling
		internal bool IsFirstVisibleSibling
		{
			get
			{
				ViewableRecordCollection vrc = this.RecordManager.ViewableRecords;

				if (vrc == null)
					return false;

				int index = vrc.IndexOf(this);

				return index == vrc.CountOfSpecialRecordsOnTop;
			}
		}
		#endregion IsFirstVisibleSibling

		#region IsIndexValid

		internal virtual bool IsIndexValid 
		{
			get { return this.IsSpecialRecord || this.Index >= 0; }
		}
		#endregion IsIndexValid

		#region IsLastVisibleSibling
		internal bool IsLastVisibleSibling
		{
			get
			{
				ViewableRecordCollection vrc = this.RecordManager.ViewableRecords;

				if (vrc == null)
					return false;

				int index = vrc.IndexOf(this);

				return index + 1 >= vrc.CountOfNonSpecialRecords + vrc.CountOfSpecialRecordsOnTop;
			}
		}
		#endregion IsLastVisibleSibling

		#region IsOnTopWhenFixed
		internal virtual bool IsOnTopWhenFixed
		{
			get
			{
				if (FixedRecordLocationInternal.Top == this._fixedRecordLocationOverride)
					return true;

				if (FixedRecordLocationInternal.Bottom == this._fixedRecordLocationOverride)
					return false;

				DataRecord dataRecord = this as DataRecord;
				if (dataRecord != null)
				{
					if ( dataRecord.IsAddRecord )
					{
						return true;
					}

					switch (this._fixedLocation)
					{
						case FixedRecordLocation.FixedToTop:
							return true;
						case FixedRecordLocation.FixedToBottom:
							return false;
						default:
							if (null != this._fieldLayout)
							{
								if (AllowRecordFixing.Bottom == this._fieldLayout.AllowRecordFixingResolved)
									return false;
							}
							break;
					}
				}

				return true;
			}
		}
		#endregion // IsOnTopWhenFixed

		#region IsSelectable

		/// <summary>
		/// Determines whether the record can participate in selection.
		/// </summary>
		protected internal virtual bool IsSelectable
		{
			get
			{
				SelectionStrategyBase strategy = this.SelectionStrategyDefault;
				if ( null == strategy || strategy is SelectionStrategyNone )
					return false;

				if ( !this.IsEnabledResolved )
					return false;

				return true;
			}
		}
		#endregion IsSelectable

		#region IsSpecialRecord

		/// <summary>
		/// Allows determination if the record is a special record such as a filter record or summary record.
		/// </summary>
		public virtual bool IsSpecialRecord
		{
			get { return false; }
		}
		#endregion IsSpecialRecord

		#region IsStillValid

		/// <summary>
		/// Determines if the Record is still valid (still assigned to a RecordCollectionBase).
		/// </summary>
		internal virtual bool IsStillValid
		{
			get
			{
				if ( this.IsIndexValid == false )
					return false;

				Record parent = this.ParentRecord;
				if ( parent != null )
					return parent.IsStillValid;

				DataPresenterBase dp = this.DataPresenter;

				if ( dp == null )
					return false;

				RecordCollectionBase recs = this.ParentCollection;

				if ( recs == null )
					return false;

				if ( recs.ParentRecordManager != dp.RecordManager )
					return false;

				return true;
			}
		}
		#endregion IsStillValid

		#region IsTemplateDataRecord

		internal virtual bool IsTemplateDataRecord
		{
			get { return false; }
		}
		#endregion // IsTemplateDataRecord

		#region LastLayoutExtent

		internal double LastLayoutExtent 
		{
			get
			{
				if ( null == _fieldLayout || _fieldLayout.LayoutItemVersion != _lastLayoutExtentVersion )
					return 0;

				return _lastLayoutExtent;
			}
			set
			{
				if ( null != _fieldLayout )
					_lastLayoutExtentVersion = _fieldLayout.LayoutItemVersion;

				_lastLayoutExtent = value;
			}
		}
		#endregion 

		#region NestedContent

		internal FrameworkElement NestedContent
		{
			get
			{
				return null;
			}
		}
		#endregion NestedContent

		#region NestingDepthOfDataRcds

		internal virtual int NestingDepthOfDataRcds
		{
			get
			{
				DataRecord parentDataRecord = this.ParentDataRecord;
				if ( null != parentDataRecord )
					return parentDataRecord.NestingDepthOfDataRcds + 1;

				return 0;
			}
		}
		#endregion // NestingDepthOfDataRcds

		#region NestingDepthOfGroupByRcds

		internal int NestingDepthOfGroupByRcds
		{
			get
			{
				GroupByRecord gbPar = this.ParentRecord as GroupByRecord;

				if (null != gbPar)
					return gbPar.NestingDepthOfGroupByRcds + 1;

				return 0;
			}
		}
		#endregion NestingDepthOfGroupByRcds

		#region OccupiesScrollPosition

		internal virtual bool OccupiesScrollPosition 
		{
			get { return true; }
		}
		#endregion OccupiesScrollPosition

		#region OverallScrollPosition

		internal int OverallScrollPosition
		{
			get
			{
				bool isRecordHidden = false;

				return GetOverallScrollPosition( false, ref isRecordHidden );
			}
		}
		#endregion OverallScrollPosition

		#region OverallSelectionPosition

		internal long OverallSelectionPosition
		{
			get
			{
				long position = this.OverallScrollPosition;

				if ( position < 0 )
				{
					Record parent = this.ParentRecord;

					if ( null != parent )
						position = 1 + parent.OverallSelectionPosition;
				}
				else
				{
					position = position << 32;
				}

				return position + this.Index;
			}
		}
		#endregion // OverallSelectionPosition

		#region ParentRecordList

		internal RecordListControl ParentRecordList
		{
			get
			{
				RecordListControl rlc = null;

				if ( null != this.ParentCollection )
				{
					rlc = this.ParentCollection.LastRecordList;

					// Try getting the record list from the viewable records too.
					if ( null == rlc && null != this.ParentCollection.ParentRecordManager )
					{
						if ( null != this.ParentCollection.ParentRecordManager.ViewableRecords )
						{
							rlc = this.ParentCollection.ParentRecordManager.ViewableRecords.LastRecordList;
						}
					}
				}

				return rlc;
			}
		}
		#endregion // ParentRecordList

		#region RecordForLayoutCalculations
		// Derived header records return the underlying record so that its dimensions are used.
		internal virtual Record RecordForLayoutCalculations
		{
			get
			{
				return this;
			}
		}
		#endregion //RecordForLayoutCalculations

		#region RecordManager

		/// <summary>
		/// The RecordManager to which the record belongs.
		/// </summary>
		public RecordManager RecordManager
		{
			get
			{
				RecordCollectionBase collection = this._parentCollection;

				return null == collection ? null : collection.ParentRecordManager;
			}
		}

		#region NestingDepth
		/// <summary>
		/// Returns the depth of the record's RecordManager
		/// </summary>
		internal int RecordManagerNestingDepth
		{
			get
			{
				RecordManager recordManager = RecordManager;
				if ( null == recordManager )
					return -1;
				return recordManager.NestingDepth;
			}
		}
		#endregion 
		#endregion

		#region SelectionStrategyDefault

		internal SelectionStrategyBase SelectionStrategyDefault
		{
			get
			{
				if ( null == this._fieldLayout )
					return new SelectionStrategyNone( this.DataPresenter );

				return this._fieldLayout.GetSelectionStrategyForItem( this );
			}
		}
		#endregion // SelectionStrategyDefault

		#region ScrollCountInternal

		/// <summary>
		/// This should be called internally to calculate the scroll count of the record.
		/// </summary>
		internal int ScrollCountInternal
		{
			get
			{
				// special records don't participate in scrolling - they are placed at the top or bottom
				if (this.IsSpecialRecord)
					return 0;

				if (this.VisibilityResolved == Visibility.Collapsed)
					return 0;

				int count = 0;
				bool occupiesScrollPos = this.OccupiesScrollPosition;

				if (occupiesScrollPos)
					count++;

				if (this.IsExpanded && this.HasChildrenInternal)
				{
					ViewableRecordCollection vrc = this.ViewableChildRecordsIfNeeded;

					if (null != vrc)
						count += vrc.ScrollCount;
				}

				return count;
			}
		}
		#endregion ScrollCountInternal

		#region SeparatorVisibility
		/// <summary>
		/// Determines if the separator is visible after the record.
		/// </summary>
		internal RecordSeparatorVisibility SeparatorVisibility
		{
			get { return this._separatorVisibility; }
			set
			{
				if ( this._separatorVisibility != value )
				{
					this._separatorVisibility = value;

					this.RaisePropertyChangedEvent( "SeparatorVisibility" );
				}
			}
		}
		#endregion //SeparatorVisibility    

		#region TopLevelDataRecord
		internal DataRecord TopLevelDataRecord
		{
			get
			{
				DataRecord dataRecord = ParentDataRecord;

				if (dataRecord != null)
					return dataRecord.TopLevelDataRecord;

				return this as DataRecord;
			}
		}
		#endregion TopLevelDataRecord

		#region TopLevelGroupByFieldRecord
		internal GroupByRecord TopLevelGroupByFieldRecord
		{
			get
			{
				Record parent = this.ParentRecord;
				if ( parent == null )
				{
					if (this.RecordType == RecordType.GroupByField)
						return this as GroupByRecord;
					return null;
				}
					
				if (parent.RecordType == RecordType.GroupByField)
					return parent.TopLevelGroupByFieldRecord;

				if (this.RecordType == RecordType.GroupByField)
					return this as GroupByRecord;
				return null;
			}
		}
		#endregion TopLevelGroupByFieldRecord

		#region ViewableChildRecordScrollCount
		/// <summary>
		/// Count of scrollable viewable child records.
		/// </summary>
		internal int ViewableChildRecordScrollCount
		{
			get
			{
				ViewableRecordCollection vrc = this.ViewableChildRecordsIfNeeded;
				return null != vrc ? vrc.ScrollCount : 0;
			}
		}
		#endregion 

		#region ViewableChildRecordsInternal

		/// <summary>
		/// Returns the viewable child records if the child records are available.
		/// </summary>
		internal virtual ViewableRecordCollection ViewableChildRecordsIfNeeded
		{
			get
			{
				RecordCollectionBase collection = this.ChildRecordsIfNeeded;				

				if( null != collection )
				{
					return collection.ViewableRecords;
				}

				return null;
			}
		}
		#endregion ViewableChildRecordsInternal

		#region VisibilityResolved_NoFiltering

		internal Visibility VisibilityResolved_NoFiltering
		{
			get { return _visibility; }
		}
		#endregion 

		#endregion Internal Properties

		#region Internal Methods

		#region BumpCellLayoutVersion
			
		internal void BumpCellLayoutVersion( )
		{
			// Only raise the notification when the record has had a presenter; raising it otherwise
			// would needlessly keep the record alive through the weak event manager.
			if ( null != this._associatedRecordPresenter )
				this.RaisePropertyChangedEvent( "CellLayoutVersion" );
		}
		#endregion // BumpCellLayoutVersion

		#region CalculateExtraOffsetInGroupBy

		/// <summary>
		/// For grouping the offset has to be adjusted since the data items are indented down a level.
		/// </summary>
		internal double CalculateExtraOffsetInGroupBy( bool isHeader )
		{
			HeaderRecord hr = this as HeaderRecord;

			if ( null != hr )
			{
				Record rcd = this.RecordForLayoutCalculations;

				if ( null != rcd && rcd != this )
					return rcd.CalculateExtraOffsetInGroupBy( isHeader );

				return 0;
			}

			if ( _fieldLayout.HasGroupBySortFields )
			{
				DataPresenterBase dp = this.DataPresenter;
				if ( null == dp )
					return 0;

				if ( dp.IsReportControl )
				{
					TabularReportView trv = dp.CurrentViewInternal as TabularReportView;
					if ( null == trv )
						return 0;

					double indentation = trv.LevelIndentation;
					return indentation * Math.Max( _fieldLayout.SortedFields.CountOfGroupByFields - this.NestingDepthOfGroupByRcds, 0 );
				}

				GroupByRecord gbPar = this.ParentRecord as GroupByRecord;
				RecordManager rm = this.RecordManager;
				bool wasGBRMissingNow = false;

				if ( null == gbPar )
				{
					// Records without a group-by parent use the root-level group-by record
					// to calculate the offset.
					if ( this is FilterRecord || this is SummaryRecord || this is GroupByRecord )
					{
						if ( null != rm && 0 < rm.Groups.Count )
						{
							gbPar = rm.Groups[0];
							wasGBRMissingNow = true;
						}
					}
				}

				if ( null == gbPar )
					return 0;
				
				double offset = _fieldLayout.TemplateDataRecordCache.GetRecordOffset( gbPar, true );
				
				int numLevels = _fieldLayout.SortedFields.CountOfGroupByFields;
				if ( rm != null && rm.HasGroups && rm.Groups[0].RecordType == RecordType.GroupByFieldLayout )
					numLevels++;

				if (!wasGBRMissingNow)
					numLevels = Math.Max(0, numLevels - this.NestingDepthOfGroupByRcds);

				double extra = numLevels * offset;

				if ( numLevels > 0 && _fieldLayout.GroupByExpansionIndicatorVisibilityResolved == Visibility.Collapsed )
					extra -= offset;

				// Adjust for horizontal nested record chrome.
				// 
				extra += numLevels * _fieldLayout.TemplateDataRecordCache.GetNestedContentChrome( gbPar, true );
				
				if ( null != rm && rm.Sorted.Count > 0 && ! isHeader )
				{
					Record firstSortChild = rm.Sorted[ 0 ];

					if ( firstSortChild.ExpansionIndicatorVisibility == Visibility.Collapsed )
					{
						// If the first record doesn't have an expansion indicator then reduce the offset
						// by the size of the expansion indicator.
						if ( _fieldLayout.IsHorizontal )
							extra -= _fieldLayout.ExpansionIndicatorSize.Height;
						else
							extra -= _fieldLayout.ExpansionIndicatorSize.Width;
					}
				}
				
				return extra;
			}
			else
				return 0;
		}
		#endregion CalculateExtraOffsetInGroupBy

		#region CalculateFlatViewIndent
		internal double CalculateFlatViewIndent()
		{
			HeaderRecord hr = this as HeaderRecord;

			if (null != hr)
			{
				Record rcd = this.RecordForLayoutCalculations;

				if (null != rcd && rcd != this)
					return rcd.CalculateFlatViewIndent();

				return 0;
			}

			Record parentRecord = this.ParentRecord;
			if (parentRecord == null)
				return 0;

			double indentation = double.NaN;
			switch (parentRecord.RecordType)
			{
				case RecordType.DataRecord:
					indentation = parentRecord.FieldLayout.DataRecordChildIndentResolved;
					break;
				case RecordType.ExpandableFieldRecord:
					indentation = parentRecord.FieldLayout.ExpandableFieldRecordChildIndentResolved;
					break;
				case RecordType.GroupByField:
					indentation = parentRecord.FieldLayout.GroupByRecordChildIndentResolved;
					break;
			}

			if (double.IsNaN(indentation))
			{
				indentation = 0;
				indentation += parentRecord.FieldLayout.TemplateDataRecordCache.GetNestedContentChrome(parentRecord, true);

				FieldLayout flPar = parentRecord.FieldLayout;
				if (parentRecord.ExpansionIndicatorVisibility != Visibility.Collapsed)
					indentation += flPar.IsHorizontal ? flPar.ExpansionIndicatorSize.Height : flPar.ExpansionIndicatorSize.Width;
			}

			indentation += parentRecord.CalculateFlatViewIndent();

			return indentation;
		}
		#endregion CalculateFlatViewIndent

		#region CalculateNestedRecordContentNearOffset

		internal double CalculateNestedRecordContentNearOffset()
		{
			Record rcd = this.RecordForLayoutCalculations;
			DataPresenterBase dp = rcd.DataPresenter;
			double offset = 0;

			while ( null != rcd )
			{
				FieldLayout fl = rcd.FieldLayout;

				double recordOffset = fl.TemplateDataRecordCache.GetRecordOffset( rcd, true );

				Size expImgSize = fl.ExpansionIndicatorSize;
				double expImgOffset = fl.IsHorizontal ? expImgSize.Height : expImgSize.Width;

				if ( recordOffset >= expImgOffset && rcd.ExpansionIndicatorVisibility == Visibility.Collapsed )
					recordOffset -= expImgOffset;

				if ( null != dp && dp.IsFlatView )
				{
					return recordOffset + this.CalculateFlatViewIndent();
				}

				offset += recordOffset;

				Record rcdPar = rcd.ParentRecord;
				if ( null != rcdPar )
					offset += rcdPar.FieldLayout.TemplateDataRecordCache.GetNestedContentChrome( rcdPar, true );

				rcd = rcdPar;
			}

			return offset;
		}
		#endregion //CalculateNestedRecordContentNearOffset

		#region ChangeVisibilityHelper

		internal void ChangeVisibilityHelper( Visibility? newVisibility, FilterState? newFilterState )
		{
			RecordCollectionBase coll = this.ParentCollection;

			ViewableRecordCollection vrc = coll.ViewableRecords;

			int oldIndex = -1;
			bool raiseCollectionNotifications = null != vrc && vrc.ShouldRaiseCollectionNotifications;

			Visibility oldVisibilityResolved = Visibility.Visible;

			if ( raiseCollectionNotifications && null != vrc )
			{
				oldVisibilityResolved = this.GetVisibilityResolved( false );
				if ( oldVisibilityResolved != Visibility.Collapsed )
					oldIndex = vrc.GetIndexOf( this, false );
			}

			if ( newVisibility != null )
				_visibility = newVisibility.Value;

			if ( newFilterState != null )
				_cachedFilterState = newFilterState.Value;

			this.DirtyScrollCount( );

			FieldLayout fl = this._fieldLayout;
			bool hasCalc = false;
			if (null != fl && fl.CalculationScopeResolved == CalculationScope.FilteredSortedList)
			{
				Infragistics.Windows.DataPresenter.RecordManager.DirtySummaryResults( this, null, null, null );
				hasCalc = true;
			}

			if (this._fieldLayout != null)
				this._fieldLayout.AutoSizeInfo.OnRecordVisibilityChanged(this);

			// Pass along the old index so the viewable records can raise the appropriate notification.
			if ( raiseCollectionNotifications && null != vrc )
			{
				vrc.OnRecordVisibilityChanged( this, oldVisibilityResolved, oldIndex );
			}

			if ( newVisibility != null )
				this.RaisePropertyChangedEvent( "Visibility" );

			this.RaisePropertyChangedEvent( "VisibilityResolved" );

			if (hasCalc)
				GridUtilities.NotifyCalcAdapter(this.DataPresenter, this, "Visibility", null);
		}
		#endregion //ChangeVisibilityHelper

		#region ClearSizeToContentManager

		internal void ClearSizeToContentManager( )
		{
			this.ClearSizeToContentManager( (Cell)null );
		}

		internal void ClearSizeToContentManager( Cell cell )
		{
			if ( null != this._layoutManager )
			{
				this._layoutManager.InvalidateLayout( );
				this.BumpCellLayoutVersion( );
			}
		}
		
		#endregion // ClearSizeToContentManager	

		#region CloneAssociatedRecordSettings

		internal virtual void CloneAssociatedRecordSettings(Record associatedRecord, IExportOptions options)
		{
			this._description		= associatedRecord._description;
			
			this._fixedLocation		= associatedRecord._fixedLocation;
			this._separatorVisibility	= associatedRecord._separatorVisibility;
			
			this._enabled			= associatedRecord._enabled;
			this._tag				= associatedRecord._tag;
			this._selected			= associatedRecord._selected;
			
			// Only transfer the expanded state if it was not changed just to reveal filtered in descendants.
			if (options == null || !options.ExcludeExpandedState)
			{
				if ( ! associatedRecord._expandedToRevealFilteredInDescendants )
					this._isExpanded = associatedRecord._isExpanded;
			}
			else
			{
				// Expand the record so cloned records are not collapsed.
				this._isExpanded = true;
			}
			
			if (options == null || !options.ExcludeRecordVisibility)
				this.Visibility = associatedRecord._visibility;

			if (options == null || !options.ExcludeRecordFilters)
				this._cachedFilterState = associatedRecord._cachedFilterState;
			
			// Copy over the size to content calculations of the original record.
			ReportViewBase reportViewSettings = options as ReportViewBase;
			if ( null != associatedRecord._layoutManager
				&& null != reportViewSettings && !reportViewSettings.ExcludeRecordSizing )
			{
				FieldGridBagLayoutManager lm = this.GetLayoutManager( true );

				DataPresenterExportControlBase dpExport = this.DataPresenter as DataPresenterExportControlBase;

				if ( null != dpExport )
				{
					foreach ( ILayoutItem layoutItem in associatedRecord._layoutManager.LayoutItems )
					{
						CellLayoutItem myLayoutItem = layoutItem as CellLayoutItem;

						if ( null != myLayoutItem )
						{
							// The exported records use cloned fields so get the matching field
							// to find the layout item to initialize.
							FieldItem sourceFieldItem = dpExport.GetClonedField( myLayoutItem.Field );

							CellLayoutItem targetLayoutItem = lm.GetLayoutItem( sourceFieldItem, myLayoutItem.IsLabel ) as CellLayoutItem;
							if ( null != targetLayoutItem )
								targetLayoutItem.InitializeFrom( myLayoutItem );

						}
					}
				}
			}
		}
		#endregion // CloneAssociatedRecordSettings

		#region DirtyFilterState
		internal void DirtyFilterState( )
		{
			this.DirtyFilterState( true );
		}

		internal void DirtyFilterState( bool reevaluate )
		{
			if ( FilterState.NeverFilter != this._cachedFilterState && ( FilterState.NeedsToRefilter & this._cachedFilterState ) == 0 )
			{
				if ( ( FilterState.FilterSuspended & this._cachedFilterState ) == 0 )
					this._cachedFilterState |= FilterState.NeedsToRefilter;

				if ( reevaluate )
					this.InternalIsFilteredOutHelper( true );

				if ( ( FilterState.Hide & this._cachedFilterState ) != 0 && ( FilterState.NeedsToRefilter & this._cachedFilterState ) != 0 )
					this.DirtyScrollCount( );
			}
		}
		#endregion // DirtyFilterState

		#region DirtyScrollCount

		/// <summary>
		/// Notifies the parent collection's sparse array that the scroll count of this record has changed.
		/// </summary>
		internal void DirtyScrollCount()
		{
			if ( null != _parentCollection )
				_parentCollection.SparseArray.NotifyItemScrollCountChanged( this );
		}
		#endregion DirtyScrollCount

		#region EnsureAncestorsAreExpanded

		internal void EnsureAncestorsAreExpanded( )
		{
			// If we are already visible, then no need to do any of this.
			// 
			if ( this.IsAncestorChainExpanded )
				return;

			for ( Record parent = this.ParentRecord; null != parent; parent = parent.ParentRecord )
			{
				if ( ! parent._isExpanded )
					parent.IsExpanded = true;
			}
		}
		#endregion // EnsureAncestorsAreExpanded

		#region EnsureFiltersEvaluated

		internal virtual void EnsureFiltersEvaluated( )
		{
		}
		#endregion // EnsureFiltersEvaluated

		#region ExpandCollapse

		/// <summary>
		/// Expands or collapses the record.
		/// </summary>
		/// <param name="expand">'True' if the record is being expanded else 'false'</param>
		/// <param name="addToUndo">True to add it to the undo stack. False otherwise.</param>
		/// <param name="calledFromTreeFiltering">True if the record is expanded or collapsed to reveal filtered in descendants.</param>
		/// <returns>True if the record was expanded/collapsed, false otherwise.</returns>
		internal bool ExpandCollapse( bool expand, bool addToUndo, bool calledFromTreeFiltering = false )
		{
			if ( calledFromTreeFiltering )
			{
				if ( RecordType.ExpandableFieldRecord == this.RecordType )
					return false;

				if ( expand )
				{
					if ( ! this.IsExpanded )
						this._expandedToRevealFilteredInDescendants = true;
				}
				else
				{
					// Only collapse the record if it was expanded to reveal filtered in descendants.
					if ( this._expandedToRevealFilteredInDescendants )
						this._expandedToRevealFilteredInDescendants = false;
					else 
						return false;
				}
			}
			else
			{
				this._expandedToRevealFilteredInDescendants = false;
			}

			// Load the data items of the group-by before the expanded state is updated.
			if ( expand )
				this.LoadVirtualData( );

			if ( this.IsExpanded == expand )
			{
				this._isExpanded = expand;
				return false;
			}

			DataPresenterBase dataPresenter = this.DataPresenter;
			if ( null == dataPresenter )
				return false;

			return dataPresenter.OnRecordExpandStateChanged( this, expand, addToUndo );
		}
		#endregion // ExpandCollapse

		#region FireInitializeRecord
		internal void FireInitializeRecord( )
		{
			this.FireInitializeRecord( false, false );
		}

		internal void FireInitializeRecord( bool reInitialize, bool sortValueChanged )
		{
			if ( this is HeaderRecord )
				return;

			this.DataPresenter.RaiseInitializeRecord( this, reInitialize, sortValueChanged );

			if ( this is DataRecord && !reInitialize && null != this.FieldLayout )
			{
				List<Field> list = this.FieldLayout.Fields.FieldsWithDataValueChangedScopeSetToAllRecords;
				foreach ( Field field in list )
					( (DataRecord)this ).Cells[field].AddDataValueChangedHistoryEntryForCurrentValue( );
			}
		}
		#endregion // FireInitializeRecord

		#region FocusIfActive

		internal void FocusIfActive( )
		{
			if ( this.IsActive )
			{
				RecordPresenter rp = this.AssociatedRecordPresenter;
				if ( null != rp )
					rp.FocusIfAppropriate( );
			}
		}
		#endregion // FocusIfActive

		#region GetLayoutManager
		internal FieldGridBagLayoutManager GetLayoutManager( bool createIfNull )
		{
			if ( createIfNull && null == this._layoutManager )
			{
				FieldLayout fl = this._fieldLayout;

				if ( null != fl )
				{
					this._layoutManager = fl.CellLayoutManager.Clone( );
					this._layoutManager.Record = this;
				}
			}

			if ( null != this._layoutManager )
			{
				this._layoutManager.VerifyLayout( );
			}

			return this._layoutManager;
		}
		#endregion // GetLayoutManager

		#region GetOverallScrollPosition

		internal int GetOverallScrollPosition( bool ignoreHiddenItemState, ref bool isRecordHidden )
		{
			return this.GetOverallScrollPosition( ignoreHiddenItemState, false, ref isRecordHidden );
		}

		internal int GetOverallScrollPosition( bool ignoreHiddenItemState, bool getMinOfRecordAndFirstChild, ref bool isRecordHidden )
		{
			if ( this._parentCollection == null )
				return -1;

			// call the resolved property that also covers whether it is filtered out
			Visibility visibility = this.VisibilityResolved;

			if ( ignoreHiddenItemState == false && visibility == Visibility.Collapsed )
				return -1;

			ViewableRecordCollection vrc = this._parentCollection.ViewableRecords;

			if ( vrc == null )
				return -1;

			if ( this.IsSpecialRecord )
			{
				RecordManager rm = this.RecordManager;
				if ( null == rm )
					return -1;
			
				if ( rm.SortedInternal == this._parentCollection || rm.GroupsInternal == this._parentCollection )
				{
					if ( this._parentCollection != rm.CurrentInternal )
						return -1;
				}
			}

			int position = 0;

			Record parent = this.ParentRecord;

			if ( parent != null )
			{
				if ( !parent.IsExpanded || parent.IsSpecialRecord )
				{
					if ( ignoreHiddenItemState )
						isRecordHidden = true;
					else
						return -1;
				}

				// Only get the values of the parents that are expanded and not in a collapsed container
				position = parent.GetOverallScrollPosition( ignoreHiddenItemState, true, ref isRecordHidden );
				if ( isRecordHidden )
					return position;

				if ( position < 0 )
					return -1;

				// bump the position by 1 if the Record occupies a position and is not positioned above its
				// child records which occupy its position
				if ( parent.OccupiesScrollPosition && this.AreChildrenAfterParent )
					position++;
			}

			isRecordHidden = isRecordHidden || visibility == Visibility.Collapsed;

			// Find the position of this record in its parent collection
			int scopedPosition = vrc.GetScopedScrollIndexOfRecord( this, ignoreHiddenItemState, getMinOfRecordAndFirstChild );

			if ( scopedPosition < 0 )
				return -1;

			position += scopedPosition;

			return position;
		}
		#endregion GetOverallScrollPosition

		#region GetRecordInParentChainContainedInCollection

		internal Record GetRecordInParentChainContainedInCollection(RecordCollectionBase collection)
		{
			if (collection == this._parentCollection)
				return this;

			Record parentRecord = this.ParentRecord;

			if (parentRecord != null)
				return parentRecord.GetRecordInParentChainContainedInCollection(collection);

			return null;
		}

		#endregion //GetRecordInParentChainContainedInCollection

		#region GetVisibilityResolved
		internal Visibility GetVisibilityResolved( bool verifyFiltering )
		{
			if ( this.InternalIsFilteredOutHelper( verifyFiltering ) && ( this._cachedFilterState & Record.FilterState.Hide) != 0 )
			{
				if (!this._isVisibleWhenFilteredOut)
					return Visibility.Collapsed;

				return Visibility.Visible;
			}

			return _visibility;
		}
		#endregion //GetVisibilityResolved

		#region FilterStateChanged_RaiseNotificationsHelper

		private void FilterStateChanged_RaiseNotificationsHelper( FilterState oldFilterState, FilterState newFilterState, bool raiseVisibilityResolvedNotification )
		{
			if ( oldFilterState != newFilterState )
			{
				bool isFilteredOutStateChanged = (FILTERED_IN_OUT_FLAGS & oldFilterState) != (FILTERED_IN_OUT_FLAGS & newFilterState);
				bool isFilterActionStateChanged = (FILTER_ACTION_FLAGS & oldFilterState) != (FILTER_ACTION_FLAGS & newFilterState);
				bool isFilteredOutFlagChanged = (FilterState.FilteredOut & oldFilterState) != (FilterState.FilteredOut & newFilterState);

				if ( raiseVisibilityResolvedNotification && ( isFilteredOutFlagChanged || isFilterActionStateChanged ) )
				{
					if ( ( FilterState.Hide & oldFilterState ) != 0 || ( FilterState.Hide & newFilterState ) != 0 )
					{
						this._cachedFilterState &= ~FilterState.NeedsToRefilter;
						this._cachedFilterState &= ~FilterState.ForceFilterEvaluation;
						this.ChangeVisibilityHelper( null, newFilterState );
					}
				}

				this._cachedFilterState = newFilterState;

				if ( isFilteredOutStateChanged )
					this.RaisePropertyChangedEvent( "IsFilteredOut" );

				if ( isFilteredOutFlagChanged || isFilterActionStateChanged )
				{
					if ( ( FilterState.Disable & oldFilterState ) != 0 || ( FilterState.Disable & newFilterState ) != 0 )
						this.RaisePropertyChangedEvent( "IsEnabledResolved" );
				}

				if ( isFilterActionStateChanged )
					this.RaisePropertyChangedEvent( "FilterAction" );

				if ( isFilteredOutFlagChanged )
				{
					if ( null != this._fieldLayout )
						this._fieldLayout.AutoSizeInfo.OnRecordVisibilityChanged( this );
					
					RecordManager rm = this.RecordManager;

					FilteredDataItemsCollection fdic = null != rm 
						? rm.FilteredInDataItemsIfAllocated : null;
					
					if ( null != fdic && this.IsDataRecord )
						fdic.OnRecordFilteredOutStateChanged( (DataRecord)this );
				}
			}
		}
		#endregion // FilterStateChanged_RaiseNotificationsHelper

		#region InternalSetFilterState
		internal void InternalSetFilterState( FilterState newState, bool raiseVisibilityResolvedNotification )
		{
			if ( FilterState.NeverFilter != newState )
			{
				RecordFilterAction action = this._fieldLayout.FilterActionResolved;

				FilterState actionFlag;
				switch (action)
				{
					case RecordFilterAction.Hide:
						actionFlag = FilterState.Hide;
						break;
					case RecordFilterAction.Disable:
						actionFlag = FilterState.Disable;
						break;
					case RecordFilterAction.DoNothing:
						actionFlag = FilterState.NoAction;
						break;
					case RecordFilterAction.ReduceOpacity:
						actionFlag = FilterState.ReduceOpacity;
						break;
					default:
						actionFlag = 0;
						break;
				}

				newState |= actionFlag;

				// if we haven't been filtered or previously had an action to take then set the action
				//
				if ( ( this._cachedFilterState & ( FilterState.Hide | FilterState.Disable | FilterState.NoAction | FilterState.ReduceOpacity ) ) == 0 )
					this._cachedFilterState |= actionFlag;
			}

			if ( this._cachedFilterState != newState  && FilterState.NeverFilter != this._cachedFilterState )
			{
				this.FilterStateChanged_RaiseNotificationsHelper( this._cachedFilterState, newState, raiseVisibilityResolvedNotification );
			}
		}
		#endregion //InternalSetFilterState	
    
		#region InitializeAutomationPeer
		internal void InitializeAutomationPeer( Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer peer )
		{
			this._automationPeer = new System.WeakReference( peer );
		}
		#endregion //InitializeAutomationPeer	
    
		#region InitializeParentCollection

		internal void InitializeParentCollection( RecordCollectionBase parentCollection )
		{
			if ( null == parentCollection )
				throw new ArgumentNullException( "parentCollection" );

			if ( parentCollection != this._parentCollection )
			{
				this._parentCollection = parentCollection;

				this.RaisePropertyChangedEvent( "ParentRecord" );
			}
		}
		#endregion InitializeParentCollection

		#region InternalSelect

		/// <summary>
		/// Internal method for selecting the record
		/// </summary>
		/// <param name="value">True to select the record, false to unselect it.</param>
		internal void InternalSelect( bool value )
		{
			if( this._selected != value )
			{
				this._selected = value;

				this.RaiseAutomationIsSelectedChanged();

				this.RaisePropertyChangedEvent( "IsSelected" );
			}
		}

		#endregion // InternalSelect

		#region InternalIsFilteredOutHelper
		internal bool InternalIsFilteredOutHelper( bool verify )
		{
			if ( verify )
				this.EnsureFiltersEvaluated( );

			return (this._cachedFilterState & FilterState.FilteredOut) == FilterState.FilteredOut;
		}
		#endregion // InternalIsFilteredOutHelper	

		#region InternalIsFilteredOutNullableHelper

		internal bool? InternalIsFilteredOutNullableHelper( bool verify )
		{
			if ( verify )
				this.EnsureFiltersEvaluated( );

			if ( (this._cachedFilterState & FilterState.FilteredOut) == FilterState.FilteredOut )
				return true;

			if ( (this._cachedFilterState & FilterState.FilteredIn) == FilterState.FilteredIn )
				return false;

			return null;
		}
		#endregion //InternalIsFilteredOutNullableHelper

		#region InvalidateExpansionIndicatorVisibility
		internal void InvalidateExpansionIndicatorVisibility( )
		{
			this.RaisePropertyChangedEvent( "ExpansionIndicatorVisibility" );
		}
		#endregion // InvalidateExpansionIndicatorVisibility

		#region InvalidateHasChildren
		internal void InvalidateHasChildren( )
		{
			this.RaisePropertyChangedEvent( "HasChildren" );
		}
		#endregion // InvalidateHasChildren

		#region InvalidatePeer
		internal void InvalidatePeer()
		{
			Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer peer = this.AutomationPeer;
			if(peer != null)
			{
				AutomationPeerHelper.InvalidateChildren(peer);
			}
		}
		#endregion //InvalidatePeer

		#region IsFixedLocationAllowed
		internal bool IsFixedLocationAllowed(FixedRecordLocation location)
		{
			return true;
		}
		#endregion //IsFixedLocationAllowed	
    
		#region IsSiblingOf
		internal bool IsSiblingOf( Record record )
		{
			if ( record == null )
				return false;

			return _parentCollection == record._parentCollection;
		}
		#endregion // IsSiblingOf

		#region IsTrivialAncestorOf
		internal bool IsTrivialAncestorOf(Record record)
		{
			if (this == record)
				return true;

			Record parent = record != null ? record.ParentRecord : null;

			if (parent == null)
				return false;

			return this.IsTrivialAncestorOf(parent); 
		}
		#endregion //IsTrivialAncestorOf	
 
		#region LoadVirtualData
		/// <summary>
		/// Creates the child records of a group by record from its collection view group.
		/// </summary>
		internal void LoadVirtualData()
		{
			RecordManager rm = this.RecordManager;
			GroupByRecord groupByRecord = this as GroupByRecord;
			if ( null != rm && null != groupByRecord )
			{
				GroupInfo groupInfo = groupByRecord.CommonValueInternal as GroupInfo;
				if ( null != groupInfo )
				{
					CollectionViewGroup collectionViewGroup = groupInfo is CollectionViewGroupInfo ? ( (CollectionViewGroupInfo)groupInfo ).CollectionViewGroup : null;
					if ( null != collectionViewGroup )
					{
						if ( !collectionViewGroup.IsBottomLevel )
						{
							VUtils.CreateGroupByRecordsSynchronizerHelper( rm._sortedFieldsToCollectionViewSynchronizer, groupByRecord.ChildRecords, collectionViewGroup.Items );
							return;
						}

						VUtils.CreateDataRecordsSynchronizerHelper( groupByRecord.ChildRecords, collectionViewGroup.Items );
					}
				}
			}
		}
		#endregion LoadVirtualData

		#region OnActiveCellChanged
		internal void OnActiveCellChanged( )
		{
			this.RaisePropertyChangedEvent( "ActiveCell" );
		}
		#endregion // OnActiveCellChanged

		#region OnActiveRecordChanged
		internal virtual void OnActiveRecordChanged()
		{
			RaisePropertyChangedEvent( "IsActive" );
		}
		#endregion // OnActiveRecordChanged

		#region OnAssociatedRecordPresenterChanged

		internal virtual void OnAssociatedRecordPresenterChanged()
		{

		}

		#endregion // OnAssociatedRecordPresenterChanged
  
		#region OnCellSelectionChange
		internal void OnCellSelectionChange( )
		{
			this.RaisePropertyChangedEvent( "CellSelection" );
		}
		#endregion // OnCellSelectionChange

		#region OnRemoved

		internal void OnRemoved( bool canBeReloaded )
		{
			// unselect it if it currently is selected
			if ( this._selected == true )
			{
				this._selected = false;
				
				if ( canBeReloaded )
				{
					// Let the record presenter do the cleanup.
					RecordPresenter rp = this.AssociatedRecordPresenter;
					
					if ( null != rp )
					{
						rp.OnRecordRemoved();

						this.RaiseAutomationIsSelectedChanged();
					}
				}
			}
		}
		#endregion OnRemoved
		
		#region OnViewableChildRecordsChanged

		internal void OnViewableChildRecordsChanged()
		{
			this.RaisePropertyChangedEvent( "ViewableChildRecords" );

			// Notify any peers that the children have changed.
			if (this._automationPeer != null &&
				this._automationPeer.IsAlive  &&
				this._automationPeer.Target != null)
			{
				System.Windows.Automation.Peers.AutomationPeer result = this._automationPeer.Target as System.Windows.Automation.Peers.AutomationPeer;

				if ( null != result )
				{
					if (result is Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer)
						((Infragistics.Windows.Automation.Peers.DataPresenter.RecordAutomationPeer)result).ClearChildRecordsPeer();

					result.RaiseAutomationEvent(System.Windows.Automation.Peers.AutomationEvents.StructureChanged);
					result.InvalidatePeer();

					// Reset the cached children so automation clients don't get a stale snapshot.
					result.ResetChildrenCache();
				}
			}
		}
		#endregion OnViewableChildRecordsChanged

		#region RaiseAutomationIsSelectedChanged
		internal void RaiseAutomationIsSelectedChanged( )
		{
			System.Windows.Automation.Peers.AutomationPeer peer = this.AutomationPeer;
			if ( null != peer )
				peer.RaisePropertyChangedEvent( System.Windows.Automation.SelectionItemPatternIdentifiers.IsSelectedProperty, !this._selected, this._selected );
		}
		#endregion // RaiseAutomationIsSelectedChanged

		#region RaiseAutomationSelectedChange

		internal bool RaiseAutomationSelectedChange( System.Windows.Automation.Peers.AutomationEvents eventId )
		{
			System.Windows.Automation.Peers.AutomationPeer peer = this.AutomationPeer;
			if (peer != null)
			{
				peer.RaiseAutomationEvent(eventId);

				return true;
			}

			return false;
		}
		#endregion //RaiseAutomationSelectedChange

		#region RaisePropertyChangedEventInternal
		internal void RaisePropertyChangedEventInternal( string propertyName )
		{
			this.RaisePropertyChangedEvent( propertyName );
		}
		#endregion // RaisePropertyChangedEventInternal

		#region ResumeFiltering

		internal void ResumeFiltering( bool verify )
		{
			this._cachedFilterState |= Record.FilterState.NeedsToRefilter;
			this._cachedFilterState &= ~Record.FilterState.FilterSuspended;
			
			if ( verify )
				this.InternalIsFilteredOutHelper( verify );
		}
		#endregion // ResumeFiltering

		#region SetIsExpanded
		internal void SetIsExpanded( bool isExpanded, List<Record> recordsChanged )
		{
			this._isExpanded = isExpanded;

			if ( null != recordsChanged )
				recordsChanged.Add( this );

			// If we are expanding the record then expand any parent records too
			if (isExpanded && this.ParentRecord != null && !this.ParentRecord._isExpanded)
			{
				if ( ! this._expandedToRevealFilteredInDescendants )
					this.ParentRecord.SetIsExpanded(isExpanded, recordsChanged);
			}
			else if (isExpanded && this._fieldLayout != null)
			{
				this._fieldLayout.AutoSizeInfo.OnRecordExpanded(this);
			}

			this.OnIsExpandedStateChanged( );
		}
		#endregion //SetIsExpanded	
    
		#region SetIsVisibleWhenFilteredOut

		/// <summary>
		/// Sets a value indicating whether the record should be visible when it is filtered out.
		/// </summary>
		/// <param name="newValue">True if the record should be visible</param>
		/// <param name="invalidateOnChange">Specify true to automatically adjust for visibility resolved changes as a result of filtering updates</param>
		/// <returns>True if the property value changed and the caller needs to take appropriate action</returns>
		internal bool SetIsVisibleWhenFilteredOut( bool newValue, bool invalidateOnChange = false )
		{
			if ( this._isVisibleWhenFilteredOut != newValue )
			{
				if ( !invalidateOnChange )
				{
					this._isVisibleWhenFilteredOut = newValue;
				}
				else
				{
					// Verify filtering so we have the proper value.
					bool wasFilteredOut = this.InternalIsFilteredOut_Verify;

					this._isVisibleWhenFilteredOut = newValue;

					if (wasFilteredOut)
					{
						// Need to dirty the scroll count
						this.DirtyScrollCount();

						return true;
					}
				}
			}

			return false;
		}
		#endregion //VisibleWhenFilteredOut

		#region ShouldCollapseCell

		internal virtual bool ShouldCollapseCell( FieldItem field )
		{
			return false;
		}
		#endregion // ShouldCollapseCell

		#region SuspendActiveRecordFiltering
		internal void SuspendActiveRecordFiltering( )
		{
			if ( 0 != ( this._cachedFilterState & FilterState.NeedsToRefilter ) )
			{
				DataPresenterBase dp = this.DataPresenter;

				if ( null != dp && dp.ActiveRecord == this )
				{
					FieldLayout fl = this.FieldLayout;

					if ( null != fl 
						&& ( ( this._cachedFilterState & FilterState.ForceFilterEvaluation ) != 0 || fl.ReevaluateFiltersOnDataChangeResolved ) )
					{
						this._cachedFilterState ^= FilterState.NeedsToRefilter;
						this._cachedFilterState &= ~FilterState.ForceFilterEvaluation;

						dp._activeRecordWithPendingDirtyFilterState = this;
					}
				}
			}
		}
		#endregion // SuspendActiveRecordFiltering

		#region SuspendFiltering

		internal void SuspendFiltering( )
		{
			this._cachedFilterState &= ~Record.FilterState.NeedsToRefilter;
			this._cachedFilterState |= Record.FilterState.FilterSuspended;
		}
		#endregion // SuspendFiltering

		#region ToggleContainingCardCollapsedState

		internal virtual bool ToggleContainingCardCollapsedState( bool addToUndo )
		{
			return false;
		}
		#endregion // ToggleContainingCardCollapsedState

		#region ToggleContainingCardEmptyCellsCollapsedState

		internal virtual bool ToggleContainingCardEmptyCellsCollapsedState( bool addToUndo )
		{
			return false;
		}
		#endregion // ToggleContainingCardEmptyCellsCollapsedState

		#region VerifySortOrderOfChildren

		internal virtual void VerifySortOrderOfChildren( )
		{
		} 
		#endregion // VerifySortOrderOfChildren

		#endregion Internal Methods

		#region Private Methods

		#region CheckFixedAndExpandedStates

		private void CheckFixedAndExpandedStates()
		{
			// are we now expanded and fixed?
			//
			if (this.IsExpanded && this.FixedLocation != FixedRecordLocation.Scrollable)
			{
				// see if we have any child records and whether any child records are visible
				//
				DataPresenterBase dp = this.DataPresenter;

				if (dp != null && 
					dp.IsNestedDataDisplayEnabled && 
					dp.CurrentViewInternal.SupportedDataDisplayMode != DataDisplayMode.None && 
					this.HasVisibleChildren)
				{
					IViewPanelInfo viewInfo = dp as IViewPanelInfo;
					
					Record visibleRecord;

					if (this.ParentRecord == null && this.FixedLocation == FixedRecordLocation.FixedToTop)
					{
						viewInfo.OverallScrollPosition = 0;
					}
					else
					{
						visibleRecord = this.FixedLocation == FixedRecordLocation.FixedToTop
							? viewInfo.GetRecordAtOverallScrollPosition(Math.Min(viewInfo.OverallScrollCount - 1, this.OverallScrollPosition + 1))
							: this;

						dp.BringRecordIntoView(visibleRecord);
					}
				}
			}
		}
		#endregion //CheckFixedAndExpandedStates	
    
		#region GetExpansionIndicatorVisibilityBasedOnContent

		private Visibility GetExpansionIndicatorVisibilityBasedOnContent()
		{
			ExpandableFieldRecord expandableFieldRecord = this as ExpandableFieldRecord;

			if (expandableFieldRecord != null)
			{
				if (expandableFieldRecord.CheckHasChildData())
					return Visibility.Visible;

				return Visibility.Hidden;
			}

			ViewableRecordCollection expandedChildren = this.ViewableChildRecordsIfNeeded;
			int expandedCount = expandedChildren != null ? expandedChildren.Count : 0;

			if (expandedCount == 0)
				return Visibility.Hidden;

			if ( expandedCount == 1 )
			{
				expandableFieldRecord = expandedChildren[0] as ExpandableFieldRecord;

				if ( expandableFieldRecord != null && !expandableFieldRecord.CheckHasChildData() )
					return Visibility.Hidden;
			}

			return Visibility.Visible;
		}
		#endregion GetExpansionIndicatorVisibilityBasedOnContent

		#region OnIsExpandedStateChanged

		private void OnIsExpandedStateChanged()
		{
			this.DirtyScrollCount();

			if ( this.IsExpanded )
				this.VerifySortOrderOfChildren( );

			if ( FixedRecordLocation.Scrollable != this._fixedLocation )
			{
				ViewableRecordCollection vrc = this.ParentCollection.ViewableRecordsIfAllocated;
				if ( null != vrc )
					vrc.DirtySpecialRecords( false );
			}

			System.Windows.Automation.Peers.AutomationPeer peer = this.AutomationPeer;
			if ( null != peer )
			{
				peer.InvalidatePeer();
				peer.RaisePropertyChangedEvent( System.Windows.Automation.ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty, 
					!this.IsExpanded ? System.Windows.Automation.ExpandCollapseState.Expanded : System.Windows.Automation.ExpandCollapseState.Collapsed, 
					this.IsExpanded ? System.Windows.Automation.ExpandCollapseState.Expanded : System.Windows.Automation.ExpandCollapseState.Collapsed );
			}

			this.RaisePropertyChangedEvent( "IsExpanded" );

			this.CheckFixedAndExpandedStates( );
		}
		#endregion OnIsExpandedStateChanged

		#region OnParentCollectionVersionChanged
		private void OnParentCollectionVersionChanged()
		{
			// we can flush our index to recalculate it
			this.RaisePropertyChangedEvent("Index");

			this.RaisePropertyChangedEvent("VisibleIndex");
		}
		#endregion //OnParentCollectionVersionChanged	
    
		#endregion // Private Methods

		#region Base class override

		#region ISparseArrayMultiItem

		/// <summary>
		/// Implements ISparseArrayMultiItem.GetItemAtScrollIndex
		/// </summary>
		/// <param name="scrollIndex">The scroll index relative to this record.</param>
		/// <returns>The record at the specified scroll index.</returns>
		object ISparseArrayMultiItem.GetItemAtScrollIndex(int scrollIndex)
		{

			bool occupiesScrollPos = this.OccupiesScrollPosition;
			bool childRecordAfterParent = this.AreChildrenAfterParent;

			if (((scrollIndex == 0) && (occupiesScrollPos) && (childRecordAfterParent)))
			{
				return this;
			}
			if (occupiesScrollPos && childRecordAfterParent)
			{
				// adjust the index if this record takes up space in the scroll collection
				//
				scrollIndex--;
			}

			bool flushScrollCountWhenDone = false;

			if (this.IsExpanded && this.HasChildrenInternal)
			{
				flushScrollCountWhenDone = true;

				// Special records in the child list don't participate in scrolling, so check
				// which record is really at this scroll position.
				ViewableRecordCollection childRecords = this.ViewableChildRecords;
				int childScrollCount = childRecords != null ? childRecords.ScrollCount : 0;

				if (childRecords != null && scrollIndex < childScrollCount)
				{
					Record childRecord = childRecords.GetRecordAtScrollPosition(scrollIndex);

					// Dirty the scroll count if it changed while getting the record to avoid an endless loop.
					if (childRecord == null && childRecords.ScrollCount < childScrollCount)
						this.DirtyScrollCount();

					return childRecord;
				}

				scrollIndex -= childScrollCount;
			}

			if (scrollIndex == 0 && occupiesScrollPos && childRecordAfterParent == false)
				return this;

			// we should flush scrollcount to avoid endless loop.
			if (flushScrollCountWhenDone)
				this.DirtyScrollCount();

			return null;

		}
		int ISparseArrayMultiItem.ScrollCount
		{
			get
			{
				return this.ScrollCountInternal;
			}
		}

		#endregion // ISparseArrayMultiItem

		#region ISparseArrayItem
		object ISparseArrayItem.GetOwnerData(Infragistics.Collections.SparseArray context)
		{
			throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_6"));
		}

		void ISparseArrayItem.SetOwnerData(object ownerData, Infragistics.Collections.SparseArray context)
		{
			throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_7"));
		}
		#endregion // ISparseArrayItem

		#region ISelectableItem

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return false;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				return this.IsSelectable;
			}
		}

		bool ISelectableItem.IsSelected
		{
			get
			{
				return this.IsSelected;
			}
		}

		bool ISelectableItem.IsTabStop
		{
			get
			{
				return this.IsEnabledResolved;
			}
		}

		#endregion // ISelectableItem

		#endregion Base class override

		#region FilterState enum
		/// <summary>
		/// Various filter states for a data record
		/// </summary>
		[Flags]
		internal enum FilterState : short
		{
			/// <summary>
			/// Filter has changed and record needs to be reevaluated
			/// </summary>
			NeedsToRefilter = 1,
			/// <summary>
			/// Record is filtered out
			/// </summary>
			FilteredOut = 2,		
			/// <summary>
			/// Record is filtered in
			/// </summary>
			FilteredIn = 4,
			/// <summary>
			/// There are no filters on the DataPresenter
			/// </summary>
			NeverFilter = 8,

			#region Action Flags
            /// <summary>
            /// Filtered records are hidden
            /// </summary>
            Hide = 0x10,
            /// <summary>
            /// Filtered records are disabled
            /// </summary>
            Disable = 0x20,
            /// <summary>
            /// No action is taken on filtered records
            /// </summary>
            NoAction = 0x40,
			/// <summary>
			/// Filtered records are made hard to see
			/// </summary>
			ReduceOpacity = 0x80,
			#endregion // Action Flags

			/// <summary>
			/// Filtering of the record is suspended
			/// </summary>
			FilterSuspended = 0x100,

			/// <summary>
			/// Filters are evaluated even if re-evaluation on data change is off
			/// </summary>
			ForceFilterEvaluation = 0x200
		}

		#endregion // FilterState enum
	}

	
}
