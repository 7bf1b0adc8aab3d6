using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Holds the result of a <see cref="SummaryDefinition"/> over a set of records, as its display text.
	/// </summary>
	/// <remarks>
	/// <p class="body">The result is calculated when first read, and again when read after <see cref="Refresh"/> marked it
	/// dirty or after the DataVersion of the field layout's summary definitions changed.</p>
	/// </remarks>
	/// <seealso cref="SummaryDefinition"/>
	/// <seealso cref="SummaryCalculator"/>
	public class SummaryResult : PropertyChangeNotifier
	{
		#region Private Variables

		/// <summary>
		/// Text format used when the source field's SummaryStringFormats has no entry for the calculator:
		/// {0} is the value and {1} the calculator's display name.
		/// </summary>
		internal const string DefaultStringFormat = "{1} = {0}";

		private SummaryDefinition _summaryDefinition;
		private IEnumerable<DataRecord> _records;
		private string _displayText;
		private bool _isDirty = true;
		private int _calculatedDataVersion;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates a result of the definition over the given data records (add records left out by the caller).
		/// </summary>
		/// <param name="summaryDefinition">The summary definition.</param>
		/// <param name="records">The records to summarize.</param>
		internal SummaryResult( SummaryDefinition summaryDefinition, IEnumerable<DataRecord> records )
		{
			CoreUtilities.ValidateNotNull( summaryDefinition, "summaryDefinition" );

			this._summaryDefinition = summaryDefinition;
			this._records = records;
		}

		#endregion // Constructor

		#region Properties

		#region DisplayText
		/// <summary>
		/// Returns the value formatted with the source field's format for the calculator (see <see cref="Field.SummaryStringFormats"/>).
		/// </summary>
		public string DisplayText
		{
			get
			{
				this.VerifyCalculated( );
				return this._displayText;
			}
		}
		#endregion //DisplayText

		#region PositionFieldResolved
		/// <summary>
		/// Returns the field under which the result is shown.
		/// </summary>
		public Field PositionFieldResolved
		{
			get { return this._summaryDefinition.PositionFieldResolved; }
		}
		#endregion //PositionFieldResolved

		#region SourceField
		/// <summary>
		/// Returns the field whose values are summarized.
		/// </summary>
		public Field SourceField
		{
			get { return this._summaryDefinition.SourceField; }
		}
		#endregion //SourceField

		#region SummaryDefinition
		/// <summary>
		/// Returns the definition this result is calculated for.
		/// </summary>
		public SummaryDefinition SummaryDefinition
		{
			get { return this._summaryDefinition; }
		}
		#endregion //SummaryDefinition

		#endregion //Properties

		#region Methods

		#region Calculate
		private void Calculate()
		{
			SummaryCalculator calculator = this._summaryDefinition.Calculator;
			Field field = this.SourceField;

			object value = null;

			if ( null != calculator && null != field && null != this._records )
			{
				FieldLayout fieldLayout = this._summaryDefinition.FieldLayout;
				bool skipFilteredOut = null != fieldLayout && fieldLayout.CalculationScopeResolved == CalculationScope.FilteredSortedList;

				calculator.BeginCalculation( this );

				foreach ( DataRecord record in this._records )
				{
					if ( skipFilteredOut && record.InternalIsFilteredOut_Verify )
						continue;

					calculator.Aggregate( record.GetCellValue( field, CellValueType.Converted ), this, record );
				}

				value = calculator.EndCalculation( this );
			}

			this._displayText = this.FormatValue( calculator, field, value );
		}
		#endregion //Calculate

		#region FormatValue
		private string FormatValue( SummaryCalculator calculator, Field field, object value )
		{
			if ( null == calculator )
				return null;

			string format = null != field ? field.GetSummaryStringFormat( calculator.Name ) : null;
			CultureInfo culture = null != field ? field.ConverterCultureResolved : null;

			return string.Format( culture ?? CultureInfo.CurrentCulture, format ?? DefaultStringFormat, value, calculator.DisplayName );
		}
		#endregion //FormatValue

		#region Refresh
		/// <summary>
		/// Marks the result dirty so that it is calculated again the next time it is read, and notifies
		/// listeners that <see cref="DisplayText"/> may have changed.
		/// </summary>
		internal void Refresh()
		{
			if ( this._isDirty )
				return;

			this._isDirty = true;

			this.RaisePropertyChangedEvent( "DisplayText" );
		}
		#endregion //Refresh

		#region ToString
		/// <summary>
		/// Returns the <see cref="DisplayText"/>.
		/// </summary>
		public override string ToString()
		{
			return this.DisplayText;
		}
		#endregion //ToString

		#region VerifyCalculated
		private void VerifyCalculated()
		{
			FieldLayout fieldLayout = this._summaryDefinition.FieldLayout;
			SummaryDefinitionCollection definitions = null != fieldLayout ? fieldLayout.SummaryDefinitionsIfAllocated : null;
			int dataVersion = null != definitions ? definitions.DataVersion : 0;

			if ( !this._isDirty && dataVersion == this._calculatedDataVersion )
				return;

			// cleared first so that a read made by the calculator does not calculate again
			this._isDirty = false;
			this._calculatedDataVersion = dataVersion;
			this.Calculate( );
		}
		#endregion //VerifyCalculated

		#endregion //Methods
	}
}
