using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the <see cref="SummaryDefinition"/>s of a <see cref="FieldLayout"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">Two counters tell the summary results when to recalculate: <see cref="SummariesVersion"/> changes when
	/// the set of summaries changes, <see cref="DataVersion"/> when the data or the way it is evaluated changes. Each bump
	/// raises PropertyChanged for the counter.</p>
	/// </remarks>
	/// <seealso cref="FieldLayout.SummaryDefinitions"/>
	public class SummaryDefinitionCollection : ObservableCollection<SummaryDefinition>
	{
		#region Private Members

		private FieldLayout _owner;
		private int _summariesVersion;
		private int _dataVersion;

		#endregion //Private Members

		#region Constructor

		internal SummaryDefinitionCollection(FieldLayout owner)
		{
			_owner = owner;
		}

		#endregion //Constructor

		#region Properties

		#region DataVersion

		/// <summary>
		/// Bumped when the summaries have to be calculated again.
		/// </summary>
		internal int DataVersion
		{
			get { return _dataVersion; }
		}

		#endregion //DataVersion

		#region SummariesVersion

		/// <summary>
		/// Bumped whenever the collection changes and by <see cref="BumpSummariesVersion"/>.
		/// </summary>
		internal int SummariesVersion
		{
			get { return _summariesVersion; }
		}

		#endregion //SummariesVersion

		#endregion //Properties

		#region Methods

		#region Base Class Overrides

		/// <summary>
		/// Inserts a definition and points it at the field layout whose fields it summarizes.
		/// </summary>
		protected override void InsertItem(int index, SummaryDefinition item)
		{
			item.FieldLayout = _owner;

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Bumps <see cref="SummariesVersion"/> before the listeners are notified.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			this.BumpSummariesVersion();

			base.OnCollectionChanged(e);
		}

		#endregion //Base Class Overrides

		#region BumpDataVersion

		internal void BumpDataVersion()
		{
			_dataVersion++;
			this.OnPropertyChanged(new PropertyChangedEventArgs("DataVersion"));
		}

		#endregion //BumpDataVersion

		#region BumpSummariesVersion

		internal void BumpSummariesVersion()
		{
			_summariesVersion++;
			this.OnPropertyChanged(new PropertyChangedEventArgs("SummariesVersion"));

			// the summary record is shown while a summary is defined; the records show the summaries anew
			if (null != _owner)
				_owner.BumpSpecialRecordsVersion();
		}

		#endregion //BumpSummariesVersion

		#region Refresh

		/// <summary>
		/// Has every summary calculated again, e.g. after the summary evaluation mode changed.
		/// </summary>
		internal void Refresh()
		{
			this.BumpDataVersion();
		}

		#endregion //Refresh

		#region RefreshSummariesAffectedBySort

		/// <summary>
		/// Called after the sort changed. The calculators do not tell whether their result depends on the record order,
		/// so every summary is calculated again.
		/// </summary>
		internal void RefreshSummariesAffectedBySort()
		{
			this.BumpDataVersion();
		}

		#endregion //RefreshSummariesAffectedBySort

		#endregion //Methods
	}
}
