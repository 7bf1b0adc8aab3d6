/*
 * Keeps a header prefix element's read-only state in step with its field layout: the visibility of
 * three menu prompts, whether cross-field record filters are active, and a description of those
 * filters. When the field layout changes, a weak property-changed subscription moves from the old
 * layout to the new one, and the weak event callback sends changes of the resolved display mode,
 * resolved menu options or cross-field filters to InitializeProperties. InitializeProperties also
 * runs again when the RecordManager property changes. For sibling-scoped filtering it also runs
 * whenever a tracker reports a new version of the record manager's resolved filters. A helper
 * picks this element's style through the data presenter's style selector.
 */
using Infragistics.Windows.Internal;
using System;
using System.Windows;
using System.ComponentModel;
using Infragistics.Windows.Helpers;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Infragistics.Windows.DataPresenter
{
	#region HeaderPrefixArea Class

	/// <summary>
	/// Represents the element within a <see cref="HeaderPresenter"/> that displays a summary of criteria applied as a <see cref="CrossFieldRecordFilter"/>.
	/// </summary>
	[DesignTimeVisibleAttribute(false)]
	public class HeaderPrefixArea : RecordPrefixArea, IWeakEventListener
	{
		#region Member Variables

		/// <summary>
		/// Weak reference to the record manager whose resolved filters are being version-tracked.
		/// It is compared with the current manager so a tracker is rebuilt only when the manager
		/// differs, and it does not keep the manager reachable from this element.
		/// </summary>
		private System.WeakReference _recordManager;
		/// <summary>
		/// Tracker on the Version property of that manager's resolved filter collection. Holding it
		/// in a field keeps it referenced by this element, and replacing it releases this element's
		/// reference to the previous tracker.
		/// </summary>
		private PropertyValueTracker _versionTracker;

		#endregion // Member Variables

		#region Dependency Properties

		#region ActiveFiltersDescription

		/// <summary>
		/// Read-only: it is written only through the private key in InitializeProperties. Its
		/// default is null, which is also what ClearValue restores when no filters are active.
		/// </summary>
		private static readonly DependencyPropertyKey ActiveFiltersDescriptionPropertyKey = DependencyProperty.RegisterReadOnly("ActiveFiltersDescription", typeof(string), typeof(HeaderPrefixArea), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
		
		/// <summary>
		/// Identifies the 'ActiveFiltersDescription' dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveFiltersDescriptionProperty = ActiveFiltersDescriptionPropertyKey.DependencyProperty;

		#endregion // ActiveFiltersDescription
		
		#region ClearCrossFieldRecordFiltersPrompt

		/// <summary>
		/// Identifies the <see cref="ClearCrossFieldRecordFiltersPrompt"/> dependency property
		/// </summary>
		/// <seealso cref="ClearCrossFieldRecordFiltersPrompt"/>
		public static readonly DependencyProperty ClearCrossFieldRecordFiltersPromptProperty = DependencyProperty.Register("ClearCrossFieldRecordFiltersPrompt",
			typeof(string), typeof(HeaderPrefixArea),
			new FrameworkPropertyMetadata());
		#endregion //ClearCrossFieldRecordFiltersPrompt	
        
        #region ClearCrossFieldRecordFiltersVisibility

        /// <summary>
        /// Read-only key with a default of Visible, so ClearValue in InitializeProperties shows the
        /// prompt and only an explicit Collapsed hides it.
        /// </summary>
        private static readonly DependencyPropertyKey ClearCrossFieldRecordFiltersVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("ClearCrossFieldRecordFiltersVisibility", typeof(Visibility),
            typeof(HeaderPrefixArea), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Identifies the <see cref="ClearCrossFieldRecordFiltersVisibility"/> dependency property
        /// </summary>
        /// <seealso cref="ClearCrossFieldRecordFiltersVisibility"/>
        public static readonly DependencyProperty ClearCrossFieldRecordFiltersVisibilityProperty = ClearCrossFieldRecordFiltersVisibilityPropertyKey.DependencyProperty;

        #endregion //ClearCrossFieldRecordFiltersVisibility	        

		#region HasActiveFilters

		/// <summary>
		/// Default false; it is set to true only together with a non-null description.
		/// </summary>
		private static readonly DependencyPropertyKey HasActiveFiltersPropertyKey = DependencyProperty.RegisterReadOnly("HasActiveFilters", typeof(bool), typeof(HeaderPrefixArea), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		
		/// <summary>
		/// Identifies the 'HasActiveFilters' dependency property
		/// </summary>
		public static readonly DependencyProperty HasActiveFiltersProperty = HasActiveFiltersPropertyKey.DependencyProperty;

		#endregion // HasActiveFilters
		
		#region ShowCrossFieldRecordFiltersPrompt

		/// <summary>
		/// Identifies the <see cref="ShowCrossFieldRecordFiltersPrompt"/> dependency property
		/// </summary>
		/// <seealso cref="ShowCrossFieldRecordFiltersPrompt"/>
        public static readonly DependencyProperty ShowCrossFieldRecordFiltersPromptProperty = DependencyProperty.Register("ShowCrossFieldRecordFiltersPrompt",
			typeof(string), typeof(HeaderPrefixArea),
			new FrameworkPropertyMetadata());
		#endregion //ShowCrossFieldRecordFiltersPrompt	
    
        #region ShowCrossFieldRecordFiltersVisibility

        /// <summary>
        /// Same pattern: default Visible, collapsed only when the ShowCrossFieldRecordFiltersDialog
        /// menu option is absent.
        /// </summary>
        private static readonly DependencyPropertyKey ShowCrossFieldRecordFiltersVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("ShowCrossFieldRecordFiltersVisibility", typeof(Visibility),
            typeof(HeaderPrefixArea), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Identifies the <see cref="ShowCrossFieldRecordFiltersVisibility"/> dependency property
        /// </summary>
        /// <seealso cref="ShowCrossFieldRecordFiltersVisibility"/>
        public static readonly DependencyProperty ShowCrossFieldRecordFiltersVisibilityProperty = ShowCrossFieldRecordFiltersVisibilityPropertyKey.DependencyProperty;

        #endregion //ShowCrossFieldRecordFiltersVisibility	     
    
        #region ShowFieldChooserPrompt

        /// <summary>
        /// Identifies the <see cref="ShowFieldChooserPrompt"/> dependency property
        /// </summary>
        /// <seealso cref="ShowFieldChooserPrompt"/>
        public static readonly DependencyProperty ShowFieldChooserPromptProperty = DependencyProperty.Register("ShowFieldChooserPrompt",
            typeof(string), typeof(HeaderPrefixArea),
            new FrameworkPropertyMetadata());
        #endregion //ShowFieldChooserPrompt	

        #region ShowFieldChooserVisibility

        /// <summary>
        /// Default Visible; collapsed only when the ShowFieldChooserDialog option is absent.
        /// </summary>
        private static readonly DependencyPropertyKey ShowFieldChooserVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("ShowFieldChooserVisibility", typeof(Visibility),
            typeof(HeaderPrefixArea), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Identifies the <see cref="ShowFieldChooserVisibility"/> dependency property
        /// </summary>
        /// <seealso cref="ShowFieldChooserVisibility"/>
        public static readonly DependencyProperty ShowFieldChooserVisibilityProperty = ShowFieldChooserVisibilityPropertyKey.DependencyProperty;

        #endregion //ShowFieldChooserVisibility	        

		#endregion // Dependency Properties

		#region Constructor

		static HeaderPrefixArea()
		{
			// Points the default style key at this type, so a theme style keyed by
			// HeaderPrefixArea is used rather than one for the base class.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderPrefixArea), new FrameworkPropertyMetadata(typeof(HeaderPrefixArea)));
		}

		/// <summary>
		/// Initializes a new instance of <see cref="HeaderPrefixArea"/>
		/// </summary>
		public HeaderPrefixArea()
		{
			// without a template from a style the built-in one shows the buttons
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());
		}

		#endregion // Constructor

		#region Base class overrides

		internal override StyleSelectorHelperBase CreateStyleSelectorHelper()
		{
			// The helper resolves this element's style through the data presenter's header prefix
			// area style selector.
			return new HeaderPrefixAreaStyleSelectorHelper(this);
		}

		/// <summary>
		/// Moves the property-changed subscription from the old layout to the new one. The empty
		/// property name subscribes to every property, and the listener filters by name. When the
		/// layout becomes null, InitializeProperties is not called, so the properties keep their
		/// last values.
		/// </summary>
		internal override void OnFieldLayoutChanged(FieldLayout newValue, FieldLayout oldValue)
		{
			if (null != oldValue)
			{
				PropertyChangedEventManager.RemoveListener(oldValue, this, string.Empty);
			}

			if (null != newValue)
			{
				PropertyChangedEventManager.AddListener(newValue, this, string.Empty);

				// An initial sync is needed because no change notification arrives for values
				// already in place on the new layout.
				this.InitializeProperties();
			}
		}

		#endregion // Base class overrides		
    
        #region Overrides

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("HeaderPrefixArea: ");

			// With no record, the result is just the prefix text.
			if (this.Record != null)
				sb.Append(this.Record.ToString());

			return sb.ToString();
		}
    
        #endregion //Overrides

		#region Properties

		#region Public Properties
		
		#region ActiveFiltersDescription

		/// <summary>
		/// Gets the description for the current set of active <see cref="CrossFieldRecordFilter"/> objects.
		/// </summary>
		/// <seealso cref="CrossFieldRecordFilter"/>
		/// <seealso cref="ActiveFiltersDescriptionProperty"/>
		/// <seealso cref="HasActiveFiltersProperty"/>
		public string ActiveFiltersDescription
		{
			get
			{
				return (string)this.GetValue(HeaderPrefixArea.ActiveFiltersDescriptionProperty);
			}
		}

		#endregion // ActiveFiltersDescription
		
		#region ClearCrossFieldRecordFiltersPrompt

		/// <summary>
		/// Gets/sets the text of the prompt that clears the cross field record filters.
		/// </summary>
        /// <seealso cref="ClearCrossFieldRecordFiltersPromptProperty"/>
		/// <seealso cref="HeaderPrefixArea.ClearCrossFieldRecordFiltersVisibility"/>
		/// <seealso cref="HeaderPrefixAreaMenuOptions.ClearCrossFieldRecordFilters"/>
        [Bindable(true)]
        public string ClearCrossFieldRecordFiltersPrompt
		{
			get { return (string)this.GetValue(HeaderPrefixArea.ClearCrossFieldRecordFiltersPromptProperty); }
			set { this.SetValue(HeaderPrefixArea.ClearCrossFieldRecordFiltersPromptProperty, value); }
		}     
		#endregion //ClearCrossFieldRecordFiltersPrompt	
        
        #region ClearCrossFieldRecordFiltersVisibility

        /// <summary>
        /// Gets the visibility of the ClearCrossFieldRecordFiltersPrompt.
        /// </summary>
        /// <seealso cref="ClearCrossFieldRecordFiltersVisibilityProperty"/>
        [Bindable(true)]
        public Visibility ClearCrossFieldRecordFiltersVisibility
        {
            get { return (Visibility)this.GetValue(HeaderPrefixArea.ClearCrossFieldRecordFiltersVisibilityProperty); }
        }

        #endregion //ClearCrossFieldRecordFiltersVisibility			
    
		#region HasActiveFilters

		/// <summary>
		/// Indicates whether there is at least one active <see cref="CrossFieldRecordFilter"/>.
		/// </summary>
		/// <seealso cref="CrossFieldRecordFilter"/>
		/// <seealso cref="HasActiveFiltersProperty"/>
		/// <seealso cref="ActiveFiltersDescriptionProperty"/>
		public bool HasActiveFilters
		{
			get
			{
				return (bool)this.GetValue(HeaderPrefixArea.HasActiveFiltersProperty);
			}
		}

		#endregion // HasActiveFilters
    
        #region ShowCrossFieldRecordFiltersPrompt

        /// <summary>
        /// Gets/sets the text of the prompt that shows the cross field record filters dialog.
        /// </summary>
        /// <seealso cref="ShowCrossFieldRecordFiltersPromptProperty"/>
        /// <seealso cref="ShowCrossFieldRecordFiltersVisibility"/>
        [Bindable(true)]
        public string ShowCrossFieldRecordFiltersPrompt
        {
            get { return (string)this.GetValue(HeaderPrefixArea.ShowCrossFieldRecordFiltersPromptProperty); }
            set { this.SetValue(HeaderPrefixArea.ShowCrossFieldRecordFiltersPromptProperty, value); }
        }     
        #endregion //ShowCrossFieldRecordFiltersPrompt	
        
        #region ShowCrossFieldRecordFiltersVisibility

        /// <summary>
        /// Gets the visibility of the <see cref="ShowCrossFieldRecordFiltersPrompt"/>.
        /// </summary>
        /// <seealso cref="ShowCrossFieldRecordFiltersVisibilityProperty"/>
        [Bindable(true)]
        public Visibility ShowCrossFieldRecordFiltersVisibility
        {
            get { return (Visibility)this.GetValue(HeaderPrefixArea.ShowCrossFieldRecordFiltersVisibilityProperty); }
        }

        #endregion //ShowCrossFieldRecordFiltersVisibility	    
    
        #region ShowFieldChooserPrompt

        /// <summary>
        /// Gets/sets the text of the prompt that shows the field chooser.
        /// </summary>
        /// <seealso cref="ShowFieldChooserPromptProperty"/>
        /// <seealso cref="ShowFieldChooserVisibility"/>
        [Bindable(true)]
        public string ShowFieldChooserPrompt
        {
            get { return (string)this.GetValue(HeaderPrefixArea.ShowFieldChooserPromptProperty); }
            set { this.SetValue(HeaderPrefixArea.ShowFieldChooserPromptProperty, value); }
        }
        #endregion //ShowFieldChooserPrompt	

        #region ShowFieldChooserVisibility

        /// <summary>
        /// Gets the visibility of the <see cref="ShowFieldChooserPrompt"/>.
        /// </summary>
        /// <seealso cref="ShowFieldChooserVisibilityProperty"/>
        [Bindable(true)]
        public Visibility ShowFieldChooserVisibility
        {
            get { return (Visibility)this.GetValue(HeaderPrefixArea.ShowFieldChooserVisibilityProperty); }
        }

        #endregion //ShowFieldChooserVisibility	        

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Private Methods		

		#region Default Template

		private static ControlTemplate s_DefaultTemplate;

		/// <summary>
		/// The built-in template, by the layout's <see cref="Infragistics.Windows.DataPresenter.FieldLayout.HeaderPrefixAreaDisplayModeResolved"/>:
		/// a button showing the field chooser (FieldChooserButton), or a menu button (Menu, MenuAndFilterUIWhenActive)
		/// whose tooltip is the <see cref="ActiveFiltersDescription"/> and which opens the buttons the Visibility properties
		/// show; each button runs its command and has its prompt as tooltip.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory items = new FrameworkElementFactory(typeof(StackPanel));
				items.SetValue(Panel.BackgroundProperty, SystemColors.ControlBrush);
				items.AppendChild(CreateButton(DataPresenterCommands.ShowFieldChooser, "\u2261", ShowFieldChooserPromptProperty, ShowFieldChooserVisibilityProperty));
				items.AppendChild(CreateButton(DataPresenterCommands.ShowCrossFieldRecordFilters, "\u2026", ShowCrossFieldRecordFiltersPromptProperty, ShowCrossFieldRecordFiltersVisibilityProperty));

				// there is nothing to clear without active filters
				FrameworkElementFactory clear = CreateButton(DataPresenterCommands.ClearCrossFieldRecordFilters, "\u00D7", ClearCrossFieldRecordFiltersPromptProperty, ClearCrossFieldRecordFiltersVisibilityProperty);
				clear.SetBinding(UIElement.IsEnabledProperty, GridUtilities.CreateTemplatedParentBinding("HasActiveFilters", BindingMode.OneWay));
				items.AppendChild(clear);

				Binding isOpen = new Binding("IsChecked");
				isOpen.ElementName = "Menu";
				isOpen.Mode = BindingMode.TwoWay;

				FrameworkElementFactory popup = new FrameworkElementFactory(typeof(Popup));
				popup.SetValue(Popup.StaysOpenProperty, false);
				popup.SetBinding(Popup.IsOpenProperty, isOpen);
				popup.AppendChild(items);

				FrameworkElementFactory menu = new FrameworkElementFactory(typeof(ToggleButton), "Menu");
				menu.SetValue(ContentControl.ContentProperty, "\u25BE");
				menu.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
				menu.SetBinding(FrameworkElement.ToolTipProperty, GridUtilities.CreateTemplatedParentBinding("ActiveFiltersDescription", BindingMode.OneWay));

				FrameworkElementFactory fieldChooser = CreateButton(DataPresenterCommands.ShowFieldChooser, "\u2261", ShowFieldChooserPromptProperty, null);
				fieldChooser.Name = "FieldChooser";
				fieldChooser.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(Grid));
				root.AppendChild(fieldChooser);
				root.AppendChild(menu);
				root.AppendChild(popup);

				s_DefaultTemplate = CreateDefaultTemplate(typeof(HeaderPrefixArea), root,
					CreateDisplayModeTrigger(HeaderPrefixAreaDisplayMode.FieldChooserButton, "FieldChooser"),
					CreateDisplayModeTrigger(HeaderPrefixAreaDisplayMode.Menu, "Menu"),
					CreateDisplayModeTrigger(HeaderPrefixAreaDisplayMode.MenuAndFilterUIWhenActive, "Menu"));
			}

			return s_DefaultTemplate;
		}

		// A button running the command, with the prompt as tooltip, shown as the visibility property says (when given).
		private static FrameworkElementFactory CreateButton(RoutedCommand command, string glyph, DependencyProperty promptProperty, DependencyProperty visibilityProperty)
		{
			FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
			button.SetValue(ContentControl.ContentProperty, glyph);
			button.SetValue(FrameworkElement.TagProperty, command);
			button.SetBinding(FrameworkElement.ToolTipProperty, GridUtilities.CreateTemplatedParentBinding(promptProperty.Name, BindingMode.OneWay));
			button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));

			if (null != visibilityProperty)
				button.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding(visibilityProperty.Name, BindingMode.OneWay));

			return button;
		}

		// Shows the named element of the template while the layout resolves the display mode.
		private static DataTrigger CreateDisplayModeTrigger(HeaderPrefixAreaDisplayMode displayMode, string elementName)
		{
			DataTrigger trigger = new DataTrigger();
			trigger.Binding = GridUtilities.CreateTemplatedParentBinding("FieldLayout.HeaderPrefixAreaDisplayModeResolved", BindingMode.OneWay);
			trigger.Value = displayMode;
			trigger.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Visible, elementName));

			return trigger;
		}

		// Closes the menu and runs the button's command: the field chooser for the area's field layout, the cross-field
		// filter commands for the records the header is shown with (as InitializeProperties finds them).
		private static void OnButtonClick(object sender, RoutedEventArgs e)
		{
			FrameworkElement button = (FrameworkElement)sender;
			HeaderPrefixArea area = button.TemplatedParent as HeaderPrefixArea;
			FieldLayout fl = null != area ? area.FieldLayout : null;
			DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

			if (null == dp)
				return;

			ToggleButton menu = area.GetTemplateChild("Menu") as ToggleButton;

			if (null != menu)
				menu.IsChecked = false;

			RoutedCommand command = (RoutedCommand)button.Tag;
			HeaderPresenter hp = Utilities.GetAncestorFromType(area, typeof(HeaderPresenter), true) as HeaderPresenter;
			object parameter = command != DataPresenterCommands.ShowFieldChooser && null != hp && hp.DataContext is Record ? hp.DataContext : fl;

			dp.ExecuteCommand(command, parameter);
			e.Handled = true;
		}

		#endregion // Default Template

		#region InitializeProperties

		/// <summary>
		/// Recomputes prompt visibilities and the active-filter state from the resolved display
		/// mode and menu options. It runs on every relevant change, so each step sets or clears its
		/// property outright rather than depending on the previous value.
		/// </summary>
		private void InitializeProperties()
		{
			FieldLayout f = this.FieldLayout;
			// Without a layout nothing can be resolved, and every property keeps its current
			// value.
			if (f == null)
				return;

			HeaderPrefixAreaDisplayMode displayMode = f.HeaderPrefixAreaDisplayModeResolved;

			switch(displayMode)
			{
				// Any other display mode leaves every property untouched.
				default:
					return;
				// These modes go on to the option checks, and the active-filter state is set or
				// reset at the end.
				case HeaderPrefixAreaDisplayMode.MenuAndFilterUIWhenActive:
				case HeaderPrefixAreaDisplayMode.FilterUIWhenActive:
				case HeaderPrefixAreaDisplayMode.Menu:
					break;
			}

            // In Menu mode this becomes true only when a filter-related option is on; the field
            // chooser option alone does not request a filter description.
            bool menuOptionsVisible = displayMode != HeaderPrefixAreaDisplayMode.Menu;

			HeaderPrefixAreaMenuOptions menuOptions = f.HeaderPrefixAreaMenuOptionsResolved;

            // Each flag test maps an absent option to Collapsed and a present one to the Visible
            // default. Example: options containing only ClearCrossFieldRecordFilters give Visible,
            // Collapsed, Collapsed and set menuOptionsVisible. In Menu mode, options containing only
            // ShowFieldChooserDialog give Collapsed, Collapsed, Visible and leave it false, so the
            // filter state is cleared at the end.
            if ((menuOptions & HeaderPrefixAreaMenuOptions.ClearCrossFieldRecordFilters) == 0)
                this.SetValue(HeaderPrefixArea.ClearCrossFieldRecordFiltersVisibilityPropertyKey, KnownBoxes.VisibilityCollapsedBox);
            else
            {
                menuOptionsVisible = true;
                this.ClearValue(HeaderPrefixArea.ClearCrossFieldRecordFiltersVisibilityPropertyKey);
            }

            if ((menuOptions & HeaderPrefixAreaMenuOptions.ShowCrossFieldRecordFiltersDialog) == 0)
                this.SetValue(HeaderPrefixArea.ShowCrossFieldRecordFiltersVisibilityPropertyKey, KnownBoxes.VisibilityCollapsedBox);
            else
            {
                menuOptionsVisible = true;
                this.ClearValue(HeaderPrefixArea.ShowCrossFieldRecordFiltersVisibilityPropertyKey);
            }

            if ((menuOptions & HeaderPrefixAreaMenuOptions.ShowFieldChooserDialog) == 0)
                this.SetValue(HeaderPrefixArea.ShowFieldChooserVisibilityPropertyKey, KnownBoxes.VisibilityCollapsedBox);
            else
            {
                this.ClearValue(HeaderPrefixArea.ShowFieldChooserVisibilityPropertyKey);
            }

            // Stays null unless a non-empty cross-field filter group is found, and a null value
            // makes the final step clear the filter state.
            string filterDescription = null;

            if (menuOptionsVisible)
            {
				// If there is no enclosing HeaderPresenter, or its DataContext is not a Record, no
				// description is produced and no tracker is set up.
				HeaderPresenter hp = Utilities.GetAncestorFromType(this, typeof(HeaderPresenter), true) as HeaderPresenter;

				if (null != hp)
				{
                    Record record = hp.DataContext as Record;

                    if (null != record)
                    {
                        HeaderRecord hr = record as HeaderRecord;

                        // A header record attached to another record is replaced by that record,
                        // so the filters come from the record manager above the attached record's
                        // collection rather than the header's own.
                        if (null != hr && null != hr.AttachedToRecord)
                            record = hr.AttachedToRecord;

                        RecordManager recordManager = record.ParentCollection.ParentRecordManager;

                        // Filters are looked up for the record's field layout, not for this
                        // element's FieldLayout.
                        CrossFieldRecordFilterGroup crossFilter = recordManager.GetCrossFieldRecordFilters(record.FieldLayout);

						// An empty group counts as no active filters; otherwise the group's
						// ToString text becomes the description.
						if (null != crossFilter && crossFilter.Filters.Count > 0)
						{
							filterDescription = crossFilter.ToString();
						}

						// When the filter scope is SiblingDataRecords, re-evaluate whenever the
						// resolved record filters of the record manager change.
						RecordManager oldRecordManager = CoreUtilities.GetWeakReferenceTargetSafe(_recordManager) as RecordManager;

						// A new tracker is created only when the manager differs from the one
						// already tracked and this layout's resolved scope is SiblingDataRecords.
						// In any other scope both fields are left as they were.
						if (recordManager != oldRecordManager && 
							recordManager.RecordFiltersResolved.GetRecordFilterScopeResolved(this.FieldLayout) == RecordFilterScope.SiblingDataRecords)
						{
							_recordManager = new System.WeakReference(recordManager);
							// Each change of the resolved filters' Version runs this method again,
							// which re-reads the filter group and updates the description.
							_versionTracker = new PropertyValueTracker(recordManager.RecordFiltersResolved, ResolvedRecordFilterCollection.VersionProperty, 
								delegate()
								{
									this.InitializeProperties();
								});
						}
                    }
                }
            }
   
			// The two properties always change together: true with the text, or both reset to
			// false and null.
			if (null != filterDescription)
			{
				this.SetValue(HeaderPrefixArea.HasActiveFiltersPropertyKey, KnownBoxes.TrueBox);
				this.SetValue(HeaderPrefixArea.ActiveFiltersDescriptionPropertyKey, filterDescription);
			}
			else
			{
				this.ClearValue(HeaderPrefixArea.HasActiveFiltersPropertyKey);
				this.ClearValue(HeaderPrefixArea.ActiveFiltersDescriptionPropertyKey);
			}
		}
		#endregion // InitializeProperties

		#region OnFieldLayoutProoertyChanged
		/// <summary>
		/// Reacts only to the three layout properties that feed InitializeProperties; every other
		/// property name is ignored.
		/// </summary>
		private void OnFieldLayoutProoertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				default:
					return;
				case "CrossFieldRecordFilters":
				case "HeaderPrefixAreaDisplayModeResolved":
				case "HeaderPrefixAreaMenuOptionsResolved":
                    this.InitializeProperties();
					return;
			}
		}
		#endregion // OnFieldLayoutProoertyChanged

		#region OnPropertyChanged
		/// <summary>
		/// Used internally to notify when certain properties are changed.
		/// </summary>
		/// <param name="e">Arguments associated with the change in value.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			DependencyProperty p = e.Property;

			switch(p.Name)
			{
				// A different record manager can change which filters apply, so the state is
				// rebuilt.
				case "RecordManager":
					this.InitializeProperties();
					break;
			}
		}
		#endregion // OnPropertyChanged

		#endregion // Private Methods

		#region IWeakEventListener Members

		/// <summary>
		/// Handles PropertyChangedEventManager deliveries subscribed in OnFieldLayoutChanged and
		/// forwards them only when the sender is the current FieldLayout.
		/// </summary>
		bool IWeakEventListener.ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
		{
			if (managerType == typeof(System.ComponentModel.PropertyChangedEventManager))
			{
				PropertyChangedEventArgs pc = e as PropertyChangedEventArgs;

				if (null != pc)
				{
					if (sender is FieldLayout)
					{
						if (sender == this.FieldLayout)
						{
							this.OnFieldLayoutProoertyChanged(sender, pc);
							return true;
						}
					}
					else
					{
						return false;
					}

					// A notification from a FieldLayout other than the current one is reported as
					// handled without being acted on.
					return true;
				}

				return false;
			}


			return false;
		}

		#endregion // IWeakEventListener Members			

		#endregion // Methods	
	}

	#endregion // HeaderPrefixArea Class
}
