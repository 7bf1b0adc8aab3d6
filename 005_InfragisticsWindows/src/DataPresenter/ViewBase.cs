/*
 * Base of the views a data presenter shows its records with (grid, card, carousel, tree and the
 * report views). A view answers the presenter's capability questions, names the panel type that
 * lays out the records and creates the template generator of each field layout. When its state
 * changes it raises ViewStateChanged; the presenter's EventProxy hands that on to
 * DataPresenterBase.OnCurrentViewStateChanged while the view is current.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	#region ViewBase Class

	/// <summary>
	/// Abstract base class for the views used by a <see cref="DataPresenterBase"/>.
	/// </summary>
	public abstract class ViewBase : DependencyObject
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ViewBase"/>.
		/// </summary>
		protected ViewBase()
		{
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised when a change of the view needs the presenter to measure, arrange, render or rebuild its field layouts again.
		/// </summary>
		internal event EventHandler<ViewStateChangedEventArgs> ViewStateChanged;

		#endregion //Events

		#region Properties

		#region AutoFitToRecord

		/// <summary>
		/// Indicates whether records auto-fit within their container (see <see cref="RecordPresenterContainerType"/>) instead of the scroll area.
		/// </summary>
		protected internal virtual bool AutoFitToRecord
		{
			get { return false; }
		}

		#endregion //AutoFitToRecord

		#region CellPresentation

		/// <summary>
		/// Indicates how the view presents cells.
		/// </summary>
		protected internal abstract CellPresentation CellPresentation { get; }

		#endregion //CellPresentation

		#region DefaultAutoArrangeCells

		/// <summary>
		/// Returns the default <see cref="AutoArrangeCells"/> for the view; Default lets the field layout decide from the logical orientation.
		/// </summary>
		protected internal virtual AutoArrangeCells DefaultAutoArrangeCells
		{
			get { return AutoArrangeCells.Default; }
		}

		#endregion //DefaultAutoArrangeCells

		#region DefaultAutoFit

		/// <summary>
		/// Returns whether fields auto-fit when the presenter's AutoFit is not set.
		/// </summary>
		protected internal virtual bool DefaultAutoFit
		{
			get { return false; }
		}

		#endregion //DefaultAutoFit

		#region DefaultCellClickAction

		/// <summary>
		/// Returns the view's default cell click action; Default leaves it to the field layout.
		/// </summary>
		protected internal virtual CellClickAction DefaultCellClickAction
		{
			get { return CellClickAction.Default; }
		}

		#endregion //DefaultCellClickAction

		#region DefaultCellContentAlignment

		/// <summary>
		/// Returns the view's default cell content alignment; Default leaves it to the template generator.
		/// </summary>
		protected internal virtual CellContentAlignment DefaultCellContentAlignment
		{
			get { return CellContentAlignment.Default; }
		}

		#endregion //DefaultCellContentAlignment

		#region DefaultDataRecordSizingMode

		/// <summary>
		/// Returns the view's default data record sizing mode; Default leaves it to the field layout.
		/// </summary>
		protected internal virtual DataRecordSizingMode DefaultDataRecordSizingMode
		{
			get { return DataRecordSizingMode.Default; }
		}

		#endregion //DefaultDataRecordSizingMode

		#region DefaultLabelClickAction

		/// <summary>
		/// Returns the view's default label click action; Default leaves it to the field layout.
		/// </summary>
		protected internal virtual LabelClickAction DefaultLabelClickAction
		{
			get { return LabelClickAction.Default; }
		}

		#endregion //DefaultLabelClickAction

		#region DefaultLabelLocation

		/// <summary>
		/// Returns the view's default label location; Default leaves it to the template generator.
		/// </summary>
		protected internal virtual LabelLocation DefaultLabelLocation
		{
			get { return LabelLocation.Default; }
		}

		#endregion //DefaultLabelLocation

		#region DefaultShouldCollapseCards

		/// <summary>
		/// Returns whether cards are collapsed by default.
		/// </summary>
		protected internal virtual bool DefaultShouldCollapseCards
		{
			get { return false; }
		}

		#endregion //DefaultShouldCollapseCards

		#region HasLogicalOrientation

		/// <summary>
		/// Indicates if the view has a notion of a logical orientation (see <see cref="LogicalOrientation"/>).
		/// </summary>
		protected internal virtual bool HasLogicalOrientation
		{
			get { return false; }
		}

		#endregion //HasLogicalOrientation

		#region HorizontalScrollBarVisibility

		/// <summary>
		/// Returns the visibility of the horizontal scroll bar of the record area.
		/// </summary>
		protected internal virtual ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get { return ScrollBarVisibility.Auto; }
		}

		#endregion //HorizontalScrollBarVisibility

		#region IndentLabelsForNestedFields

		/// <summary>
		/// Indicates whether labels are indented by the nesting depth of their field.
		/// </summary>
		protected internal virtual bool IndentLabelsForNestedFields
		{
			get { return false; }
		}

		#endregion //IndentLabelsForNestedFields

		#region InterRecordSpacingX

		/// <summary>
		/// Returns the horizontal space between records.
		/// </summary>
		protected internal virtual double InterRecordSpacingX
		{
			get { return 0; }
		}

		#endregion //InterRecordSpacingX

		#region InterRecordSpacingY

		/// <summary>
		/// Returns the vertical space between records.
		/// </summary>
		protected internal virtual double InterRecordSpacingY
		{
			get { return 0; }
		}

		#endregion //InterRecordSpacingY

		#region IsAutoFitHeightSupported

		/// <summary>
		/// Indicates whether fields can be auto-fitted in height.
		/// </summary>
		protected internal virtual bool IsAutoFitHeightSupported
		{
			get { return true; }
		}

		#endregion //IsAutoFitHeightSupported

		#region IsAutoFitWidthSupported

		/// <summary>
		/// Indicates whether fields can be auto-fitted in width.
		/// </summary>
		protected internal virtual bool IsAutoFitWidthSupported
		{
			get { return true; }
		}

		#endregion //IsAutoFitWidthSupported

		#region IsChildRecordsDisplayOrderSupported

		/// <summary>
		/// Indicates whether the view supports showing child records before their parent.
		/// </summary>
		protected internal virtual bool IsChildRecordsDisplayOrderSupported
		{
			get { return false; }
		}

		#endregion //IsChildRecordsDisplayOrderSupported

		#region IsCrossLevelSelectionSupported

		/// <summary>
		/// Indicates whether records and cells of different levels can be selected together.
		/// </summary>
		protected internal virtual bool IsCrossLevelSelectionSupported
		{
			get { return false; }
		}

		#endregion //IsCrossLevelSelectionSupported

		#region IsEmptyCellCollapsingSupported

		/// <summary>
		/// Indicates whether empty cells can be collapsed.
		/// </summary>
		protected internal virtual bool IsEmptyCellCollapsingSupported
		{
			get { return false; }
		}

		#endregion //IsEmptyCellCollapsingSupported

		#region IsFilterRecordSupported

		/// <summary>
		/// Indicates whether the view shows filter records.
		/// </summary>
		protected internal virtual bool IsFilterRecordSupported
		{
			get { return false; }
		}

		#endregion //IsFilterRecordSupported

		#region IsFixedFieldsSupported

		/// <summary>
		/// Indicates whether fields can be fixed.
		/// </summary>
		protected internal virtual bool IsFixedFieldsSupported
		{
			get { return false; }
		}

		#endregion //IsFixedFieldsSupported

		#region IsFixedRecordsSupported

		/// <summary>
		/// Indicates whether records can be fixed.
		/// </summary>
		protected internal virtual bool IsFixedRecordsSupported
		{
			get { return false; }
		}

		#endregion //IsFixedRecordsSupported

		#region IsForExport

		/// <summary>
		/// True while the view is used by a presenter that exports its records.
		/// </summary>
		internal bool IsForExport
		{
			get;
			set;
		}

		#endregion //IsForExport

		#region IsGroupBySupported

		/// <summary>
		/// Indicates whether records can be grouped.
		/// </summary>
		protected internal virtual bool IsGroupBySupported
		{
			get { return false; }
		}

		#endregion //IsGroupBySupported

		#region IsLogicalFieldHeightResizingAllowed

		/// <summary>
		/// Indicates whether the user can resize the logical height of fields.
		/// </summary>
		protected internal virtual bool IsLogicalFieldHeightResizingAllowed
		{
			get { return true; }
		}

		#endregion //IsLogicalFieldHeightResizingAllowed

		#region IsLogicalFieldWidthResizingAllowed

		/// <summary>
		/// Indicates whether the user can resize the logical width of fields.
		/// </summary>
		protected internal virtual bool IsLogicalFieldWidthResizingAllowed
		{
			get { return true; }
		}

		#endregion //IsLogicalFieldWidthResizingAllowed

		#region IsNestedPanelsSupported

		/// <summary>
		/// Indicates whether child records are shown in panels nested within their parent's presenter.
		/// </summary>
		protected internal virtual bool IsNestedPanelsSupported
		{
			get { return false; }
		}

		#endregion //IsNestedPanelsSupported

		#region IsPanningModeSupported

		/// <summary>
		/// Indicates whether the view supports panning.
		/// </summary>
		protected internal virtual bool IsPanningModeSupported
		{
			get { return false; }
		}

		#endregion //IsPanningModeSupported

		#region IsSummaryRecordSupported

		/// <summary>
		/// Indicates whether summary records are shown.
		/// </summary>
		protected internal virtual bool IsSummaryRecordSupported
		{
			get { return false; }
		}

		#endregion //IsSummaryRecordSupported

		#region IsTreeView

		/// <summary>
		/// True for views that show the records as a tree.
		/// </summary>
		internal virtual bool IsTreeView
		{
			get { return false; }
		}

		#endregion //IsTreeView

		#region ItemsPanelType

		/// <summary>
		/// Returns the type of the panel that lays out the records; it must derive from <see cref="Panel"/>.
		/// </summary>
		protected internal abstract Type ItemsPanelType { get; }

		#endregion //ItemsPanelType

		#region LogicalOrientation

		/// <summary>
		/// Returns the direction in which the records are laid out.
		/// </summary>
		/// <seealso cref="HasLogicalOrientation"/>
		protected internal virtual Orientation LogicalOrientation
		{
			get { return Orientation.Vertical; }
		}

		#endregion //LogicalOrientation

		#region RecordPresenterContainerType

		/// <summary>
		/// Returns the type of the element a record auto-fits to when <see cref="AutoFitToRecord"/> is true.
		/// </summary>
		protected internal virtual Type RecordPresenterContainerType
		{
			get { return null; }
		}

		#endregion //RecordPresenterContainerType

		#region SupportedDataDisplayMode

		/// <summary>
		/// Returns how the view shows hierarchical data.
		/// </summary>
		protected internal virtual DataDisplayMode SupportedDataDisplayMode
		{
			get { return DataDisplayMode.Hierarchical; }
		}

		#endregion //SupportedDataDisplayMode

		#region VerticalScrollBarVisibility

		/// <summary>
		/// Returns the visibility of the vertical scroll bar of the record area.
		/// </summary>
		protected internal virtual ScrollBarVisibility VerticalScrollBarVisibility
		{
			get { return ScrollBarVisibility.Auto; }
		}

		#endregion //VerticalScrollBarVisibility

		#endregion //Properties

		#region Methods

		#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns a new generator of the templates of the records of the field layout.
		/// </summary>
		protected internal abstract FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout);

		#endregion //GetFieldLayoutTemplateGenerator

		#region GetFixedFieldInfo

		/// <summary>
		/// Returns the information that keeps fixed fields in place for the record presenter, or null.
		/// </summary>
		internal virtual FixedFieldInfo GetFixedFieldInfo(RecordPresenter recordPresenter)
		{
			return null;
		}

		#endregion //GetFixedFieldInfo

		#region OnViewSettingsPropertyChanged

		/// <summary>
		/// Called by the views when a property of their settings changed: an orientation or tree field change rebuilds the field layouts, any other change measures again.
		/// </summary>
		internal void OnViewSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			string name = e.PropertyName;

			this.RaiseViewStateChanged(name == "Orientation" || name == "TreeFieldName"
				? ViewStateChangedAction.InvalidateFieldLayouts
				: ViewStateChangedAction.InvalidateMeasure);
		}

		/// <summary>
		/// Called by the views when their settings object is replaced: the old one is unhooked, the new one hooked and the field layouts rebuilt.
		/// </summary>
		internal static void OnViewSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ViewBase view = (ViewBase)d;
			System.ComponentModel.INotifyPropertyChanged oldSettings = e.OldValue as System.ComponentModel.INotifyPropertyChanged;
			System.ComponentModel.INotifyPropertyChanged newSettings = e.NewValue as System.ComponentModel.INotifyPropertyChanged;

			if (oldSettings != null)
				oldSettings.PropertyChanged -= view.OnViewSettingsPropertyChanged;

			if (newSettings != null)
				newSettings.PropertyChanged += view.OnViewSettingsPropertyChanged;

			view.RaiseViewStateChanged(ViewStateChangedAction.InvalidateFieldLayouts);
		}

		#endregion //OnViewSettingsPropertyChanged

		#region RaiseViewStateChanged

		/// <summary>
		/// Raises <see cref="ViewStateChanged"/> with the action.
		/// </summary>
		internal void RaiseViewStateChanged(ViewStateChangedAction action)
		{
			EventHandler<ViewStateChangedEventArgs> handler = this.ViewStateChanged;

			if (handler != null)
				handler(this, new ViewStateChangedEventArgs(action));
		}

		#endregion //RaiseViewStateChanged

		#region SetBinding

		/// <summary>
		/// Binds a property of the view.
		/// </summary>
		public BindingExpressionBase SetBinding(DependencyProperty dp, BindingBase binding)
		{
			return BindingOperations.SetBinding(this, dp, binding);
		}

		#endregion //SetBinding

		#endregion //Methods

		#region EventProxy Class

		/// <summary>
		/// Hands the view's state changes on to the data presenter that uses it, until disposed.
		/// </summary>
		internal class EventProxy : IDisposable
		{
			private ViewBase _view;
			private DataPresenterBase _dataPresenter;

			internal EventProxy(ViewBase view, DataPresenterBase dataPresenter)
			{
				_view = view;
				_dataPresenter = dataPresenter;
				_view.ViewStateChanged += _dataPresenter.OnCurrentViewStateChanged;
			}

			/// <summary>
			/// Stops handing on the view's state changes.
			/// </summary>
			public void Dispose()
			{
				if (_view != null)
				{
					_view.ViewStateChanged -= _dataPresenter.OnCurrentViewStateChanged;
					_view = null;
					_dataPresenter = null;
				}
			}
		}

		#endregion //EventProxy Class
	}

	#endregion //ViewBase Class
}
