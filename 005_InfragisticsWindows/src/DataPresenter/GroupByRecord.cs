using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A record that groups the records below it, either by a common value of a field 
	/// (<see cref="Infragistics.Windows.DataPresenter.RecordType.GroupByField"/>) or by their field layout 
	/// (<see cref="Infragistics.Windows.DataPresenter.RecordType.GroupByFieldLayout"/>).
	/// </summary>
	/// <seealso cref="ChildRecords"/>
	/// <seealso cref="Value"/>
	public class GroupByRecord : Record
	{
		#region Member Vars

		private Field _groupByField;
		private object _commonValue;
		private DynamicResourceString _dynamicDescription;
		private RecordCollection _childRecords;
		private string _descriptionWithSummaries;
		private ReadOnlyCollection<SummaryResult> _summaryResults;
		private int _summaryResultsVersion;

		#endregion //Member Vars

		#region Constructors

		/// <summary>
		/// Creates a record that groups the records of a field layout.
		/// </summary>
		internal GroupByRecord( FieldLayout layout, RecordCollectionBase parentCollection )
			: base( layout, parentCollection )
		{
		}

		/// <summary>
		/// Creates a record that groups the records whose value of the field equals the common value.
		/// </summary>
		/// <param name="groupByField">The field the records are grouped by.</param>
		/// <param name="parentCollection">The collection that contains the record.</param>
		/// <param name="commonValue">The common value, or a GroupInfo describing the group.</param>
		internal GroupByRecord( Field groupByField, RecordCollectionBase parentCollection, object commonValue )
			: base( null != groupByField ? groupByField.Owner : null, parentCollection )
		{
			this._groupByField = groupByField;
			this._commonValue = commonValue;
		}

		#endregion //Constructors

		#region Base class overrides

		#region AssociatedField

		internal override Field AssociatedField
		{
			get { return this._groupByField; }
		}

		#endregion //AssociatedField

		#region ChildRecordsInternal

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return this.ChildRecords; }
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get { return this.IsExpanded ? this.ChildRecords : this._childRecords; }
		}

		#endregion //ChildRecordsInternal

		#region CreateRecordPresenter

		internal override RecordPresenter CreateRecordPresenter( )
		{
			return new GroupByRecordPresenter( );
		}

		#endregion //CreateRecordPresenter

		#region Description

		/// <summary>
		/// The description of the group: the explicitly set text or else, e.g., "Country: USA (12)" — the group-by 
		/// field's label, the common value and the number of data records in the group that are not filtered out.
		/// </summary>
		public override string Description
		{
			get
			{
				string description = base.Description;

				if ( description.Length > 0 )
					return description;

				string caption;
				GroupInfo groupInfo = this._commonValue as GroupInfo;

				if ( null != this._groupByField )
				{
					string label = Convert.ToString( this._groupByField.Label ?? this._groupByField.Name, CultureInfo.CurrentCulture );
					string valueText;

					if ( null != this._dynamicDescription )
						valueText = this._dynamicDescription.Value;
					else if ( null != groupInfo )
						valueText = groupInfo.ToString( );
					else
						valueText = Convert.ToString( this._commonValue, CultureInfo.CurrentCulture );

					caption = string.IsNullOrEmpty( label ) ? valueText : label + ": " + valueText;
				}
				else
				{
					FieldLayout fl = this.FieldLayout;
					caption = fl.Description ?? Convert.ToString( fl.Key, CultureInfo.CurrentCulture );
				}

				return string.Format( CultureInfo.CurrentCulture, "{0} ({1})", caption, this.DataRecordCount );
			}
			set
			{
				base.Description = value;

				this.DirtyDescriptionWithSummaries( );
			}
		}

		#endregion //Description

		#region GetAssociatedRecord

		/// <summary>
		/// For a record of an export or report control, returns the source's group of the same field layout, field and
		/// value among the source's records for this record's siblings; otherwise null.
		/// </summary>
		public override Record GetAssociatedRecord( )
		{
			RecordCollectionBase sourceRecords = DataPresenterExportControlBase.GetSourceSiblingRecords( this );

			if ( null != sourceRecords )
			{
				foreach ( Record record in sourceRecords )
				{
					GroupByRecord sourceRecord = record as GroupByRecord;

					if ( null != sourceRecord && object.Equals( sourceRecord.FieldLayout.Key, this.FieldLayout.Key )
						&& sourceRecord._groupByField?.Name == this._groupByField?.Name && object.Equals( sourceRecord.Value, this.Value ) )
						return sourceRecord;
				}
			}

			return null;
		}

		#endregion //GetAssociatedRecord

		#region HasChildrenInternal

		internal override bool HasChildrenInternal
		{
			get
			{
				if ( null != this._childRecords && this._childRecords.Count > 0 )
					return true;

				// the children of a collection view group are loaded when the record is expanded
				GroupInfo groupInfo = this._commonValue as GroupInfo;

				return null != groupInfo && groupInfo.ChildCount > 0;
			}
		}

		#endregion //HasChildrenInternal

		#region RecordType

		/// <summary>
		/// Returns GroupByField for a record that groups by a field value, GroupByFieldLayout otherwise.
		/// </summary>
		public override RecordType RecordType
		{
			get { return null != this._groupByField ? RecordType.GroupByField : RecordType.GroupByFieldLayout; }
		}

		#endregion //RecordType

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

		#endregion //Base class overrides

		#region Public Properties

		#region ChildRecords

		/// <summary>
		/// Returns the records of the group: data records, or the group-by records of the next grouping level.
		/// </summary>
		public RecordCollection ChildRecords
		{
			get
			{
				if ( null == this._childRecords )
					this._childRecords = new RecordCollection( this, this.RecordManager );

				return this._childRecords;
			}
		}

		#endregion //ChildRecords

		#region DescriptionWithSummaries

		/// <summary>
		/// The <see cref="Record.Description"/> followed by the summary results when the field layout shows summaries of 
		/// group-by records as text.
		/// </summary>
		public string DescriptionWithSummaries
		{
			get
			{
				if ( null == this._descriptionWithSummaries )
				{
					StringBuilder sb = new StringBuilder( this.Description );

					if ( GroupBySummaryDisplayMode.Text == this.FieldLayout.GroupBySummaryDisplayModeResolved )
					{
						string separator = " ";

						foreach ( SummaryResult result in this.SummaryResults )
						{
							string text = result.DisplayText;

							if ( string.IsNullOrEmpty( text ) )
								continue;

							sb.Append( separator ).Append( text );
							separator = ", ";
						}
					}

					this._descriptionWithSummaries = sb.ToString( );
				}

				return this._descriptionWithSummaries;
			}
		}

		#endregion //DescriptionWithSummaries

		#region GroupByField

		/// <summary>
		/// Returns the field the records are grouped by, or null for a record that groups by field layout.
		/// </summary>
		public Field GroupByField
		{
			get { return this._groupByField; }
		}

		#endregion //GroupByField

		#region SummaryResults

		/// <summary>
		/// Returns the results of the layout's visible summary definitions over the data records of the group.
		/// </summary>
		public ReadOnlyCollection<SummaryResult> SummaryResults
		{
			get
			{
				SummaryDefinitionCollection definitions = this.FieldLayout.SummaryDefinitionsIfAllocated;
				int version = null != definitions ? definitions.SummariesVersion : 0;

				if ( null == this._summaryResults || version != this._summaryResultsVersion )
				{
					this._summaryResultsVersion = version;
					this._summaryResults = CreateSummaryResults( definitions, GetDescendantDataRecords( ( ) => this._childRecords ) );
				}

				return this._summaryResults;
			}
		}

		#endregion //SummaryResults

		#region Value

		/// <summary>
		/// Returns the value that the records of the group have in common.
		/// </summary>
		public object Value
		{
			get
			{
				GroupInfo groupInfo = this._commonValue as GroupInfo;

				return null != groupInfo ? groupInfo.Value : this._commonValue;
			}
		}

		#endregion //Value

		#endregion //Public Properties

		#region Internal Properties

		#region CommonValueInternal

		/// <summary>
		/// The common value as given when the record was created: the value itself or a GroupInfo.
		/// </summary>
		internal object CommonValueInternal
		{
			get { return this._commonValue; }
		}

		#endregion //CommonValueInternal

		#region DynamicDesriptionString

		/// <summary>
		/// The localized text a group-by evaluator gives the group while the group value is evaluated (e.g. "Last Week"), or null. 
		/// When set, it is shown in the description in place of the value.
		/// </summary>
		internal DynamicResourceString DynamicDesriptionString
		{
			get { return this._dynamicDescription; }
			set
			{
				if ( this._dynamicDescription != value )
				{
					this._dynamicDescription = value;
					this.DirtyDescriptionWithSummaries( );
				}
			}
		}

		#endregion //DynamicDesriptionString

		#endregion //Internal Properties

		#region Internal Methods

		#region DirtyDescriptionWithSummaries

		/// <summary>
		/// Marks the summary results and the description with summaries for recalculation.
		/// </summary>
		internal void DirtyDescriptionWithSummaries( )
		{
			if ( null != this._summaryResults )
			{
				foreach ( SummaryResult result in this._summaryResults )
					result.Refresh( );
			}

			this._descriptionWithSummaries = null;

			this.RaisePropertyChangedEvent( "Description" );
			this.RaisePropertyChangedEvent( "DescriptionWithSummaries" );
		}

		#endregion //DirtyDescriptionWithSummaries

		#region DoesRecordMatchGroup

		/// <summary>
		/// Returns whether the data record belongs in this group (and in the groups above it) given its current values.
		/// </summary>
		internal bool DoesRecordMatchGroup( DataRecord record )
		{
			if ( null == record )
				return false;

			GroupByRecord parentGroup = this.ParentRecord as GroupByRecord;
			if ( null != parentGroup && !parentGroup.DoesRecordMatchGroup( record ) )
				return false;

			if ( null == this._groupByField )
				return record.FieldLayout == this.FieldLayout;

			if ( record.FieldLayout != this._groupByField.Owner )
				return false;

			// the resolved evaluator is never null: without one set, the field's group-by mode gives one
			return AreGroupValuesEqual( this._groupByField.GroupByEvaluatorResolved.GetGroupByValue( this, record ), this.Value );
		}

		#endregion //DoesRecordMatchGroup

		#region ShouldDisplaySummaries

		/// <summary>
		/// Returns whether the group-by record shows its summary results in cells, i.e. it has results and the 
		/// field layout doesn't show them as text in the description.
		/// </summary>
		internal static bool ShouldDisplaySummaries( GroupByRecord record )
		{
			if ( null == record || null == record.FieldLayout )
				return false;

			if ( GroupBySummaryDisplayMode.Text == record.FieldLayout.GroupBySummaryDisplayModeResolved )
				return false;

			return record.SummaryResults.Count > 0;
		}

		#endregion //ShouldDisplaySummaries

		#region GetDescendantDataRecords

		/// <summary>
		/// Yields the data records of the collection, descending into the loaded children of group-by records. 
		/// Special records (add, filter and header records) are skipped.
		/// </summary>
		internal static IEnumerable<DataRecord> GetDescendantDataRecords( RecordCollectionBase records )
		{
			if ( null == records )
				yield break;

			for ( int i = 0; i < records.Count; i++ )
			{
				Record record = records[i];
				DataRecord dataRecord = record as DataRecord;

				if ( null != dataRecord )
				{
					if ( !dataRecord.IsSpecialRecord )
						yield return dataRecord;

					continue;
				}

				GroupByRecord groupByRecord = record as GroupByRecord;

				if ( null != groupByRecord )
				{
					foreach ( DataRecord child in GetDescendantDataRecords( groupByRecord._childRecords ) )
						yield return child;
				}
			}
		}

		/// <summary>
		/// Yields the data records of the collection the function gives when enumerated, so results created before the
		/// collection is loaded or replaced (a group expanded, a record moved by grouping) see the current records.
		/// </summary>
		internal static IEnumerable<DataRecord> GetDescendantDataRecords( Func<RecordCollectionBase> getRecords )
		{
			foreach ( DataRecord record in GetDescendantDataRecords( getRecords( ) ) )
				yield return record;
		}

		#endregion //GetDescendantDataRecords

		#region CreateSummaryResults

		/// <summary>
		/// Creates one result per visible summary definition over the records.
		/// </summary>
		internal static ReadOnlyCollection<SummaryResult> CreateSummaryResults( SummaryDefinitionCollection definitions, IEnumerable<DataRecord> records )
		{
			List<SummaryResult> results = new List<SummaryResult>( );

			if ( null != definitions )
			{
				foreach ( SummaryDefinition definition in definitions )
				{
					if ( definition.IsVisible )
						results.Add( new SummaryResult( definition, records ) );
				}
			}

			return new ReadOnlyCollection<SummaryResult>( results );
		}

		#endregion //CreateSummaryResults

		#endregion //Internal Methods

		#region Private Methods

		#region AreGroupValuesEqual

		private static bool AreGroupValuesEqual( object x, object y )
		{
			if ( x is DBNull )
				x = null;

			if ( y is DBNull )
				y = null;

			if ( null == x || null == y )
				return null == x && null == y;

			return object.Equals( x, y ) || object.Equals( y, x );
		}

		#endregion //AreGroupValuesEqual

		#region DataRecordCount

		private int DataRecordCount
		{
			get
			{
				GroupInfo groupInfo = this._commonValue as GroupInfo;

				if ( null != groupInfo && null == this._childRecords )
					return groupInfo.ChildDataRecordCount;

				int count = 0;

				// the records filtered out are not counted
				foreach ( DataRecord record in GetDescendantDataRecords( this._childRecords ) )
				{
					if ( !record.InternalIsFilteredOut_Verify )
						count++;
				}

				return count;
			}
		}

		#endregion //DataRecordCount

		#endregion //Private Methods
	}
}
