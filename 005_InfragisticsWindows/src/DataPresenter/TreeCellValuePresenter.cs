using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays the value of the cell of the tree field of a record in a tree view, preceded by the expansion indicator
	/// of the record.
	/// </summary>
	/// <seealso cref="Field.IsTreeViewExpander"/>
	[TemplatePart(Name = "PART_ExpansionIndicator", Type = typeof(FrameworkElement))]
	[DesignTimeVisible(false)]
	public class TreeCellValuePresenter : CellValuePresenter
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Constructor

		static TreeCellValuePresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeCellValuePresenter), new FrameworkPropertyMetadata(typeof(TreeCellValuePresenter)));
		}

		/// <summary>
		/// Initializes a new <see cref="TreeCellValuePresenter"/>
		/// </summary>
		public TreeCellValuePresenter()
		{
			// without a template from a style the built-in one shows the expansion indicator
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());

			// a recycled element shows another record, maybe at another level
			this.DataContextChanged += delegate { this.UpdateIndent(); };
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate

		/// <summary>
		/// Indents the expansion indicator of the applied template.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.UpdateIndent();
		}

		#endregion //OnApplyTemplate

		#endregion //Base class overrides

		#region Properties

		#region ExpansionIndicator

		/// <summary>
		/// Returns the element of the template that expands and collapses the record, or null.
		/// </summary>
		internal FrameworkElement ExpansionIndicator
		{
			get { return this.GetTemplateChild("PART_ExpansionIndicator") as FrameworkElement; }
		}

		#endregion //ExpansionIndicator

		#endregion //Properties

		#region Methods

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: the record's expansion indicator and the cell's text, in a border.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				RelativeSource recordPresenter = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RecordPresenter), 1);

				Binding isExpanded = new Binding();
				isExpanded.Path = new PropertyPath(RecordPresenter.IsExpandedProperty);
				isExpanded.RelativeSource = recordPresenter;
				isExpanded.Mode = BindingMode.TwoWay;

				// the visibility the record (the data context) resolves for its indicator
				Binding visibility = new Binding("ExpansionIndicatorVisibility");

				FrameworkElementFactory indicator = new FrameworkElementFactory(typeof(ExpansionIndicator), "PART_ExpansionIndicator");
				indicator.SetValue(DockPanel.DockProperty, Dock.Left);
				indicator.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
				indicator.SetBinding(ToggleButton.IsCheckedProperty, isExpanded);
				indicator.SetBinding(UIElement.VisibilityProperty, visibility);

				FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
				content.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
				root.AppendChild(indicator);
				root.AppendChild(content);

				// the border shows the looks of the cell's visual states
				FrameworkElementFactory border = GridUtilities.CreateTemplatedBorder();
				border.AppendChild(root);

				ControlTemplate template = new ControlTemplate(typeof(TreeCellValuePresenter));
				template.VisualTree = border;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region UpdateIndent

		// Indents the expansion indicator by the tree view's IndentPerLevel for each level of data records above the
		// record, so that a child stands under its parent's indicator (where TreeLineRenderer draws its lines).
		private void UpdateIndent()
		{
			FrameworkElement indicator = this.ExpansionIndicator;
			Record record = this.DataContext as Record;
			DataPresenterBase dp = null != record && null != record.ParentCollection ? record.DataPresenter : null;
			TreeView view = null != dp ? dp.CurrentViewInternal as TreeView : null;

			if (null != indicator && null != view)
				indicator.Margin = new Thickness(view.ViewSettings.IndentPerLevel * record.NestingDepthOfDataRcds, 0, 0, 0);
		}

		#endregion //UpdateIndent

		#endregion //Methods
	}
}
