using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A record that represents one data item of the data source.
	/// </summary>
	/// <remarks>
	/// <p class="body">The cell values are read from and written to the <see cref="DataItem"/> through the field's 
	/// property descriptor (fields bound by name), through its <see cref="Field.AlternateBinding"/>, or, for unbound fields 
	/// that no source property backs, through the cell which keeps the value. The child records are one 
	/// <see cref="ExpandableFieldRecord"/> per expandable field of the <see cref="Record.FieldLayout"/>.</p>
	/// </remarks>
	/// <seealso cref="Cells"/>
	/// <seealso cref="GetCellValue(Field, bool)"/>
	/// <seealso cref="SetCellValue(Field, object, bool)"/>
	public class DataRecord : Record, IWeakEventListener
	{
		#region Member Vars

		private object _dataItem;
		private object _dataItemForComparison;
		private bool _isAddRecord;
		private bool _isDeleted;
		private bool _isDataChanged;
		private bool _isDataChangedSinceLastCommitAttempt;
		private bool _isInEdit;
		private INotifyPropertyChanged _hookedDataItem;
		private bool _areAllUnboundFormulaCellsSet;
		private CellCollection _cells;
		private RecordCollection _childRecords;
		private int _childRecordsFieldsVersion;
		private FieldLayout.LayoutPropertyDescriptorProvider _propertyDescriptorProvider;

		#endregion //Member Vars

		#region Constructor

		/// <summary>
		/// Creates a record for a data item.
		/// </summary>
		/// <param name="layout">The field layout that fits the data item.</param>
		/// <param name="parentCollection">The collection that contains the record.</param>
		/// <param name="dataItem">The data item; null for an add record whose item is not created yet.</param>
		/// <param name="isAddRecord">True for the record through which the user adds a new item.</param>
		internal DataRecord( FieldLayout layout, RecordCollectionBase parentCollection, object dataItem, bool isAddRecord = false )
			: base( layout, parentCollection )
		{
			this._isAddRecord = isAddRecord;
			this.InitializeDataItem( dataItem );
		}

		#endregion //Constructor

		#region Base class overrides

		#region CanDelete

		internal override bool CanDelete
		{
			get
			{
				if ( this._isDeleted || this.IsAddRecordTemplate )
					return false;

				FieldLayout fl = this.FieldLayout;
				if ( null == fl || !fl.AllowDeleteResolved )
					return false;

				// deleting an add record cancels the add
				if ( this._isAddRecord )
					return true;

				return this.CanRemoveFromSource( );
			}
		}

		#endregion //CanDelete

		#region ChildRecordsInternal

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return this.GetChildRecords( true ); }
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get { return this.GetChildRecords( this.IsExpanded || ( null != this.FieldLayout && this.FieldLayout.ExpansionIndicatorDisplayModeResolved == ExpansionIndicatorDisplayMode.CheckOnDisplay ) ); }
		}

		#endregion //ChildRecordsInternal

		#region CreateRecordPresenter

		internal override RecordPresenter CreateRecordPresenter( )
		{
			return new DataRecordPresenter( );
		}

		#endregion //CreateRecordPresenter

		#region GetAssociatedRecord

		/// <summary>
		/// For a record of an export or report control, returns the record of the same data item in the data presenter
		/// the control was made from; otherwise null.
		/// </summary>
		public override Record GetAssociatedRecord( )
		{
			RecordCollectionBase sourceRecords = DataPresenterExportControlBase.GetSourceSiblingRecords( this );

			return null != sourceRecords && null != this._dataItem ? sourceRecords.ParentRecordManager.GetDataRecordFromDataItem( this._dataItem ) : null;
		}

		#endregion //GetAssociatedRecord

		#region HasChildrenInternal

		internal override bool HasChildrenInternal
		{
			get
			{
				FieldLayout fl = this.FieldLayout;

				return null != fl && fl.Fields.ExpandableFieldsCount > 0;
			}
		}

		#endregion //HasChildrenInternal

		#region IsDataRecord

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsDataRecord
		{
			get { return true; }
		}

		#endregion //IsDataRecord

		#region IsSpecialRecord

		/// <summary>
		/// Returns true for the add record, which is shown apart from the other records.
		/// </summary>
		public override bool IsSpecialRecord
		{
			get { return this._isAddRecord; }
		}

		#endregion //IsSpecialRecord

		#region IsStillValid

		internal override bool IsStillValid
		{
			get { return !this._isDeleted && base.IsStillValid; }
		}

		#endregion //IsStillValid

		#region RecordType

		/// <summary>
		/// Returns <see cref="Infragistics.Windows.DataPresenter.RecordType.DataRecord"/>.
		/// </summary>
		public override RecordType RecordType
		{
			get { return RecordType.DataRecord; }
		}

		#endregion //RecordType

		#region ShouldCollapseCell

		internal override bool ShouldCollapseCell( FieldItem fieldItem )
		{
			Field field = fieldItem as Field;

			if ( null == field || !this.ShouldCollapseEmptyCellsResolved || !field.CollapseWhenEmptyResolved )
				return false;

			object value = this.GetCellValue( field, CellValueType.Raw );

			return null == value || value is DBNull || ( value is string && ( (string)value ).Length == 0 );
		}

		#endregion //ShouldCollapseCell

		#region ShouldCollapseEmptyCellsResolved

		/// <summary>
		/// Returns true when <see cref="Record.ShouldCollapseEmptyCells"/> is set to true and the current view supports collapsing empty cells.
		/// </summary>
		public override bool ShouldCollapseEmptyCellsResolved
		{
			get
			{
				bool? shouldCollapse = this.ShouldCollapseEmptyCells;

				if ( !shouldCollapse.HasValue || !shouldCollapse.Value )
					return false;

				DataPresenterBase dp = this.DataPresenter;
				ViewBase view = null != dp ? dp.CurrentViewInternal : null;

				return null != view && view.IsEmptyCellCollapsingSupported;
			}
		}

		#endregion //ShouldCollapseEmptyCellsResolved

		#region SortChildren

		internal override void SortChildren( )
		{
			RecordCollection children = this._childRecords;

			if ( null == children )
				return;

			for ( int i = 0; i < children.Count; i++ )
				children[i].SortChildren( );
		}

		#endregion //SortChildren

		#region ToggleContainingCardCollapsedState

		internal override bool ToggleContainingCardCollapsedState( bool addToUndo )
		{
			this.IsContainingCardCollapsed = !this.IsContainingCardCollapsedResolved;
			return true;
		}

		internal override bool ToggleContainingCardEmptyCellsCollapsedState( bool addToUndo )
		{
			this.ShouldCollapseEmptyCells = !this.ShouldCollapseEmptyCellsResolved;
			return true;
		}

		#endregion //ToggleContainingCardCollapsedState

		#endregion //Base class overrides

		#region Public Properties

		#region Cells

		/// <summary>
		/// Returns the cells of the record, one per field of the <see cref="Record.FieldLayout"/>; a cell is created when first asked for.
		/// </summary>
		public CellCollection Cells
		{
			get
			{
				if ( null == this._cells )
					this._cells = this.CreateCellCollection( );

				return this._cells;
			}
		}

		/// <summary>
		/// Creates the collection of the record's cells; a filter record creates one of filter cells.
		/// </summary>
		internal virtual CellCollection CreateCellCollection( )
		{
			return new CellCollection( this );
		}

		#endregion //Cells

		#region DataError

		/// <summary>
		/// Returns the error that the data item reports for itself through <see cref="IDataErrorInfo.Error"/>, or null. 
		/// The error is only read when the field layout's resolved SupportDataErrorInfo includes records.
		/// </summary>
		public object DataError
		{
			get
			{
				FieldLayout fl = this.FieldLayout;
				IDataErrorInfo errorInfo = this._dataItem as IDataErrorInfo;

				if ( null == errorInfo || null == fl )
					return null;

				SupportDataErrorInfo support = fl.SupportDataErrorInfoResolved;
				if ( SupportDataErrorInfo.RecordsOnly != support && SupportDataErrorInfo.RecordsAndCells != support )
					return null;

				string error;

				try
				{
					error = errorInfo.Error;
				}
				catch ( Exception )
				{
					return null;
				}

				return string.IsNullOrEmpty( error ) ? null : error;
			}
		}

		/// <summary>
		/// Returns true when <see cref="DataError"/> returns an error.
		/// </summary>
		public bool HasDataError
		{
			get { return null != this.DataError; }
		}

		#endregion //DataError

		#region DataItem

		/// <summary>
		/// Returns the data item that the record represents.
		/// </summary>
		public object DataItem
		{
			get { return this._dataItem; }
		}

		#endregion //DataItem

		#region IsAddRecord

		/// <summary>
		/// Returns true for the record through which the user adds a new data item.
		/// </summary>
		/// <seealso cref="IsAddRecordTemplate"/>
		public bool IsAddRecord
		{
			get { return this._isAddRecord; }
		}

		/// <summary>
		/// Returns true for an add record whose data item has not been created yet.
		/// </summary>
		public bool IsAddRecordTemplate
		{
			get { return this._isAddRecord && null == this._dataItem; }
		}

		#endregion //IsAddRecord

		#region IsDataChanged

		/// <summary>
		/// Returns true while the record holds changes to its cell values that were not yet committed with <see cref="Update"/>.
		/// </summary>
		public bool IsDataChanged
		{
			get { return this._isDataChanged; }
		}

		#endregion //IsDataChanged

		#region IsDeleted

		/// <summary>
		/// Returns true once the data item has been removed from the data source.
		/// </summary>
		public bool IsDeleted
		{
			get { return this._isDeleted; }
		}

		#endregion //IsDeleted

		#region IsDynamicDataPending

		/// <summary>
		/// Returns true while the data item of a plain data record is not yet available.
		/// </summary>
		public bool IsDynamicDataPending
		{
			get
			{
				return null == this._dataItem && !this._isAddRecord && !this.IsSpecialRecord
					&& !this.IsTemplateDataRecord && RecordType.DataRecord == this.RecordType;
			}
		}

		#endregion //IsDynamicDataPending

		#endregion //Public Properties

		#region Internal Properties

		#region DataItemForComparison

		internal object DataItemForComparison
		{
			get
			{
				if ( null == this._dataItemForComparison && null != this._dataItem )
					this._dataItemForComparison = DataBindingUtilities.GetObjectForComparison( this._dataItem );

				return this._dataItemForComparison;
			}
		}

		#endregion //DataItemForComparison

		#region FirstDisplayedCell

		/// <summary>
		/// The cell of the first field in the record's navigation order, or null.
		/// </summary>
		internal Cell FirstDisplayedCell
		{
			get
			{
				Field firstField = this.GetFirstOrLastDisplayedField( true );
				return null != firstField ? this.Cells[firstField] : null;
			}
		}

		/// <summary>
		/// The cell of the last field in the record's navigation order, or null.
		/// </summary>
		internal Cell LastDisplayedCell
		{
			get
			{
				Field lastField = this.GetFirstOrLastDisplayedField( false );
				return null != lastField ? this.Cells[lastField] : null;
			}
		}

		#endregion //FirstDisplayedCell

		#region HasSelectedCells

		internal bool HasSelectedCells
		{
			get
			{
				if ( null == this._cells )
					return false;

				foreach ( Field fld in this.FieldLayout.Fields )
				{
					Cell cell = this._cells.GetCellIfAllocated( fld );

					if ( null != cell && cell.IsSelected )
						return true;
				}

				return false;
			}
		}

		#endregion //HasSelectedCells

		#region IsDataChangedSinceLastCommitAttempt

		/// <summary>
		/// True when a cell value changed after the last call to <see cref="Update"/>, whether that call succeeded or not.
		/// </summary>
		internal bool IsDataChangedSinceLastCommitAttempt
		{
			get { return this._isDataChangedSinceLastCommitAttempt; }
		}

		#endregion //IsDataChangedSinceLastCommitAttempt

		#region PropertyDescriptorProvider

		/// <summary>
		/// The field layout's property descriptors for the data item, paired with the fields; null without a data item.
		/// </summary>
		internal FieldLayout.LayoutPropertyDescriptorProvider PropertyDescriptorProvider
		{
			get
			{
				if ( null == this._propertyDescriptorProvider && null != this._dataItem && null != this.FieldLayout.DataPresenter )
				{
					RecordManager rm = this.RecordManager;

					this._propertyDescriptorProvider = this.FieldLayout.GetProvider( this._dataItem, null != rm ? rm.DataSource as IEnumerable : null );
				}

				return this._propertyDescriptorProvider;
			}
		}

		#endregion //PropertyDescriptorProvider

		#region RecordSelectorNumber

		/// <summary>
		/// The number shown in the record selector: the record's position in its collection plus the layout's 
		/// RecordSelectorNumberStart, preceded by the parent data record's number when the format includes it. 
		/// Null when the layout shows no numbers.
		/// </summary>
		internal string RecordSelectorNumber
		{
			get
			{
				FieldLayout fl = this.FieldLayout;

				if ( null == fl || fl.RecordSelectorNumberTypeResolved == RecordSelectorNumberType.None || this.IsSpecialRecord )
					return null;

				int index = this.Index;
				if ( index < 0 )
					return null;

				string number = ( index + fl.RecordSelectorNumberStartResolved ).ToString( CultureInfo.CurrentCulture );

				if ( fl.RecordSelectorNumberFormatResolved == RecordSelectorNumberFormat.IncludeParentRecordNumber )
				{
					DataRecord parent = this.ParentDataRecord;
					string parentNumber = null != parent ? parent.RecordSelectorNumber : null;

					if ( !string.IsNullOrEmpty( parentNumber ) )
						number = parentNumber + "." + number;
				}

				return number;
			}
		}

		#endregion //RecordSelectorNumber

		#region SortIndex

		/// <summary>
		/// The position of the record in the record manager's sorted records, or -1.
		/// </summary>
		internal int SortIndex
		{
			get
			{
				RecordManager rm = this.RecordManager;

				return null != rm ? rm.Sorted.IndexOf( this ) : -1;
			}
		}

		#endregion //SortIndex

		#endregion //Internal Properties

		#region Public Methods

		#region CancelUpdate

		/// <summary>
		/// Discards the changes made to the cell values since the last <see cref="Update"/>. For an add record the new data item is removed again.
		/// </summary>
		public void CancelUpdate( )
		{
			bool hasNewItem = this._isAddRecord && null != this._dataItem;

			if ( !this._isDataChanged && !hasNewItem )
				return;

			DataPresenterBase dp = this.DataPresenter;

			if ( null != dp )
				dp.RaiseRecordUpdateCanceling( new RecordUpdateCancelingEventArgs( ) );

			object item = this._dataItem;

			if ( this._isInEdit && item is IEditableObject )
				( (IEditableObject)item ).CancelEdit( );

			this._isInEdit = false;

			if ( hasNewItem )
			{
				this.CancelAddNew( item );
				this.InitializeDataItem( null );
			}

			this._isDataChangedSinceLastCommitAttempt = false;
			this.SetIsDataChanged( false );

			this.RefreshCellValues( null, false );

			if ( null != dp )
				dp.RaiseRecordUpdateCanceled( new RecordUpdateCanceledEventArgs( ) );
		}

		#endregion //CancelUpdate

		#region GetCellText

		/// <summary>
		/// Returns the text shown for the field's value: the converted value formatted with the field's 
		/// ValueToTextConverter, or else its Format and FormatProvider.
		/// </summary>
		public string GetCellText( Field field )
		{
			object value = this.GetCellValue( field, CellValueType.Converted );

			if ( null == value || value is DBNull )
				return string.Empty;

			CultureInfo culture = field.ConverterCultureResolved ?? CultureInfo.CurrentCulture;

			IValueConverter textConverter = field.ValueToTextConverter;
			if ( null != textConverter )
				return textConverter.Convert( value, typeof( string ), field.GetConverterParameterResolved( this ), culture ) as string ?? string.Empty;

			IFormatProvider provider = field.FormatProvider ?? culture;
			IFormattable formattable = value as IFormattable;
			string format = field.Format;

			if ( null != formattable && !string.IsNullOrEmpty( format ) )
				return formattable.ToString( format, provider );

			return Convert.ToString( value, provider );
		}

		#endregion //GetCellText

		#region GetCellValue

		/// <summary>
		/// Returns the value of the field for this record.
		/// </summary>
		/// <param name="field">A field of the record's field layout.</param>
		/// <param name="useConverter">True to pass the value through the field's <see cref="Field.Converter"/>.</param>
		public object GetCellValue( Field field, bool useConverter )
		{
			return this.GetCellValue( field, useConverter ? CellValueType.Converted : CellValueType.Raw );
		}

		/// <summary>
		/// Returns the value of the field for this record, as read from the data item, passed through the 
		/// field's converter, or converted to the type the value is edited as.
		/// </summary>
		/// <param name="field">A field of the record's field layout.</param>
		/// <param name="valueType">Which form of the value to return.</param>
		public object GetCellValue( Field field, CellValueType valueType )
		{
			if ( null == field )
				throw new ArgumentNullException( "field" );

			object value = this.GetRawCellValue( field );

			switch ( valueType )
			{
				case CellValueType.Converted:
					return field.ConvertValue( value, this );

				case CellValueType.EditAsType:
					{
						Cell cell = this.GetCellIfAllocated( field );
						Type editAsType = null != cell ? cell.EditAsTypeResolved : field.EditAsTypeResolved;

						try
						{
							return ConvertToType( value, editAsType, field.ConverterCultureResolved );
						}
						catch ( Exception )
						{
							return value;
						}
					}

				default:
					return value;
			}
		}

		#endregion //GetCellValue

		#region SetCellValue

		/// <summary>
		/// Writes the value of the field into the data item.
		/// </summary>
		/// <returns>True if the value was written.</returns>
		public bool SetCellValue( Field field, object value )
		{
			return this.SetCellValue( field, value, false );
		}

		/// <summary>
		/// Writes the value of the field into the data item, creating the data item first for an add record. 
		/// The record is then marked as changed until <see cref="Update"/> or <see cref="CancelUpdate"/> is called.
		/// </summary>
		/// <param name="field">A field of the record's field layout.</param>
		/// <param name="value">The new value.</param>
		/// <param name="useConverter">True if the value is in the converted form, so it is passed back through the field's <see cref="Field.Converter"/>.</param>
		/// <returns>True if the value was written; on failure the presenter's DataError event is raised.</returns>
		public bool SetCellValue( Field field, object value, bool useConverter )
		{
			if ( null == field )
				throw new ArgumentNullException( "field" );

			if ( this._isDeleted )
				return false;

			if ( this.IsAddRecordTemplate && !this.CreateAddRecordDataItem( ) )
				return false;

			object item = this._dataItem;
			bool wroteToDataItem = false;

			try
			{
				object target = item;
				PropertyDescriptor pd = null != item ? this.GetPropertyDescriptor( field ) : null;

				if ( null == pd && null != item && field.BindingType != BindingType.Unbound )
					pd = ResolvePropertyPath( GetBindingPath( field ), ref target );

				if ( null != pd )
				{
					if ( pd.IsReadOnly )
						return false;

					if ( useConverter && null != field.Converter )
						value = field.Converter.ConvertBack( value, pd.PropertyType, field.GetConverterParameterResolved( this ), field.ConverterCultureResolved );

					value = ConvertToType( value, pd.PropertyType, field.ConverterCultureResolved );

					this.BeginEditIfNeeded( item );
					pd.SetValue( target, value );
					wroteToDataItem = true;
				}
				else if ( field.BindingType == BindingType.Unbound )
				{
					// an unbound field that no source property backs keeps its value in its cell
					this.Cells[field].Value = value;
				}
				else
					return false;
			}
			catch ( Exception error )
			{
				DataPresenterBase dp = this.DataPresenter;

				if ( null != dp )
					dp.RaiseDataError( this, field, error, DataErrorOperation.CellUpdate, error.Message );

				return false;
			}

			if ( wroteToDataItem )
			{
				this._isDataChangedSinceLastCommitAttempt = true;
				this.SetIsDataChanged( true );
			}

			this.OnCellValuesChanged( new Field[] { field } );

			return true;
		}

		#endregion //SetCellValue

		#region Update

		/// <summary>
		/// Commits the changes made to the cell values to the data item (<see cref="IEditableObject.EndEdit"/>) and, 
		/// for an add record, commits the new item to the data source.
		/// </summary>
		/// <returns>True if there was nothing to commit or the commit succeeded.</returns>
		public bool Update( )
		{
			if ( !this._isDataChanged )
				return true;

			this._isDataChangedSinceLastCommitAttempt = false;

			DataPresenterBase dp = this.DataPresenter;

			if ( null != dp )
				dp.RaiseRecordUpdating( new RecordUpdatingEventArgs( ) );

			bool wasAddRecord = this._isAddRecord;

			try
			{
				object item = this._dataItem;

				if ( this._isInEdit && item is IEditableObject )
					( (IEditableObject)item ).EndEdit( );

				this._isInEdit = false;

				if ( wasAddRecord )
					this.CommitAddNew( item );
			}
			catch ( Exception error )
			{
				if ( null != dp )
					dp.RaiseDataError( this, null, error, DataErrorOperation.RecordUpdate, error.Message );

				return false;
			}

			this.SetIsDataChanged( false );

			if ( wasAddRecord )
			{
				// the committed item is an ordinary record from now on, among the records, and a new template add record 
				// stands in its place
				this._isAddRecord = false;
				this.RaisePropertyChangedEvent( "IsAddRecord" );

				if ( null != this.RecordManager )
					this.RecordManager.CreateTemplateAddRecord( );
			}
			else
				this.RefreshSortPosition( );

			if ( null != dp )
				dp.RaiseRecordUpdated( new RecordUpdatedEventArgs( ) );

			return true;
		}

		#endregion //Update

		#endregion //Public Methods

		#region Internal Methods

		#region CreateTemplateDataRecord

		/// <summary>
		/// Creates the field layout's template record, which hosts the generated element templates, and adds it to 
		/// the presenter's template records. The out parameter is set before the record is added.
		/// </summary>
		internal static void CreateTemplateDataRecord( FieldLayout fieldLayout, out DataRecord templateRecord )
		{
			templateRecord = null;

			DataPresenterBase dp = fieldLayout.DataPresenter;
			if ( null == dp )
				return;

			RecordCollectionBase records = dp.FieldLayouts.TemplateDataRecords;
			TemplateDataRecord record = new TemplateDataRecord( fieldLayout, records );

			templateRecord = record;

			records.BeginUpdate( );
			records.AddRecord( record );
			records.EndUpdate( true );
		}

		#endregion //CreateTemplateDataRecord

		#region DeleteHelper

		/// <summary>
		/// Removes the data item from the data source. For an add record the add is canceled instead. Exceptions of the source are passed on.
		/// </summary>
		internal void DeleteHelper( )
		{
			if ( this._isDeleted )
				return;

			if ( this._isAddRecord )
			{
				if ( !this.IsAddRecordTemplate )
					this.CancelUpdate( );

				return;
			}

			object item = this._dataItem;
			DataRowView rowView = item as DataRowView;
			RecordManager rm = this.RecordManager;
			IEditableCollectionView ecv = null != rm ? rm.DataSource as IEditableCollectionView : null;

			if ( null != rowView )
				rowView.Delete( );
			else if ( null != ecv && ecv.CanRemove )
				ecv.Remove( item );
			else
			{
				IList list = this.GetContainingList( );

				if ( null == list || list.IsReadOnly || list.IsFixedSize )
					throw new NotSupportedException( );

				list.Remove( item );
			}

			this.OnDataItemRemoved( );

			// a list without change notifications keeps the record until the record manager reads the list again
			if ( null != rm )
				rm.OnDataSourceChangedByPresenter( );
		}

		#endregion //DeleteHelper

		#region GetAreAllUnboundFormulaCellsSet

		/// <summary>
		/// Returns true when every unbound field with a formula has a value in this record. A true result is 
		/// remembered until <see cref="ResetAreAllUnboundFormulaCellsSetFlag"/> is called.
		/// </summary>
		/// <param name="ignoreCachedValue">True to check the cells again even if a true result was remembered.</param>
		internal bool GetAreAllUnboundFormulaCellsSet( bool ignoreCachedValue )
		{
			if ( this._areAllUnboundFormulaCellsSet && !ignoreCachedValue )
				return true;

			bool allSet = true;
			FieldCollection fields = this.FieldLayout.Fields;

			if ( fields.UnboundFieldsWithFormulasCount > 0 )
			{
				foreach ( Field field in fields.UnboundFields )
				{
					if ( !field.HasFormula )
						continue;

					Cell cell = this.GetCellIfAllocated( field );

					if ( null == cell || null == cell.Value )
					{
						allSet = false;
						break;
					}
				}
			}

			this._areAllUnboundFormulaCellsSet = allSet;

			return allSet;
		}

		internal void ResetAreAllUnboundFormulaCellsSetFlag( )
		{
			this._areAllUnboundFormulaCellsSet = false;
		}

		#endregion //GetAreAllUnboundFormulaCellsSet

		#region GetCellClickActionResolved

		internal virtual CellClickAction GetCellClickActionResolved( Field field )
		{
			CellClickAction action = field.CellClickActionResolved;

			// selecting the record makes no sense while a new item is entered
			if ( this._isAddRecord && CellClickAction.SelectRecord == action )
				return CellClickAction.EnterEditModeIfAllowed;

			return action;
		}

		#endregion //GetCellClickActionResolved

		#region GetCellIfAllocated

		internal Cell GetCellIfAllocated( Field field )
		{
			return null != this._cells ? this._cells.GetCellIfAllocated( field ) : null;
		}

		#endregion //GetCellIfAllocated

		#region GetExportValue

		/// <summary>
		/// The value that is exported for the field: the value passed through the field's converter.
		/// </summary>
		internal object GetExportValue( Field field )
		{
			return this.GetCellValue( field, CellValueType.Converted );
		}

		#endregion //GetExportValue

		#region GetIsEditingAllowed

		internal virtual bool GetIsEditingAllowed( Field field )
		{
			if ( null == field || this._isDeleted || !this.IsEnabledResolved || !field.AllowEditResolved )
				return false;

			if ( this._isAddRecord ? !field.IsEnabledInAddRecord : !field.IsEnabled )
				return false;

			PropertyDescriptor pd = this.GetPropertyDescriptor( field );

			return null == pd || !pd.IsReadOnly;
		}

		#endregion //GetIsEditingAllowed

		#region GetPropertyDescriptor

		/// <summary>
		/// Returns the data item's property descriptor for the field: the property the field is bound to by name, 
		/// or the property that an unbound field's binding path names. Null if there is none.
		/// </summary>
		internal PropertyDescriptor GetPropertyDescriptor( Field field )
		{
			FieldLayout.LayoutPropertyDescriptorProvider provider = this.PropertyDescriptorProvider;

			if ( null == provider || null == field )
				return null;

			FieldLayout.FieldDescriptor fieldDescriptor = provider.GetFieldDescriptor( field );
			if ( null != fieldDescriptor )
				return fieldDescriptor.PropertyDescriptor;

			if ( provider.HasPropertyDescriptorFor( field ) )
			{
				PropertyPath path = field.GetValue( UnboundField.BindingPathProperty ) as PropertyPath;

				if ( null != path && null != provider.Provider )
					return provider.Provider.GetProperties( ).Find( path.Path, false );
			}

			return null;
		}

		#endregion //GetPropertyDescriptor

		#region InitializeDataItem

		/// <summary>
		/// Sets the data item the record represents (the record manager calls this when the source replaces the item) 
		/// and listens to its property changes.
		/// </summary>
		internal void InitializeDataItem( object dataItem )
		{
			object oldItem = this._dataItem;

			this.UnhookDataItem( );

			this._dataItem = dataItem;
			this._dataItemForComparison = null;
			this._propertyDescriptorProvider = null;
			this._areAllUnboundFormulaCellsSet = false;
			this._isInEdit = false;
			this._isDeleted = false;

			INotifyPropertyChanged notifier = dataItem as INotifyPropertyChanged;
			if ( null != notifier )
			{
				PropertyChangedEventManager.AddListener( notifier, this, string.Empty );
				this._hookedDataItem = notifier;
			}

			if ( oldItem != dataItem )
			{
				this.RaisePropertyChangedEvent( "DataItem" );
				this.RaisePropertyChangedEvent( "IsDynamicDataPending" );
				this.RaisePropertyChangedEvent( "DataError" );

				if ( null != oldItem )
					this.RefreshCellValues( null, false );
			}
		}

		#endregion //InitializeDataItem

		#region IsCellTabStop

		/// <summary>
		/// Returns whether tab and arrow navigation can stop on the field's cell.
		/// </summary>
		internal virtual bool IsCellTabStop( Field field, Cell cell )
		{
			if ( null == field || field.VisibilityResolved != Visibility.Visible || !this.IsEnabledResolved )
				return false;

			if ( this._isAddRecord )
				return field.IsTabStopInAddRecord && field.IsEnabledInAddRecord;

			return field.IsTabStop && field.IsEnabled;
		}

		#endregion //IsCellTabStop

		#region IsFirstDisplayedCell

		internal bool IsFirstDisplayedCell( Cell cell )
		{
			return null != cell && cell.Record == this && cell.Field == this.GetFirstOrLastDisplayedField( true );
		}

		internal bool IsLastDisplayedCell( Cell cell )
		{
			return null != cell && cell.Record == this && cell.Field == this.GetFirstOrLastDisplayedField( false );
		}

		#endregion //IsFirstDisplayedCell

		#region OnDataItemRemoved

		/// <summary>
		/// Marks the record as deleted once its data item has left the data source and stops listening to the item.
		/// </summary>
		internal void OnDataItemRemoved( )
		{
			if ( this._isDeleted )
				return;

			this.UnhookDataItem( );
			this._isInEdit = false;
			this._isDeleted = true;

			this.SetIsDataChanged( false );
			this.RaisePropertyChangedEvent( "IsDeleted" );
		}

		#endregion //OnDataItemRemoved

		#region RefreshCellValues

		/// <summary>
		/// Tells the record that the values of the fields may have changed.
		/// </summary>
		/// <param name="fields">The fields; null for all fields of the layout.</param>
		/// <param name="refreshDisplayOnly">True when only the way the values are shown changed (e.g. a converter), 
		/// so only the cells are notified; false when the data changed, so the child records of expandable fields 
		/// are reloaded as well.</param>
		internal void RefreshCellValues( IEnumerable<Field> fields, bool refreshDisplayOnly )
		{
			FieldLayout fl = this.FieldLayout;

			if ( null == fields )
			{
				if ( null == fl )
					return;

				fields = new List<Field>( fl.Fields );
			}

			foreach ( Field field in fields )
			{
				if ( null == field )
					continue;

				Cell cell = this.GetCellIfAllocated( field );
				if ( null != cell )
					cell.RefreshCellValue( );

				if ( !refreshDisplayOnly && null != this._childRecords )
				{
					for ( int i = 0; i < this._childRecords.Count; i++ )
					{
						ExpandableFieldRecord efr = this._childRecords[i] as ExpandableFieldRecord;

						if ( null != efr && efr.Field == field )
							efr.RefreshChildDataSource( );
					}
				}
			}
		}

		#endregion //RefreshCellValues

		#endregion //Internal Methods

		#region Private Methods

		#region BeginEditIfNeeded

		private void BeginEditIfNeeded( object item )
		{
			if ( this._isInEdit )
				return;

			IEditableObject editable = item as IEditableObject;

			if ( null != editable )
			{
				editable.BeginEdit( );
				this._isInEdit = true;
			}
		}

		#endregion //BeginEditIfNeeded

		#region CancelAddNew

		private void CancelAddNew( object item )
		{
			RecordManager rm = this.RecordManager;
			IEditableCollectionView ecv = null != rm ? rm.DataSource as IEditableCollectionView : null;

			if ( null != ecv && ecv.IsAddingNew && ecv.CurrentAddItem == item )
			{
				ecv.CancelNew( );
				return;
			}

			IList list = this.GetContainingList( );
			if ( null == list )
				return;

			int index = list.IndexOf( item );
			if ( index < 0 )
				return;

			ICancelAddNew cancelAddNew = list as ICancelAddNew;

			if ( null != cancelAddNew )
				cancelAddNew.CancelNew( index );
			else if ( !list.IsReadOnly && !list.IsFixedSize )
				list.RemoveAt( index );

			// a list without change notifications is read again, so the record leaves the records
			if ( null != rm )
				rm.OnDataSourceChangedByPresenter( );
		}

		#endregion //CancelAddNew

		#region CanRemoveFromSource

		private bool CanRemoveFromSource( )
		{
			DataRowView rowView = this._dataItem as DataRowView;
			if ( null != rowView )
				return null == rowView.DataView || rowView.DataView.AllowDelete;

			RecordManager rm = this.RecordManager;
			IEditableCollectionView ecv = null != rm ? rm.DataSource as IEditableCollectionView : null;
			if ( null != ecv )
				return ecv.CanRemove;

			IList list = this.GetContainingList( );
			IBindingList bindingList = list as IBindingList;

			if ( null != bindingList && !bindingList.AllowRemove )
				return false;

			return null != list && !list.IsReadOnly && !list.IsFixedSize;
		}

		#endregion //CanRemoveFromSource

		#region CommitAddNew

		private void CommitAddNew( object item )
		{
			RecordManager rm = this.RecordManager;
			IEditableCollectionView ecv = null != rm ? rm.DataSource as IEditableCollectionView : null;

			if ( null != ecv && ecv.IsAddingNew && ecv.CurrentAddItem == item )
			{
				ecv.CommitNew( );
				return;
			}

			IList list = this.GetContainingList( );
			ICancelAddNew cancelAddNew = list as ICancelAddNew;

			if ( null != cancelAddNew )
			{
				int index = list.IndexOf( item );

				if ( index >= 0 )
					cancelAddNew.EndNew( index );
			}
		}

		#endregion //CommitAddNew

		#region CreateAddRecordDataItem

		/// <summary>
		/// Creates the data item of an add record through the data source: IEditableCollectionView.AddNew, 
		/// IBindingList.AddNew, or a new instance of the list's item type added to the list.
		/// </summary>
		private bool CreateAddRecordDataItem( )
		{
			DataPresenterBase dp = this.DataPresenter;
			RecordManager rm = this.RecordManager;
			object source = null != rm ? rm.DataSource : null;
			object newItem = null;

			if ( null != dp )
				dp.RaiseRecordAdding( new RecordAddingEventArgs( ) );

			// the record manager takes this record as the record of the item the source announces meanwhile
			if ( null != rm )
				rm._isCreatingAddRecordDataItem = true;

			try
			{
				IEditableCollectionView ecv = source as IEditableCollectionView;
				IList list = this.GetContainingList( );
				IBindingList bindingList = list as IBindingList;

				if ( null != ecv && ecv.CanAddNew )
					newItem = ecv.AddNew( );
				else if ( null != bindingList && bindingList.AllowNew )
					newItem = bindingList.AddNew( );
				else if ( null != list && !list.IsReadOnly && !list.IsFixedSize )
				{
					Type itemType = GetListItemType( list );

					if ( null != itemType && !itemType.IsAbstract && !itemType.IsInterface )
					{
						newItem = Activator.CreateInstance( itemType );
						list.Add( newItem );
					}
				}

				// a list without change notifications is read again, so the record manager finds the item
				if ( null != newItem && null != rm )
					rm.OnDataSourceChangedByPresenter( );
			}
			catch ( Exception error )
			{
				if ( null != dp )
					dp.RaiseDataError( this, null, error, DataErrorOperation.RecordAdd, error.Message );

				return false;
			}
			finally
			{
				if ( null != rm )
					rm._isCreatingAddRecordDataItem = false;
			}

			if ( null == newItem )
				return false;

			this.InitializeDataItem( newItem );

			if ( null != dp )
				dp.RaiseRecordAdded( new RecordAddedEventArgs( ) );

			return true;
		}

		#endregion //CreateAddRecordDataItem

		#region GetChildRecords

		/// <summary>
		/// Returns the collection holding one ExpandableFieldRecord per expandable field, kept in step with the layout's fields.
		/// </summary>
		private RecordCollection GetChildRecords( bool create )
		{
			FieldLayout fl = this.FieldLayout;

			if ( null == this._childRecords )
			{
				if ( !create || null == fl || null == this.RecordManager )
					return null;

				this._childRecords = new RecordCollection( this, this.RecordManager );
				this._childRecordsFieldsVersion = fl.Fields.Version - 1;
			}

			if ( this._childRecordsFieldsVersion != fl.Fields.Version )
			{
				this._childRecordsFieldsVersion = fl.Fields.Version;
				this.SynchronizeExpandableFieldRecords( );
			}

			return this._childRecords;
		}

		#endregion //GetChildRecords

		#region GetContainingList

		/// <summary>
		/// The list of the data source that holds the data item, behind a list source or a collection view.
		/// </summary>
		private IList GetContainingList( )
		{
			RecordManager rm = this.RecordManager;
			object source = null != rm ? rm.DataSource : null;

			IListSource listSource = source as IListSource;
			if ( null != listSource )
				source = listSource.GetList( );

			ICollectionView view = source as ICollectionView;
			if ( null != view && !( source is IList ) )
				source = view.SourceCollection;

			return source as IList;
		}

		#endregion //GetContainingList

		#region GetFirstOrLastDisplayedField

		private Field GetFirstOrLastDisplayedField( bool first )
		{
			FieldLayout fl = this.FieldLayout;
			if ( null == fl )
				return null;

			GridFieldMap map;

			if ( fl.UseCellPresenters )
				map = null != fl.StyleGenerator ? fl.StyleGenerator.GridFieldMap : null;
			else
				map = fl.TemplateDataRecordCache.CellFieldMap;

			if ( null == map )
				return null;

			return first ? map.GetFirstField( ) : map.GetLastField( );
		}

		#endregion //GetFirstOrLastDisplayedField

		#region GetRawCellValue

		private object GetRawCellValue( Field field )
		{
			object item = this._dataItem;

			if ( null != item )
			{
				PropertyDescriptor pd = this.GetPropertyDescriptor( field );
				if ( null != pd )
					return pd.GetValue( item );

				switch ( field.BindingType )
				{
					case BindingType.UseAlternateBinding:
					case BindingType.PropertyPath:
						{
							ResolvedRecordFilterCollection.AlternatBindingValueHolder holder = field.AltBindingValueHolder;
							if ( null != holder )
								return holder.GetItemValue( item );

							object target = item;
							pd = ResolvePropertyPath( GetBindingPath( field ), ref target );

							return null != pd ? pd.GetValue( target ) : null;
						}
				}
			}

			// an unbound field that no source property backs keeps its value in its cell
			if ( field.BindingType == BindingType.Unbound )
			{
				Cell cell = this.GetCellIfAllocated( field );
				return null != cell ? cell.Value : null;
			}

			return null;
		}

		#endregion //GetRawCellValue

		#region OnCellValuesChanged

		private void OnCellValuesChanged( IList<Field> fields )
		{
			this.RefreshCellValues( fields, false );

			this.DirtyFilterState( );

			RecordManager.DirtySummaryResults( this, null, null, null );

			// records move to their new sort position when their changes are committed
			if ( this._isDataChanged || this._isAddRecord )
				return;

			foreach ( Field field in fields )
			{
				SortStatus sortStatus = field.SortStatus;

				if ( field.IsGroupBy || SortStatus.Ascending == sortStatus || SortStatus.Descending == sortStatus )
				{
					this.RefreshSortPosition( );
					break;
				}
			}
		}

		#endregion //OnCellValuesChanged

		#region OnDataItemPropertyChanged

		private void OnDataItemPropertyChanged( string propertyName )
		{
			FieldLayout fl = this.FieldLayout;

			this.RaisePropertyChangedEvent( "DataError" );

			if ( null == fl )
				return;

			FieldCollection fieldCollection = fl.Fields;
			List<Field> fields = new List<Field>( );

			if ( string.IsNullOrEmpty( propertyName ) )
			{
				foreach ( Field field in fieldCollection )
				{
					if ( NonSpecificNotificationBehavior.RefreshValue == field.NonSpecificNotificationBehaviorResolved )
						fields.Add( field );
				}
			}
			else
			{
				int index = fieldCollection.IndexOf( propertyName );
				if ( index >= 0 )
					fields.Add( fieldCollection[index] );

				Field unboundField = FieldLayout.LayoutPropertyDescriptorProvider.GetUnboundFieldWithPropertyDescriptor( this, propertyName );
				if ( null != unboundField && !fields.Contains( unboundField ) )
					fields.Add( unboundField );
			}

			if ( fields.Count > 0 )
				this.OnCellValuesChanged( fields );
		}

		#endregion //OnDataItemPropertyChanged

		#region SetIsDataChanged

		private void SetIsDataChanged( bool value )
		{
			if ( this._isDataChanged == value )
				return;

			this._isDataChanged = value;
			this.RaisePropertyChangedEvent( "IsDataChanged" );
		}

		#endregion //SetIsDataChanged

		#region SynchronizeExpandableFieldRecords

		private void SynchronizeExpandableFieldRecords( )
		{
			RecordCollection children = this._childRecords;
			List<Field> expandableFields = new List<Field>( );

			foreach ( Field field in this.FieldLayout.Fields )
			{
				if ( field.IsExpandableResolved )
					expandableFields.Add( field );
			}

			bool isInSync = children.Count == expandableFields.Count;

			for ( int i = 0; isInSync && i < expandableFields.Count; i++ )
			{
				ExpandableFieldRecord efr = children[i] as ExpandableFieldRecord;
				isInSync = null != efr && efr.Field == expandableFields[i];
			}

			if ( isInSync )
				return;

			// keep the records (and their expanded state) of fields that are still expandable
			Dictionary<Field, ExpandableFieldRecord> existing = new Dictionary<Field, ExpandableFieldRecord>( );

			for ( int i = 0; i < children.Count; i++ )
			{
				ExpandableFieldRecord efr = children[i] as ExpandableFieldRecord;

				if ( null != efr && null != efr.Field )
					existing[efr.Field] = efr;
			}

			children.BeginUpdate( );

			while ( children.Count > 0 )
				children.RemoveAt( children.Count - 1 );

			foreach ( Field field in expandableFields )
			{
				ExpandableFieldRecord efr;

				if ( !existing.TryGetValue( field, out efr ) )
					efr = new ExpandableFieldRecord( this, children, field );

				children.AddRecord( efr );
			}

			children.EndUpdate( true );

			this.InvalidateHasChildren( );
		}

		#endregion //SynchronizeExpandableFieldRecords

		#region UnhookDataItem

		private void UnhookDataItem( )
		{
			if ( null != this._hookedDataItem )
			{
				PropertyChangedEventManager.RemoveListener( this._hookedDataItem, this, string.Empty );
				this._hookedDataItem = null;
			}
		}

		#endregion //UnhookDataItem

		#endregion //Private Methods

		#region Static Methods

		#region ConvertToType

		/// <summary>
		/// Converts the value to the type (or its underlying type when nullable) through the type's converter. 
		/// Null, DBNull and values of the type are returned as they are; an empty string becomes null for other types.
		/// </summary>
		internal static object ConvertToType( object value, Type type, CultureInfo culture )
		{
			if ( null == type || null == value || value is DBNull || type.IsInstanceOfType( value ) )
				return value;

			Type underlyingType = CoreUtilities.GetUnderlyingType( type );

			if ( underlyingType.IsInstanceOfType( value ) )
				return value;

			string text = value as string;
			if ( null != text && text.Length == 0 )
				return null;

			TypeConverter converter = TypeDescriptor.GetConverter( underlyingType );

			if ( null != converter && converter.CanConvertFrom( value.GetType( ) ) )
				return converter.ConvertFrom( null, culture ?? CultureInfo.CurrentCulture, value );

			if ( value is IConvertible && typeof( IConvertible ).IsAssignableFrom( underlyingType ) )
				return Convert.ChangeType( value, underlyingType, culture ?? CultureInfo.CurrentCulture );

			return value;
		}

		#endregion //ConvertToType

		#region GetBindingPath

		private static string GetBindingPath( Field field )
		{
			Binding binding = field.AlternateBinding as Binding;

			if ( null != binding && null != binding.Path )
				return binding.Path.Path;

			PropertyPath path = field.GetValue( UnboundField.BindingPathProperty ) as PropertyPath;

			return null != path ? path.Path : null;
		}

		#endregion //GetBindingPath

		#region GetListItemType

		private static Type GetListItemType( IList list )
		{
			foreach ( Type type in list.GetType( ).GetInterfaces( ) )
			{
				if ( type.IsGenericType && type.GetGenericTypeDefinition( ) == typeof( IList<> ) )
					return type.GetGenericArguments( )[0];
			}

			return list.Count > 0 && null != list[0] ? list[0].GetType( ) : null;
		}

		#endregion //GetListItemType

		#region ResolvePropertyPath

		/// <summary>
		/// Follows a dotted property path (e.g. "Address.City") from the target. Returns the descriptor of the last 
		/// property and leaves in target the object that owns it, or returns null when a step can't be resolved.
		/// </summary>
		private static PropertyDescriptor ResolvePropertyPath( string path, ref object target )
		{
			if ( string.IsNullOrEmpty( path ) || "." == path )
				return null;

			string[] steps = path.Split( '.' );

			for ( int i = 0; i < steps.Length; i++ )
			{
				if ( null == target )
					return null;

				PropertyDescriptor pd = TypeDescriptor.GetProperties( target ).Find( steps[i].Trim( ), false );

				if ( null == pd )
					return null;

				if ( i == steps.Length - 1 )
					return pd;

				target = pd.GetValue( target );
			}

			return null;
		}

		#endregion //ResolvePropertyPath

		#endregion //Static Methods

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
		{
			if ( managerType != typeof( PropertyChangedEventManager ) )
				return false;

			if ( sender == this._dataItem )
			{
				PropertyChangedEventArgs args = e as PropertyChangedEventArgs;
				this.OnDataItemPropertyChanged( null != args ? args.PropertyName : null );
			}

			return true;
		}

		#endregion //IWeakEventListener Members
	}
}
