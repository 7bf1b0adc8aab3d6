using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Puts fields back where they were: restores the positions of the field layout's items and the fixed location of the fields,
	/// as taken when the action was created; the fields keep their visibility. The reverse action puts them where they are when it is performed.
	/// </summary>
	internal class FieldPositionAction : DataPresenterAction
	{
		#region Member Variables

		private readonly FieldItem[] _fields;
		private readonly LayoutInfo _layoutInfo;
		private readonly FieldPositionChangeReason _reason;
		private readonly FixedFieldLocation _fixedLocation;

		#endregion //Member Variables

		#region Constructor

		/// <param name="fields">The fields the change is about.</param>
		/// <param name="layoutInfo">The positions of the field layout's items to restore (a copy is kept).</param>
		/// <param name="reason">The reason reported in the position events when the action is performed.</param>
		/// <param name="fixedLocation">The fixed location the fields get.</param>
		internal FieldPositionAction(FieldItem[] fields, LayoutInfo layoutInfo, FieldPositionChangeReason reason, FixedFieldLocation fixedLocation)
		{
			_fields = fields;
			_layoutInfo = Copy(fields[0].Owner, layoutInfo);
			_reason = reason;
			_fixedLocation = fixedLocation;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return null != _fields[0].Owner && _fields[0].DataPresenter == dataPresenter;
		}

		internal override bool IsAffectedByCustomizations(FieldLayout fieldLayout, CustomizationType customizations)
		{
			return fieldLayout == _fields[0].Owner && 0 != (customizations & CustomizationType.FieldPositionsAndFixedLocations);
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			reverseAction = null;

			FieldLayout fieldLayout = _fields[0].Owner;

			foreach (FieldItem field in _fields)
			{
				Events.FieldPositionChangingEventArgs args = new Events.FieldPositionChangingEventArgs(field, _reason);

				dataPresenter.RaiseFieldPositionChanging(args);

				if (args.Cancel)
					return false;
			}

			reverseAction = new FieldPositionAction(_fields, fieldLayout.GetFieldLayoutInfo(true, true), GetUndoReason(_reason), _fields[0].FixedLocation);

			// the fixed location first: changing it may move the items (storing the shown positions), the restored positions are the final ones
			foreach (FieldItem field in _fields)
			{
				if (field.FixedLocation != _fixedLocation && field.IsFixedLocationAllowed(_fixedLocation))
					field.SetFixedLocation(_fixedLocation);
			}

			fieldLayout.SetFieldLayoutInfo(Copy(fieldLayout, _layoutInfo), false, false);
			fieldLayout.ShouldCreateDragFieldLayout = false;
			fieldLayout.InvalidateGeneratedStyles(false, false);

			foreach (FieldItem field in _fields)
				dataPresenter.RaiseFieldPositionChanged(new Events.FieldPositionChangedEventArgs(field, _reason));

			return true;
		}

		#endregion //Base Class Overrides

		#region Methods

		#region GetUndoReason

		/// <summary>
		/// Returns the reason of the change that undoes a change made for the given reason.
		/// </summary>
		internal static FieldPositionChangeReason GetUndoReason(FieldPositionChangeReason reason)
		{
			switch (reason)
			{
				case FieldPositionChangeReason.Fixed:
					return FieldPositionChangeReason.Unfixed;
				case FieldPositionChangeReason.Unfixed:
					return FieldPositionChangeReason.Fixed;
				case FieldPositionChangeReason.Hidden:
					return FieldPositionChangeReason.Displayed;
				case FieldPositionChangeReason.Displayed:
					return FieldPositionChangeReason.Hidden;
				default:
					return reason;
			}
		}

		#endregion //GetUndoReason

		#region Copy

		// a copy of the positions, so that later changes of the layout's positions don't reach the ones kept here
		private static LayoutInfo Copy(FieldLayout fieldLayout, LayoutInfo layoutInfo)
		{
			if (null == layoutInfo || null == fieldLayout)
				return null;

			LayoutInfo copy = new LayoutInfo(fieldLayout);

			foreach (FieldItem fieldItem in fieldLayout.FieldItems.GetFieldItems(true, true, true))
			{
				if (layoutInfo.ContainsKey(fieldItem))
					copy.Add(fieldItem, layoutInfo[fieldItem].Clone());
			}

			return copy;
		}

		#endregion //Copy

		#endregion //Methods
	}
}
