using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Themes;
using Infragistics.Windows.Licensing;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Control which is used to display data in a layout that is similar to a card file.
	/// </summary>
	/// <remarks>
	/// <para class="body">	
	/// The XamDataCards control is a <see cref="DataPresenterBase"/> which uses the <see cref="CardView"/> to
	/// display data in a layout that is similar to a card file.
	/// </para>
	/// </remarks>
	[ContentProperty("DataItems")]
	[TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
	[DesignTimeVisible(true)]
	public class XamDataCards : DataPresenterBase
	{
		#region Private Members

		UltraLicense _license;
		CardViewSettings _viewSettings;

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(CardViewSettings),
			typeof(XamDataCards),
			new FrameworkPropertyMetadata(null, new CoerceValueCallback(XamDataCards.OnCoerceViewSettings)));

		#endregion //ViewSettings

		#endregion //Private Members	
	
		#region Constructor

		static XamDataCards()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataCards), new FrameworkPropertyMetadata(typeof(XamDataCards)));

			RecordContainerRetentionModeProperty.OverrideMetadata(typeof(XamDataCards), new FrameworkPropertyMetadata(RecordContainerRetentionMode.DiscardDeactivatedContainers));

			DataPresenterCommands.LoadCommands();
			ThemeManager.RegisterControl(typeof(XamDataCards));
		}		

		/// <summary>
		/// Initializes a new instance of the <see cref="XamDataCards"/> class.
		/// </summary>
		public XamDataCards()
		{
			try
			{
				this._license = LicenseManager.Validate(typeof(XamDataCards), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{ }


			// create an implicit instance of CardView			
			this.CurrentViewInternal = new CardView();

		}

		#endregion //Constructor
		
		#region Base class overrides

		#region OnInitialized
		/// <summary>
		/// Called after the control has been initialized
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// Initialize the ViewSettings property here if we are not in design mode.
			// By doing it here it has a chance to be initialized by any properties in
			// the xaml that precede the <XamDataGrid.ViewSettings...> element.
			if (DesignerProperties.GetIsInDesignMode(this) == false)
				this.SetValue(ViewSettingsProperty, this.ViewSettings);

			// add code to bind the ViewSettings of the implicit view to the XamDataCards
			// since we are no longer creating a CardView from xaml which could have its own settings
			this.CurrentViewInternal.SetBinding(CardView.ViewSettingsProperty, Utilities.CreateBindingObject(ViewSettingsProperty, System.Windows.Data.BindingMode.OneWay, this));
		}
		#endregion //OnInitialized

		#region OnPropertyChanged

		/// <summary>
		/// Called when the value of a property changes.
		/// </summary>
		/// <param name="e">Arguments identifying the changed property</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == XamDataCards.ViewSettingsProperty)
			{
				this._viewSettings = e.NewValue as CardViewSettings;
			}
		}

		#endregion //OnPropertyChanged

		#endregion //Base class overrides

		#region Properties

		#region Public Properties

		#region ViewSettings Property

		/// <summary>
		/// Returns or sets the viewsettings for the XamDataCards instance.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public CardViewSettings ViewSettings
		{
			get
			{
				if (null == this._viewSettings && DesignerProperties.GetIsInDesignMode(this) == false)
					this._viewSettings = new CardViewSettings();

				return this._viewSettings;
			}
			set
			{
				this.SetValue(ViewSettingsProperty, value);
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ViewSettings"/> needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeViewSettings()
		{
			return this.ViewSettings != (CardViewSettings)XamDataCards.ViewSettingsProperty.DefaultMetadata.DefaultValue;
		}

		/// <summary>
		/// Resets the <see cref="ViewSettings"/> property back to its initial value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetViewSettings()
		{
			this.ViewSettings = (CardViewSettings)XamDataCards.ViewSettingsProperty.DefaultMetadata.DefaultValue;
		}
		#endregion //ViewSettings	

		#endregion //Public Properties

		#endregion //Properties

		#region Methods

		#region Private Methods

		#region OnCoerceViewSettings
		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			// coerce null back to a new instance if not in design mode
			if (null == value && DesignerProperties.GetIsInDesignMode(d) == false)
				return new CardViewSettings();

			return value;
		}
		#endregion //OnCoerceViewSettings

		#endregion //Private Methods

		#endregion //Methods
	}
}
