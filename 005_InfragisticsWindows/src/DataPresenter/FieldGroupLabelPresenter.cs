using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Helpers;
using System.ComponentModel;
using System.Windows.Data;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Label area of a field group.
	/// </summary>
	/// <seealso cref="FieldGroup"/>
	/// <seealso cref="FieldGroup.LabelPresenterStyleResolved"/>
	[DesignTimeVisible(false)]
	public class FieldGroupLabelPresenter : ContentControl, IWeakEventListener, IResizableElement
	{
		#region Private members

		private LabelStyleSelectorHelper _styleSelectorHelper;
		private bool _mouseClickedOnLabel;
		private Point _lastLeftButtonDownPoint;

		[ThreadStatic]
		private static WeakReference _PresenterBeingDragged;
		private DragIndicatorInfo _dragInfo;
		#endregion //Private members

		#region Dependency Properties

		#region ExpansionIndicatorVisibilityProperty

		private static readonly DependencyPropertyKey ExpansionIndicatorVisibilityPropertyKey =
			DependencyProperty.RegisterReadOnly("ExpansionIndicatorVisibility",
				typeof(Visibility), typeof(FieldGroupLabelPresenter),
				new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

		/// <summary>
		/// Identifies the <see cref="ExpansionIndicatorVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty =
			ExpansionIndicatorVisibilityPropertyKey.DependencyProperty;

		#endregion //ExpansionIndicatorVisibilityProperty

		#region FieldGroupProperty

		/// <summary>
		/// Identifies the <see cref="FieldGroup"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldGroupProperty =
			DependencyProperty.Register("FieldGroup",
			typeof(FieldGroup), typeof(FieldGroupLabelPresenter),
			new FrameworkPropertyMetadata(null,
				new PropertyChangedCallback(OnFieldGroupChanged)));


		private static void OnFieldGroupChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldGroupLabelPresenter presenter = target as FieldGroupLabelPresenter;
			FieldGroup newField = e.NewValue as FieldGroup;
			FieldGroup oldField = e.OldValue as FieldGroup;

			presenter.SetValue(LabelPresenter.FieldItemPropertyKey, newField);

			if (oldField != null)
			{
				// unsubscribe from the old field
				PropertyChangedEventManager.RemoveListener(oldField, presenter, string.Empty);

				// and unset the values that we bound/coerced
				presenter.ClearValue(LabelPresenter.FixedButtonVisibilityPropertyKey);
				presenter.ClearValue(ContentProperty);
			}

			if (newField != null)
			{
				// bind to the new field
				presenter.SetBinding(ContentProperty,
					Utilities.CreateBindingObject(FieldGroup.LabelProperty, BindingMode.OneWay, e.NewValue as FieldGroup));

				// initialize the coerced values for the new field
				presenter.SetValue(LabelPresenter.FixedButtonVisibilityPropertyKey,
					newField.FixedButtonVisibility == Visibility.Collapsed ? DependencyProperty.UnsetValue : KnownBoxes.VisibilityVisibleBox);

				// subscribe to the property changed to handle changes to based on the actions of grid element
				PropertyChangedEventManager.AddListener(newField, presenter, string.Empty);
				
				presenter.InitializeDragIndicatorInfo();

				presenter.SetValue(ExpansionIndicatorVisibilityPropertyKey,
					presenter.IsInFieldChooser || false == newField.AllowCollapsingResolved
					? DependencyProperty.UnsetValue : KnownBoxes.VisibilityVisibleBox);

				presenter.InvalidateStyleSelector();

				presenter.InitializeVisibilty();
			}
		}

		/// <summary>
		/// Called when the <see cref="FieldGroup"/> has a property change notification.
		/// </summary>
		/// <param name="e"></param>
		private void OnGroupPropertyChanged(PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "FixedButtonVisibility":
					this.SetValue(LabelPresenter.FixedButtonVisibilityPropertyKey,
						this.FieldGroup != null && this.FieldGroup.FixedButtonVisibility != Visibility.Collapsed
						? KnownBoxes.VisibilityVisibleBox : DependencyProperty.UnsetValue);
					break;

				case "AllowCollapsingResolved":
					this.SetValue(ExpansionIndicatorVisibilityPropertyKey,
						this.FieldGroup == null || this.IsInFieldChooser || false == this.FieldGroup.AllowCollapsingResolved
						? DependencyProperty.UnsetValue : KnownBoxes.VisibilityVisibleBox);
					break;

				case "LabelPresenterStyleResolved":
					this.InvalidateStyleSelector();
					break;

				case "LabelVisibility":
					this.CoerceValue(VisibilityProperty);
					break;

				case "NestingDepth":
					this.CoerceValue(MarginProperty);
					break;

				case "VisibilityResolved":
					this.InitializeVisibilty();
					break;
			}
		}
		#endregion //FieldGroupProperty

		#region FixedButtonVisibilityProperty
		/// <summary>
		/// Identifies the dependency property that determines the visibility of the fixed button or indicator.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is read-only at runtime.</para>
		/// <p class="body">When the value of this property is UnsetValue, the LabelPresenter
		/// will display the fixed button indicator based on the <see cref="FieldLayout.FixedFieldUIType"/>
		/// property value. Otherwise this property will be bound to the corresponding 
		/// relevant <see cref="FieldGroup"/> <see cref="FieldGroup.FixedButtonVisibility"/> when it is associated with
		/// that object.</p>
		/// </remarks>
		/// <seealso cref="FixedButtonVisibility"/>
		public static readonly DependencyProperty FixedButtonVisibilityProperty = LabelPresenter.FixedButtonVisibilityProperty.AddOwner(typeof(FieldGroupLabelPresenter));

		/// <summary>
		/// Returns the visibility of the fixed button.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the value of this property is UnsetValue, the LabelPresenter
		/// will display the fixed button indicator based on the <see cref="FieldLayout.FixedFieldUIType"/>
		/// property value. Otherwise this property will be bound to the corresponding 
		/// <see cref="FieldGroup.FixedButtonVisibility"/> property when it is associated with
		/// that object.</p>
		/// </remarks>
		/// <seealso cref="FixedButtonVisibilityProperty"/>
		[ReadOnly(true), Bindable(true)]
		public Visibility FixedButtonVisibility
		{
			get
			{
				return (Visibility)this.GetValue(FieldGroupLabelPresenter.FixedButtonVisibilityProperty);
			}
		}
		#endregion //FixedButtonVisibilityProperty	
    
		#region InnerBorderBrushProperty

		/// <summary>
		/// Identifies the <see cref="InnerBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InnerBorderBrushProperty =
			LabelPresenter.InnerBorderBrushProperty.AddOwner(typeof(FieldGroupLabelPresenter));
		#endregion //InnerBorderBrushProperty

		#region IsDragIndicatorProperty

		/// <summary>
		/// Identifies the <see cref="IsDragIndicator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsDragIndicatorProperty =
			DataItemPresenter.IsDragIndicatorProperty.AddOwner(typeof(FieldGroupLabelPresenter),
			new FrameworkPropertyMetadata(new PropertyChangedCallback(OnIsDragIndicatorPropertyChanged)));

		private static void OnIsDragIndicatorPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldGroupLabelPresenter presenter = target as FieldGroupLabelPresenter;
			presenter.InitializeDragIndicatorInfo();
		}
		#endregion //IsDragIndicatorProperty

		#region IsDragSourceProperty
		/// <summary>
		/// Identifies the dependency property that indicates if its corresponding manager is the source of a drag operation.
		/// </summary>
		public static readonly DependencyProperty IsDragSourceProperty =
			LabelPresenter.IsDragSourceProperty.AddOwner(typeof(FieldGroupLabelPresenter));

		/// <summary>
		/// Indicates if the element is the source of a drag operation.
		/// </summary>
		/// <seealso cref="IsDragSourceProperty"/>
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDragSource
		{
			get
			{
				return (bool)this.GetValue(IsDragSourceProperty);
			}
			set
			{
				this.SetValue(IsDragSourceProperty, value);
			}
		}
		#endregion //IsDragSourceProperty

		#region IsInFieldChooserProperty

		/// <summary>
		/// Identifies the <see cref="IsInFieldChooser"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsInFieldChooserProperty =
			LabelPresenter.IsInFieldChooserProperty.AddOwner(typeof(FieldGroupLabelPresenter),
			new FrameworkPropertyMetadata(
				new PropertyChangedCallback(OnIsInFieldChooserChanged)));

		private static void OnIsInFieldChooserChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldGroupLabelPresenter presenter = target as FieldGroupLabelPresenter;
			FieldGroup group = presenter.FieldGroup;

			if (group != null)
			{
				presenter.SetValue(ExpansionIndicatorVisibilityPropertyKey,
					presenter.IsInFieldChooser || false == group.AllowCollapsingResolved
					? DependencyProperty.UnsetValue : KnownBoxes.VisibilityVisibleBox);

				presenter.InitializeVisibilty();
			}
		}
		#endregion //IsInFieldChooserProperty

		#region IsSelectedInFieldChooserProperty

		/// <summary>
		/// Identifies the <see cref="IsSelectedInFieldChooser"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectedInFieldChooserProperty =
			LabelPresenter.IsSelectedInFieldChooserProperty.AddOwner(typeof(FieldGroupLabelPresenter));
		#endregion //IsSelectedInFieldChooserProperty

		#region OuterBorderBrushProperty

		/// <summary>
		/// Identifies the <see cref="OuterBorderBrush"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OuterBorderBrushProperty =
			LabelPresenter.OuterBorderBrushProperty.AddOwner(typeof(FieldGroupLabelPresenter));
		#endregion //OuterBorderBrushProperty

		#endregion //Dependency Properties

		#region Constructor

		static FieldGroupLabelPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(typeof(FieldGroupLabelPresenter)));
			FocusableProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

			// We need to make sure the actual cell element is clipped
			// in case the user was trying to drag the contents of the cell.
			//
			ClipProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(null, new CoerceValueCallback(VirtualizingDataRecordCellPanel.CoerceCellClip)));

			// Use our content template selector instead of the data template selector.
			ContentControl.ContentTemplateSelectorProperty.OverrideMetadata(
				typeof(FieldGroupLabelPresenter),
				new FrameworkPropertyMetadata(LabelPresenter.LPContentTemplateSelector.Instance));

			HorizontalContentAlignmentProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(HorizontalAlignment.Stretch, null, new CoerceValueCallback(CoerceHorizontalContentAlignment)));
			VerticalContentAlignmentProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(VerticalAlignment.Top, null, new CoerceValueCallback(CoerceVerticalContentAlignment)));

			UIElement.VisibilityProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(null, new CoerceValueCallback(GridUtilities.CoerceFieldElementVisibility)));

			FrameworkElement.MarginProperty.OverrideMetadata(typeof(FieldGroupLabelPresenter), new FrameworkPropertyMetadata(null, new CoerceValueCallback(GridUtilities.CoerceFieldElementMargin)));			
		}

		/// <summary>
		/// Initializes a new <see cref="FieldGroupLabelPresenter"/> instance
		/// </summary>
		public FieldGroupLabelPresenter()
		{
			_styleSelectorHelper = new LabelStyleSelectorHelper(this);
		}

		internal FieldGroupLabelPresenter(FieldGroup fieldGroup) : this()
		{
			this.SetValue(FieldGroupProperty, fieldGroup);
		}

		#endregion //Constructor

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Positions child elements and determines a size.
		/// </summary>
		/// <param name="arrangeBounds">The size that this object should use to arrange its child elements.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			Size dragSourceSize = _dragInfo != null ? _dragInfo._dragSourceSize : arrangeBounds;
			Size overallSize = _dragInfo != null ? _dragInfo._overallSize : arrangeBounds;

			if (this.VisualChildrenCount > 0)
			{
				UIElement main = this.GetVisualChild(0) as UIElement;
				main.Arrange(new Rect(dragSourceSize));
			}

			if (_dragInfo != null)
			{
				foreach (Tuple<Control, Rect> child in _dragInfo._children)
				{
					child.Item1.Arrange(child.Item2);
				}
			}

			return overallSize;
		}
		#endregion //ArrangeOverride	
    
		#region CoerceHorizontalContentAlignment

		private static object CoerceHorizontalContentAlignment(DependencyObject target, object value)
		{
			FieldGroupLabelPresenter labelPresenter = target as FieldGroupLabelPresenter;

			if (labelPresenter != null)
			{
				object defaultValue = labelPresenter.GetDefaultAlignment(false);

				if (null != defaultValue)
					return defaultValue;
			}

			return value;
		}
		#endregion //CoerceHorizontalContentAlignment

		#region CoerceVerticalContentAlignment

		private static object CoerceVerticalContentAlignment(DependencyObject target, object value)
		{
			FieldGroupLabelPresenter labelPresenter = target as FieldGroupLabelPresenter;

			if (labelPresenter != null)
			{
				object defaultValue = labelPresenter.GetDefaultAlignment(true);

				if (null != defaultValue)
					return defaultValue;
			}

			return value;
		}
		#endregion //CoerceVerticalContentAlignment

		#region GetDefaultAlignment

		private object GetDefaultAlignment(bool verticalAlignment)
		{
			FieldGroup fieldGroup = this.FieldGroup;

			if (null == fieldGroup)
				return null;

			FieldLayout layout = fieldGroup.Owner;

			if (null == layout)
				return null;

			ValueSource valueSource;

			if (verticalAlignment)
				valueSource = DependencyPropertyHelper.GetValueSource(this, ContentControl.VerticalContentAlignmentProperty);
			else
				valueSource = DependencyPropertyHelper.GetValueSource(this, ContentControl.HorizontalContentAlignmentProperty);

			// only do this if the value has not been set from any other source
			if ((int)valueSource.BaseValueSource > (int)BaseValueSource.Default)
				return null;

			if (verticalAlignment)
				return VerticalAlignment.Top;
			else
				return HorizontalAlignment.Stretch;
		}
		#endregion //GetDefaultAlignment

		#region GetVisualChild

		/// <summary>
		/// Gets the visual child of the element.
		/// </summary>
		/// <param name="index">Index of the child to return</param>
		/// <returns>Child visual at specified index value</returns>
		protected override Visual GetVisualChild(int index)
		{
			int main = base.VisualChildrenCount;
			if (index >= main && _dragInfo != null && index < _dragInfo._children.Count + main)
			{
				return _dragInfo._children[index - main].Item1;
			}

			
			return base.GetVisualChild(index);
		}
		#endregion //GetVisualChild

		#region MeasureOverride

		/// <summary>
		/// Method called during measure process
		/// </summary>
		/// <param name="constraint">Measure constraint</param>
		/// <returns>Desired sized based on child element measuring</returns>
		protected override Size MeasureOverride(Size constraint)
		{
			Size baseSize = base.MeasureOverride(constraint);

			if (null == this.FieldGroup)
			{
				CellPresenter cellPresenter = Utilities.GetAncestorFromType(this, typeof(CellPresenter), false, null, typeof(DataRecordPresenter)) as CellPresenter;

				if (null != cellPresenter)
				{
					this.FieldGroup = cellPresenter.FieldGroup;
				}
			}

			if (_dragInfo != null)
			{
				baseSize = new Size(baseSize.Width + _dragInfo._extraWidth, baseSize.Height + _dragInfo._extraHeight);

				foreach (Tuple<Control, Rect> child in _dragInfo._children)
				{
					child.Item1.Measure(child.Item2.Size);
					var newSize = child.Item1.DesiredSize;
				}
			}

			return baseSize;
		}
		#endregion //MeasureOverride

		#region OnCreateAutomationPeer
		/// <summary>
		/// Method called to create the automation peer for this element.
		/// </summary>
		/// <returns>A <see cref="FieldGroupLabelPresenterAutomationPeer"/></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FieldGroupLabelPresenterAutomationPeer(this);
		} 
		#endregion //OnCreateAutomationPeer

		#region OnLostMouseCapture

		/// <summary>
		/// Invoked when the object captured by the mouse changes.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			_mouseClickedOnLabel = false;

			base.OnLostMouseCapture(e);
		}
		#endregion //OnLostMouseCapture

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Invoked when an unhandled <see cref="UIElement.MouseLeftButtonDown"/> routed event reaches an element in its route that is
		/// derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Provides data about the <see cref="UIElement.MouseLeftButtonDown"/> event.</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			if (false == e.Handled
				&& e.MouseDevice.Captured != this
				&& e.ButtonState == MouseButtonState.Pressed)
			{
				_mouseClickedOnLabel = true;
				_lastLeftButtonDownPoint = e.GetPosition(this);
				this.CaptureMouse();

				FieldGroup thisField = this.FieldGroup;

				if (null != thisField && thisField.Owner.DataPresenter != null)
				{
					if (this.IsInFieldChooser)
					{
						if (false == this.IsKeyboardFocusWithin)
							GridUtilities.FocusTrivialAncestor(this);

						FieldChooser fieldChooser = (FieldChooser)Utilities.GetAncestorFromType(this, typeof(FieldChooser), true);

						if (null != fieldChooser)
							fieldChooser.SelectFieldHelper(thisField);

						e.Handled = true;
					}
					else
					{
						if (AllowFieldMoving.No != thisField.Owner.AllowFieldMovingResolved)
						{
							e.Handled = true;
						}
					}
				}
			}
		}
		#endregion //OnMouseLeftButtonDown

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Invoked when an unhandled <see cref="UIElement.MouseLeftButtonUp"/> routed event reaches an element in its route that is
		/// derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Provides data about the <see cref="UIElement.MouseLeftButtonUp"/> event.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			this.ProcessMouseLeftButtonUpHelper(e, false);
		}

		private void ProcessMouseLeftButtonUpHelper(MouseButtonEventArgs eventArgs, bool dragStarted)
		{
			if (_mouseClickedOnLabel)
			{
				_mouseClickedOnLabel = false;

				this.ReleaseMouseCapture();

				if (null != eventArgs
					&& eventArgs.Handled == false
					&& false == dragStarted)
				{
					IInputElement mouseOver = eventArgs.MouseDevice.DirectlyOver;

					if (mouseOver is Visual && ((Visual)mouseOver).IsDescendantOf(this))
					{
						FieldGroup field = this.FieldGroup;

						if (null != field)
						{
							if (this.IsInFieldChooser)
								eventArgs.Handled = true;
						}
					}
				}
			}
		}
		#endregion //OnMouseLeftButtonUp

		#region OnMouseMove
		/// <summary>
		/// Provides class handling for the <see cref="UIElement.MouseMove"/> routed event that occurs when the mouse moves while over an object.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (_mouseClickedOnLabel)
			{
				var mousePoint = e.GetPosition(this);
				if (GridUtilities.Distance(mousePoint, _lastLeftButtonDownPoint) >= 2)
				{
					_PresenterBeingDragged = new WeakReference(this);

					LabelPresenter.StartDragHelper(this.FieldGroup, this, this.IsInFieldChooser, () =>
						{
							// process the release
							this.ProcessMouseLeftButtonUpHelper(null, true);
						},
						e,
						true);
					
				}
			}
		}
		#endregion //OnMouseMove

		#region ToString
		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("FieldGroupLabelPresenter: ");

			if (null != this.FieldGroup)
			{
				sb.Append(this.FieldGroup.ToString());
				sb.Append(", ");
			}

			if (null != this.Content)
			{
				sb.Append(this.Content.ToString());
			}

			return sb.ToString();
		}
		#endregion //ToString 

		#region VisualChildrenCount
		/// <summary>
		/// Gets the count of child ui elements of this element.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get
			{
				int lpCount = base.VisualChildrenCount;

				if (_dragInfo != null)
				{
					lpCount += _dragInfo._children.Count;
				}

				return lpCount;
			}
		}
		#endregion //VisualChildrenCount	

		#endregion //Base class overrides

		#region Properties

		/// <summary>
		/// Returns the visibility of the expansion indicator which toggles the 'collapsed' state and 
		/// the child field groups associated with the element.
		/// </summary>
		public Visibility ExpansionIndicatorVisibility
		{
			get { return (Visibility)this.GetValue(ExpansionIndicatorVisibilityProperty); }
		}

		/// <summary>
		/// Returns or sets the <see cref="FieldGroup"/> associated with the element
		/// </summary>
		public FieldGroup FieldGroup
		{
			get { return (FieldGroup)this.GetValue(FieldGroupProperty); }
			set { this.SetValue(FieldGroupProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to paint the inner border.
		/// </summary>
		/// <seealso cref="InnerBorderBrushProperty"/>
		public Brush InnerBorderBrush
		{
			get { return (Brush)this.GetValue(InnerBorderBrushProperty); }
			set { this.SetValue(InnerBorderBrushProperty, value); }
		}

		/// <summary>
		/// When true, the cell is displayed as an indication of the drag location.
		/// </summary>
		/// <seealso cref="IsDragIndicatorProperty"/>
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDragIndicator
		{
			get { return (bool)this.GetValue(IsDragIndicatorProperty); }
			set { this.SetValue(IsDragIndicatorProperty, value); }
		}

		/// <summary>
		/// When true, the label presenter is within the field chooser.
		/// </summary>
		/// <seealso cref="IsInFieldChooserProperty"/>
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsInFieldChooser
		{
			get { return (bool)this.GetValue(IsInFieldChooserProperty); }
			set { this.SetValue(IsInFieldChooserProperty, value); }
		}

		/// <summary>
		/// When true, exposes a visual state of 'IsSelectedInFieldChooser'.
		/// </summary>
		/// <seealso cref="IsSelectedInFieldChooserProperty"/>
		[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelectedInFieldChooser
		{
			get { return (bool)this.GetValue(IsSelectedInFieldChooserProperty); }
			set { this.SetValue(IsSelectedInFieldChooserProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brush used to paint the outer border.
		/// </summary>
		/// <seealso cref="OuterBorderBrushProperty"/>
		public Brush OuterBorderBrush
		{
			get { return (Brush)this.GetValue(OuterBorderBrushProperty); }
			set { this.SetValue(OuterBorderBrushProperty, value); }
		}
		#endregion //Properties

		#region Internal Properties

		internal Nullable<Visibility> ForcedVisibility
		{
			get;
			set;
		}
		#endregion //Internal Properties

		#region Internal Methods

		internal void InvalidateStyleSelector()
		{
			if (null != this.FieldGroup && null != _styleSelectorHelper)
				_styleSelectorHelper.InvalidateStyle();
		}
		#endregion //Internal Methods

		#region Private Methods

		private void InitializeVisibilty()
		{
			FieldGroup fieldGroup = this.FieldGroup;

			if (fieldGroup != null)
				this.CoerceValue(FrameworkElement.MarginProperty);

			base.SetValue(GridUtilities.FieldVisibilityProperty, fieldGroup != null && !this.IsInFieldChooser ? fieldGroup.VisibilityResolved : DependencyProperty.UnsetValue);
		}

		private void InitializeDragIndicatorInfo()
		{
			FieldGroup field = this.FieldGroup;
			FieldGroupLabelPresenter labelPresenter = CoreUtilities.GetWeakReferenceTargetSafe(_PresenterBeingDragged) as FieldGroupLabelPresenter;

			if (field != null && this.IsDragIndicator && null != labelPresenter && labelPresenter.FieldGroup == field)
			{
				if (_dragInfo != null)
					return;

				FieldLayout layout = field.Owner;

				if (layout == null)
					return;

				VirtualizingDataRecordCellPanel panel = Utilities.GetAncestorFromType(labelPresenter, typeof(VirtualizingDataRecordCellPanel), true) as VirtualizingDataRecordCellPanel;

				if (panel != null)
				{
					_dragInfo = new DragIndicatorInfo(this, panel);
					_PresenterBeingDragged = null;

					foreach (Tuple<Control, Rect> child in _dragInfo._children)
					{
						this.AddVisualChild(child.Item1);
					}
				}
			}
			else
			{
				_dragInfo = null;
			}
		}
		#endregion //Private Methods

		#region LabelStyleSelectorHelper

		private class LabelStyleSelectorHelper : StyleSelectorHelperBase
		{
			private FieldGroupLabelPresenter _groupPresenter;

			internal LabelStyleSelectorHelper(FieldGroupLabelPresenter groupPresenter) : base(groupPresenter)
			{
				_groupPresenter = groupPresenter;
			}

			public override Style Style
			{
				get 
				{ 
					if (null == _groupPresenter)
						return null;

					FieldGroup fieldGroup = _groupPresenter.FieldGroup;

					if (null == fieldGroup)
						return null;

					return fieldGroup.LabelPresenterStyleResolved; 
				}
			}
		}
		#endregion //LabelStyleSelectorHelper
    
		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (typeof(PropertyChangedEventManager) == managerType)
			{
				PropertyChangedEventArgs propArgs = e as PropertyChangedEventArgs;

				if (null != propArgs)
				{
					FieldGroup group = sender as FieldGroup;

					if (null != group)
					{
						this.OnGroupPropertyChanged(propArgs);
					}
					else
					{
						Debug.Assert(false, "Unexpected sender type");
						return false;
					}

					return true;
				}
			}
			return false;
		}
		#endregion //IWeakEventListener Members
	
		#region IResizableElement Members

		object IResizableElement.ResizeContext
		{
			get { return this.FieldGroup; }
		}

		#endregion IResizableElement Members

		#region DragIndicatorInfo

		private class DragIndicatorInfo
		{
			private FieldGroupLabelPresenter _owner;
			internal readonly VirtualizingDataRecordCellPanel _panel;
			
			internal readonly double _extraWidth;
			internal readonly double _extraHeight;

			internal readonly Size _dragSourceSize;
			internal readonly Size _overallSize;
			internal readonly List<Tuple<Control, Rect>> _children = new List<Tuple<Control, Rect>>();

			#region Constructor
			public DragIndicatorInfo(FieldGroupLabelPresenter owner, VirtualizingDataRecordCellPanel panel)
			{
				_owner = owner;
				_panel = panel;

				var group = _owner.FieldGroup;
				FieldLayout layout = group != null ? group.Owner : null;

				if (null == layout)
					return;

				bool isHorizontal = layout.IsHorizontal;

				List<Control> unplacedElements = new List<Control>();
				FieldGroupLabelPresenter fieldGroupLabel = null;
				for (int i = 0, count = VisualTreeHelper.GetChildrenCount(panel); i < count; i++)
				{
					Control child = VisualTreeHelper.GetChild(panel, i) as Control;
					FieldItem childField = null;

					if (child is LabelPresenter)
						childField = ((LabelPresenter)child).Field;
					else if (child is FieldGroupLabelPresenter)
					{
						FieldGroupLabelPresenter childFieldGroup = ((FieldGroupLabelPresenter)child);

						if (childFieldGroup.FieldGroup == group)
							fieldGroupLabel = childFieldGroup;
						else
							childField = childFieldGroup.FieldGroup;
					}
					else if (child is CellPresenter)
					{
						CellPresenter cellPresenter = (CellPresenter)child;

						if (cellPresenter.FieldGroup == group)
							fieldGroupLabel = cellPresenter.LabelPresenter as FieldGroupLabelPresenter;
						else
							childField = cellPresenter.FieldItem;
					}

					if (null != childField && childField.IsDescendantOfGroup(group))
					{
						unplacedElements.Add(child);
					}
				}

				if (null != fieldGroupLabel && unplacedElements.Count > 0)
				{
					// we need to know the initial location and size of the group - base our
					// extension on that
					_dragSourceSize = new Size(fieldGroupLabel.ActualWidth, fieldGroupLabel.ActualHeight);

					double maxExtent = 0d;

					for (int i = 0, count = unplacedElements.Count; i < count; i++)
					{
						Control child = unplacedElements[i];

						Point location = child.TranslatePoint(new Point(), fieldGroupLabel);
						Size size = new Size(child.ActualWidth, child.ActualHeight);
						Control indicator = null;

						if (child is LabelPresenter)
						{
							LabelPresenter labelPresenter = (LabelPresenter)child;
							indicator = new LabelPresenter() { Field = labelPresenter.Field, IsDragIndicator = true };
						}
						else if (child is FieldGroupLabelPresenter)
						{
							FieldGroupLabelPresenter groupPresenter = (FieldGroupLabelPresenter)child;
							indicator = new FieldGroupLabelPresenter() { FieldGroup = groupPresenter.FieldGroup, IsDragIndicator = true };
						}
						else if (child is CellPresenter)
						{
							CellPresenter cellPresenter = (CellPresenter)child;

							if (cellPresenter.FieldGroup != group)
							{
								FrameworkElement labelPresenter = cellPresenter.LabelPresenter;
								if (null != labelPresenter)
									size = new Size(labelPresenter.ActualWidth, labelPresenter.ActualHeight);

								if (null != cellPresenter.FieldGroup)
								{
									FieldGroupLabelPresenter groupPresenter = new FieldGroupLabelPresenter() { FieldGroup = cellPresenter.FieldGroup, IsDragIndicator = true };
									indicator = groupPresenter;
								}
								else if (null != cellPresenter.Field)
								{
									LabelPresenter field = new LabelPresenter() { Field = cellPresenter.Field, IsDragIndicator = true };
									indicator = field;
								}
							}
						}

						if (null != indicator)
						{
							Rect bounds = new Rect(location, size);
							_children.Add(Tuple.Create(indicator, bounds));

							// The max extent should consider the horizontal and vertical separately
							if (isHorizontal)
								maxExtent = Math.Max(maxExtent, bounds.Right);
							else
								maxExtent = Math.Max(maxExtent, bounds.Bottom);
						}
					}

					if (isHorizontal)
					    _extraWidth = Math.Max(0d, maxExtent - fieldGroupLabel.ActualWidth);
					else
						_extraHeight = Math.Max(0d, maxExtent - fieldGroupLabel.ActualHeight);

					_overallSize = new Size(_dragSourceSize.Width + _extraWidth, _dragSourceSize.Height + _extraHeight);
				}
			}
			#endregion //Constructor

		}
		#endregion //DragIndicatorInfo
	}
}
