// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
// The filter operators are a small set; each has the flag of the same position in ComparisonOperatorFlags.
// A comparison condition compares a value with its operand: text ignoring case, an operand of another type
// converted to the value's type first, null only equal to null.
using System;
using System.Collections;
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
	/// A condition that compares a value with an operand by an operator (e.g. greater than 30), and the helpers about
	/// comparison operators: their flags, the operators suited to a data type and operand validation.
	/// </summary>
	public class ComparisonCondition : ICondition
	{
		private const ComparisonOperatorFlags Quantitative = ComparisonOperatorFlags.LessThan | ComparisonOperatorFlags.LessThanOrEqual
			| ComparisonOperatorFlags.GreaterThan | ComparisonOperatorFlags.GreaterThanOrEqual;

		private const ComparisonOperatorFlags Equality = ComparisonOperatorFlags.Equal | ComparisonOperatorFlags.NotEqual;

		private const ComparisonOperatorFlags List = ComparisonOperatorFlags.In | ComparisonOperatorFlags.NotIn;

		private ComparisonOperator _operator;
		private object _value;

		/// <summary>
		/// Creates an Equal condition with a null operand; a saved condition is loaded (XAML) through it and its setters.
		/// </summary>
		public ComparisonCondition()
		{
		}

		/// <summary>
		/// Creates a condition that compares a value with the operand by the operator; the operand of In and NotIn is a
		/// list of values.
		/// </summary>
		public ComparisonCondition( ComparisonOperator comparisonOperator, object value )
		{
			_operator = comparisonOperator;
			_value = value;
		}

		/// <summary>The operator the value is compared by.</summary>
		public ComparisonOperator Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		/// <summary>The operand the value is compared with.</summary>
		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Returns whether the value compares with the operand as the operator says; In and NotIn look for the value
		/// among the operand's values. A null value is only equal to a null operand and is neither less nor greater.
		/// </summary>
		public bool IsMatch( object value, CultureInfo culture )
		{
			if ( _operator == ComparisonOperator.In || _operator == ComparisonOperator.NotIn )
			{
				foreach ( object operand in this.GetOperands() )
				{
					if ( 0 == Compare( value, operand, culture ) )
						return _operator == ComparisonOperator.In;
				}

				return _operator == ComparisonOperator.NotIn;
			}

			int? result = Compare( value, _value, culture );

			switch ( _operator )
			{
				case ComparisonOperator.Equal:
					return 0 == result;
				case ComparisonOperator.NotEqual:
					return 0 != result;
				case ComparisonOperator.LessThan:
					return result < 0;
				case ComparisonOperator.LessThanOrEqual:
					return result <= 0;
				case ComparisonOperator.GreaterThan:
					return result > 0;
				default:
					return result >= 0;
			}
		}

		/// <summary>
		/// Returns the operator's sign followed by the operand, e.g. "&gt; 30".
		/// </summary>
		public override string ToString()
		{
			string[] signs = { "=", "<>", "<", "<=", ">", ">=", "In", "Not In" };
			List<string> texts = new List<string>();

			foreach ( object operand in this.GetOperands() )
				texts.Add( Convert.ToString( operand, CultureInfo.CurrentCulture ) );

			return signs[(int)_operator] + " " + string.Join( ", ", texts );
		}

		/// <summary>
		/// Returns true for a comparison condition with the same operator and operand.
		/// </summary>
		public override bool Equals( object obj )
		{
			ComparisonCondition other = obj as ComparisonCondition;

			return null != other && other._operator == _operator && object.Equals( other._value, _value );
		}

		/// <summary>
		/// Returns a hash code of the operator and the operand.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)_operator ^ ( null != _value ? _value.GetHashCode() : 0 );
		}

		// The operand's values: those of a list (not of a text), else the operand itself.
		private IEnumerable GetOperands()
		{
			IEnumerable operands = _value as IEnumerable;

			return null != operands && !( _value is string ) ? operands : new object[] { _value };
		}

		// Compares the value with the operand (converted to the value's type if it can be): negative when the value is
		// less; null when either is null (0 when both are) or they can't be ordered.
		private static int? Compare( object value, object operand, CultureInfo culture )
		{
			if ( value is DBNull )
				value = null;

			if ( operand is DBNull )
				operand = null;

			if ( null == value || null == operand )
				return null == value && null == operand ? 0 : (int?)null;

			culture = culture ?? CultureInfo.CurrentCulture;

			if ( value.GetType() != operand.GetType() && !( value is string ) && operand is IConvertible )
			{
				try
				{
					operand = Convert.ChangeType( operand, CoreUtilities.GetUnderlyingType( value.GetType() ), culture );
				}
				catch ( Exception )
				{
					// an operand that doesn't convert is compared as text
				}
			}

			if ( value is string || operand is string || value.GetType() != operand.GetType() || !( value is IComparable ) )
			{
				if ( !( value is string ) && !( operand is string ) && !( value is IComparable ) )
					return object.Equals( value, operand ) ? 0 : (int?)null;

				return string.Compare( Convert.ToString( value, culture ), Convert.ToString( operand, culture ), culture, CompareOptions.IgnoreCase );
			}

			return ( (IComparable)value ).CompareTo( operand );
		}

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
