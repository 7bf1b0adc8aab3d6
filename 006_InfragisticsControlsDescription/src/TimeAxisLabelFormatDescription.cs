/*
 * Describes a label format for a time axis as an integer Range paired with a Format string. Both
 * are stored without checks and passed to MarkDirty under their property names, and Type returns
 * "TimeAxisLabelFormat".
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TimeAxisLabelFormatDescription : Description
	{
		#region Members

		private int _range;
		private string _format;
		#endregion //Members

		#region Constructor
		public TimeAxisLabelFormatDescription() : base() { }
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TimeAxisLabelFormat";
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
				// Range defaults to 0 and Format to null until they are assigned.
				_range = value;
				MarkDirty("Range");
			}
		}
		#endregion //Range

		#region Format
		[ClientName("format")]
		public string Format
		{
			get { return _format; }
			set
			{
				_format = value;
				MarkDirty("Format");
			}
		}
		#endregion //Format
	}
}
