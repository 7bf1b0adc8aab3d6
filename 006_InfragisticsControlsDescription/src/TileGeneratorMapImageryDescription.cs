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
    public class TileGeneratorMapImageryDescription : GeographicMapImageryDescription
	{
		#region Members
		private TileGeneratorDescription _tileGenerator = null;
		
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
				return "TileGeneratorMapImagery";
			}
		}

		#region TileGenerator

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "tileGenerator" )]
		public TileGeneratorDescription TileGenerator
		{
			get
			{
				return _tileGenerator;
			}
			set
			{
				_tileGenerator = value;
				this.MarkDirty( "TileGenerator" );
			}
		}
		#endregion TileGenerator
		#endregion Public Properties
	}

	/// <summary>
	/// Contains the metadata for the corresponding type.  
	/// </summary>
	/// <remarks>This class is used internally by the library and is not meant for external consumption.</remarks>
	public class TileGeneratorMapImageryDescriptionMetadata
	{
		#region Members

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata( TypeDescriptionContext context )
		{
			if ( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata( context, _metadata );
			}
		}

		#endregion Members

		#region Methods

		internal static void FillMetadata( TypeDescriptionContext context, Dictionary<string, string> metadata )
		{
			GeographicMapImageryDescriptionMetadata.FillMetadata( context, metadata );

			// Properties.
			metadata["TileGenerator"] = "ExportedType";
		}

		/// <summary>
		/// Registers this type with the specified context.  
		/// </summary>
		/// <remarks>This method is used internally by the library and is not meant for external consumption.</remarks>
		public static void Register( TypeDescriptionContext context )
		{
			// Ensure that the type's metadata is populated.
			EnsureMetadata( context );

			context.RegisterDescriptionConstructor( "TileGeneratorMapImagery", () =>
				{
					return new TileGeneratorMapImageryDescription();
				} );

			context.Register( "TileGeneratorMapImagery", _metadata );
		}

		#endregion Methods
	}
}
