/*
 * Describes shape filter record event arguments: a nested ShapefileRecordDescription and a
 * ShouldInclude flag, each marked dirty by name on assignment, with a Type string matching its
 * registered name.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontHideAttribute()]
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		public class ShapeFilterRecordEventArgsDescription : Description
		{
		#region Fields
		private ShapefileRecordDescription _record;
		private bool _shouldInclude;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "ShapeFilterRecordEventArgs";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("record")]
		public ShapefileRecordDescription Record
		{
			get
			{
				return _record;
			}

			set
			{
				// Record holds a nested description object, which the metadata types as
				// ExportedType:ShapefileRecord.
				_record = value;
				MarkDirty("Record");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldInclude")]
		public bool ShouldInclude
		{
			get
			{
				return _shouldInclude;
			}

			set
			{
				_shouldInclude = value;
				MarkDirty("ShouldInclude");
			}
		}
		#endregion Properties
		}
	}
