using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Creates the <see cref="IGroupByEvaluator"/> of a field that has none set, according to its
	/// <see cref="Field.GroupByModeResolved"/>.
	/// </summary>
	/// <seealso cref="Field.GroupByEvaluatorResolved"/>
	internal static class GroupByEvaluatorFactory
	{
		#region CreateEvaluator

		/// <summary>
		/// Returns an evaluator that groups the records by the field's value (<see cref="FieldGroupByMode.Value"/>), by its text
		/// (<see cref="FieldGroupByMode.Text"/>) or by the day of its date (<see cref="FieldGroupByMode.OutlookDate"/>).
		/// </summary>
		internal static IGroupByEvaluator CreateEvaluator(Field field)
		{
			switch (field.GroupByModeResolved)
			{
				case FieldGroupByMode.Text:
					return new TextEvaluator(field);

				case FieldGroupByMode.OutlookDate:
					return new DateEvaluator(field);

				default:
					return new ValueEvaluator(field);
			}
		}

		#endregion //CreateEvaluator

		#region ValueEvaluator class

		private class ValueEvaluator : IGroupByEvaluator
		{
			protected readonly Field _field;

			internal ValueEvaluator(Field field)
			{
				_field = field;
			}

			public virtual object GetGroupByValue(GroupByRecord groupByRecord, DataRecord record)
			{
				return record.GetCellValue(_field, true);
			}
		}

		#endregion //ValueEvaluator class

		#region TextEvaluator class

		private sealed class TextEvaluator : ValueEvaluator
		{
			internal TextEvaluator(Field field)
				: base(field)
			{
			}

			public override object GetGroupByValue(GroupByRecord groupByRecord, DataRecord record)
			{
				return record.GetCellText(_field);
			}
		}

		#endregion //TextEvaluator class

		#region DateEvaluator class

		private sealed class DateEvaluator : ValueEvaluator
		{
			internal DateEvaluator(Field field)
				: base(field)
			{
			}

			public override object GetGroupByValue(GroupByRecord groupByRecord, DataRecord record)
			{
				object value = base.GetGroupByValue(groupByRecord, record);

				if (value is DateTime)
					return ((DateTime)value).Date;

				if (value is DateTimeOffset)
					return ((DateTimeOffset)value).Date;

				return value;
			}
		}

		#endregion //DateEvaluator class
	}
}
