using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	
	/// <summary>
	/// Represents a client description for the corresponding type.
	/// </summary>
	/// <remarks>This type is used internally by the library and is not meant for external consumption.</remarks>
	[DontObfuscate]
	[DontHide]
    public class SummaryRowRootDescription : SummaryRowDescription
	{
		#region Public Properties

		/// <summary>
		/// Returns a string identifying the type of the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		public override string Type
		{
			get
			{
				return "SummaryRowRoot";
			}
		}

		#endregion Public Properties
	}

	/// <summary>
	/// Contains the metadata for the corresponding type.  
	/// </summary>
	/// <remarks>This class is used internally by the library and is not meant for external consumption.</remarks>
	public class SummaryRowRootDescriptionMetadata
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
			SummaryRowDescriptionMetadata.FillMetadata( context, metadata );
		}

		/// <summary>
		/// Registers this type with the specified context.  
		/// </summary>
		/// <remarks>This method is used internally by the library and is not meant for external consumption.</remarks>
		public static void Register( TypeDescriptionContext context )
		{
			// Ensure that the type's metadata is populated.
			EnsureMetadata( context );

			context.RegisterDescriptionConstructor( "SummaryRowRoot", () =>
				{
					return new SummaryRowRootDescription();
				} );

			context.Register( "SummaryRowRoot", _metadata );
		}

		#endregion Methods
	}
}
