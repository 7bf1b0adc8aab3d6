/*
 * The splitter shown between the fixed and the scrollable fields of a record; its template gives it
 * its look. VirtualizingDataRecordCellPanel places it at the edge of the fields fixed to the near or
 * far edge, where the field layout's FixedFieldUIType and fixable fields show it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element separating the fixed fields from the scrollable fields of a record.
	/// </summary>
	[DesignTimeVisible(false)]
	public class FixedFieldSplitter : Control
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FixedFieldSplitter"/>
		/// </summary>
		public FixedFieldSplitter()
		{
			// without a template from a style the built-in one draws a line
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());
		}

		#endregion //Constructor

		#region Methods

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: a dark line two pixels thick.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory line = new FrameworkElementFactory(typeof(Border));
				line.SetResourceReference(Border.BackgroundProperty, SystemColors.ControlDarkDarkBrushKey);
				line.SetValue(FrameworkElement.MinWidthProperty, 2d);
				line.SetValue(FrameworkElement.MinHeightProperty, 2d);

				ControlTemplate template = new ControlTemplate(typeof(FixedFieldSplitter));
				template.VisualTree = line;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#endregion //Methods
	}
}
