using System;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class for special filter operands, operands that stand for a rule rather than a value (e.g. "blanks");
	/// a filter cell accepts them without validating them as a value of the field.
	/// </summary>
	public abstract class SpecialFilterOperandBase
	{
	}
}
