using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using Infragistics;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The filter conditions of one <see cref="Field"/>. A data record passes the filter when its cell value of the field
	/// matches the <see cref="Conditions"/>, which are combined with the group's logical operator.
	/// </summary>
	/// <seealso cref="FieldLayout.RecordFilters"/>
	/// <seealso cref="RecordFilterCollection"/>
	public class RecordFilter : PropertyChangeNotifier
	{
		#region Private Variables

		private Field _field;
		private string _fieldName;
		private ConditionGroup _conditions;
		private int _version;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="RecordFilter"/>; set <see cref="FieldName"/> to say which field it filters.
		/// </summary>
		public RecordFilter()
		{
		}

		/// <summary>
		/// Initializes a new <see cref="RecordFilter"/> for the field.
		/// </summary>
		/// <param name="field">The field whose values are filtered.</param>
		public RecordFilter( Field field )
		{
			CoreUtilities.ValidateNotNull( field, "field" );

			this._field = field;
			this._fieldName = field.Name;
		}

		#endregion // Constructors

		#region Properties

		#region Conditions
		/// <summary>
		/// Returns the conditions a cell value must match. The collection is allocated the first time it is read.
		/// </summary>
		public ConditionGroup Conditions
		{
			get
			{
				if ( null == this._conditions )
				{
					this._conditions = new ConditionGroup( );
					this._conditions.CollectionChanged += new NotifyCollectionChangedEventHandler( this.OnConditionsChanged );
				}

				return this._conditions;
			}
		}
		#endregion //Conditions

		#region Field
		/// <summary>
		/// Returns the field whose values are filtered, or null while the <see cref="FieldName"/> has not been resolved.
		/// </summary>
		public Field Field
		{
			get { return this._field; }
		}
		#endregion //Field

		#region FieldName
		/// <summary>
		/// Gets/sets the name of the field whose values are filtered.
		/// </summary>
		public string FieldName
		{
			get { return null != this._field ? this._field.Name : this._fieldName; }
			set
			{
				if ( value != this.FieldName )
				{
					this._fieldName = value;
					this._field = null;
					this.RaisePropertyChangedEvent( "FieldName" );
					this.BumpVersion( );
				}
			}
		}
		#endregion //FieldName

		#region HasConditions
		/// <summary>
		/// Returns true if the filter has at least one condition.
		/// </summary>
		public bool HasConditions
		{
			get { return null != this._conditions && this._conditions.Count > 0; }
		}
		#endregion //HasConditions

		#region Version
		/// <summary>
		/// Bumped each time the conditions or the field name change.
		/// </summary>
		internal int Version
		{
			get { return this._version; }
		}
		#endregion //Version

		#endregion //Properties

		#region Methods

		#region Public

		#region Clear
		/// <summary>
		/// Removes all the conditions.
		/// </summary>
		public void Clear()
		{
			if ( this.HasConditions )
				this._conditions.Clear( );
		}
		#endregion //Clear

		#region ToString
		/// <summary>
		/// Returns the field name followed by the conditions.
		/// </summary>
		public override string ToString()
		{
			return this.FieldName + ": " + ( null != this._conditions ? ConditionsToString( this._conditions ) : string.Empty );
		}
		#endregion //ToString

		#endregion //Public

		#region Internal

		#region ChangeFilters
		/// <summary>
		/// Makes a change of record filters between the presenter's RecordFilterChanging (which can cancel it) and
		/// RecordFilterChanged; without <paramref name="raiseEvents"/> the change is made silently.
		/// </summary>
		internal static bool ChangeFilters( DataPresenterBase dp, bool raiseEvents, Action change )
		{
			if ( raiseEvents && null != dp )
			{
				RecordFilterChangingEventArgs args = new RecordFilterChangingEventArgs( );
				dp.RaiseRecordFilterChanging( args );

				if ( args.Cancel )
					return false;
			}

			change( );

			if ( raiseEvents && null != dp )
				dp.RaiseRecordFilterChanged( new RecordFilterChangedEventArgs( ) );

			return true;
		}
		#endregion //ChangeFilters

		#region Clone
		/// <summary>
		/// Returns a filter of the same field with a copy of the conditions.
		/// </summary>
		internal RecordFilter Clone()
		{
			RecordFilter clone = new RecordFilter( );
			clone._field = this._field;
			clone._fieldName = this._fieldName;

			if ( this.HasConditions )
				clone.SetConditions( this._conditions );

			return clone;
		}
		#endregion //Clone

		#region CloneConditions
		/// <summary>
		/// Returns a new group with the logical operator and the conditions of the source; nested groups are copied too.
		/// </summary>
		internal static ConditionGroup CloneConditions( ConditionGroup source )
		{
			ConditionGroup clone = new ConditionGroup( );
			clone.LogicalOperator = source.LogicalOperator;

			foreach ( ICondition condition in source )
			{
				ConditionGroup nested = condition as ConditionGroup;

				clone.Add( null != nested ? (ICondition)CloneConditions( nested ) : condition );
			}

			return clone;
		}
		#endregion //CloneConditions

		#region MeetsCriteria
		/// <summary>
		/// Returns true if the record's value of the field matches the conditions, or if there are no conditions.
		/// A filter whose field is not resolved filters nothing.
		/// </summary>
		internal bool MeetsCriteria( DataRecord record )
		{
			if ( !this.HasConditions || null == this._field )
				return true;

			object value = record.GetCellValue( this._field, CellValueType.EditAsType );

			return this._conditions.IsMatch( value, FilterConditionEvaluationContextBase.FilterValueEntryBase.GetCulture( this._field ) );
		}
		#endregion //MeetsCriteria

		#region ResolveField
		/// <summary>
		/// Points the filter at a field of the layout unless its field is already one: the field the current one is
		/// mapped to (tree views), else the field of the same name. Without a match the field is cleared and the name kept.
		/// </summary>
		internal void ResolveField( FieldLayout fieldLayout )
		{
			if ( null == fieldLayout || ( null != this._field && fieldLayout.Fields.Contains( this._field ) ) )
				return;

			Field field = null != this._field ? fieldLayout.GetFieldFromMappedField( this._field ) as Field : null;

			if ( null == field && !string.IsNullOrEmpty( this.FieldName ) )
			{
				int index = fieldLayout.Fields.IndexOf( this.FieldName );

				if ( index >= 0 )
					field = fieldLayout.Fields[index];
			}

			this._fieldName = this.FieldName;
			this._field = field;

			if ( null != field )
				this._fieldName = field.Name;

			this.RaisePropertyChangedEvent( "Field" );
		}
		#endregion //ResolveField

		#region SetConditions
		/// <summary>
		/// Replaces the conditions with a copy of the source's, unless they already hold the same conditions.
		/// </summary>
		internal void SetConditions( ConditionGroup source )
		{
			ConditionGroup conditions = this.Conditions;

			if ( AreEqual( conditions, source ) )
				return;

			conditions.CollectionChanged -= new NotifyCollectionChangedEventHandler( this.OnConditionsChanged );
			conditions.Clear( );

			ConditionGroup copy = CloneConditions( source );
			conditions.LogicalOperator = copy.LogicalOperator;

			foreach ( ICondition condition in copy )
				conditions.Add( condition );

			conditions.CollectionChanged += new NotifyCollectionChangedEventHandler( this.OnConditionsChanged );

			this.BumpVersion( );
		}
		#endregion //SetConditions

		#endregion //Internal

		#region Private

		#region AreEqual
		private static bool AreEqual( ConditionGroup x, ConditionGroup y )
		{
			if ( x.Count != y.Count || x.LogicalOperator != y.LogicalOperator )
				return false;

			for ( int i = 0; i < x.Count; i++ )
			{
				ConditionGroup nestedX = x[i] as ConditionGroup;
				ConditionGroup nestedY = y[i] as ConditionGroup;

				if ( null != nestedX && null != nestedY ? !AreEqual( nestedX, nestedY ) : !object.Equals( x[i], y[i] ) )
					return false;
			}

			return true;
		}
		#endregion //AreEqual

		#region BumpVersion
		private void BumpVersion()
		{
			this._version++;
			this.RaisePropertyChangedEvent( "Version" );
		}
		#endregion //BumpVersion

		#region ConditionsToString
		private static string ConditionsToString( ConditionGroup conditions )
		{
			List<string> items = new List<string>( );

			foreach ( ICondition condition in conditions )
			{
				ConditionGroup nested = condition as ConditionGroup;

				items.Add( null != nested ? "(" + ConditionsToString( nested ) + ")" : Convert.ToString( condition, CultureInfo.CurrentCulture ) );
			}

			return string.Join( " " + conditions.LogicalOperator + " ", items );
		}
		#endregion //ConditionsToString

		#region OnConditionsChanged
		private void OnConditionsChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			this.BumpVersion( );
		}
		#endregion //OnConditionsChanged

		#endregion //Private

		#endregion //Methods
	}
}
