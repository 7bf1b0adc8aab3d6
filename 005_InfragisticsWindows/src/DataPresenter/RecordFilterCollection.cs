using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Infragistics.Windows.Controls;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The <see cref="RecordFilter"/>s of a <see cref="FieldLayout"/>, at most one per field. A data record passes when
	/// it meets the filters with conditions, combined with the layout's <see cref="FieldLayout.RecordFiltersLogicalOperatorResolved"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body"><see cref="Version"/> is bumped, and PropertyChanged raised for it, whenever a filter is added,
	/// removed or changed.</p>
	/// </remarks>
	/// <seealso cref="FieldLayout.RecordFilters"/>
	public class RecordFilterCollection : ObservableCollection<RecordFilter>
	{
		#region Private Variables

		private FieldLayout _fieldLayout;
		private int _version;

		#endregion // Private Variables

		#region Constructor

		internal RecordFilterCollection( FieldLayout fieldLayout )
		{
			this._fieldLayout = fieldLayout;
		}

		#endregion // Constructor

		#region Properties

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

		#region Base class overrides

		/// <summary>
		/// Removes all the filters.
		/// </summary>
		protected override void ClearItems()
		{
			foreach ( RecordFilter filter in this )
				filter.PropertyChanged -= new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			base.ClearItems( );
		}

		/// <summary>
		/// Inserts a filter, resolving its field by name.
		/// </summary>
		protected override void InsertItem( int index, RecordFilter item )
		{
			CoreUtilities.ValidateNotNull( item, "item" );

			item.ResolveField( this._fieldLayout );
			item.PropertyChanged += new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			base.InsertItem( index, item );
		}

		/// <summary>
		/// Bumps the <see cref="Version"/> after the change.
		/// </summary>
		protected override void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
		{
			base.OnCollectionChanged( e );

			this.BumpVersion( );
		}

		/// <summary>
		/// Removes a filter.
		/// </summary>
		protected override void RemoveItem( int index )
		{
			this[index].PropertyChanged -= new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			base.RemoveItem( index );
		}

		/// <summary>
		/// Replaces a filter.
		/// </summary>
		protected override void SetItem( int index, RecordFilter item )
		{
			CoreUtilities.ValidateNotNull( item, "item" );

			this[index].PropertyChanged -= new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			item.ResolveField( this._fieldLayout );
			item.PropertyChanged += new PropertyChangedEventHandler( this.OnFilterPropertyChanged );

			base.SetItem( index, item );
		}

		#endregion //Base class overrides

		#region BumpVersion
		/// <summary>
		/// Bumps the <see cref="Version"/> so that the filters are evaluated again.
		/// </summary>
		internal void BumpVersion()
		{
			this._version++;
			this.OnPropertyChanged( new PropertyChangedEventArgs( "Version" ) );
		}
		#endregion //BumpVersion

		#region GetItem
		/// <summary>
		/// Returns the filter of the field (or of a filter not yet resolved that names it); if there is none, adds
		/// one when <paramref name="create"/> is true, else returns null.
		/// </summary>
		internal RecordFilter GetItem( Field field, bool create )
		{
			CoreUtilities.ValidateNotNull( field, "field" );

			foreach ( RecordFilter filter in this )
			{
				if ( filter.Field == field || ( null == filter.Field && filter.FieldName == field.Name ) )
					return filter;
			}

			if ( !create )
				return null;

			RecordFilter newFilter = new RecordFilter( field );
			this.Add( newFilter );

			return newFilter;
		}
		#endregion //GetItem

		#region HasActiveFilters
		/// <summary>
		/// Returns true if at least one filter has conditions.
		/// </summary>
		internal bool HasActiveFilters
		{
			get { return this.Any( filter => filter.HasConditions ); }
		}
		#endregion //HasActiveFilters

		#region InitializeFieldLayout
		/// <summary>
		/// Points the collection (the filters of a <see cref="CrossFieldRecordFilterGroup"/>, which gets its field layout
		/// after it is created) and each filter at a field of the field layout.
		/// </summary>
		internal void InitializeFieldLayout( FieldLayout fieldLayout )
		{
			this._fieldLayout = fieldLayout;

			foreach ( RecordFilter filter in this )
				filter.ResolveField( fieldLayout );
		}
		#endregion //InitializeFieldLayout

		#region MeetsCriteria
		/// <summary>
		/// Returns whether the record passes the filters that have conditions: all of them with the And operator,
		/// otherwise one of them. Without such filters every record passes.
		/// </summary>
		internal bool MeetsCriteria( DataRecord record )
		{
			if ( LogicalOperator.And == this._fieldLayout.RecordFiltersLogicalOperatorResolved )
				return this.All( filter => !filter.HasConditions || filter.MeetsCriteria( record ) );

			return !this.HasActiveFilters || this.Any( filter => filter.HasConditions && filter.MeetsCriteria( record ) );
		}
		#endregion //MeetsCriteria

		#region OnFieldLayoutInitialized
		/// <summary>
		/// Called after the field layout's fields were (re)created: points each filter at the field of its name.
		/// </summary>
		internal void OnFieldLayoutInitialized()
		{
			if ( this.Count == 0 )
				return;

			foreach ( RecordFilter filter in this )
				filter.ResolveField( this._fieldLayout );

			this.BumpVersion( );
		}
		#endregion //OnFieldLayoutInitialized

		#region ShouldSerialize
		/// <summary>
		/// Returns true if a filter has conditions.
		/// </summary>
		internal bool ShouldSerialize()
		{
			return this.HasActiveFilters;
		}
		#endregion //ShouldSerialize

		#region SynchronizeTreeFilters
		/// <summary>
		/// For a tree view's field layout: gives each field the conditions of the alignment layout's filter of the field
		/// it is mapped to, and clears the conditions of the other filters.
		/// </summary>
		internal void SynchronizeTreeFilters()
		{
			FieldLayout alignmentFieldLayout = this._fieldLayout.AlignmentFieldLayout;

			if ( null == alignmentFieldLayout )
				return;

			HashSet<RecordFilter> synchronized = new HashSet<RecordFilter>( );
			RecordFilterCollection alignmentFilters = alignmentFieldLayout.RecordFiltersIfAllocated;

			if ( null != alignmentFilters )
			{
				foreach ( RecordFilter alignmentFilter in alignmentFilters )
				{
					if ( !alignmentFilter.HasConditions || null == alignmentFilter.Field )
						continue;

					Field field = this._fieldLayout.GetFieldFromMappedField( alignmentFilter.Field ) as Field;

					if ( null == field )
						continue;

					RecordFilter filter = this.GetItem( field, true );
					filter.SetConditions( alignmentFilter.Conditions );
					synchronized.Add( filter );
				}
			}

			foreach ( RecordFilter filter in new List<RecordFilter>( this ) )
			{
				if ( !synchronized.Contains( filter ) )
					filter.Clear( );
			}
		}
		#endregion //SynchronizeTreeFilters

		#region OnFilterPropertyChanged
		private void OnFilterPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			if ( e.PropertyName == "Version" )
				this.BumpVersion( );
		}
		#endregion //OnFilterPropertyChanged

		#endregion //Methods
	}
}
