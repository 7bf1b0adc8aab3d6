/*
 * Registers ShapeDataSource with a TypeDescriptionContext using a factory for
 * ShapeDataSourceDescription and a five-entry metadata dictionary. The dictionary is built on the
 * first call and cached in a static field. That first call also registers the
 * AsyncCompletedEventArgs and ShapeFilterRecordEventArgs descriptions.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
		public class ShapeDataSourceDescriptionMetadata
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
				// These registrations sit inside the null check, after _metadata is assigned, so
				// they run only the first time and not on later Register calls.
				AsyncCompletedEventArgsDescriptionMetadata.Register(context);
				ShapeFilterRecordEventArgsDescriptionMetadata.Register(context);
			 }
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["WorldRect"] = "Rect";
			metadata["ShapefileSource"] = "String";
			metadata["DatabaseSource"] = "String";
			metadata["ImportCompletedRef"] = "EventRef::importCompleted";
			metadata["FilterRef"] = "EventRef::filter";
		}
		#endregion Static Methods

		#region Public Methods
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor(
				"ShapeDataSource", new Func<object>(() => { return new ShapeDataSourceDescription(); }));
			context.Register("ShapeDataSource", _metadata);
		}
		#endregion Public Methods
		}
	}
