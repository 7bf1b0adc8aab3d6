using System;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase
	{
		#region Constants

		/// <summary>
		/// The name of the template part that hosts the group-by area and the records (see the class's TemplatePart attribute).
		/// </summary>
		internal const string PartContentSiteGrid = "PART_ContentSiteGrid";

		#endregion //Constants

		#region DefaultTemplate

		// Registered before the static constructor runs: the template a presenter shows when no style gives it one.
		private static readonly ControlTemplate s_DefaultTemplate = RegisterDefaultTemplate();

		/// <summary>
		/// Makes a template holding only the grid named <see cref="PartContentSiteGrid"/> (which VerifyContentSiteGrid fills
		/// with the group-by area and the records) the default value of the Template property.
		/// </summary>
		private static ControlTemplate RegisterDefaultTemplate()
		{
			ControlTemplate template = new ControlTemplate(typeof(DataPresenterBase));
			template.VisualTree = new FrameworkElementFactory(typeof(Grid), PartContentSiteGrid);
			template.Seal();

			Control.TemplateProperty.OverrideMetadata(typeof(DataPresenterBase), new FrameworkPropertyMetadata(template));

			return template;
		}

		#endregion //DefaultTemplate

		#region VisibleRecordsInfo

		private VisibleRecordsInfo _visibleRecordsInfo;

		/// <summary>
		/// Tells which records are visible; created on first use and kept for the life of the presenter.
		/// </summary>
		internal VisibleRecordsInfo VisibleRecordsInfo
		{
			get
			{
				if (null == _visibleRecordsInfo)
					_visibleRecordsInfo = new VisibleRecordsInfo(this);

				return _visibleRecordsInfo;
			}
		}

		#endregion //VisibleRecordsInfo
	}
}
