// Stand-in for the vendor's Infragistics.Windows.DataSources library (outside code): only the members part 005 calls.
using System;
using System.Collections.Generic;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataSources
{
	#region AsyncPagingDataSourceStatus

	/// <summary>
	/// State of a data source that loads its pages asynchronously.
	/// </summary>
	public enum AsyncPagingDataSourceStatus
	{
		/// <summary>Nothing has been requested yet.</summary>
		NotPending,

		/// <summary>No request is running.</summary>
		Idle
	}

	#endregion //AsyncPagingDataSourceStatus

	#region IAsyncPagingDataSourceConsumer

	/// <summary>
	/// A control fed by an asynchronously paged data source.
	/// </summary>
	public interface IAsyncPagingDataSourceConsumer
	{
		/// <summary>Called when the source's status changes.</summary>
		void OnDataSourceStatusChanged(AsyncPagingDataSourceStatus newStatus);

		/// <summary>The field names and types to request, or null for all.</summary>
		List<Tuple<string, Type>> GetRequestedFieldNamesAndTypes();

		/// <summary>Index of the first item the consumer shows.</summary>
		int GetFirstVisibleIndex();
	}

	#endregion //IAsyncPagingDataSourceConsumer

	#region IAsyncPagingDataSource

	/// <summary>
	/// A data source that loads its pages asynchronously.
	/// </summary>
	public interface IAsyncPagingDataSource
	{
		/// <summary>The source's status.</summary>
		AsyncPagingDataSourceStatus Status { get; }

		/// <summary>True when the source can list the distinct values of a field.</summary>
		bool IsDistinctValuesSupported { get; }

		/// <summary>The comparison operators the source can filter with.</summary>
		ComparisonOperatorFlags GetSupportedComparisonOperators();

		/// <summary>Hands the filters (field name, type, conditions) and how they combine to the source.</summary>
		void OnFilterCriteriaChanged(List<Tuple<string, Type, ConditionGroup>> recordFilterInfoList, LogicalOperator logicalOperator);

		/// <summary>Adds a consumer told of status changes.</summary>
		void RegisterConsumer(IAsyncPagingDataSourceConsumer consumer);

		/// <summary>Removes a consumer.</summary>
		void UnregisterConsumer(IAsyncPagingDataSourceConsumer consumer);
	}

	#endregion //IAsyncPagingDataSource
}
