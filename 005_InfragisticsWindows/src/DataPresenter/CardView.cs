/*
 * The view of the XamDataCards: each record a card of label/value cells stacked top to bottom,
 * the cards flowing in rows (settings Orientation Horizontal) or columns (Vertical) of a
 * CardViewPanel. The cards' orientation is handed to the generator so record navigation follows
 * it; a change of the orientation or of the settings object rebuilds the field layouts.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region CardView Class

	/// <summary>
	/// A view that shows each record as a card.
	/// </summary>
	public class CardView : ViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CardView"/>.
		/// </summary>
		public CardView()
		{
			this.ViewSettings = new CardViewSettings();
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
		/// Returns a card generator with the cards' orientation; the cards are arranged in rows and columns.
		/// </summary>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			return new CardViewFieldLayoutTemplateGenerator(fieldLayout, this.ViewSettings.Orientation, true);
		}

		#endregion //GetFieldLayoutTemplateGenerator

		#region InterRecordSpacingX

		/// <summary>
		/// Returns the horizontal space between cards.
		/// </summary>
		protected internal override double InterRecordSpacingX
		{
			get { return CardSpacing; }
		}

		#endregion //InterRecordSpacingX

		#region InterRecordSpacingY

		/// <summary>
		/// Returns the vertical space between cards.
		/// </summary>
		protected internal override double InterRecordSpacingY
		{
			get { return CardSpacing; }
		}

		#endregion //InterRecordSpacingY

		#region IsAutoFitHeightSupported

		/// <summary>
		/// Returns false: cards take the size of their content or the settings.
		/// </summary>
		protected internal override bool IsAutoFitHeightSupported
		{
			get { return false; }
		}

		#endregion //IsAutoFitHeightSupported

		#region IsAutoFitWidthSupported

		/// <summary>
		/// Returns false: cards take the size of their content or the settings.
		/// </summary>
		protected internal override bool IsAutoFitWidthSupported
		{
			get { return false; }
		}

		#endregion //IsAutoFitWidthSupported

		#region IsChildRecordsDisplayOrderSupported

		/// <summary>
		/// Returns true.
		/// </summary>
		protected internal override bool IsChildRecordsDisplayOrderSupported
		{
			get { return true; }
		}

		#endregion //IsChildRecordsDisplayOrderSupported

		#region IsEmptyCellCollapsingSupported

		/// <summary>
		/// Returns true: empty cells of a card can be collapsed.
		/// </summary>
		protected internal override bool IsEmptyCellCollapsingSupported
		{
			get { return true; }
		}

		#endregion //IsEmptyCellCollapsingSupported

		#region IsFilterRecordSupported

		/// <summary>
		/// Returns true.
		/// </summary>
		protected internal override bool IsFilterRecordSupported
		{
			get { return true; }
		}

		#endregion //IsFilterRecordSupported

		#region IsFixedRecordsSupported

		/// <summary>
		/// Returns true.
		/// </summary>
		protected internal override bool IsFixedRecordsSupported
		{
			get { return true; }
		}

		#endregion //IsFixedRecordsSupported

		#region IsPanningModeSupported

		/// <summary>
		/// Returns true.
		/// </summary>
		protected internal override bool IsPanningModeSupported
		{
			get { return true; }
		}

		#endregion //IsPanningModeSupported

		#region ItemsPanelType

		/// <summary>
		/// Returns the type of <see cref="CardViewPanel"/>.
		/// </summary>
		protected internal override Type ItemsPanelType
		{
			get { return typeof(CardViewPanel); }
		}

		#endregion //ItemsPanelType

		#region SupportedDataDisplayMode

		/// <summary>
		/// Returns None: a card shows no child records (<see cref="ViewBase.IsNestedPanelsSupported"/> is false), so
		/// records do not expand.
		/// </summary>
		protected internal override DataDisplayMode SupportedDataDisplayMode
		{
			get { return DataDisplayMode.None; }
		}

		#endregion //SupportedDataDisplayMode

		#endregion //Base Class Overrides

		#region Properties

		#region CardSpacing

		/// <summary>
		/// The space between two cards.
		/// </summary>
		internal const double CardSpacing = 10;

		#endregion //CardSpacing

		#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(CardViewSettings), typeof(CardView), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ViewBase.OnViewSettingsChanged), new CoerceValueCallback(OnCoerceViewSettings)));

		private static object OnCoerceViewSettings(DependencyObject d, object value)
		{
			// a view always has settings
			return value ?? new CardViewSettings();
		}

		/// <summary>
		/// Gets/sets the settings of the view.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CardViewSettings ViewSettings
		{
			get { return (CardViewSettings)this.GetValue(CardView.ViewSettingsProperty); }
			set { this.SetValue(CardView.ViewSettingsProperty, value); }
		}

		#endregion //ViewSettings

		#endregion //Properties
	}

	#endregion //CardView Class
}
