/*
 * The card a CardViewPanel shows for a record: a content control hosting the record's presenter
 * under a header (a CardHeaderPresenter with the record's description and a button running the
 * ToggleCardCollapsedState command). IsCollapsed follows the record's
 * IsContainingCardCollapsedResolved; a collapsed card shows its header only and can't be resized.
 * As a resizable element it lets the user change the card width and height of the CardView.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Resizing;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element that displays a record as a card in a <see cref="CardView"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CardViewCard : ContentControl, IResizableElement
	{
		#region Constructor

		static CardViewCard()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CardViewCard), new FrameworkPropertyMetadata(typeof(CardViewCard)));
			Control.TemplateProperty.OverrideMetadata(typeof(CardViewCard), new FrameworkPropertyMetadata(GetDefaultTemplate()));
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnContentChanged

		/// <summary>
		/// Binds <see cref="IsCollapsed"/> to the collapsed state of the record whose presenter is the new content.
		/// </summary>
		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);

			if (newContent is RecordPresenter)
				this.SetBinding(IsCollapsedProperty, Utilities.CreateBindingObject("Record.IsContainingCardCollapsedResolved", BindingMode.OneWay, newContent));
			else
				BindingOperations.ClearBinding(this, IsCollapsedProperty);
		}

		#endregion //OnContentChanged

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="CardViewCardAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CardViewCardAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides

		#region Properties

		#region IsCollapsed

		/// <summary>
		/// Identifies the <see cref="IsCollapsed"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register("IsCollapsed",
			typeof(bool), typeof(CardViewCard), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Returns whether the card is collapsed, i.e. shows only its header.
		/// </summary>
		public bool IsCollapsed
		{
			get { return (bool)this.GetValue(IsCollapsedProperty); }
		}

		#endregion //IsCollapsed

		#endregion //Properties

		#region Methods

		#region GetDefaultTemplate

		// The header (the record's description and the collapse button) on top of the record's presenter, which a
		// collapsed card hides.
		private static ControlTemplate GetDefaultTemplate()
		{
			FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button), "PART_CollapseButton");
			button.SetValue(DockPanel.DockProperty, Dock.Right);
			button.SetValue(ContentControl.ContentProperty, "\u2212");
			button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnCollapseButtonClick));

			FrameworkElementFactory description = new FrameworkElementFactory(typeof(CardHeaderPresenter));
			description.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
			description.SetBinding(ContentControl.ContentProperty, GridUtilities.CreateTemplatedParentBinding("Content.Description", BindingMode.OneWay));

			FrameworkElementFactory header = new FrameworkElementFactory(typeof(DockPanel));
			header.SetValue(DockPanel.DockProperty, Dock.Top);
			header.AppendChild(button);
			header.AppendChild(description);

			FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter), "PART_Content");

			FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
			root.AppendChild(header);
			root.AppendChild(content);

			Trigger collapsed = new Trigger();
			collapsed.Property = IsCollapsedProperty;
			collapsed.Value = true;
			collapsed.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed, "PART_Content"));
			collapsed.Setters.Add(new Setter(ContentControl.ContentProperty, "+", "PART_CollapseButton"));

			ControlTemplate template = new ControlTemplate(typeof(CardViewCard));
			template.VisualTree = root;
			template.Triggers.Add(collapsed);
			template.Seal();

			return template;
		}

		#endregion //GetDefaultTemplate

		#region OnCollapseButtonClick

		// Collapses or expands the card through the data presenter's ToggleCardCollapsedState command.
		private static void OnCollapseButtonClick(object sender, RoutedEventArgs e)
		{
			CardViewCard card = ((FrameworkElement)sender).TemplatedParent as CardViewCard;
			RecordPresenter rp = null != card ? card.Content as RecordPresenter : null;
			DataPresenterBase dp = null != rp ? rp.DataPresenter : null;

			if (null != dp)
				dp.ExecuteCommand(DataPresenterCommands.ToggleCardCollapsedState, rp.Record);
		}

		#endregion //OnCollapseButtonClick

		#endregion //Methods

		#region IResizableElement Members

		object IResizableElement.ResizeContext
		{
			get
			{
				RecordPresenter rp = this.Content as RecordPresenter;

				return null != rp ? rp.Record : null;
			}
		}

		#endregion //IResizableElement Members
	}
}
