/*
 * Supplies the standard values for RecordFilterAction with ReduceOpacity left out, building the
 * filtered list once from the EnumConverter's values and caching it for later calls.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Custom TypeConverter that filters out ReduceOpactiy from the RecordFilterAction enumeration
	/// </summary>
	public class RecordFilterActionTypeConverter : EnumConverter
	{
		#region Private Members

		/// <summary>
		/// Cached filtered values; null until the first GetStandardValues call, then returned as is
		/// whatever context is passed.
		/// </summary>
		private StandardValuesCollection _values;

		#endregion //Private Members	

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public RecordFilterActionTypeConverter() : base(typeof(RecordFilterAction))
		{
			
		}
		#endregion //Constructor	

		#region Base Class Overrides

		#region GetStandardValues

		/// <summary>
		/// Returns a collection of standard values.
		/// </summary>
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (this._values == null)
			{
				TypeConverter.StandardValuesCollection values = base.GetStandardValues(context);

				// Capacity assumes one entry will be dropped.
				ArrayList valuesLocal = new ArrayList(values.Count - 1);

				bool foundReduceOpacity = false;
				
				foreach (Object value in values)
				{
					// The flag means only the first ReduceOpacity match is skipped; any later
					// equal entry would be kept.
					if (foundReduceOpacity == false && value.Equals(RecordFilterAction.ReduceOpacity))
						foundReduceOpacity = true;
					else
						valuesLocal.Add(value);
				}
	
				this._values = new TypeConverter.StandardValuesCollection(valuesLocal.ToArray());
			}
			return _values;
		}

		#endregion //GetStandardValues	

		#endregion //Base Class Overrides
	}
}
