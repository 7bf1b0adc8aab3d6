using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class FieldItem
	{
		#region GetAllFieldItemsForFieldChooser

		/// <summary>
		/// Returns the field items of the field layout's own item tree (groups and their descendants) that the
		/// field chooser lists; items that are not in the layout only when <paramref name="includeFieldsNotInLayout"/> is true.
		/// </summary>
		internal static IEnumerable<FieldItem> GetAllFieldItemsForFieldChooser(FieldLayout fieldLayout, bool includeFieldsNotInLayout, bool includeGroups, bool includeFields)
		{
			foreach (FieldItem item in fieldLayout.FieldItems.GetFieldItems(includeFields, includeGroups, true))
			{
				if (includeFieldsNotInLayout || item.IsInLayout)
					yield return item;
			}
		}

		#endregion //GetAllFieldItemsForFieldChooser
	}
}
