using System;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// A struct used to cache the appropriate editor size based on its content.
    /// </summary>
    internal struct FieldSize : IEquatable<FieldSize>
	{

		#region Member Variables

		public double Value;
		public ItemSizeType Type;


		#endregion // Member Variables

		#region Constructor

		public FieldSize(Double value) : this(value, ItemSizeType.Auto)
		{
		}

		public FieldSize(Double value, ItemSizeType type)
		{
			this.Value = value;
			this.Type = type;
		}
		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Calculates a hash code
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return this.Value.GetHashCode() | this.Type.GetHashCode();
		}
		/// <summary>
		/// Determines whether the specified instance is equal to the current FieldSize.
		/// </summary>
		/// <param name="obj">Value to compare to the current FieldSize.</param>
		public override bool Equals( object obj )
		{
			return obj is FieldSize && Equals((FieldSize)obj );
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", this.Type, this.Value);
		}

		#endregion // Base Class Overrides

		#region Properties
		
		#region Public Properties
		
		#region HasAutoModeSize

		public bool HasAutoModeSize
		{
			get { return this.Type == ItemSizeType.AutoMode && 
						!double.IsNaN(this.Value); }
		}

		#endregion // HasAutoModeSize
		#region HasExplicitSize

		public bool HasExplicitSize
		{
			get { return this.Type != ItemSizeType.AutoMode && 
						!double.IsNaN(this.Value); }
		}

		#endregion // HasExplicitSize
		#region IsAuto

		public bool IsAuto
		{
			get { return this.Type == ItemSizeType.AutoMode || 
				this.Type == ItemSizeType.ExplicitAutoSize; }
		}

		#endregion // IsAuto

		#endregion // Public Properties

		#region Internal Properties

		#region Empty

		/// <summary>
		/// The auto field size
		/// </summary>
		public static FieldSize Empty { get { return new FieldSize(double.NaN); }}
		#endregion // Auto

		#endregion // Internal Properties

		#endregion // Properties

        #region IEquatable<FieldSize> Members

        public bool Equals(FieldSize other)
        {
			return this.Type == other.Type && this.Value.Equals(other.Value);
        }

        #endregion
    }
}
