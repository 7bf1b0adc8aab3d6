using System;
using System.Collections.Generic;
using Infragistics.Controls.Maps;

namespace Infragistics.Controls.Description
{
	
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// </summary>
	/// <remarks>This type is used internally by the library and is not meant for external consumption.</remarks>
	[DontObfuscate]
	[DontHide]
    public class TileSeriesDescription : ShapeSeriesBaseDescription
	{
		#region Members
		private GeographicMapImageryDescription _tileImagery = null;
		
		#endregion Members

		#region Public Properties

		/// <summary>
		/// Returns a string identifying the type of the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		public override string Type
		{
			get
			{
				return "TileSeries";
			}
		}

		#region TileImagery

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "tileImagery" )]
		public GeographicMapImageryDescription TileImagery
		{
			get
			{
				return _tileImagery;
			}
			set
			{
				_tileImagery = value;
				this.MarkDirty( "TileImagery" );
			}
		}
		#endregion TileImagery
		#endregion Public Properties
	}

	/// <summary>
	/// Contains the metadata for the corresponding type.  
	/// </summary>
	/// <remarks>This class is used internally by the library and is not meant for external consumption.</remarks>
	public class TileSeriesDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata( TypeDescriptionContext context )
		{
			if ( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata( context, _metadata );
				GeographicMapImageryDescriptionMetadata.Register( context );
			}
		}

		#endregion Members

		#region Methods

		internal static void FillMetadata( TypeDescriptionContext context, Dictionary<string, string> metadata )
		{
			ShapeSeriesBaseDescriptionMetadata.FillMetadata( context, metadata );

			// Properties.
			metadata["TileImagery"] = "ExportedType:GeographicMapImagery";
		}

		/// <summary>
		/// Registers this type with the specified context.  
		/// </summary>
		/// <remarks>This method is used internally by the library and is not meant for external consumption.</remarks>
		public static void Register( TypeDescriptionContext context )
		{
			// Ensure that the type's metadata is populated.
			EnsureMetadata( context );

			context.RegisterDescriptionConstructor( "TileSeries", () =>
				{
					return new TileSeriesDescription();
				} );

			context.Register( "TileSeries", _metadata );
		}

		#endregion Methods
	}
}
