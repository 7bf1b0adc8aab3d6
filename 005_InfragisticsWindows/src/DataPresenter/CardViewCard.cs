/*
 * The card a CardViewPanel shows for a record: a content control hosting the record's presenter.
 * IsCollapsed follows the record's IsContainingCardCollapsedResolved (toggled by the
 * ToggleCardCollapsedState command); a collapsed card can't be resized. As a resizable element it
 * lets the user change the card width and height of the CardView.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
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
