/*
 * Holds a shape item reference plus fill, stroke, stroke thickness and opacity values as a
 * description object whose setters mark each property dirty by name.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontHideAttribute()]
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		public class StyleShapeEventArgsDescription : Description
		{
		#region Fields
		private string _itemRef;
		private string _shapeFill;
		private string _shapeStroke;
		private double _shapeStrokeThickness;
		private double _shapeOpacity;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "StyleShapeEventArgs";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
		public string ItemRef
		{
			get
			{
				return _itemRef;
			}

			set
			{
				_itemRef = value;
				// ItemRef is kept as a plain string; this class does not resolve it to an object.
				MarkDirty("ItemRef");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("shapeFill")]
		public string ShapeFill
		{
			get
			{
				return _shapeFill;
			}

			set
			{
				_shapeFill = value;
				MarkDirty("ShapeFill");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("shapeStroke")]
		public string ShapeStroke
		{
			get
			{
				return _shapeStroke;
			}

			set
			{
				_shapeStroke = value;
				MarkDirty("ShapeStroke");
			}
		}
		
		/// <summary>
		/// Thickness and opacity are doubles stored without range checks, so an opacity of 1.5 or a
		/// negative thickness is kept as given.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shapeStrokeThickness")]
		public double ShapeStrokeThickness
		{
			get
			{
				return _shapeStrokeThickness;
			}

			set
			{
				_shapeStrokeThickness = value;
				MarkDirty("ShapeStrokeThickness");
			}
		}
		
		/// <summary>
		/// Unset, ShapeOpacity reads 0, the double default, and is not marked dirty until the
		/// setter runs.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shapeOpacity")]
		public double ShapeOpacity
		{
			get
			{
				return _shapeOpacity;
			}

			set
			{
				_shapeOpacity = value;
				MarkDirty("ShapeOpacity");
			}
		}
		#endregion Properties
		}
	}
