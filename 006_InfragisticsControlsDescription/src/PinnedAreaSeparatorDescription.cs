using System.Runtime.CompilerServices;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// It adds only its type name to what DefinitionBaseDescription describes.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class PinnedAreaSeparatorDescription : DefinitionBaseDescription
	{
		#region Constructor
		public PinnedAreaSeparatorDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "PinnedAreaSeparator";
			}
		}
		#endregion //Type
	}
}
