using System;
using System.Collections.Generic;
using Infragistics.Controls.Charts;

namespace Infragistics.Controls.Description
{
	
	/// <summary>
	/// Contains the metadata for the corresponding type.  
	/// </summary>
	/// <remarks>This class is used internally by the library and is not meant for external consumption.</remarks>
	public class StyleShapeEventArgsDescriptionMetadata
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
			// Properties.
			metadata["ItemRef"] = "(w:Item,wf:Item)DataRef";
			metadata["ShapeFill"] = "(w:ShapeStyle.Fill,wf:ShapeFill)String";
			metadata["ShapeStroke"] = "(w:ShapeStyle.Stroke,wf:ShapeStroke)String";
			metadata["ShapeStrokeThickness"] = "(w:ShapeStyle.StrokeThickness,wf:ShapeStrokeThickness)Number:double";
			metadata["ShapeOpacity"] = "(w:ShapeStyle.Opacity,wf:ShapeOpacity)Number:double";
		}

		/// <summary>
		/// Registers this type with the specified context.  
		/// </summary>
		/// <remarks>This method is used internally by the library and is not meant for external consumption.</remarks>
		public static void Register( TypeDescriptionContext context )
		{
			// Ensure that the type's metadata is populated.
			EnsureMetadata( context );

			context.RegisterDescriptionConstructor( "StyleShapeEventArgs", () =>
				{
					return new StyleShapeEventArgsDescription();
				} );

			context.Register( "StyleShapeEventArgs", _metadata );
		}

		#endregion Methods
	}
}
