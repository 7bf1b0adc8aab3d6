/*
 * Represents the whole grid to UI Automation and keeps the peers that host record peers in step
 * with what is scrolled into view. Host peers register here. When the records in view change, the
 * cached list of visible records is dropped and a refresh is queued at render priority. The next
 * layout pass then compares the old and new lists. Every refresh ends by resetting each host's
 * children cache, and three static switches shared by every grid choose how much data is exposed.
 */
using System;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using Infragistics.Windows.Internal;
using System.Windows.Threading;
using System.Windows.Automation;
using Infragistics.Collections;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a DataPresenter control to UI Automation.
	/// </summary>
	public class DataPresenterBaseAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the DataPresenterBaseAutomationPeer class.
		/// </summary>
		/// <param name="owner">The DataPresenter that is the owner of the peer.</param>
		public DataPresenterBaseAutomationPeer(DataPresenterBase owner) : 
			base(owner)
		{
			// Each change of the grid's RecordsInViewVersion property calls
			// OnRecordsInViewChanged, which drops the cached records and may queue a refresh.
			_recordsInViewVersionTracker = new PropertyValueTracker(
				owner,
				DataPresenterBase.RecordsInViewVersionProperty, 
				new PropertyValueTracker.PropertyValueChangedHandler(this.OnRecordsInViewChanged), 
				false );

			owner.LayoutUpdated += OnOwnerLayoutUpdated;
		}
		#endregion //Constructor

		#region Base Overrides

		#region GetAutomationControlTypeCore
		/// <summary>
		/// Gets the <see cref="AutomationControlType"/> of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>Custom</b>.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}
		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore
		/// <summary>
		/// Gets the class name of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>DataPresenterBase</b>.</returns>
		protected override string GetClassNameCore()
		{
			return "DataPresenterBase";
		}
		#endregion //GetClassNameCore 
		#endregion //Base Overrides

		#region Properties

		#region Public Properties

		#region ProcessCellsInViewOnly

		/// <summary>
		/// Gets/sets whether to process only the cells that are in view.
		/// </summary>
		public static bool ProcessCellsInViewOnly 
		{
			get { return _processCellsInViewOnlyState.Value; }
			set { _processCellsInViewOnlyState.Value = value; }
		}
		#endregion //ProcessCellsInViewOnly	
	
		#region ProcessRecordsInViewOnly

		/// <summary>
		/// Gets/sets whether to process only the records that are in view.
		/// </summary>
		public static bool ProcessRecordsInViewOnly 
		{
			get { return _processRecordsInViewOnlyState.Value; }
			set { _processRecordsInViewOnlyState.Value = value; }
		}
		#endregion //ProcessRecordsInViewOnly	
	
		#region ProcessVisualTreeOnly

		/// <summary>
		/// Gets/sets whether just to process the elements in the visual tree, ignoring the data. The elements in the visual tree will be based on what is currently bound in the data source.
		/// </summary>
		public static bool ProcessVisualTreeOnly
		{
			get { return _processVisualTreeOnlyState.Value; }
			set { _processVisualTreeOnlyState.Value = value; }
		}
		#endregion //ProcessVisualTreeOnly	
	
		#endregion //Public Properties
	
		#region Internal Properties

		#region ShouldVirtualizeCellPeers
		internal static bool ShouldVirtualizeCellPeers
		{
			get
			{
				// Cell peers are virtualized only when the ItemContainer pattern is available and
				// ProcessCellsInViewOnly is set, which defaults to false.
				return ItemContainerPatternIdentifiers.Pattern != null && 
						DataPresenterBaseAutomationPeer.ProcessCellsInViewOnly;
			}
		}
		#endregion //ShouldVirtualizeCellPeers

		#region ShouldVirtualizeRecordPeers
		internal static bool ShouldVirtualizeRecordPeers
		{
			get
			{
				// This is the same test as for cells, but ProcessRecordsInViewOnly defaults to
				// true, so record peers are virtualized unless a caller turns it off.
				return ItemContainerPatternIdentifiers.Pattern != null &&
						DataPresenterBaseAutomationPeer.ProcessRecordsInViewOnly;
			}
		}
		#endregion //ShouldVirtualizeRecordPeers

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		internal void AddProxyPeerHost(AutomationPeer peer)
		{
			// The list and both trackers are created only on the first registration. From then on,
			// a change to the shared ProcessVisualTreeOnly or ProcessRecordsInViewOnly value
			// resets the children of every registered host.
			if (_proxyPeerHostList == null)
			{
				_proxyPeerHostList = new WeakList<AutomationPeer>();

				_processVisualTreeTracker = new PropertyValueTracker(_processVisualTreeOnlyState, "Value", this.OnProcessVisualTreeOnlyChanged);
				_processRecordsInViewTracker = new PropertyValueTracker(_processRecordsInViewOnlyState, "Value", this.OnProcessVisualTreeOnlyChanged, true);
			}

			// Hosts are held weakly, so registering does not keep a peer alive. Dead entries are
			// dropped by Compact after a synchronous refresh.
			_proxyPeerHostList.Add(peer);
		}

		internal static void AddProxyPeerHost(AutomationPeer peer, DataPresenterBase dp)
		{
			if (dp != null)
			{
				// CreatePeerForElement returns the grid's peer, creating it if needed. If that
				// peer is not of this type, nothing is registered.
				DataPresenterBaseAutomationPeer dpPeer = UIElementAutomationPeer.CreatePeerForElement(dp) as DataPresenterBaseAutomationPeer;
				if (dpPeer != null)
					dpPeer.AddProxyPeerHost(peer);
			}
		}

		/// <summary>
		/// Yields, once each, the records of the given collection that are in view or are ancestors
		/// of a record in view. For example, with child rows c1 and c2 in view under top-level row
		/// A: c1 walks up to A and yields it. c2 then reaches A again, fails the set add and stops.
		/// The list of records in view is read only when enumeration starts.
		/// </summary>
		internal IEnumerable<Record> GetRecordsInView(ViewableRecordCollection records)
		{
			var recordsInView = this.GetRecordsInView();

			RecordCollectionBase collection = records.RecordCollection;

			HashSet<Record> addedRecords = new HashSet<Record>();
			foreach (var record in recordsInView)
			{
				var current = record;
				while (current != null)
				{
					if (current.ParentCollection == collection)
					{
						if (!addedRecords.Add(current))
							break;

						yield return current;
					}
					
					current = current.ParentRecord;
				}
			}
		}
		
		/// <summary>
		/// With async true, an already queued refresh is kept and no second one is queued. With
		/// async false, a queued refresh is aborted and the refresh runs at once.
		/// </summary>
		private void DirtyVirtualizedRecordPeers(bool @async)
		{
			if (_pendingDirtyRecordPeers != null)
			{
				if (@async)
					return;

				_pendingDirtyRecordPeers.Abort();
				_pendingDirtyRecordPeers = null;
			}

			if (@async)
			{
				_pendingDirtyRecordPeers = this.Owner.Dispatcher.BeginInvoke(DispatcherPriority.Render, new GridUtilities.MethodDelegate(delegate() 
				{ 
					// This runs only while the pending field is still set. The synchronous call
					// then aborts and clears it.
					if (_pendingDirtyRecordPeers != null)
						this.DirtyVirtualizedRecordPeers(false); 
				}));
			}
			else
			{
				this.OnProcessVisualTreeOnlyChanged();

				if (_proxyPeerHostList != null)
					_proxyPeerHostList.Compact();
			}
		}

		private Record[] GetRecordsInView()
		{
			if (_recordsInView == null)
			{
				List<RecordPresenter> rpInView = ((DataPresenterBase)this.Owner).GetRecordPresentersInView( true, true, true, false );
				Record[] inView = new Record[rpInView.Count];
				for (int i = 0; i < rpInView.Count; i++)
					inView[i] = rpInView[i].Record;

				_recordsInView = inView;
			}

			return _recordsInView;
		}

		private void OnOwnerLayoutUpdated(object sender, EventArgs e)
		{
			// Only the first layout pass after a records-in-view change does any work. The flag is
			// cleared before anything else.
			if (_awaitingDirtyRecordsUpdateLayout)
			{
				_awaitingDirtyRecordsUpdateLayout = false;

				// If nothing has read the records since the change, there is no old list to
				// compare, and the queued refresh is left to run.
				if (_recordsInView != null)
				{
					var oldRecordsInView = _recordsInView;
					_recordsInView = null;
					var newRecordsInView = this.GetRecordsInView();

					// A changed list refreshes the hosts now, which also aborts the queued
					// refresh. An unchanged list leaves the queued refresh to run.
					if (!CoreUtilities.AreEqual(oldRecordsInView, newRecordsInView))
						this.DirtyVirtualizedRecordPeers(false);
				}
			}
		}

		private void OnProcessVisualTreeOnlyChanged()
		{
			if (_proxyPeerHostList == null)
				return;

			foreach (AutomationPeer peer in _proxyPeerHostList)
				peer.ResetChildrenCache();
		}

		private void OnRecordsInViewChanged()
		{
			_recordsInView = null;

			// When only the visual tree is processed, or record peers are not virtualized, just
			// the cache is cleared and no refresh is queued.
			if (!DataPresenterBaseAutomationPeer.ProcessVisualTreeOnly && DataPresenterBaseAutomationPeer.ShouldVirtualizeRecordPeers)
			{
				_awaitingDirtyRecordsUpdateLayout = true;
				this.DirtyVirtualizedRecordPeers(true);
			}
		} 
		#endregion //Methods
	
		#region Fields

		#region Private Fields

		private WeakList<AutomationPeer> _proxyPeerHostList;
		private PropertyValueTracker _processVisualTreeTracker;
		private PropertyValueTracker _processRecordsInViewTracker;

		private Record[] _recordsInView;
		private PropertyValueTracker _recordsInViewVersionTracker;
		private bool _awaitingDirtyRecordsUpdateLayout;
		private DispatcherOperation _pendingDirtyRecordPeers;

		#endregion //Private Fields

		#region Private Static Fields

		/// <summary>
		/// These holders are static, so one setting applies to every grid's peer. Their Value is
		/// what the trackers in AddProxyPeerHost watch.
		/// </summary>
		private readonly static SimpleValueHolder<bool> _processVisualTreeOnlyState = new SimpleValueHolder<bool>(false);

		private readonly static SimpleValueHolder<bool> _processCellsInViewOnlyState = new SimpleValueHolder<bool>(false);
		private readonly static SimpleValueHolder<bool> _processRecordsInViewOnlyState = new SimpleValueHolder<bool>(true);

		#endregion //Private Static Fields
	
		#endregion //Fields
	}
}
