/*
 * The view of the XamDataCarousel: each record a card of stacked label/value cells, the cards
 * placed around an ellipse by a CarouselViewPanel with the current one in front. The cards have
 * no logical orientation, so record navigation uses Next and Previous as they come. An expanded
 * record shows its child records in a carousel nested in its card, under breadcrumbs leading back.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	#region CarouselView Class

	/// <summary>
	/// A view that shows the records as cards around a carousel.
	/// </summary>
	public class CarouselView : ViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CarouselView"/>.
		/// </summary>
		public CarouselView()
		{
			this.ViewSettings = new CarouselViewSettings();
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CellPresentation

		/// <summary>
		/// Returns CardView.
		/// </summary>
		protected internal override CellPresentation CellPresentation
		{
			get { return CellPresentation.CardView; }
		}

		#endregion //CellPresentation

		#region DefaultAutoArrangeCells

		/// <summary>
		/// Returns TopToBottom: the cells of a card are stacked.
		/// </summary>
		protected internal override AutoArrangeCells DefaultAutoArrangeCells
		{
			get { return AutoArrangeCells.TopToBottom; }
		}

		#endregion //DefaultAutoArrangeCells

		#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns a card generator without orientation.
		/// </summary>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			return new CardViewFieldLayoutTemplateGenerator(fieldLayout);
		}

		#endregion //GetFieldLayoutTemplateGenerator

		#region IsAutoFitHeightSupported

		/// <summary>
		/// Returns false: cards take the size of their content.
		/// </summary>
		protected internal override bool IsAutoFitHeightSupported
		{
			get { return false; }
		}

		#endregion //IsAutoFitHeightSupported

		#region IsAutoFitWidthSupported

		/// <summary>
		/// Returns false: cards take the size of their content.
		/// </summary>
		protected internal override bool IsAutoFitWidthSupported
		{
			get { return false; }
		}

		#endregion //IsAutoFitWidthSupported

		#region IsLogicalFieldHeightResizingAllowed

		/// <summary>
		/// Returns false: fields are not resized in a carousel.
		/// </summary>
		protected internal override bool IsLogicalFieldHeightResizingAllowed
		{
			get { return false; }
		}

		#endregion //IsLogicalFieldHeightResizingAllowed

		#region IsLogicalFieldWidthResizingAllowed

		/// <summary>
		/// Returns false: fields are not resized in a carousel.
		/// </summary>
		protected internal override bool IsLogicalFieldWidthResizingAllowed
		{
			get { return false; }
		}

		#endregion //IsLogicalFieldWidthResizingAllowed

		#region IsNestedPanelsSupported

		/// <summary>
		/// Returns true: the child records of an expanded record are shown in a carousel within its card.
		/// </summary>
		protected internal override bool IsNestedPanelsSupported
		{
			get { return true; }
		}

		#endregion //IsNestedPanelsSupported

		#region ItemsPanelType

		/// <summary>
		/// Returns the type of <see cref="CarouselViewPanel"/>.
		/// </summary>
		protected internal override Type ItemsPanelType
		{
			get { return typeof(CarouselViewPanel); }
		}

		#endregion //ItemsPanelType

		#endregion //Base Class Overrides

		#region Properties

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(CarouselViewSettings), typeof(CarouselView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ViewBase.OnViewSettingsChanged), new CoerceValueCallback(OnCoerceViewSettings)));

		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			// a view always has settings
			return value ?? new CarouselViewSettings();
		}

		/// <summary>
		/// Gets/sets the settings of the view.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CarouselViewSettings ViewSettings
		{
			get { return (CarouselViewSettings)this.GetValue(CarouselView.ViewSettingsProperty); }
			set { this.SetValue(CarouselView.ViewSettingsProperty, value); }
		}

		#endregion //ViewSettings

		#endregion //Properties
	}

	#endregion //CarouselView Class
}
