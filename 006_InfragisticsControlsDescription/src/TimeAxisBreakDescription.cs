/*
 * Describes one break on a time axis: Start and End DateTime values and an integer Interval. Each
 * is stored as given and passed to MarkDirty under the key TimeAxisBreakDescriptionMetadata uses
 * for it. The Type, "TimeAxisBreak", matches the name the factory is registered under.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TimeAxisBreakDescription : Description
	{
		#region Members

		/// <summary>
		/// Nothing here requires Start to come before End; both default to DateTime.MinValue.
		/// </summary>
		private DateTime _start;
		private DateTime _end;
		private int _interval;
		#endregion //Members

		#region Constructor
		public TimeAxisBreakDescription() : base() { }
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TimeAxisBreak";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region Start
		[ClientName("start")]
		public DateTime Start
		{
			get { return _start; }
			set
			{
				_start = value;
				MarkDirty("Start");
			}
		}
		#endregion //Start

		#region End
		[ClientName("end")]
		public DateTime End
		{
			get { return _end; }
			set
			{
				_end = value;
				MarkDirty("End");
			}
		}
		#endregion //End

		#region Interval
		[ClientName("interval")]
		public int Interval
		{
			get { return _interval; }
			set
			{
				// Zero and negative values are stored as given.
				_interval = value;
				MarkDirty("Interval");
			}
		}
		#endregion //Interval

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
