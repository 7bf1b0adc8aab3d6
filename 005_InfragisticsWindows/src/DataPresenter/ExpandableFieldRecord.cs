using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A child record of a <see cref="DataRecord"/> for one of its expandable fields. Its child records are the 
	/// records of the parent data item's value of that field (e.g. the orders of a customer).
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="ChildRecords"/>
	public class ExpandableFieldRecord : Record
	{
		#region Member Vars

		private Field _field;
		private DataRecord _parentDataRecord;
		private RecordManager _childRecordManager;
		private IEnumerable _childDataSource;

		#endregion //Member Vars

		#region Constructor

		/// <summary>
		/// Creates the record of an expandable field of a data record.
		/// </summary>
		/// <param name="parentRecord">The data record whose value of the field holds the child data.</param>
		/// <param name="parentCollection">The data record's collection of expandable field records.</param>
		/// <param name="field">The expandable field.</param>
		internal ExpandableFieldRecord( DataRecord parentRecord, RecordCollectionBase parentCollection, Field field )
			: base( parentRecord.FieldLayout, parentCollection )
		{
			this._parentDataRecord = parentRecord;
			this._field = field;
		}

		#endregion //Constructor

		#region Base class overrides

		#region AssociatedField

		internal override Field AssociatedField
		{
			get { return this._field; }
		}

		#endregion //AssociatedField

		#region ChildRecordsInternal

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return this.ChildRecords; }
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get { return this.IsExpanded || null != this._childRecordManager ? this.ChildRecords : null; }
		}

		#endregion //ChildRecordsInternal

		#region CreateRecordPresenter

		internal override RecordPresenter CreateRecordPresenter( )
		{
			return new ExpandableFieldRecordPresenter( );
		}

		#endregion //CreateRecordPresenter

		#region Description

		/// <summary>
		/// The explicitly set description or else the field's label.
		/// </summary>
		public override string Description
		{
			get
			{
				string description = base.Description;

				if ( description.Length > 0 || null == this._field )
					return description;

				return Convert.ToString( this._field.Label ?? this._field.Name, CultureInfo.CurrentCulture );
			}
			set
			{
				base.Description = value;
			}
		}

		#endregion //Description

		#region GetAssociatedRecord

		/// <summary>
		/// For a record of an export or report control, returns the record of the same field below the source's record
		/// for the parent data record; otherwise null.
		/// </summary>
		public override Record GetAssociatedRecord( )
		{
			RecordCollectionBase sourceRecords = DataPresenterExportControlBase.GetSourceSiblingRecords( this );

			if ( null != sourceRecords )
			{
				foreach ( Record record in sourceRecords )
				{
					ExpandableFieldRecord sourceRecord = record as ExpandableFieldRecord;

					if ( null != sourceRecord && sourceRecord.Field.Name == this._field.Name )
						return sourceRecord;
				}
			}

			return null;
		}

		#endregion //GetAssociatedRecord

		#region HasChildData

		internal override bool HasChildData
		{
			get { return this.CheckHasChildData( ); }
		}

		internal override bool HasChildrenInternal
		{
			get { return this.CheckHasChildData( ); }
		}

		#endregion //HasChildData

		#region IsExpanded

		/// <summary>
		/// Indicates whether the record is expanded; a record that is always expanded (see the field's 
		/// ExpandableFieldRecordExpansionModeResolved) is expanded whenever it can be.
		/// </summary>
		public override bool IsExpanded
		{
			get
			{
				if ( this.IsExpandedAlways )
					return this.CanExpand;

				return base.IsExpanded;
			}
			set
			{
				base.IsExpanded = value;
			}
		}

		#endregion //IsExpanded

		#region OccupiesScrollPosition

		/// <summary>
		/// A record whose header is hidden shows only its child records, so it takes no scroll position itself.
		/// </summary>
		internal override bool OccupiesScrollPosition
		{
			get { return this.IsHeaderVisible; }
		}

		#endregion //OccupiesScrollPosition

		#region RecordType

		/// <summary>
		/// Returns <see cref="Infragistics.Windows.DataPresenter.RecordType.ExpandableFieldRecord"/>.
		/// </summary>
		public override RecordType RecordType
		{
			get { return RecordType.ExpandableFieldRecord; }
		}

		#endregion //RecordType

		#region SortChildren

		internal override void SortChildren( )
		{
			if ( null != this._childRecordManager )
				this._childRecordManager.VerifySort( );
		}

		internal override void VerifySortOrderOfChildren( )
		{
			this.SortChildren( );
		}

		#endregion //SortChildren

		#endregion //Base class overrides

		#region Public Properties

		#region ChildRecords

		/// <summary>
		/// Returns the records of the parent data item's value of the field; they are created when first asked for.
		/// </summary>
		public RecordCollectionBase ChildRecords
		{
			get
			{
				RecordManager rm = this.ChildRecordManager;

				return null != rm ? rm.Current : null;
			}
		}

		#endregion //ChildRecords

		#region Field

		/// <summary>
		/// Returns the expandable field the record represents.
		/// </summary>
		public Field Field
		{
			get { return this._field; }
		}

		#endregion //Field

		#region IsHeaderVisible

		/// <summary>
		/// Returns whether the record shows its header (the field's label): always with AlwaysDisplayHeader, and 
		/// otherwise while the record is collapsed, so that there is something to expand it by.
		/// </summary>
		public bool IsHeaderVisible
		{
			get
			{
				if ( null == this._field )
					return true;

				return ExpandableFieldRecordHeaderDisplayMode.AlwaysDisplayHeader == this._field.ExpandableFieldRecordHeaderDisplayModeResolved
					|| !this.IsExpanded;
			}
		}

		#endregion //IsHeaderVisible

		#endregion //Public Properties

		#region Internal Properties

		#region ChildRecordManager

		/// <summary>
		/// The record manager of the child records; created with the parent data item's value of the field as its data source.
		/// </summary>
		internal RecordManager ChildRecordManager
		{
			get
			{
				if ( null == this._childRecordManager )
				{
					DataPresenterBase dp = this.DataPresenter;

					if ( null == dp )
						return null;

					this._childDataSource = this.GetChildDataSource( );
					this._childRecordManager = new RecordManager( dp, this, this._field );
					this._childRecordManager.DataSource = this._childDataSource;
				}

				return this._childRecordManager;
			}
		}

		#endregion //ChildRecordManager

		#region IsExpandedAlways

		/// <summary>
		/// True when the field's expansion mode is ExpandAlways, or ShowExpansionIndicatorIfSiblingsExist and the 
		/// record is the only expandable field record of its data record.
		/// </summary>
		internal bool IsExpandedAlways
		{
			get
			{
				if ( null == this._field )
					return false;

				switch ( this._field.ExpandableFieldRecordExpansionModeResolved )
				{
					case ExpandableFieldRecordExpansionMode.ExpandAlways:
						return true;

					case ExpandableFieldRecordExpansionMode.ShowExpansionIndicatorIfSiblingsExist:
						return this.ParentCollection.Count == 1;

					default:
						return false;
				}
			}
		}

		#endregion //IsExpandedAlways

		#endregion //Internal Properties

		#region Internal Methods

		#region CheckHasChildData

		/// <summary>
		/// Returns whether the parent data item's value of the field holds any item.
		/// </summary>
		internal bool CheckHasChildData( )
		{
			if ( null != this._childRecordManager )
			{
				RecordCollectionBase children = this._childRecordManager.Current;

				return null != children && children.Count > 0;
			}

			IEnumerable source = this.GetChildDataSource( );

			if ( null == source )
				return false;

			ICollection collection = source as ICollection;
			if ( null != collection )
				return collection.Count > 0;

			IEnumerator enumerator = source.GetEnumerator( );

			try
			{
				return enumerator.MoveNext( );
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if ( null != disposable )
					disposable.Dispose( );
			}
		}

		#endregion //CheckHasChildData

		#region RefreshChildDataSource

		/// <summary>
		/// Called when the parent data item's value of the field may have changed: hands a new value to the child record manager.
		/// </summary>
		internal void RefreshChildDataSource( )
		{
			if ( null != this._childRecordManager )
			{
				IEnumerable source = this.GetChildDataSource( );

				if ( source != this._childDataSource )
				{
					this._childDataSource = source;
					this._childRecordManager.DataSource = source;

					this.RaisePropertyChangedEvent( "ChildRecords" );
					this.OnViewableChildRecordsChanged( );
				}
			}

			this.InvalidateHasChildren( );
			this.InvalidateExpansionIndicatorVisibility( );
		}

		#endregion //RefreshChildDataSource

		#endregion //Internal Methods

		#region Private Methods

		#region GetChildDataSource

		/// <summary>
		/// The parent data item's value of the field as a data source: a list, the list of a list source, or a single 
		/// object wrapped in an array. Null when there is no value (strings are not expanded).
		/// </summary>
		private IEnumerable GetChildDataSource( )
		{
			DataRecord parent = this._parentDataRecord;

			if ( null == parent || null == parent.DataItem || null == this._field )
				return null;

			object value;

			try
			{
				value = parent.GetCellValue( this._field, CellValueType.Raw );
			}
			catch ( Exception )
			{
				return null;
			}

			if ( null == value || value is DBNull || value is string )
				return null;

			IListSource listSource = value as IListSource;
			if ( null != listSource )
				value = listSource.GetList( );

			IEnumerable enumerable = value as IEnumerable;

			return null != enumerable ? enumerable : new object[] { value };
		}

		#endregion //GetChildDataSource

		#endregion //Private Methods
	}
}
