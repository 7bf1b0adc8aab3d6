using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Identifies a <see cref="Field"/> the records are sorted by, the direction, and whether the records are also grouped by it.
	/// </summary>
	/// <seealso cref="FieldLayout.SortedFields"/>
	/// <seealso cref="FieldSortDescriptionCollection"/>
	public class FieldSortDescription
	{
		#region Private Members

		private Field _field;
		private string _fieldName;
		private ListSortDirection _direction;
		private bool _isGroupBy;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FieldSortDescription"/> for the field with the name; the field itself is looked up
		/// when the description is in the <see cref="FieldLayout.SortedFields"/> of a field layout that has such a field.
		/// </summary>
		/// <param name="fieldName">The name of the field.</param>
		/// <param name="direction">The sort direction.</param>
		/// <param name="isGroupBy">True to also group the records by the field.</param>
		public FieldSortDescription(string fieldName, ListSortDirection direction, bool isGroupBy)
		{
			_fieldName = fieldName;
			_direction = direction;
			_isGroupBy = isGroupBy;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the sort direction.
		/// </summary>
		public ListSortDirection Direction
		{
			get { return _direction; }
		}

		/// <summary>
		/// Returns the field, or null while no field with <see cref="FieldName"/> was found.
		/// </summary>
		public Field Field
		{
			get { return _field; }
		}

		/// <summary>
		/// Returns the name of the field.
		/// </summary>
		public string FieldName
		{
			get { return null != _field ? _field.Name : _fieldName; }
		}

		/// <summary>
		/// Returns true if the records are grouped by the field.
		/// </summary>
		public bool IsGroupBy
		{
			get { return _isGroupBy; }
		}

		#endregion //Properties

		#region ResolveField

		/// <summary>
		/// Looks the field up by name among the fields of the field layout, if it was not found yet.
		/// </summary>
		internal Field ResolveField(FieldLayout fieldLayout)
		{
			FieldCollection fields = null != fieldLayout ? fieldLayout.FieldsIfAllocated : null;

			if (null == _field && null != fields)
			{
				int index = fields.IndexOf(_fieldName);

				if (index >= 0)
					_field = fields[index];
			}

			return _field;
		}

		#endregion //ResolveField
	}
}
