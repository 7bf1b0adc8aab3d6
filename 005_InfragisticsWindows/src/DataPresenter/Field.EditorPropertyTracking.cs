/*
 * Field keeps a record of which editor-related settings have changed and which are set, using two
 * bitmasks indexed by EditorPropId. OnEditorPropChangedCallback updates those masks,
 * SynchronizeEditorProperty later copies the recorded changes onto a ValueEditor, and
 * IsFieldEquatable compares two fields through the same masks. For filtering,
 * VerifyRecordFilterRelatedCache rebuilds the default operator list, the default operator, the
 * operand input style and the operator visibility only when a dirty flag is set, and
 * IsFilterCellEntryValid checks typed entries against the current operator. Nested helpers hold
 * label and cell sizes that raise change notifications, and grid row and column slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using Infragistics.Windows.DataSources;

namespace Infragistics.Windows.DataPresenter
{
    #region Field Class

    public partial class Field : FieldItem, ISelectableItem
    {
        #region ISelectableItem Interface Members

        bool ISelectableItem.IsDraggable
        {
            // Returns false when the field has no owning layout, or when the owner's resolved
            // AllowFieldMoving is No.
            get
            {
                // Only dragable if it isn't prohibited from moving
                return _owner != null &&
                    Infragistics.Windows.DataPresenter.AllowFieldMoving.No != _owner.AllowFieldMovingResolved;
            }
        }

        bool ISelectableItem.IsSelectable
        {
            // Fields can always be selected but are never tab stops.
            get { return true; }
        }

        bool ISelectableItem.IsSelected
        {
            get { return this.IsSelected; }
        }

        bool ISelectableItem.IsTabStop
        {
            get { return false; }
        }

        #endregion //ISelectableItem Interface Members

		#region Methods

		#region SynchronizeEditorProperty

		/// <summary>
		/// Replays every recorded editor property change onto the editor. For each bit in
		/// _editorPropsChangedBits, the field's own value is copied when the matching bit in
		/// _editorPropsSetBits is on, and the editor value is cleared otherwise. For example,
		/// changed bits 0b101 with set bits 0b001 copy index 0 and clear index 2. The changed bits
		/// are never reset here, so every call re-applies all properties that have ever changed.
		/// </summary>
		internal protected virtual void SynchronizeEditorProperty( string propertyName, ValueEditor editor, bool isInFilterCell )
		{
			// This reset runs before the early return below, so it happens even when no property
			// has changed. For a tree field, ClearEditorProperty sets Stretch instead of clearing.
			long alignmentFlag = 1L << (int)EditorPropId.HorizontalContentAlignment;

			// a field that was ever a tree field needs its alignment reset when it wasn't explicitly set
			if ( _wasEverTreeField && ( _editorPropsSetBits & alignmentFlag ) == 0 )
				this.ClearEditorProperty( editor, (int)EditorPropId.HorizontalContentAlignment );

			if ( _editorPropsChangedBits == 0 )
				return;

			// A local copy is used so that consuming bits in the loop and dropping IsReadOnly
			// leave the field's record intact for later calls on record cells.
			long changedBits = _editorPropsChangedBits;

			if ( isInFilterCell )
			{
				// When the filter operand does not use the field editor, the filter cell's editor
				// gets none of the field's editor settings.
				if ( this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor )
					return;

				// the read only setting doesn't apply to the editor in a filter cell
				long readOnlyFlag = 1L << (int)EditorPropId.IsReadOnly;
				if ( this.GetIsEditorPropChanged( readOnlyFlag ) )
					changedBits &= ~readOnlyFlag;
			}

			// Bit i matches EditorPropId ordinal i and _EditorPropInfos[i]. Each handled bit is
			// removed from the local copy, so the loop stops after the highest set bit.
			for ( int i = 0; changedBits != 0; i++ )
			{
				long flag = 1L << i;

				if ( this.GetIsPropSet( changedBits, flag ) )
				{
					changedBits &= ~flag;

					if ( this.GetIsEditorPropSet( flag ) )
						this.SetEditorProperty( editor, i );
					else
						this.ClearEditorProperty( editor, i );
				}
			}
		}

		#endregion //SynchronizeEditorProperty

		#region IsFilterCellEntryValid

		/// <summary>
		/// Returns true with a null error when the entry is acceptable. Null or empty values,
		/// conditions, special operands and commands pass without checks. Other values must first
		/// fit the operator. Then, for quantitative operators with no custom evaluator, the value
		/// must also fit the field's comparison type, or be text that the cell's text converter
		/// accepts. On failure, error holds the reason.
		/// </summary>
		internal bool IsFilterCellEntryValid( object value, ComparisonOperator currentOperator, out Exception error )
		{
			error = null;

            if (GridUtilities.IsNullOrEmpty(value))
                return true;

            // Don't validate these value types. We can't be sure what kind of object a user might provide.
            if (value is ICondition ||
                value is SpecialFilterOperandBase ||
                value is System.Windows.Input.ICommand)
            {
                return true;
            }

			string errorMessage = null;
			ValueConstraint valueConstraint;
			// Culture and format come from the field, so the checks parse text the same way filter
			// evaluation does.
			CultureInfo culture = FilterConditionEvaluationContextBase.FilterValueEntryBase.GetCulture( this );
			string format = FilterConditionEvaluationContextBase.FilterValueEntryBase.GetFormat( this );

            // check to see if the value would be valid for the current operator
            if (!ComparisonCondition.IsCompareValueValid(currentOperator, value, culture, format, ref error))
            {
                // IsCompareValueValid may already have set error through the ref parameter, so it
                // is returned unchanged.
                return false;
            }

			// A resolved FilterEvaluator skips the type check, because that evaluator interprets
			// the value itself.
			if ( ComparisonCondition.IsQuantitativeComparison( currentOperator ) && this.FilterEvaluatorResolved == null )
			{
				Type valueType = FilterConditionEvaluationContextBase.GetValueTypeForQuantitativeFilterComparison( this );

				valueConstraint = new ValueConstraint();

				// Validate fills errorMessage when it fails. That message becomes the
				// ArgumentException below unless the converter fallback accepts the text.
				if ( valueConstraint.Validate( value, valueType, ValueConstraintFlags.All, culture, format, ref errorMessage ) == false )
				{
					// This fallback applies only to non-empty strings. If the cached cell text
					// converter converts the display text without reporting an error, the entry is
					// valid even though the direct type check failed.
					if ( !string.IsNullOrEmpty( value as string ) )
					{
						CellTextConverterInfo converterInfo = CellTextConverterInfo.GetCachedConverter( this );
						if ( converterInfo != null )
						{
							Exception conversionError;
							converterInfo.ConvertDisplayText( value as string, out conversionError );

							if ( conversionError == null )
								return true;
						}
					}

					error = new ArgumentException( errorMessage );
					return false;
				}
			}

			return true;
		}

		#endregion // IsFilterCellEntryValid

		#region ValidateBindingSetting

		/// <summary>
		/// A null binding, or any field that is not an UnboundField, always passes. An UnboundField
		/// that already has a BindingPath, or a BindingMode different from its dependency property
		/// default, throws InvalidOperationException. BindingPath is checked first, so it is the
		/// property named when both are set.
		/// </summary>
		internal void ValidateBindingSetting( BindingBase binding )
		{
			if (binding == null)
				return;

			UnboundField unboundField = this as UnboundField;
			if ( unboundField != null )
			{
				string invalidProp = null;

				if ( unboundField.BindingPath != null )
					invalidProp = "BindingPath";
				else if ( object.Equals(unboundField.BindingMode, UnboundField.BindingModeProperty.DefaultMetadata.DefaultValue) == false )
					invalidProp = "BindingMode";

				if ( invalidProp != null)
					throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_26B", invalidProp));
			}
		}
		#endregion //ValidateBindingSetting

		#region CacheDataType

		/// <summary>
		/// The resolved edit-as types are reset to null so they are derived again from the new data
		/// type, not from the previous one.
		/// </summary>
		private void CacheDataType( Type dataType )
		{
			_cachedDataType = dataType;
			_cachedDataTypeUnderlying = Infragistics.CoreUtilities.GetUnderlyingType( _cachedDataType );

			_cachedEditAsTypeResolved = null;
			_cachedEditAsTypeResolvedUnderlying = null;
		}

		#endregion // CacheDataType

		#region ClearEditorProperty

		/// <summary>
		/// propIndex is an EditorPropId ordinal and indexes _EditorPropInfos. For a tree field,
		/// HorizontalContentAlignment is set to Stretch rather than cleared, so the editor does not
		/// fall back to its own default.
		/// </summary>
		private void ClearEditorProperty( Infragistics.Windows.Editors.ValueEditor editor, int propIndex )
		{
			if ( EditorPropId.HorizontalContentAlignment == (EditorPropId)propIndex
				&& IsTreeField )
			{
				// In tree view the alignment is stretched by default
				editor.SetValue( Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch );
			}
			else
			{
				editor.ClearValue( _EditorPropInfos[ propIndex ]._editorProperty );
			}
		}

		#endregion // ClearEditorProperty

		#region CreateDefaultDataTable

		/// <summary>
		/// Maps each listed CLR type to one sample value. It is built once, on first use, by
		/// GetDefaultDataForType and stored in sampleData.
		/// </summary>
		private static System.Collections.Hashtable CreateDefaultDataTable()
        {
            Hashtable table = new Hashtable(20);

            table[typeof(System.DateTime)] = System.DateTime.MaxValue.Date;
            table[typeof(System.DayOfWeek)] = System.DayOfWeek.Wednesday;
            table[typeof(System.Int32)] = System.Int32.MaxValue;
            table[typeof(System.UInt32)] = System.UInt32.MaxValue;
            table[typeof(System.Int16)] = System.Int16.MaxValue;
            table[typeof(System.UInt16)] = System.UInt16.MaxValue;
            table[typeof(System.Int64)] = System.Int64.MaxValue;
            table[typeof(System.UInt64)] = System.UInt64.MaxValue;
            table[typeof(System.Single)] = 9999.8889F;
            table[typeof(System.Double)] = 999999.8999999999;
            table[typeof(System.Decimal)] = 9999999.8999999999M;
            table[typeof(System.Byte)] = System.Byte.MaxValue;
            table[typeof(System.SByte)] = System.SByte.MaxValue;
            table[typeof(System.String)] = "Text";
            table[typeof(System.Windows.Media.Color)] = System.Windows.Media.Colors.White;
            table[typeof(System.Boolean)] = false;

            return table;
        }

		/// <summary>
		/// Looks up a sample value for the editor value type, with a special case for text editors.
		/// For example, type string with dataType Int32 gives Int32.MaxValue converted to text.
		/// With type string and dataType string, or a dataType missing from the table, it falls
		/// back to sampleData[type]. Unlisted types give null, because a Hashtable indexer returns
		/// null for a missing key.
		/// </summary>
		internal static object GetDefaultDataForType(Type type, Type dataType)
		{
			// The table is created on the first call and then reused.
			if (sampleData == null)
				sampleData = CreateDefaultDataTable();

			// The type param is the editor's value type and dataType is the field's data type.
			// When the value type is string, use the sample data of the data type converted to text.
			object defaultData = null;

			if ( dataType != null && dataType != type && type == typeof( string ) )
			{
				defaultData = sampleData[dataType];

				if ( defaultData != null )
					defaultData = defaultData.ToString();
			}

			if ( null == defaultData )
				defaultData = sampleData[type];

			return defaultData;
		}

        #endregion // CreateDefaultDataTable

		#region GetIsEditorPropChanged

		/// <summary>
		/// This helper and the next check that every bit of flag is on. All callers pass a single
		/// bit, so this amounts to testing that one property.
		/// </summary>
		private bool GetIsEditorPropChanged( long flag )
		{
			return ( (this._editorPropsChangedBits & flag) == flag );
		}

		#endregion //GetIsEditorPropChanged

		#region GetIsEditorPropSet

		private bool GetIsEditorPropSet( long flag )
		{
			return ( (this._editorPropsSetBits & flag) == flag );
		}

		#endregion //GetIsEditorPropSet

		#region GetIsPropSet

		/// <summary>
		/// This is the same test as the two helpers above, but against a caller-supplied mask such
		/// as a loop's working copy.
		/// </summary>
		private bool GetIsPropSet( long props, long flag )
		{
			return ( (props & flag) == flag );
		}

		#endregion //GetIsPropSet		

		#region OnEditorPropChangedCallback

		/// <summary>
		/// Records an editor property change on the field. The changed bit is always set. The set
		/// bit is on only for a non-null newValue, so assigning null later makes
		/// SynchronizeEditorProperty clear that editor property. The last changed id is also kept.
		/// A null field is ignored.
		/// </summary>
		internal static void OnEditorPropChangedCallback(Field field, EditorPropId propId, object newValue)
		{
			if ( null == field )
				return;

			switch ( propId )
			{
				case EditorPropId.Format:
				case EditorPropId.FormatProvider:
				case EditorPropId.Mask:
				case EditorPropId.ValueToTextConverter:
				case EditorPropId.ValueToDisplayTextConverter:
					// these affect the conversion of cell values to text so
					// clear the cached converter.
					//
					field._cachedCellTextConverterInfo = null;
					break;
			}

			// EditorPropId ordinals run from 0 to 59 (LastValueMarker is 60), so each shift gives
			// a distinct bit of the long. For example, Format (22) gives 1L << 22.
			long flag = 1L << (int)propId;
			field.SetIsEditorPropChanged(flag, true);
			field.SetIsEditorPropSet(flag, true == (null != newValue));
			field._lastEditorPropChanged = propId;

            EditorPropertyInfo info = _EditorPropInfos[(int)propId];

            // Properties marked as affecting equatability can change what IsFieldEquatable
            // returns, so the owning layout is asked to schedule an invalidation. Without an
            // owner, nothing is scheduled.
            if ( info._affectsEquatability &&
                field.Owner != null )
            {
                field.Owner.PostDelayedInvalidation( true );
            }
        }

		#endregion //OnEditorPropChangedCallback

		#region OnMappedFieldPropertyChanged

		/// <summary>
		/// Mirrors the mapped tree field's fixed-state values onto this field's own dependency
		/// properties, using the property keys for read-only ones. ActualPosition is only
		/// re-raised, and other property names are ignored.
		/// </summary>
		private void OnMappedFieldPropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
		{
			switch ( e.PropertyName )
			{
				case "ActualPosition":
					// Raise a property change for our own ActualPosition property
					// since the mapped field's actual position has changed
					this.OnPropertyChanged(e.PropertyName);
					break;
				case "FixedLocation":
					this.SetValue(FieldItem.FixedLocationProperty, _mappedTreeField.FixedLocation);
					break;
				case "IsFixed":
					this.SetValue(FieldItem.IsFixedPropertyKey, _mappedTreeField.IsFixed);
					break;
				case "IsFixedStateChanging":
					this.SetValue(FieldItem.IsFixedStateChangingPropertyKey, _mappedTreeField.IsFixedStateChanging);
					break;
				case "FixedButtonVisibility":
					this.SetValue(FieldItem.FixedButtonVisibilityPropertyKey, _mappedTreeField.FixedButtonVisibility);
					break;
				default:
					break;
			}
		}

		#endregion //OnMappedFieldPropertyChanged

		#region OnNewSettings

		private void OnNewSettings()
		{
			// The handler routes each settings change into ProcessFieldSettingsPropertyChanged.
			if (null != _settings)
			{
				_settings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnSettingsPropertyChanged);

                // If the settings has a field binding and we are already connected to a parent
                // then propagate our DataContext to the settings object.
                if (_settings.HasFieldBinding && _owner != null)
                {
                    // SetCurrentValue changes the value without replacing its value source, so a
                    // DataContext set or bound on the settings object keeps working.
                    _settings.SetCurrentValue(Field.DataContextProperty, this.DataContext);
                }

            }
		}

		#endregion //OnNewSettings

		#region OnPromotedPropertyChanged

		private static void OnPromotedPropertyChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
		{
			// A change to a promoted property on the Field is handled by the same path as the
			// matching change on its settings object, matched by property name.
			ProcessResolvedFieldPropertyChanged( target as Field, e );
		}

		#endregion //OnPromotedPropertyChanged

		#region OnSettingsPropertyChanged

		private void OnSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			ProcessFieldSettingsPropertyChanged(e);
		}

		#endregion //OnSettingsPropertyChanged

		#region PrepareForExplicitAutoSizeOperation

		/// <summary>
		/// Makes sure the owning layout's style generator and its templates are ready before an
		/// explicit auto-size. Without an owner it does nothing.
		/// </summary>
		private void PrepareForExplicitAutoSizeOperation()
		{
			FieldLayout fl = _owner;

			if ( fl != null )
			{
				fl.EnsureStyleGeneratorInitialized();
				fl.VerifyStyleGeneratorTemplates();
			}
		}

		#endregion //PrepareForExplicitAutoSizeOperation

		#region ProcessFieldSettingsPropertyChanged

		private void ProcessFieldSettingsPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
            // Passes the presence of a layout and a data presenter as flags to the static
            // overload, together with the objects themselves, which may be null.
            FieldLayout fieldLayout = this.Owner;
            DataPresenterBase dp = fieldLayout != null ? fieldLayout.DataPresenter : null;

            Field.ProcessFieldSettingsPropertyChanged(e, this._settings, this, dp != null, fieldLayout != null, this, fieldLayout, dp);
        }

        #endregion //ProcessFieldSettingsPropertyChanged

        #region ProcessResolvedFieldPropertyChanged

        internal static void ProcessResolvedFieldPropertyChanged(Field field, DependencyPropertyChangedEventArgs e)
		{
			// if we are not connected to a data presenter yet, return
			if (field is null || field.Owner is null || field.Owner.DataPresenter is null)
            {
                return;
            }

            field.ProcessFieldSettingsPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(e.Property.Name));
        }

        #endregion //ProcessResolvedFieldPropertyChanged

        #region SetEditorProperty

        /// <summary>
        /// This runs only when the field's set bit is on. It copies the field's dependency property
        /// value onto the editor's matching dependency property as a local value.
        /// </summary>
        private void SetEditorProperty( Infragistics.Windows.Editors.ValueEditor editor, int propIndex )
		{
			EditorPropertyInfo info = _EditorPropInfos[propIndex];

			object value = this.GetValue( info._fieldProperty );

			editor.SetValue( info._editorProperty, value );
		}

		#endregion //SetEditorProperty

		#region SetIsEditorPropChanged

		private void SetIsEditorPropChanged( long flag, bool value )
		{
			if ( value )
				this._editorPropsChangedBits |= flag;
			else
				this._editorPropsChangedBits &= ~flag;
		}

		#endregion //SetIsEditorPropChanged

		#region SetIsEditorPropSet

		private void SetIsEditorPropSet( long flag, bool value )
		{
			if ( value )
				this._editorPropsSetBits |= flag;
			else
				this._editorPropsSetBits &= ~flag;
		}

		#endregion //SetIsEditorPropSet

		#region VerifyComparisonOperatorFlags

		/// <summary>
		/// Requires _owner to be set, because it is read without a check. Without a data presenter
		/// or an async paging source, the requested flags come back unchanged. Otherwise the result
		/// is limited to the operators that the source supports.
		/// </summary>
		private ComparisonOperatorFlags VerifyComparisonOperatorFlags( ComparisonOperatorFlags flagsToVerify )
		{
			DataPresenterBase dataPresenter = this._owner.DataPresenter;

			if ( null == dataPresenter )
				return flagsToVerify;

			IAsyncPagingDataSource pagingDataSource = dataPresenter.AsyncPagingDataSource;
			if ( null == pagingDataSource )
				return flagsToVerify;

			ComparisonOperatorFlags supportedFlags = pagingDataSource.GetSupportedComparisonOperators();
			ComparisonOperatorFlags retFlags = 0;

			// Every defined enum value is tested, including combined ones. For example, a request
			// of In | NotIn against a source supporting only In returns In.
			foreach ( ComparisonOperatorFlags flag in Enum.GetValues( typeof( ComparisonOperatorFlags ) ) )
			{
				if ( flagsToVerify.HasFlag( flag ) 
					&& supportedFlags.HasFlag( flag ) )
					retFlags |= flag;
			}

			return retFlags;
		}

		#endregion //VerifyComparisonOperatorFlags

		#region VerifyRecordFilterRelatedCache

		/// <summary>
		/// Rebuilds the cached filter defaults only when the dirty flag is set, then raises change
		/// notifications for the four resolved properties. The flag is cleared before the rebuild,
		/// so any call made during the rebuild returns at once.
		/// </summary>
		private void VerifyRecordFilterRelatedCache()
		{
			if ( _isFilterRecordCacheDirty )
			{
				_isFilterRecordCacheDirty = false;

				// Visible is the starting assumption. It is collapsed below for bool types, for a
				// single available operator, or for a report control.
				this._cachedDefaultFilterOperatorVisibility = Visibility.Visible;

				Type editAsType = this.EditAsTypeResolved;
				Type underlyingEditAsType = Infragistics.CoreUtilities.GetUnderlyingType( editAsType );

                // The ref argument receives a default operator that suits the edit type. It may be
                // replaced further down if it is not in the final set.
                this._cachedDefaultFilterOperatorDropDownItems =
					ComparisonCondition.GetCompatibleComparisonOperators( editAsType, ref this._cachedDefaultFilterOperatorDefaultValue );

				// Numeric, DateTime and other types all end up with Combo. Only bool gets a
				// different operand style and visibility.
				if ( this.IsEditAsTypeNumeric || typeof( System.DateTime ) == underlyingEditAsType
					)
				{
					this._cachedDefaultFilterOperandUIType = FilterOperandUIType.Combo;
				}
				else if ( typeof( bool ) == underlyingEditAsType )
				{
					// Simply show the value and not the operators when this is the case.
					this._cachedDefaultFilterOperandUIType = FilterOperandUIType.UseFieldEditor;
					this._cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;
				}
				else
					this._cachedDefaultFilterOperandUIType = FilterOperandUIType.Combo;

				// respect the set filter operator default value by adding its flag to the supported operations flags.
				ComparisonOperatorFlags operatorFlag = ComparisonCondition.GetComparisonOperatorFlag( this.FilterOperatorDefaultValueResolved );

				// Add the flag for the default operator to the list of supported operators. This is
				// done because the compatible operators may not include the operator for such
				// things as >= and <= but the default operator may be the one of those.
				this._cachedDefaultFilterOperatorDropDownItems |= operatorFlag;

				// In and NotIn are removed when the operand uses the field editor and that editor
				// is not XamTextEditor.
				if ( ( this._cachedDefaultFilterOperatorDropDownItems & ( ComparisonOperatorFlags.In | ComparisonOperatorFlags.NotIn ) ) != 0 &&
					FilterOperandUIType.UseFieldEditor == this.FilterOperandUITypeResolved &&
					typeof( XamTextEditor ) != this.EditorTypeResolved )
				{
					this._cachedDefaultFilterOperatorDropDownItems &= ~( ComparisonOperatorFlags.In | ComparisonOperatorFlags.NotIn );
				}

				ComparisonOperatorFlags dropDownItemsFlag = this.FilterOperatorDropDownItemsResolved;
				ComparisonOperator[] operators = ComparisonCondition.GetComparisonOperators( dropDownItemsFlag );
				int operatorCount = operators.Length;

                // With zero or one operator there is nothing to choose, so the operator picker is
                // hidden.
                if (operatorCount <= 1)
					this._cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;

				// ensure the default is one of the available operators
				if ((ComparisonCondition.GetComparisonOperatorFlag(this._cachedDefaultFilterOperatorDefaultValue) & dropDownItemsFlag) == 0)
					this._cachedDefaultFilterOperatorDefaultValue = ComparisonCondition.GetCompatibleComparisonOperator(editAsType, dropDownItemsFlag);

                // We can't support operator options in a report.
				// The DataPresenter can be null when the cached resolved properties are being built.
				DataPresenterBase dp = _owner != null ? _owner.DataPresenter : null;
				if ( dp != null && dp.IsReportControl )
                {
                    this._cachedDefaultFilterOperatorVisibility = Visibility.Collapsed;
                    this._cachedDefaultFilterOperandUIType = FilterOperandUIType.None;
                }

                // notify any bindings of the change to the "resolved" properties
                this.RaisePropertyChangedEvent("FilterOperatorDropDownItemsResolved");
				this.RaisePropertyChangedEvent("FilterOperatorDefaultValueResolved");
				this.RaisePropertyChangedEvent("FilterOperandUITypeResolved");
				this.RaisePropertyChangedEvent("FilterOperatorVisibilityResolved");
			}
		}

		#endregion //VerifyRecordFilterRelatedCache

		#endregion Methods

		#region Internal Methods

		#region IsFieldEquatable

		// Compares all relevant properties to the field passed in.
		//
		internal protected virtual bool IsFieldEquatable(Field field)
		{
			// if we are comparing to our self return true
			if (this == field)
				return true;

			// Both fields must be of exactly the same runtime type, so subclasses never match
			// their base. The field argument must not be null, because GetType is called on it.
			if (this.GetType() != field.GetType())
				return false;

			// Only properties in the equatability mask count. For example, masked set bits 0b110
			// against 0b100 fail before any values are read.
			long pbm1 = this._editorPropsSetBits & Field._EquatabilityPropsBitMask;
			long pbm2 = field._editorPropsSetBits & Field._EquatabilityPropsBitMask;

			// properties must be set on both or not set on either
			if (pbm1 != pbm2)
				return false;

			for (int i = 0; pbm1 != 0; i++)
			{
				long flag = 1L << i;

				// is the property set
				if (this.GetIsPropSet(pbm1, flag))
				{
					// clear it from the bitmask
					pbm1 &= ~flag;

					EditorPropertyInfo info = Field._EditorPropInfos[i];
					// The field's own dependency property is preferred. The editor property is
					// used only when no field property is mapped, and both are read from the Field
					// objects.
					DependencyProperty dp = info._fieldProperty != null ? info._fieldProperty : info._editorProperty;

					if (dp != null)
					{
						object value = this.GetValue(dp);
						object otherValue = field.GetValue(dp);

						// if the properties don't match
						if (Object.Equals(value, otherValue) == false)
							return false;
					}

				}

				// If the bitmask becomes 0 then bail since no point in looping any further
				if (pbm1 == 0)
					break;
			}

			// we are equatable
			return true;
		}

		#endregion //IsFieldEquatable

		#endregion Internal Methods

		#region Internal Classes

		#region ResizeValues class

		/// <summary>
		/// NaN in each value means that dimension has no resize value.
		/// </summary>
		private class ResizeValues
		{
			internal double LabelResizeWidth = double.NaN;
			internal double LabelResizeHeight = double.NaN;

			internal double CellResizeWidth = double.NaN;
			internal double CellResizeHeight = double.NaN;
		}

		#endregion // ResizeValues class

		#region FieldResizeInfo class

		/// <summary>
		/// Holds the label and cell width and height of one FieldItem as FieldSize values. Each
		/// real change bumps the item's layout version and raises a change notification for the
		/// matching resolved property.
		/// </summary>
		internal class FieldResizeInfo
		{
			private FieldItem _field;

			private FieldSize _labelWidth;
			private FieldSize _labelHeight;				
			private FieldSize _cellWidth;
			private FieldSize _cellHeight;

			#region Constructors

			internal FieldResizeInfo( FieldItem field )
			{
				GridUtilities.ValidateNotNull( field );
				_field = field;

				// All four sizes start as FieldSize.Empty until set.
				_labelWidth = 
					_labelHeight =
					_cellWidth = 
					_cellHeight = FieldSize.Empty;
			}

			internal FieldResizeInfo( FieldItem field, FieldResizeInfo initializeFrom )
				: this( field )
			{
				// Only the sizes are copied; the item stays the one passed as field.
				GridUtilities.ValidateNotNull( initializeFrom );
				_cellHeight = initializeFrom._cellHeight;
				_cellWidth = initializeFrom._cellWidth;
				_labelHeight = initializeFrom._labelHeight;
				_labelWidth = initializeFrom._labelWidth;
			}

			#endregion Constructors

			#region GetHashCode

			public override int GetHashCode()
			{
				// Combines the same five values that Equals compares, so equal instances always
				// hash alike.
				return
					_field.GetHashCode() |
					_cellHeight.GetHashCode() |
					_cellWidth.GetHashCode() |
					_labelHeight.GetHashCode() |
					_labelWidth.GetHashCode();
			}

			#endregion GetHashCode

			#region Equals

			public override bool Equals( object obj )
			{
				FieldResizeInfo other = obj as FieldResizeInfo;

				return
					other != null &&
					_field == other._field &&
					_cellHeight.Equals( other._cellHeight ) &&
					_cellWidth.Equals( other._cellWidth ) &&
					_labelHeight.Equals( other._labelHeight ) &&
					_labelWidth.Equals( other._labelWidth );
			}

			#endregion Equals

			#region Field

			internal FieldItem Field { get { return _field; } }

			#endregion Field

			#region ClearAuto

			internal void ClearAuto( bool label, bool width )
			{
				if ( GetSize( label, width ).HasAutoModeSize )
					SetSize( label, width, FieldSize.Empty );
			}

			#endregion ClearAuto

			#region ClearExplicit

			internal void ClearExplicit( bool label, bool width )
			{
				if ( GetSize( label, width ).HasExplicitSize )
					SetSize( label, width, FieldSize.Empty );
			}

			#endregion ClearExplicit

			#region Clone

			public FieldResizeInfo Clone()
			{
				// This is a shallow copy; the clone refers to the same FieldItem.
				return (FieldResizeInfo)this.MemberwiseClone();
			}

			#endregion Clone

			#region GetSize

			internal FieldSize GetSize( bool label, bool width )
			{
				if ( label )
					return width ? _labelWidth : _labelHeight;
				else
					return width ? _cellWidth : _cellHeight;
			}

			#endregion GetSize

			#region InitializeFrom

			/// <summary>
			/// resizeInfo must not be null. When it already equals this instance, nothing is copied
			/// and no version bump or notification happens. Otherwise a single notification covers
			/// all four sizes.
			/// </summary>
			internal void InitializeFrom( FieldResizeInfo resizeInfo )
			{
				if ( this.Equals( resizeInfo ) )
					return;

				_cellHeight = resizeInfo._cellHeight;
				_cellWidth = resizeInfo._cellWidth;
				_labelHeight = resizeInfo._labelHeight;
				_labelWidth = resizeInfo._labelWidth;

				this.OnPropertyChanged( "" );
			}

			#endregion InitializeFrom

			#region OnPropertyChanged

			private void OnPropertyChanged( string propertyName )
			{
				_field.BumpLayoutItemVersion();

				_field.RaisePropertyChangedEventHelper( propertyName );
			}

			#endregion OnPropertyChanged

			#region Reset

			/// <summary>
			/// Every size that is not of type AutoMode becomes a NaN size, and AutoMode sizes are
			/// kept. No change notification is raised.
			/// </summary>
			internal void Reset()
			{
				ResetNonAutoMode( ref _cellHeight );
				ResetNonAutoMode( ref _cellWidth );
				ResetNonAutoMode( ref _labelHeight );
				ResetNonAutoMode( ref _labelWidth );
			}

			private static void ResetNonAutoMode( ref FieldSize size )
			{
				if ( size.Type != ItemSizeType.AutoMode )
					size = new FieldSize( double.NaN );
			}

			#endregion Reset

			#region Restrict

			/// <summary>
			/// Clamps the chosen size and stores it only when the value changes, keeping its size
			/// type. For example, 250 with min 50 and max 200 becomes a FieldSize of 200.
			/// </summary>
			internal void Restrict( bool label, bool width, double min, double max )
			{
				FieldSize size = this.GetSize( label, width );
				double val = RestrictHelper( size.Value, min, max );

				if ( !val.Equals( size.Value ) )
					SetSize( label, width, new FieldSize( val, size.Type ) );
			}

			/// <summary>
			/// A NaN min or max means no bound on that side. The max is applied last, so when min
			/// exceeds max it wins: 10 with min 50 and max 30 gives 50, then 30.
			/// </summary>
			internal static double RestrictHelper( double val, double min, double max )
			{
				// If value is NaN (explicit auto size) then don't restrict.
				//
				if ( double.IsNaN( val ) )
					return val;

				if ( !double.IsNaN( min ) )
					val = Math.Max( min, val );
				if ( !double.IsNaN( max ) )
					val = Math.Min( max, val );

				return val;
			}

			#endregion Restrict

			#region SetSize

			internal void SetSize( bool label, bool width, FieldSize size )
			{
				if ( label )
				{
					if ( width )
						this.SetSize( ref _labelWidth, size, "LabelWidthResolved" );
					else
						this.SetSize( ref _labelHeight, size, "LabelHeightResolved" );
				}
				else
				{
					if ( width )
						this.SetSize( ref _cellWidth, size, "CellWidthResolved" );
					else
						this.SetSize( ref _cellHeight, size, "CellHeightResolved" );
				}
			}

			private void SetSize( ref FieldSize member, FieldSize newValue, string propertyName )
			{
				if ( !member.Equals( newValue ) )
				{
					// The layout manager version is bumped only when a size switches between auto
					// and non-auto and the item has an owner. The item's layout version is bumped
					// on every change through OnPropertyChanged.
					if (member.IsAuto != newValue.IsAuto && _field.Owner != null)
					{
						_field.Owner.BumpLayoutManagerVersion();
					}
					member = newValue;
					this.OnPropertyChanged( propertyName );
				}
			}

			#endregion SetSize
		}

		#endregion // FieldResizeInfo class

		#region FieldGridPosition class

		/// <summary>
		/// Row, column and span slots of a field in the layout grid. All four at zero means no
		/// position has been assigned.
		/// </summary>
		internal class FieldGridPosition
		{
			internal int Row;
			internal int Column;
			internal int RowSpan;
			internal int ColumnSpan;

			#region ToString
			public override string ToString()
			{
				return string.Format( "{0},{1},{2},{3}", Row, Column, RowSpan, ColumnSpan );
			}

			#endregion ToString

			#region IsEmpty

			internal bool IsEmpty
			{
				get
				{
					return
						Row == 0 &&
						Column == 0 &&
						RowSpan == 0 &&
						ColumnSpan == 0;
				}
			}

			#endregion IsEmpty

			#region GetSlots

			/// <summary>
			/// Horizontal orientation reads the row slot and vertical reads the column slot. The
			/// end is inclusive: Row 2 with RowSpan 3 gives end 4. A zero span, or an orientation
			/// not handled here, gives end = start - 1.
			/// </summary>
			internal void GetSlots( System.Windows.Controls.Orientation orientation, out int start, out int span, out int end )
			{
				start = 0;
				span = 0;

				switch ( orientation )
				{
					case System.Windows.Controls.Orientation.Horizontal:
						start = Row;
						span = RowSpan;
						break;
					case System.Windows.Controls.Orientation.Vertical:
						start = Column;
						span = ColumnSpan;
						break;
				}

				end = start + span - 1;
			}

			#endregion GetSlots
		}

		#endregion FieldGridPosition class

		#region DefaultValueMarker class

		// We need to be able to determine if certain setting hasn't been set so we can reflect
		// the values of the same setting in the previous objects in the chain.
		//
		internal class DefaultValueMarker
		{
			public override string ToString()
			{
				return string.Empty;
			}

			/// <summary>
			/// One shared instance stands for a setting that was not given a value.
			/// </summary>
			internal static DefaultValueMarker Instance = new DefaultValueMarker();
		}

		#endregion // DefaultValueMarker class

        #region StringCellValueEqualityComparer

        /// <summary>
        /// IEqualityComparer for non-generic dictionaries that compares string keys with a string comparer.
        /// </summary>
        private class StringCellValueEqualityComparer : System.Collections.IEqualityComparer
        {
            #region Constructor

            /// <summary>
            /// Equals applies the string comparer only when both keys are strings and falls back to
            /// object.Equals otherwise. Hashing always goes through the StringComparer, so keys
            /// that compare equal also hash alike. With an ignore-case comparer, for example, "abc"
            /// and "ABC" match and share a hash.
            /// </summary>
            internal StringCellValueEqualityComparer(StringComparer comparer)
            {
                _comparer = comparer;
            }

            #endregion Constructor

            #region Comparer

            private StringComparer _comparer;

            #endregion // Comparer

            #region IEqualityComparer Members

            bool System.Collections.IEqualityComparer.Equals(object x, object y)
            {
                if (x is string && y is string)
                    return _comparer.Equals(x, y);
                return object.Equals(x, y);
            }

            int System.Collections.IEqualityComparer.GetHashCode(object obj)
            {
                return _comparer.GetHashCode(obj);
            }

            #endregion IEqualityComparer Members
        }

        #endregion // StringCellValueEqualityComparer

		#region EditorPropertyInfo struct

		/// <summary>
		/// Links one EditorPropId to its bit, to the editor dependency property it drives and to
		/// the Field property it reads from. Sorting by bit gives the same order as sorting by id.
		/// </summary>
		private struct EditorPropertyInfo : IComparable<EditorPropertyInfo>
		{
			internal readonly long _bit;
			internal readonly short _index;
			internal readonly DependencyProperty _editorProperty;
			internal readonly DependencyProperty _fieldProperty;

			// Use this bool to determine if the property affects equatability
			internal readonly bool _affectsEquatability;

			internal EditorPropertyInfo(EditorPropId propId, DependencyProperty editorProperty, DependencyProperty fieldProperty, bool affectsEquatability = false)
			{
				_index = (short)propId;
				// For example, IsReadOnly (30) gets bit 1L << 30, the same bit used by the masks
				// on Field.
				_bit = 1L << _index;
				_editorProperty = editorProperty;
				_fieldProperty = fieldProperty;

				// Use this bool to determine if the property affects equatability
				_affectsEquatability = affectsEquatability;
			}

			public int CompareTo(EditorPropertyInfo other)
			{
				return _bit.CompareTo(other._bit);
			}

		}
		#endregion // EditorPropertyInfo struct

		#region EditorPropId enum

		/// <summary>
		/// Each ordinal is both a bit position in the editor masks and an index into
		/// _EditorPropInfos, so reordering members changes both. LastValueMarker is 60, and the
		/// real members must stay below 64 to fit in a long.
		/// </summary>
		internal enum EditorPropId : short
		{
			AcceptsArrowKeysInEditMode,
	        AcceptsReturn,
	        AcceptsTab,
	        AllowDropDown,
	        AllowShiftingAcrossSections,
	        AlwaysValidate,
	        AutoFillDate,
	        BaseUri,
	        ClipMode,
		    ComboBoxStyle,
	        DataMode,
	        DisplayMemberPath,
	        DisplayMode,
	        DisplayTemplate,
	        DisplayTemplateSelector,
	        DisplayValueSource,
	        DropDownButtonDisplayMode,
	        DropDownButtonStyle,
	        DropDownResizeMode,
	        EraDisplayMode,
	        EditTemplate,
	        EditTemplateSelector,
	        Format,
	        FormatProvider,
			HorizontalContentAlignment,
			HorizontalScrollbarVisibility,
	        ImageHeight,
	        ImageWidth,
	        InvalidValueBehavior,
	        IsEditable,
	        IsReadOnly,
	        IsThreeState,
	        ItemsSource,
	        LimitToList,
	        Mask,
			MaxDropDownHeight,
			MaxDropDownWidth,
			MinDropDownWidth,
			NullText,
	        PadChar,
			PreDropDownAreaTemplate,
	        PromptChar,
			PostDropDownAreaTemplate,
	        SelectAllBehavior,
			SpinButtonDisplayMode,
			SpinButtonStyle,
			SpinIncrement,
			SpinWrap,
	        Stretch,
			StretchDirection,
			TabNavigation,
			TextWrapping,
			TextAlignment,
			TrimFractionalZeros,
	        ValueConstraint,
	        ValueToTextConverter,
	        ValueToDisplayTextConverter,
	        ValuePath,
			VerticalContentAlignment,
			VerticalScrollbarVisibility,

			LastValueMarker,
		}
		#endregion // EditorPropId enum

	    #region FieldFlags enum

	    /// <summary>
	    /// Single-bit values that can be combined in one field state value.
	    /// </summary>
	    [Flags]
	    internal enum FieldFlags
	    {
	        CellVirtualized     = 0x1,
	        LabelVirtualized    = 0x2,
	        FilterCellVirtualized= 0x4,
	        IsInLayout          = 0x8,

	        SuppressFixedLocationInvalidate     = 0x10
	    }
	    #endregion //FieldFlags enum

	    #region SizeChangeType enum 

	    internal enum SizeChangeType
		{
			Min,
			Max,
			Size
		}

		#endregion // SizeChangeType enum

		#endregion Internal Classes
	}

	#endregion // Field Class
}
