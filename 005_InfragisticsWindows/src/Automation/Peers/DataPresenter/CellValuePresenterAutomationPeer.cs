/*
 * Gives UI Automation clients a peer for a cell value presenter, with the Custom control type and
 * a fixed class name. Creating the peer also records the presenter on its cell, so the cell can
 * reach the element that currently shows its value.
 */
using Infragistics.Windows.DataPresenter;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes an <see cref="CellValuePresenter" /> to UI Automation.
	/// </summary>
	public class CellValuePresenterAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the CellValuePresenterAutomationPeer class.
		/// </summary>
		/// <param name="owner">The CellValuePresenter that is the owner of the peer.</param>
		public CellValuePresenterAutomationPeer(CellValuePresenter owner) : 
			base(owner)
		{
			// The link is made only for a presenter inside a record. A presenter with no cell, or
			// one that is not within a record, leaves the cell untouched.
			var cell = owner.Cell;
			if (cell != null && owner.IsWithinRecord)
				cell.AssociatedCellValuePresenterInternal = owner;

		} 
		#endregion //Constructor

		#region Base Class Overrides

		#region GetAutomationControlTypeCore
		/// <summary>
		/// Returns <see cref="AutomationControlType.Custom"/>.
		/// </summary>
		/// <returns></returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}
		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore
		/// <summary>
		/// Gets the class name of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>CellValuePresenter</b>.</returns>
		protected override string GetClassNameCore()
		{
			return "CellValuePresenter"; 
		}
		#endregion //GetClassNameCore 
		#endregion //Base Class Overrides

		#region Properties

		#region Internal Properties

		internal CellValuePresenter CellValuePresenter
		{
			get
			{
				// This yields null if the owner is not a CellValuePresenter, but the constructor
				// only accepts one.
				return this.Owner as CellValuePresenter;
			}
		} 
		#endregion //Internal Properties

		#endregion //Properties
	}
}
