/*
 * The keys under which a theme supplies the brushes and pens of the data presenter's elements. A
 * key is found in the resources like any other; when no resource has it, the element keeps its
 * default (e.g. the tree report panel's plain gray tree-line pen, unless the view settings give one).
 */
using System.Windows;
using Infragistics.Windows.Themes;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The resource keys of the brushes and pens used by the elements of a <see cref="DataPresenterBase"/>.
	/// </summary>
	public static class DataPresenterBrushKeys
	{
		#region TreeLinePen

		/// <summary>
		/// The key of the <see cref="System.Windows.Media.Pen"/> used to draw the lines connecting the records of a tree.
		/// </summary>
		public static readonly ResourceKey TreeLinePen = new StaticPropertyResourceKey(typeof(DataPresenterBrushKeys), "TreeLinePen");

		#endregion //TreeLinePen
	}
}
