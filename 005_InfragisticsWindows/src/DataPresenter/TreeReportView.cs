using System;
using System.Windows;
using System.ComponentModel;
using Infragistics.Windows.Internal;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region TreeReportView

    /// <summary>
    /// Renders records in a tree view format.
    /// </summary>
	/// <remarks>
	/// <para class="body">For additional information on the <see cref="TreeReportView"/>, please see <see href="ms-help://Infragistics/DataPresenter/Displaying%20the%20Data%20in%20a%20Tree%20Viewtopic.htm">Displaying the Data in a Tree View.</see></para>
	/// </remarks>
	public class TreeReportView : ReportViewBase
	{
		#region Private Members

		private TreeViewSettings _defaultSettings;
		
		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public TreeReportView() : base()
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region AutoFitToRecord

		protected internal override bool AutoFitToRecord
		{
			get
			{
				return false;
			}
		} 

		#endregion //AutoFitToRecord
        
		#region CellPresentation

		protected internal override CellPresentation CellPresentation
		{
			get
			{
				return CellPresentation.GridView;
			}
		} 

		#endregion //CellPresentation
        
		#region DefaultAutoArrangeCells

		protected internal override AutoArrangeCells DefaultAutoArrangeCells
		{
			get
			{
				return AutoArrangeCells.LeftToRight;
			}
		}

		#endregion //DefaultAutoArrangeCells
        
		#region ExcludeGroupBySettings

		/// <summary>
		/// Returns or sets a value indicating whether the groupby settings grid is displayed in the DataPresenter.
		/// Setting this property to false will cause the GroupBy settings to be hidden. NOTE THAT SETTING THIS PROPERTY TO FALSE WILL
		/// DESTROY ANY EXISTING GROUL BY SETTINGS.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> The setter of this property is disabled in the TreeReportView. Setting it to false will throw a debugger assert. This is because GroupBy settings are not supported in TreeReportView. Please see the <see cref="ReportViewBase.IsGroupByHeaderDisplayedInReportView"/> property on how to hide the Group By UI in the rows area for reporting mode.</p>
		/// </remarks>
		public override bool ExcludeGroupBySettings
		{
			get
			{ 
				return true;
			}
			set
			{
				if ( !value )
					GridUtilities.LogDebuggerError( "GroupBySettings are ignored in TreeReportView" );
			}
		} 

		#endregion //ExcludeGroupBySettings
        
		#region HasLogicalOrientation

		protected internal override bool HasLogicalOrientation
		{
			get
			{
				return true;
			}
		} 

		#endregion //HasLogicalOrientation
        
		#region IsAutoFitHeightSupported

		protected internal override bool IsAutoFitHeightSupported
		{
			get
			{
				return false;
			}
		} 

		#endregion //IsAutoFitHeightSupported
        
		#region IsAutoFitWidthSupported

		protected internal override bool IsAutoFitWidthSupported
		{
			get
			{
				return true;
			}
		} 

		#endregion //IsAutoFitWidthSupported

		#region IsChildRecordsDisplayOrderSupported

		protected internal override bool IsChildRecordsDisplayOrderSupported
		{
			get { return true; }
		}

		#endregion //IsChildRecordsDisplayOrderSupported

		#region IsTreeView
        
		internal override bool IsTreeView
		{
			get
			{
				return true;
			}
		}
        
		#endregion //IsTreeView
        
		#region ItemsPanelType

		protected internal override Type ItemsPanelType
		{
			get
			{
				return typeof( TreeReportViewPanel );
			}
		}

		#endregion //ItemsPanelType

		#region LevelIndentation

		internal override double LevelIndentationResolved
		{
			get
			{
				return this.ViewSettingsResolved.IndentPerLevel;
			}
		}

		#endregion // LevelIndentation

		#region LogicalOrientation

		protected internal override Orientation LogicalOrientation
		{
			get
			{
				return Orientation.Vertical;

			}
		} 

		#endregion //LogicalOrientation
        
		#region SupportedDataDisplayMode

		protected internal override DataDisplayMode SupportedDataDisplayMode
		{
			get
			{
				return DataDisplayMode.Hierarchical;
			}
		}

		#endregion // SupportedDataDisplayMode

		#endregion Base Class Overrides
        
		#region Methods

			#region Public Methods

				#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns an instance of the FieldLayoutTemplateGenerator responsible for generating
		/// RecordTemplates for each FieldLayout.
		/// </summary>
		/// <param name="fieldLayout">Associated Record</param>
		/// <returns>FieldLayoutTemplateGenerator</returns>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			return new HeaderedGridViewFieldLayoutTemplateGenerator( fieldLayout, this.LogicalOrientation );
		}

				#endregion // GetFieldLayoutTemplateGenerator
        
			#endregion // Public Methods

		#endregion // Methods

		#region Properties

			#region Public Properties

				#region ToString

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "TreeReportView";
		}

				#endregion // ToString

				#region ViewSettings

		/// <summary>
		/// Identifies the <see cref="ViewSettings"/> dependency property.
		/// </summary>
		/// <seealso cref="ViewSettings"/>
		/// <seealso cref="TreeView.ViewSettings"/>
		public static readonly DependencyProperty ViewSettingsProperty = DependencyProperty.Register("ViewSettings",
			typeof(TreeViewSettings), typeof(TreeReportView), new FrameworkPropertyMetadata((PropertyChangedCallback)null));



		/// <summary>
		/// Gets/sets a <see cref="TreeViewSettings"/> instance that controls various properties of the TreeReportView.
		/// Alternatively, you can specify the view settings on the associated DataPresenterBase by using its ViewSettings property.
		/// </summary>
		/// <seealso cref="ViewSettingsProperty"/>
		/// <seealso cref="TreeView.ViewSettings"/>
		[Bindable(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public TreeViewSettings ViewSettings
		{
			get
			{
				return (TreeViewSettings)this.GetValue( TreeReportView.ViewSettingsProperty );
			}
			set
			{
				this.SetValue( TreeReportView.ViewSettingsProperty, value );
			}
		}

		/// <summary>
		/// Gets the resolved instance of the <see cref="ViewSettings"/>.
		/// </summary>
		internal TreeViewSettings ViewSettingsResolved
		{
			get
			{
				if ( null != this.ViewSettings )
					return this.ViewSettings;

				TreeView treeView = this.UiView as TreeView;
				if ( null != treeView )
				{
					TreeViewSettings viewSettings = treeView.ViewSettings;
					if ( null != viewSettings )
						return viewSettings;
				}

				if ( null == _defaultSettings )
					_defaultSettings = new TreeViewSettings( );

				return _defaultSettings;
			}
		}

				#endregion // ViewSettings

			#endregion // Public Properties

		#endregion // Properties
	}

	#endregion // TreeReportView
}
