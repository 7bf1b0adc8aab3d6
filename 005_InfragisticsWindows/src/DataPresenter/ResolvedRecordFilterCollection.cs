using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The record filters that apply to the records of one record manager, per field layout. With the
	/// <see cref="RecordFilterScope"/> AllRecords (also the default) they are the layout's own
	/// <see cref="FieldLayout.RecordFilters"/> and <see cref="FieldLayout.CrossFieldRecordFilters"/>; with
	/// SiblingDataRecords the record manager has filters of its own.
	/// </summary>
	/// <remarks>
	/// <p class="body"><see cref="Version"/> is bumped whenever one of the filters used changes.</p>
	/// </remarks>
	public class ResolvedRecordFilterCollection : DependencyObject
	{
		#region Private Variables

		private Dictionary<FieldLayout, RecordFilterCollection> _siblingRecordFilters;
		private Dictionary<FieldLayout, CrossFieldRecordFilterGroup> _siblingCrossFieldRecordFilters;
		private HashSet<object> _trackedSources = new HashSet<object>( );

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ResolvedRecordFilterCollection"/>
		/// </summary>
		internal ResolvedRecordFilterCollection()
		{
		}

		#endregion // Constructor

		#region Properties

		#region Version

		/// <summary>
		/// Identifies the <see cref="Version"/> dependency property
		/// </summary>
		public static readonly DependencyProperty VersionProperty = DependencyProperty.Register( "Version",
			typeof( int ), typeof( ResolvedRecordFilterCollection ), new FrameworkPropertyMetadata( 0 ) );

		/// <summary>
		/// Bumped each time one of the filters used changes.
		/// </summary>
		public int Version
		{
			get { return (int)this.GetValue( VersionProperty ); }
		}

		#endregion //Version

		#endregion //Properties

		#region Methods

		#region BumpVersion
		/// <summary>
		/// Bumps the <see cref="Version"/> so that the records are filtered again.
		/// </summary>
		internal void BumpVersion()
		{
			this.SetValue( VersionProperty, this.Version + 1 );
		}
		#endregion //BumpVersion

		#region GetCrossFieldRecordFilters
		/// <summary>
		/// Returns the cross-field filters used for the records of the field layout, or null.
		/// </summary>
		internal CrossFieldRecordFilterGroup GetCrossFieldRecordFilters( FieldLayout fieldLayout )
		{
			if ( RecordFilterScope.AllRecords == this.GetRecordFilterScopeResolved( fieldLayout ) )
			{
				this.Track( fieldLayout.RecordFilters );
				return fieldLayout.CrossFieldRecordFilters;
			}

			CrossFieldRecordFilterGroup group = null;

			if ( null != this._siblingCrossFieldRecordFilters )
				this._siblingCrossFieldRecordFilters.TryGetValue( fieldLayout, out group );

			return group;
		}
		#endregion //GetCrossFieldRecordFilters

		#region GetRecordFilters
		/// <summary>
		/// Returns the filters used for the records of the field layout.
		/// </summary>
		internal RecordFilterCollection GetRecordFilters( FieldLayout fieldLayout )
		{
			RecordFilterCollection filters;

			if ( RecordFilterScope.AllRecords == this.GetRecordFilterScopeResolved( fieldLayout ) )
			{
				filters = fieldLayout.RecordFilters;
			}
			else
			{
				if ( null == this._siblingRecordFilters )
					this._siblingRecordFilters = new Dictionary<FieldLayout, RecordFilterCollection>( );

				if ( !this._siblingRecordFilters.TryGetValue( fieldLayout, out filters ) )
				{
					filters = new RecordFilterCollection( fieldLayout );
					this._siblingRecordFilters[fieldLayout] = filters;
				}
			}

			this.Track( filters );

			return filters;
		}
		#endregion //GetRecordFilters

		#region GetRecordFilterScopeResolved
		/// <summary>
		/// Returns the field layout's filter scope; Default resolves to AllRecords.
		/// </summary>
		internal RecordFilterScope GetRecordFilterScopeResolved( FieldLayout fieldLayout )
		{
			RecordFilterScope scope = fieldLayout.RecordFilterScopeResolvedDefault;

			return RecordFilterScope.Default == scope ? RecordFilterScope.AllRecords : scope;
		}
		#endregion //GetRecordFilterScopeResolved

		#region HasActiveFilters
		/// <summary>
		/// Returns true if a filter used for the records of the field layout has conditions.
		/// </summary>
		internal bool HasActiveFilters( FieldLayout fieldLayout )
		{
			if ( this.GetRecordFilters( fieldLayout ).HasActiveFilters )
				return true;

			CrossFieldRecordFilterGroup group = this.GetCrossFieldRecordFilters( fieldLayout );

			return null != group && group.Filters.Any( filter => filter.HasConditions );
		}
		#endregion //HasActiveFilters

		#region MeetsCriteria
		/// <summary>
		/// Returns whether the data record passes both the filters and the cross-field filters of its field layout.
		/// </summary>
		internal bool MeetsCriteria( DataRecord record )
		{
			FieldLayout fieldLayout = record.FieldLayout;

			if ( null == fieldLayout )
				return true;

			if ( !this.GetRecordFilters( fieldLayout ).MeetsCriteria( record ) )
				return false;

			CrossFieldRecordFilterGroup group = this.GetCrossFieldRecordFilters( fieldLayout );

			return null == group || group.MeetsCriteria( record );
		}
		#endregion //MeetsCriteria

		#region SetCrossFieldRecordFilters
		/// <summary>
		/// Sets the cross-field filters used for the records of the field layout: the layout's own with the AllRecords
		/// scope, else this record manager's.
		/// </summary>
		internal void SetCrossFieldRecordFilters( FieldLayout fieldLayout, CrossFieldRecordFilterGroup group )
		{
			if ( RecordFilterScope.AllRecords == this.GetRecordFilterScopeResolved( fieldLayout ) )
			{
				// the layout bumps its RecordFilters' version, which is tracked
				this.Track( fieldLayout.RecordFilters );
				fieldLayout.CrossFieldRecordFilters = group;
				return;
			}

			if ( null == this._siblingCrossFieldRecordFilters )
				this._siblingCrossFieldRecordFilters = new Dictionary<FieldLayout, CrossFieldRecordFilterGroup>( );

			if ( null != group )
			{
				group.InitializeFieldLayout( fieldLayout );
				this.Track( group );
				this._siblingCrossFieldRecordFilters[fieldLayout] = group;
			}
			else
				this._siblingCrossFieldRecordFilters.Remove( fieldLayout );

			this.BumpVersion( );
		}
		#endregion //SetCrossFieldRecordFilters

		#region Track
		// Listens (weakly, so that record managers can be collected) to the Version of a filter collection or group.
		private void Track( INotifyPropertyChanged source )
		{
			if ( this._trackedSources.Add( source ) )
				PropertyChangedEventManager.AddHandler( source, this.OnSourceVersionChanged, "Version" );
		}

		private void OnSourceVersionChanged( object sender, PropertyChangedEventArgs e )
		{
			this.BumpVersion( );
		}
		#endregion //Track

		#endregion //Methods

		#region AlternatBindingValueHolder

		/// <summary>
		/// Reads a field's value from a data item through the field's binding (its alternate binding, its name or the
		/// binding path of an unbound field) without a record.
		/// </summary>
		internal class AlternatBindingValueHolder : FrameworkElement
		{
			private static readonly DependencyProperty ValueProperty = DependencyProperty.Register( "Value",
				typeof( object ), typeof( AlternatBindingValueHolder ), new FrameworkPropertyMetadata( null ) );

			private AlternatBindingValueHolder()
			{
			}

			#region Create
			/// <summary>
			/// Returns a holder that evaluates the binding, or the field's own binding when it is null; returns null when
			/// the field has none.
			/// </summary>
			internal static AlternatBindingValueHolder Create( Field field, BindingBase binding )
			{
				if ( null == binding )
				{
					switch ( field.BindingType )
					{
						case BindingType.UseAlternateBinding:
							binding = field.AlternateBinding;
							break;
						case BindingType.UseNameBinding:
							binding = new Binding( field.Name );
							break;
						case BindingType.Unbound:
							UnboundField unboundField = field as UnboundField;

							if ( null != unboundField )
							{
								binding = unboundField.Binding;

								if ( null == binding && null != unboundField.BindingPath )
									binding = new Binding { Path = unboundField.BindingPath };
							}
							break;
					}
				}

				if ( null == binding )
					return null;

				AlternatBindingValueHolder holder = new AlternatBindingValueHolder( );

				// bindings without their own ConverterCulture convert with the element's language
				System.Globalization.CultureInfo culture = field.ConverterCultureResolved;

				if ( null != culture && !string.IsNullOrEmpty( culture.IetfLanguageTag ) )
					holder.Language = XmlLanguage.GetLanguage( culture.IetfLanguageTag );

				BindingOperations.SetBinding( holder, ValueProperty, binding );

				return holder;
			}
			#endregion //Create

			#region GetItemValue
			/// <summary>
			/// Returns the binding's value for the data item.
			/// </summary>
			internal object GetItemValue( object item )
			{
				this.DataContext = item;

				object value = this.GetValue( ValueProperty );

				return DependencyProperty.UnsetValue == value ? null : value;
			}
			#endregion //GetItemValue
		}

		#endregion //AlternatBindingValueHolder
	}
}
