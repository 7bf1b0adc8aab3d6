using System.Collections.Generic;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Contains the metadata for the corresponding type.
	/// Its properties are not described here: the control it stands for is not part of this library.
	/// </summary>
	public class Stacked100ColumnSeriesDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				Stacked100ColumnSeriesDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("Stacked100ColumnSeries", _metadata);
		}
	}
}
