/*
 * One entry of a field chooser's group selector: the field layout whose fields the chooser lists.
 * Two groups of the same field layout and description are equal, so a group created for a layout
 * selects the matching entry of the selector.
 */
namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A group of fields a <see cref="FieldChooser"/> can list: the fields of a <see cref="FieldLayout"/>.
	/// </summary>
	public class FieldChooserGroup
	{
		#region Member Variables

		private FieldLayout _fieldLayout;
		private string _description;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FieldChooserGroup"/>.
		/// </summary>
		/// <param name="fieldLayout">The field layout whose fields the group holds.</param>
		/// <param name="description">The text shown for the group; when null the field layout's description is used.</param>
		public FieldChooserGroup(FieldLayout fieldLayout, string description)
		{
			_fieldLayout = fieldLayout;
			_description = description;
		}

		#endregion //Constructor

		#region Properties

		#region Description

		/// <summary>
		/// Returns the text shown for the group.
		/// </summary>
		public string Description
		{
			get
			{
				if (null != _description)
					return _description;

				return null != _fieldLayout ? _fieldLayout.Description : null;
			}
		}

		#endregion //Description

		#region FieldLayout

		/// <summary>
		/// Returns the field layout whose fields the group holds.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		#endregion //FieldLayout

		#endregion //Properties

		#region Base class overrides

		/// <summary>
		/// Returns true for a group of the same field layout and description.
		/// </summary>
		public override bool Equals(object obj)
		{
			FieldChooserGroup other = obj as FieldChooserGroup;

			return null != other && other._fieldLayout == _fieldLayout && other._description == _description;
		}

		/// <summary>
		/// Returns the hash code of the field layout.
		/// </summary>
		public override int GetHashCode()
		{
			return null != _fieldLayout ? _fieldLayout.GetHashCode() : 0;
		}

		/// <summary>
		/// Returns the <see cref="Description"/>.
		/// </summary>
		public override string ToString()
		{
			return this.Description ?? string.Empty;
		}

		#endregion //Base class overrides
	}
}
