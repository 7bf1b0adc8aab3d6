using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the collection of <see cref="FieldSortDescription"/>s that sort the records of a field layout.
	/// </summary>
	/// <seealso cref="FieldSortDescriptionCollection"/>
	public abstract class RecordSortFieldCollection : ObservableCollection<FieldSortDescription>
	{
	}
}
