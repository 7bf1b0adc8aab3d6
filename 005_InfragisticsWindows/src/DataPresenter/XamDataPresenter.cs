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
	/// Control which is used to display a list of data items in various format while allowing for features like sorting, summaries, group by, etc.
	/// </summary>
	/// <remarks>
	/// <para class="body">	
	/// The XamDataPresenter is derived from the <see cref="DataPresenterBase"/> class which is the base class for 
	/// the XamDataGrid, and other data consumers, such as <see cref="XamDataCards"/>. The XamDataPresenter has a <see cref="View"/>
	/// property which allows you to choose how to display the main contents of the control. By default
	/// it will display the contents using a <see cref="GridView"/>.
	/// </para>
	/// </remarks>	
	[ContentProperty("DataItems")]
	[TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
	[DesignTimeVisible(true)]
	public class XamDataPresenter : DataPresenterBase
	{
		#region Private Members
		
		UltraLicense	_license;


		#region View
		/// <summary>
		/// Identifies the <see cref="View"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View",
			typeof(ViewBase),
			typeof(XamDataPresenter),
			new FrameworkPropertyMetadata(null, null, new CoerceValueCallback(XamDataPresenter.OnCoerceView)));
		#endregion //View

		#endregion //Private Members

		#region Constructor

		static XamDataPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataPresenter), new FrameworkPropertyMetadata(typeof(XamDataPresenter)));

			DataPresenterCommands.LoadCommands();
			ThemeManager.RegisterControl(typeof(XamDataPresenter));
		}		

		/// <summary>
		/// Initializes a new instance of the <see cref="XamDataPresenter"/> class.
		/// </summary>
		public XamDataPresenter()
		{
			try
			{
				this._license = LicenseManager.Validate(typeof(XamDataPresenter), this) as UltraLicense;
			}
			catch( System.IO.FileNotFoundException )
			{ }
		}
		#endregion //Constructor

        #region Base Class Overrides

        #region IsTreeView
        internal override bool IsTreeView
        {
            get
            {
                ViewBase view = CurrentViewInternal;

                return view != null && view.IsTreeView;
            }
        }
        #endregion //IsTreeView

        #region OnInitialized
        /// <summary>
		/// Called after the control has been initialized
		/// </summary>
		protected override void OnInitialized( EventArgs e )
		{
			// Initialize the View property here if we are not in design mode.
			// By doing it here it has a chance to be initialized by any properties in
			// the xaml that precede the <XamDataGrid.View...> element.
			ViewBase view = this.View;

			if ( DesignerProperties.GetIsInDesignMode( this ) == false )
				this.SetValue( ViewProperty, view );

			base.OnInitialized( e );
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

            DependencyProperty prop = e.Property;

			if (prop == XamDataPresenter.ViewProperty)
			{
				// make sure the CurrentViewInternal is synced with the View property. 
				// Since GetValue doesn't resolve the implicit value (i.e. new GridView)
				// the CurrentViewInternal could be null, in which case we would
				// want to get the instance that was instantiated in GetValue
				if (e.NewValue is ViewBase && e.NewValue != this.CurrentViewInternal)
					this.CurrentViewInternal = e.NewValue as ViewBase;

                // Reset cached ChildRecordsDisplayOrder
                foreach (FieldLayout fl in this.FieldLayouts)
                    fl.ResetCachedChildRecordsDisplayOrderResolvedValue();
            }
		}
		#endregion //OnPropertyChanged	
        
        #endregion //Base Class Overrides

        #region Properties

        #region Public Properties

		#region View

		/// <summary>
		/// Gets or sets the <see cref="ViewBase"/> that will be used to display the data.
		/// </summary>
		[Bindable(true)]
		[DefaultValue(null)]
		public		ViewBase			View
		{
			get 
			{ 
				ViewBase view = this.GetValue( ViewProperty ) as ViewBase;

				if ( null == view )
				{
					if ( null == this.CurrentViewInternal )
                        this.CurrentViewInternal = new GridView();

					if ( System.ComponentModel.DesignerProperties.GetIsInDesignMode(this) )
						return null;
				}

				return this.CurrentViewInternal;
			}

			set { this.SetValue( XamDataPresenter.ViewProperty, value ); }
		}
		#endregion //View

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Private Methods

        #region OnCoerceView
        private static object OnCoerceView(DependencyObject d, object value)
		{
			// coerce null back to a new instance of GridView if not in design mode
			if (null == value && DesignerProperties.GetIsInDesignMode(d) == false)
				return new GridView();

			return value;
		}
		#endregion //OnCoerceView

		#endregion //Private Methods

		#endregion //Methods
	}
}
