namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// How the headers of nested groups are shown: one combined header, or one header per level.
	/// </summary>
	[DontObfuscate]
	public enum DataSourceSectionHeaderDisplayMode
	{
		Combined,
		Split
	}

	/// <summary>
	/// The kinds of row a data source yields.
	/// </summary>
	[DontObfuscate]
	public enum DataSourceRowType
	{
		Normal,
		SectionHeader,
		SectionFooter,
		SummaryRowSection
	}

	/// <summary>
	/// The result of one summary over one property.
	/// </summary>
	[DontObfuscate]
	public interface ISummaryResult
	{
		string PropertyName { get; }

		object Value { get; }

		int SummaryIndex { get; set; }
	}

	/// <summary>
	/// Receives the changes of the items of a data provider.
	/// </summary>
	[DontObfuscate]
	public interface IDataSourceDataProviderUpdateNotifier
	{
		void NotifySetItem(int index, object oldItem, object newItem);

		void NotifyClearItems();

		void NotifyInsertItem(int index, object newItem);

		void NotifyRemoveItem(int index, object oldItem);
	}

	/// <summary>
	/// Marks an object that passes on data change notifications.
	/// </summary>
	[DontObfuscate]
	public interface ISupportsDataChangeNotifications
	{
	}

	/// <summary>
	/// Base of the data sources: each applies the changes its provider reports.
	/// </summary>
	[DontObfuscate]
	public abstract class BaseDataSource
	{
		public abstract void OnSetItem(int index, object oldItem, object newItem);

		public abstract void OnClearItems();

		public abstract void OnInsertItem(int index, object newItem);

		public abstract void OnRemoveItem(int index, object oldItem);
	}
}
