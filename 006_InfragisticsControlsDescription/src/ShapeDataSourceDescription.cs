/*
 * Holds a shape data source's settings as a description: a world rectangle, shapefile and database
 * source strings, and two reference strings for its import-completed and filter events. Each
 * setter stores the value and passes the property name to MarkDirty. Those names match the keys in
 * ShapeDataSourceDescriptionMetadata, which types the last two as EventRef entries.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		[System.Runtime.CompilerServices.DontHideAttribute()]
		public class ShapeDataSourceDescription : Description
		{
		#region Fields
		private RectDescription _worldRect;
		private string _shapefileSource;
		private string _databaseSource;
		private string _importCompleted;
		private string _filter;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "ShapeDataSource";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("worldRect")]
		public RectDescription WorldRect
		{
			get
			{
				return _worldRect;
			}

			set
			{
				_worldRect = value;
				// There is no equality check, so assigning the current value again still marks
				// WorldRect dirty.
				MarkDirty("WorldRect");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("shapefileSource")]
		public string ShapefileSource
		{
			get
			{
				return _shapefileSource;
			}

			set
			{
				_shapefileSource = value;
				MarkDirty("ShapefileSource");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("databaseSource")]
		public string DatabaseSource
		{
			get
			{
				return _databaseSource;
			}

			set
			{
				_databaseSource = value;
				MarkDirty("DatabaseSource");
			}
		}
		
		/// <summary>
		/// The property and client names end in Ref while the backing field does not; MarkDirty and
		/// the metadata both use ImportCompletedRef.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		[System.Runtime.CompilerServices.ClientNameAttribute("importCompletedRef")]
		public string ImportCompletedRef
		{
			get
			{
				return _importCompleted;
			}

			set
			{
				_importCompleted = value;
				MarkDirty("ImportCompletedRef");
			}
		}
		
		/// <summary>
		/// Same pattern: field _filter, dirty key and metadata key FilterRef.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		[System.Runtime.CompilerServices.ClientNameAttribute("filterRef")]
		public string FilterRef
		{
			get
			{
				return _filter;
			}

			set
			{
				_filter = value;
				MarkDirty("FilterRef");
			}
		}
		#endregion Properties
		}
	}
