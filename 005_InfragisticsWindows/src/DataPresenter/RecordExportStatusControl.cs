/*
 * The control the data presenter places over its data area while its records are exported
 * asynchronously with the status shown (DataPresenterBase.AddStatusControl/RemoveStatusControl);
 * its template shows how many records were exported so far and a button that cancels the export
 * (the CancelExport command, which the data presenter above it executes).
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element shown in the data area of a <see cref="DataPresenterBase"/> while its records are being exported.
	/// </summary>
	[DesignTimeVisible(false)]
	public class RecordExportStatusControl : Control
	{
		#region Constructors

		static RecordExportStatusControl()
		{
			Control.TemplateProperty.OverrideMetadata(typeof(RecordExportStatusControl), new FrameworkPropertyMetadata(CreateDefaultTemplate()));
		}

		#endregion //Constructors

		#region Properties

		#region Status

		private static readonly DependencyPropertyKey StatusPropertyKey = DependencyProperty.RegisterReadOnly("Status",
			typeof(string), typeof(RecordExportStatusControl), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// The text telling how far the export got.
		/// </summary>
		internal static readonly DependencyProperty StatusProperty = StatusPropertyKey.DependencyProperty;

		#endregion //Status

		#endregion //Properties

		#region Methods

		#region CreateDefaultTemplate

		// The status text and the button that cancels the export, side by side.
		private static ControlTemplate CreateDefaultTemplate()
		{
			FrameworkElementFactory status = new FrameworkElementFactory(typeof(TextBlock));
			status.SetValue(TextBlock.TextProperty, new TemplateBindingExtension(StatusProperty));
			status.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
			status.SetValue(FrameworkElement.MarginProperty, new Thickness(4));

			FrameworkElementFactory cancel = new FrameworkElementFactory(typeof(Button));
			cancel.SetValue(ContentControl.ContentProperty, DataPresenterBase.GetString("RecordExportStatusControl_Cancel"));
			cancel.SetValue(ButtonBase.CommandProperty, DataPresenterCommands.CancelExport);
			cancel.SetValue(FrameworkElement.MarginProperty, new Thickness(4));

			FrameworkElementFactory root = new FrameworkElementFactory(typeof(StackPanel));
			root.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
			root.AppendChild(status);
			root.AppendChild(cancel);

			ControlTemplate template = new ControlTemplate(typeof(RecordExportStatusControl));
			template.VisualTree = root;
			template.Seal();

			return template;
		}

		#endregion //CreateDefaultTemplate

		#region SetRecordsExported

		/// <summary>
		/// Shows the number of records exported so far.
		/// </summary>
		internal void SetRecordsExported(int count)
		{
			this.SetValue(StatusPropertyKey, DataPresenterBase.GetString("RecordExportStatusControl_Status", count));
		}

		#endregion //SetRecordsExported

		#endregion //Methods
	}
}
