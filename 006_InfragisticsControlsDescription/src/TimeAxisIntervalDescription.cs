/*
 * Describes one interval rule for a time axis: an integer Range, a double Interval, and an
 * IntervalType string that the metadata ties to the exported TimeAxisIntervalType. Each setter
 * stores its value without checks and calls MarkDirty with the matching metadata key. Type returns
 * "TimeAxisInterval", the name the factory is registered under.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TimeAxisIntervalDescription : Description
	{
		#region Members

		private int _range;
		private double _interval;
		/// <summary>
		/// A plain string rather than an enum, so any text can be assigned here.
		/// </summary>
		private string _intervalType;
		#endregion //Members

		#region Constructor
		public TimeAxisIntervalDescription() : base() { }
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TimeAxisInterval";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region Range
		[ClientName("range")]
		public int Range
		{
			get { return _range; }
			set
			{
				_range = value;
				MarkDirty("Range");
			}
		}
		#endregion //Range

		#region Interval
		[ClientName("interval")]
		public double Interval
		{
			get { return _interval; }
			set
			{
				// Zero, negative, NaN and infinite doubles are all stored as given.
				_interval = value;
				MarkDirty("Interval");
			}
		}
		#endregion //Interval

		#region IntervalType
		[ClientName("intervalType")]
		public string IntervalType
		{
			get { return _intervalType; }
			set
			{
				_intervalType = value;
				MarkDirty("IntervalType");
			}
		}
		#endregion //IntervalType

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
