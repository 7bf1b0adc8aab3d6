// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
// The filter operators are a small set; each has the flag of the same position in ComparisonOperatorFlags.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Windows.Controls
{
	#region ComparisonOperator / ComparisonOperatorFlags

	/// <summary>
	/// How a filter compares a value with its operand.
	/// </summary>
	public enum ComparisonOperator
	{
		/// <summary>Equal to the operand.</summary>
		Equal,
		/// <summary>Not equal to the operand.</summary>
		NotEqual,
		/// <summary>Less than the operand.</summary>
		LessThan,
		/// <summary>Less than or equal to the operand.</summary>
		LessThanOrEqual,
		/// <summary>Greater than the operand.</summary>
		GreaterThan,
		/// <summary>Greater than or equal to the operand.</summary>
		GreaterThanOrEqual,
		/// <summary>One of the operand's values.</summary>
		In,
		/// <summary>None of the operand's values.</summary>
		NotIn,
	}

	/// <summary>
	/// A set of <see cref="ComparisonOperator"/> values.
	/// </summary>
	[Flags]
	public enum ComparisonOperatorFlags
	{
		/// <summary><see cref="ComparisonOperator.Equal"/></summary>
		Equal = 1 << (int)ComparisonOperator.Equal,
		/// <summary><see cref="ComparisonOperator.NotEqual"/></summary>
		NotEqual = 1 << (int)ComparisonOperator.NotEqual,
		/// <summary><see cref="ComparisonOperator.LessThan"/></summary>
		LessThan = 1 << (int)ComparisonOperator.LessThan,
		/// <summary><see cref="ComparisonOperator.LessThanOrEqual"/></summary>
		LessThanOrEqual = 1 << (int)ComparisonOperator.LessThanOrEqual,
		/// <summary><see cref="ComparisonOperator.GreaterThan"/></summary>
		GreaterThan = 1 << (int)ComparisonOperator.GreaterThan,
		/// <summary><see cref="ComparisonOperator.GreaterThanOrEqual"/></summary>
		GreaterThanOrEqual = 1 << (int)ComparisonOperator.GreaterThanOrEqual,
		/// <summary><see cref="ComparisonOperator.In"/></summary>
		In = 1 << (int)ComparisonOperator.In,
		/// <summary><see cref="ComparisonOperator.NotIn"/></summary>
		NotIn = 1 << (int)ComparisonOperator.NotIn,
	}

	#endregion //ComparisonOperator / ComparisonOperatorFlags

	#region ICondition / IFilterEvaluator

	/// <summary>
	/// A condition a value is tested against (e.g. an item of a condition group).
	/// </summary>
	public interface ICondition
	{
		/// <summary>Returns whether the value meets the condition.</summary>
		bool IsMatch( object value, CultureInfo culture );
	}

	/// <summary>
	/// Evaluates filter conditions in place of the built-in comparison.
	/// </summary>
	public interface IFilterEvaluator
	{
	}

	#endregion //ICondition / IFilterEvaluator

	#region ComparisonCondition

	/// <summary>
	/// Helpers about comparison operators: their flags, the operators suited to a data type and operand validation.
	/// </summary>
	public static class ComparisonCondition
	{
		private const ComparisonOperatorFlags Quantitative = ComparisonOperatorFlags.LessThan | ComparisonOperatorFlags.LessThanOrEqual
			| ComparisonOperatorFlags.GreaterThan | ComparisonOperatorFlags.GreaterThanOrEqual;

		private const ComparisonOperatorFlags Equality = ComparisonOperatorFlags.Equal | ComparisonOperatorFlags.NotEqual;

		private const ComparisonOperatorFlags List = ComparisonOperatorFlags.In | ComparisonOperatorFlags.NotIn;

		/// <summary>
		/// Returns the flag of the operator.
		/// </summary>
		public static ComparisonOperatorFlags GetComparisonOperatorFlag( ComparisonOperator comparisonOperator )
		{
			return (ComparisonOperatorFlags)( 1 << (int)comparisonOperator );
		}

		/// <summary>
		/// Returns the operators in the set, in declaration order.
		/// </summary>
		public static ComparisonOperator[] GetComparisonOperators( ComparisonOperatorFlags flags )
		{
			List<ComparisonOperator> operators = new List<ComparisonOperator>();

			foreach ( ComparisonOperator op in Enum.GetValues( typeof( ComparisonOperator ) ) )
			{
				if ( ( GetComparisonOperatorFlag( op ) & flags ) != 0 )
					operators.Add( op );
			}

			return operators.ToArray();
		}

		/// <summary>
		/// Returns the operators suited to values of the type and sets <paramref name="defaultOperator"/> to Equal:
		/// bool gets only equality, text, numbers, dates and times (and an unknown type) the ordering ones and lists
		/// too, other types equality and lists.
		/// </summary>
		public static ComparisonOperatorFlags GetCompatibleComparisonOperators( Type type, ref ComparisonOperator defaultOperator )
		{
			Type underlying = CoreUtilities.GetUnderlyingType( type );
			defaultOperator = ComparisonOperator.Equal;

			if ( underlying == typeof( bool ) )
				return Equality;

			if ( underlying == null || underlying == typeof( string ) || underlying == typeof( object ) || Utilities.IsNumericType( underlying )
				|| underlying == typeof( DateTime ) || underlying == typeof( TimeSpan ) )
				return Equality | Quantitative | List;

			return Equality | List;
		}

		/// <summary>
		/// Returns the type's default operator if it is in <paramref name="allowedOperators"/>, else the first allowed one.
		/// </summary>
		public static ComparisonOperator GetCompatibleComparisonOperator( Type type, ComparisonOperatorFlags allowedOperators )
		{
			ComparisonOperator defaultOperator = ComparisonOperator.Equal;
			GetCompatibleComparisonOperators( type, ref defaultOperator );

			if ( ( GetComparisonOperatorFlag( defaultOperator ) & allowedOperators ) != 0 )
				return defaultOperator;

			ComparisonOperator[] allowed = GetComparisonOperators( allowedOperators );
			return allowed.Length > 0 ? allowed[0] : defaultOperator;
		}

		/// <summary>
		/// Returns whether the operator orders values (less / greater than).
		/// </summary>
		public static bool IsQuantitativeComparison( ComparisonOperator comparisonOperator )
		{
			return ( GetComparisonOperatorFlag( comparisonOperator ) & Quantitative ) != 0;
		}

		/// <summary>
		/// Returns whether the value can be an operand of the operator; if not, <paramref name="error"/> says why.
		/// A quantitative operand must be comparable.
		/// </summary>
		public static bool IsCompareValueValid( ComparisonOperator comparisonOperator, object value, CultureInfo culture, string format, ref Exception error )
		{
			if ( value != null && IsQuantitativeComparison( comparisonOperator ) && !( value is IComparable ) )
			{
				error = new ArgumentException( string.Format( "A value of type {0} cannot be compared with the {1} operator.", value.GetType().Name, comparisonOperator ) );
				return false;
			}

			return true;
		}
	}

	#endregion //ComparisonCondition
}
