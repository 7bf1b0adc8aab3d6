/*
 * Lists the fields of one field layout of a data presenter (the CurrentFieldGroup, chosen in a
 * selector when the presenter has more than one layout) with a check box each: clearing it hides
 * the field, checking it shows it again; Space toggles the selected field (FieldChooserCommands).
 * Only the fields the layout lets the user hide are listed. Showing or hiding raises the presenter's
 * FieldPositionChanging (cancelable) and FieldPositionChanged events. A field's label can be
 * dragged from the chooser onto the presenter, and a label of the presenter dropped on the chooser
 * hides its field (FieldDragManager). The chooser registers with its presenter, which has it
 * re-read the fields when they change and tells it when a field of the presenter is dragged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A control that lets the user show and hide the fields of a <see cref="DataPresenterBase"/>.
	/// </summary>
	/// <seealso cref="DataPresenterBase.ShowFieldChooser()"/>
	[DesignTimeVisible(false)]
	public class FieldChooser : IGControlBase, ICommandHost
	{
		#region Member Variables

		private static ControlTemplate s_DefaultTemplate;

		private readonly ObservableCollection<FieldChooserGroup> _fieldGroups = new ObservableCollection<FieldChooserGroup>();
		private readonly ObservableCollection<Field> _currentFields = new ObservableCollection<Field>();

		#endregion //Member Variables

		#region Constructor

		static FieldChooser()
		{
			FieldChooserCommands.LoadCommands();

			Control.TemplateProperty.OverrideMetadata(typeof(FieldChooser), new FrameworkPropertyMetadata(GetDefaultTemplate()));

			// the check box of a listed field toggles the field's visibility
			EventManager.RegisterClassHandler(typeof(FieldChooser), ButtonBase.ClickEvent, new RoutedEventHandler(OnCheckBoxClick));
		}

		/// <summary>
		/// Initializes a new <see cref="FieldChooser"/>
		/// </summary>
		public FieldChooser()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		#region Commands

		/// <summary>
		/// Returns the commands whose keys the field chooser processes.
		/// </summary>
		protected internal override CommandsBase Commands
		{
			get { return FieldChooserCommands.Instance; }
		}

		#endregion //Commands

		#endregion //Base class overrides

		#region Properties

		#region CurrentFieldGroup

		/// <summary>
		/// Identifies the <see cref="CurrentFieldGroup"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CurrentFieldGroupProperty = DependencyProperty.Register("CurrentFieldGroup",
			typeof(FieldChooserGroup), typeof(FieldChooser), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCurrentFieldGroupChanged)));

		private static void OnCurrentFieldGroupChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((FieldChooser)target).ReInitializeCurrentFields();
		}

		/// <summary>
		/// Gets/sets the group whose fields are listed.
		/// </summary>
		public FieldChooserGroup CurrentFieldGroup
		{
			get { return (FieldChooserGroup)this.GetValue(CurrentFieldGroupProperty); }
			set { this.SetValue(CurrentFieldGroupProperty, value); }
		}

		#endregion //CurrentFieldGroup

		#region CurrentFields

		/// <summary>
		/// Returns the fields listed: those of the <see cref="CurrentFieldGroup"/> the user may hide.
		/// </summary>
		public ReadOnlyObservableCollection<Field> CurrentFields
		{
			get { return new ReadOnlyObservableCollection<Field>(_currentFields); }
		}

		#endregion //CurrentFields

		#region DataPresenter

		/// <summary>
		/// Identifies the <see cref="DataPresenter"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DataPresenterProperty = DependencyProperty.Register("DataPresenter",
			typeof(DataPresenterBase), typeof(FieldChooser), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDataPresenterChanged)));

		private static void OnDataPresenterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldChooser fc = (FieldChooser)target;
			DataPresenterBase oldDp = e.OldValue as DataPresenterBase;
			DataPresenterBase newDp = e.NewValue as DataPresenterBase;

			if (null != oldDp)
				oldDp.UnregisterFieldChooser(fc);

			if (null != newDp)
				newDp.RegisterFieldChooser(fc);

			FieldLayout fl = null != newDp ? newDp.DefaultFieldLayout : null;

			if (null == fl && null != newDp && newDp.FieldLayouts.Count > 0)
				fl = newDp.FieldLayouts[0];

			fc.CurrentFieldGroup = null != fl ? new FieldChooserGroup(fl, null) : null;
			fc.ReInitializeCurrentFields();
			fc.UpdateIsDraggingItemFromDataPresenter();
		}

		/// <summary>
		/// Gets/sets the data presenter whose fields are listed.
		/// </summary>
		public DataPresenterBase DataPresenter
		{
			get { return (DataPresenterBase)this.GetValue(DataPresenterProperty); }
			set { this.SetValue(DataPresenterProperty, value); }
		}

		#endregion //DataPresenter

		#region FieldGroups

		/// <summary>
		/// Returns the groups the user can select: one for each field layout of the <see cref="DataPresenter"/>.
		/// </summary>
		public ReadOnlyObservableCollection<FieldChooserGroup> FieldGroups
		{
			get { return new ReadOnlyObservableCollection<FieldChooserGroup>(_fieldGroups); }
		}

		#endregion //FieldGroups

		#region FieldGroupSelectorVisibility

		/// <summary>
		/// Identifies the <see cref="FieldGroupSelectorVisibility"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldGroupSelectorVisibilityProperty = DependencyProperty.Register("FieldGroupSelectorVisibility",
			typeof(Visibility?), typeof(FieldChooser), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldGroupSelectorVisibilityChanged)));

		private static void OnFieldGroupSelectorVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((FieldChooser)target).UpdateFieldGroupSelectorVisibilityResolved();
		}

		/// <summary>
		/// Gets/sets the visibility of the group selector; null (the default) shows it when there is more than one group.
		/// </summary>
		public Visibility? FieldGroupSelectorVisibility
		{
			get { return (Visibility?)this.GetValue(FieldGroupSelectorVisibilityProperty); }
			set { this.SetValue(FieldGroupSelectorVisibilityProperty, value); }
		}

		#endregion //FieldGroupSelectorVisibility

		#region FieldGroupSelectorVisibilityResolved

		private static readonly DependencyPropertyKey FieldGroupSelectorVisibilityResolvedPropertyKey =
			DependencyProperty.RegisterReadOnly("FieldGroupSelectorVisibilityResolved", typeof(Visibility), typeof(FieldChooser),
				new FrameworkPropertyMetadata(KnownBoxes.VisibilityCollapsedBox));

		/// <summary>
		/// Identifies the <see cref="FieldGroupSelectorVisibilityResolved"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldGroupSelectorVisibilityResolvedProperty = FieldGroupSelectorVisibilityResolvedPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the visibility of the group selector.
		/// </summary>
		public Visibility FieldGroupSelectorVisibilityResolved
		{
			get { return (Visibility)this.GetValue(FieldGroupSelectorVisibilityResolvedProperty); }
		}

		#endregion //FieldGroupSelectorVisibilityResolved

		#region IsDraggingItemFromDataPresenter

		private static readonly DependencyPropertyKey IsDraggingItemFromDataPresenterPropertyKey =
			DependencyProperty.RegisterReadOnly("IsDraggingItemFromDataPresenter", typeof(bool), typeof(FieldChooser),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsDraggingItemFromDataPresenter"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsDraggingItemFromDataPresenterProperty = IsDraggingItemFromDataPresenterPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns true while a field of the data presenter is dragged (and can be dropped on the chooser to hide it).
		/// </summary>
		public bool IsDraggingItemFromDataPresenter
		{
			get { return (bool)this.GetValue(IsDraggingItemFromDataPresenterProperty); }
		}

		#endregion //IsDraggingItemFromDataPresenter

		#region SelectedField

		/// <summary>
		/// Identifies the <see cref="SelectedField"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SelectedFieldProperty = DependencyProperty.Register("SelectedField",
			typeof(FieldItem), typeof(FieldChooser), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gets/sets the selected field, whose visibility the ToggleVisibility command toggles.
		/// </summary>
		public FieldItem SelectedField
		{
			get { return (FieldItem)this.GetValue(SelectedFieldProperty); }
			set { this.SetValue(SelectedFieldProperty, value); }
		}

		#endregion //SelectedField

		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region ReInitializeCurrentFields

		/// <summary>
		/// Reads the field layouts and the fields of the current group again.
		/// </summary>
		internal void ReInitializeCurrentFields()
		{
			DataPresenterBase dp = this.DataPresenter;

			_fieldGroups.Clear();

			if (null != dp)
			{
				foreach (FieldLayout fl in dp.FieldLayouts)
					_fieldGroups.Add(new FieldChooserGroup(fl, null));
			}

			_currentFields.Clear();

			FieldChooserGroup group = this.CurrentFieldGroup;

			if (null != group && null != group.FieldLayout)
			{
				foreach (Field field in group.FieldLayout.Fields)
				{
					if (AllowFieldHiding.Never != field.AllowHidingResolved)
						_currentFields.Add(field);
				}
			}

			if (null != this.SelectedField && !_currentFields.Contains(this.SelectedField as Field))
				this.ClearValue(SelectedFieldProperty);

			this.UpdateFieldGroupSelectorVisibilityResolved();
		}

		#endregion //ReInitializeCurrentFields

		#region SelectFieldHelper

		/// <summary>
		/// Selects the field (e.g. when its label in the chooser is clicked) and moves the focus to the chooser.
		/// </summary>
		internal void SelectFieldHelper(FieldItem field)
		{
			this.SelectedField = field;

			if (!this.IsKeyboardFocusWithin)
				this.Focus();
		}

		#endregion //SelectFieldHelper

		#region ToggleVisibility

		/// <summary>
		/// Hides the field if it is visible and may be hidden, else shows it; returns true if the visibility changed.
		/// </summary>
		internal bool ToggleVisibility(FieldItem field)
		{
			if (null == field)
				return false;

			bool hide = field.Visibility == Visibility.Visible;

			if (hide && AllowFieldHiding.Never == field.AllowHidingResolved)
				return false;

			FieldPositionChangeReason reason = hide ? FieldPositionChangeReason.Hidden : FieldPositionChangeReason.Displayed;
			DataPresenterBase dp = null != field.Owner ? field.Owner.DataPresenter : this.DataPresenter;

			if (null != dp)
			{
				FieldPositionChangingEventArgs args = new FieldPositionChangingEventArgs(field as Field, reason);

				dp.RaiseFieldPositionChanging(args);

				if (args.Cancel)
					return false;
			}

			field.Visibility = hide ? Visibility.Collapsed : Visibility.Visible;

			if (null != dp)
				dp.RaiseFieldPositionChanged(new FieldPositionChangedEventArgs(field as Field, reason));

			return true;
		}

		#endregion //ToggleVisibility

		#region UpdateIsDraggingItemFromDataPresenter

		/// <summary>
		/// Updates <see cref="IsDraggingItemFromDataPresenter"/>: a field of the presenter, not one of the chooser's own labels, is dragged.
		/// </summary>
		internal void UpdateIsDraggingItemFromDataPresenter()
		{
			DataPresenterBase dp = this.DataPresenter;
			bool isDragging = null != dp && dp.IsDraggingField && !this.IsMouseCaptureWithin;

			this.SetValue(IsDraggingItemFromDataPresenterPropertyKey, KnownBoxes.FromValue(isDragging));
		}

		#endregion //UpdateIsDraggingItemFromDataPresenter

		#endregion //Internal Methods

		#region Private Methods

		#region GetDefaultTemplate

		// The group selector on top and below it the list of fields, each with a check box showing whether it is visible.
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory selector = new FrameworkElementFactory(typeof(ComboBox));
				selector.SetValue(DockPanel.DockProperty, Dock.Top);
				selector.SetBinding(ItemsControl.ItemsSourceProperty, GridUtilities.CreateTemplatedParentBinding("FieldGroups", BindingMode.OneWay));
				selector.SetBinding(Selector.SelectedItemProperty, GridUtilities.CreateTemplatedParentBinding("CurrentFieldGroup", BindingMode.TwoWay));
				selector.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding("FieldGroupSelectorVisibilityResolved", BindingMode.OneWay));

				Binding isVisible = new Binding("Visibility");
				isVisible.Mode = BindingMode.OneWay;
				isVisible.Converter = IsVisibleConverter.Instance;

				FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
				checkBox.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
				checkBox.SetBinding(ToggleButton.IsCheckedProperty, isVisible);

				FrameworkElementFactory label = new FrameworkElementFactory(typeof(LabelPresenter));
				label.SetBinding(DataItemPresenter.FieldProperty, new Binding());
				label.SetValue(LabelPresenter.IsInFieldChooserProperty, KnownBoxes.TrueBox);

				FrameworkElementFactory item = new FrameworkElementFactory(typeof(DockPanel));
				item.AppendChild(checkBox);
				item.AppendChild(label);

				DataTemplate itemTemplate = new DataTemplate();
				itemTemplate.VisualTree = item;
				itemTemplate.Seal();

				FrameworkElementFactory list = new FrameworkElementFactory(typeof(ListBox));
				list.SetBinding(ItemsControl.ItemsSourceProperty, GridUtilities.CreateTemplatedParentBinding("CurrentFields", BindingMode.OneWay));
				list.SetBinding(Selector.SelectedItemProperty, GridUtilities.CreateTemplatedParentBinding("SelectedField", BindingMode.TwoWay));
				list.SetValue(ItemsControl.ItemTemplateProperty, itemTemplate);

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
				root.AppendChild(selector);
				root.AppendChild(list);

				ControlTemplate template = new ControlTemplate(typeof(FieldChooser));
				template.VisualTree = root;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region OnCheckBoxClick

		private static void OnCheckBoxClick(object sender, RoutedEventArgs e)
		{
			CheckBox checkBox = e.OriginalSource as CheckBox;
			FieldItem field = null != checkBox ? checkBox.DataContext as FieldItem : null;

			if (null == field)
				return;

			FieldChooser fc = (FieldChooser)sender;

			fc.SelectedField = field;
			fc.ToggleVisibility(field);

			// show the field's actual state (the toggle may have been canceled)
			checkBox.GetBindingExpression(ToggleButton.IsCheckedProperty).UpdateTarget();
			e.Handled = true;
		}

		#endregion //OnCheckBoxClick

		#region UpdateFieldGroupSelectorVisibilityResolved

		private void UpdateFieldGroupSelectorVisibilityResolved()
		{
			Visibility? visibility = this.FieldGroupSelectorVisibility;
			Visibility resolved = visibility ?? (_fieldGroups.Count > 1 ? Visibility.Visible : Visibility.Collapsed);

			this.SetValue(FieldGroupSelectorVisibilityResolvedPropertyKey, resolved);
		}

		#endregion //UpdateFieldGroupSelectorVisibilityResolved

		#endregion //Private Methods

		#endregion //Methods

		#region ICommandHost Members

		long ICommandHost.GetCurrentState(long statesToQuery)
		{
			// the commands need no state
			return 0;
		}

		bool ICommandHost.CanExecute(ExecuteCommandInfo commandInfo)
		{
			RoutedCommand command = commandInfo.RoutedCommand;

			if (command == FieldChooserCommands.ToggleVisibility)
				return null != (commandInfo.Parameter as FieldItem ?? this.SelectedField);

			if (command == FieldChooserCommands.Stop)
				return null != this.DataPresenter && this.DataPresenter.IsDraggingField;

			return false;
		}

		bool ICommandHost.Execute(ExecuteCommandInfo commandInfo)
		{
			RoutedCommand command = commandInfo.RoutedCommand;

			if (command == FieldChooserCommands.ToggleVisibility)
				return this.ToggleVisibility(commandInfo.Parameter as FieldItem ?? this.SelectedField);

			if (command == FieldChooserCommands.Stop)
			{
				DataPresenterBase dp = this.DataPresenter;

				if (null == dp || !dp.IsDraggingField)
					return false;

				// ends the drag as canceled
				((ISelectionHost)dp).OnDragEnd(true);
				return true;
			}

			return false;
		}

		#endregion //ICommandHost Members

		#region IsVisibleConverter Class

		// Visibility.Visible to true, any other visibility to false.
		private class IsVisibleConverter : IValueConverter
		{
			internal static readonly IsVisibleConverter Instance = new IsVisibleConverter();

			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return KnownBoxes.FromValue(value is Visibility && (Visibility)value == Visibility.Visible);
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return Binding.DoNothing;
			}
		}

		#endregion //IsVisibleConverter Class
	}
}
