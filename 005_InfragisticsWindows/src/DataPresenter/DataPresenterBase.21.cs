using System;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase
	{
		#region Constants

		/// <summary>
		/// The name of the template part that hosts the group-by area and the records (see the class's TemplatePart attribute).
		/// </summary>
		internal const string PartContentSiteGrid = "PART_ContentSiteGrid";

		#endregion //Constants

		#region VisibleRecordsInfo

		private VisibleRecordsInfo _visibleRecordsInfo;

		/// <summary>
		/// Tells which records are visible; created on first use and kept for the life of the presenter.
		/// </summary>
		internal VisibleRecordsInfo VisibleRecordsInfo
		{
			get
			{
				if (null == _visibleRecordsInfo)
					_visibleRecordsInfo = new VisibleRecordsInfo(this);

				return _visibleRecordsInfo;
			}
		}

		#endregion //VisibleRecordsInfo
	}
}
