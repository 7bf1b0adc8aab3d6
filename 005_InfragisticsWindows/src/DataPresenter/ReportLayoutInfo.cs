namespace Infragistics.Windows.DataPresenter
{
	#region ReportLayoutInfo

	/// <summary>
	/// The page layout of a field layout's records in a report, for records starting at one offset
	/// into a panel of one extent (kept per offset by the template record cache).
	/// </summary>
	internal class ReportLayoutInfo
	{
		private readonly double _offset;
		private readonly double _panelExtent;
		private readonly FieldLayout _fieldLayout;

		internal ReportLayoutInfo( double offset, double panelExtent, FieldLayout fieldLayout )
		{
			_offset = offset;
			_panelExtent = panelExtent;
			_fieldLayout = fieldLayout;
		}
	}

	#endregion //ReportLayoutInfo
}
