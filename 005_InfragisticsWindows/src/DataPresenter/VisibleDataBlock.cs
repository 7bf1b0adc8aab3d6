using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A block of the cells in view of a <see cref="DataPresenterBase"/>: consecutive data records in view that share a
	/// <see cref="DataPresenter.FieldLayout"/>, with the fields of the layout shown in the cell area.
	/// </summary>
	/// <seealso cref="DataPresenterBase.GetCellsInView"/>
	public class VisibleDataBlock
	{
		#region Member Variables

		private readonly FieldLayout _fieldLayout;
		private readonly List<DataRecord> _records = new List<DataRecord>();
		private readonly List<Field> _fields = new List<Field>();

		#endregion //Member Variables

		#region Constructor

		private VisibleDataBlock(FieldLayout fieldLayout)
		{
			_fieldLayout = fieldLayout;

			foreach (Field field in fieldLayout.Fields)
			{
				if (field.IsVisibleInCellArea)
					_fields.Add(field);
			}
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the fields whose cells are shown.
		/// </summary>
		public ReadOnlyCollection<Field> Fields
		{
			get { return _fields.AsReadOnly(); }
		}

		/// <summary>
		/// Returns the records in view, in the order they are shown.
		/// </summary>
		public ReadOnlyCollection<DataRecord> Records
		{
			get { return _records.AsReadOnly(); }
		}

		#endregion //Properties

		#region Methods

		#region Create

		/// <summary>
		/// Returns the blocks of the cells in view of the presenter.
		/// </summary>
		internal static List<VisibleDataBlock> Create(DataPresenterBase dataPresenter)
		{
			List<VisibleDataBlock> blocks = new List<VisibleDataBlock>();
			VisibleDataBlock block = null;

			foreach (Record record in dataPresenter.GetRecordsInView(true))
			{
				DataRecord dataRecord = record as DataRecord;

				// a filter record has no data cells
				if (null == dataRecord || dataRecord is FilterRecord || null == dataRecord.FieldLayout)
				{
					block = null;
					continue;
				}

				if (null == block || block._fieldLayout != dataRecord.FieldLayout)
				{
					block = new VisibleDataBlock(dataRecord.FieldLayout);
					blocks.Add(block);
				}

				block._records.Add(dataRecord);
			}

			return blocks;
		}

		#endregion //Create

		#region RaiseCellsInViewChanged

		/// <summary>
		/// Raises the presenter's CellsInViewChanged event if the cells in view differ from those it was last raised for.
		/// </summary>
		internal static void RaiseCellsInViewChanged(DataPresenterBase dataPresenter)
		{
			List<VisibleDataBlockCache> caches = Create(dataPresenter).ConvertAll(block => new VisibleDataBlockCache(block));
			List<VisibleDataBlockCache> lastCaches = dataPresenter._lastVisibleDataBlocks;

			if (null != lastCaches && lastCaches.Count == caches.Count)
			{
				int i = 0;

				while (i < caches.Count && caches[i].IsSameAs(lastCaches[i]))
					i++;

				if (i == caches.Count)
					return;
			}

			dataPresenter._lastVisibleDataBlocks = caches;
			dataPresenter.RaiseCellsInViewChanged(new CellsInViewChangedEventArgs());
		}

		#endregion //RaiseCellsInViewChanged

		#endregion //Methods

		#region VisibleDataBlockCache

		/// <summary>
		/// What identifies a block's cells in view: its layout, its first and last records and fields, and their counts.
		/// </summary>
		internal class VisibleDataBlockCache
		{
			private readonly FieldLayout _fieldLayout;
			private readonly DataRecord _firstRecord, _lastRecord;
			private readonly Field _firstField, _lastField;
			private readonly int _recordCount, _fieldCount;

			internal VisibleDataBlockCache(VisibleDataBlock block)
			{
				_fieldLayout = block._fieldLayout;
				_recordCount = block._records.Count;
				_fieldCount = block._fields.Count;
				_firstRecord = _recordCount > 0 ? block._records[0] : null;
				_lastRecord = _recordCount > 0 ? block._records[_recordCount - 1] : null;
				_firstField = _fieldCount > 0 ? block._fields[0] : null;
				_lastField = _fieldCount > 0 ? block._fields[_fieldCount - 1] : null;
			}

			/// <summary>
			/// Returns true if the other cache describes the same cells.
			/// </summary>
			internal bool IsSameAs(VisibleDataBlockCache other)
			{
				return null != other
					&& _fieldLayout == other._fieldLayout
					&& _firstRecord == other._firstRecord && _lastRecord == other._lastRecord
					&& _firstField == other._firstField && _lastField == other._lastField
					&& _recordCount == other._recordCount && _fieldCount == other._fieldCount;
			}
		}

		#endregion //VisibleDataBlockCache
	}
}
