/*
 * Adds two int settings, ShortPeriod and LongPeriod, to the inherited indicator description. Each
 * is stored in a field and passed to MarkDirty by name on every set. Type overrides the base value
 * with "ChaikinOscillatorIndicator", the key its metadata class uses.
 */
using Infragistics.Controls.Description;
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class ChaikinOscillatorIndicatorDescription: StrategyBasedIndicatorDescription 
	{
		public override string Type { get { return "ChaikinOscillatorIndicator"; } }

		public ChaikinOscillatorIndicatorDescription
		(
		) : base()
		{
		}


				/// <summary>
				/// Both periods start at 0 and accept any int, including a pair where ShortPeriod
				/// exceeds LongPeriod.
				/// </summary>
				[ClientName("shortPeriod")]
		public int	ShortPeriod
		{ 
			get 
			{return _shortPeriod;}
			set
			{ 
				_shortPeriod = value; 
				MarkDirty("ShortPeriod");
			} 
		}
		[ClientName("longPeriod")]
		public int	LongPeriod
		{ 
			get 
			{return _longPeriod;}
			set
			{ 
				_longPeriod = value; 
				MarkDirty("LongPeriod");
			} 
		}
		#region members
		private int _shortPeriod = default(int);
		private int _longPeriod = default(int);
		#endregion // members
	}
}
