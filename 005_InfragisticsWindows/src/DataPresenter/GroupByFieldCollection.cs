/*
 * Exposes the fields a data presenter groups its rows by as a read-only view over an observable
 * list held elsewhere. Callers can watch its change events but cannot add or remove fields through
 * it, so only the holder of the underlying list changes the grouping.
 */
namespace Infragistics.Windows.DataPresenter
{
	#region Using directives.

	using System.Collections.ObjectModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using System.Windows.Threading;
	using Infragistics.Collections;

	using Infragistics.Shared;

	using System.Windows.Media.Animation;
	using Infragistics.Windows.DataPresenter.Internal;
	using Infragistics.Windows.Internal;
	using Infragistics.Windows.Controls;

	#endregion

	/// <summary>
	/// Collection of <see cref="Field"/> instances that are used to group data in a <see cref="DataPresenterBase"/>.
	/// </summary>
	// Derived from ReadOnlyObservableCollection<Field> to expose events (but not on the interface).
	public class GroupByFieldCollection : ReadOnlyObservableCollection<Field>
	{
		#region Private Members

		private ObservableCollection<Field> _list;

		#endregion // Private Members	
    
		#region Constructor

		/// <summary>
		/// Internal, so only this assembly supplies the list. Later edits to that list show through
		/// this view and raise its events.
		/// </summary>
		internal GroupByFieldCollection(ObservableCollection<Field> list)
			: base(list)
		{
			_list = list;
		}

        #endregion // Constructor
	}
}
