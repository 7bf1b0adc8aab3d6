using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// Only its type name is described here: the control it stands for is not part of this library.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class HeaderDescription : Description
	{
		#region Constructor
		public HeaderDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "Header";
			}
		}
		#endregion //Type
	}
}
