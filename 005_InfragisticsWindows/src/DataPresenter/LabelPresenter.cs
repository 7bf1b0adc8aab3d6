using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays the label of a <see cref="Field"/> (in a header, a card, the group-by area or the field chooser).
	/// </summary>
	/// <remarks>
	/// <p class="body">A click on the label performs the field's <see cref="Field.LabelClickActionResolved"/> (e.g. sorts by the
	/// field); dragging the label starts moving the field.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class LabelPresenter : DataItemPresenter, ISelectableElement, IResizableElement
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		private LabelStyleSelectorHelper _styleSelectorHelper;
		private bool _mouseClickedOnLabel;
		private Point _lastLeftButtonDownPoint;

		#endregion //Private Members

		#region Dependency Properties

		#region FieldItem

		internal static readonly DependencyPropertyKey FieldItemPropertyKey =
			DependencyProperty.RegisterReadOnly("FieldItem", typeof(FieldItem), typeof(LabelPresenter),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the read-only FieldItem dependency property: the field or field group whose label the element shows.
		/// </summary>
		public static readonly DependencyProperty FieldItemProperty = FieldItemPropertyKey.DependencyProperty;

		#endregion //FieldItem

		#region FixedButtonVisibility

		internal static readonly DependencyPropertyKey FixedButtonVisibilityPropertyKey =
			DependencyProperty.RegisterReadOnly("FixedButtonVisibility", typeof(Visibility), typeof(LabelPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

		/// <summary>
		/// Identifies the dependency property that determines the visibility of the fixed button or indicator.
		/// </summary>
		public static readonly DependencyProperty FixedButtonVisibilityProperty = FixedButtonVisibilityPropertyKey.DependencyProperty;

		#endregion //FixedButtonVisibility

		#region InnerBorderBrush

		/// <summary>
		/// Identifies the <see cref="InnerBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush",
			typeof(Brush), typeof(LabelPresenter), new FrameworkPropertyMetadata(null));

		#endregion //InnerBorderBrush

		#region IsDragSource

		/// <summary>
		/// Identifies the dependency property that indicates if the element is the source of a drag operation.
		/// </summary>
		public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.Register("IsDragSource",
			typeof(bool), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsDragSource

		#region IsInFieldChooser

		/// <summary>
		/// Identifies the <see cref="IsInFieldChooser"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsInFieldChooserProperty = DependencyProperty.Register("IsInFieldChooser",
			typeof(bool), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsInFieldChooser

		#region IsInGroupByArea

		/// <summary>
		/// Identifies the <see cref="IsInGroupByArea"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsInGroupByAreaProperty = DependencyProperty.Register("IsInGroupByArea",
			typeof(bool), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsInGroupByArea

		#region IsSelectedInFieldChooser

		/// <summary>
		/// Identifies the <see cref="IsSelectedInFieldChooser"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectedInFieldChooserProperty = DependencyProperty.Register("IsSelectedInFieldChooser",
			typeof(bool), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsSelectedInFieldChooser

		#region OuterBorderBrush

		/// <summary>
		/// Identifies the <see cref="OuterBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OuterBorderBrushProperty = DependencyProperty.Register("OuterBorderBrush",
			typeof(Brush), typeof(LabelPresenter), new FrameworkPropertyMetadata(null));

		#endregion //OuterBorderBrush

		#endregion //Dependency Properties

		#region Constructor

		static LabelPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelPresenter), new FrameworkPropertyMetadata(typeof(LabelPresenter)));
			UIElement.FocusableProperty.OverrideMetadata(typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			ContentControl.ContentTemplateSelectorProperty.OverrideMetadata(typeof(LabelPresenter),
				new FrameworkPropertyMetadata(LPContentTemplateSelector.Instance));

			// the whole label takes the mouse (a click, a drag, its edge resizing the field), not only its text
			Control.BackgroundProperty.OverrideMetadata(typeof(LabelPresenter), new FrameworkPropertyMetadata(Brushes.Transparent));

			// a label of the scrollable area doesn't show over the fixed fields
			UIElement.ClipProperty.OverrideMetadata(typeof(LabelPresenter), new FrameworkPropertyMetadata(null, new CoerceValueCallback(VirtualizingDataRecordCellPanel.CoerceCellClip)));
		}

		/// <summary>
		/// Initializes a new <see cref="LabelPresenter"/>
		/// </summary>
		public LabelPresenter()
		{
			_styleSelectorHelper = new LabelStyleSelectorHelper(this);

			// without a template from a style the built-in one shows the label and its buttons
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());

			this.InitializeFixedButtonVisibility();
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnFieldChanged

		/// <summary>
		/// Shows the label of the new field.
		/// </summary>
		protected override void OnFieldChanged(Field oldField, Field newField)
		{
			base.OnFieldChanged(oldField, newField);

			if (null == newField)
			{
				this.ClearValue(FieldItemPropertyKey);
				BindingOperations.ClearBinding(this, ContentProperty);
			}
			else
			{
				this.SetValue(FieldItemPropertyKey, newField);
				this.SetBinding(ContentProperty, Utilities.CreateBindingObject(FieldItem.LabelProperty, BindingMode.OneWay, newField));
			}

			_styleSelectorHelper.InvalidateStyle();

			this.InitializeFilterIcon(oldField, newField);
		}

		#endregion //OnFieldChanged

		#region OnLostMouseCapture

		/// <summary>
		/// Invoked when the element loses the mouse capture.
		/// </summary>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			_mouseClickedOnLabel = false;

			base.OnLostMouseCapture(e);
		}

		#endregion //OnLostMouseCapture

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Captures the mouse to tell a click (performs the label click action) from a drag (moves the field).
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			Field field = this.Field;

			if (e.Handled || null == field || this.IsDragIndicator || e.MouseDevice.Captured == this)
				return;

			_mouseClickedOnLabel = true;
			_lastLeftButtonDownPoint = e.GetPosition(this);
			this.CaptureMouse();

			if (null != field.Owner)
				field.Owner.LastSelectableItemLabel = this;

			e.Handled = true;
		}

		#endregion //OnMouseLeftButtonDown

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Performs the field's label click action when the mouse is released over the label it was pressed on.
		/// </summary>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			if (!_mouseClickedOnLabel)
				return;

			_mouseClickedOnLabel = false;
			this.ReleaseMouseCapture();

			Field field = this.Field;
			Visual over = e.MouseDevice.DirectlyOver as Visual;

			if (!e.Handled && null != field && !this.IsInFieldChooser && null != over && over.IsDescendantOf(this))
			{
				field.PerformLabelClickAction(this.IsInGroupByArea);
				e.Handled = true;
			}
		}

		#endregion //OnMouseLeftButtonUp

		#region OnMouseMove

		/// <summary>
		/// Starts dragging the field once the pressed mouse moved away from where it was pressed.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (_mouseClickedOnLabel && GridUtilities.Distance(e.GetPosition(this), _lastLeftButtonDownPoint) >= 2)
			{
				_mouseClickedOnLabel = false;

				if (!this.StartDragHelper(e, true))
					this.ReleaseMouseCapture();
			}
		}

		#endregion //OnMouseMove

		#region ToString

		/// <summary>
		/// Returns the type name and the field.
		/// </summary>
		public override string ToString()
		{
			return "LabelPresenter: " + (null != this.Field ? this.Field.ToString() : string.Empty);
		}

		#endregion //ToString

		#endregion //Base class overrides

		#region Properties

		#region DataPresenter

		/// <summary>
		/// Returns the <see cref="DataPresenterBase"/> of the field.
		/// </summary>
		public DataPresenterBase DataPresenter
		{
			get { return null != this.Field ? this.Field.DataPresenter : null; }
		}

		#endregion //DataPresenter

		#region FixedButtonVisibility

		/// <summary>
		/// Returns the visibility of the fixed button.
		/// </summary>
		public Visibility FixedButtonVisibility
		{
			get { return (Visibility)this.GetValue(FixedButtonVisibilityProperty); }
		}

		#endregion //FixedButtonVisibility

		#region InnerBorderBrush

		/// <summary>
		/// Gets or sets the brush used to paint the inner border.
		/// </summary>
		public Brush InnerBorderBrush
		{
			get { return (Brush)this.GetValue(InnerBorderBrushProperty); }
			set { this.SetValue(InnerBorderBrushProperty, value); }
		}

		#endregion //InnerBorderBrush

		#region IsDragSource

		/// <summary>
		/// Indicates if the element is the source of a drag operation.
		/// </summary>
		public bool IsDragSource
		{
			get { return (bool)this.GetValue(IsDragSourceProperty); }
			set { this.SetValue(IsDragSourceProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsDragSource

		#region IsInFieldChooser

		/// <summary>
		/// Returns or sets whether the element is within the field chooser.
		/// </summary>
		public bool IsInFieldChooser
		{
			get { return (bool)this.GetValue(IsInFieldChooserProperty); }
			set { this.SetValue(IsInFieldChooserProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsInFieldChooser

		#region IsInGroupByArea

		/// <summary>
		/// Returns or sets whether the element is within the group-by area.
		/// </summary>
		public bool IsInGroupByArea
		{
			get { return (bool)this.GetValue(IsInGroupByAreaProperty); }
			set { this.SetValue(IsInGroupByAreaProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsInGroupByArea

		#region IsSelectedInFieldChooser

		/// <summary>
		/// Returns or sets whether the field is selected in the field chooser.
		/// </summary>
		public bool IsSelectedInFieldChooser
		{
			get { return (bool)this.GetValue(IsSelectedInFieldChooserProperty); }
			set { this.SetValue(IsSelectedInFieldChooserProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsSelectedInFieldChooser

		#region OuterBorderBrush

		/// <summary>
		/// Gets or sets the brush used to paint the outer border.
		/// </summary>
		public Brush OuterBorderBrush
		{
			get { return (Brush)this.GetValue(OuterBorderBrushProperty); }
			set { this.SetValue(OuterBorderBrushProperty, value); }
		}

		#endregion //OuterBorderBrush

		#endregion //Properties

		#region Methods

		#region AddSortIndicator

		/// <summary>
		/// Adds to the label template's panel an arrow, right of the label, showing the <see cref="Field.SortStatus"/> of
		/// the field: up while it is sorted ascending, down while descending, nothing otherwise.
		/// </summary>
		private static void AddSortIndicator(ControlTemplate template, FrameworkElementFactory panel)
		{
			FrameworkElementFactory arrow = new FrameworkElementFactory(typeof(TextBlock), "SortIndicator");
			arrow.SetValue(DockPanel.DockProperty, Dock.Right);
			arrow.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
			arrow.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
			arrow.SetValue(TextBlock.FontSizeProperty, 8d);
			arrow.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
			panel.AppendChild(arrow);

			foreach (SortStatus status in new SortStatus[] { SortStatus.Ascending, SortStatus.Descending })
			{
				DataTrigger sorted = new DataTrigger();
				sorted.Binding = GridUtilities.CreateTemplatedParentBinding("Field.SortStatus", BindingMode.OneWay);
				sorted.Value = status;
				sorted.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Visible, "SortIndicator"));
				sorted.Setters.Add(new Setter(TextBlock.TextProperty, status == SortStatus.Ascending ? "\u25B2" : "\u25BC", "SortIndicator"));
				template.Triggers.Add(sorted);
			}
		}

		#endregion //AddSortIndicator

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: the label in a border showing the element's Background and BorderBrush, with its fix
		/// button before it and the sort indicator and filter icon beside it.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				ControlTemplate template = new ControlTemplate(typeof(LabelPresenter));

				FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
				AddSortIndicator(template, panel);
				panel.AppendChild(CreateFilterIconFactory(template));
				panel.AppendChild(CreateFixedButtonFactory());

				FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
				content.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
				panel.AppendChild(content);

				FrameworkElementFactory border = GridUtilities.CreateTemplatedBorder();
				border.AppendChild(panel);

				template.VisualTree = border;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region StartDragHelper

		/// <summary>
		/// Starts dragging the field of the label.
		/// </summary>
		/// <param name="e">The mouse event that started the drag</param>
		/// <param name="captureMouse">True when the label holds the mouse capture, false when the data presenter does</param>
		/// <returns>True if the drag started.</returns>
		internal bool StartDragHelper(MouseEventArgs e, bool captureMouse)
		{
			// the label gives up the capture it holds when the drag ends
			Action onDragEnded = captureMouse ? new Action(this.ReleaseMouseCapture) : null;

			return StartDragHelper(this.Field, this, this.IsInFieldChooser, onDragEnded, e, captureMouse);
		}

		/// <summary>
		/// Starts dragging a field or field group from the element showing its label, unless the layout doesn't allow
		/// moving fields (a field chooser always allows it).
		/// </summary>
		/// <param name="fieldItem">The field or field group dragged</param>
		/// <param name="dragElement">The element showing the label</param>
		/// <param name="isInFieldChooser">True when the element is in the field chooser</param>
		/// <param name="onDragEnded">Called when the drag ends; may be null</param>
		/// <param name="e">The mouse event that started the drag</param>
		/// <param name="captureMouse">True when the element holds the mouse capture, false when the data presenter does</param>
		/// <returns>True if the drag started.</returns>
		internal static bool StartDragHelper(FieldItem fieldItem, FrameworkElement dragElement, bool isInFieldChooser,
			Action onDragEnded, MouseEventArgs e, bool captureMouse)
		{
			FieldLayout fl = null != fieldItem ? fieldItem.Owner : null;
			DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

			if (null == dp || null == dragElement)
				return false;

			// a label of the group-by area is dragged out of it to ungroup, whether fields can be moved or not
			if (!isInFieldChooser && AllowFieldMoving.No == fl.AllowFieldMovingResolved && !(dragElement is GroupByAreaFieldLabel))
				return false;

			FieldDragManager manager = new FieldDragManager(dp, fieldItem, dragElement, isInFieldChooser, onDragEnded);

			if (!manager.StartDrag(e, captureMouse))
				return false;

			dp.SetFieldDragManagerHelper(manager);

			return true;
		}

		#endregion //StartDragHelper

		#endregion //Methods

		#region LabelStyleSelectorHelper

		private class LabelStyleSelectorHelper : StyleSelectorHelperBase
		{
			private LabelPresenter _lp;

			internal LabelStyleSelectorHelper(LabelPresenter lp) : base(lp)
			{
				_lp = lp;
			}

			public override Style Style
			{
				get
				{
					DataPresenterBase dp = _lp.DataPresenter;

					return null != dp ? dp.InternalLabelPresenterStyleSelector.SelectStyle(_lp, _lp) : null;
				}
			}
		}

		#endregion //LabelStyleSelectorHelper

		#region LPContentTemplateSelector

		/// <summary>
		/// Shows a label that is text with the resolved text alignment, trimming and wrapping of the field (or field
		/// group) of the element showing it.
		/// </summary>
		internal class LPContentTemplateSelector : DataTemplateSelector
		{
			internal static readonly LPContentTemplateSelector Instance = new LPContentTemplateSelector();

			private DataTemplate _textTemplate;

			public override DataTemplate SelectTemplate(object item, DependencyObject container)
			{
				if (item is string)
					return this.TextTemplate;

				return base.SelectTemplate(item, container);
			}

			private DataTemplate TextTemplate
			{
				get
				{
					if (null == _textTemplate)
					{
						FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
						text.SetBinding(TextBlock.TextProperty, new Binding());
						text.SetBinding(TextBlock.TextAlignmentProperty, CreateFieldItemBinding("LabelTextAlignmentResolved"));
						text.SetBinding(TextBlock.TextTrimmingProperty, CreateFieldItemBinding("LabelTextTrimmingResolved"));
						text.SetBinding(TextBlock.TextWrappingProperty, CreateFieldItemBinding("LabelTextWrappingResolved"));

						DataTemplate template = new DataTemplate();
						template.VisualTree = text;
						template.Seal();

						_textTemplate = template;
					}

					return _textTemplate;
				}
			}

			private static Binding CreateFieldItemBinding(string propertyName)
			{
				Binding binding = new Binding();
				binding.Path = new PropertyPath("(0)." + propertyName, FieldItemProperty);
				binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ContentControl), 1);

				return binding;
			}
		}

		#endregion //LPContentTemplateSelector

		#region ISelectableElement Members

		ISelectableItem ISelectableElement.SelectableItem
		{
			get { return this.Field; }
		}

		#endregion //ISelectableElement Members

		#region FixedButton

		// The field's FixedButtonVisibility (bound in InitializeFixedButtonVisibility), passed on to the label's own.
		private static readonly DependencyProperty FieldFixedButtonVisibilityProperty = DependencyProperty.Register("FieldFixedButtonVisibility",
			typeof(Visibility), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox, new PropertyChangedCallback(OnFieldFixedButtonVisibilityChanged)));

		private static void OnFieldFixedButtonVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			LabelPresenter lp = (LabelPresenter)target;

			// the labels in the group-by area and the field chooser don't fix their field
			lp.SetValue(FixedButtonVisibilityPropertyKey, lp.IsInGroupByArea || lp.IsInFieldChooser ? KnownBoxes.VisibilityCollapsedBox : e.NewValue);
		}

		/// <summary>
		/// The label's fix button: shown while <see cref="FixedButtonVisibility"/> is visible, it fixes and unfixes the field.
		/// </summary>
		private static FrameworkElementFactory CreateFixedButtonFactory()
		{
			FrameworkElementFactory button = new FrameworkElementFactory(typeof(FixedFieldButton));
			button.SetValue(DockPanel.DockProperty, Dock.Left);
			button.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
			button.SetValue(UIElement.VisibilityProperty, new TemplateBindingExtension(FixedButtonVisibilityProperty));

			return button;
		}

		// The field (whichever the label shows) decides whether the fix button shows (FieldItem.VerifyFixedState).
		private void InitializeFixedButtonVisibility()
		{
			Binding binding = new Binding();
			binding.Path = new PropertyPath("(0).(1)", FieldProperty, FieldItem.FixedButtonVisibilityProperty);
			binding.RelativeSource = RelativeSource.Self;

			this.SetBinding(FieldFixedButtonVisibilityProperty, binding);
		}

		#endregion //FixedButton

		#region FilterIcon

		// Visible while the field layout filters through label icons and the field allows filtering.
		private static readonly DependencyProperty FilterIconVisibilityProperty = DependencyProperty.Register("FilterIconVisibility",
			typeof(Visibility), typeof(LabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

		/// <summary>
		/// The label's filter icon: a button, shown as <see cref="FilterIconVisibilityProperty"/> says (never in the group-by
		/// area or the field chooser), whose drop-down lists (All), (Custom) and the values of the field.
		/// </summary>
		private static FrameworkElementFactory CreateFilterIconFactory(ControlTemplate template)
		{
			FrameworkElementFactory funnel = new FrameworkElementFactory(typeof(System.Windows.Shapes.Path));
			funnel.SetValue(System.Windows.Shapes.Path.DataProperty, Geometry.Parse("M0,0 L8,0 L5,4 L5,8 L3,8 L3,4 Z"));
			funnel.SetValue(System.Windows.Shapes.Shape.FillProperty, new TemplateBindingExtension(ForegroundProperty));

			FrameworkElementFactory icon = new FrameworkElementFactory(typeof(Button), "FilterIcon");
			icon.SetValue(DockPanel.DockProperty, Dock.Right);
			icon.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
			icon.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
			icon.SetValue(UIElement.FocusableProperty, KnownBoxes.FalseBox);
			icon.SetValue(UIElement.VisibilityProperty, new TemplateBindingExtension(FilterIconVisibilityProperty));
			icon.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnFilterIconClick));
			icon.AppendChild(funnel);

			foreach (DependencyProperty elsewhere in new DependencyProperty[] { IsInGroupByAreaProperty, IsInFieldChooserProperty })
			{
				Trigger trigger = new Trigger { Property = elsewhere, Value = KnownBoxes.TrueBox };
				trigger.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed, "FilterIcon"));
				template.Triggers.Add(trigger);
			}

			return icon;
		}

		// Follows the settings of the field deciding whether the icon shows.
		private void InitializeFilterIcon(Field oldField, Field newField)
		{
			if (null != oldField)
				PropertyChangedEventManager.RemoveHandler(oldField, this.OnFieldAllowRecordFilteringChanged, "AllowRecordFilteringResolved");

			if (null != newField)
				PropertyChangedEventManager.AddHandler(newField, this.OnFieldAllowRecordFilteringChanged, "AllowRecordFilteringResolved");

			this.OnFieldAllowRecordFilteringChanged(null, null);
		}

		// Raised by the field for a change of its AllowRecordFiltering or of the layout's FilterUIType.
		private void OnFieldAllowRecordFilteringChanged(object sender, PropertyChangedEventArgs e)
		{
			Field field = this.Field;
			bool visible = null != field && null != field.Owner && FilterUIType.LabelIcons == field.Owner.FilterUITypeResolved && field.AllowRecordFilteringResolved;

			this.SetValue(FilterIconVisibilityProperty, visible ? KnownBoxes.VisibilityVisibleBox : KnownBoxes.VisibilityCollapsedBox);
		}

		/// <summary>
		/// Opens the drop-down of the filter icon: (All) clears the field's filter, (Custom) opens the
		/// <see cref="CustomFilterSelectionControl"/> on it, a value filters the records to those having it. The filter is
		/// the field's in the filters of the record manager whose records the label heads.
		/// </summary>
		private static void OnFilterIconClick(object sender, RoutedEventArgs e)
		{
			Button icon = (Button)sender;
			LabelPresenter lp = icon.TemplatedParent as LabelPresenter;
			Field field = null != lp ? lp.Field : null;
			DataPresenterBase dp = null != field ? field.DataPresenter : null;
			RecordManager rm = GridUtilities.GetFieldRecordManager(lp, field, false);

			e.Handled = true;

			if (null == dp || null == rm || FilterLabelIconDropDownType.SingleSelect != field.FilterLabelIconDropDownTypeResolved)
				return;

			RecordFilter filter = rm.RecordFiltersResolved.GetRecordFilters(field.Owner).GetItem(field, true);
			ComparisonCondition selected = filter.Conditions.Count == 1 ? filter.Conditions[0] as ComparisonCondition : null;

			dp.RaiseRecordFilterDropDownOpening(new RecordFilterDropDownOpeningEventArgs());

			ContextMenu menu = new ContextMenu();
			menu.PlacementTarget = icon;
			menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;

			dp.RaiseRecordFilterDropDownPopulating(new RecordFilterDropDownPopulatingEventArgs());

			AddFilterIconMenuItem(menu, DataPresenterBase.GetString("RecordFilterDropDown_All"), !filter.HasConditions, delegate
			{
				RecordFilter.ChangeFilters(dp, true, filter.Clear);
			});

			AddFilterIconMenuItem(menu, DataPresenterBase.GetString("RecordFilterDropDown_Custom"), false, delegate
			{
				field.Owner.ShowCustomFilterSelectionControl(filter, rm);
			});

			// the values of the field among the records, each once, in order
			SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

			foreach (DataRecord record in rm.Unsorted)
			{
				if (record.FieldLayout == field.Owner)
					values[record.GetCellText(field)] = record.GetCellValue(field, CellValueType.EditAsType);
			}

			foreach (KeyValuePair<string, object> value in values)
			{
				ComparisonCondition condition = new ComparisonCondition(ComparisonOperator.Equal, value.Value);
				ConditionGroup conditions = new ConditionGroup();
				conditions.Add(condition);

				AddFilterIconMenuItem(menu, value.Key, condition.Equals(selected), delegate
				{
					RecordFilter.ChangeFilters(dp, true, delegate { filter.SetConditions(conditions); });
				});
			}

			dp.RaiseRecordFilterDropDownPopulated(new RecordFilterDropDownPopulatedEventArgs());

			menu.IsOpen = true;
		}

		private static void AddFilterIconMenuItem(ContextMenu menu, string header, bool isChecked, Action onClick)
		{
			MenuItem item = new MenuItem();
			item.Header = header;
			item.IsChecked = isChecked;
			item.Click += delegate { onClick(); };

			menu.Items.Add(item);
		}

		#endregion //FilterIcon

		#region IResizableElement Members

		object IResizableElement.ResizeContext
		{
			get { return this.Field; }
		}

		#endregion //IResizableElement Members
	}
}
