using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Themes;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Licensing;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Control which is used to display data in a carousel.
	/// </summary>
	/// <remarks>
	/// <para class="body">The XamDataCarousel is a control that displays data in a carousel using a <see cref="CarouselView"/>.</para>
	/// </remarks>
	[ContentProperty("DataItems")]
	[TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
	[DesignTimeVisible(true)]
	public class XamDataCarousel : DataPresenterBase
	{
		
		#region Private Members

		UltraLicense _license;
		CarouselViewSettings _viewSettings;

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(CarouselViewSettings),
			typeof(XamDataCarousel),
			new FrameworkPropertyMetadata(null, new CoerceValueCallback(XamDataCarousel.OnCoerceViewSettings)));

		#endregion //ViewSettings
        
        #endregion //Private Members	
    
		#region Constructor

		static XamDataCarousel()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataCarousel), new FrameworkPropertyMetadata(typeof(XamDataCarousel)));

			DataPresenterCommands.LoadCommands();
			ThemeManager.RegisterControl(typeof(XamDataCarousel));
		}		

		/// <summary>
		/// Initializes a new instance of the <see cref="XamDataCarousel"/> class.
		/// </summary>
		public XamDataCarousel()
		{
			try
			{
				this._license = LicenseManager.Validate(typeof(XamDataCarousel), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{ }


			// create an implicit instance of CarouselView
			this.CurrentViewInternal = new CarouselView();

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

			// add code to bind the ViewSettings of the implicit view to the XamDataCarousel
			// since we are no longer creating a CarouselView from xaml which could have its own settings
			this.CurrentViewInternal.SetBinding(CarouselView.ViewSettingsProperty, Utilities.CreateBindingObject(ViewSettingsProperty, System.Windows.Data.BindingMode.OneWay, this));
		}
		#endregion //OnInitialized

		#region OnPropertyChanged

		/// <summary>
		/// Called when the value of a property changes.
		/// </summary>
		/// <param name="e">Arguments identifying the changed property</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			if (e.Property == XamDataCarousel.ViewSettingsProperty)
			{
				this._viewSettings = e.NewValue as CarouselViewSettings;
			}
			base.OnPropertyChanged(e);
		}

		#endregion //OnPropertyChanged

		#endregion //Base class overrides

		#region Properties

		#region Public Properties

		#region ViewSettings Property

		/// <summary>
		/// Returns or sets the viewsettings for the XamDataCarousel instance.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public CarouselViewSettings ViewSettings
		{
			get
			{
				if (null == this._viewSettings && DesignerProperties.GetIsInDesignMode(this) == false)
					this._viewSettings = new CarouselViewSettings();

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
			return this.ViewSettings != (CarouselViewSettings)XamDataCarousel.ViewSettingsProperty.DefaultMetadata.DefaultValue;
		}

		/// <summary>
		/// Resets the <see cref="ViewSettings"/> property back to its initial value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetViewSettings()
		{
			this.ViewSettings = (CarouselViewSettings)XamDataCarousel.ViewSettingsProperty.DefaultMetadata.DefaultValue;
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
				return new CarouselViewSettings();

			return value;
		}
		#endregion //OnCoerceViewSettings

		#endregion //Private Methods

		#endregion //Methods
	}
}
