using System;
using System.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.DataPresenter.Events
{
	#region FieldChooserOpeningEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldChooserOpening"/> event, raised before the field chooser window is shown; setting Cancel keeps it hidden.
	/// </summary>
	public class FieldChooserOpeningEventArgs : CancelableRoutedEventArgs
	{
		private ToolWindow _toolWindow;
		private FieldChooser _fieldChooser;

		/// <summary>
		/// Initializes a new <see cref="FieldChooserOpeningEventArgs"/>.
		/// </summary>
		public FieldChooserOpeningEventArgs(ToolWindow toolWindow, FieldChooser fieldChooser)
		{
			this._toolWindow = toolWindow;
			this._fieldChooser = fieldChooser;
		}

		/// <summary>
		/// Returns the tool window that hosts the field chooser.
		/// </summary>
		public ToolWindow ToolWindow
		{
			get { return this._toolWindow; }
		}

		/// <summary>
		/// Returns the field chooser about to be shown.
		/// </summary>
		public FieldChooser FieldChooser
		{
			get { return this._fieldChooser; }
		}
	}

	#endregion //FieldChooserOpeningEventArgs

	#region FieldGroupCollapsedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldGroupCollapsed"/> event, raised after a field group collapsed.
	/// </summary>
	public class FieldGroupCollapsedEventArgs : RoutedEventArgs
	{
		private FieldGroup _fieldGroup;

		/// <summary>
		/// Initializes a new <see cref="FieldGroupCollapsedEventArgs"/>.
		/// </summary>
		public FieldGroupCollapsedEventArgs(FieldGroup fieldGroup)
		{
			this._fieldGroup = fieldGroup;
		}

		/// <summary>
		/// Returns the field group that collapsed.
		/// </summary>
		public FieldGroup FieldGroup
		{
			get { return this._fieldGroup; }
		}
	}

	#endregion //FieldGroupCollapsedEventArgs

	#region FieldGroupExpandedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldGroupExpanded"/> event, raised after a field group expanded.
	/// </summary>
	public class FieldGroupExpandedEventArgs : RoutedEventArgs
	{
		private FieldGroup _fieldGroup;

		/// <summary>
		/// Initializes a new <see cref="FieldGroupExpandedEventArgs"/>.
		/// </summary>
		public FieldGroupExpandedEventArgs(FieldGroup fieldGroup)
		{
			this._fieldGroup = fieldGroup;
		}

		/// <summary>
		/// Returns the field group that expanded.
		/// </summary>
		public FieldGroup FieldGroup
		{
			get { return this._fieldGroup; }
		}
	}

	#endregion //FieldGroupExpandedEventArgs

	#region FieldLayoutInitializingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldLayoutInitializing"/> event, raised before a field layout is initialized.
	/// </summary>
	public class FieldLayoutInitializingEventArgs : RoutedEventArgs
	{
		private FieldLayout _fieldLayout;

		/// <summary>
		/// Initializes a new <see cref="FieldLayoutInitializingEventArgs"/>.
		/// </summary>
		public FieldLayoutInitializingEventArgs(FieldLayout fieldLayout)
		{
			this._fieldLayout = fieldLayout;
		}

		/// <summary>
		/// Returns the field layout being initialized.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
		}
	}

	#endregion //FieldLayoutInitializingEventArgs

	#region FieldLayoutInitializedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldLayoutInitialized"/> event, raised after a field layout was initialized.
	/// </summary>
	public class FieldLayoutInitializedEventArgs : RoutedEventArgs
	{
		private FieldLayout _fieldLayout;

		/// <summary>
		/// Initializes a new <see cref="FieldLayoutInitializedEventArgs"/>.
		/// </summary>
		public FieldLayoutInitializedEventArgs(FieldLayout fieldLayout)
		{
			this._fieldLayout = fieldLayout;
		}

		/// <summary>
		/// Returns the field layout that was initialized.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
		}
	}

	#endregion //FieldLayoutInitializedEventArgs

	#region FieldPositionChangingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldPositionChanging"/> event, raised before a field is moved, hidden, displayed, fixed or unfixed; setting Cancel keeps its position.
	/// </summary>
	public class FieldPositionChangingEventArgs : CancelableRoutedEventArgs
	{
		private FieldItem _field;
		private FieldPositionChangeReason _changeReason;

		/// <summary>
		/// Initializes a new <see cref="FieldPositionChangingEventArgs"/>.
		/// </summary>
		public FieldPositionChangingEventArgs(FieldItem field, FieldPositionChangeReason changeReason)
		{
			this._field = field;
			this._changeReason = changeReason;
		}

		/// <summary>
		/// Returns the field whose position is changing.
		/// </summary>
		public FieldItem Field
		{
			get { return this._field; }
		}

		/// <summary>
		/// Returns why the position is changing.
		/// </summary>
		public FieldPositionChangeReason ChangeReason
		{
			get { return this._changeReason; }
		}
	}

	#endregion //FieldPositionChangingEventArgs

	#region FieldPositionChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.FieldPositionChanged"/> event, raised after a field's position changed.
	/// </summary>
	public class FieldPositionChangedEventArgs : RoutedEventArgs
	{
		private FieldItem _field;
		private FieldPositionChangeReason _changeReason;

		/// <summary>
		/// Initializes a new <see cref="FieldPositionChangedEventArgs"/>.
		/// </summary>
		public FieldPositionChangedEventArgs(FieldItem field, FieldPositionChangeReason changeReason)
		{
			this._field = field;
			this._changeReason = changeReason;
		}

		/// <summary>
		/// Returns the field whose position changed.
		/// </summary>
		public FieldItem Field
		{
			get { return this._field; }
		}

		/// <summary>
		/// Returns why the position changed.
		/// </summary>
		public FieldPositionChangeReason ChangeReason
		{
			get { return this._changeReason; }
		}
	}

	#endregion //FieldPositionChangedEventArgs

	#region GroupingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.Grouping"/> event, raised before records are grouped by a field; setting Cancel keeps the grouping.
	/// </summary>
	public class GroupingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //GroupingEventArgs

	#region GroupedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.Grouped"/> event, raised after records were grouped.
	/// </summary>
	public class GroupedEventArgs : RoutedEventArgs
	{
	}

	#endregion //GroupedEventArgs

	#region SortingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.Sorting"/> event, raised before records are sorted by a field; setting Cancel keeps the sort order.
	/// </summary>
	public class SortingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //SortingEventArgs

	#region SortedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.Sorted"/> event, raised after records were sorted.
	/// </summary>
	public class SortedEventArgs : RoutedEventArgs
	{
	}

	#endregion //SortedEventArgs
}
