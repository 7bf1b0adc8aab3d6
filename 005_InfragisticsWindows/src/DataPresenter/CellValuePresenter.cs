using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays the value of one <see cref="Infragistics.Windows.DataPresenter.Cell"/>: the <see cref="Field"/> of the element
	/// in the <see cref="DataRecord"/> it inherits as its data context.
	/// </summary>
	/// <remarks>
	/// <p class="body">The element's content is the cell's display text (see <see cref="DataRecord.GetCellText"/>); in
	/// edit mode it is the <see cref="Editor"/> the field resolves. A template may host a <see cref="ValueEditor"/> too.</p>
	/// </remarks>
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "FieldSelected")]
	[TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
	[TemplateVisualState(GroupName = "ActiveStates", Name = "Active")]
	[TemplateVisualState(GroupName = "ActiveStates", Name = "Inactive")]
	[DesignTimeVisible(false)]
	public class CellValuePresenter : DataItemPresenter, ISelectableElement, IResizableElement, IWeakEventListener
	{
		#region Private Members

		private DataRecord _record;
		private DataRecord _listenedRecord;
		private Cell _cell;
		private CellStyleSelectorHelper _styleSelectorHelper;
		private bool _hasVisualStateGroups;

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Dependency Properties

		#region IsFieldSelected

		/// <summary>
		/// Identifies the <see cref="IsFieldSelected"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsFieldSelectedProperty = DependencyProperty.Register("IsFieldSelected",
			typeof(bool), typeof(CellValuePresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnVisualStatePropertyChanged)));

		#endregion //IsFieldSelected

		#region IsRecordSelected

		internal static readonly DependencyPropertyKey IsRecordSelectedPropertyKey =
			DependencyProperty.RegisterReadOnly("IsRecordSelected", typeof(bool), typeof(CellValuePresenter),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsRecordSelected"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsRecordSelectedProperty = IsRecordSelectedPropertyKey.DependencyProperty;

		#endregion //IsRecordSelected

		#region IsSelected

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
			typeof(bool), typeof(CellValuePresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnVisualStatePropertyChanged)));

		private static void OnVisualStatePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((CellValuePresenter)target).UpdateVisualStates(true);
		}

		#endregion //IsSelected

		#endregion //Dependency Properties

		#region Constructor

		static CellValuePresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CellValuePresenter), new FrameworkPropertyMetadata(typeof(CellValuePresenter)));
			FrameworkElement.DataContextProperty.OverrideMetadata(typeof(CellValuePresenter),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataContextChanged)));

			// a cell of the scrollable area doesn't show over the fixed fields
			UIElement.ClipProperty.OverrideMetadata(typeof(CellValuePresenter), new FrameworkPropertyMetadata(null, new CoerceValueCallback(VirtualizingDataRecordCellPanel.CoerceCellClip)));
		}

		/// <summary>
		/// Initializes a new <see cref="CellValuePresenter"/>
		/// </summary>
		public CellValuePresenter()
		{
			_styleSelectorHelper = new CellStyleSelectorHelper(this);

			// without a template from a style the built-in one shows the value
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());
		}

		private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CellValuePresenter cvp = (CellValuePresenter)target;

			cvp._record = e.NewValue as DataRecord;
			cvp.InitializeCell();
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate

		/// <summary>
		/// Invoked when the template has been applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.AddDefaultVisualStates();
			_hasVisualStateGroups = VisualStateUtilities.GetHasVisualStateGroups(this);
			this.UpdateVisualStates(false);
		}

		#endregion //OnApplyTemplate

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="CellValuePresenterAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CellValuePresenterAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#region OnFieldChanged

		/// <summary>
		/// Invoked when the <see cref="DataItemPresenter.Field"/> changes.
		/// </summary>
		protected override void OnFieldChanged(Field oldField, Field newField)
		{
			base.OnFieldChanged(oldField, newField);

			if (null == newField)
				BindingOperations.ClearBinding(this, IsFieldSelectedProperty);
			else
				this.SetBinding(IsFieldSelectedProperty, Utilities.CreateBindingObject(Field.IsSelectedProperty, BindingMode.OneWay, newField));

			this.InitializeCell();
		}

		#endregion //OnFieldChanged

		#region ToString

		/// <summary>
		/// Returns the type name, the field and the display text.
		/// </summary>
		public override string ToString()
		{
			return "CellValuePresenter: " + (null != this.Field ? this.Field.ToString() + ", " : string.Empty) + this.Content;
		}

		#endregion //ToString

		#endregion //Base class overrides

		#region Properties

		#region Public Properties

		#region Cell

		/// <summary>
		/// Returns the <see cref="Infragistics.Windows.DataPresenter.Cell"/> of the field in the record, or null.
		/// </summary>
		public Cell Cell
		{
			get { return _cell; }
		}

		#endregion //Cell

		#region Editor

		/// <summary>
		/// Returns the <see cref="ValueEditor"/> hosted in edit mode or else the one the template hosts, or null.
		/// </summary>
		public ValueEditor Editor
		{
			get { return _hostedEditor ?? Utilities.GetDescendantFromType(this, typeof(ValueEditor), true) as ValueEditor; }
		}

		#endregion //Editor

		#region IsFieldSelected

		/// <summary>
		/// Returns true when the <see cref="DataItemPresenter.Field"/> is selected.
		/// </summary>
		public bool IsFieldSelected
		{
			get { return (bool)this.GetValue(IsFieldSelectedProperty); }
		}

		#endregion //IsFieldSelected

		#region IsInEditMode

		/// <summary>
		/// Returns true while the cell is edited in this element.
		/// </summary>
		public bool IsInEditMode
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;

				return null != dp && dp.EditHelper.CellValuePresenter == this;
			}
		}

		#endregion //IsInEditMode

		#region IsRecordSelected

		/// <summary>
		/// Returns true when the record is selected.
		/// </summary>
		public bool IsRecordSelected
		{
			get { return (bool)this.GetValue(IsRecordSelectedProperty); }
		}

		#endregion //IsRecordSelected

		#region IsSelected

		/// <summary>
		/// Returns or sets whether the cell is shown as selected.
		/// </summary>
		public bool IsSelected
		{
			get { return (bool)this.GetValue(IsSelectedProperty); }
			set { this.SetValue(IsSelectedProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsSelected

		#region Record

		/// <summary>
		/// Returns the <see cref="DataRecord"/> of the cell (the element's data context).
		/// </summary>
		public DataRecord Record
		{
			get { return _record; }
		}

		#endregion //Record

		#endregion //Public Properties

		#region Internal Properties

		#region AcceptsArrowKeysInEditMode

		/// <summary>
		/// Returns true when the editor uses the arrow keys while editing (so they don't navigate between cells).
		/// </summary>
		internal bool AcceptsArrowKeysInEditMode
		{
			get
			{
				ValueEditor editor = this.Editor;

				return null != editor && true.Equals(editor.GetValue(ValueEditor.AcceptsArrowKeysInEditModeProperty));
			}
		}

		#endregion //AcceptsArrowKeysInEditMode

		#region DataPresenter

		internal DataPresenterBase DataPresenter
		{
			get
			{
				Field field = this.Field;

				if (null != field && null != field.DataPresenter)
					return field.DataPresenter;

				return null != _record && null != _record.ParentCollection ? _record.DataPresenter : null;
			}
		}

		#endregion //DataPresenter

		#region IsWithinRecord

		/// <summary>
		/// Returns true when the element is part of a record's element (not e.g. of a merged cell).
		/// </summary>
		internal bool IsWithinRecord
		{
			get { return null != Utilities.GetAncestorFromType(this, typeof(RecordPresenter), true); }
		}

		#endregion //IsWithinRecord

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region FromCell

		/// <summary>
		/// Returns the element displaying the cell, or null.
		/// </summary>
		public static CellValuePresenter FromCell(Cell cell)
		{
			return null != cell ? cell.AssociatedCellValuePresenter : null;
		}

		#endregion //FromCell

		#region FromRecordAndField

		/// <summary>
		/// Returns the element displaying the field in the element of the record, or null.
		/// </summary>
		public static CellValuePresenter FromRecordAndField(DataRecord record, Field field)
		{
			RecordPresenter rp = RecordPresenter.FromRecord(record);

			if (null == rp || null == field)
				return null;

			return Utilities.GetDescendantFromType<CellValuePresenter>(rp, true,
				cvp => cvp.Field == field && cvp.Record == record, typeof(RecordPresenter));
		}

		#endregion //FromRecordAndField

		#endregion //Public Methods

		#region Internal Methods

		#region FocusIfAppropriate

		/// <summary>
		/// Moves the keyboard focus to the element (or to its editor when <paramref name="focusElement"/> is false) when
		/// the focus is within the data presenter.
		/// </summary>
		internal void FocusIfAppropriate(bool focusElement)
		{
			DataPresenterBase dp = this.DataPresenter;

			if (null == dp || !this.IsVisible || !dp.IsKeyboardFocusWithin)
				return;

			if (focusElement)
			{
				if (!this.IsKeyboardFocusWithin)
					this.Focus();
			}
			else
			{
				ValueEditor editor = this.Editor;

				if (null != editor && !editor.IsKeyboardFocusWithin)
					editor.Focus();
			}
		}

		#endregion //FocusIfAppropriate

		#region GetDisplayText

		/// <summary>
		/// Returns the text the element shows for the cell's value.
		/// </summary>
		internal virtual string GetDisplayText()
		{
			return _record.GetCellText(this.Field);
		}

		#endregion //GetDisplayText

		#region StartEditMode

		/// <summary>
		/// Starts editing the cell in this element; returns false when the cell may not be edited or the edit was not started.
		/// </summary>
		internal bool StartEditMode()
		{
			DataPresenterBase dp = this.DataPresenter;
			Cell cell = this.Cell;

			if (null == dp || null == cell || !this.IsWithinRecord || !cell.IsEditingAllowed)
				return false;

			if (this.IsInEditMode)
				return true;

			return dp.EditHelper.StartEditMode(this);
		}

		#endregion //StartEditMode

		#region SynchWithMergedCellState

		/// <summary>
		/// Shows the selection state of the merged cell the element is part of.
		/// </summary>
		internal void SynchWithMergedCellState(MergedCellPresenter mergedCell)
		{
			this.SetValue(IsSelectedProperty, mergedCell.GetValue(MergedCellPresenter.IsSelectedProperty));
			this.SetValue(IsFieldSelectedProperty, mergedCell.GetValue(MergedCellPresenter.IsFieldSelectedProperty));
			this.SetValue(IsRecordSelectedPropertyKey, mergedCell.GetValue(MergedCellPresenter.IsRecordSelectedProperty));
		}

		#endregion //SynchWithMergedCellState

		#endregion //Internal Methods

		#region Private Methods

		#region AddDefaultVisualStates

		/// <summary>
		/// Gives a template without visual states (e.g. the built-in one) the looks of the states UpdateVisualStates
		/// goes to: a selected cell (or a cell of a selected field) is highlighted, the active cell is framed.
		/// </summary>
		private void AddDefaultVisualStates()
		{
			FrameworkElement root = VisualTreeHelper.GetChildrenCount(this) > 0 ? VisualTreeHelper.GetChild(this, 0) as FrameworkElement : null;

			if (null == root || VisualStateManager.GetVisualStateGroups(root).Count > 0)
				return;

			GridUtilities.AddVisualStateGroup(root, "SelectionStates", "Selected", "Unselected", this,
				BackgroundProperty, SystemColors.HighlightBrush, ForegroundProperty, SystemColors.HighlightTextBrush);
			GridUtilities.AddVisualStateGroup(root, "ActiveStates", "Active", "Inactive", this, BorderBrushProperty, SystemColors.ControlTextBrush);
		}

		#endregion //AddDefaultVisualStates

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: the cell's text in a border showing the element's Background and BorderBrush.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
				content.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

				FrameworkElementFactory border = GridUtilities.CreateTemplatedBorder();
				border.AppendChild(content);

				ControlTemplate template = new ControlTemplate(typeof(CellValuePresenter));
				template.VisualTree = border;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region InitializeCell

		/// <summary>
		/// Takes the cell of the field in the record and shows its value.
		/// </summary>
		private void InitializeCell()
		{
			Field field = this.Field;
			DataRecord record = _record;
			Cell cell = null != field && null != record && field.Owner == record.FieldLayout ? record.Cells[field] : null;

			if (record != _listenedRecord)
			{
				if (null != _listenedRecord)
					PropertyChangedEventManager.RemoveListener(_listenedRecord, this, "IsSelected");

				_listenedRecord = record;

				if (null != record)
					PropertyChangedEventManager.AddListener(record, this, "IsSelected");
			}

			if (cell != _cell)
			{
				if (null != _cell)
					PropertyChangedEventManager.RemoveListener(_cell, this, string.Empty);

				_cell = cell;

				if (null != cell)
					PropertyChangedEventManager.AddListener(cell, this, string.Empty);
			}

			this.RefreshValue();
			this.SetValue(IsSelectedProperty, KnownBoxes.FromValue(null != cell && cell.IsSelected));
			this.SetValue(IsRecordSelectedPropertyKey, KnownBoxes.FromValue(null != record && record.IsSelected));
			_styleSelectorHelper.InvalidateStyle();

			if (null != cell)
			{
				DataPresenterBase dp = this.DataPresenter;

				if (null != dp)
					dp.RaiseInitializeCellValuePresenter(new Infragistics.Windows.DataPresenter.Events.InitializeCellValuePresenterEventArgs());
			}
		}

		#endregion //InitializeCell

		#region RefreshValue

		private void RefreshValue()
		{
			if (null != _hostedEditor)
				return;

			if (null == _cell)
				this.ClearValue(ContentProperty);
			else
				this.Content = this.GetDisplayText();
		}

		#endregion //RefreshValue

		#region UpdateVisualStates

		private void UpdateVisualStates(bool useTransitions)
		{
			if (!_hasVisualStateGroups)
				return;

			if (this.IsSelected)
				VisualStateManager.GoToState(this, "Selected", useTransitions);
			else if (this.IsFieldSelected)
				VisualStateUtilities.GoToState(this, useTransitions, "FieldSelected", "Selected");
			else
				VisualStateManager.GoToState(this, "Unselected", useTransitions);

			VisualStateManager.GoToState(this, null != _cell && _cell.IsActive ? "Active" : "Inactive", useTransitions);
		}

		#endregion //UpdateVisualStates

		#endregion //Private Methods

		#endregion //Methods

		#region Editor hosting

		private ValueEditor _hostedEditor;

		/// <summary>
		/// Shows the editor the field resolves (<see cref="Field.EditorTypeResolved"/>; a text editor when that is no editor
		/// type) in place of the cell's text until <see cref="RemoveEditor"/>: with the field's editor style and settings and the
		/// cell's value as a value of the type the cell is edited as.
		/// </summary>
		internal ValueEditor HostEditor()
		{
			Field field = this.Field;
			Type editorType = field.EditorTypeResolved;
			ValueEditor editor = null != editorType && typeof(ValueEditor).IsAssignableFrom(editorType) && !editorType.IsAbstract
				? (ValueEditor)Activator.CreateInstance(editorType)
				: new XamTextEditor();
			Style style = field.EditorStyleResolved;

			if (null != style && (null == style.TargetType || style.TargetType.IsInstanceOfType(editor)))
				editor.Style = style;

			field.SynchronizeEditorProperty(null, editor, this is FilterCellValuePresenter);
			editor.ValueType = _cell.EditAsTypeResolved;
			editor.Value = _cell is FilterCell ? _cell.Value : _record.GetCellValue(field, CellValueType.EditAsType);

			_hostedEditor = editor;
			this.Content = editor;

			// the editor gets its template and joins the tree now, so that it can take the focus at once
			this.UpdateLayout();

			return editor;
		}

		/// <summary>
		/// Takes the hosted editor out, moving the keyboard focus from it to the element, and shows the cell's text again.
		/// </summary>
		internal void RemoveEditor()
		{
			ValueEditor editor = _hostedEditor;

			if (null == editor)
				return;

			if (editor.IsKeyboardFocusWithin)
				this.Focus();

			_hostedEditor = null;
			this.RefreshValue();
		}

		/// <summary>
		/// A double click on the active cell, outside an editor, starts its edit mode as F2 does.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
		{
			base.OnMouseDoubleClick(e);

			DataPresenterBase dp = this.DataPresenter;

			if (!e.Handled && e.ChangedButton == MouseButton.Left && null == _hostedEditor && null != dp && null != _cell && _cell.IsActive)
				e.Handled = dp.ExecuteCommand(DataPresenterCommands.StartEditMode);
		}

		#endregion //Editor hosting

		#region CellStyleSelectorHelper

		private class CellStyleSelectorHelper : StyleSelectorHelperBase
		{
			private CellValuePresenter _cvp;

			internal CellStyleSelectorHelper(CellValuePresenter cvp) : base(cvp)
			{
				_cvp = cvp;
			}

			public override Style Style
			{
				get
				{
					DataPresenterBase dp = _cvp.DataPresenter;

					return null != dp && null != _cvp.Field ? dp.InternalCellValuePresenterStyleSelector.SelectStyle(_cvp, _cvp) : null;
				}
			}
		}

		#endregion //CellStyleSelectorHelper

		#region ISelectableElement Members

		ISelectableItem ISelectableElement.SelectableItem
		{
			get { return _cell; }
		}

		#endregion //ISelectableElement Members

		#region IResizableElement Members

		object IResizableElement.ResizeContext
		{
			get { return this.Field; }
		}

		#endregion //IResizableElement Members

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType != typeof(PropertyChangedEventManager))
				return false;

			string propertyName = ((PropertyChangedEventArgs)e).PropertyName;

			if (sender == _cell)
			{
				switch (propertyName)
				{
					case "Value":
						this.RefreshValue();
						break;
					case "IsSelected":
						this.SetValue(IsSelectedProperty, KnownBoxes.FromValue(_cell.IsSelected));
						break;
					case "IsActive":
						this.UpdateVisualStates(true);
						break;
				}
			}
			else if (sender == _listenedRecord && propertyName == "IsSelected")
			{
				this.SetValue(IsRecordSelectedPropertyKey, KnownBoxes.FromValue(_record.IsSelected));
			}

			return true;
		}

		#endregion //IWeakEventListener Members
	}
}
