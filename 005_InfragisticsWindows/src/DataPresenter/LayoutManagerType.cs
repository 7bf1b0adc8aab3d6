namespace Infragistics.Windows.DataPresenter
{
	#region LayoutManagerType

	/// <summary>
	/// Which items a <see cref="FieldGridBagLayoutManager"/> created by <see cref="GridUtilities.CreateGridBagLayoutManager"/> arranges.
	/// </summary>
	internal enum LayoutManagerType
	{
		/// <summary>The cells of a record: the field layout's cell layout manager.</summary>
		Record,
		/// <summary>The labels of the header: the field layout's label layout manager.</summary>
		Header,
		/// <summary>The cells, for a snapshot of their positions (export).</summary>
		Cell
	}

	#endregion //LayoutManagerType
}
