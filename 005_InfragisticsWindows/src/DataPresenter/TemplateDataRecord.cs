using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The data record of a field layout that stands for any of its records: it hosts the generated element 
	/// templates and is used to measure them. It has no data item and is not shown.
	/// </summary>
	/// <seealso cref="DataRecord.CreateTemplateDataRecord"/>
	internal sealed class TemplateDataRecord : DataRecord
	{
		#region Constructor

		internal TemplateDataRecord( FieldLayout layout, RecordCollectionBase parentCollection )
			: base( layout, parentCollection, null )
		{
			this._cachedFilterState = FilterState.NeverFilter;
		}

		#endregion //Constructor

		#region Base class overrides

		internal override bool CanDelete
		{
			get { return false; }
		}

		// the template record stands for the layout's records but has no child records of its own
		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return null; }
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get { return null; }
		}

		internal override bool GetIsEditingAllowed( Field field )
		{
			return false;
		}

		protected internal override bool IsActivatable
		{
			get { return false; }
		}

		protected internal override bool IsSelectable
		{
			get { return false; }
		}

		internal override bool IsTemplateDataRecord
		{
			get { return true; }
		}

		#endregion //Base class overrides
	}
}
