/*
 * Holds three integer positions, one each for the add-new, filter and summary rows. It tells
 * listeners through the inherited RaisePropertyChangedEvent whenever one of them actually changes.
 * Each property has the same shape: a setter that ignores a value equal to the current one, a
 * ShouldSerialize method that reports whether the value differs from -1, and a Reset method that
 * writes -1 back through the setter so the change is announced. The ShouldSerializeX and ResetX
 * names follow the .NET convention that designers and serializers find by reflection.
 */
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Specifies the placement of special row types displayed by DataPresenter.
	/// </summary>
	/// <remarks>
	/// <p class="body">Each special row type supported by DataPresenter can be displayed in one of two places. Each property of this
	/// class takes an integer value that corresponds to the position of the row within the specified feature's row collection For example
	/// a value of 4 specifies that the record should be displayed at index 4 within its row collection. All properties work the same 
	/// regardless of where these rows are displayed, even though they display in different <see cref="DataRecordPresenter">DataRecordPresenters</see>.</p>
	/// <p class="body">Values of -1 indicate that the row is displayed at the end of its row collection, and a value that is greater 
	/// than the number of rows in the row collection causes the record to be displayed at the end of its row collection.</p>
	/// 
	/// <seealso cref="DataPresenterBase.SpecialRecordInfo"/>
	/// <seealso cref="DataPresenterBase.SpecialRecordOrder"/>
	/// </remarks>
	public class SpecialRecordOrder : Infragistics.PropertyChangeNotifier
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="SpecialRecordOrder"/>
		/// </summary>
		public SpecialRecordOrder()
		{
		}
		#endregion //Constructor	
	
		#region Private Vars

		/// <summary>
		/// Backing fields for the three positions. No range check is made, so any int, including
		/// negatives other than -1, is stored as given.
		/// </summary>
		private int _addRecordOrder = DEFAULT_ORDER_VALUE;
		private int _summaryRecordOrder = DEFAULT_ORDER_VALUE;
		private int _filterRecordOrder = DEFAULT_ORDER_VALUE;
		
		/// <summary>
		/// Value that the Reset methods restore and that the ShouldSerialize methods treat as not
		/// worth persisting.
		/// </summary>
		private const int DEFAULT_ORDER_VALUE = -1;
		#endregion //Private Vars

		#region Public Properties

			#region AddRecordOrder

		/// <summary>
		/// The placement of add records within their feature's row collection.
		/// </summary>
		/// <seealso cref="SpecialRecordOrder.SummaryRecord"/>
		/// <seealso cref="SpecialRecordOrder.FilterRecord"/>
		/// <seealso cref="DataPresenterBase.SpecialRecordOrder"/>
		/// <seealso cref="DataPresenterBase.SpecialRecordInfo"/>
		/// <seealso cref="DataPresenterBase.GroupByRecordInfo"/>
		[Bindable(true)]
		public int AddRecord
		{
			get
			{
				return this._addRecordOrder;
			}
			set
			{
				// The equality check keeps a repeated assignment of the same value from raising a
				// change notification.
				if ( value != this._addRecordOrder )
				{
					this._addRecordOrder = value;
					// The string passed must match the property name exactly, since listeners may
					// match on it.
					this.RaisePropertyChangedEvent( "AddRecord" );
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="SpecialRecordOrder.AddRecord"/> property should be persisted.
		/// </summary>
		/// <returns>True if ordering was altered, false if default value.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAddRecord( )
		{
			// Example: after AddRecord is set to 4 this returns true; after ResetAddRecord it
			// returns false.
			return DEFAULT_ORDER_VALUE != this._addRecordOrder;
		}

		/// <summary>
		/// Resets the <see cref="SpecialRecordOrder.AddRecord"/> property to its default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetAddRecord( )
		{
			// Writing through the property rather than the field means listeners hear about the
			// reset, unless the value was already -1.
			this.AddRecord = SpecialRecordOrder.DEFAULT_ORDER_VALUE;
		}

			#endregion //AddRecordOrder	
	
			#region FilterRecordOrder

		/// <summary>
		/// The placement of filter records within their feature's row collection.
		/// </summary>
		/// <seealso cref="SpecialRecordOrder.AddRecord"/>
		/// <seealso cref="SpecialRecordOrder.SummaryRecord"/>
		/// <seealso cref="DataPresenterBase.SpecialRecordInfo"/>
		/// <seealso cref="DataPresenterBase.GroupByRecordInfo"/>
		/// <seealso cref="DataPresenterBase.SpecialRecordOrder"/>
		[Bindable(true)]
		public int FilterRecord
		{
			get
			{
				return this._filterRecordOrder;
			}
			set
			{
				if ( value != this._filterRecordOrder )
				{
					this._filterRecordOrder = value;
					// Raised only after the field is updated, so a handler that reads FilterRecord
					// sees the new value.
					this.RaisePropertyChangedEvent( "FilterRecord" );
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="SpecialRecordOrder.FilterRecord"/> property should be persisted.
		/// </summary>
		/// <returns>True if ordering was altered, false if default value.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeFilterRecord( )
		{
			return DEFAULT_ORDER_VALUE != this._filterRecordOrder;
		}

		/// <summary>
		/// Resets the <see cref="SpecialRecordOrder.FilterRecord"/> property to its default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetFilterRecord( )
		{
			this.FilterRecord = SpecialRecordOrder.DEFAULT_ORDER_VALUE;
		}

			#endregion //FilterRecordOrder	

			#region SummaryRecordOrder

		/// <summary>
		/// The placement of summary records within their feature's row collection.
		/// </summary>
		/// <seealso cref="SpecialRecordOrder.AddRecord"/>
		/// <seealso cref="SpecialRecordOrder.FilterRecord"/>
		/// <seealso cref="DataPresenterBase.SpecialRecordInfo"/>
		/// <seealso cref="DataPresenterBase.GroupByRecordInfo"/>
		/// <seealso cref="DataPresenterBase.GroupByRecordPresenterStyle"/>
		[Bindable(true)]
		public int SummaryRecord
		{
			get
			{
				return this._summaryRecordOrder;
			}
			set
			{
				if ( value != this._summaryRecordOrder )
				{
					this._summaryRecordOrder = value;
					// Follows the same notify-on-change rule as AddRecord and FilterRecord.
					this.RaisePropertyChangedEvent( "SummaryRecord" );
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the SummaryRecord property should be persisted.
		/// </summary>
		/// <returns>True if ordering was altered, false if default value.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeSummaryRecord( )
		{
			// Returns false only when the position is -1.
			return DEFAULT_ORDER_VALUE != this._summaryRecordOrder;
		}

		/// <summary>
		/// Resets the <see cref="SpecialRecordOrder.SummaryRecord"/> property to its default state.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetSummaryRecord( )
		{
			// After this call ShouldSerializeSummaryRecord returns false.
			this.SummaryRecord = SpecialRecordOrder.DEFAULT_ORDER_VALUE;
		}

			#endregion //SummaryRecordOrder	
	
		#endregion //Public Properties	
	}

}
