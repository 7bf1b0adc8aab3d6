using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// Only its type name is described here: the control it stands for is not part of this library.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class ColumnDescription : Description
	{
		#region Constructor
		public ColumnDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "Column";
			}
		}
		#endregion //Type
	}
}
