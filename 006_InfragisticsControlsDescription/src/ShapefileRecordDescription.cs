/*
 * Describes one shapefile record by a single string reference to its field values, marked dirty
 * under FieldValuesRef whenever it is assigned.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontHideAttribute()]
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		public class ShapefileRecordDescription : Description
		{
		#region Fields
		private string _fieldValuesRef;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "ShapefileRecord";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("fieldValuesRef")]
		public string FieldValuesRef
		{
			get
			{
				return _fieldValuesRef;
			}

			set
			{
				_fieldValuesRef = value;
				// FieldValuesRef is also the metadata key, where the value is typed as a DataRef.
				MarkDirty("FieldValuesRef");
			}
		}
		#endregion Properties
		}
	}
