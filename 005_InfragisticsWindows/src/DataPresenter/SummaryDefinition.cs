using System;
using System.ComponentModel;
using System.Windows;
using Infragistics;
using Infragistics.Windows.DataPresenter.Calculations;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Defines a summary of a <see cref="FieldLayout"/>: the field whose values are summarized, the
	/// <see cref="SummaryCalculator"/> used and the field under which the result is shown.
	/// </summary>
	/// <seealso cref="FieldLayout.SummaryDefinitions"/>
	/// <seealso cref="SummaryResult"/>
	public class SummaryDefinition : DependencyObjectNotifier
	{
		#region Private Variables

		private FieldLayout _fieldLayout;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SummaryDefinition"/>
		/// </summary>
		public SummaryDefinition()
		{
		}

		#endregion // Constructor

		#region Base class overrides

		#region OnPropertyChanged
		/// <summary>
		/// Raises the PropertyChanged event for this object's dependency properties.
		/// </summary>
		protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
		{
			base.OnPropertyChanged( e );

			if ( e.Property.OwnerType == typeof( SummaryDefinition ) )
				this.RaisePropertyChangedEvent( e.Property.Name );
		}
		#endregion //OnPropertyChanged

		#region ToString
		/// <summary>
		/// Returns the key, or the calculator's name and the source field's name.
		/// </summary>
		public override string ToString()
		{
			string key = this.Key;

			if ( !string.IsNullOrEmpty( key ) )
				return key;

			SummaryCalculator calculator = this.Calculator;

			return ( null != calculator ? calculator.Name : string.Empty ) + "(" + this.SourceFieldName + ")";
		}
		#endregion //ToString

		#endregion //Base class overrides

		#region Properties

		#region CalculationSettings

		/// <summary>
		/// Identifies the <see cref="CalculationSettings"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CalculationSettingsProperty = DependencyProperty.Register( "CalculationSettings",
			typeof( SummaryCalculationSettings ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets/sets the settings used when the summary takes part in calculations.
		/// </summary>
		public SummaryCalculationSettings CalculationSettings
		{
			get { return (SummaryCalculationSettings)this.GetValue( CalculationSettingsProperty ); }
			set { this.SetValue( CalculationSettingsProperty, value ); }
		}

		#endregion //CalculationSettings

		#region Calculator

		/// <summary>
		/// Identifies the <see cref="Calculator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CalculatorProperty = DependencyProperty.Register( "Calculator",
			typeof( SummaryCalculator ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets/sets the calculator that computes the summary.
		/// </summary>
		public SummaryCalculator Calculator
		{
			get { return (SummaryCalculator)this.GetValue( CalculatorProperty ); }
			set { this.SetValue( CalculatorProperty, value ); }
		}

		#endregion //Calculator

		#region FieldLayout
		/// <summary>
		/// Returns the field layout whose summary definitions hold this definition, or null.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
			internal set
			{
				if ( value != this._fieldLayout )
				{
					this._fieldLayout = value;
					this.RaisePropertyChangedEvent( "FieldLayout" );
				}
			}
		}
		#endregion //FieldLayout

		#region IsVisible

		/// <summary>
		/// Identifies the <see cref="IsVisible"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register( "IsVisible",
			typeof( bool ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( KnownBoxes.TrueBox ) );

		/// <summary>
		/// Gets/sets whether the result of the summary is displayed. True by default.
		/// </summary>
		public bool IsVisible
		{
			get { return (bool)this.GetValue( IsVisibleProperty ); }
			set { this.SetValue( IsVisibleProperty, value ); }
		}

		#endregion //IsVisible

		#region Key

		/// <summary>
		/// Identifies the <see cref="Key"/> dependency property
		/// </summary>
		public static readonly DependencyProperty KeyProperty = DependencyProperty.Register( "Key",
			typeof( string ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets/sets a key that identifies the summary.
		/// </summary>
		public string Key
		{
			get { return (string)this.GetValue( KeyProperty ); }
			set { this.SetValue( KeyProperty, value ); }
		}

		#endregion //Key

		#region PositionFieldName

		/// <summary>
		/// Identifies the <see cref="PositionFieldName"/> dependency property
		/// </summary>
		public static readonly DependencyProperty PositionFieldNameProperty = DependencyProperty.Register( "PositionFieldName",
			typeof( string ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets/sets the name of the field under which the result is shown. When it is not set the result is shown under the source field.
		/// </summary>
		public string PositionFieldName
		{
			get { return (string)this.GetValue( PositionFieldNameProperty ); }
			set { this.SetValue( PositionFieldNameProperty, value ); }
		}

		#endregion //PositionFieldName

		#region PositionFieldResolved
		/// <summary>
		/// Returns the field named by <see cref="PositionFieldName"/>, or the <see cref="SourceField"/> when that name is
		/// not set or names no field of the <see cref="FieldLayout"/>.
		/// </summary>
		internal Field PositionFieldResolved
		{
			get
			{
				return this.GetField( this.PositionFieldName ) ?? this.SourceField;
			}
		}
		#endregion //PositionFieldResolved

		#region SourceField
		/// <summary>
		/// Returns the field of the <see cref="FieldLayout"/> named by <see cref="SourceFieldName"/>, or null.
		/// </summary>
		internal Field SourceField
		{
			get { return this.GetField( this.SourceFieldName ); }
		}
		#endregion //SourceField

		#region SourceFieldName

		/// <summary>
		/// Identifies the <see cref="SourceFieldName"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SourceFieldNameProperty = DependencyProperty.Register( "SourceFieldName",
			typeof( string ), typeof( SummaryDefinition ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets/sets the name of the field whose values are summarized.
		/// </summary>
		public string SourceFieldName
		{
			get { return (string)this.GetValue( SourceFieldNameProperty ); }
			set { this.SetValue( SourceFieldNameProperty, value ); }
		}

		#endregion //SourceFieldName

		#endregion //Properties

		#region Methods

		#region GetField
		private Field GetField( string name )
		{
			if ( null == this._fieldLayout || string.IsNullOrEmpty( name ) )
				return null;

			int index = this._fieldLayout.Fields.IndexOf( name );

			return index >= 0 ? this._fieldLayout.Fields[index] : null;
		}
		#endregion //GetField

		#endregion //Methods
	}
}
