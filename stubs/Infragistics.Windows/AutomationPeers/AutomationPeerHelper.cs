// Stand-in for the vendor's Infragistics.AutomationPeers library (outside code): only the members part 005 calls.
using System.Windows.Automation.Peers;

namespace Infragistics.AutomationPeers
{
	/// <summary>
	/// Helpers for automation peers.
	/// </summary>
	public static class AutomationPeerHelper
	{
		/// <summary>
		/// Drops the peer's cached children so they are requested again the next time a client asks.
		/// </summary>
		public static void InvalidateChildren( AutomationPeer peer )
		{
			if ( peer != null )
				peer.ResetChildrenCache();
		}
	}
}
