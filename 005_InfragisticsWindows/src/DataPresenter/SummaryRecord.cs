using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A special record that shows the summary results of the records of its collection.
	/// </summary>
	/// <seealso cref="SummaryResults"/>
	public class SummaryRecord : Record
	{
		#region Member Vars

		private SummaryDisplayAreaContext _summaryDisplayAreaContext;
		private ReadOnlyCollection<SummaryResult> _summaryResults;
		private int _summariesVersion;

		#endregion //Member Vars

		#region Constructor

		/// <summary>
		/// Creates a summary record for the records of the collection.
		/// </summary>
		internal SummaryRecord( FieldLayout layout, RecordCollectionBase parentCollection )
			: base( layout, parentCollection )
		{
			// summary records are never filtered out
			this._cachedFilterState = FilterState.NeverFilter;
		}

		#endregion //Constructor

		#region Base class overrides

		internal override bool CanFixedStatusBeChanged
		{
			get { return false; }
		}

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return null; }
		}

		internal override RecordPresenter CreateRecordPresenter( )
		{
			return new SummaryRecordPresenter( );
		}

		/// <summary>
		/// Returns null: an export or report control takes no settings from the source's summary records.
		/// </summary>
		public override Record GetAssociatedRecord( )
		{
			return null;
		}

		internal override bool HasChildrenInternal
		{
			get { return false; }
		}

		/// <summary>
		/// Summary records can't be activated.
		/// </summary>
		protected internal override bool IsActivatable
		{
			get { return false; }
		}

		/// <summary>
		/// Summary records can't be selected.
		/// </summary>
		protected internal override bool IsSelectable
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsSpecialRecord
		{
			get { return true; }
		}

		/// <summary>
		/// Returns <see cref="Infragistics.Windows.DataPresenter.RecordType.SummaryRecord"/>.
		/// </summary>
		public override RecordType RecordType
		{
			get { return RecordType.SummaryRecord; }
		}

		internal override void SortChildren( )
		{
		}

		#endregion //Base class overrides

		#region Properties

		#region SummaryDisplayAreaContext

		/// <summary>
		/// Identifies the summary definitions the record shows; records that show the same ones share cached layout data.
		/// </summary>
		internal SummaryDisplayAreaContext SummaryDisplayAreaContext
		{
			get
			{
				this.VerifySummaryResults( );
				return this._summaryDisplayAreaContext;
			}
		}

		#endregion //SummaryDisplayAreaContext

		#region SummaryResults

		/// <summary>
		/// Returns the results of the layout's visible summary definitions over the data records of the record's collection.
		/// </summary>
		public ReadOnlyCollection<SummaryResult> SummaryResults
		{
			get
			{
				this.VerifySummaryResults( );
				return this._summaryResults;
			}
		}

		#endregion //SummaryResults

		#endregion //Properties

		#region Methods

		#region RefreshSummaryResults

		/// <summary>
		/// The summarized values or the summary definitions changed: the results are calculated again when next read.
		/// </summary>
		internal void RefreshSummaryResults( )
		{
			this.VerifySummaryResults( );

			foreach ( SummaryResult result in this._summaryResults )
				result.Refresh( );
		}

		#endregion //RefreshSummaryResults

		#region VerifySummaryResults

		private void VerifySummaryResults( )
		{
			SummaryDefinitionCollection definitions = this.FieldLayout.SummaryDefinitionsIfAllocated;
			int version = null != definitions ? definitions.SummariesVersion : 0;

			if ( null != this._summaryResults && version == this._summariesVersion )
				return;

			bool hadResults = null != this._summaryResults;

			this._summariesVersion = version;
			this._summaryResults = GroupByRecord.CreateSummaryResults( definitions, GroupByRecord.GetDescendantDataRecords( ( ) => this.ParentCollection ) );

			List<SummaryDefinition> shownDefinitions = new List<SummaryDefinition>( );

			foreach ( SummaryResult result in this._summaryResults )
				shownDefinitions.Add( result.SummaryDefinition );

			this._summaryDisplayAreaContext = new SummaryDisplayAreaContext( shownDefinitions );

			if ( hadResults )
				this.RaisePropertyChangedEvent( "SummaryResults" );
		}

		#endregion //VerifySummaryResults

		#endregion //Methods
	}
}
