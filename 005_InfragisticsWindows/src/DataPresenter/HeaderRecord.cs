using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A special record that shows the field labels of a field layout, placed with (attached to) another record.
	/// </summary>
	/// <seealso cref="AttachedToRecord"/>
	public class HeaderRecord : DataRecord
	{
		#region Member Vars

		private Record _attachedToRecord;

		#endregion //Member Vars

		#region Constructor

		/// <summary>
		/// Creates a header record of the field layout.
		/// </summary>
		internal HeaderRecord( FieldLayout layout, RecordCollectionBase parentCollection )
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

		internal override bool HasChildrenInternal
		{
			get { return false; }
		}

		/// <summary>
		/// Header records can't be activated.
		/// </summary>
		protected internal override bool IsActivatable
		{
			get { return false; }
		}

		internal override bool IsCellTabStop( Field field, Cell cell )
		{
			return false;
		}

		/// <summary>
		/// Header records can't be selected.
		/// </summary>
		protected internal override bool IsSelectable
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsSpecialRecord
		{
			get { return true; }
		}

		/// <summary>
		/// Sized like the record the header is attached to, so that the labels line up with its cells.
		/// </summary>
		internal override Record RecordForLayoutCalculations
		{
			get { return null != this._attachedToRecord ? this._attachedToRecord : this; }
		}

		/// <summary>
		/// Returns <see cref="Infragistics.Windows.DataPresenter.RecordType.HeaderRecord"/>.
		/// </summary>
		public override RecordType RecordType
		{
			get { return RecordType.HeaderRecord; }
		}

		#endregion //Base class overrides

		#region AttachedToRecord

		/// <summary>
		/// Returns the record the header is shown with, or null.
		/// </summary>
		public Record AttachedToRecord
		{
			get { return this._attachedToRecord; }
			internal set
			{
				if ( this._attachedToRecord != value )
				{
					this._attachedToRecord = value;
					this.RaisePropertyChangedEvent( "AttachedToRecord" );
				}
			}
		}

		#endregion //AttachedToRecord
	}
}
