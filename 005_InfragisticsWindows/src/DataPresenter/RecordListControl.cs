/*
 * The list control that shows one level of records: the data presenter's root list (its ItemsSource is
 * bound to the presenter's InternalRecords) and the nested lists a record presenter creates for its
 * expanded child records. The items panel is the current view's panel. Each record gets the presenter
 * its record type creates (Record.CreateRecordPresenter) as its item container; the list registers
 * itself on the viewable records it shows so that a record can find its list (Record.ParentRecordList).
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// An items control that displays a list of <see cref="Record"/>s, using a <see cref="RecordPresenter"/> as the container of each.
	/// </summary>
	[DesignTimeVisible(false)]
	public class RecordListControl : ListBox
	{
		#region Member Variables

		private Panel _panel;

		// the item whose container is asked for next (see IsItemItsOwnContainerOverride)
		private object _itemForNextContainer;

		#endregion //Member Variables

		#region Constructor

		internal RecordListControl(DataPresenterBase dataPresenter, bool isRoot)
		{
			// the root list's selection becomes the presenter's active record
			if (isRoot && null != dataPresenter)
				this.SelectionChanged += new SelectionChangedEventHandler(dataPresenter.OnCurrentRecordListControlSelectionChanged);
		}

		#endregion //Constructor

		#region Base class overrides

		#region ClearContainerForItemOverride

		/// <summary>
		/// Releases the record presenter used for the item.
		/// </summary>
		protected override void ClearContainerForItemOverride(DependencyObject element, object item)
		{
			RecordPresenter rp = GetRecordPresenterFromContainer(element);

			if (null != rp)
				rp.ClearContainerForItem(item);

			base.ClearContainerForItemOverride(element, item);
		}

		#endregion //ClearContainerForItemOverride

		#region GetContainerForItemOverride

		/// <summary>
		/// Creates the presenter of the record whose container is requested: each record type has its own presenter.
		/// </summary>
		protected override DependencyObject GetContainerForItemOverride()
		{
			Record record = _itemForNextContainer as Record;

			_itemForNextContainer = null;

			if (null != record)
				return record.CreateRecordPresenter();

			return base.GetContainerForItemOverride();
		}

		#endregion //GetContainerForItemOverride

		#region IsItemItsOwnContainerOverride

		/// <summary>
		/// Asked for each item just before its container is created; the item is kept so that
		/// <see cref="GetContainerForItemOverride"/> can create the presenter matching the record.
		/// </summary>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			_itemForNextContainer = item;

			return item is RecordPresenter;
		}

		#endregion //IsItemItsOwnContainerOverride

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns the peer that lists the records through their own peers.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new Infragistics.Windows.Automation.Peers.DataPresenter.RecordListControlAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#region OnItemsSourceChanged

		/// <summary>
		/// Registers this list as the one showing the new records.
		/// </summary>
		protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
		{
			base.OnItemsSourceChanged(oldValue, newValue);

			ViewableRecordCollection records = newValue as ViewableRecordCollection;

			if (null != records)
			{
				records.LastRecordList = this;

				if (null != records.RecordCollection)
					records.RecordCollection.LastRecordList = this;
			}
		}

		#endregion //OnItemsSourceChanged

		#region OnKeyDown

		/// <summary>
		/// Leaves the keys to the data presenter, whose commands navigate the records and cells.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
		}

		#endregion //OnKeyDown

		#region PrepareContainerForItemOverride

		/// <summary>
		/// Prepares the record presenter to display the record.
		/// </summary>
		protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
		{
			RecordPresenter rp = GetRecordPresenterFromContainer(element);

			if (null != rp)
			{
				rp.PrepareContainerForItem(item);
				return;
			}

			base.PrepareContainerForItemOverride(element, item);
		}

		#endregion //PrepareContainerForItemOverride

		#endregion //Base class overrides

		#region Properties

		#region HorizontalScrollBarVisibility

		/// <summary>
		/// Identifies the HorizontalScrollBarVisibility dependency property (the scroll viewer's, which the template passes on).
		/// </summary>
		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = ScrollViewer.HorizontalScrollBarVisibilityProperty.AddOwner(typeof(RecordListControl));

		#endregion //HorizontalScrollBarVisibility

		#region VerticalScrollBarVisibility

		/// <summary>
		/// Identifies the VerticalScrollBarVisibility dependency property (the scroll viewer's, which the template passes on).
		/// </summary>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = ScrollViewer.VerticalScrollBarVisibilityProperty.AddOwner(typeof(RecordListControl));

		#endregion //VerticalScrollBarVisibility

		#region Panel

		/// <summary>
		/// Returns the panel that hosts the items, once the template has created it.
		/// </summary>
		internal Panel Panel
		{
			get
			{
				if (null == _panel || ItemsControl.GetItemsOwner(_panel) != this)
				{
					_panel = Utilities.GetDescendantFromType<Panel>(this, true,
						delegate(Panel panel) { return panel.IsItemsHost && ItemsControl.GetItemsOwner(panel) == this; });
				}

				return _panel;
			}
		}

		#endregion //Panel

		#region ScrollInfo

		/// <summary>
		/// Returns the items panel if it does its own scrolling, else null.
		/// </summary>
		internal IScrollInfo ScrollInfo
		{
			get { return this.Panel as IScrollInfo; }
		}

		#endregion //ScrollInfo

		#endregion //Properties

		#region Methods

		#region GetRecordPresenterFromContainer

		/// <summary>
		/// Returns the record presenter that is, or is hosted by, the item container.
		/// </summary>
		internal static RecordPresenter GetRecordPresenterFromContainer(DependencyObject container)
		{
			RecordPresenter rp = container as RecordPresenter;

			if (null == rp && container is IRecordPresenterContainer)
				rp = ((IRecordPresenterContainer)container).RecordPresenter;

			return rp;
		}

		#endregion //GetRecordPresenterFromContainer

		#endregion //Methods
	}
}
