using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	public partial class FieldLayout
	{
		#region CalculateKeyMatchingEnforced

		/// <summary>
		/// Resolves whether key matching is enforced: a value set on the layout itself wins, then the
		/// value of the layout's field settings; otherwise it is not enforced.
		/// </summary>
		private void CalculateKeyMatchingEnforced()
		{
			bool? enforced = null;

			if (DependencyPropertyHelper.GetValueSource(this, KeyMatchingEnforcedProperty).BaseValueSource != BaseValueSource.Default)
				enforced = (bool)this.GetValue(KeyMatchingEnforcedProperty);
			else if (null != this._cachedFieldSettings)
				enforced = this._cachedFieldSettings.KeyMatchingEnforced;

			this._keyMatchingEnforced = enforced ?? false;
		}

		#endregion //CalculateKeyMatchingEnforced

		#region OnCellPresentationChanged

		/// <summary>
		/// Drops the cached cell presentation, so the CellPresentation property reads the new value.
		/// </summary>
		private void OnCellPresentationChanged()
		{
			this._cachedCellPresentation = null;
		}

		#endregion //OnCellPresentationChanged
	}
}
