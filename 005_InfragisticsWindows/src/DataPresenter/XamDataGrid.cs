/*
 * The grid: a data presenter that always shows its records in a GridView (created implicitly). Its
 * licence is validated like that of the other data presenter controls.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Themes;
using Infragistics.Windows.Licensing;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Control which displays data in a grid: a <see cref="DataPresenterBase"/> using a <see cref="GridView"/>.
	/// </summary>
	[ContentProperty("DataItems")]
	[TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
	[DesignTimeVisible(true)]
	public class XamDataGrid : DataPresenterBase
	{
		#region Private Members

		UltraLicense _license;

		#endregion //Private Members

		#region Constructor

		static XamDataGrid()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataGrid), new FrameworkPropertyMetadata(typeof(XamDataGrid)));

			DataPresenterCommands.LoadCommands();
			ThemeManager.RegisterControl(typeof(XamDataGrid));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XamDataGrid"/> class.
		/// </summary>
		public XamDataGrid()
		{
			try
			{
				this._license = LicenseManager.Validate(typeof(XamDataGrid), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{ }

			// create an implicit instance of GridView
			this.CurrentViewInternal = new GridView();
		}

		#endregion //Constructor
	}
}
