using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Infragistics;
using Infragistics.Windows.Controls;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A group of <see cref="RecordFilter"/>s on several fields of a <see cref="FieldLayout"/>; a record passes when it meets
	/// all of them.
	/// </summary>
	/// <seealso cref="FieldLayout.CrossFieldRecordFilters"/>
	public class CrossFieldRecordFilterGroup : PropertyChangeNotifier
	{
		#region Private Variables

		private FieldLayout _fieldLayout;
		private RecordFilterCollection _filters;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new, empty <see cref="CrossFieldRecordFilterGroup"/>
		/// </summary>
		public CrossFieldRecordFilterGroup()
		{
			// the collection resolves the filters' fields and bumps its version whenever a filter is added, removed or changed
			this._filters = new RecordFilterCollection( null );
			( (INotifyPropertyChanged)this._filters ).PropertyChanged += new PropertyChangedEventHandler( this.OnFiltersPropertyChanged );
		}

		#endregion // Constructor

		#region Properties

		#region FieldLayout
		/// <summary>
		/// Returns the field layout whose records the group filters, or null.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
		}
		#endregion //FieldLayout

		#region Filters
		/// <summary>
		/// Returns the filters of the group.
		/// </summary>
		public ObservableCollection<RecordFilter> Filters
		{
			get { return this._filters; }
		}
		#endregion //Filters

		#region Version
		/// <summary>
		/// Bumped each time the filters change.
		/// </summary>
		public int Version
		{
			get { return this._filters.Version; }
		}
		#endregion //Version

		#endregion //Properties

		#region Methods

		#region Clone
		/// <summary>
		/// Returns a group with the same filters.
		/// </summary>
		/// <param name="cloneFilters">True to copy the filters and their conditions; false to share the filter instances.</param>
		public CrossFieldRecordFilterGroup Clone( bool cloneFilters )
		{
			CrossFieldRecordFilterGroup clone = new CrossFieldRecordFilterGroup( );
			clone.InitializeFieldLayout( this._fieldLayout );

			foreach ( RecordFilter filter in this._filters )
				clone._filters.Add( cloneFilters ? filter.Clone( ) : filter );

			return clone;
		}
		#endregion //Clone

		#region InitializeFieldLayout
		/// <summary>
		/// Attaches the group to the field layout and points each filter at a field of it.
		/// </summary>
		internal void InitializeFieldLayout( FieldLayout fieldLayout )
		{
			this._fieldLayout = fieldLayout;
			this._filters.InitializeFieldLayout( fieldLayout );
		}
		#endregion //InitializeFieldLayout

		#region MeetsCriteria
		/// <summary>
		/// Returns whether the record passes all the filters that have conditions.
		/// </summary>
		internal bool MeetsCriteria( DataRecord record )
		{
			return this._filters.All( filter => !filter.HasConditions || filter.MeetsCriteria( record ) );
		}
		#endregion //MeetsCriteria

		#region ToString
		/// <summary>
		/// Describes the filters, joined by And.
		/// </summary>
		public override string ToString()
		{
			List<string> items = new List<string>( );

			foreach ( RecordFilter filter in this._filters )
				items.Add( "(" + filter.ToString( ) + ")" );

			return string.Join( " " + LogicalOperator.And + " ", items );
		}
		#endregion //ToString

		#region OnFiltersPropertyChanged
		private void OnFiltersPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			if ( e.PropertyName == "Version" )
				this.RaisePropertyChangedEvent( "Version" );
		}
		#endregion //OnFiltersPropertyChanged

		#endregion //Methods
	}
}
