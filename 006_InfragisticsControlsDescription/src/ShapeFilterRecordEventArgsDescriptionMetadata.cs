/*
 * Registers ShapeFilterRecordEventArgs with a TypeDescriptionContext, caching a two-entry metadata
 * dictionary in a static field and, on the first call only, registering ShapefileRecord as well
 * because Record is typed with it.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
		public class ShapeFilterRecordEventArgsDescriptionMetadata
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
				// Runs after FillMetadata; ShapeDataSourceDescriptionMetadata reaches this step
				// through its own first registration, forming the chain ShapeDataSource,
				// ShapeFilterRecordEventArgs, ShapefileRecord.
				ShapefileRecordDescriptionMetadata.Register(context);
			 }
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["Record"] = "ExportedType:ShapefileRecord";
			metadata["ShouldInclude"] = "Boolean";
		}
		#endregion Static Methods

		#region Public Methods
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor(
				"ShapeFilterRecordEventArgs", new Func<object>(() => { return new ShapeFilterRecordEventArgsDescription(); }));
			context.Register("ShapeFilterRecordEventArgs", _metadata);
		}
		#endregion Public Methods
		}
	}
