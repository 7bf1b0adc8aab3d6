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
    public abstract class SummaryRowDescription : DefinitionBaseDescription
	{
		#region Members

		private string _selectedBackground;
		private string _actualSelectedBackground;
		private string _summaryNameTextColor;
		private string _actualSummaryNameTextColor;
		private int _paddingLeft;
		private int _paddingTop;
		private int _paddingRight;
		private int _paddingBottom;
		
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
				return "SummaryRow";
			}
		}

		#region SelectedBackground

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "selectedBackground" )]
		public string SelectedBackground
		{
			get
			{
				return _selectedBackground;
			}
			set
			{
				_selectedBackground = value;
				this.MarkDirty( "SelectedBackground" );
			}
		}
		#endregion SelectedBackground

		#region ActualSelectedBackground

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "actualSelectedBackground" )]
		public string ActualSelectedBackground
		{
			get
			{
				return _actualSelectedBackground;
			}
			set
			{
				_actualSelectedBackground = value;
				this.MarkDirty( "ActualSelectedBackground" );
			}
		}
		#endregion ActualSelectedBackground

		#region SummaryNameTextColor

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "summaryNameTextColor" )]
		public string SummaryNameTextColor
		{
			get
			{
				return _summaryNameTextColor;
			}
			set
			{
				_summaryNameTextColor = value;
				this.MarkDirty( "SummaryNameTextColor" );
			}
		}
		#endregion SummaryNameTextColor

		#region ActualSummaryNameTextColor

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "actualSummaryNameTextColor" )]
		public string ActualSummaryNameTextColor
		{
			get
			{
				return _actualSummaryNameTextColor;
			}
			set
			{
				_actualSummaryNameTextColor = value;
				this.MarkDirty( "ActualSummaryNameTextColor" );
			}
		}
		#endregion ActualSummaryNameTextColor

		#region PaddingLeft

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "paddingLeft" )]
		public int PaddingLeft
		{
			get
			{
				return _paddingLeft;
			}
			set
			{
				_paddingLeft = value;
				this.MarkDirty( "PaddingLeft" );
			}
		}
		#endregion PaddingLeft

		#region PaddingTop

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "paddingTop" )]
		public int PaddingTop
		{
			get
			{
				return _paddingTop;
			}
			set
			{
				_paddingTop = value;
				this.MarkDirty( "PaddingTop" );
			}
		}
		#endregion PaddingTop

		#region PaddingRight

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "paddingRight" )]
		public int PaddingRight
		{
			get
			{
				return _paddingRight;
			}
			set
			{
				_paddingRight = value;
				this.MarkDirty( "PaddingRight" );
			}
		}
		#endregion PaddingRight

		#region PaddingBottom

		/// <summary>
		/// Returns or sets the corresponding property on the managed object.
		/// </summary>
		/// <remarks>This property is used internally by the library and is not meant for external consumption.</remarks>
		[ClientName( "paddingBottom" )]
		public int PaddingBottom
		{
			get
			{
				return _paddingBottom;
			}
			set
			{
				_paddingBottom = value;
				this.MarkDirty( "PaddingBottom" );
			}
		}
		#endregion PaddingBottom
		#endregion Public Properties
	}

	/// <summary>
	/// Contains the metadata for the corresponding type.  
	/// </summary>
	/// <remarks>This class is used internally by the library and is not meant for external consumption.</remarks>
	public class SummaryRowDescriptionMetadata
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
			DefinitionBaseDescriptionMetadata.FillMetadata( context, metadata );

			// Properties.
			metadata["SelectedBackground"] = "Brush";
			metadata["ActualSelectedBackground"] = "Brush";
			metadata["SummaryNameTextColor"] = "Brush";
			metadata["ActualSummaryNameTextColor"] = "Brush";
			metadata["PaddingLeft"] = "Number:int";
			metadata["PaddingTop"] = "Number:int";
			metadata["PaddingRight"] = "Number:int";
			metadata["PaddingBottom"] = "Number:int";
		}

		/// <summary>
		/// Registers this type with the specified context.  
		/// </summary>
		/// <remarks>This method is used internally by the library and is not meant for external consumption.</remarks>
		public static void Register( TypeDescriptionContext context )
		{
			// Ensure that the type's metadata is populated.
			EnsureMetadata( context );

			context.Register( "SummaryRow", _metadata );
		}

		#endregion Methods
	}
}
