using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The width or height of a field: a pixel length, a weighted (star) share of the available space, or sized to the content.
	/// </summary>
	public struct FieldLength
	{
		#region Member Variables

		private double _value;
		private FieldLengthUnitType _unitType;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FieldLength"/> of the given value and kind.
		/// </summary>
		/// <param name="value">The pixel length, or the weight of a star length; ignored for the other kinds.</param>
		/// <param name="unitType">The kind of length.</param>
		public FieldLength(double value, FieldLengthUnitType unitType)
		{
			if (double.IsNaN(value) || double.IsInfinity(value) || value < 0)
				throw new ArgumentOutOfRangeException("value");

			this._unitType = unitType;
			this._value = unitType == FieldLengthUnitType.Pixel || unitType == FieldLengthUnitType.Star ? value : 1d;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns a length that was not set.
		/// </summary>
		public static FieldLength Empty
		{
			get { return new FieldLength(); }
		}

		/// <summary>
		/// Returns true if this is a pixel length.
		/// </summary>
		public bool IsAbsolute
		{
			get { return this._unitType == FieldLengthUnitType.Pixel; }
		}

		/// <summary>
		/// Returns true if the length is sized to the content, always or initially.
		/// </summary>
		public bool IsAnyAuto
		{
			get { return this._unitType == FieldLengthUnitType.Auto || this._unitType == FieldLengthUnitType.InitialAuto; }
		}

		/// <summary>
		/// Returns true if the length was not set.
		/// </summary>
		public bool IsEmpty
		{
			get { return this._unitType == FieldLengthUnitType.Empty; }
		}

		/// <summary>
		/// Returns true if the length is sized to the content once, when first shown.
		/// </summary>
		public bool IsInitialAuto
		{
			get { return this._unitType == FieldLengthUnitType.InitialAuto; }
		}

		/// <summary>
		/// Returns true if the length is a weighted share of the available space.
		/// </summary>
		public bool IsStar
		{
			get { return this._unitType == FieldLengthUnitType.Star; }
		}

		/// <summary>
		/// Returns the pixel length or the star weight (1 for the other kinds, 0 when empty).
		/// </summary>
		public double Value
		{
			get { return this._value; }
		}

		#endregion // Properties
	}
}
