using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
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
		private ObservableCollection<RecordFilter> _filters;
		private List<RecordFilter> _hookedFilters = new List<RecordFilter>( );
		private int _version;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new, empty <see cref="CrossFieldRecordFilterGroup"/>
		/// </summary>
		public CrossFieldRecordFilterGroup()
		{
			this._filters = new ObservableCollection<RecordFilter>( );
			this._filters.CollectionChanged += new NotifyCollectionChangedEventHandler( this.OnFiltersChanged );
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
			get { return this._version; }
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
			clone._fieldLayout = this._fieldLayout;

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

			foreach ( RecordFilter filter in this._filters )
				filter.ResolveField( fieldLayout );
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

		#region BumpVersion
		private void BumpVersion()
		{
			this._version++;
			this.RaisePropertyChangedEvent( "Version" );
		}
		#endregion //BumpVersion

		#region OnFilterPropertyChanged
		private void OnFilterPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			if ( e.PropertyName == "Version" )
				this.BumpVersion( );
		}
		#endregion //OnFilterPropertyChanged

		#region OnFiltersChanged
		private void OnFiltersChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// a Reset gives no old items, so the handlers are moved from the previous filters to the current ones
			foreach ( RecordFilter filter in this._hookedFilters )
				filter.PropertyChanged -= new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			this._hookedFilters = new List<RecordFilter>( this._filters );

			foreach ( RecordFilter filter in this._hookedFilters )
			{
				filter.ResolveField( this._fieldLayout );
				filter.PropertyChanged += new PropertyChangedEventHandler( this.OnFilterPropertyChanged );
			}

			this.BumpVersion( );
		}
		#endregion //OnFiltersChanged

		#endregion //Methods
	}
}
