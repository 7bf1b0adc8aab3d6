/*
 * Describes a detrended price oscillator indicator by adding a single int Period setting to
 * StrategyBasedIndicatorDescription; its Type override returns
 * "DetrendedPriceOscillatorIndicator", the same key its metadata class registers under.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;


namespace Infragistics.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DetrendedPriceOscillatorIndicatorDescription : StrategyBasedIndicatorDescription
    {
        #region Member Variables
        /// <summary>
        /// Defaults to 0; the setter stores any int without a range check, then calls MarkDirty
        /// with "Period", the key the metadata maps to "Number:int".
        /// </summary>
        int _period = 0;
        #endregion // Member Variables

        #region Type
        public override string Type
        {
            get
            {
                return "DetrendedPriceOscillatorIndicator";
            }
        }
        #endregion // Type

        #region Constructors
        public DetrendedPriceOscillatorIndicatorDescription()
        {
        }
        #endregion // Constructors

        #region Properties
		#region Period
        [ClientName("period")]
		public int Period
		{
            get
            {
                return this._period;
            }
			set
            {
                this._period = value;
                this.MarkDirty( "Period" );
            }
        }
		#endregion // Period
        #endregion // Properties
    }
}
