/*
 * The view of the XamTreeGrid: the whole hierarchy flattened into one vertical list of a
 * GridViewPanel, each level indented, with one header of labels. Its TreeViewSettings name the
 * tree field, the indent and how deep selections reach; a selection depth other than Single lets
 * records and cells of different levels be selected together.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region TreeView Class

	/// <summary>
	/// A view that shows hierarchical records as an indented tree.
	/// </summary>
	public class TreeView : GridViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TreeView"/>.
		/// </summary>
		public TreeView()
		{
			this.ViewSettings = new TreeViewSettings();
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns a generator with a separate header of labels.
		/// </summary>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			return new HeaderedGridViewFieldLayoutTemplateGenerator(fieldLayout, this.LogicalOrientation);
		}

		#endregion //GetFieldLayoutTemplateGenerator

		#region IsCrossLevelSelectionSupported

		/// <summary>
		/// Returns true unless the settings' selection depth is Single.
		/// </summary>
		protected internal override bool IsCrossLevelSelectionSupported
		{
			get { return this.ViewSettings.SelectionDepthMode != SelectionDepthMode.Single; }
		}

		#endregion //IsCrossLevelSelectionSupported

		#region IsSummaryRecordSupported

		/// <summary>
		/// Returns true: summary records are shown.
		/// </summary>
		protected internal override bool IsSummaryRecordSupported
		{
			get { return true; }
		}

		#endregion //IsSummaryRecordSupported

		#region IsTreeView

		internal override bool IsTreeView
		{
			get { return true; }
		}

		#endregion //IsTreeView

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
		/// Returns Vertical: the tree runs top to bottom.
		/// </summary>
		protected internal override Orientation LogicalOrientation
		{
			get { return Orientation.Vertical; }
		}

		#endregion //LogicalOrientation

		#region SupportedDataDisplayMode

		/// <summary>
		/// Returns FlattenedHierarchical: all levels are in one list.
		/// </summary>
		protected internal override DataDisplayMode SupportedDataDisplayMode
		{
			get { return DataDisplayMode.FlattenedHierarchical; }
		}

		#endregion //SupportedDataDisplayMode

		#endregion //Base Class Overrides

		#region Properties

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(TreeViewSettings), typeof(TreeView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ViewBase.OnViewSettingsChanged), new CoerceValueCallback(OnCoerceViewSettings)));

		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			// a view always has settings
			return value ?? new TreeViewSettings();
		}

		/// <summary>
		/// Gets/sets the settings of the view.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public TreeViewSettings ViewSettings
		{
			get { return (TreeViewSettings)this.GetValue(TreeView.ViewSettingsProperty); }
			set { this.SetValue(TreeView.ViewSettingsProperty, value); }
		}

		#endregion //ViewSettings

		#endregion //Properties
	}

	#endregion //TreeView Class
}
