/*
 * Supplies the style for a HeaderPrefixArea by asking the data presenter's header prefix area
 * style selector, passing the element's data context and the element itself.
 */
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	internal class HeaderPrefixAreaStyleSelectorHelper : StyleSelectorHelperBase
	{
		#region Member Variables

		private HeaderPrefixArea _headerPrefixArea;

		#endregion // Member Variables

		#region Constructor
		internal HeaderPrefixAreaStyleSelectorHelper(HeaderPrefixArea headerPrefixArea) : base(headerPrefixArea)
		{
			_headerPrefixArea = headerPrefixArea;
		}
		#endregion // Constructor

		#region Base class overrides

		/// <summary>
		/// Returns the appropriate style based on the properties of the related object. This may return null if no style is applicable.
		/// </summary>
		public override Style Style
		{
			get
			{
				// Returns null when there is no element, no field layout, or a layout without a
				// data presenter, so no style is selected.
				if (null == _headerPrefixArea)
					return null;

				FieldLayout fl = _headerPrefixArea.FieldLayout;

				if (null != fl && null != fl.DataPresenter)
				{
					return fl.DataPresenter.InternalHeaderPrefixAreaStyleSelector.SelectStyle(_headerPrefixArea.DataContext, _headerPrefixArea);
				}

				return null;
			}
		}

		#endregion Base class overrides
	}
}
