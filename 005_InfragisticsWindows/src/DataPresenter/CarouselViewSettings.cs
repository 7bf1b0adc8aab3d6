namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Contains the settings of a <see cref="CarouselView"/>; the values set on it are handled by <see cref="ViewSettingsBase"/>.
	/// </summary>
	public class CarouselViewSettings : ViewSettingsBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CarouselViewSettings"/> class.
		/// </summary>
		public CarouselViewSettings()
		{
		}

		#endregion //Constructor
	}
}
