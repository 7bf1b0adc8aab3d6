/*
 * Holds time-axis settings shared by concrete time axes. It extends CategoryAxisBaseDescription
 * with a date member path, a pre-sorted flag, and requested and actual date bounds. The class is
 * abstract, so its metadata class registers a property map for "TimeAxisBase" but no constructor.
 * Each setter stores its value and calls MarkDirty with a name that is also a key in
 * TimeAxisBaseDescriptionMetadata.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public abstract partial class TimeAxisBaseDescription : CategoryAxisBaseDescription
	{
		#region Members

		private string _dateTimeMemberPath;
		private bool _isDataPreSorted;
		/// <summary>
		/// The actual and requested bounds are separate fields, each set on its own; no setter here
		/// compares one with another or checks a minimum against a maximum.
		/// </summary>
		private DateTime _actualMinimumValue;
		private DateTime _actualMaximumValue;
		/// <summary>
		/// An unassigned DateTime reads as DateTime.MinValue, so reading the property cannot tell a
		/// bound that was never set from one set to that value.
		/// </summary>
		private DateTime _minimumValue;
		private DateTime _maximumValue;
		#endregion //Members

		#region Constructor
		public TimeAxisBaseDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TimeAxisBase";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region DateTimeMemberPath
		[ClientName("dateTimeMemberPath")]
		public string DateTimeMemberPath
		{
			get { return _dateTimeMemberPath; }
			set
			{
				_dateTimeMemberPath = value;
				MarkDirty("DateTimeMemberPath");
			}
		}
		#endregion //DateTimeMemberPath

		#region IsDataPreSorted
		[ClientName("isDataPreSorted")]
		public bool IsDataPreSorted
		{
			get { return _isDataPreSorted; }
			// Defaults to false; the setter stores it without any effect on the other fields.
			set
			{
				_isDataPreSorted = value;
				MarkDirty("IsDataPreSorted");
			}
		}
		#endregion //IsDataPreSorted

		#region ActualMinimumValue
		[ClientName("actualMinimumValue")]
		public DateTime ActualMinimumValue
		{
			get { return _actualMinimumValue; }
			set
			{
				_actualMinimumValue = value;
				MarkDirty("ActualMinimumValue");
			}
		}
		#endregion //ActualMinimumValue

		#region ActualMaximumValue
		[ClientName("actualMaximumValue")]
		public DateTime ActualMaximumValue
		{
			get { return _actualMaximumValue; }
			set
			{
				_actualMaximumValue = value;
				MarkDirty("ActualMaximumValue");
			}
		}
		#endregion //ActualMaximumValue

		#region MinimumValue
		[ClientName("minimumValue")]
		public DateTime MinimumValue
		{
			get { return _minimumValue; }
			set
			{
				_minimumValue = value;
				MarkDirty("MinimumValue");
			}
		}
		#endregion //MinimumValue

		#region MaximumValue
		[ClientName("maximumValue")]
		public DateTime MaximumValue
		{
			get { return _maximumValue; }
			set
			{
				_maximumValue = value;
				MarkDirty("MaximumValue");
			}
		}
		#endregion //MaximumValue

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
