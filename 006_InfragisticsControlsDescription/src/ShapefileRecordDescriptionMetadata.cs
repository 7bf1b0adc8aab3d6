/*
 * Registers ShapefileRecord with a TypeDescriptionContext through a factory for
 * ShapefileRecordDescription and a one-entry dictionary built on the first call and kept in a
 * static field.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
		public class ShapefileRecordDescriptionMetadata
		{
		#region Fields
		private static Dictionary<string, string> _metadata;
		#endregion Fields

		#region Static Methods
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(context, _metadata);
			 }
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["FieldValuesRef"] = "(w:FieldValues,wf:FieldValues)DataRef";
		}
		#endregion Static Methods

		#region Public Methods
		public static void Register(TypeDescriptionContext context)
		{
			// Creates the cached dictionary before context.Register receives it; later calls reuse
			// it without refilling.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor(
				"ShapefileRecord", new Func<object>(() => { return new ShapefileRecordDescription(); }));
			context.Register("ShapefileRecord", _metadata);
		}
		#endregion Public Methods
		}
	}
