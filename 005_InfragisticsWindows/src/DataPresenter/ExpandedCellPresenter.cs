using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Shows the content of an expandable field's cell in its expanded form, within the template of a
	/// <see cref="CellValuePresenter"/>; its style is the field's resolved ExpandedCellStyle.
	/// </summary>
	[DesignTimeVisible(false)]
	public class ExpandedCellPresenter : ContentControl
	{
		#region Private Members

		private ExpandedCellStyleSelectorHelper _styleSelectorHelper;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ExpandedCellPresenter"/>
		/// </summary>
		public ExpandedCellPresenter()
		{
			_styleSelectorHelper = new ExpandedCellStyleSelectorHelper(this);
			this.Loaded += delegate { _styleSelectorHelper.InvalidateStyle(); };
		}

		#endregion //Constructor

		#region ExpandedCellStyleSelectorHelper

		private class ExpandedCellStyleSelectorHelper : StyleSelectorHelperBase
		{
			private ExpandedCellPresenter _presenter;

			internal ExpandedCellStyleSelectorHelper(ExpandedCellPresenter presenter) : base(presenter)
			{
				_presenter = presenter;
			}

			public override Style Style
			{
				get
				{
					CellValuePresenter cvp = Utilities.GetAncestorFromType(_presenter, typeof(CellValuePresenter), true) as CellValuePresenter;
					DataPresenterBase dp = null != cvp && null != cvp.Field ? cvp.Field.DataPresenter : null;

					return null != dp ? dp.InternalExpandedCellStyleSelector.SelectStyle(cvp, _presenter) : null;
				}
			}
		}

		#endregion //ExpandedCellStyleSelectorHelper
	}
}
