/*
 * Exposes a record to UI Automation independently of the element that displays it: records keep their peer while
 * their presenters are recycled. What depends on the display (bounds, focus, the peers of the cells) is read from the
 * peer of the record's current RecordPresenter, and the presenter's peer raises its events through this one. The peers
 * of the child records of an expanded record are created on demand and cached until ClearChildRecordsPeer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a <see cref="Record"/> to UI Automation.
	/// </summary>
	public class RecordAutomationPeer : AutomationPeer, IExpandCollapseProvider
	{
		#region Member Variables

		private Record _record;
		private List<AutomationPeer> _childRecordPeers;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the <see cref="RecordAutomationPeer"/> class and registers it with the record.
		/// </summary>
		/// <param name="record">The record the peer exposes.</param>
		public RecordAutomationPeer(Record record)
		{
			_record = record;
			record.InitializeAutomationPeer(this);

			// the element displaying the record raises its events through this peer (a later one is handed it by the record)
			AutomationPeer wrapper = this.WrapperPeer;

			if (null != wrapper)
				wrapper.EventsSource = this;
		}

		#endregion //Constructor

		#region Properties

		#region WrapperPeer

		/// <summary>
		/// Returns the peer of the element currently displaying the record, or null.
		/// </summary>
		private AutomationPeer WrapperPeer
		{
			get
			{
				RecordPresenter rp = _record.AssociatedRecordPresenter;

				return null != rp ? UIElementAutomationPeer.CreatePeerForElement(rp) : null;
			}
		}

		#endregion //WrapperPeer

		#endregion //Properties

		#region Methods

		#region ClearChildRecordsPeer

		/// <summary>
		/// Drops the cached peers of the child records (the viewable child records changed).
		/// </summary>
		internal void ClearChildRecordsPeer()
		{
			_childRecordPeers = null;
		}

		#endregion //ClearChildRecordsPeer

		#region FromRecord

		/// <summary>
		/// Returns the peer of the record, creating it if the record has none.
		/// </summary>
		internal static RecordAutomationPeer FromRecord(Record record)
		{
			return record.AutomationPeer ?? new RecordAutomationPeer(record);
		}

		#endregion //FromRecord

		#endregion //Methods

		#region Base class overrides

		/// <summary>
		/// Returns the accelerator key of the record's element.
		/// </summary>
		protected override string GetAcceleratorKeyCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper ? wrapper.GetAcceleratorKey() : string.Empty;
		}

		/// <summary>
		/// Returns the access key of the record's element.
		/// </summary>
		protected override string GetAccessKeyCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper ? wrapper.GetAccessKey() : string.Empty;
		}

		/// <summary>
		/// Returns <see cref="AutomationControlType.DataItem"/>.
		/// </summary>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataItem;
		}

		/// <summary>
		/// Returns the type of the record and its index in its collection.
		/// </summary>
		protected override string GetAutomationIdCore()
		{
			return _record.RecordType.ToString() + _record.Index.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the bounds of the record's element; empty while the record isn't displayed.
		/// </summary>
		protected override Rect GetBoundingRectangleCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper ? wrapper.GetBoundingRectangle() : new Rect();
		}

		/// <summary>
		/// Returns the peers of the elements within the record's element (its cells and labels) and, while the record is
		/// expanded, the peers of its viewable child records.
		/// </summary>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			List<AutomationPeer> children = new List<AutomationPeer>();
			AutomationPeer wrapper = this.WrapperPeer;

			if (null != wrapper)
			{
				List<AutomationPeer> elementPeers = wrapper.GetChildren();

				if (null != elementPeers)
				{
					foreach (AutomationPeer peer in elementPeers)
					{
						// nested records (and the lists holding them) are listed through their own record peers below, a nested
						// carousel's breadcrumbs here while they show (a collapsed record keeps its collapsed list)
						UIElementAutomationPeer elementPeer = peer as UIElementAutomationPeer;

						if (null == elementPeer || !(elementPeer.Owner is RecordPresenter || elementPeer.Owner is RecordListControl))
							children.Add(peer);
						else if (elementPeer.Owner is RecordListControl && _record.IsExpanded)
							RecordListControlAutomationPeer.AddBreadcrumbPeers((RecordListControl)elementPeer.Owner, children);
					}
				}
			}

			if (_record.IsExpanded)
			{
				if (null == _childRecordPeers)
				{
					_childRecordPeers = new List<AutomationPeer>();

					ViewableRecordCollection childRecords = _record.ViewableChildRecords;

					if (null != childRecords)
					{
						for (int i = 0, count = childRecords.Count; i < count; i++)
							_childRecordPeers.Add(FromRecord(childRecords[i]));
					}
				}

				children.AddRange(_childRecordPeers);
			}

			return children;
		}

		/// <summary>
		/// Returns "Record".
		/// </summary>
		protected override string GetClassNameCore()
		{
			return "Record";
		}

		/// <summary>
		/// Returns a point of the record's element that can be clicked.
		/// </summary>
		protected override Point GetClickablePointCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper ? wrapper.GetClickablePoint() : new Point(double.NaN, double.NaN);
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		protected override string GetHelpTextCore()
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		protected override string GetItemStatusCore()
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns the type of the record.
		/// </summary>
		protected override string GetItemTypeCore()
		{
			return _record.RecordType.ToString();
		}

		/// <summary>
		/// Returns null.
		/// </summary>
		protected override AutomationPeer GetLabeledByCore()
		{
			return null;
		}

		/// <summary>
		/// Returns the description of the record.
		/// </summary>
		protected override string GetNameCore()
		{
			return _record.Description ?? string.Empty;
		}

		/// <summary>
		/// Returns <see cref="AutomationOrientation.None"/>.
		/// </summary>
		protected override AutomationOrientation GetOrientationCore()
		{
			return AutomationOrientation.None;
		}

		/// <summary>
		/// Returns the peer for <see cref="PatternInterface.ExpandCollapse"/> when the record has child records.
		/// </summary>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.ExpandCollapse && _record.HasChildren)
				return this;

			return null;
		}

		/// <summary>
		/// Returns whether the record's element has the keyboard focus.
		/// </summary>
		protected override bool HasKeyboardFocusCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper && wrapper.HasKeyboardFocus();
		}

		/// <summary>
		/// Returns true.
		/// </summary>
		protected override bool IsContentElementCore()
		{
			return true;
		}

		/// <summary>
		/// Returns true.
		/// </summary>
		protected override bool IsControlElementCore()
		{
			return true;
		}

		/// <summary>
		/// Returns whether the record is enabled.
		/// </summary>
		protected override bool IsEnabledCore()
		{
			return _record.IsEnabledResolved;
		}

		/// <summary>
		/// Returns whether the record's element can take the keyboard focus.
		/// </summary>
		protected override bool IsKeyboardFocusableCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null != wrapper && wrapper.IsKeyboardFocusable();
		}

		/// <summary>
		/// Returns true while the record isn't displayed or its element is off screen.
		/// </summary>
		protected override bool IsOffscreenCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;
			return null == wrapper || wrapper.IsOffscreen();
		}

		/// <summary>
		/// Returns false.
		/// </summary>
		protected override bool IsPasswordCore()
		{
			return false;
		}

		/// <summary>
		/// Returns false.
		/// </summary>
		protected override bool IsRequiredForFormCore()
		{
			return false;
		}

		/// <summary>
		/// Gives the keyboard focus to the record's element.
		/// </summary>
		protected override void SetFocusCore()
		{
			AutomationPeer wrapper = this.WrapperPeer;

			if (null != wrapper)
				wrapper.SetFocus();
		}

		#endregion //Base class overrides

		#region IExpandCollapseProvider Members

		void IExpandCollapseProvider.Collapse()
		{
			_record.IsExpanded = false;
		}

		void IExpandCollapseProvider.Expand()
		{
			_record.IsExpanded = true;
		}

		ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
		{
			get
			{
				if (!_record.HasChildren)
					return ExpandCollapseState.LeafNode;

				return _record.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
			}
		}

		#endregion //IExpandCollapseProvider Members
	}
}
