/*
 * Shows records through a tree view and keeps that view's settings in step with the control's
 * ViewSettings property. The constructor checks the licence and creates the tree view.
 * OnInitialized then writes the current settings into the dependency property, outside the
 * designer, and binds the view's settings one way to it. A null value assigned outside the
 * designer is coerced to a new settings object, and OnPropertyChanged copies each new value into
 * the backing field that the getter reads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using Infragistics.Windows.Licensing;
using System.Windows.Markup;
using System.IO;


namespace Infragistics.Windows.DataPresenter
{
	[TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
	[ContentProperty("DataItems")]
	[DesignTimeVisible(true)]
	public class XamTreeGrid : DataPresenterBase
	{
		#region Private Members

		private Infragistics.Windows.Licensing.UltraLicense _license;
		#endregion //Private Members

		#region Constructors
		static XamTreeGrid()
		{
			// The registered default is null, and OnCoerceViewSettings is the coerce callback, so
			// a null assigned outside the designer becomes a new TreeViewSettings.
			XamTreeGrid.ViewSettingsProperty = DependencyProperty.Register("ViewSettings", typeof(TreeViewSettings), typeof(XamTreeGrid),
				new FrameworkPropertyMetadata(null, OnCoerceViewSettings));

			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamTreeGrid), new FrameworkPropertyMetadata(typeof(XamTreeGrid)));

			DataPresenterCommands.LoadCommands();

			Infragistics.Themes.ThemeManager.RegisterControl(typeof(XamTreeGrid));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XamTreeGrid"/> class.
		/// </summary>
		public XamTreeGrid()
			: base()
		{
			try
			{
				// If validation throws FileNotFoundException, _license stays null and construction
				// goes on; any other exception propagates.
				_license = LicenseManager.Validate(typeof(XamTreeGrid), this) as Infragistics.Windows.Licensing.UltraLicense;
			}
			catch (FileNotFoundException)
			{
				// swallow exception since we are already 
				// showing a LicenseException on resolving the toolbox item
			}

			// The view must exist before OnInitialized runs, because OnInitialized binds the
			// view's settings.
			this.CurrentViewInternal = new TreeView();
		}

		#endregion //Constructors

		internal override bool IsTreeView
		{
			get { return true; }
		}

		#region Overrides

		/// <summary>
		/// Called when the object is initialized.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				// Writing the getter's value back as a local value makes the dependency property,
				// and so the binding below, carry the object the field holds instead of the null
				// default.
				this.SetValue(XamTreeGrid.ViewSettingsProperty, this.ViewSettings);
			}

			this.CurrentViewInternal.SetBinding(TreeView.ViewSettingsProperty, Utilities.CreateBindingObject(XamTreeGrid.ViewSettingsProperty, BindingMode.OneWay, this));
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == XamTreeGrid.ViewSettingsProperty)
			{
				// Keeps the field that the getter reads in step with every change, coerced values
				// included.
				this._viewSettings = e.NewValue as TreeViewSettings;
			}
		}
		#endregion //Overrides

		#region Properties

		#region Public

		#region ViewSettings Property
		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			if (value == null &&
				false == DesignerProperties.GetIsInDesignMode(d))
				return new TreeViewSettings();

			return value;
		}

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty;

		/// <summary>
		/// Returns or sets the <see cref="TreeViewSettings"/> that define how tree's rendered
		/// </summary>
		/// <see cref="ViewSettingsProperty"/>
		/// <see cref="TreeViewSettings"/>
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[Bindable(true)]
		public TreeViewSettings ViewSettings
		{
			// Reads the field, not the dependency property; outside design mode a null field is
			// first replaced by a new instance.
			get 
			{
				if (_viewSettings == null &&
					false == DesignerProperties.GetIsInDesignMode(this))
					_viewSettings = new TreeViewSettings();
				return this._viewSettings;
			}
			set
			{
				this.SetValue(XamTreeGrid.ViewSettingsProperty, value);
			}
		}

		#region ViewSettings & ResetViewSettings

		/// <summary>
		/// Returns if ViewSettings property was changed from its default value
		/// </summary>
		/// <returns><b>true</b> if this component property has changed from the default value; otherwise, <b>false</b>.</returns>
		/// <remarks>
		/// <b>ShouldSerializeViewSettings</b> will return false only if the <see cref="ViewSettings"/> property is set to a value equal to the ViewSettingsProperty default value
		/// </remarks>
		/// <see cref="ViewSettings"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeViewSettings()
		{
			// The default is null, so this returns true whenever the getter yields an object; in
			// design mode that is only after the property is set.
			return this.ViewSettings != (TreeViewSettings)XamTreeGrid.ViewSettingsProperty.DefaultMetadata.DefaultValue;
		}

		/// <summary>
		/// Resets ViewSettings to its default value
		/// </summary>
		/// <see cref="ViewSettings"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetViewSettings()
		{
			// Assigning the null default goes through coercion, so outside the designer the
			// property ends up holding a fresh TreeViewSettings.
			this.ViewSettings = (TreeViewSettings)XamTreeGrid.ViewSettingsProperty.DefaultMetadata.DefaultValue;
		}
		#endregion ViewSettings & ResetViewSettings

		#endregion ViewSettings Property

		/// <summary>
		/// Null until the getter creates it (outside design mode) or the property is set.
		/// </summary>
		TreeViewSettings _viewSettings;
		#endregion //Public

		#endregion //Properties
	}
}
