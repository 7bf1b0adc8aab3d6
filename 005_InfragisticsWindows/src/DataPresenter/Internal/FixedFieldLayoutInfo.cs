/*
 * Works out, per field layout, which fields are pinned to the near or far edge, how far those
 * pinned areas reach along the scroll axis, the overall row and column count, and whether fixing
 * splitters are shown and enabled. Every property first calls VerifyFixedInfo, which reruns
 * UpdateFixedInfo whenever the owner's FixedFieldVersion differs from the one last seen, so the
 * results stay cached until the owner bumps that version. UpdateFixedInfo walks the in-layout
 * field items and any placeholder fields through UpdateFixedInfoHelper. That helper reads
 * positions through GetFieldInfo, preferring the flattened LayoutInfo when one was supplied.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Collections;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter.Internal
{
	/// <summary>
	/// Helper class that provides information about how a fixed FieldLayout's fields should be displayed.
	/// </summary>
	internal class FixedFieldLayoutInfo
	{
		#region Private Members

		FieldLayout _owner;
		/// <summary>
		/// Counts of fields whose resolved AllowFixing permits fixing to that edge; a NearOrFar
		/// field is counted in both.
		/// </summary>
		int _fixableNearFieldCount;
		int _fixableFarFieldCount;
		FixedFieldUIType _fixedUIType;

		/// <summary>
		/// Origins and spans are in grid cells along the scroll axis, which is rows when the owner
		/// is horizontal and columns otherwise.
		/// </summary>
		int _nearFixedOrigin;
		int _nearFixedSpan;
		int _farFixedOrigin;
		int _farFixedSpan;

		int _rowCount;
		int _columnCount;

		/// <summary>
		/// Counts of fields already fixed at that edge whose resolved AllowFixing is anything other
		/// than No; they feed IsNearSplitterEnabled and IsFarSplitterEnabled.
		/// </summary>
		int _farUnfixableCount;
		int _nearUnfixableCount;

		// If we don't have a LayoutInfo, the enumerations of fields will be constructed each time, which can become very slow when adjusting resize scales.
		// Because of this, we will pass in a LayoutInfo if we have one so that we can reuse the items it got.
		LayoutInfo _layoutInfo;

		/// <summary>
		/// Compared with the owner's FixedFieldVersion on every property read; any mismatch
		/// triggers a full recalculation.
		/// </summary>
		int _verifiedFixedFieldVersion = -1;

		// Whether the info is calculated for the header rather than for the cells.
		bool _isHeader;

		/// <summary>
		/// These lists are cleared and refilled on each recalculation, and the properties hand out
		/// these same instances, so a caller's reference sees later refills.
		/// </summary>
		List<FieldItem> _nearFixedFields = new List<FieldItem>();
		List<FieldItem> _farFixedFields = new List<FieldItem>();

		#endregion //Private Members

		#region Constructor

		internal FixedFieldLayoutInfo( FieldLayout owner )
			: this( owner, null, true )
		{
		}

		/// <summary>
		/// layoutInfo may be null, in which case positions come from each field's LayoutConstraint;
		/// isHeader picks header rather than cell positions from the LayoutInfo.
		/// </summary>
		internal FixedFieldLayoutInfo( FieldLayout owner, LayoutInfo layoutInfo, bool isHeader )
		{
			GridUtilities.ValidateNotNull( owner );

			this._owner = owner;
			this._layoutInfo = layoutInfo;
			this._isHeader = isHeader;
		}

		#endregion //Constructor

		#region Properties

		#region ColumnCount
		internal int ColumnCount
		{
			get
			{
				this.VerifyFixedInfo();
				return this._columnCount;
			}
		}
		#endregion //ColumnCount

		#region FarFixedFields
		internal IList<FieldItem> FarFixedFields
		{
			get
			{
				this.VerifyFixedInfo();
				return this._farFixedFields;
			}
		}
		#endregion //FarFixedFields

		#region FarFixedOrigin
		internal int FarFixedOrigin
		{
			get
			{
				this.VerifyFixedInfo();
				return this._farFixedOrigin;
			}
		}
		#endregion //FarFixedOrigin

		#region FarFixedSpan
		internal int FarFixedSpan
		{
			get
			{
				this.VerifyFixedInfo();
				return this._farFixedSpan;
			}
		}
		#endregion //FarFixedSpan

		#region FarSplitterVisibility
		internal Visibility FarSplitterVisibility
		{
			get
			{
				this.VerifyFixedInfo();

				// The far splitter shows only for a splitter-style UI type, and only when some
				// field may be fixed far or some field already is.
				if ( ( this._fixableFarFieldCount <= 0 && this._farFixedFields.Count <= 0 ) ||
					!IncludeSplitter( this._fixedUIType ) )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		#endregion //FarSplitterVisibility

		#region FieldLayout
		internal FieldLayout FieldLayout
		{
			get { return this._owner; }
		}
		#endregion //FieldLayout

		#region HasFixableFields
		internal bool HasFixableFields
		{
			get
			{
				this.VerifyFixedInfo();
				return this._fixableNearFieldCount > 0 || this._fixableFarFieldCount > 0;
			}
		}
		#endregion //HasFixableFields

		#region HasFixedFields
		internal bool HasFixedFields
		{
			get
			{
				this.VerifyFixedInfo();
				return this._nearFixedFields.Count > 0 || this._farFixedFields.Count > 0;
			}
		}
		#endregion //HasFixedFields

		#region IncludeSplitterElements

		/// <summary>
		/// Gets whether fixed field splitter and buttons should be created for the fixed fields.
		/// </summary>
		internal bool IncludeSplitterElements
		{
			get
			{
				this.VerifyFixedInfo();
				return IncludeSplitter( this._fixedUIType );
			}
		}

		#endregion IncludeSplitterElements

		#region IsFarSplitterEnabled
		internal bool IsFarSplitterEnabled
		{
			get
			{
				this.VerifyFixedInfo();
				// Enabled also counts fields already fixed at this edge, so the splitter stays
				// usable when no remaining field can be fixed there.
				return this._fixableFarFieldCount > 0 || this._farUnfixableCount > 0;
			}
		}
		#endregion //IsFarSplitterEnabled

		#region IsNearSplitterEnabled
		internal bool IsNearSplitterEnabled
		{
			get
			{
				this.VerifyFixedInfo();
				return this._fixableNearFieldCount > 0 || this._nearUnfixableCount > 0;
			}
		}
		#endregion //IsNearSplitterEnabled

		#region NearFixedFields
		internal IList<FieldItem> NearFixedFields
		{
			get
			{
				this.VerifyFixedInfo();
				return this._nearFixedFields;
			}
		}
		#endregion //NearFixedFields

		#region NearFixedOrigin
		internal int NearFixedOrigin
		{
			get
			{
				this.VerifyFixedInfo();
				return this._nearFixedOrigin;
			}
		}
		#endregion //NearFixedOrigin

		#region NearFixedSpan
		internal int NearFixedSpan
		{
			get
			{
				this.VerifyFixedInfo();
				return this._nearFixedSpan;
			}
		}
		#endregion //NearFixedSpan

		#region NearSplitterVisibility
		internal Visibility NearSplitterVisibility
		{
			get
			{
				this.VerifyFixedInfo();

				if ( ( this._fixableNearFieldCount <= 0 && this._nearFixedFields.Count <= 0 ) ||
					!IncludeSplitter( this._fixedUIType ) )
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}
		#endregion //NearSplitterVisibility

		#region RowCount
		internal int RowCount
		{
			get
			{
				this.VerifyFixedInfo();
				return this._rowCount;
			}
		}
		#endregion //RowCount

		#endregion //Properties

		#region Methods

		#region FlipFieldPositions

		/// <summary>
		/// Swaps the cached row and column counts without touching the version. A later
		/// recalculation therefore overwrites the swap, and one runs on the next property read if
		/// FixedFieldVersion has changed since the last verify.
		/// </summary>
		internal void FlipFieldPositions()
		{
			if ( this._layoutInfo != null )
				this._layoutInfo.FlipFieldPositions();

			int temp = this._rowCount;
			this._rowCount = this._columnCount;
			this._columnCount = temp;
		} 

		#endregion //FlipFieldPositions

		#region GetFieldInfo
		/// <summary>
		/// Uses the flattened item info from _layoutInfo when it has an entry for this field, and
		/// otherwise falls back to the field's own LayoutConstraint and FixedLocation.
		/// </summary>
		private void GetFieldInfo( FieldItem field, out int column, out int row, out int columnSpan, out int rowSpan, out FixedFieldLocation fixedLocation )
		{
			if ( _layoutInfo != null )
			{
				ItemLayoutInfo fieldInfo = this._layoutInfo.GetFlattenedFieldInfo( field, this._isHeader );
				if ( fieldInfo != null )
				{
					column = fieldInfo.Column;
					row = fieldInfo.Row;
					columnSpan = fieldInfo.ColumnSpan;
					rowSpan = fieldInfo.RowSpan;
					fixedLocation = fieldInfo._fixedLocation;

					return;
				}
			}

			GridBagConstraint fieldConstraint = field.LayoutConstraint;

			column = fieldConstraint.Column;
			columnSpan = fieldConstraint.ColumnSpan;
			row = fieldConstraint.Row;
			rowSpan = fieldConstraint.RowSpan;
			fixedLocation = field.FixedLocation;
		}
		#endregion //GetFieldInfo

		#region IncludeSplitter
		/// <summary>
		/// Only the ButtonAndSplitter and Splitter UI types produce splitter elements; any other
		/// type yields false.
		/// </summary>
		internal static bool IncludeSplitter( FixedFieldUIType type )
		{
			return type == FixedFieldUIType.ButtonAndSplitter ||
				type == FixedFieldUIType.Splitter;
		} 
		#endregion //IncludeSplitter

		#region UpdateFixedInfo
		private void UpdateFixedInfo()
		{
			// The version is recorded first because the HasFixedFields and HasFixableFields reads
			// at the end call VerifyFixedInfo again; with the version already matching, they do
			// not recurse into another update.
			this._verifiedFixedFieldVersion = this._owner.FixedFieldVersion;

			DataPresenterBase dp = this._owner.DataPresenter;

			// Initialize our metadata to default values.
			this._fixableNearFieldCount = 0;
			this._fixableFarFieldCount = 0;
			this._nearFixedFields.Clear();
			this._farFixedFields.Clear();
			this._nearFixedOrigin = this._nearFixedSpan = 0;
			this._farFixedOrigin = this._farFixedSpan = 0;
			this._columnCount = 0;
			this._rowCount = 0;
			this._farUnfixableCount = 0;
			this._nearUnfixableCount = 0;

			// If the dp is not found, get out.
			if ( dp != null && dp.IsFixedFieldsSupportedResolved )
			{
				// When dp is null or fixed fields are unsupported, everything stays at the zero
				// and empty defaults above, but the UI type is still resolved at the end.
				bool isHorizontal = this._owner.IsHorizontal;

				// These will track the maximum coordinates of the fields added.
				int maxFieldEnd = 0;
				int colCount = 0;
				int rowCount = 0;

				// Fields with IsInLayout false are skipped, so they affect neither the counts nor
				// the extents.
				foreach ( FieldItem field in this._owner.FieldItems.GetFieldItems( true, true, true ) )
				{
					if ( field.IsInLayout == false )
						continue;

					this.UpdateFixedInfoHelper( isHorizontal, ref maxFieldEnd, ref colCount, ref rowCount, field );
				}

				// If the alignment FieldLayout exists, there is some ph field alignment going on.
				FieldLayout alignmentFieldLayout = this._owner.AlignmentFieldLayout;
				// Placeholder fields feed the same running maximums, so they widen the row and
				// column counts and the far span like ordinary fields.
				if ( alignmentFieldLayout != null &&
					this._owner.PlaceholderFields != null )
				{
					// If the ph fields were not generated for the FieldLayout, we don't need to do this.
					foreach ( FieldItem placeholderField in this._owner.PlaceholderFields )
					{
						if ( placeholderField.IsInLayout == false )
							continue;

						this.UpdateFixedInfoHelper( isHorizontal, ref maxFieldEnd, ref colCount, ref rowCount, placeholderField );
					}
				}

				// Calculate the fixed far span amount.
				this._farFixedSpan = maxFieldEnd - this._farFixedOrigin;

				// Save off final calculations for the column and row count.
				this._columnCount = colCount;
				this._rowCount = rowCount;
			}

			// Resolved only after the lists and counts are final, since the owner's choice depends
			// on whether any fields are fixed or fixable.
			this._fixedUIType = this._owner.GetFixedFieldUITypeResolved( this.HasFixedFields, this.HasFixableFields );
		}

		// Extracted from UpdateFixedInfo.
		private void UpdateFixedInfoHelper( bool isHorizontal, ref int maxFieldEnd, ref int colCount, ref int rowCount, FieldItem field )
		{
			AllowFieldFixing allowFieldFixing = field.AllowFixingResolved;
			switch ( allowFieldFixing )
			{
				case AllowFieldFixing.Far:
					this._fixableFarFieldCount++;
					break;
				case AllowFieldFixing.Near:
					this._fixableNearFieldCount++;
					break;
				case AllowFieldFixing.NearOrFar:
					this._fixableNearFieldCount++;
					this._fixableFarFieldCount++;
					break;
			}

			int row, column, columnSpan, rowSpan;
			FixedFieldLocation fixedLocation;
			this.GetFieldInfo( field, out column, out row, out columnSpan, out rowSpan, out fixedLocation );

			// Calculate the far end of this field.
			int fieldStart = isHorizontal ? row : column;
			int fieldEnd = fieldStart + (isHorizontal ? rowSpan : columnSpan);
			maxFieldEnd = Math.Max( maxFieldEnd, fieldEnd );

			colCount = Math.Max( colCount, column + columnSpan );
			rowCount = Math.Max( rowCount, row + rowSpan );

			// See how this field should be fixed.
			switch ( fixedLocation )
			{
				case FixedFieldLocation.FixedToNearEdge:
					this._nearFixedFields.Add( field );
					// The near span grows to the furthest end of any near-fixed field, and the far
					// area cannot start before that end.
					this._nearFixedSpan = Math.Max( this._nearFixedSpan, fieldEnd );
					this._farFixedOrigin = Math.Max( this._farFixedOrigin, fieldEnd );

					// Track how many unfixable fields are at this edge - that's
					// so we know whether to always show the splitter.
					if ( allowFieldFixing != AllowFieldFixing.No )
						this._nearUnfixableCount = this._nearUnfixableCount + 1;

					break;
				case FixedFieldLocation.Scrollable:
					// Scrollable fields push the far origin out past their end, which keeps the
					// far area after them.
					this._farFixedOrigin = Math.Max( this._farFixedOrigin, fieldEnd );
					break;
				case FixedFieldLocation.FixedToFarEdge:
					this._farFixedFields.Add( field );
					// The far origin is pulled back to the earliest start among far-fixed fields;
					// the running value depends on the order in which fields arrive.
					this._farFixedOrigin = Math.Min( this._farFixedOrigin, fieldStart );

					// Track how many unfixable fields are at this edge - that's
					// so we know whether to always show the splitter.
					if ( allowFieldFixing != AllowFieldFixing.No )
						this._farUnfixableCount = this._farUnfixableCount + 1;

					break;
				default:
					break;
			}
		}

		#endregion //UpdateFixedInfo

		#region VerifyFixedInfo
		private void VerifyFixedInfo()
		{
			// Recalculates only when the owner's version has moved.
			if ( this._verifiedFixedFieldVersion != this._owner.FixedFieldVersion )
				this.UpdateFixedInfo(); 
		}
		#endregion //VerifyFixedInfo

		#endregion //Methods
	}
}
