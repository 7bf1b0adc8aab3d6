using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// Only its type name is described here: the control it stands for is not part of this library.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TileGeneratorDescription : Description
	{
		#region Constructor
		public TileGeneratorDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TileGenerator";
			}
		}
		#endregion //Type
	}
}
