using System;
using System.Collections.Generic;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Identifies what a summary record displays: the summary definitions shown in its area, in order. Two contexts
	/// with the same definitions are equal, so summary records that show the same summaries can share cached layout data.
	/// </summary>
	public class SummaryDisplayAreaContext
	{
		#region Private Variables

		private readonly SummaryDefinition[] _summaryDefinitions;
		private readonly int _hashCode;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates a context for the given summary definitions.
		/// </summary>
		internal SummaryDisplayAreaContext( IEnumerable<SummaryDefinition> summaryDefinitions )
		{
			this._summaryDefinitions = null != summaryDefinitions ? new List<SummaryDefinition>( summaryDefinitions ).ToArray( ) : new SummaryDefinition[0];

			int hash = this._summaryDefinitions.Length;

			foreach ( SummaryDefinition definition in this._summaryDefinitions )
				hash = hash * 31 + ( null != definition ? definition.GetHashCode( ) : 0 );

			this._hashCode = hash;
		}

		#endregion // Constructor

		#region Base class overrides

		/// <summary>
		/// Returns true if the other context holds the same summary definitions in the same order.
		/// </summary>
		public override bool Equals( object obj )
		{
			SummaryDisplayAreaContext other = obj as SummaryDisplayAreaContext;

			if ( null == other || other._summaryDefinitions.Length != this._summaryDefinitions.Length )
				return false;

			for ( int i = 0; i < this._summaryDefinitions.Length; i++ )
			{
				if ( other._summaryDefinitions[i] != this._summaryDefinitions[i] )
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns a hash code computed from the summary definitions.
		/// </summary>
		public override int GetHashCode()
		{
			return this._hashCode;
		}

		#endregion //Base class overrides
	}
}
