using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Changes the sorted fields of a field layout as a click on a field's label asks (see <see cref="Field.LabelClickActionResolved"/>);
	/// the reverse action restores the sorted fields the layout had.
	/// </summary>
	/// <remarks>
	/// <p class="body">A click sorts by the field ascending, or reverses its direction if it is sorted; with a tri-state action a
	/// descending field becomes unsorted. With SortByOneFieldOnly (or SortByMultipleFields without the Ctrl key) the other sorted
	/// fields are dropped, except the group-by fields. The direction of a group-by field is toggled in place.</p>
	/// </remarks>
	internal class SortingAction : DataPresenterAction
	{
		#region Member Variables

		private readonly FieldLayout _fieldLayout;

		// set for a click on a label
		private readonly Field _field;
		private readonly bool _isInGroupByArea;
		private readonly ModifierKeys _modifiers;

		// set for restoring sorted fields
		private readonly List<FieldSortDescription> _sortedFields;

		#endregion //Member Variables

		#region Constructors

		/// <param name="field">The field whose label was clicked.</param>
		/// <param name="isInGroupByArea">True if the label is in the group-by area.</param>
		/// <param name="modifiers">The modifier keys held during the click.</param>
		internal SortingAction(Field field, bool isInGroupByArea, ModifierKeys modifiers)
		{
			_field = field;
			_fieldLayout = field.Owner;
			_isInGroupByArea = isInGroupByArea;
			_modifiers = modifiers;
		}

		private SortingAction(FieldLayout fieldLayout, List<FieldSortDescription> sortedFields)
		{
			_fieldLayout = fieldLayout;
			_sortedFields = sortedFields;
		}

		#endregion //Constructors

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return null != _fieldLayout && _fieldLayout.DataPresenter == dataPresenter;
		}

		internal override bool IsAffectedByCustomizations(FieldLayout fieldLayout, CustomizationType customizations)
		{
			return fieldLayout == _fieldLayout && 0 != (customizations & CustomizationType.FieldSortDirection);
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			reverseAction = null;

			if (!this.CanPerform(dataPresenter))
				return false;

			FieldSortDescriptionCollection sortedFields = _fieldLayout.SortedFields;
			List<FieldSortDescription> oldSortedFields = new List<FieldSortDescription>(sortedFields);
			List<FieldSortDescription> newSortedFields = null != _sortedFields ? _sortedFields : this.GetSortedFieldsAfterClick(oldSortedFields);

			SortingEventArgs args = new SortingEventArgs();
			dataPresenter.RaiseSorting(args);

			if (args.Cancel)
				return false;

			sortedFields.BeginUpdate();

			try
			{
				sortedFields.Clear();

				foreach (FieldSortDescription sortDescription in newSortedFields)
					sortedFields.Add(sortDescription);
			}
			finally
			{
				sortedFields.EndUpdate();
			}

			dataPresenter.RaiseSorted(new SortedEventArgs());

			reverseAction = new SortingAction(_fieldLayout, oldSortedFields);
			return true;
		}

		#endregion //Base Class Overrides

		#region Private Methods

		private List<FieldSortDescription> GetSortedFieldsAfterClick(List<FieldSortDescription> sortedFields)
		{
			LabelClickAction action = _field.LabelClickActionResolved;
			bool isTriState = action == LabelClickAction.SortByOneFieldOnlyTriState || action == LabelClickAction.SortByMultipleFieldsTriState;
			bool keepOthers = (action == LabelClickAction.SortByMultipleFields || action == LabelClickAction.SortByMultipleFieldsTriState)
				&& ModifierKeys.Control == (_modifiers & ModifierKeys.Control);

			int index = sortedFields.FindIndex(sd => sd.FieldName == _field.Name);
			FieldSortDescription current = index >= 0 ? sortedFields[index] : null;
			List<FieldSortDescription> result = new List<FieldSortDescription>(sortedFields);

			// a group-by field stays sorted, only its direction changes
			if (null != current && (current.IsGroupBy || _isInGroupByArea))
			{
				result[index] = new FieldSortDescription(_field.Name, Reverse(current.Direction), current.IsGroupBy);
				return result;
			}

			bool removeSort = null != current && isTriState && current.Direction == ListSortDirection.Descending;
			ListSortDirection direction = null != current ? Reverse(current.Direction) : ListSortDirection.Ascending;

			if (!keepOthers)
				result.RemoveAll(sd => !sd.IsGroupBy);
			else if (null != current)
				result.RemoveAt(index);

			if (!removeSort)
			{
				FieldSortDescription sortDescription = new FieldSortDescription(_field.Name, direction, false);

				// the field keeps its place among the sorted fields when the others are kept
				if (keepOthers && null != current)
					result.Insert(index, sortDescription);
				else
					result.Add(sortDescription);
			}

			return result;
		}

		private static ListSortDirection Reverse(ListSortDirection direction)
		{
			return direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
		}

		#endregion //Private Methods
	}
}
