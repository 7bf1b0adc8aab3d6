/*
 * Holds the settings of the GridView. The common grid settings come from GridViewSettingsBase;
 * this class adds the orientation, which FlipOrientation toggles.
 */
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Contains the settings of a <see cref="GridView"/>.
	/// </summary>
	public class GridViewSettings : GridViewSettingsBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GridViewSettings"/> class.
		/// </summary>
		public GridViewSettings()
		{
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region Orientation

		/// <summary>
		/// Identifies the <see cref="Orientation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
			typeof(Orientation), typeof(GridViewSettings), new FrameworkPropertyMetadata(Orientation.Vertical));

		/// <summary>
		/// Returns/sets whether records are stacked vertically (Vertical) or placed side by side (Horizontal).
		/// </summary>
		public Orientation Orientation
		{
			get { return (Orientation)this.GetValue(GridViewSettings.OrientationProperty); }
			set { this.SetValue(GridViewSettings.OrientationProperty, value); }
		}

		#endregion //Orientation

		#endregion //Public Properties

		#endregion //Properties
	}
}
