using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Infragistics.Collections;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Calculations;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The member variables and dependency property identifiers of the field, which the static
	/// constructor in Field.cs registers and the other parts of the class read.
	/// </summary>
	public partial class Field
	{
		#region Static Members

		/// <summary>
		/// The data type of a field whose type is not known: typeof(object), assigned first in the static constructor.
		/// </summary>
		private static readonly Type DEFAULT_DATA_TYPE;

		/// <summary>
		/// The binding type of a field matched to the data item's properties: one bound by its name.
		/// The field layout looks up the property of that name for such a field.
		/// </summary>
		internal const BindingType UnboundFieldBindingType = BindingType.UseNameBinding;

		/// <summary>
		/// Sample values by type, built on the first call of GetDefaultDataForType.
		/// </summary>
		private static Hashtable sampleData;

		/// <summary>
		/// The editor property infos indexed by their <see cref="EditorPropId"/>.
		/// </summary>
		private static readonly EditorPropertyInfo[] _EditorPropInfos;

		/// <summary>
		/// The bits of the editor properties that affect whether two fields' editors are equatable.
		/// </summary>
		private static readonly long _EquatabilityPropsBitMask;

		/// <summary>
		/// The shared marker returned by UnMappedField; created on first use.
		/// </summary>
		private static Field _UnMappedField;

		#endregion //Static Members

		#region Dependency Property Identifiers

		/// <summary>
		/// Identifies the <see cref="AcceptsArrowKeysInEditMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AcceptsArrowKeysInEditModeProperty;

		/// <summary>
		/// Identifies the <see cref="AllowCrossFieldRecordFiltering"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowCrossFieldRecordFilteringProperty;

		/// <summary>
		/// Identifies the <see cref="AllowEdit"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowEditProperty;

		/// <summary>
		/// Identifies the <see cref="AllowGroupBy"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowGroupByProperty;

		/// <summary>
		/// Identifies the <see cref="AllowRecordFiltering"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowRecordFilteringProperty;

		/// <summary>
		/// Identifies the <see cref="AllowSorting"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AllowSortingProperty;

		/// <summary>
		/// Identifies the <see cref="AlternateBindingRetentionMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AlternateBindingRetentionModeProperty;

		/// <summary>
		/// Identifies the <see cref="AlwaysValidate"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AlwaysValidateProperty;

		/// <summary>
		/// Identifies the <see cref="BindingType"/> dependency property
		/// </summary>
		public static readonly DependencyProperty BindingTypeProperty;

		/// <summary>
		/// Identifies the <see cref="CalculationSettings"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CalculationSettingsProperty;

		/// <summary>
		/// Identifies the <see cref="CellValuePresenterStyle"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CellValuePresenterStyleProperty;

		/// <summary>
		/// Identifies the <see cref="DataContext"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DataContextProperty;

		/// <summary>
		/// Identifies the <see cref="DataType"/> dependency property
		/// </summary>
		public static readonly DependencyProperty DataTypeProperty;

		/// <summary>
		/// Identifies the <see cref="EditAsType"/> dependency property
		/// </summary>
		public static readonly DependencyProperty EditAsTypeProperty;

		/// <summary>
		/// Identifies the <see cref="EditorStyle"/> dependency property
		/// </summary>
		public static readonly DependencyProperty EditorStyleProperty;

		/// <summary>
		/// Identifies the <see cref="EditorType"/> dependency property
		/// </summary>
		public static readonly DependencyProperty EditorTypeProperty;

		/// <summary>
		/// Identifies the <see cref="ExpandGroupByRecordsByDefault"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ExpandGroupByRecordsByDefaultProperty;

		/// <summary>
		/// Identifies the <see cref="Format"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FormatProperty;

		/// <summary>
		/// Identifies the <see cref="FormatProvider"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FormatProviderProperty;

		/// <summary>
		/// Identifies the <see cref="GroupByMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty GroupByModeProperty;

		/// <summary>
		/// Identifies the <see cref="HorizontalContentAlignment"/> dependency property
		/// </summary>
		public static readonly DependencyProperty HorizontalContentAlignmentProperty;

		internal static readonly DependencyProperty InternalVersionProperty;

		/// <summary>
		/// Identifies the <see cref="InvalidValueBehavior"/> dependency property
		/// </summary>
		public static readonly DependencyProperty InvalidValueBehaviorProperty;

		/// <summary>
		/// Identifies the <see cref="IsEnabled"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsEnabledProperty;

		/// <summary>
		/// Identifies the <see cref="IsEnabledInAddRecord"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsEnabledInAddRecordProperty;

		/// <summary>
		/// Identifies the <see cref="IsExpandable"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsExpandableProperty;

		/// <summary>
		/// Identifies the <see cref="IsReadOnly"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyProperty;

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty;

		/// <summary>
		/// Identifies the <see cref="IsTabStop"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTabStopProperty;

		/// <summary>
		/// Identifies the <see cref="IsTabStopInAddRecord"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTabStopInAddRecordProperty;

		private static readonly DependencyPropertyKey IsTreeFieldPropertyKey;

		/// <summary>
		/// Identifies the <see cref="IsTreeField"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsTreeFieldProperty;

		internal static readonly DependencyPropertyKey IsUnboundPropertyKey;

		/// <summary>
		/// Identifies the <see cref="IsUnbound"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsUnboundProperty;

		/// <summary>
		/// Identifies the <see cref="MergedCellEvaluationCriteria"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MergedCellEvaluationCriteriaProperty;

		/// <summary>
		/// Identifies the <see cref="MergedCellEvaluator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MergedCellEvaluatorProperty;

		/// <summary>
		/// Identifies the <see cref="MergedCellMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MergedCellModeProperty;

		/// <summary>
		/// Identifies the <see cref="MergedCellPresenterStyle"/> dependency property
		/// </summary>
		public static readonly DependencyProperty MergedCellPresenterStyleProperty;

		private static readonly DependencyPropertyKey SortStatusPropertyKey;

		/// <summary>
		/// Identifies the <see cref="SortStatus"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SortStatusProperty;

		private static readonly DependencyPropertyKey SortStatusGroupByPropertyKey;

		/// <summary>
		/// Identifies the <see cref="SortStatusGroupBy"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SortStatusGroupByProperty;

		/// <summary>
		/// Identifies the <see cref="SummaryStringFormats"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SummaryStringFormatsProperty;

		/// <summary>
		/// Identifies the <see cref="ValueConstraint"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ValueConstraintProperty;

		/// <summary>
		/// Identifies the <see cref="ValueToTextConverter"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ValueToTextConverterProperty;

		/// <summary>
		/// Identifies the <see cref="VerticalContentAlignment"/> dependency property
		/// </summary>
		public static readonly DependencyProperty VerticalContentAlignmentProperty;

		#endregion //Dependency Property Identifiers

		#region Member Variables

		private FieldLayout _owner;
		private FieldSettings _settings;
		private object _ownerTree;
		private int _index = -1;
		private bool _autoGenerated;
		private bool _dataTypeExplicitySet;
		private bool _selected;
		private bool _isGroupBy;
		private bool _isPrimary;
		private bool _isScrollTip;
		private bool _ignoreFieldVisibilityOverrides;
		private bool _isExpandableByDefault;
		private bool _isBoundToRootProperty;
		private bool _isPropertyDescriptorInitialized;
		private int _propertyDescriptorVersion;
		private bool _hasCellValuePresenterStyleSelector;
		private bool _hasEditorStyleSelector;
		private FieldPosition? _cellOverallPosition;

		// binding
		private BindingBase _alternateBinding;
		private ResolvedRecordFilterCollection.AlternatBindingValueHolder _altBindingValueHolder;
		private Binding _cellContentAlignmentBinding;
		private CellBindingCollection _cellBindings;
		private IValueConverter _converter;
		private CultureInfo _converterCulture;
		private CultureInfo _converterCultureResolved;
		private object _converterParameter;

		// calculation
		private FieldCalculationSettings _calculationSettings;
		private Infragistics.Windows.Internal.PropertyValueTracker _calcSettingsPropertyTracker;

		// the editor properties set (and changed since they were last applied) on this field, one bit per EditorPropId
		private long _editorPropsSetBits;
		private long _editorPropsChangedBits;
		private EditorPropId _lastEditorPropChanged;

		// tree view mapping
		private Field _mappedTreeField;
		private WeakList<Field> _fieldsMappedToThisField;
		private bool _cachedIsTreeField;
		private bool _wasEverTreeField;

		// navigation indexes, -1 until the field is found in the map
		private int _navigationIndex = -1;
		private int _navigationIndexCompressedCell = -1;
		private int _navigationIndexCompressedLabel = -1;

		// merged cells
		private DataRecord _lastRecordTestedForMerge;
		private object _lastMergedCellValue;

		// filtering
		private ComparisonOperator? _lastFilterOperator;
		private Visibility _cachedDefaultFilterOperatorVisibility;
		private ComparisonOperatorFlags _cachedDefaultFilterOperatorDropDownItems;
		private ComparisonOperator _cachedDefaultFilterOperatorDefaultValue;
		private FilterOperandUIType _cachedDefaultFilterOperandUIType;

		// cached property values, null (or Default) until resolved again
		private BindingType _cachedBindingType;
		private CellContentAlignment? _cachedCellContentAlignmentResolved;
		internal CellTextConverterInfo _cachedCellTextConverterInfo;
		private Stack<CellValuePresenter> _cachedCellValuePresenters;
		private Style _cachedCellValuePresenterStyle;
		private Style _cachedMergedCellPresenterStyle;
		private int? _cachedDataValueChangedHistoryLimitResolved;
		private bool? _cachedDataValueChangedNotificationsActiveResolved;
		private DataValueChangedScope? _cachedDataValueChangedScopeResolved;
		private Type _cachedEditAsTypeResolved;
		private Type _cachedEditAsTypeResolvedUnderlying;
		private bool? _cachedExpandGroupByRecordsByDefault;
		private IGroupByEvaluator _cachedGroupByEvaluator;
		private bool? _cachedIsExpandable;
		private NonSpecificNotificationBehavior _cachedNonSpecificNotificationBehavior;
		private SortStatus _cachedSortStatus;
		private SortStatus _cachedSortStatusGroupBy;
		private Dictionary<string, string> _cachedSummaryStringFormats;

		#endregion //Member Variables
	}
}
