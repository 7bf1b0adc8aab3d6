using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the elements that display a <see cref="Record"/>: the header of its field layout, the record's own
	/// content and, while the record is expanded, the nested list of its child records.
	/// </summary>
	/// <remarks>
	/// <p class="body">The template is picked by the <see cref="FieldLayout.CellPresentation"/> of the record's layout:
	/// <see cref="TemplateGridView"/> or <see cref="TemplateCardView"/>, then the theme's template of the derived class, and,
	/// when neither is available, a plain built-in template.</p>
	/// </remarks>
	[TemplatePart(Name = "PART_HeaderContentSite", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "PART_RecordContentSite", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "PART_NestedContentSite", Type = typeof(FrameworkElement))]
	[TemplateVisualState(GroupName = "ActiveStates", Name = "Active")]
	[TemplateVisualState(GroupName = "ActiveStates", Name = "Inactive")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
	[TemplateVisualState(GroupName = "ExpansionStates", Name = "Expanded")]
	[TemplateVisualState(GroupName = "ExpansionStates", Name = "Collapsed")]
	[DesignTimeVisible(false)]
	public abstract class RecordPresenter : Control, ISelectableElement, IWeakEventListener
	{
		#region Private Members

		/// <summary>
		/// The object put in the <see cref="FrameworkElement.Tag"/> of the hidden presenters a field layout measures its
		/// template record with.
		/// </summary>
		internal static readonly object TemplateRecordPresenterId = new object();

		private static ControlTemplate s_DefaultTemplate;
		private static DataTemplate s_DescriptionTemplate;

		private WeakReference _weakRef;
		private RecordStyleSelectorHelper _styleSelectorHelper;
		private FieldLayout _headerFieldLayout;
		private ViewableRecordCollection _siblings;
		private bool _isUsedForHeaderOnly;
		private bool _isClearingBindings;
		private bool _isSynchronizingIsExpanded;
		private bool _hasVisualStateGroups;

		#endregion //Private Members

		#region Dependency Properties

		#region Description

		private static readonly DependencyPropertyKey DescriptionPropertyKey =
			DependencyProperty.RegisterReadOnly("Description", typeof(string), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="Description"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DescriptionProperty = DescriptionPropertyKey.DependencyProperty;

		#endregion //Description

		#region ExpansionIndicatorVisibility

		/// <summary>
		/// Identifies the <see cref="ExpansionIndicatorVisibility"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty = DependencyProperty.Register("ExpansionIndicatorVisibility",
			typeof(Visibility), typeof(RecordPresenter), new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

		#endregion //ExpansionIndicatorVisibility

		#region FieldLayout

		private static readonly DependencyPropertyKey FieldLayoutPropertyKey =
			DependencyProperty.RegisterReadOnly("FieldLayout", typeof(FieldLayout), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldLayoutChanged)));

		/// <summary>
		/// Identifies the <see cref="FieldLayout"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldLayoutProperty = FieldLayoutPropertyKey.DependencyProperty;

		private static void OnFieldLayoutChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPresenter rp = (RecordPresenter)target;
			FieldLayout fl = e.NewValue as FieldLayout;

			if (null == fl)
				BindingOperations.ClearBinding(rp, InternalVersionProperty);
			else
				rp.SetBinding(InternalVersionProperty, Utilities.CreateBindingObject(FieldLayout.InternalVersionProperty, BindingMode.OneWay, fl));
		}

		#endregion //FieldLayout

		#region HasHeaderContent

		private static readonly DependencyPropertyKey HasHeaderContentPropertyKey =
			DependencyProperty.RegisterReadOnly("HasHeaderContent", typeof(bool), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="HasHeaderContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty HasHeaderContentProperty = HasHeaderContentPropertyKey.DependencyProperty;

		#endregion //HasHeaderContent

		#region HasNestedContent

		private static readonly DependencyPropertyKey HasNestedContentPropertyKey =
			DependencyProperty.RegisterReadOnly("HasNestedContent", typeof(bool), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="HasNestedContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty HasNestedContentProperty = HasNestedContentPropertyKey.DependencyProperty;

		#endregion //HasNestedContent

		#region HeaderContent

		private static readonly DependencyPropertyKey HeaderContentPropertyKey =
			DependencyProperty.RegisterReadOnly("HeaderContent", typeof(object), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="HeaderContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty HeaderContentProperty = HeaderContentPropertyKey.DependencyProperty;

		#endregion //HeaderContent

		#region InternalVersion

		private static readonly DependencyProperty InternalVersionProperty = DependencyProperty.Register("InternalVersion",
			typeof(int), typeof(RecordPresenter), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnInternalVersionChanged)));

		private static void OnInternalVersionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// the field layout regenerated its templates (its cell presentation may differ and it may have a separate
			// header now)
			RecordPresenter rp = (RecordPresenter)target;

			rp.UpdateTemplate();
			rp.UpdateRecordContentAreaTemplate();
			rp.VerifyHeaderContent();
		}

		#endregion //InternalVersion

		#region IsExpanded

		/// <summary>
		/// Identifies the <see cref="IsExpanded"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
			typeof(bool), typeof(RecordPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnIsExpandedChanged)));

		private static void OnIsExpandedChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPresenter rp = (RecordPresenter)target;
			Record record = rp.Record;

			if (!rp._isSynchronizingIsExpanded && null != record && record.IsExpanded != (bool)e.NewValue)
			{
				record.IsExpanded = (bool)e.NewValue;

				// the expansion can be cancelled: show the record's state
				rp.SynchronizeIsExpanded();
			}

			rp.VerifyNestedContent();
			rp.UpdateVisualStates();
		}

		#endregion //IsExpanded

		#region IsOpacityReduced

		internal static readonly DependencyPropertyKey IsOpacityReducedPropertyKey =
			DependencyProperty.RegisterReadOnly("IsOpacityReduced", typeof(bool), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsOpacityReduced"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsOpacityReducedProperty = IsOpacityReducedPropertyKey.DependencyProperty;

		#endregion //IsOpacityReduced

		#region NestedContent

		private static readonly DependencyPropertyKey NestedContentPropertyKey =
			DependencyProperty.RegisterReadOnly("NestedContent", typeof(FrameworkElement), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="NestedContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty NestedContentProperty = NestedContentPropertyKey.DependencyProperty;

		#endregion //NestedContent

		#region Record

		private static readonly DependencyPropertyKey RecordPropertyKey =
			DependencyProperty.RegisterReadOnly("Record", typeof(Record), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnRecordValueChanged)));

		/// <summary>
		/// Identifies the <see cref="Record"/> dependency property
		/// </summary>
		public static readonly DependencyProperty RecordProperty = RecordPropertyKey.DependencyProperty;

		private static void OnRecordValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPresenter rp = (RecordPresenter)target;
			Record oldRecord = e.OldValue as Record;
			Record newRecord = e.NewValue as Record;

			if (null != oldRecord)
				PropertyChangedEventManager.RemoveListener(oldRecord, rp, string.Empty);

			if (null != newRecord)
				PropertyChangedEventManager.AddListener(newRecord, rp, string.Empty);

			rp.OnRecordChanged(oldRecord, newRecord);
		}

		#endregion //Record

		#region RecordContentAreaTemplate

		private static readonly DependencyPropertyKey RecordContentAreaTemplatePropertyKey =
			DependencyProperty.RegisterReadOnly("RecordContentAreaTemplate", typeof(DataTemplate), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="RecordContentAreaTemplate"/> dependency property
		/// </summary>
		public static readonly DependencyProperty RecordContentAreaTemplateProperty = RecordContentAreaTemplatePropertyKey.DependencyProperty;

		#endregion //RecordContentAreaTemplate

		#region ShouldDisplayGroupByRecordContent

		private static readonly DependencyPropertyKey ShouldDisplayGroupByRecordContentPropertyKey =
			DependencyProperty.RegisterReadOnly("ShouldDisplayGroupByRecordContent", typeof(bool), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="ShouldDisplayGroupByRecordContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ShouldDisplayGroupByRecordContentProperty = ShouldDisplayGroupByRecordContentPropertyKey.DependencyProperty;

		#endregion //ShouldDisplayGroupByRecordContent

		#region ShouldDisplayRecordContent

		private static readonly DependencyPropertyKey ShouldDisplayRecordContentPropertyKey =
			DependencyProperty.RegisterReadOnly("ShouldDisplayRecordContent", typeof(bool), typeof(RecordPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="ShouldDisplayRecordContent"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ShouldDisplayRecordContentProperty = ShouldDisplayRecordContentPropertyKey.DependencyProperty;

		#endregion //ShouldDisplayRecordContent

		#region TemplateCardView

		/// <summary>
		/// Identifies the <see cref="TemplateCardView"/> dependency property
		/// </summary>
		public static readonly DependencyProperty TemplateCardViewProperty = DependencyProperty.Register("TemplateCardView",
			typeof(ControlTemplate), typeof(RecordPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTemplateSettingChanged)));

		#endregion //TemplateCardView

		#region TemplateGridView

		/// <summary>
		/// Identifies the <see cref="TemplateGridView"/> dependency property
		/// </summary>
		public static readonly DependencyProperty TemplateGridViewProperty = DependencyProperty.Register("TemplateGridView",
			typeof(ControlTemplate), typeof(RecordPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTemplateSettingChanged)));

		private static void OnTemplateSettingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((RecordPresenter)target).UpdateTemplate();
		}

		#endregion //TemplateGridView

		#endregion //Dependency Properties

		#region Constructor

		static RecordPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordPresenter), new FrameworkPropertyMetadata(typeof(RecordPresenter)));
		}

		/// <summary>
		/// Initializes a new <see cref="RecordPresenter"/>
		/// </summary>
		protected RecordPresenter()
		{
			_styleSelectorHelper = new RecordStyleSelectorHelper(this);
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate

		/// <summary>
		/// Invoked when the template has been applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.AddDefaultVisualStates();
			_hasVisualStateGroups = VisualStateUtilities.GetHasVisualStateGroups(this);
			this.UpdateVisualStates(false);
		}

		#endregion //OnApplyTemplate

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns the peer of the element; while the record has a <see cref="RecordAutomationPeer"/> the element's peer
		/// raises its events through it.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FrameworkElementAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Handles a press inside the <see cref="HeaderContent"/> that nothing there handled (e.g. on the background of the
		/// header prefix area), so that the data presenter's selection does not take it for a press on the record.
		/// </summary>
		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			HeaderPresenter header = this.HeaderContent as HeaderPresenter;

			if (!e.Handled && null != header && Utilities.IsDescendantOf(header, e.OriginalSource as DependencyObject, true))
				e.Handled = true;
		}

		#endregion //OnMouseLeftButtonDown

		#region ToString

		/// <summary>
		/// Returns the type name and the record.
		/// </summary>
		public override string ToString()
		{
			return this.GetType().Name + ": " + (null != this.Record ? this.Record.ToString() : string.Empty);
		}

		#endregion //ToString

		#endregion //Base class overrides

		#region Properties

		#region Public Properties

		#region DataPresenter

		/// <summary>
		/// Returns the <see cref="DataPresenterBase"/> the record belongs to.
		/// </summary>
		public DataPresenterBase DataPresenter
		{
			get
			{
				FieldLayout fl = this.FieldLayout;

				if (null != fl && null != fl.DataPresenter)
					return fl.DataPresenter;

				Record record = this.Record;

				return null != record && null != record.ParentCollection ? record.DataPresenter : null;
			}
		}

		#endregion //DataPresenter

		#region Description

		/// <summary>
		/// Returns the text that describes the record (e.g. the value and count of a group-by record).
		/// </summary>
		public string Description
		{
			get { return (string)this.GetValue(DescriptionProperty); }
		}

		#endregion //Description

		#region ExpansionIndicatorVisibility

		/// <summary>
		/// Returns or sets whether the expansion indicator is shown; bound to the record's
		/// <see cref="Infragistics.Windows.DataPresenter.Record.ExpansionIndicatorVisibility"/>.
		/// </summary>
		public Visibility ExpansionIndicatorVisibility
		{
			get { return (Visibility)this.GetValue(ExpansionIndicatorVisibilityProperty); }
			set { this.SetValue(ExpansionIndicatorVisibilityProperty, value); }
		}

		#endregion //ExpansionIndicatorVisibility

		#region FieldLayout

		/// <summary>
		/// Returns the <see cref="Infragistics.Windows.DataPresenter.FieldLayout"/> of the record.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return (FieldLayout)this.GetValue(FieldLayoutProperty); }
		}

		#endregion //FieldLayout

		#region HasHeaderContent

		/// <summary>
		/// Returns true while the element shows the header (the field labels) of its field layout.
		/// </summary>
		public bool HasHeaderContent
		{
			get { return (bool)this.GetValue(HasHeaderContentProperty); }
		}

		#endregion //HasHeaderContent

		#region HasNestedContent

		/// <summary>
		/// Returns true while the element holds the list of the record's child records.
		/// </summary>
		public bool HasNestedContent
		{
			get { return (bool)this.GetValue(HasNestedContentProperty); }
		}

		#endregion //HasNestedContent

		#region HeaderContent

		/// <summary>
		/// Returns the <see cref="HeaderPresenter"/> showing the field labels, or null.
		/// </summary>
		public object HeaderContent
		{
			get { return this.GetValue(HeaderContentProperty); }
		}

		#endregion //HeaderContent

		#region IsExpanded

		/// <summary>
		/// Returns or sets whether the record is expanded; kept in step with the record's
		/// <see cref="Infragistics.Windows.DataPresenter.Record.IsExpanded"/>.
		/// </summary>
		public bool IsExpanded
		{
			get { return (bool)this.GetValue(IsExpandedProperty); }
			set { this.SetValue(IsExpandedProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsExpanded

		#region IsOpacityReduced

		/// <summary>
		/// Returns true when the record is filtered out and the layout's filter action reduces the opacity of such records.
		/// </summary>
		public bool IsOpacityReduced
		{
			get { return (bool)this.GetValue(IsOpacityReducedProperty); }
		}

		#endregion //IsOpacityReduced

		#region NestedContent

		/// <summary>
		/// Returns the element listing the record's child records, or null.
		/// </summary>
		public FrameworkElement NestedContent
		{
			get { return (FrameworkElement)this.GetValue(NestedContentProperty); }
		}

		#endregion //NestedContent

		#region Record

		/// <summary>
		/// Returns the <see cref="Infragistics.Windows.DataPresenter.Record"/> the element displays.
		/// </summary>
		public Record Record
		{
			get { return (Record)this.GetValue(RecordProperty); }
		}

		#endregion //Record

		#region RecordContentAreaTemplate

		/// <summary>
		/// Returns the template of the record's content: the one the field layout's template generator made for the
		/// record kind, or one showing the <see cref="Description"/>.
		/// </summary>
		public DataTemplate RecordContentAreaTemplate
		{
			get { return (DataTemplate)this.GetValue(RecordContentAreaTemplateProperty); }
		}

		#endregion //RecordContentAreaTemplate

		#region ShouldDisplayGroupByRecordContent

		/// <summary>
		/// Returns true when the element shows the content of a group-by record.
		/// </summary>
		public bool ShouldDisplayGroupByRecordContent
		{
			get { return (bool)this.GetValue(ShouldDisplayGroupByRecordContentProperty); }
		}

		#endregion //ShouldDisplayGroupByRecordContent

		#region ShouldDisplayRecordContent

		/// <summary>
		/// Returns true when the element shows the record's own content; false for an element that only shows a header.
		/// </summary>
		public bool ShouldDisplayRecordContent
		{
			get { return (bool)this.GetValue(ShouldDisplayRecordContentProperty); }
		}

		#endregion //ShouldDisplayRecordContent

		#region TemplateCardView

		/// <summary>
		/// Returns or sets the template used when the record's field layout presents its cells as cards.
		/// </summary>
		public ControlTemplate TemplateCardView
		{
			get { return (ControlTemplate)this.GetValue(TemplateCardViewProperty); }
			set { this.SetValue(TemplateCardViewProperty, value); }
		}

		#endregion //TemplateCardView

		#region TemplateGridView

		/// <summary>
		/// Returns or sets the template used when the record's field layout presents its cells as a grid row.
		/// </summary>
		public ControlTemplate TemplateGridView
		{
			get { return (ControlTemplate)this.GetValue(TemplateGridViewProperty); }
			set { this.SetValue(TemplateGridViewProperty, value); }
		}

		#endregion //TemplateGridView

		#endregion //Public Properties

		#region Internal Properties

		#region CellArea

		/// <summary>
		/// Returns the cell area of the record's content, not looking into the header or nested records.
		/// </summary>
		internal RecordCellAreaBase CellArea
		{
			get { return Utilities.GetDescendantFromType<RecordCellAreaBase>(this, true, null, typeof(RecordPresenter), typeof(HeaderPresenter)); }
		}

		#endregion //CellArea

		#region InternalClip

		/// <summary>
		/// Returns the clip the panel gave the element (e.g. where a fixed record overlaps it).
		/// </summary>
		internal Geometry InternalClip
		{
			get { return this.Clip; }
		}

		#endregion //InternalClip

		#region IsAlternate

		/// <summary>
		/// Returns true for every second visible record when the layout highlights alternate records.
		/// </summary>
		internal bool IsAlternate
		{
			get
			{
				Record record = this.Record;
				FieldLayout fl = this.FieldLayout;

				if (null == record || null == fl || record.IsSpecialRecord || !fl.HighlightAlternateRecordsResolved)
					return false;

				return record.VisibleIndex % 2 == 1;
			}
		}

		#endregion //IsAlternate

		#region IsArrangedInView

		/// <summary>
		/// Returns true when the element is placed in a panel of the view; false for hidden measuring elements and
		/// elements of a report.
		/// </summary>
		internal bool IsArrangedInView
		{
			get { return this.Tag != TemplateRecordPresenterId && null != VisualTreeHelper.GetParent(this); }
		}

		#endregion //IsArrangedInView

		#region IsClearingBindings

		/// <summary>
		/// Returns true while <see cref="ClearContainerForItem"/> releases the record.
		/// </summary>
		internal bool IsClearingBindings
		{
			get { return _isClearingBindings; }
		}

		#endregion //IsClearingBindings

		#region IsFilterRecord

		internal bool IsFilterRecord
		{
			get { return this.Record is FilterRecord; }
		}

		#endregion //IsFilterRecord

		#region IsHeaderRecord

		internal bool IsHeaderRecord
		{
			get
			{
				Record record = this.Record;

				return null != record && record.RecordType == RecordType.HeaderRecord;
			}
		}

		#endregion //IsHeaderRecord

		#region TreatAsCollapsed

		/// <summary>
		/// Returns true when the element shows nothing: it is collapsed, has no record or the record is not visible.
		/// </summary>
		internal bool TreatAsCollapsed
		{
			get
			{
				Record record = this.Record;

				return this.Visibility == Visibility.Collapsed || null == record || record.VisibilityResolved == Visibility.Collapsed;
			}
		}

		#endregion //TreatAsCollapsed

		#region TreeExpander

		/// <summary>
		/// Returns the expansion indicator shown in the tree cell of the record (tree view), or null.
		/// </summary>
		internal FrameworkElement TreeExpander
		{
			get
			{
				TreeCellValuePresenter tcvp = Utilities.GetDescendantFromType<TreeCellValuePresenter>(this, true, null, typeof(RecordPresenter));

				return null != tcvp ? tcvp.ExpansionIndicator : null;
			}
		}

		#endregion //TreeExpander

		#region WeakRef

		/// <summary>
		/// Returns a weak reference to the element, created once.
		/// </summary>
		internal WeakReference WeakRef
		{
			get
			{
				if (null == _weakRef)
					_weakRef = new WeakReference(this);

				return _weakRef;
			}
		}

		#endregion //WeakRef

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region FromRecord

		/// <summary>
		/// Returns the element currently displaying the record, or null.
		/// </summary>
		public static RecordPresenter FromRecord(Record record)
		{
			return null != record ? record.AssociatedRecordPresenter : null;
		}

		#endregion //FromRecord

		#endregion //Public Methods

		#region Protected Methods

		#region OnRecordChanged

		/// <summary>
		/// Invoked when the <see cref="Record"/> changes.
		/// </summary>
		/// <param name="oldRecord">The previous record</param>
		/// <param name="newRecord">The new record</param>
		protected virtual void OnRecordChanged(Record oldRecord, Record newRecord)
		{
			if (null != oldRecord && oldRecord.AssociatedRecordPresenter == this)
				oldRecord.AssociatedRecordPresenter = null;

			ViewableRecordCollection siblings = null != newRecord && null != newRecord.ParentCollection
				? newRecord.ParentCollection.ViewableRecords
				: null;

			if (siblings != _siblings)
			{
				if (null != _siblings)
					CollectionChangedEventManager.RemoveListener(_siblings, this);

				_siblings = siblings;

				if (null != siblings)
					CollectionChangedEventManager.AddListener(siblings, this);
			}

			FieldLayout fl = null != newRecord ? newRecord.FieldLayout : null;

			if (null == fl)
				this.ClearValue(FieldLayoutPropertyKey);
			else
			{
				// a change of view resets the layout: it gets the new view's generator before the templates are picked
				fl.EnsureStyleGeneratorInitialized();
				this.SetValue(FieldLayoutPropertyKey, fl);
			}

			if (null == newRecord)
			{
				BindingOperations.ClearBinding(this, ExpansionIndicatorVisibilityProperty);
				this.ClearValue(ShouldDisplayRecordContentPropertyKey);
			}
			else
			{
				// in a tree the tree cell shows a data record's expansion indicator; a header record (which shows its header
				// only) takes the indicator of the record whose cells its labels head, for the room the header keeps for it
				if (newRecord is DataRecord && null != newRecord.DataPresenter && newRecord.DataPresenter.IsTreeView)
					this.SetValue(ExpansionIndicatorVisibilityProperty, KnownBoxes.VisibilityCollapsedBox);
				else
					this.SetBinding(ExpansionIndicatorVisibilityProperty, Utilities.CreateBindingObject("ExpansionIndicatorVisibility", BindingMode.OneWay, newRecord.RecordForLayoutCalculations));
			}

			this.SynchronizeIsExpanded();
			this.UpdateIsOpacityReduced();
			this.SetValue(DescriptionPropertyKey, this.GetRecordDescription());
			this.UpdateTemplate();
			this.UpdateRecordContentAreaTemplate();
			this.InvalidateStyle();
			this.UpdateVisualStates();
		}

		#endregion //OnRecordChanged

		#region OnRecordPropertyChanged

		/// <summary>
		/// Invoked when a property of the <see cref="Record"/> changes.
		/// </summary>
		/// <param name="e">Names the property</param>
		protected virtual void OnRecordPropertyChanged(PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "IsExpanded":
					this.SynchronizeIsExpanded();
					break;
				case "IsFilteredOut":
				case "FilterAction":
					this.UpdateIsOpacityReduced();
					break;
				case "IsActive":
				case "IsSelected":
					this.UpdateVisualStates();
					break;
				case "Description":
				case "DescriptionWithSummaries":
					this.SetValue(DescriptionPropertyKey, this.GetRecordDescription());
					break;
			}
		}

		#endregion //OnRecordPropertyChanged

		#region SetVisualState

		/// <summary>
		/// Applies the appropriate visual states to the control.
		/// </summary>
		/// <param name="useTransitions"><b>true</b> to use animations when changing states;
		/// <b>false</b> to change state immediately, without animations.</param>
		protected virtual void SetVisualState(bool useTransitions)
		{
			Record record = this.Record;

			VisualStateManager.GoToState(this, null != record && record.IsActive ? "Active" : "Inactive", useTransitions);
			VisualStateManager.GoToState(this, null != record && record.IsSelected ? "Selected" : "Unselected", useTransitions);
			VisualStateManager.GoToState(this, this.IsExpanded ? "Expanded" : "Collapsed", useTransitions);
		}

		#endregion //SetVisualState

		#endregion //Protected Methods

		#region Internal Methods

		#region ClearContainerForItem

		/// <summary>
		/// Releases the record the element was prepared for: the record forgets the element and the header and nested
		/// content are given back.
		/// </summary>
		internal virtual void ClearContainerForItem(object item)
		{
			_isClearingBindings = true;

			try
			{
				_isUsedForHeaderOnly = false;
				this.InitializeHeaderContent(false);
				this.InitializeNestedContent(null);
				this.ClearValue(RecordPropertyKey);
			}
			finally
			{
				_isClearingBindings = false;
			}
		}

		#endregion //ClearContainerForItem

		#region FocusIfAppropriate

		/// <summary>
		/// Moves the keyboard focus to the element when the focus is within the data presenter but not within the
		/// element, and the record has no active cell that takes the focus instead.
		/// </summary>
		internal void FocusIfAppropriate()
		{
			DataPresenterBase dp = this.DataPresenter;
			Record record = this.Record;

			if (null == dp || null == record || !this.IsVisible || this.IsKeyboardFocusWithin || !dp.IsKeyboardFocusWithin)
				return;

			Cell activeCell = dp.ActiveCell;

			if (null != activeCell && activeCell.Record == record && null != activeCell.AssociatedCellValuePresenter)
				return;

			this.Focus();
		}

		#endregion //FocusIfAppropriate

		#region GetDefaultTemplateProperty

		/// <summary>
		/// Returns the theme's value of the template property for the derived class, or null.
		/// </summary>
		internal virtual ControlTemplate GetDefaultTemplateProperty(DependencyProperty templateProperty)
		{
			return null;
		}

		#endregion //GetDefaultTemplateProperty

		#region GetNestedContentSite

		/// <summary>
		/// Returns the element of the template hosting the nested content, or null.
		/// </summary>
		internal FrameworkElement GetNestedContentSite()
		{
			return this.GetTemplateChild("PART_NestedContentSite") as FrameworkElement;
		}

		#endregion //GetNestedContentSite

		#region GetRecordContentAreaTemplate

		/// <summary>
		/// Returns the template the generator made for the record's content, or null to show the <see cref="Description"/>.
		/// </summary>
		internal virtual DataTemplate GetRecordContentAreaTemplate(FieldLayoutTemplateGenerator generator)
		{
			return null;
		}

		#endregion //GetRecordContentAreaTemplate

		#region GetRecordContentSite

		/// <summary>
		/// Returns the element of the template hosting the record's own content, or null.
		/// </summary>
		internal FrameworkElement GetRecordContentSite()
		{
			return this.GetTemplateChild("PART_RecordContentSite") as FrameworkElement;
		}

		#endregion //GetRecordContentSite

		#region GetRecordDescription

		/// <summary>
		/// Returns the text describing the record.
		/// </summary>
		internal virtual string GetRecordDescription()
		{
			Record record = this.Record;

			return null != record ? record.Description : null;
		}

		#endregion //GetRecordDescription

		#region GetRecordForMeasure

		/// <summary>
		/// Returns the record whose extent the element is measured for.
		/// </summary>
		internal virtual Record GetRecordForMeasure()
		{
			return this.Record;
		}

		#endregion //GetRecordForMeasure

		#region InitializeGroupByRecordContentVisibility

		/// <summary>
		/// Sets whether the element shows the content of a group-by record.
		/// </summary>
		internal void InitializeGroupByRecordContentVisibility(bool visible)
		{
			this.SetValue(ShouldDisplayGroupByRecordContentPropertyKey, KnownBoxes.FromValue(visible));
		}

		#endregion //InitializeGroupByRecordContentVisibility

		#region InitializeHeaderContent

		/// <summary>
		/// Shows the header of the field layout (a <see cref="HeaderPresenter"/> taken from the layout's cache) or gives
		/// the header back to the cache.
		/// </summary>
		internal void InitializeHeaderContent(bool hasHeader)
		{
			FieldLayout fl = this.FieldLayout;
			HeaderPresenter header = this.HeaderContent as HeaderPresenter;

			if (null != header && (!hasHeader || fl != _headerFieldLayout))
			{
				this.ClearValue(HeaderContentPropertyKey);
				header.ClearValue(FrameworkElement.DataContextProperty);

				// the site lets go of the header now, so another element can show it at once
				FrameworkElement headerSite = this.GetTemplateChild("PART_HeaderContentSite") as FrameworkElement;

				if (null != headerSite)
					headerSite.ApplyTemplate();

				if (null != _headerFieldLayout)
					_headerFieldLayout.ReturnHeaderPresenterToCache(header);

				header = null;
				_headerFieldLayout = null;
			}

			if (hasHeader && null != fl && null == header)
			{
				header = fl.GetHeaderPresenterFromCache();
				_headerFieldLayout = fl;

				// the hidden measuring element's header holds the label placeholders of the layout's record cache
				if (this.Tag == TemplateRecordPresenterId && null != fl.StyleGenerator)
					header.ContentTemplate = fl.StyleGenerator.TemplateDataRecordHeaderTemplate;

				this.SetValue(HeaderContentPropertyKey, header);
			}

			if (null != header)
				header.DataContext = this.Record;

			this.SetValue(HasHeaderContentPropertyKey, KnownBoxes.FromValue(null != header));
		}

		#endregion //InitializeHeaderContent

		#region InitializeNestedContent

		/// <summary>
		/// Sets the element shown below the record's content (the list of its child records); null removes it.
		/// </summary>
		internal void InitializeNestedContent(FrameworkElement nestedContent)
		{
			if (null == nestedContent)
				this.ClearValue(NestedContentPropertyKey);
			else
				this.SetValue(NestedContentPropertyKey, nestedContent);

			this.SetValue(HasNestedContentPropertyKey, KnownBoxes.FromValue(null != nestedContent));
		}

		#endregion //InitializeNestedContent

		#region InitializeNestedDataContent

		/// <summary>
		/// Creates (or refreshes) the list of the expanded record's child records, when the view nests them in the
		/// record's element.
		/// </summary>
		internal void InitializeNestedDataContent()
		{
			Record record = this.Record;
			DataPresenterBase dp = this.DataPresenter;

			if (null == record || null == dp || !record.IsExpanded || !this.IsNestingChildRecords(dp))
				return;

			ViewableRecordCollection children = record.ViewableChildRecords;

			if (null == children)
				return;

			RecordListControl rlc = this.NestedContent as RecordListControl;

			if (null == rlc)
			{
				rlc = new RecordListControl(dp, false);
				rlc.SetBinding(RecordListControl.ItemsPanelProperty,
					Utilities.CreateBindingObject(DataPresenterBase.ItemsPanelProperty, BindingMode.OneWay, dp));

				this.InitializeNestedContent(rlc);
			}

			if (rlc.ItemsSource != children)
				rlc.ItemsSource = children;
		}

		#endregion //InitializeNestedDataContent

		#region InvalidateGridViewPanelFlat

		/// <summary>
		/// Has the panel of a flat view (which lays out the child records of all levels itself) measure again.
		/// </summary>
		internal void InvalidateGridViewPanelFlat()
		{
			DataPresenterBase dp = this.DataPresenter;

			if (null != dp && dp.IsFlatView)
			{
				Panel panel = dp.CurrentPanel;

				if (null != panel)
					panel.InvalidateMeasure();
			}
		}

		#endregion //InvalidateGridViewPanelFlat

		#region InvalidateStyle

		/// <summary>
		/// Selects the style of the element again through the data presenter's record style selector.
		/// </summary>
		internal void InvalidateStyle()
		{
			_styleSelectorHelper.InvalidateStyle();
		}

		#endregion //InvalidateStyle

		#region OnRecordRemoved

		/// <summary>
		/// Called when the selected record was removed from its collection; the element shows the record unselected.
		/// </summary>
		internal void OnRecordRemoved()
		{
			this.UpdateVisualStates();
		}

		#endregion //OnRecordRemoved

		#region OnVisualStatePropertyChanged

		/// <summary>
		/// Change callback of the properties the visual states depend on.
		/// </summary>
		internal static void OnVisualStatePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPresenter rp = target as RecordPresenter;

			if (null != rp)
				rp.UpdateVisualStates();
		}

		#endregion //OnVisualStatePropertyChanged

		#region PrepareContainerForItem

		/// <summary>
		/// Prepares the element to display the record.
		/// </summary>
		internal void PrepareContainerForItem(object item)
		{
			this.PrepareContainerForItem(item, false);
		}

		/// <summary>
		/// Prepares the element to display the record, or only the header of its field layout.
		/// </summary>
		internal virtual void PrepareContainerForItem(object item, bool isUsedForHeaderOnly)
		{
			Record record = item as Record;

			this.SetValue(RecordPropertyKey, record);

			if (null == record)
				return;

			// the hidden measuring elements are not the record's element
			if (!isUsedForHeaderOnly && this.Tag != TemplateRecordPresenterId)
				record.AssociatedRecordPresenter = this;

			this.SetValue(ShouldDisplayRecordContentPropertyKey,
				KnownBoxes.FromValue(!isUsedForHeaderOnly && record.RecordType != RecordType.HeaderRecord));

			_isUsedForHeaderOnly = isUsedForHeaderOnly;

			this.InitializeGroupByRecordContentVisibility(record is GroupByRecord);
			this.VerifyHeaderContent();
			this.VerifyNestedContent();
		}

		#endregion //PrepareContainerForItem

		#region UpdateAutoFitProperties

		/// <summary>
		/// Recalculates the extents the cell area is auto-fitted to; the base element has none.
		/// </summary>
		internal virtual void UpdateAutoFitProperties()
		{
		}

		#endregion //UpdateAutoFitProperties

		#endregion //Internal Methods

		#region Private Methods

		#region AddDefaultVisualStates

		/// <summary>
		/// Gives a template without visual states (e.g. the built-in one) the looks of the states SetVisualState goes
		/// to: a selected record is shaded, the active record is framed (see CreateVisualStateSite).
		/// </summary>
		private void AddDefaultVisualStates()
		{
			FrameworkElement root = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as FrameworkElement : null;

			if (null == root || VisualStateManager.GetVisualStateGroups(root).Count > 0)
				return;

			GridUtilities.AddVisualStateGroup(root, "SelectionStates", "Selected", "Unselected", this, BackgroundProperty, SystemColors.InactiveSelectionHighlightBrush);
			GridUtilities.AddVisualStateGroup(root, "ActiveStates", "Active", "Inactive", this, BorderBrushProperty, SystemColors.HighlightBrush);
		}

		#endregion //AddDefaultVisualStates

		#region CreateRecordSelectorSite

		/// <summary>
		/// The record selector of the built-in template; it places itself where the layout resolves the record selectors
		/// (see RecordPrefixArea.InitializePlacement).
		/// </summary>
		private static FrameworkElementFactory CreateRecordSelectorSite()
		{
			FrameworkElementFactory selector = new FrameworkElementFactory(typeof(RecordSelector));
			selector.SetBinding(FrameworkElement.DataContextProperty, GridUtilities.CreateTemplatedParentBinding(RecordProperty.Name, BindingMode.OneWay));

			return selector;
		}

		#endregion //CreateRecordSelectorSite

		#region CreateVisualStateSite

		/// <summary>
		/// Puts the record's own area of the built-in template on the element's Background and under a frame of its
		/// BorderBrush (which the visual states set); the frame takes no room, so the cells stay under the labels.
		/// </summary>
		private static FrameworkElementFactory CreateVisualStateSite(FrameworkElementFactory recordArea)
		{
			FrameworkElementFactory frame = new FrameworkElementFactory(typeof(Border));
			frame.SetValue(Border.BorderThicknessProperty, new Thickness(1));
			frame.SetValue(UIElement.IsHitTestVisibleProperty, false);
			frame.SetBinding(Border.BorderBrushProperty, GridUtilities.CreateTemplatedParentBinding(BorderBrushProperty.Name, BindingMode.OneWay));

			FrameworkElementFactory site = new FrameworkElementFactory(typeof(Grid));
			site.SetBinding(Panel.BackgroundProperty, GridUtilities.CreateTemplatedParentBinding(BackgroundProperty.Name, BindingMode.OneWay));
			site.AppendChild(recordArea);
			site.AppendChild(frame);

			return site;
		}

		#endregion //CreateVisualStateSite

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: the header on top, the nested records at the bottom and, between them, the record
		/// selector, the expansion indicator and the record's content.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				BooleanToVisibilityConverter boolToVisibility = new BooleanToVisibilityConverter();

				FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter), "PART_HeaderContentSite");
				header.SetValue(DockPanel.DockProperty, Dock.Top);
				header.SetBinding(ContentPresenter.ContentProperty, GridUtilities.CreateTemplatedParentBinding(HeaderContentProperty.Name, BindingMode.OneWay));
				header.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding(HasHeaderContentProperty.Name, BindingMode.OneWay, boolToVisibility));

				FrameworkElementFactory nested = new FrameworkElementFactory(typeof(ContentPresenter), "PART_NestedContentSite");
				nested.SetValue(DockPanel.DockProperty, Dock.Bottom);
				nested.SetBinding(ContentPresenter.ContentProperty, GridUtilities.CreateTemplatedParentBinding(NestedContentProperty.Name, BindingMode.OneWay));
				nested.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding(IsExpandedProperty.Name, BindingMode.OneWay, boolToVisibility));

				FrameworkElementFactory indicator = new FrameworkElementFactory(typeof(ExpansionIndicator));
				indicator.SetValue(DockPanel.DockProperty, Dock.Left);
				indicator.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
				indicator.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding(ExpansionIndicatorVisibilityProperty.Name, BindingMode.OneWay));
				indicator.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, GridUtilities.CreateTemplatedParentBinding(IsExpandedProperty.Name, BindingMode.TwoWay));

				FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter), "PART_RecordContentSite");
				content.SetBinding(ContentPresenter.ContentProperty, GridUtilities.CreateTemplatedParentBinding(RecordProperty.Name, BindingMode.OneWay));
				content.SetBinding(ContentPresenter.ContentTemplateProperty, GridUtilities.CreateTemplatedParentBinding(RecordContentAreaTemplateProperty.Name, BindingMode.OneWay));

				FrameworkElementFactory recordArea = new FrameworkElementFactory(typeof(DockPanel));
				recordArea.AppendChild(CreateRecordSelectorSite());
				recordArea.AppendChild(indicator);
				recordArea.AppendChild(content);

				// a header record shows its header only
				FrameworkElementFactory site = CreateVisualStateSite(recordArea);
				site.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding(ShouldDisplayRecordContentProperty.Name, BindingMode.OneWay, boolToVisibility));

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
				root.AppendChild(header);
				root.AppendChild(nested);
				root.AppendChild(site);

				ControlTemplate template = new ControlTemplate(typeof(RecordPresenter));
				template.VisualTree = root;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region GetDescriptionTemplate

		/// <summary>
		/// The template of a record content the generator has no template for: the <see cref="Description"/>.
		/// </summary>
		private static DataTemplate GetDescriptionTemplate()
		{
			if (null == s_DescriptionTemplate)
			{
				Binding description = new Binding();
				description.Path = new PropertyPath(DescriptionProperty);
				description.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RecordPresenter), 1);

				FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, description);
				text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

				DataTemplate template = new DataTemplate();
				template.VisualTree = text;
				template.Seal();

				s_DescriptionTemplate = template;
			}

			return s_DescriptionTemplate;
		}

		#endregion //GetDescriptionTemplate

		#region IsNestingChildRecords

		private bool IsNestingChildRecords(DataPresenterBase dp)
		{
			ViewBase view = dp.CurrentViewInternal;

			return null != view && view.IsNestedPanelsSupported && !dp.IsFlatView;
		}

		#endregion //IsNestingChildRecords

		#region SynchronizeIsExpanded

		private void SynchronizeIsExpanded()
		{
			Record record = this.Record;
			bool isExpanded = null != record && record.IsExpanded;

			if (this.IsExpanded != isExpanded)
			{
				_isSynchronizingIsExpanded = true;

				try
				{
					this.SetCurrentValue(IsExpandedProperty, KnownBoxes.FromValue(isExpanded));
				}
				finally
				{
					_isSynchronizingIsExpanded = false;
				}
			}
		}

		#endregion //SynchronizeIsExpanded

		#region UpdateIsOpacityReduced

		private void UpdateIsOpacityReduced()
		{
			Record record = this.Record;
			bool reduced = null != record
				&& record.InternalIsFilteredOut_NoVerify
				&& (record._cachedFilterState & Record.FilterState.ReduceOpacity) != 0;

			this.SetValue(IsOpacityReducedPropertyKey, KnownBoxes.FromValue(reduced));
		}

		#endregion //UpdateIsOpacityReduced

		#region UpdateRecordContentAreaTemplate

		private void UpdateRecordContentAreaTemplate()
		{
			FieldLayout fl = this.FieldLayout;
			FieldLayoutTemplateGenerator generator = null != fl ? fl.StyleGenerator : null;
			DataTemplate template = null != generator && null != this.Record ? this.GetRecordContentAreaTemplate(generator) : null;

			this.SetValue(RecordContentAreaTemplatePropertyKey, template ?? GetDescriptionTemplate());
		}

		#endregion //UpdateRecordContentAreaTemplate

		#region UpdateTemplate

		/// <summary>
		/// Picks the template for the layout's cell presentation: the grid or card template set on the element, the
		/// theme's, or the built-in one.
		/// </summary>
		private void UpdateTemplate()
		{
			FieldLayout fl = this.FieldLayout;
			DependencyProperty templateProperty = null != fl && fl.CellPresentation == CellPresentation.CardView
				? TemplateCardViewProperty
				: TemplateGridViewProperty;

			ControlTemplate template = (ControlTemplate)this.GetValue(templateProperty)
				?? this.GetDefaultTemplateProperty(templateProperty)
				?? this.GetDefaultTemplateProperty(TemplateProperty);

			if (null != template)
				this.Template = template;
			else if (null == this.Template)
				this.Template = GetDefaultTemplate();
		}

		#endregion //UpdateTemplate

		#region UpdateVisualStates

		private void UpdateVisualStates()
		{
			this.UpdateVisualStates(true);
		}

		private void UpdateVisualStates(bool useTransitions)
		{
			if (!_hasVisualStateGroups)
				return;

			this.SetVisualState(useTransitions);
		}

		#endregion //UpdateVisualStates

		#region VerifyHeaderContent

		/// <summary>
		/// Shows the header of the field layout when the element is used for it, the record is a header record, or the
		/// record is the first of its list and the layout has a separate header (with grouped records, the header is
		/// placed as <see cref="FieldLayout.HeaderPlacementInGroupByResolved"/> says).
		/// </summary>
		private void VerifyHeaderContent()
		{
			Record record = this.Record;

			if (null == record || this.IsClearingBindings)
				return;

			bool hasHeader = _isUsedForHeaderOnly || record.RecordType == RecordType.HeaderRecord;

			// the hidden measuring element shows the header only when asked to (InitializeHeaderContent)
			if (!hasHeader && this.Tag != TemplateRecordPresenterId)
			{
				FieldLayout fl = record.FieldLayout;

				// in a flat view only the top-level list carries the header
				if (null != fl && fl.HasSeparateHeader && null != _siblings && _siblings.Count > 0 && _siblings[0] == record
					&& (null == record.ParentRecord || !record.DataPresenter.IsFlatView))
				{
					if (record is GroupByRecord)
						hasHeader = null == record.ParentRecord && fl.HeaderPlacementInGroupByResolved == HeaderPlacementInGroupBy.OnTopOnly;
					else if (record.ParentRecord is GroupByRecord)
						hasHeader = fl.HeaderPlacementInGroupByResolved == HeaderPlacementInGroupBy.WithDataRecords;
					else
						hasHeader = true;
				}
			}
			else if (this.Tag == TemplateRecordPresenterId)
			{
				hasHeader |= this.HasHeaderContent;
			}

			this.InitializeHeaderContent(hasHeader);
		}

		#endregion //VerifyHeaderContent

		#region VerifyNestedContent

		/// <summary>
		/// Asks the data presenter to create the nested list of child records once the expanded record's element is laid out.
		/// </summary>
		private void VerifyNestedContent()
		{
			Record record = this.Record;
			DataPresenterBase dp = this.DataPresenter;

			if (null == record || null == dp || this.IsClearingBindings || this.Tag == TemplateRecordPresenterId)
				return;

			if (this.IsExpanded && null == this.NestedContent && record.HasChildren && this.IsNestingChildRecords(dp))
				dp.QueueNestedContentInitializationRequest(this);
		}

		#endregion //VerifyNestedContent

		#endregion //Private Methods

		#endregion //Methods

		#region RecordStyleSelectorHelper

		private class RecordStyleSelectorHelper : StyleSelectorHelperBase
		{
			private RecordPresenter _rp;

			internal RecordStyleSelectorHelper(RecordPresenter rp) : base(rp)
			{
				_rp = rp;
			}

			public override Style Style
			{
				get
				{
					DataPresenterBase dp = _rp.DataPresenter;

					return null != dp && null != _rp.Record ? dp.InternalRecordStyleSelector.SelectStyle(_rp.Record, _rp) : null;
				}
			}
		}

		#endregion //RecordStyleSelectorHelper

		#region ISelectableElement Members

		ISelectableItem ISelectableElement.SelectableItem
		{
			get { return this.Record; }
		}

		#endregion //ISelectableElement Members

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager))
			{
				if (sender == this.Record)
					this.OnRecordPropertyChanged((PropertyChangedEventArgs)e);

				return true;
			}

			if (managerType == typeof(CollectionChangedEventManager))
			{
				// the first record of the list may have changed
				if (sender == _siblings)
					this.VerifyHeaderContent();

				return true;
			}

			return false;
		}

		#endregion //IWeakEventListener Members
	}
}
