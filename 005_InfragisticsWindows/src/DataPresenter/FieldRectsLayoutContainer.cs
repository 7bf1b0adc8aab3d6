using System.Collections.Generic;
using System.Windows;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldRectsLayoutContainer

	/// <summary>
	/// A layout container whose bounds are the context (a Rect or a Size) and which records the
	/// rectangle calculated for each item instead of positioning an element.
	/// </summary>
	internal class FieldRectsLayoutContainer : ILayoutContainer
	{
		/// <summary>
		/// The rectangles calculated for the items.
		/// </summary>
		internal readonly Dictionary<ILayoutItem, Rect> ItemRects = new Dictionary<ILayoutItem, Rect>();

		Rect ILayoutContainer.GetBounds( object containerContext )
		{
			return CalcSizeLayoutContainer.Instance.GetBounds( containerContext );
		}

		void ILayoutContainer.PositionItem( ILayoutItem item, Rect rect, object containerContext )
		{
			this.ItemRects[item] = rect;
		}
	}

	#endregion //FieldRectsLayoutContainer
}
