namespace Infragistics.Windows.DataPresenter
{
	#region AutoSizeFieldSettings

	/// <summary>
	/// What an auto-size operation measures for one field, and over which records.
	/// </summary>
	internal struct AutoSizeFieldSettings
	{
		/// <summary>The parts measured (label, cells).</summary>
		internal FieldAutoSizeOptions Options;

		/// <summary>The records whose cells are measured.</summary>
		internal FieldAutoSizeScope Scope;

		internal AutoSizeFieldSettings( FieldAutoSizeOptions options, FieldAutoSizeScope scope )
		{
			this.Options = options;
			this.Scope = scope;
		}
	}

	#endregion //AutoSizeFieldSettings
}
