/*
 * Builds value keys from a field's resolved display settings, so that cells, filter cells and
 * labels whose settings match compare equal and hash alike. Each constructor reads the resolved
 * styles, editor types and flags once from the FieldItem and its owning FieldLayout, then computes
 * a hash up front. The keys are snapshots: later changes to the field's settings do not update an
 * existing key. In a report control, and for labels in a few other cases, a key uses the field
 * itself instead. Equality then compares the fields with ==, and the hash is the field's own hash.
 * When cell presenters are used, CellElementKey holds the field's LabelElementKey, so two cell
 * keys are equal only if their label keys are equal too.
 */
using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	#region CellElementKey class
	/// <summary>
	/// The hash leaves out _isVertical, _labelKey and the field, although Equals compares all
	/// three. Keys that differ only in those members share a hash but compare unequal.
	/// </summary>
	internal class CellElementKey : IEquatable<CellElementKey>
	{
		#region Private members

		private bool _isExpandable = false;
		private bool _isVertical;

		private System.Windows.Style _cellPresenterStyle;
		private System.Windows.Style _cellValuePresenterStyle;
		private System.Windows.Style _editorStyle;
		private CellContentAlignment _cellContentAlignment;
		private Type _editAsType;
		private Type _editorType;
		private bool _isPrinting;
		private FieldItem _field;
		private bool _isTreeField;
		private bool _isPlaceholderField;

		/// <summary>
		/// Stores the combined GetHashCode for the key values.
		/// </summary>
		private int _hashCode;

		/// <summary>
		/// This is set only when cell presenters are used and stays null otherwise. object.Equals
		/// treats two null label keys as equal.
		/// </summary>
		private LabelElementKey _labelKey;

		#endregion //Private members

		#region Constructor

		internal CellElementKey(FieldItem fieldItem)
		{
			FieldLayout fieldLayout = fieldItem.Owner;

			// A field with no owner layout is treated as not using cell presenters, so its cell
			// presenter style and label key stay null.
			bool useCellPresenters = fieldLayout != null 
				&& fieldLayout.UseCellPresenters;

			if (useCellPresenters)
				this._cellPresenterStyle = fieldItem.CellPresenterStyleResolved;

			// A missing layout counts as vertical.
			this._isVertical = (fieldLayout == null || fieldLayout.IsHorizontal == false);

			// A FieldItem that is not a Field keeps the defaults for every Field-specific member:
			// false, null, or the zero enum value.
			Field fld = fieldItem as Field;
			if (null != fld)
			{
				this._isExpandable = fld.IsExpandableResolved;

				this._cellValuePresenterStyle = fld.CellValuePresenterStyleResolved;
				this._editorStyle = fld.EditorStyleResolved;
				this._cellContentAlignment = fld.CellContentAlignmentResolved;
				this._editAsType = fld.EditAsTypeResolved;
				this._editorType = fld.EditorTypeResolved;
				this._isTreeField = fld.IsTreeField;
				this._isPlaceholderField = fld.IsPlaceholderForTreeView;
			}

			if (useCellPresenters)
				this._labelKey = fieldItem.LabelElementKey;

			this._field = fieldItem;

			// At this point the constructor needs a non-null Owner that has a DataPresenter.
			this._isPrinting = fieldLayout.DataPresenter.IsReportControl;

			// A printing key skips the hash, so _hashCode stays 0 and GetHashCode returns the
			// field's hash instead.
			if (this._isPrinting)
				return;

			int hash = 0;

			if (this._isExpandable)
			{
				hash += 1;
			}
			

			// Each style or type hash is divided by 20 before it is added, which keeps each term
			// small. Integer division truncates toward zero, so a hash of 45 adds 2 and a hash of
			// -45 adds -2.
			if (null != this._cellPresenterStyle)
				hash += this._cellPresenterStyle.GetHashCode()/20;

			if (null != this._cellValuePresenterStyle)
				hash += this._cellValuePresenterStyle.GetHashCode()/20;

			if (null != this._editorStyle)
				hash += this._editorStyle.GetHashCode()/20;

			// The alignment enum's numeric value is added as is.
			hash += (int)this._cellContentAlignment;
			
			if (this._editAsType != null)
				hash += this._editAsType.GetHashCode()/20;

			if (this._editorType != null)
				hash += this._editorType.GetHashCode()/20;

			// These fixed offsets give tree fields and tree placeholders different hashes from
			// otherwise identical fields.
			if (this._isTreeField)
				hash += 153;

			if (this._isPlaceholderField)
				hash += 77;

			this._hashCode = hash;
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Determines whether the specified object is equal to this instance of CellElementKey.
		/// </summary>
		/// <param name="obj">Object to compare to this instance.</param>
		public override bool Equals( object obj )
		{
			CellElementKey that = obj as CellElementKey;
			return this.Equals(that);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			if (this._isPrinting)
				return _field.GetHashCode();

			return this._hashCode;
		}

		#endregion //Base class overrides	

		#region Equals

		public bool Equals(CellElementKey key)
		{
			if (key == null)
				return false;

			// In printing mode the field alone decides equality, which matches GetHashCode
			// returning the field's hash.
			if (this._isPrinting)
				return this._field == key._field;

			// The field comparison is last, so it runs only after every cached setting has
			// matched.
			return
				this._isVertical == key._isVertical &&
				this._isExpandable == key._isExpandable &&
				object.Equals(this._cellPresenterStyle, key._cellPresenterStyle) &&
				object.Equals(this._cellValuePresenterStyle, key._cellValuePresenterStyle) &&
				object.Equals(this._editorStyle, key._editorStyle) &&
				this._cellContentAlignment == key._cellContentAlignment &&
				this._editAsType == key._editAsType &&
				this._editorType == key._editorType &&
				this._isTreeField == key._isTreeField &&
				this._isPlaceholderField == key._isPlaceholderField &&
				object.Equals(this._labelKey, key._labelKey) &&
				_field.IsFieldItemEquatable( key._field );
		} 

		#endregion //Equals
	}
	#endregion //CellElementKey class

	#region FilterCellElementKey class
	/// <summary>
	/// Outside printing, Equals never compares the fields themselves, so filter cells of different
	/// fields with identical settings share a key. The hash uses only the operand UI type, the
	/// editor type and the edit-as type.
	/// </summary>
	internal class FilterCellElementKey : IEquatable<FilterCellElementKey>
	{
		#region Private members

		private System.Windows.Style _cellPresenterStyle;
		private System.Windows.Style _cellValuePresenterStyle;
		private System.Windows.Style _editorStyle;
		private Type _editAsType;
		private Type _editorType;
		private FilterOperandUIType _operandUIType;
		private Visibility _clearButtonVisibility;
		private Visibility _filterOperatorVisibility;
		private CellContentAlignment _cellContentAlignment;
		private bool _isPrinting;
		private FieldItem _field;

		/// <summary>
		/// Stores the combined GetHashCode for the key values.
		/// </summary>
		private int _hashCode;

		#endregion //Private members

		#region Constructor

		internal FilterCellElementKey(FieldItem field)
		{
			FieldLayout fieldLayout = field.Owner;

			Field fld = field as Field;

			bool useCellPresenters = fieldLayout != null
				&& fieldLayout.UseCellPresenters;

			if (useCellPresenters)
				this._cellPresenterStyle = field.CellPresenterStyleResolved;

			if (null != fld)
			{
				// The lambda selects which FieldSettings property to resolve, so the
				// filter-specific styles are used here instead of the normal cell styles.
				this._cellValuePresenterStyle = fld.GetFieldSettingsStyleResolved(fs => fs.FilterCellValuePresenterStyle);
				this._editorStyle = fld.GetFieldSettingsStyleResolved(fs => fs.FilterCellEditorStyle);
				this._clearButtonVisibility = fld.FilterClearButtonVisibilityResolved;
				this._operandUIType = fld.FilterOperandUITypeResolved;
				this._editorType = fld.FilterEditorTypeResolved;
				this._editAsType = fld.FilterEditAsTypeResolved;
				this._filterOperatorVisibility = fld.FilterOperatorVisibilityResolved;
			}

			// Alignment is read for any FieldItem, unlike the Field-only members above.
			this._cellContentAlignment = field.CellContentAlignmentResolved;

			// Like the cell key, this needs a non-null Owner that has a DataPresenter.
			this._isPrinting = fieldLayout.DataPresenter.IsReportControl;

			this._field = field;

			if (this._isPrinting)
				return;

			// Unlike CellElementKey, the hashes here are added without dividing.
			this._hashCode = this._operandUIType.GetHashCode();

			if (null != this._editorType)
				this._hashCode += this._editorType.GetHashCode();

			if (null != this._editAsType)
				this._hashCode += this._editAsType.GetHashCode();
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Determines whether the specified object is equal to this instance of FilterCellElementKey.
		/// </summary>
		/// <param name="obj">Object to compare to this instance.</param>
		public override bool Equals( object obj )
		{
			FilterCellElementKey that = obj as FilterCellElementKey;
			return this.Equals(that);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			if (this._isPrinting)
				return this._field.GetHashCode();

			return this._hashCode;
		}

		/// <summary>
		/// Returns a string representation of this instance
		/// </summary>
		public override string ToString()
		{
			return this._field.ToString();
		}

		#endregion //Base class overrides		

		#region Equals

		public bool Equals(FilterCellElementKey key)
		{
			if (key == null)
				return false;

			if (this._isPrinting)
				return this._field == key._field;

			return
				object.Equals(this._cellPresenterStyle, key._cellPresenterStyle) &&
				object.Equals(this._cellValuePresenterStyle, key._cellValuePresenterStyle) &&
				object.Equals(this._editorStyle, key._editorStyle) &&
				this._editAsType == key._editAsType &&
				this._editorType == key._editorType &&
				this._operandUIType == key._operandUIType &&
				this._clearButtonVisibility == key._clearButtonVisibility &&
				this._filterOperatorVisibility == key._filterOperatorVisibility &&
				this._cellContentAlignment == key._cellContentAlignment;
		} 

		#endregion //Equals
	}
	#endregion // FilterCellElementKey class

	#region LabelElementKey
	/// <summary>
	/// Keys are equal when their style, label line count, alignment and indent level match. In
	/// field mode, only the field decides.
	/// </summary>
	internal class LabelElementKey : System.IEquatable<LabelElementKey>
	{
		#region Member vars

		private System.Windows.Style _labelPresenterStyle;
		/// <summary>
		/// When this is true, only _field matters for Equals and GetHashCode. _field is stored only
		/// in that case.
		/// </summary>
		private bool _useFieldAsKey;
		private FieldItem _field;
		private int _lineCount;
		private int _hashCode;
		/// <summary>
		/// This stays 0 unless the current view indents labels for nested fields.
		/// </summary>
		private int _labelIndentLevel;

		private CellContentAlignment _cellContentAlignment;

		#endregion //Member vars

		#region Constructor

		internal LabelElementKey(FieldItem field)
		{
			FieldLayout fieldLayout = field.Owner;

			if (fieldLayout != null)
			{
                DataPresenterBase dp = field.DataPresenter;
                ViewBase view = dp != null ? dp.CurrentViewInternal : null;

                if (view != null && view.IndentLabelsForNestedFields)
                    this._labelIndentLevel = field.NestingDepth;
			}

			FieldGroup fieldGroup = field as FieldGroup;
			if (fieldGroup != null)
			{
				this._labelPresenterStyle = fieldGroup.LabelPresenterStyleResolved;
			}
			else
			{
				// Any FieldItem that is neither a FieldGroup nor a Field makes this cast throw
				// InvalidCastException.
				Field fld = (Field)field;

					this._labelPresenterStyle = fld.GetFieldSettingsStyleResolved(fs => fs.LabelPresenterStyle);
			}

			this._lineCount = field.LabelLineCount;
			
			this._cellContentAlignment = field.CellContentAlignmentResolved;

			// Any one of three conditions switches to field mode: a report control, wrapped label
			// text under cell presenters, or a field group.
			this._useFieldAsKey = fieldLayout.DataPresenter.IsReportControl;

			if (fieldLayout.UseCellPresenters && field.LabelTextWrappingResolved != TextWrapping.NoWrap)
				this._useFieldAsKey = true;

			if (fieldGroup != null)
				this._useFieldAsKey = true;

			if (this._useFieldAsKey)
			{
				this._field = field;
				return;
			}

			// int.GetHashCode returns the int itself. For example, line count 2, no style and
			// indent level 1 give 2 + 100 plus the alignment hash.
			this._hashCode = this._lineCount.GetHashCode();

			this._hashCode += (null != this._labelPresenterStyle ? this._labelPresenterStyle.GetHashCode() : 0) + 
				this._cellContentAlignment.GetHashCode() +
				this._labelIndentLevel.GetHashCode() * 100;
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Determines whether the specified object is equal to this instance of LabelElementKey.
		/// </summary>
		/// <param name="obj">Object to compare to this instance.</param>
		public override bool Equals( object obj )
		{
			return obj is LabelElementKey && Equals((LabelElementKey)obj );
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		public override int GetHashCode()
		{
			if (this._useFieldAsKey)
				return this._field.GetHashCode();

			return this._hashCode;
		}
		#endregion

		#region Equals


		public bool Equals(LabelElementKey other)
		{
			if (other == null)
				return false;

			if (this._useFieldAsKey)
				return this._field == other._field;

			// Styles are compared with ==, where the cell keys use object.Equals.
			return other != null &&
				other._labelPresenterStyle == this._labelPresenterStyle &&
				other._lineCount == this._lineCount &&
				other._cellContentAlignment == this._cellContentAlignment &&
				other._labelIndentLevel == this._labelIndentLevel;
		} 
		#endregion //Equals
	}
	#endregion //LabelElementKey 
}
