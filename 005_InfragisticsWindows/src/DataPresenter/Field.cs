/*
 * Builds a data column by registering its settings as dependency properties and linking them to
 * editor and column-settings properties. Most registrations add this class as a second owner of a
 * property already defined on a value editor or on the column settings class, with a change
 * callback. The static constructor then builds one lookup table of editor property descriptors,
 * indexed by id, plus a bitmask of the descriptors flagged as affecting equatability. Every
 * instance constructor goes through Initialize, which caches the current data type and the
 * registered default binding type. Hiding rules for tree-expander columns are resolved by their
 * own fallback chain.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using Infragistics.Windows.DataPresenter.Calculations;
using System.Globalization;

namespace Infragistics.Windows.DataPresenter
{
    #region Field Class

    /// <summary>
    /// Represents a single field in the Record.
    /// </summary>
	public partial class Field : FieldItem, ISelectableItem
	{
		#region Member Vars

		/// <summary>
		/// Both caches start at the static default type. Instance field initializers run only after
		/// the static constructor has assigned DEFAULT_DATA_TYPE, so they see typeof(object) here
		/// and not null.
		/// </summary>
		private System.Type				_cachedDataType                     = DEFAULT_DATA_TYPE;
		private System.Type				_cachedDataTypeUnderlying           = DEFAULT_DATA_TYPE;
		private bool					_isFilterRecordCacheDirty			= true;
		private int						_cachedSupportDataErrorInfoResolved	= -1;

		#endregion //Member Vars	

		#region Static Constructor

		/// <summary>
		/// The order of steps in this constructor matters. DEFAULT_DATA_TYPE must be assigned
		/// before DataTypeProperty is registered with it as the default. The editor descriptor
		/// table must come last because it reads the property fields registered above, which would
		/// still be null if the table were built earlier.
		/// </summary>
		static Field( )
		{
            #region Property registration
            // Assigned first so the DataTypeProperty registration below and the instance field
            // initializers both get typeof(object) instead of null.
            DEFAULT_DATA_TYPE = typeof( object );
            sampleData = null;

            // Field becomes a second owner of the value editor's property. The metadata sets the
            // default to null on Field and adds a change callback. Format, FormatProvider,
            // AlwaysValidate, ValueConstraint and ValueToTextConverter use the same pattern.
            AcceptsArrowKeysInEditModeProperty = Editors.ValueEditor.AcceptsArrowKeysInEditModeProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnAcceptsArrowKeysInEditModeChanged)));

            // Plain registration with no change callback, so setting this value triggers nothing
            // in Field beyond normal dependency property notification.
            AlternateBindingRetentionModeProperty = DependencyProperty.Register("AlternateBindingRetentionMode",
                typeof(BindingRetentionMode), typeof(Field), new FrameworkPropertyMetadata(BindingRetentionMode.AutoRelease));

            // The metadata passes only a change callback and a null coerce callback and gives no
            // default. The default therefore comes from the column settings' own metadata. Every
            // property added with OnPromotedPropertyChanged shares this shape: AllowEdit,
            // AllowGroupBy, AllowRecordFiltering, AllowSorting, EditorStyle, EditorType,
            // EditAsType, GroupByMode and the merged-cell settings.
            AllowCrossFieldRecordFilteringProperty = FieldSettings.AllowCrossFieldRecordFilteringProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            AllowEditProperty = FieldSettings.AllowEditProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            AllowGroupByProperty = FieldSettings.AllowGroupByProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            AllowRecordFilteringProperty = FieldSettings.AllowRecordFilteringProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            AllowSortingProperty = FieldSettings.AllowSortingProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            AlwaysValidateProperty = Editors.ValueEditor.AlwaysValidateProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnAlwaysValidateChanged)));

            // Default is UseNameBinding. Every value set is passed through CoerceBindingType
            // before OnBindingTypeChanged sees it, so the changed callback receives the coerced
            // value, not necessarily the one assigned.
            BindingTypeProperty = DependencyProperty.Register("BindingType",
                typeof(BindingType), typeof(Field), new FrameworkPropertyMetadata(BindingType.UseNameBinding, new PropertyChangedCallback(OnBindingTypeChanged), new CoerceValueCallback(CoerceBindingType)));

            // Default null. OnCalculationSettingsChanged runs whenever a settings object is
            // assigned or cleared.
            CalculationSettingsProperty = DependencyProperty.Register("CalculationSettings",
                typeof(FieldCalculationSettings), typeof(Field), new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnCalculationSettingsChanged)));

            // Unlike most settings-based properties, this one uses its own callback instead of
            // OnPromotedPropertyChanged. MergedCellPresenterStyle and
            // ExpandGroupByRecordsByDefault are handled the same way.
            CellValuePresenterStyleProperty = FieldSettings.CellValuePresenterStyleProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnCellValuePresenterStyleChanged)));

            // DataType has a validate callback but no change callback. OnValidateDataType runs on
            // every assignment, including those made by the constructors. WPF throws
            // ArgumentException when the callback returns false.
            DataTypeProperty = DependencyProperty.Register("DataType",
                typeof(Type), typeof(Field), new FrameworkPropertyMetadata(DEFAULT_DATA_TYPE), new ValidateValueCallback(OnValidateDataType));

            EditorStyleProperty = FieldSettings.EditorStyleProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            EditorTypeProperty = FieldSettings.EditorTypeProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            EditAsTypeProperty = FieldSettings.EditAsTypeProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            ExpandGroupByRecordsByDefaultProperty = FieldSettings.ExpandGroupByRecordsByDefaultProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnExpandGroupByRecordsByDefaultChanged),
                    null));

            FormatProperty = Editors.ValueEditor.FormatProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnFormatChanged)));

            FormatProviderProperty = Editors.ValueEditor.FormatProviderProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnFormatProviderChanged)));

            GroupByModeProperty = FieldSettings.GroupByModeProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            // The type is nullable and the default is null, so "not set on this field" stays
            // distinct from every real alignment value. VerticalContentAlignment and
            // InvalidValueBehavior work the same way.
            HorizontalContentAlignmentProperty = DependencyProperty.Register("HorizontalContentAlignment",
                typeof(HorizontalAlignment?), typeof(Field), new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnHorizontalContentAlignmentChanged)));

            InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior",
                typeof(InvalidValueBehavior?), typeof(Field), new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnInvalidValueBehaviorChanged)));

            // IsEnabled and IsEnabledInAddRecord are separate properties, both defaulting to true
            // and neither with a callback, so one can be turned off without affecting the other.
            IsEnabledProperty = DependencyProperty.Register("IsEnabled",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

            IsEnabledInAddRecordProperty = DependencyProperty.Register("IsEnabledInAddRecord",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

            // The (object) cast selects the default-value constructor overload. A bare null would
            // match both the object and the PropertyChangedCallback overloads and would not
            // compile.
            IsExpandableProperty = DependencyProperty.Register("IsExpandable",
                typeof(bool?), typeof(Field), new FrameworkPropertyMetadata((object)null));

            // Nullable bool with default null, so a field can leave read-only state unset instead
            // of forcing true or false.
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
                typeof(bool?), typeof(Field), new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnIsReadOnlyChanged)));

            // There is no change callback, but every value is passed through OnCoerceIsSelected,
            // so the stored selection can differ from the value assigned.
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(Field), 
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox, null, new CoerceValueCallback(OnCoerceIsSelected)));

            IsTabStopProperty = DependencyProperty.Register("IsTabStop",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

            IsTabStopInAddRecordProperty = DependencyProperty.Register("IsTabStopInAddRecord",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));

            // Registered as read-only, so only code that holds the key can set the value. The
            // public DependencyProperty at the next step is taken from the key and can only be
            // read through.
            IsTreeFieldPropertyKey = DependencyProperty.RegisterReadOnly("IsTreeField",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox,
                    new PropertyChangedCallback(OnIsTreeFieldChanged)));
            IsTreeFieldProperty = IsTreeFieldPropertyKey.DependencyProperty;

            // Read-only with default false and no callback, so setting it through the key triggers
            // nothing in Field itself.
            IsUnboundPropertyKey = DependencyProperty.RegisterReadOnly("IsUnbound",
                typeof(bool), typeof(Field), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
            IsUnboundProperty = IsUnboundPropertyKey.DependencyProperty;

            // Merged-cell criteria, evaluator and mode all share the promoted-property callback,
            // so a change to any of the three takes the same path.
            MergedCellEvaluationCriteriaProperty = FieldSettings.MergedCellEvaluationCriteriaProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            MergedCellEvaluatorProperty = FieldSettings.MergedCellEvaluatorProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            MergedCellModeProperty = FieldSettings.MergedCellModeProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnPromotedPropertyChanged),
                    null));

            MergedCellPresenterStyleProperty = FieldSettings.MergedCellPresenterStyleProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    new PropertyChangedCallback(OnMergedCellPresenterStyleChanged)));

            // SortStatus and SortStatusGroupBy are two independent read-only properties, each
            // starting at NotSorted with its own changed callback.
            SortStatusPropertyKey = DependencyProperty.RegisterReadOnly("SortStatus",
			    typeof(SortStatus), typeof(Field), new FrameworkPropertyMetadata(SortStatus.NotSorted,
				    new PropertyChangedCallback(OnSortStatusChanged)));
            SortStatusProperty = SortStatusPropertyKey.DependencyProperty;

            SortStatusGroupByPropertyKey = DependencyProperty.RegisterReadOnly("SortStatusGroupBy",
			    typeof(SortStatus), typeof(Field), new FrameworkPropertyMetadata(SortStatus.NotSorted,
				    new PropertyChangedCallback(OnSortStatusGroupByChanged)));
            SortStatusGroupByProperty = SortStatusGroupByPropertyKey.DependencyProperty;

            // ValidateSummaryStringFormats rejects a string before it is stored, and WPF then
            // throws ArgumentException, so OnSummaryStringFormatsChanged only ever sees values
            // that passed validation.
            SummaryStringFormatsProperty = DependencyProperty.Register("SummaryStringFormats",
                typeof(String),
                typeof(Field),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(OnSummaryStringFormatsChanged)),
                (ValidateValueCallback)ValidateSummaryStringFormats);


            ValueConstraintProperty = Editors.ValueEditor.ValueConstraintProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnValueConstraintChanged)));

            ValueToTextConverterProperty = Editors.ValueEditor.ValueToTextConverterProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnValueToTextConverteChanged)));

            VerticalContentAlignmentProperty = DependencyProperty.Register("VerticalContentAlignment",
                typeof(VerticalAlignment?), typeof(Field), new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnVerticalContentAlignmentChanged)));
			#endregion // Property registration

            #region InternalVersionProperty
            // No metadata is given, so Field shares the layout's metadata for this property
            // unchanged.
            InternalVersionProperty = FieldLayout.InternalVersionProperty.AddOwner(
              typeof(Field));
            #endregion //InternalVersionProperty

            #region DataContextProperty
            // add our metadata since we want to sink changed
            // notifications
            DataContextProperty = FrameworkElement.DataContextProperty.AddOwner(
                typeof(Field),
                new FrameworkPropertyMetadata((object)null,
                    new PropertyChangedCallback(OnDataContextChanged)));

            #endregion //DataContextProperty

            #region EditorPropertyInfo[] creation
            // Each entry pairs an editor id with the editor's dependency property and the matching
            // property on Field or one of its typed column classes. The loop below reads each
            // descriptor's _index, _bit and _affectsEquatability.
            EditorPropertyInfo[] editorPropInfos = new EditorPropertyInfo[]
            {
                new EditorPropertyInfo(EditorPropId.AcceptsArrowKeysInEditMode, Editors.ValueEditor.AcceptsArrowKeysInEditModeProperty, AcceptsArrowKeysInEditModeProperty, false),
                new EditorPropertyInfo(EditorPropId.AlwaysValidate, Editors.ValueEditor.AlwaysValidateProperty, AlwaysValidateProperty, true),
                new EditorPropertyInfo(EditorPropId.Format, Editors.ValueEditor.FormatProperty, FormatProperty, true),
                new EditorPropertyInfo(EditorPropId.FormatProvider, Editors.ValueEditor.FormatProviderProperty, FormatProviderProperty, true),
                new EditorPropertyInfo(EditorPropId.HorizontalContentAlignment, Control.HorizontalContentAlignmentProperty, HorizontalContentAlignmentProperty, false),
                new EditorPropertyInfo(EditorPropId.InvalidValueBehavior, Editors.ValueEditor.InvalidValueBehaviorProperty, InvalidValueBehaviorProperty, true),
                new EditorPropertyInfo(EditorPropId.IsReadOnly, Editors.ValueEditor.IsReadOnlyProperty, IsReadOnlyProperty, true),
                new EditorPropertyInfo(EditorPropId.ValueConstraint, Editors.ValueEditor.ValueConstraintProperty, ValueConstraintProperty, true),
                new EditorPropertyInfo(EditorPropId.ValueToTextConverter, Editors.ValueEditor.ValueToTextConverterProperty, ValueToTextConverterProperty, true),
                new EditorPropertyInfo(EditorPropId.VerticalContentAlignment, Control.VerticalContentAlignmentProperty, VerticalContentAlignmentProperty, true),

                new EditorPropertyInfo(EditorPropId.NullText, Editors.TextEditorBase.NullTextProperty, TextFieldBase.NullTextProperty, true),
                new EditorPropertyInfo(EditorPropId.ValueToDisplayTextConverter, Editors.TextEditorBase.ValueToDisplayTextConverterProperty, TextFieldBase.ValueToDisplayTextConverterProperty, true),

                new EditorPropertyInfo(EditorPropId.AcceptsReturn, Editors.XamTextEditor.AcceptsReturnProperty, TextField.AcceptsReturnProperty, false),
                new EditorPropertyInfo(EditorPropId.AcceptsTab, Editors.XamTextEditor.AcceptsTabProperty, TextField.AcceptsTabProperty, false),
                new EditorPropertyInfo(EditorPropId.HorizontalScrollbarVisibility, Editors.XamTextEditor.HorizontalScrollBarVisibilityProperty, TextField.HorizontalScrollBarVisibilityProperty, false),
                new EditorPropertyInfo(EditorPropId.TextAlignment, Editors.XamTextEditor.TextAlignmentProperty, TextField.TextAlignmentProperty, false),
                new EditorPropertyInfo(EditorPropId.TextWrapping, Editors.XamTextEditor.TextWrappingProperty, TextField.TextWrappingProperty, true),
                new EditorPropertyInfo(EditorPropId.VerticalScrollbarVisibility, Editors.XamTextEditor.VerticalScrollBarVisibilityProperty, TextField.VerticalScrollBarVisibilityProperty, false),

                new EditorPropertyInfo(EditorPropId.IsThreeState, Editors.XamCheckEditor.IsThreeStateProperty, CheckBoxField.IsThreeStateProperty, true),

                new EditorPropertyInfo(EditorPropId.ComboBoxStyle, Editors.XamComboEditor.ComboBoxStyleProperty, ComboBoxField.ComboBoxStyleProperty, true),
                new EditorPropertyInfo(EditorPropId.DisplayMemberPath, Editors.XamComboEditor.DisplayMemberPathProperty, ComboBoxField.DisplayMemberPathProperty, true),
                new EditorPropertyInfo(EditorPropId.DisplayValueSource, Editors.XamComboEditor.DisplayValueSourceProperty, ComboBoxField.DisplayValueSourceProperty, true),
                new EditorPropertyInfo(EditorPropId.DropDownButtonDisplayMode, Editors.XamComboEditor.DropDownButtonDisplayModeProperty, ComboBoxField.DropDownButtonDisplayModeProperty, false),
                new EditorPropertyInfo(EditorPropId.DropDownButtonStyle, Editors.XamComboEditor.DropDownButtonStyleProperty, ComboBoxField.DropDownButtonStyleProperty, false),
                new EditorPropertyInfo(EditorPropId.DropDownResizeMode, Editors.XamComboEditor.DropDownResizeModeProperty, ComboBoxField.DropDownResizeModeProperty, false),
                new EditorPropertyInfo(EditorPropId.IsEditable, Editors.XamComboEditor.IsEditableProperty, ComboBoxField.IsEditableProperty, true),
                new EditorPropertyInfo(EditorPropId.ItemsSource, Editors.XamComboEditor.ItemsSourceProperty, ComboBoxField.ItemsSourceProperty, true),
                new EditorPropertyInfo(EditorPropId.LimitToList, Editors.XamComboEditor.LimitToListProperty, ComboBoxField.LimitToListProperty, true),
                new EditorPropertyInfo(EditorPropId.MaxDropDownHeight, Editors.XamComboEditor.MaxDropDownHeightProperty, ComboBoxField.MaxDropDownHeightProperty, false),
                new EditorPropertyInfo(EditorPropId.MaxDropDownWidth, Editors.XamComboEditor.MaxDropDownWidthProperty, ComboBoxField.MaxDropDownWidthProperty, false),
                new EditorPropertyInfo(EditorPropId.MinDropDownWidth, Editors.XamComboEditor.MinDropDownWidthProperty, ComboBoxField.MinDropDownWidthProperty, false),
                new EditorPropertyInfo(EditorPropId.PreDropDownAreaTemplate, Editors.XamComboEditor.PreDropDownAreaTemplateProperty, ComboBoxField.PreDropDownAreaTemplateProperty, true),
                new EditorPropertyInfo(EditorPropId.PostDropDownAreaTemplate, Editors.XamComboEditor.PostDropDownAreaTemplateProperty, ComboBoxField.PostDropDownAreaTemplateProperty, true),
                new EditorPropertyInfo(EditorPropId.ValuePath, Editors.XamComboEditor.ValuePathProperty, ComboBoxField.ValuePathProperty, true),

                new EditorPropertyInfo(EditorPropId.AllowShiftingAcrossSections, Editors.XamMaskedEditor.AllowShiftingAcrossSectionsProperty, MaskedTextField.AllowShiftingAcrossSectionsProperty, false),
                new EditorPropertyInfo(EditorPropId.AutoFillDate, Editors.XamMaskedEditor.AutoFillDateProperty, MaskedTextField.AutoFillDateProperty, false),
                new EditorPropertyInfo(EditorPropId.ClipMode, Editors.XamMaskedEditor.ClipModeProperty, MaskedTextField.ClipModeProperty, false),
                new EditorPropertyInfo(EditorPropId.DataMode, Editors.XamMaskedEditor.DataModeProperty, MaskedTextField.DataModeProperty, false),
                new EditorPropertyInfo(EditorPropId.DisplayMode, Editors.XamMaskedEditor.DisplayModeProperty, MaskedTextField.DisplayModeProperty, true),
                new EditorPropertyInfo(EditorPropId.Mask, Editors.XamMaskedEditor.MaskProperty, MaskedTextField.MaskProperty, true),
                new EditorPropertyInfo(EditorPropId.PadChar, Editors.XamMaskedEditor.PadCharProperty, MaskedTextField.PadCharProperty, true),
                new EditorPropertyInfo(EditorPropId.PromptChar, Editors.XamMaskedEditor.PromptCharProperty, MaskedTextField.PromptCharProperty, true),
                new EditorPropertyInfo(EditorPropId.SelectAllBehavior, Editors.XamMaskedEditor.SelectAllBehaviorProperty, MaskedTextField.SelectAllBehaviorProperty, false),
                new EditorPropertyInfo(EditorPropId.SpinButtonDisplayMode, Editors.XamMaskedEditor.SpinButtonDisplayModeProperty, MaskedTextField.SpinButtonDisplayModeProperty, false),
                new EditorPropertyInfo(EditorPropId.SpinButtonStyle, Editors.XamMaskedEditor.SpinButtonStyleProperty, MaskedTextField.SpinButtonStyleProperty, false),
                new EditorPropertyInfo(EditorPropId.SpinIncrement, Editors.XamMaskedEditor.SpinIncrementProperty, MaskedTextField.SpinIncrementProperty, false),
                new EditorPropertyInfo(EditorPropId.SpinWrap, Editors.XamMaskedEditor.SpinWrapProperty, MaskedTextField.SpinWrapProperty, false),
                new EditorPropertyInfo(EditorPropId.TabNavigation, Editors.XamMaskedEditor.TabNavigationProperty, MaskedTextField.TabNavigationProperty, false),
                new EditorPropertyInfo(EditorPropId.TrimFractionalZeros, Editors.XamMaskedEditor.TrimFractionalZerosProperty, MaskedTextField.TrimFractionalZerosProperty, true),

                new EditorPropertyInfo(EditorPropId.AllowDropDown, Editors.XamDateTimeEditor.AllowDropDownProperty, DateTimeField.AllowDropDownProperty, false),
                new EditorPropertyInfo(EditorPropId.EraDisplayMode, Editors.XamDateTimeEditor.EraDisplayModeProperty, DateTimeField.EraDisplayModeProperty, true),

                new EditorPropertyInfo(EditorPropId.DisplayTemplate, Editors.TemplateEditor.DisplayDataTemplateProperty, TemplateField.DisplayTemplateProperty, true),
                new EditorPropertyInfo(EditorPropId.DisplayTemplateSelector, Editors.TemplateEditor.DisplayDataTemplateSelectorProperty, TemplateField.DisplayTemplateSelectorProperty, true),
                new EditorPropertyInfo(EditorPropId.EditTemplate, Editors.TemplateEditor.EditDataTemplateProperty, TemplateField.EditTemplateProperty, false),
                new EditorPropertyInfo(EditorPropId.EditTemplateSelector, Editors.TemplateEditor.EditDataTemplateSelectorProperty, TemplateField.EditTemplateSelectorProperty, false),

                new EditorPropertyInfo(EditorPropId.Stretch, Editors.ImageEditor.StretchProperty, ImageField.StretchProperty, true),
                new EditorPropertyInfo(EditorPropId.StretchDirection, Editors.ImageEditor.StretchDirectionProperty, ImageField.StretchDirectionProperty, true),
                new EditorPropertyInfo(EditorPropId.ImageHeight, Editors.ImageEditor.ImageHeightProperty, ImageField.ImageHeightProperty, true),
                new EditorPropertyInfo(EditorPropId.ImageWidth, Editors.ImageEditor.ImageWidthProperty, ImageField.ImageWidthProperty, true),
                new EditorPropertyInfo(EditorPropId.BaseUri, Editors.ImageEditor.BaseUriProperty, ImageField.BaseUriProperty, true)
            };

            // The table has 60 slots, one for each of the 60 descriptors listed above. An id whose
            // integer value is 60 or more would throw IndexOutOfRangeException in the loop.
            _EditorPropInfos = new EditorPropertyInfo[60];
            // The mask is a long, so it has 64 bit positions for OR-ing descriptor bits into.
            _EquatabilityPropsBitMask = 0L;

            // index the infos by their id and collect the bits of the
            // properties that affect equatability
            for (int i = 0; i < editorPropInfos.Length; i++)
            {
                EditorPropertyInfo info = editorPropInfos[i];

                // The table is indexed by id, so any id can be looked up directly. If two
                // descriptors share an id, the later one silently replaces the earlier one.
                _EditorPropInfos[(int)info._index] = info;

                // Example: if only Format and Mask were flagged, the mask would end up as the OR
                // of their two bits, and every other descriptor's bit would stay clear.
                if (info._affectsEquatability)
                    _EquatabilityPropsBitMask |= info._bit;
            }
            #endregion // EditorPropertyInfo[] creation
        }

		#endregion //Static Constructor

		#region Constructors

		/// <summary>
		/// Public constructor.
		/// </summary>
		public Field( )
		{
			// Every public constructor chains down to this one, so Initialize runs exactly once,
			// before any name, type or label is assigned.
			this.Initialize();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
        /// <param name="name">The <see cref="Field.Name"/> of the Field.</param>
		public Field( string name ) : this( )
		{
			// Runs after Initialize, so the cached data type at this point is still the default
			// typeof(object).
			this.Name = name;
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
        /// <param name="name">The <see cref="Field.Name"/> of the Field.</param>
        /// <param name="dataType">The <see cref="Field.DataType"/> of the Field.</param>
		public Field( string name, System.Type dataType ) : this( name )
		{
			// Assigned after Initialize has already cached the default type, so OnValidateDataType
			// checks this value on assignment.
			this.DataType = dataType;
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
        /// <param name="name">The <see cref="Field.Name"/> of the Field.</param>
        /// <param name="label">The <see cref="FieldItem.Label"/> of the Field.</param>
		public Field( string name, object label ) : this( name )
		{
			// Sets the label directly, unlike the internal constructor, which goes through
			// InitializeDefaultLabel.
			this.Label = label;
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
        /// <param name="name">The <see cref="Field.Name"/> of the Field.</param>
        /// <param name="dataType">The <see cref="Field.DataType"/> of the Field.</param>
        /// <param name="label">The <see cref="FieldItem.Label"/> of the Field.</param>
		public Field( string name, System.Type dataType, object label ) : this( name, dataType )
		{
			this.Label = label;
		}

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="dataType">The <see cref="Field.DataType"/> of the Field.</param>
        /// <param name="name">The <see cref="Field.Name"/> of the Field.</param>
        /// <param name="label">The <see cref="FieldItem.Label"/> of the Field.</param>
        internal Field(System.Type dataType, string name, object label)
        {
            // Marks the field as created automatically, not by the public constructors.
            _autoGenerated = true;
            // DataType is assigned here before Initialize runs, unlike in the public constructors.
            // So Initialize reads back this type instead of the registered default.
            this.DataType = dataType;
            this.Name = name;
            this.InitializeDefaultLabel(label);
            _dataTypeExplicitySet = false;
            // Initialize runs last here, after DataType and Name have been set.
            this.Initialize();
        }

        private void Initialize()
        {
            // base.GetValue returns either the value set earlier or the registered typeof(object)
            // default. The as-cast gives null if the stored value is not a Type.
            this.CacheDataType(base.GetValue(DataTypeProperty) as System.Type);
            // The default is read through this.GetType(), so a derived class that overrides
            // BindingTypeProperty metadata gets its own default cached. The cache must be filled
            // here because the changed callback does not fire for a value that is never set.
            _cachedBindingType = (BindingType)BindingTypeProperty.GetMetadata(
                this.GetType()).DefaultValue;
        }
		#endregion //Constructors

		#region Base Class Overrides

		#region AllowGroupByResolved_Internal

		/// <summary>
		/// Forwards to AllowGroupByResolved, so the internal and public resolutions always agree.
		/// </summary>
		internal override bool AllowGroupByResolved_Internal
		{
			get { return this.AllowGroupByResolved; }
		}
		#endregion //AllowGroupByResolved_Internal

		#region AllowHidingResolved_internal

		/// <summary>
		/// Only tree-view expander fields get special handling. Resolution takes the field's own
		/// AllowHiding first, then _settings.AllowHiding, and finally Never. Example: field Default
		/// and settings Always gives Always; both Default gives Never.
		/// </summary>
		internal override AllowFieldHiding AllowHidingResolved_internal
		{
			get
			{
				// Tree fields are always allowed to be hidden by the UI unless
				// it is explicitly set on the field or the field settings
				if (this.IsTreeViewExpander)
				{
					// The value set on the field itself takes priority over the field settings.
					AllowFieldHiding ah = this.AllowHiding;

					if (ah != AllowFieldHiding.Default)
						return ah;

					// With no settings object, ah stays Default and the code falls through to the
					// final return.
					if (null != this._settings)
						ah = this._settings.AllowHiding;

					if (ah != AllowFieldHiding.Default)
						return ah;

					// Reached only when both the field and its settings leave AllowHiding at
					// Default.
					return AllowFieldHiding.Never;
				}

				// Fields that are not tree expanders use the base class resolution unchanged.
				return base.AllowHidingResolved_internal;
			}
		}
		#endregion //AllowHidingResolved_internal
		#endregion //Base Class Overrides
	}

	#endregion // Field Class
}
