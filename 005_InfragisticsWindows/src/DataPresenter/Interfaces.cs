using System;
using System.ComponentModel;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	#region ICollectionViewExtended

	/// <summary>
	/// A collection view that also gives indexed access to its items.
	/// </summary>
	public interface ICollectionViewExtended : ICollectionView
	{
		/// <summary>
		/// The number of items in the view.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Returns the item at the specified index of the view.
		/// </summary>
		object GetItemAt(int index);

		/// <summary>
		/// Returns the index of the item in the view, or -1.
		/// </summary>
		int IndexOf(object item);
	}

	#endregion //ICollectionViewExtended

	#region IDataPresenterExporter

	/// <summary>
	/// An object that exports the contents of a <see cref="DataPresenterBase"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">An export copies the data presenter into an export control (see <see cref="DataPresenterExportControl"/>) and
	/// hands the exporter the copy's records in display order, between <see cref="BeginExport"/> and <see cref="EndExport"/>.</p>
	/// </remarks>
	public interface IDataPresenterExporter
	{
		/// <summary>
		/// Called before the first record.
		/// </summary>
		/// <param name="dataPresenter">The export control the records come from (its <see cref="DataPresenterExportControlBase.SourceDataPresenter"/> is the data presenter being exported).</param>
		/// <param name="options">The options the export was started with.</param>
		void BeginExport(DataPresenterBase dataPresenter, IExportOptions options);

		/// <summary>
		/// Called for each record, in display order: the records of a collection, each followed by the records below it while it is expanded.
		/// </summary>
		/// <param name="record">The record of the export control.</param>
		/// <param name="layoutInformation">The cell positions, column widths and row heights of the record's field layout.</param>
		void ProcessRecord(Record record, ExportLayoutInformation layoutInformation);

		/// <summary>
		/// Called once when the export ended: after the last record, or when it was canceled.
		/// </summary>
		/// <param name="canceled">True if the export was canceled before all the records were handed on.</param>
		void EndExport(bool canceled);
	}

	#endregion //IDataPresenterExporter

	#region IDataPresenterExporterAsync

	/// <summary>
	/// An exporter that can run asynchronously and be cancelled.
	/// </summary>
	public interface IDataPresenterExporterAsync : IDataPresenterExporter
	{
	}

	#endregion //IDataPresenterExporterAsync

	#region IExportOptions

	/// <summary>
	/// Options that decide which record states are carried over to an exported copy.
	/// </summary>
	public interface IExportOptions
	{
		/// <summary>
		/// True if the exported records are not given the expanded state of the originals.
		/// </summary>
		bool ExcludeExpandedState { get; }

		/// <summary>
		/// True if the exported records are not given the filter state of the originals.
		/// </summary>
		bool ExcludeRecordFilters { get; }

		/// <summary>
		/// True if the exported records are not given the visibility of the originals.
		/// </summary>
		bool ExcludeRecordVisibility { get; }
	}

	#endregion //IExportOptions

	#region IGroupByEvaluator

	/// <summary>
	/// Supplies the value by which records are grouped.
	/// </summary>
	public interface IGroupByEvaluator
	{
		/// <summary>
		/// Returns the value that the record is grouped by.
		/// </summary>
		/// <param name="groupByRecord">The group-by record the value is for.</param>
		/// <param name="record">The data record whose value is asked for.</param>
		object GetGroupByValue(GroupByRecord groupByRecord, DataRecord record);
	}

	#endregion //IGroupByEvaluator

	#region IMergedCellEvaluator

	/// <summary>
	/// Decides which adjacent cells of a field are merged and what the merged cell shows.
	/// </summary>
	public interface IMergedCellEvaluator
	{
		/// <summary>
		/// Returns true if the cells of the field in the two adjacent records are merged.
		/// </summary>
		bool ShouldCellsBeMerged(DataRecord record1, DataRecord record2, Field field);

		/// <summary>
		/// Returns the value shown by a merged cell that starts at the record.
		/// </summary>
		object GetMergedCellValue(DataRecord record, Field field);
	}

	#endregion //IMergedCellEvaluator

	#region IRecordPresenterContainer

	/// <summary>
	/// An element that hosts a <see cref="RecordPresenter"/>.
	/// </summary>
	public interface IRecordPresenterContainer
	{
		/// <summary>
		/// The hosted record presenter, or null.
		/// </summary>
		RecordPresenter RecordPresenter { get; }
	}

	#endregion //IRecordPresenterContainer

	#region ISelectionStrategyFilter

	/// <summary>
	/// Supplies the selection strategy for an item before the field layout is asked.
	/// </summary>
	internal interface ISelectionStrategyFilter
	{
		/// <summary>
		/// Returns the strategy for the item, or null to let the field layout decide.
		/// </summary>
		SelectionStrategyBase GetSelectionStrategyForItem(ISelectableItem item);
	}

	#endregion //ISelectionStrategyFilter

	#region IViewPanel

	/// <summary>
	/// A panel of a view that arranges records and supports navigation and scrolling.
	/// </summary>
	public interface IViewPanel
	{
		/// <summary>
		/// The way the panel lays out its records.
		/// </summary>
		PanelLayoutStyle LayoutStyle { get; }

		/// <summary>
		/// Scrolls the cell into view; returns true if it is in view afterwards.
		/// </summary>
		bool EnsureCellIsVisible(Cell cell);

		/// <summary>
		/// Scrolls the record into view; returns true if it is in view afterwards.
		/// </summary>
		bool EnsureRecordIsVisible(Record record);

		/// <summary>
		/// Returns the first displayed record of the type, or null.
		/// </summary>
		Record GetFirstDisplayedRecord(Type recordType);

		/// <summary>
		/// Returns the last displayed record of the type, or null.
		/// </summary>
		Record GetLastDisplayedRecord(Type recordType);

		/// <summary>
		/// Returns the first record of the type in scroll order, or null.
		/// </summary>
		Record GetFirstOverallRecord(Type recordType);

		/// <summary>
		/// Returns the last record of the type in scroll order, or null.
		/// </summary>
		Record GetLastOverallRecord(Type recordType);

		/// <summary>
		/// Returns the record of the type that lies in the direction from the record, or null.
		/// </summary>
		Record GetNavigationTargetRecord(Record currentRecord, PanelNavigationDirection navigationDirection, ISelectionHost selectionHost, bool shiftKeyDown, bool ctlKeyDown, PanelSiblingNavigationStyle siblingNavigationStyle, Type recordType);

		/// <summary>
		/// Called after the active record changed.
		/// </summary>
		void OnActiveRecordChanged(Record record);

		/// <summary>
		/// Called after the selected items changed.
		/// </summary>
		void OnSelectedItemsChanged();

		/// <summary>
		/// Scrolls the panel by the given amount.
		/// </summary>
		void Scroll(PanelNavigationScrollType scrollType);
	}

	#endregion //IViewPanel

	#region IViewPanelInfo

	/// <summary>
	/// What a view panel needs to know from its data presenter about the scrollable records.
	/// </summary>
	public interface IViewPanelInfo
	{
		/// <summary>
		/// The number of scroll positions of all records.
		/// </summary>
		int OverallScrollCount { get; }

		/// <summary>
		/// The scroll position of the first record in view.
		/// </summary>
		int OverallScrollPosition { get; set; }

		/// <summary>
		/// Returns the scroll position of the record.
		/// </summary>
		int GetOverallScrollPositionForRecord(Record record);

		/// <summary>
		/// Returns the record at the scroll position, or null.
		/// </summary>
		Record GetRecordAtOverallScrollPosition(int scrollPosition);

		/// <summary>
		/// Returns false if scrolling must not happen now, for example when an edit cannot end.
		/// </summary>
		bool IsOkToScroll();

		/// <summary>
		/// Called when the records in view changed.
		/// </summary>
		void OnRecordsInViewChanged();
	}

	#endregion //IViewPanelInfo
}
