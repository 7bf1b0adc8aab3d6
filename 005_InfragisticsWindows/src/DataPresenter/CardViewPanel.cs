/*
 * The panel of the card view: each record presenter on a CardViewCard, the cards flowing left to
 * right and wrapping into rows below (settings Orientation Horizontal), or top to bottom and
 * wrapping into columns to the right (Vertical), inside the settings' Padding and with the view's
 * spacing between cards. A card takes the settings' CardWidth/CardHeight, or its own size when
 * those are not set; the cards of one line are as high (wide) as the biggest. Moving across the
 * lines steps over a line's number of cards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region CardViewPanel Class

	/// <summary>
	/// The panel that lays out the records of a <see cref="CardView"/> as cards.
	/// </summary>
	public class CardViewPanel : ViewPanelBase
	{
		#region Member Variables

		private int _cardsPerLine = 1;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CardViewPanel"/>.
		/// </summary>
		public CardViewPanel()
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CreateChild

		/// <summary>
		/// Shows each record presenter on a <see cref="CardViewCard"/>.
		/// </summary>
		protected override UIElement CreateChild(UIElement container)
		{
			CardViewCard card = new CardViewCard();

			card.Content = container;

			return card;
		}

		#endregion //CreateChild

		#region GetNavigationStep

		/// <summary>
		/// Returns one card along a line, a line's number of cards across the lines.
		/// </summary>
		protected override int GetNavigationStep(PanelNavigationDirection navigationDirection)
		{
			return GetLinearStep(navigationDirection, this.ViewSettings.Orientation, _cardsPerLine);
		}

		#endregion //GetNavigationStep

		#region LayoutStyle

		/// <summary>
		/// Returns Custom.
		/// </summary>
		public override PanelLayoutStyle LayoutStyle
		{
			get { return PanelLayoutStyle.Custom; }
		}

		#endregion //LayoutStyle

		#region MeasureItems

		/// <summary>
		/// Lays the cards out in wrapping lines.
		/// </summary>
		protected override Size MeasureItems(Size availableSize, IList<Rect> itemRects)
		{
			CardViewSettings settings = this.ViewSettings;
			bool rows = settings.Orientation == Orientation.Horizontal;
			Thickness padding = settings.Padding;
			DataPresenterBase dp = this.DataPresenter;
			ViewBase view = dp != null ? dp.CurrentViewInternal : null;
			double spacingAlong = view == null ? 0 : rows ? view.InterRecordSpacingX : view.InterRecordSpacingY;
			double spacingAcross = view == null ? 0 : rows ? view.InterRecordSpacingY : view.InterRecordSpacingX;

			// the length of a line: the viewport less the padding
			double lineLength = rows
				? availableSize.Width - padding.Left - padding.Right
				: availableSize.Height - padding.Top - padding.Bottom;

			double nearAlong = rows ? padding.Left : padding.Top;
			double along = nearAlong, across = rows ? padding.Top : padding.Left;
			double lineThickness = 0, maxAlong = 0;
			int lineStart = 0;
			int cardsInFirstLine = 0;
			UIElementCollection children = this.InternalChildren;
			double cardWidth = settings.CardWidth, cardHeight = settings.CardHeight;
			Size cardConstraint = new Size(
				double.IsNaN(cardWidth) ? double.PositiveInfinity : cardWidth,
				double.IsNaN(cardHeight) ? double.PositiveInfinity : cardHeight);

			for (int i = 0; i < children.Count; i++)
			{
				UIElement child = children[i];

				child.Measure(cardConstraint);

				Size size = new Size(
					double.IsNaN(cardWidth) ? child.DesiredSize.Width : cardWidth,
					double.IsNaN(cardHeight) ? child.DesiredSize.Height : cardHeight);
				double sizeAlong = rows ? size.Width : size.Height;
				double sizeAcross = rows ? size.Height : size.Width;

				// start a new line when the card does not fit
				if (i > lineStart && along + sizeAlong - nearAlong > lineLength)
				{
					StretchLine(itemRects, lineStart, lineThickness, rows);

					if (lineStart == 0)
						cardsInFirstLine = i;

					across += lineThickness + spacingAcross;
					along = nearAlong;
					lineThickness = 0;
					lineStart = i;
				}

				itemRects.Add(rows ? new Rect(along, across, size.Width, size.Height) : new Rect(across, along, size.Width, size.Height));
				lineThickness = Math.Max(lineThickness, sizeAcross);
				along += sizeAlong;
				maxAlong = Math.Max(maxAlong, along);
				along += spacingAlong;
			}

			StretchLine(itemRects, lineStart, lineThickness, rows);

			_cardsPerLine = Math.Max(1, cardsInFirstLine > 0 ? cardsInFirstLine : children.Count);

			double extentAlong = maxAlong + (rows ? padding.Right : padding.Bottom);
			double extentAcross = across + lineThickness + (rows ? padding.Bottom : padding.Right);

			return rows ? new Size(extentAlong, extentAcross) : new Size(extentAcross, extentAlong);
		}

		#endregion //MeasureItems

		#endregion //Base Class Overrides

		#region Properties

		#region ViewSettings

		/// <summary>
		/// The settings of the current card view, or default settings.
		/// </summary>
		internal CardViewSettings ViewSettings
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;
				CardView view = dp != null ? dp.CurrentViewInternal as CardView : null;

				return view != null ? view.ViewSettings : new CardViewSettings();
			}
		}

		#endregion //ViewSettings

		#endregion //Properties

		#region Methods

		#region SetScrollPosition

		/// <summary>
		/// Scrolls the line holding the card at the scroll position to the top (left).
		/// </summary>
		internal void SetScrollPosition(int scrollPosition)
		{
			IList<Rect> rects = this.ItemRects;

			if (scrollPosition < 0 || scrollPosition >= rects.Count)
				return;

			CardViewSettings settings = this.ViewSettings;

			if (settings.Orientation == Orientation.Horizontal)
				this.SetVerticalOffset(rects[scrollPosition].Top - settings.Padding.Top);
			else
				this.SetHorizontalOffset(rects[scrollPosition].Left - settings.Padding.Left);
		}

		#endregion //SetScrollPosition

		#region StretchLine

		// Gives the cards of a line the line's thickness.
		private static void StretchLine(IList<Rect> itemRects, int lineStart, double lineThickness, bool rows)
		{
			for (int i = lineStart; i < itemRects.Count; i++)
			{
				Rect rect = itemRects[i];

				if (rows)
					rect.Height = lineThickness;
				else
					rect.Width = lineThickness;

				itemRects[i] = rect;
			}
		}

		#endregion //StretchLine

		#endregion //Methods
	}

	#endregion //CardViewPanel Class
}
