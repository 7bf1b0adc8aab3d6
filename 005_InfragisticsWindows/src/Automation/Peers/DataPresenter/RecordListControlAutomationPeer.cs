/*
 * Exposes a list of records (the data presenter's root list, or the nested list of the child records of an expanded
 * record) to UI Automation: its children are the records' own peers (RecordAutomationPeer, with the cells under them)
 * rather than the items of a list box. The peer registers as a host with the data presenter's peer, which resets its
 * children when the records in view change; unless ProcessRecordsInViewOnly is turned off only the records in view
 * (and the ancestors of those in view) are listed, and with ProcessVisualTreeOnly the elements of the visual tree are.
 * A carousel's list of child records also lists the breadcrumbs above its ellipse.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Infragistics.Windows.DataPresenter;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a <see cref="RecordListControl"/> to UI Automation.
	/// </summary>
	internal class RecordListControlAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Member Variables

		private DataPresenterBase _dataPresenter;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the peer of the list and registers it with the peer of the list's data presenter.
		/// </summary>
		internal RecordListControlAutomationPeer(RecordListControl owner)
			: base(owner)
		{
			_dataPresenter = Utilities.GetAncestorFromType(owner, typeof(DataPresenterBase), true) as DataPresenterBase;

			DataPresenterBaseAutomationPeer.AddProxyPeerHost(this, _dataPresenter);
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Returns <see cref="AutomationControlType.List"/>.
		/// </summary>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.List;
		}

		/// <summary>
		/// Returns the peers of the records of the list, and of the breadcrumbs of its carousel panel.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			ViewableRecordCollection records = ((RecordListControl)this.Owner).ItemsSource as ViewableRecordCollection;

			if (null == records || DataPresenterBaseAutomationPeer.ProcessVisualTreeOnly)
				return base.GetChildrenCore();

			DataPresenterBaseAutomationPeer dataPresenterPeer = null != _dataPresenter
				? UIElementAutomationPeer.CreatePeerForElement(_dataPresenter) as DataPresenterBaseAutomationPeer
				: null;

			IEnumerable<Record> listed = null != dataPresenterPeer && DataPresenterBaseAutomationPeer.ShouldVirtualizeRecordPeers
				? dataPresenterPeer.GetRecordsInView(records)
				: records;

			List<AutomationPeer> children = new List<AutomationPeer>();

			foreach (Record record in listed)
				children.Add(RecordAutomationPeer.FromRecord(record));

			AddBreadcrumbPeers((RecordListControl)this.Owner, children);

			return children;
		}

		/// <summary>
		/// Returns "RecordListControl".
		/// </summary>
		protected override string GetClassNameCore()
		{
			return "RecordListControl";
		}

		#endregion //Base class overrides

		#region Methods

		#region AddBreadcrumbPeers

		/// <summary>
		/// Adds the peers of the breadcrumbs of the list's carousel panel (the records entered on the way down to the child
		/// records it shows), which lead back to their levels.
		/// </summary>
		internal static void AddBreadcrumbPeers(RecordListControl list, List<AutomationPeer> children)
		{
			CarouselViewPanel carousel = list.Panel as CarouselViewPanel;

			if (null != carousel)
			{
				foreach (CarouselBreadcrumb breadcrumb in carousel.Breadcrumbs)
					children.Add(UIElementAutomationPeer.CreatePeerForElement(breadcrumb));
			}
		}

		#endregion //AddBreadcrumbPeers

		#endregion //Methods
	}
}
