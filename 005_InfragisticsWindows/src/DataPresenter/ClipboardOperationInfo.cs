using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Performs the clipboard operations of a <see cref="DataPresenterBase"/> on its selected cells (or the cells of its
	/// selected records, or else its active cell): copy, cut, paste and clearing the contents.
	/// </summary>
	/// <remarks>
	/// <p class="body">The clipboard holds the cells as text: one line per record, the values of a line separated by tabs,
	/// values with a tab, a line break or a quote in quotes. A copy starts with a line of field labels when the field layout's
	/// CopyFieldLabelsToClipboard is resolved to true. An operation is available only where the field layout's
	/// AllowClipboardOperations includes it, and not while a cell is in edit mode (its editor then has the clipboard).</p>
	/// </remarks>
	internal class ClipboardOperationInfo
	{
		#region Member Vars

		private DataPresenterBase _dp;

		#endregion //Member Vars

		#region Constructor

		internal ClipboardOperationInfo(DataPresenterBase dp)
		{
			this._dp = dp;
		}

		#endregion //Constructor

		#region Methods

		#region CanPerformOperation

		/// <summary>
		/// Returns true if the operation can be performed on the current target cells.
		/// </summary>
		internal bool CanPerformOperation(ClipboardOperation operation)
		{
			Cell activeCell = this._dp.ActiveCell;

			if (null != activeCell && activeCell.IsInEditMode)
				return false;

			// enumerated lazily: only as far as the first cell, and the first editable one, are needed
			IEnumerable<Cell> cells = this.GetTargetCells();
			Cell firstCell = cells.FirstOrDefault();

			if (null == firstCell || !IsAllowed(firstCell.Record.FieldLayout, operation))
				return false;

			if (ClipboardOperation.Copy == operation)
				return true;

			if (ClipboardOperation.Paste == operation && !Clipboard.ContainsText())
				return false;

			return cells.Any(cell => cell.IsEditingAllowed);
		}

		#endregion //CanPerformOperation

		#region GetText

		/// <summary>
		/// Returns the text of a label or value: a string as it is, the text of a text block, the text of a content
		/// control's content, else the value converted with the current culture; null gives an empty string.
		/// </summary>
		internal static string GetText(object value)
		{
			if (null == value)
				return string.Empty;

			string text = value as string;

			if (null != text)
				return text;

			TextBlock textBlock = value as TextBlock;

			if (null != textBlock)
				return textBlock.Text;

			ContentControl contentControl = value as ContentControl;

			if (null != contentControl)
				return GetText(contentControl.Content);

			return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
		}

		#endregion //GetText

		#region PerformOperation

		/// <summary>
		/// Performs the clipboard operation of the command (Cut, Copy, Paste or ClearCellContents); returns true if it was
		/// performed.
		/// </summary>
		internal bool PerformOperation(RoutedCommand command)
		{
			ClipboardOperation operation;

			if (command == DataPresenterCommands.Copy)
				operation = ClipboardOperation.Copy;
			else if (command == DataPresenterCommands.Cut)
				operation = ClipboardOperation.Cut;
			else if (command == DataPresenterCommands.Paste)
				operation = ClipboardOperation.Paste;
			else if (command == DataPresenterCommands.ClearCellContents)
				operation = ClipboardOperation.ClearContents;
			else
				return false;

			if (!this.CanPerformOperation(operation))
				return false;

			List<Cell> cells = this.GetTargetCells().ToList();

			try
			{
				switch (operation)
				{
					case ClipboardOperation.Copy:
						return this.Copy(cells);
					case ClipboardOperation.Cut:
						return this.Copy(cells) && this.ClearContents(cells);
					case ClipboardOperation.Paste:
						return this.Paste(cells);
					default:
						return this.ClearContents(cells);
				}
			}
			catch (Exception)
			{
				this._dp.RaiseClipboardOperationError(new ClipboardOperationErrorEventArgs());
				return false;
			}
		}

		#endregion //PerformOperation

		#region Private Methods

		#region ClearContents

		private bool ClearContents(List<Cell> cells)
		{
			foreach (Cell cell in cells)
			{
				if (cell.IsEditingAllowed)
					cell.Value = null;
			}

			return true;
		}

		#endregion //ClearContents

		#region Copy

		private bool Copy(List<Cell> cells)
		{
			List<DataRecord> records;
			List<Field> fields;
			GetRecordsAndFields(cells, out records, out fields);

			HashSet<Cell> targets = new HashSet<Cell>(cells);
			StringBuilder sb = new StringBuilder();

			if (records[0].FieldLayout.CopyFieldLabelsToClipboardResolved)
				AppendLine(sb, fields.ConvertAll(field => GetText(field.Label)));

			foreach (DataRecord record in records)
			{
				List<string> values = new List<string>();

				foreach (Field field in fields)
				{
					Cell cell = record.GetCellIfAllocated(field);

					values.Add(null != cell && targets.Contains(cell) ? record.GetCellText(field) : string.Empty);
				}

				AppendLine(sb, values);
			}

			ClipboardCopyingEventArgs args = new ClipboardCopyingEventArgs();
			this._dp.RaiseClipboardCopying(args);

			if (args.Cancel)
				return false;

			Clipboard.SetText(sb.ToString());
			return true;
		}

		#endregion //Copy

		#region Paste

		/// <summary>
		/// A single clipboard value goes into every target cell. A block of values is laid out from the first target cell:
		/// its lines go to that cell's record and the records that follow it, its values to that cell's field and the
		/// visible fields that follow it.
		/// </summary>
		private bool Paste(List<Cell> cells)
		{
			List<List<string>> rows = ParseText(Clipboard.GetText());

			if (rows.Count == 0)
				return false;

			ClipboardPastingEventArgs args = new ClipboardPastingEventArgs();
			this._dp.RaiseClipboardPasting(args);

			if (args.Cancel)
				return false;

			if (rows.Count == 1 && rows[0].Count == 1)
			{
				foreach (Cell cell in cells)
					SetCellText(cell, rows[0][0]);

				return true;
			}

			List<DataRecord> records;
			List<Field> fields;
			GetRecordsAndFields(cells, out records, out fields);

			DataRecord record = records[0];
			List<Field> targetFields = GetVisibleFields(record.FieldLayout);
			int firstField = targetFields.IndexOf(fields[0]);

			if (firstField < 0)
				return false;

			for (int r = 0; r < rows.Count && null != record; r++)
			{
				for (int c = 0; c < rows[r].Count && firstField + c < targetFields.Count; c++)
					SetCellText(record.Cells[targetFields[firstField + c]], rows[r][c]);

				record = GetNextRecord(record);
			}

			return true;
		}

		#endregion //Paste

		#region AppendLine

		private static void AppendLine(StringBuilder sb, List<string> values)
		{
			for (int i = 0; i < values.Count; i++)
			{
				string value = values[i];

				if (i > 0)
					sb.Append('\t');

				if (value.IndexOfAny(new char[] { '\t', '\r', '\n', '"' }) >= 0)
					value = "\"" + value.Replace("\"", "\"\"") + "\"";

				sb.Append(value);
			}

			sb.Append("\r\n");
		}

		#endregion //AppendLine

		#region GetNextRecord

		private static DataRecord GetNextRecord(DataRecord record)
		{
			RecordCollectionBase parentCollection = record.ParentCollection;
			ViewableRecordCollection siblings = null != parentCollection ? parentCollection.ViewableRecords : null;

			if (null == siblings)
				return null;

			for (int i = siblings.IndexOf(record) + 1; i > 0 && i < siblings.Count; i++)
			{
				DataRecord next = siblings[i] as DataRecord;

				if (null != next && !next.IsSpecialRecord)
					return next;
			}

			return null;
		}

		#endregion //GetNextRecord

		#region GetRecordsAndFields

		/// <summary>
		/// Returns the records of the cells in display order and their fields in the order of the field grid (row, then column).
		/// </summary>
		private static void GetRecordsAndFields(List<Cell> cells, out List<DataRecord> records, out List<Field> fields)
		{
			records = cells.Select(cell => cell.Record).Distinct().ToList();
			fields = cells.Select(cell => cell.Field).Distinct().ToList();

			records.Sort((x, y) => x.OverallSelectionPosition.CompareTo(y.OverallSelectionPosition));
			fields.Sort(CompareGridPositions);
		}

		#endregion //GetRecordsAndFields

		#region CompareGridPositions

		private static int CompareGridPositions(Field x, Field y)
		{
			Field.FieldGridPosition px = x.GridPosition;
			Field.FieldGridPosition py = y.GridPosition;

			if (px.Row != py.Row)
				return px.Row.CompareTo(py.Row);

			if (px.Column != py.Column)
				return px.Column.CompareTo(py.Column);

			return x.Index.CompareTo(y.Index);
		}

		#endregion //CompareGridPositions

		#region GetTargetCells

		/// <summary>
		/// Returns the selected cells; else the cells of the visible fields of the selected data records; else the active cell.
		/// The cells are produced as they are enumerated.
		/// </summary>
		private IEnumerable<Cell> GetTargetCells()
		{
			DataPresenterBase.SelectedItemHolder selected = this._dp.SelectedItems;

			if (selected.HasCells && selected.Cells.Count > 0)
			{
				foreach (Cell cell in selected.Cells)
					yield return cell;
			}
			else if (selected.HasRecords && selected.Records.Count > 0)
			{
				// the visible fields are sorted once per field layout, not for each record
				FieldLayout fieldLayout = null;
				List<Field> fields = null;

				foreach (Record record in selected.Records)
				{
					DataRecord dataRecord = record as DataRecord;

					if (null != dataRecord && !dataRecord.IsSpecialRecord)
					{
						if (dataRecord.FieldLayout != fieldLayout)
						{
							fieldLayout = dataRecord.FieldLayout;
							fields = GetVisibleFields(fieldLayout);
						}

						foreach (Field field in fields)
							yield return dataRecord.Cells[field];
					}
				}
			}
			else if (null != this._dp.ActiveCell && !(this._dp.ActiveCell is FilterCell))
			{
				yield return this._dp.ActiveCell;
			}
		}

		#endregion //GetTargetCells

		#region GetVisibleFields

		private static List<Field> GetVisibleFields(FieldLayout fieldLayout)
		{
			List<Field> fields = new List<Field>();

			foreach (Field field in fieldLayout.Fields)
			{
				if (Visibility.Visible == field.VisibilityResolved)
					fields.Add(field);
			}

			fields.Sort(CompareGridPositions);
			return fields;
		}

		#endregion //GetVisibleFields

		#region IsAllowed

		private static bool IsAllowed(FieldLayout fieldLayout, ClipboardOperation operation)
		{
			AllowClipboardOperations flag;

			switch (operation)
			{
				case ClipboardOperation.Copy:
					flag = AllowClipboardOperations.Copy;
					break;
				case ClipboardOperation.Cut:
					flag = AllowClipboardOperations.Cut;
					break;
				case ClipboardOperation.Paste:
					flag = AllowClipboardOperations.Paste;
					break;
				default:
					flag = AllowClipboardOperations.ClearContents;
					break;
			}

			return flag == (flag & fieldLayout.AllowClipboardOperationsResolved);
		}

		#endregion //IsAllowed

		#region ParseText

		/// <summary>
		/// Splits clipboard text into lines of tab separated values; quoted values may hold tabs, line breaks and doubled quotes.
		/// A last empty line is dropped.
		/// </summary>
		private static List<List<string>> ParseText(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder value = new StringBuilder();
			bool inQuotes = false;

			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];

				if (inQuotes)
				{
					if ('"' != c)
						value.Append(c);
					else if (i + 1 < text.Length && '"' == text[i + 1])
						value.Append(text[++i]);
					else
						inQuotes = false;
				}
				else if ('"' == c && value.Length == 0)
					inQuotes = true;
				else if ('\t' == c)
				{
					row.Add(value.ToString());
					value.Clear();
				}
				else if ('\r' == c || '\n' == c)
				{
					if ('\r' == c && i + 1 < text.Length && '\n' == text[i + 1])
						i++;

					row.Add(value.ToString());
					value.Clear();
					rows.Add(row);
					row = new List<string>();
				}
				else
					value.Append(c);
			}

			if (value.Length > 0 || row.Count > 0)
			{
				row.Add(value.ToString());
				rows.Add(row);
			}

			return rows;
		}

		#endregion //ParseText

		#region SetCellText

		private void SetCellText(Cell cell, string text)
		{
			if (!cell.IsEditingAllowed)
				return;

			Exception error;
			object value = CellTextConverterInfo.GetCachedConverter(cell.Field).ConvertDisplayText(text, out error);

			if (null != error)
				throw error;

			cell.Value = value;
		}

		#endregion //SetCellText

		#endregion //Private Methods

		#endregion //Methods
	}
}
