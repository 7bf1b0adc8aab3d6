using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the elements that show a field's label and value together in one tile (e.g. in a card): the
	/// template hosts a <see cref="CellPresenterLayoutElementBase"/> that creates and lays out the two.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class CellPresenterBase : Control
	{
		#region Properties

		#region LayoutElement

		/// <summary>
		/// Returns the element of the template laying out the label and the value, or null.
		/// </summary>
		internal CellPresenterLayoutElementBase LayoutElement
		{
			get { return Utilities.GetDescendantFromType<CellPresenterLayoutElementBase>(this, true, null); }
		}

		#endregion //LayoutElement

		#endregion //Properties

		#region Methods

		#region CreateDefaultTemplate

		/// <summary>
		/// Returns a template that only holds a layout element of the type.
		/// </summary>
		internal static ControlTemplate CreateDefaultTemplate(System.Type targetType, System.Type layoutElementType)
		{
			ControlTemplate template = new ControlTemplate(targetType);
			template.VisualTree = new FrameworkElementFactory(layoutElementType);
			template.Seal();

			return template;
		}

		#endregion //CreateDefaultTemplate

		#region InvalidateLayoutElement

		/// <summary>
		/// Has the layout element measure and arrange the label and the value again.
		/// </summary>
		internal void InvalidateLayoutElement()
		{
			CellPresenterLayoutElementBase layoutElement = this.LayoutElement;

			if (null != layoutElement)
			{
				layoutElement.InvalidateMeasure();
				layoutElement.InvalidateArrange();
			}
		}

		#endregion //InvalidateLayoutElement

		#region OnRecordResized

		/// <summary>
		/// Called when the record was resized: the tile measures again.
		/// </summary>
		internal void OnRecordResized()
		{
			this.InvalidateMeasure();
			this.InvalidateLayoutElement();
		}

		#endregion //OnRecordResized

		#endregion //Methods
	}
}
