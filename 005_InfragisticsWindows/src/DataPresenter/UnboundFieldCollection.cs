using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of <see cref="UnboundField"/>s.
	/// </summary>
	public class UnboundFieldCollection : ObservableCollection<UnboundField>
	{
	}
}
