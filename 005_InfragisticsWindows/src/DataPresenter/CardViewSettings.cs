/*
 * Holds the settings of the CardView: how the cards are arranged, their size, whether the user
 * can resize them and the padding around them. Each setting is a dependency property whose
 * changes are raised as PropertyChanged by the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Contains the settings of a <see cref="CardView"/>.
	/// </summary>
	public class CardViewSettings : ViewSettingsBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CardViewSettings"/> class.
		/// </summary>
		public CardViewSettings()
		{
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region AllowCardHeightResizing

		/// <summary>
		/// Identifies the <see cref="AllowCardHeightResizing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowCardHeightResizingProperty = DependencyProperty.Register("AllowCardHeightResizing",
			typeof(bool), typeof(CardViewSettings), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Returns/sets whether the user can change the height of the cards.
		/// </summary>
		public bool AllowCardHeightResizing
		{
			get { return (bool)this.GetValue(CardViewSettings.AllowCardHeightResizingProperty); }
			set { this.SetValue(CardViewSettings.AllowCardHeightResizingProperty, value); }
		}

		#endregion //AllowCardHeightResizing

		#region AllowCardWidthResizing

		/// <summary>
		/// Identifies the <see cref="AllowCardWidthResizing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowCardWidthResizingProperty = DependencyProperty.Register("AllowCardWidthResizing",
			typeof(bool), typeof(CardViewSettings), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Returns/sets whether the user can change the width of the cards.
		/// </summary>
		public bool AllowCardWidthResizing
		{
			get { return (bool)this.GetValue(CardViewSettings.AllowCardWidthResizingProperty); }
			set { this.SetValue(CardViewSettings.AllowCardWidthResizingProperty, value); }
		}

		#endregion //AllowCardWidthResizing

		#region CardHeight

		/// <summary>
		/// Identifies the <see cref="CardHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CardHeightProperty = DependencyProperty.Register("CardHeight",
			typeof(double), typeof(CardViewSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the height of the cards (NaN sizes them to their content).
		/// </summary>
		public double CardHeight
		{
			get { return (double)this.GetValue(CardViewSettings.CardHeightProperty); }
			set { this.SetValue(CardViewSettings.CardHeightProperty, value); }
		}

		#endregion //CardHeight

		#region CardWidth

		/// <summary>
		/// Identifies the <see cref="CardWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CardWidthProperty = DependencyProperty.Register("CardWidth",
			typeof(double), typeof(CardViewSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the width of the cards (NaN sizes them to their content).
		/// </summary>
		public double CardWidth
		{
			get { return (double)this.GetValue(CardViewSettings.CardWidthProperty); }
			set { this.SetValue(CardViewSettings.CardWidthProperty, value); }
		}

		#endregion //CardWidth

		#region Orientation

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
			typeof(Orientation), typeof(CardViewSettings), new FrameworkPropertyMetadata(Orientation.Horizontal));

		/// <summary>
		/// Returns/sets whether the cards are arranged in rows (Horizontal) or in columns (Vertical).
		/// </summary>
		public Orientation Orientation
		{
			get { return (Orientation)this.GetValue(CardViewSettings.OrientationProperty); }
			set { this.SetValue(CardViewSettings.OrientationProperty, value); }
		}

		#endregion //Orientation

		#region Padding

		/// <summary>
		/// Identifies the <see cref="Padding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding",
			typeof(Thickness), typeof(CardViewSettings), new FrameworkPropertyMetadata(new Thickness()));

		/// <summary>
		/// Returns/sets the space between the cards and the edges of the panel.
		/// </summary>
		public Thickness Padding
		{
			get { return (Thickness)this.GetValue(CardViewSettings.PaddingProperty); }
			set { this.SetValue(CardViewSettings.PaddingProperty, value); }
		}

		#endregion //Padding

		#endregion //Public Properties

		#endregion //Properties
	}
}
