/*
 * The default view of the XamDataPresenter: records as rows (or columns when the settings'
 * orientation is Horizontal) of a GridViewPanel, child records in panels nested in their parent's
 * presenter. The orientation comes from the GridViewSettings; changing it or the settings object
 * makes the presenter rebuild its field layouts, which then get generators with the new orientation.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region GridView Class

	/// <summary>
	/// A view that shows the records in a grid.
	/// </summary>
	public class GridView : GridViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GridView"/>.
		/// </summary>
		public GridView()
		{
			this.ViewSettings = new GridViewSettings();
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns a grid view generator with the view's orientation.
		/// </summary>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			// records as rows get one header of labels above them; records as columns show the labels in their cells
			if (this.LogicalOrientation == Orientation.Vertical)
				return new HeaderedGridViewFieldLayoutTemplateGenerator(fieldLayout, this.LogicalOrientation);

			return new GridViewFieldLayoutTemplateGenerator(fieldLayout, this.LogicalOrientation);
		}

		#endregion //GetFieldLayoutTemplateGenerator

		#region IsGroupBySupported

		/// <summary>
		/// Returns true: records can be grouped.
		/// </summary>
		protected internal override bool IsGroupBySupported
		{
			get { return true; }
		}

		#endregion //IsGroupBySupported

		#region IsNestedPanelsSupported

		/// <summary>
		/// Returns true: child records are shown within their parent's presenter.
		/// </summary>
		protected internal override bool IsNestedPanelsSupported
		{
			get { return true; }
		}

		#endregion //IsNestedPanelsSupported

		#region IsSummaryRecordSupported

		/// <summary>
		/// Returns true: summary records are shown.
		/// </summary>
		protected internal override bool IsSummaryRecordSupported
		{
			get { return true; }
		}

		#endregion //IsSummaryRecordSupported

		#region ItemsPanelType

		/// <summary>
		/// Returns the type of <see cref="GridViewPanel"/>.
		/// </summary>
		protected internal override Type ItemsPanelType
		{
			get { return typeof(GridViewPanel); }
		}

		#endregion //ItemsPanelType

		#region LogicalOrientation

		/// <summary>
		/// Returns the orientation of the <see cref="ViewSettings"/>.
		/// </summary>
		protected internal override Orientation LogicalOrientation
		{
			get { return this.ViewSettings.Orientation; }
		}

		#endregion //LogicalOrientation

		#endregion //Base Class Overrides

		#region Properties

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(GridViewSettings), typeof(GridView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ViewBase.OnViewSettingsChanged), new CoerceValueCallback(OnCoerceViewSettings)));

		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			// a view always has settings
			return value ?? new GridViewSettings();
		}

		/// <summary>
		/// Gets/sets the settings of the view.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public GridViewSettings ViewSettings
		{
			get { return (GridViewSettings)this.GetValue(GridView.ViewSettingsProperty); }
			set { this.SetValue(GridView.ViewSettingsProperty, value); }
		}

		#endregion //ViewSettings

		#endregion //Properties
	}

	#endregion //GridView Class
}
