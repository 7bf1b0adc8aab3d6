using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The <see cref="Cell"/>s of a <see cref="DataRecord"/>, one per <see cref="Field"/> of the record's <see cref="FieldLayout"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">A cell is created the first time it is asked for; <see cref="GetCellIfAllocated"/> returns a cell only
	/// if it was created before.</p>
	/// </remarks>
	/// <seealso cref="DataRecord.Cells"/>
	public class CellCollection : IEnumerable<Cell>
	{
		#region Member Vars

		private DataRecord _record;
		private Dictionary<Field, Cell> _cells;

		#endregion //Member Vars

		#region Constructor

		internal CellCollection(DataRecord record)
		{
			CoreUtilities.ValidateNotNull(record, "record");

			this._record = record;
		}

		#endregion //Constructor

		#region Properties

		#region Indexer (Field)

		/// <summary>
		/// Returns the cell of the field, creating it if needed.
		/// </summary>
		/// <param name="field">A field of the record's field layout.</param>
		public Cell this[Field field]
		{
			get
			{
				CoreUtilities.ValidateNotNull(field, "field");

				if (field.Owner != this._record.FieldLayout)
					throw new ArgumentException("The field does not belong to the record's field layout.", "field");

				Cell cell = this.GetCellIfAllocated(field);

				if (null == cell)
				{
					if (null == this._cells)
						this._cells = new Dictionary<Field, Cell>();

					cell = this.CreateCell(field);
					this._cells[field] = cell;
				}

				return cell;
			}
		}

		#endregion //Indexer (Field)

		#region Record

		/// <summary>
		/// Returns the record the cells belong to.
		/// </summary>
		public DataRecord Record
		{
			get { return this._record; }
		}

		#endregion //Record

		#endregion //Properties

		#region Methods

		#region CreateCell

		/// <summary>
		/// Creates the cell of the field: an <see cref="UnboundCell"/> for an unbound field, else a <see cref="Cell"/>.
		/// </summary>
		internal virtual Cell CreateCell(Field field)
		{
			if (BindingType.Unbound == field.BindingType)
				return new UnboundCell(this._record, field);

			return new Cell(this._record, field);
		}

		#endregion //CreateCell

		#region GetCellIfAllocated

		/// <summary>
		/// Returns the cell of the field if it was created, else null.
		/// </summary>
		internal Cell GetCellIfAllocated(Field field)
		{
			Cell cell;

			if (null != field && null != this._cells && this._cells.TryGetValue(field, out cell))
				return cell;

			return null;
		}

		#endregion //GetCellIfAllocated

		#region GetEnumerator

		/// <summary>
		/// Returns the cells of the fields in the order of the field layout's fields, creating them if needed.
		/// </summary>
		public IEnumerator<Cell> GetEnumerator()
		{
			foreach (Field field in new List<Field>(this._record.FieldLayout.Fields))
				yield return this[field];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion //GetEnumerator

		#endregion //Methods
	}

	#region FilterCellCollection

	/// <summary>
	/// The <see cref="FilterCell"/>s of a <see cref="FilterRecord"/>.
	/// </summary>
	/// <seealso cref="FilterRecord.Cells"/>
	public class FilterCellCollection : CellCollection
	{
		internal FilterCellCollection(FilterRecord record)
			: base(record)
		{
		}

		/// <summary>
		/// Returns the filter cell of the field, creating it if needed.
		/// </summary>
		public new FilterCell this[Field field]
		{
			get { return (FilterCell)base[field]; }
		}

		internal override Cell CreateCell(Field field)
		{
			return new FilterCell((FilterRecord)this.Record, field);
		}
	}

	#endregion //FilterCellCollection
}
