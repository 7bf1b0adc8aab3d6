using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;

using System.Windows.Automation.Peers;
using System.Windows.Markup;

using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Describes a data field to be presented in a <see cref="DataPresenterBase"/> control.
	/// </summary>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="TextField"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="NumericField"/>
	/// <seealso cref="DateTimeField"/>
	public partial class Field : FieldItem, Infragistics.Windows.Selection.ISelectableItem
	{
		#region Filter-related Methods

		#region FilterStringComparisonTypeResolved

		/// <summary>
		/// Gets the FilterStringComparisonType specified by this Field's <see cref="FieldSettings"/> or its FieldLayout's <see cref="FieldSettings"/> or its DataPresenter's <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this type:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="FieldSortComparisonType"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		public FieldSortComparisonType FilterStringComparisonTypeResolved
		{
			get
			{
				FieldSortComparisonType t;

				if (null != this._settings)
				{
					t = this._settings.FilterStringComparisonType;

					if (FieldSortComparisonType.Default != t)
						return t;
				}

				if (null != this._owner)
				{
					FieldSettings settings = this._owner.FieldSettingsIfAllocated;

					if (null != settings)
					{
						t = settings.FilterStringComparisonType;

						if (FieldSortComparisonType.Default != t)
							return t;
					}

					DataPresenterBase dp = this._owner.DataPresenter;
					settings = null != dp ? dp.FieldSettingsIfAllocated : null;

					if (null != settings)
					{
						t = settings.FilterStringComparisonType;

						if (FieldSortComparisonType.Default != t)
							return t;
					}
				}

				return FieldSortComparisonType.CaseInsensitive;
			}
		}

		#endregion //FilterStringComparisonTypeResolved

        #region FilterComparerResolved

        /// <summary>
        /// Returns the resolved filter comparer to be used for filtering
        /// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this comparer:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="Field.FilterEvaluatorResolved"/>
		/// <seealso cref="FieldSettings.FilterComparer"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
        /// </remarks>
        public IComparer FilterComparerResolved
        {
            get
            {
                return this.GetResolvedValue<IComparer>(FieldSettings.FilterComparerProperty, null, null);
            }
        }

        #endregion //FilterComparerResolved

        #region FilterEvaluatorResolved

        /// <summary>
        /// Returns the resolved filter evaluator to be used for filtering
        /// </summary>
        /// <remarks>
        /// <p class="body">The following properties are provided to obtain this evaluator:
        /// <ol>
        /// <li><see cref="DataPresenterBase.FieldSettings"/></li>
        /// <li><see cref="FieldLayout.FieldSettings"/></li>
        /// <li><see cref="Field.Settings"/></li>
        /// </ol>
        /// </p>
        /// <seealso cref="FieldSettings.FilterEvaluator"/>
        /// <seealso cref="Field.Settings"/>
        /// <seealso cref="FieldLayout.FieldSettings"/>
        /// <seealso cref="DataPresenterBase.FieldSettings"/>
        /// </remarks>
        public Infragistics.Windows.Controls.IFilterEvaluator FilterEvaluatorResolved
        {
            get
            {
                return this.GetResolvedValue<Infragistics.Windows.Controls.IFilterEvaluator>(FieldSettings.FilterEvaluatorProperty, null, null);
            }
        }

        #endregion //FilterEvaluatorResolved

		#endregion //Filter-related Methods

        #region Format

        /// <summary>
        /// Gets/sets the string that specifies the format of the data
        /// e.g. the .NET format string e.g. "c" or a <see cref="FormatInfo"/> format string e.g. $0,462
        /// </summary>
        public string Format
        {
            get
            {
                return (string)this.GetValue(FormatProperty);
            }
            set
            {
                this.SetValue(FormatProperty, value);
            }
        }

        private static void OnFormatChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            OnEditorPropChangedCallback(target as Field, EditorPropId.Format, e.NewValue);
        }

        #endregion //Format

        #region FormatProvider

        /// <summary>
        /// Indicates the format provider to be used. If this is set and the 
        /// CultureInfo passed in to IFormattable.Format is null then this will be 
        /// passed in instead.
        /// </summary>
        public IFormatProvider FormatProvider
        {
            get
            {
                return (IFormatProvider)this.GetValue(FormatProviderProperty);
            }
            set
            {
                this.SetValue(FormatProviderProperty, value);
            }
        }

        private static void OnFormatProviderChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            OnEditorPropChangedCallback(target as Field, EditorPropId.FormatProvider, e.NewValue);
        }

        #endregion //FormatProvider

		#region GroupByComparerResolved

		/// <summary>
		/// Gets the GroupByComparer specified by this <see cref="Field"/>'s <see cref="FieldSettings"/> or its <see cref="FieldLayout"/>'s <see cref="FieldSettings"/> or its DataPresenter's <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this comparer:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="GroupByEvaluatorResolved"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public IComparer GroupByComparerResolved
		{
			get
			{
				IComparer comparer = null;

				if (null != this._settings)
				{
					comparer = this._settings.GroupByComparer;

					if (null != comparer)
						return comparer;
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						comparer = this._owner.FieldSettings.GroupByComparer;

						if (null != comparer)
							return comparer;
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						comparer = dp.FieldSettings.GroupByComparer;

						if (null != comparer)
							return comparer;
					}
				}

				return null; 
			}
		}

		#endregion //GroupByComparerResolved

		#region GroupByEvaluatorResolved

		/// <summary>
		/// Gets the GroupByEvaluator specified by this <see cref="Field"/>'s <see cref="FieldSettings"/> or its <see cref="FieldLayout"/>'s <see cref="FieldSettings"/> or its <see cref="DataPresenterBase"/>'s <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this evaluator:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="GroupByComparerResolved"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public IGroupByEvaluator GroupByEvaluatorResolved
		{
			get
			{
				if (null == _cachedGroupByEvaluator)
					_cachedGroupByEvaluator = this.InternalGroupByEvaluatorResolved;

				return _cachedGroupByEvaluator;
			}
		}

		private IGroupByEvaluator InternalGroupByEvaluatorResolved
		{
			get
			{
				IGroupByEvaluator evaluator = null;

				if (null != this._settings)
				{
					evaluator = this._settings.GroupByEvaluator;

					if (null != evaluator)
					{
						return evaluator;
					}
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						evaluator = this._owner.FieldSettings.GroupByEvaluator;

						if (null != evaluator)
						{
							return evaluator;
						}
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						evaluator = this._owner.DataPresenter.FieldSettings.GroupByEvaluator;

						if (null != evaluator)
							return evaluator;
					}
				}

				return GroupByEvaluatorFactory.CreateEvaluator( this );
			}
		}

		#endregion //GroupByEvaluatorResolved

		#region GroupByMode

		/// <summary>
		/// Gets/sets the value indicating how records are grouped by this field using a <see cref="GroupByRecordCollection"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">If this value is FieldGroupByMode.Default then the following properties are provided to obtain this mode:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="GroupByModeResolved"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// <seealso cref="FieldSortDirection"/>
		/// <seealso cref="FieldGroupByMode"/>
		/// <seealso cref="GroupByRecordCollection"/>
		/// </remarks>
		[Bindable(true)]
		public FieldGroupByMode GroupByMode
		{
			get
			{
				return (FieldGroupByMode)this.GetValue(GroupByModeProperty);
			}
			set
			{
				this.SetValue(GroupByModeProperty, value);
			}
		}
		#endregion //GroupByMode

		#region GroupByModeResolved

		/// <summary>
		/// Gets the resolved group by mode based on the <see cref="GroupByMode"/> and/or the associated <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The <see cref="GroupByMode"/> value will be returned if it is not the default.</p>
		/// <p class="body">If the <see cref="GroupByMode"/> property has not been explicitly set on the <see cref="Field"/> the following properties are provided to obtain the resolved mode:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
        /// <p class="body">If the resolved mode is still the Default then the field's <see cref="EditAsType"/> is examined to:
        /// <ul>
        /// <li>FieldGroupByMode.Text if the type is String.</li>
        /// <li>FieldGroupByMode.OutlookDate if the type is a DateTime.</li>
        /// <li>FieldGroupByMode.Value for all other types.</li>
        /// </ul>
        /// </p>
		/// <seealso cref="GroupByMode"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public FieldGroupByMode GroupByModeResolved
		{
			get
			{
				FieldGroupByMode groupByMode = this.GroupByMode;

				if (FieldGroupByMode.Default != groupByMode)
				{
					return groupByMode;
				}

				if (null != this._settings)
				{
					groupByMode = this._settings.GroupByMode;
				}

				if (FieldGroupByMode.Default != groupByMode)
					return groupByMode;

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						groupByMode = this._owner.FieldSettings.GroupByMode;

						if (FieldGroupByMode.Default != groupByMode)
							return groupByMode;
					}
                    DataPresenterBase dp = this._owner.DataPresenter;

                    if (null != dp && dp.HasFieldSettings)
                    {
                        groupByMode = dp.FieldSettings.GroupByMode;

                        if (FieldGroupByMode.Default != groupByMode)
                            return groupByMode;
                    }
				}

                // Provide a suitable default value according to the type of the field
                Type editAsType = this.EditAsTypeResolvedUnderlying;

                if (editAsType == typeof(string))
                    return FieldGroupByMode.Text;

                if (editAsType == typeof(DateTime))
                    return FieldGroupByMode.OutlookDate;

                return FieldGroupByMode.Value;
			}
		}

		#endregion //GroupByModeResolved

		#region GroupByRecordPresenterStyleResolved

		/// <summary>
		/// Gets the GroupByRecordPresenterStyle <see cref="Style"/> specified by this <see cref="Field"/>'s <see cref="FieldSettings"/> or its <see cref="FieldLayout"/>'s <see cref="FieldSettings"/> or its DataPresenter's <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this style:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public Style GroupByRecordPresenterStyleResolved
		{
			get
			{
				Style style = null;

				if (null != this._settings)
				{
					style = this._settings.GroupByRecordPresenterStyle;

					if (null != style)
						return style;
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						style = this._owner.FieldSettings.GroupByRecordPresenterStyle;
					}

					if (null != style)
						return style;

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						style = this._owner.DataPresenter.FieldSettings.GroupByRecordPresenterStyle;
					}

					if (null != style)
						return style;
				}

				return null;
			}
		}

		#endregion //GroupByRecordPresenterStyleResolved

		#region HasSettings

		/// <summary>
		/// Indicates if <see cref="Settings"/> is non-null
		/// </summary>
		[ReadOnly(true)]
		public bool HasSettings
		{
			get
			{
				return null != this._settings;
			}
		}

		#endregion //HasSettings

        #region HorizontalContentAlignment

        /// <summary>
        /// Gets/sets the horizontal content alignment of the editor to be used. If it is null then the setting
        /// on the associated FieldSettings will be used. If it is still not set then a default <see cref="HorizontalAlignment"/> 
        /// will be assigned based on the <see cref="DataType"/> of the field.
        /// </summary>
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<HorizontalAlignment>))]
        public HorizontalAlignment? HorizontalContentAlignment
        {
            get
            {
                return (HorizontalAlignment?)this.GetValue(HorizontalContentAlignmentProperty);
            }
            set
            {
                this.SetValue(HorizontalContentAlignmentProperty, value);
            }
        }

        static private void OnHorizontalContentAlignmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            OnEditorPropChangedCallback(target as Field, EditorPropId.HorizontalContentAlignment, e.NewValue);
        }

        #endregion //HorizontalContentAlignment

        #region Index

        /// <summary>
        /// Gets the index of this <see cref="Field"/> in the <see cref="Infragistics.Windows.DataPresenter.FieldLayout.Fields"/> collection for the <see cref="Infragistics.Windows.DataPresenter.FieldLayout"/>
        /// </summary>
        [ReadOnly(true)]
        public int Index
        {
            get
            {
                FieldLayout fieldLayout = this.Owner;

                if (fieldLayout == null)
                    return -1;

                FieldCollection fields = fieldLayout.Fields;

                int currentIndex = _index;

                if (currentIndex < 0 || currentIndex >= fields.Count || fields[currentIndex] != this)
                {
                    _index = -1;

                    for (int i = 0, count = fields.Count; i < count; i++)
                    {
                        fields[i]._index = i;
                    }

                    currentIndex = _index;
                }

                return currentIndex;
            }
        }

        #endregion  //Index

        #region InvalidValueBehavior

        /// <summary>
        /// Specifies how the a value editor should behave if the value being edited cannot be converted by the EditorWithMask which uses this enum value.
        /// </summary>
        /// <see cref="Infragistics.Windows.Editors.InvalidValueBehavior"/>
        /// <remarks>
        /// <p class="body">If this property is set to a non-null value then the default value will be retrieved from here, otherwise the setting
        /// on the associated <see cref="FieldSettings"/> will be used. If it is still not set then a default value will be used.</p>
        /// </remarks>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Infragistics.Windows.Editors.InvalidValueBehavior>))]
        public Infragistics.Windows.Editors.InvalidValueBehavior? InvalidValueBehavior
        {
            get
            {
                return (Infragistics.Windows.Editors.InvalidValueBehavior?)this.GetValue(InvalidValueBehaviorProperty);
            }
            set
            {
                this.SetValue(InvalidValueBehaviorProperty, value);
            }
        }

        static private void OnInvalidValueBehaviorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            OnEditorPropChangedCallback(target as Field, EditorPropId.InvalidValueBehavior, e.NewValue);
        }

        #endregion //InvalidValueBehavior

        #region InvalidValueBehaviorResolved

        /// <summary>
        /// Returns the appropriate <see cref="Infragistics.Windows.Editors.InvalidValueBehavior"/> based on the property values between the <see cref="Field"/> and the <see cref="FieldSettings"/>
        /// </summary>
        /// <value>
        ///     <para class="body">Value is based on the <see cref="InvalidValueBehavior"/> property on the Field, if that value is not set, we will return that of the 
        ///     <see cref="FieldSettings.InvalidValueBehavior"/> property.</para>
        /// </value>

        [Bindable(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Infragistics.Windows.Editors.InvalidValueBehavior InvalidValueBehaviorResolved
        {
            get
            {
                Editors.InvalidValueBehavior behavior = 0;

                if (this.GetIsEditorPropSet(1L << (int)EditorPropId.InvalidValueBehavior))
                {
                    Editors.InvalidValueBehavior? behaviorNullable = this.InvalidValueBehavior;

                    if (behaviorNullable != null && behaviorNullable != 0)
                        return (Editors.InvalidValueBehavior)behaviorNullable;
                }

                if (null != this._settings)
                {
                    behavior = this._settings.InvalidValueBehavior;
                }

                if (0 != behavior)
                    return behavior;

                if (null != this._owner)
                {
                    if (this._owner.HasFieldSettings)
                    {
                        behavior = this._owner.FieldSettings.InvalidValueBehavior;

                        if (0 != behavior)
                            return behavior;
                    }

                    DataPresenterBase dp = this._owner.DataPresenter;

                    if (null != dp && dp.HasFieldSettings)
                    {
                        behavior = this._owner.DataPresenter.FieldSettings.InvalidValueBehavior;

                        if (0 != behavior)
                            return behavior;
                    }
                }

                return 0;
            }
        }

        #endregion //InvalidValueBehaviorResolved

		#region IsEnabled

		/// <summary>
		/// Returns/sets a value indicating whether this field is enabled.
		/// </summary>
		[Bindable(true)]
		public bool IsEnabled
		{
			get
			{
				return (bool)this.GetValue(IsEnabledProperty);
			}
			set
			{
				this.SetValue(IsEnabledProperty, value);
			}
		}

		#endregion //IsEnabled

		#region IsEnabledInAddRecord

		/// <summary>
		/// Returns/sets a value indicating if this Field is enabled for the special <see cref="AddRecord"/>.
		/// </summary>
		[Bindable(true)]
		public bool IsEnabledInAddRecord
		{
			get
			{
				return (bool)this.GetValue(IsEnabledInAddRecordProperty);
			}
			set
			{
				this.SetValue(IsEnabledInAddRecordProperty, value);
			}
		}

		#endregion //IsEnabledInAddRecord

		#region IsExpandable

		/// <summary>
		/// Gets/sets whether the field is expandable in the case of complex objects or collections
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? IsExpandable
		{
			get
			{
				return (bool?)this.GetValue(IsExpandableProperty);
			}
			set
			{
				this.SetValue(IsExpandableProperty, value);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="IsExpandable"/> property should be serialized. <b>Note</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsExpandable()
		{
			return this.IsExpandable != null;
		}
		/// <summary>
		/// Resets the value of the <see cref="IsExpandable"/> property to its default (i.e. null) value. <b>Note:</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsExpandable()
		{
			this.ClearValue(Field.IsExpandableProperty);
		}

		#endregion //IsExpandable

		#region IsExpandableResolved

		/// <summary>
		/// Gets a value indicating whether this <see cref="Field"/> can have child fields
		/// </summary>
		/// <value>"true" if the child field is expandable.</value>
		/// <remarks>
		/// <p class="body">If a cached value has been determined for the field then that value is returned. Otherwise the field is expandable only if enumerables are expanded by default and the field is expandable by default.</p>
		/// <seealso cref="IsExpandable"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsExpandableResolved
		{
			get
			{
                if (this._cachedIsExpandable.HasValue)
                    return this._cachedIsExpandable.Value;
                else
                {
					return ExpandEnumerablesByDefault && _isExpandableByDefault;
                }
			}
		}

		#endregion //IsExpandableResolved

		#region IsGroupBy

		/// <summary>
		/// Gets a value indicating whether a field is used for group-by.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public bool IsGroupBy
		{
			get
			{
				return this._isGroupBy;
			}
		}

		#endregion //IsGroupBy

		#region IsPlaceholderForTreeView

		/// <summary>
		/// Gets a value indicating whether this field is a placeholder for a treeview.
		/// </summary>
		public virtual bool IsPlaceholderForTreeView
		{
			get { return false; }
		}

		#endregion //IsPlaceholderForTreeView

		#region IsPrimary

		/// <summary>
		/// Gets/sets whether this <see cref="FieldItem"/> is the primary field of its <see cref="FieldLayout"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, the first <see cref="FieldItem"/> of a <see cref="FieldLayout"/> is that layout's primary field.  You can set this property to make a specific field the primary field.</p>
		/// </remarks>
		[Bindable(true)]
		public bool IsPrimary
		{
			get
			{
				if (null != this._owner)
				{
					return this == this._owner.PrimaryField;
				}

				return this._isPrimary;
			}

			set
			{
				this._isPrimary = value;

                // The PrimaryField of the layout can be a field item even in an embedded layout so we should delete the knowledge
                // of the primary field for resolution purposes.
                //
                this._cachedCellContentAlignmentResolved = null;

				if (null != this._owner)
				{
					if (value)
					{
                        if (false == this._owner.Fields.Contains(this) && false == this._owner.FieldItems.Contains(this))
							throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_15"));
						
						this._owner.PrimaryField = this;
					}
					else if (this._owner.PrimaryField == this)
					{
						this._owner.PrimaryField = null;
					}
				}
			}
		}

		/// <summary>
		/// Indicates if the <see cref="IsPrimary"/> property should be serialized. <b>Note</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsPrimary()
		{
			return _isPrimary;
		}
        
		/// <summary>
		/// Resets the value of the <see cref="IsPrimary"/> property to its default (i.e. false) value. <b>Note:</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsPrimaryField()
		{
			this.IsPrimary = false;
		}

		#endregion //IsPrimary

        #region IsReadOnly

        /// <summary>
        /// Gets/sets a value indicating if the editor for this Field should be read only
        /// </summary>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? IsReadOnly
        {
            get
            {
                return (bool?)this.GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        static private void OnIsReadOnlyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            OnEditorPropChangedCallback(target as Field, EditorPropId.IsReadOnly, e.NewValue);
        }

        #endregion //IsReadOnly

		#region IsScrollTipField

		/// <summary>
		/// Gets/sets identifying whether the current <see cref="Field"/> is the scrolltip field for the <see cref="FieldLayout"/>
		/// </summary>
		[Bindable(true)]
		public bool IsScrollTipField
		{
			get
			{
				if (null != this._owner)
				{
                    return this == this._owner.ScrollTipField;
				}

				return this._isScrollTip;
			}

			set
			{
				this._isScrollTip = value;

				if (null != this._owner)
				{
					if (value)
					{
						if (false == this._owner.Fields.Contains(this) && false == this._owner.FieldItems.Contains(this))
							throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_16"));
						
						this._owner.ScrollTipField = this;
					}
					else if (this._owner.ScrollTipField == this)
					{
						this._owner.ScrollTipField = null;
					}
				}
			}
		}

		/// <summary>
		/// Indicates if the <see cref="IsScrollTipField"/> property should be serialized. <b>Note</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeIsScrollTipField()
		{
			return _isScrollTip;
		}
        
		/// <summary>
		/// Resets the value of the <see cref="IsScrollTipField"/> property to its default (i.e. false) value. <b>Note:</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetIsScrollTipFieldField()
		{
			this.IsScrollTipField = false;
		}

		#endregion //IsScrollTipField

		#region IsSelected

		#region OnCoerceIsSelected
		private static object OnCoerceIsSelected(DependencyObject target, object value)
		{
			Field sfi = target as Field;

			if (sfi != null && value is bool)
			{
				if (sfi._selected == (bool)value)
					return sfi._selected;

				if (null == sfi.Owner)
					return value; // this should not happen right now

				DataPresenterBase dp = sfi.Owner.DataPresenter;

				if (null != dp)
				{
					// Select the item using the Selection API. We won't know (yet) whether the item is
					// going to be pivot item, so just do a vanilla selection and let the dp figure that out.
					bool isSingleSelect = true;

					SelectionStrategyBase selectionStrategy = sfi.Owner.GetSelectionStrategyForItem( sfi );
					if ( null != selectionStrategy )
						isSingleSelect = selectionStrategy.IsSingleSelect;

					bool selected = dp.InternalSelectItem(sfi, isSingleSelect, (bool)value);

					if (selected && 1 == dp.SelectedItems.Fields.Count)
						((ISelectionHost)dp).SetPivotItem(sfi, false);

					return sfi._selected;
				}
			}

			return false;
		}
		#endregion //OnCoerceIsSelected

		/// <summary>
		/// Returns/sets whether a Field is selected.
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelected
		{
			get
			{
				return this._selected;
			}
			set
			{
				this.SetValue(IsSelectedProperty, Infragistics.KnownBoxes.FromValue(value));
			}
		}

		#endregion //IsSelected

		#region IsTabStop

		/// <summary>
		/// Returns/sets a value indicating whether this Field is visited by tabbing and arrow-key navigation.
		/// </summary>
		[Bindable(true)]
		public bool IsTabStop
		{
			get
			{
				return (bool)this.GetValue(IsTabStopProperty);
			}
			set
			{
				this.SetValue(IsTabStopProperty, value);
			}
		}

		#endregion //IsTabStop

		#region IsTabStopInAddRecord

		/// <summary>
		/// Returns/sets a value indicating if this Field is visited by tabbing and arrow-key navigation in the special <see cref="AddRecord"/>
		/// </summary>
		[Bindable(true)]
		public bool IsTabStopInAddRecord
		{
			get
			{
				return (bool)this.GetValue(IsTabStopInAddRecordProperty);
			}
			set
			{
				this.SetValue(IsTabStopInAddRecordProperty, value);
			}
		}

		#endregion //IsTabStopInAddRecord

        #region IsTreeField

        private static void OnIsTreeFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field thisField = target as Field;
            thisField._cachedIsTreeField = (bool)e.NewValue;

            if (thisField._cachedIsTreeField)
                thisField._wasEverTreeField = true;
        }

        /// <summary>
        /// Returns true if this is the Field that should contain the tree
        /// </summary>
        public bool IsTreeField
        {
            get { return this._cachedIsTreeField; }
            internal set
            {
                this.SetValue(Field.IsTreeFieldPropertyKey, KnownBoxes.FromValue(value));
            }
        }

        #endregion //IsTreeField

		#region IsUnbound

		/// <summary>
		/// Returns true if the field is unbound
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is a boolean that understands whether or not a field is unbound to a specific data source. "True" means it is <strong>NOT</strong> bound to a data source.</p>
		/// </remarks>
		[ReadOnly(true)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Use BindingType instead")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsUnbound
		{
			get { return false; }
		}

		#endregion // IsUnbound

		#region LabelClickActionResolved

		/// <summary>
		/// Returns the action that should be performed when the user clicks on this field's label
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public LabelClickAction LabelClickActionResolved
		{
			get
			{
				LabelClickAction action = LabelClickAction.Default;

				if (null != this._settings)
				{
					action = this._settings.LabelClickAction;
				}

				// then up the stack
				if (LabelClickAction.Default == action && null != this._owner)
					action = this._owner.GetDefaultLabelClickAction(this);

				if (LabelClickAction.Default == action)
				{
					// if no comparer is set and the data type is not comparable, there is nothing to sort by
					if (!((null != this._settings && null != this._settings.SortComparer)
						||
						typeof(IComparable).IsAssignableFrom(this._cachedDataTypeUnderlying)))
						action = LabelClickAction.Nothing;
				}

				if (LabelClickAction.Default == action)
				{
					action = LabelClickAction.SortByMultipleFields;
				}

				if (LabelClickAction.SortByOneFieldOnly == action ||
					LabelClickAction.SortByMultipleFields == action ||
					LabelClickAction.SortByOneFieldOnlyTriState == action ||
					LabelClickAction.SortByMultipleFieldsTriState == action)
				{
					// if field is not sortable, come back with nothing
					if (!this.AllowSortingResolved)
						action = LabelClickAction.Nothing;
				}

				return action;
			}
		}
		#endregion LabelClickActionResolved

		#region MergedCellEvaluationCriteria

		/// <summary>
		/// Gets/sets the value which indicates whether the records are being selected and/or sorted when the evaluation for merged cells occurs.
		/// </summary>
		[Bindable(true)]
		public MergedCellEvaluationCriteria MergedCellEvaluationCriteria
		{
			get
			{
				return (MergedCellEvaluationCriteria)this.GetValue(FieldSettings.MergedCellEvaluationCriteriaProperty);
			}
			set
			{
				this.SetValue(FieldSettings.MergedCellEvaluationCriteriaProperty, value);
			}
		}

		#endregion //MergedCellEvaluationCriteria

		#region MergedCellEvaluator

		/// <summary>
		/// Gets/sets the <see cref="MergedCellEvaluator"/>
		/// </summary>
		[Bindable(true)]
		public IMergedCellEvaluator MergedCellEvaluator
		{
			get
			{
				return (IMergedCellEvaluator)this.GetValue(FieldSettings.MergedCellEvaluatorProperty);
			}
			set
			{
				this.SetValue(FieldSettings.MergedCellEvaluatorProperty, value);
			}
		}

		#endregion //MergedCellEvaluator

		#region MergedCellMode

		/// <summary>
		/// Gets/sets the mode in which the merged cells are being displayed.
		/// </summary>
		[Bindable(true)]
		public MergedCellMode MergedCellMode
		{
			get
			{
				return (MergedCellMode)this.GetValue(FieldSettings.MergedCellModeProperty);
			}
			set
			{
				this.SetValue(FieldSettings.MergedCellModeProperty, value);
			}
		}

		#endregion //MergedCellMode

		#region MergedCellPresenterStyle

		private static void OnMergedCellPresenterStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			field._cachedMergedCellPresenterStyle = e.NewValue as Style;

			ProcessResolvedFieldPropertyChanged(field, e);
		}

		/// <summary>
		/// The <see cref="Style"/> that can be set to customize presentation and behavior common for all <see cref="MergedCellPresenter"/> controls displayed for this field.
		/// </summary>
		/// <seealso cref="DataRecord.MergedCellPresenterStyleResolved"/>
		[Bindable(true)]
		public Style MergedCellPresenterStyle
		{
			get
			{
				return this._cachedMergedCellPresenterStyle;
			}
			set
			{
				this.SetValue(Field.MergedCellPresenterStyleProperty, value);
			}
		}

		#endregion //MergedCellPresenterStyle

		#region NonSpecificNotificationBehaviorResolved

        /// <summary>
        /// Gets the resolved <see cref="NonSpecificNotificationBehavior"/>
        /// </summary>
        /// <value>
        /// <para class="body">First the field's <see cref="FieldSettings.NonSpecificNotificationBehavior"/> is checked and returned, provided it has a value
        /// other than <b>Default</b>. Failing that the FieldLayout's <see cref="FieldLayout.FieldSettings"/> will be checked and the value returned provided it has a value 
        /// other than <b>Default</b>. If that <b>NonSpecificNotificationBehavior</b> is still <b>Default</b> we use the DataPresenter's <see cref="DataPresenterBase.FieldSettings"/> and 
        /// return that <b>NonSpecificNotificationBehavior</b> and if that is still <b>Default</b> we use the default value, <see cref="NonSpecificNotificationBehavior.RefreshValue"/></para>
        /// </value>
        /// <seealso cref="FieldSettings.NonSpecificNotificationBehavior"/>
        /// <seealso cref="DataPresenterBase.FieldSettings"/>
        /// <seealso cref="FieldLayout.FieldSettings"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public NonSpecificNotificationBehavior NonSpecificNotificationBehaviorResolved
		{
			get { 

				if (this._cachedNonSpecificNotificationBehavior == NonSpecificNotificationBehavior.Default)
					this._cachedNonSpecificNotificationBehavior = GetNonSpecificNotificationBehaviorResolvedInternal();

				return this._cachedNonSpecificNotificationBehavior; 
			}
		}

		private NonSpecificNotificationBehavior GetNonSpecificNotificationBehaviorResolvedInternal()
		{
			NonSpecificNotificationBehavior behavior = NonSpecificNotificationBehavior.Default;

			if (null != this._settings)
			{
				behavior = this._settings.NonSpecificNotificationBehavior;
			}

			if (null != this._owner && NonSpecificNotificationBehavior.Default == behavior)
			{
				if (this._owner.HasFieldSettings)
				{
					behavior = this._owner.FieldSettings.NonSpecificNotificationBehavior;
				}

				if (NonSpecificNotificationBehavior.Default == behavior)
				{
					DataPresenterBase dataPresenter = this._owner.DataPresenter;

					if (null != dataPresenter)
					{
						if (dataPresenter.HasFieldSettings)
						{
							behavior = this._owner.DataPresenter.FieldSettings.NonSpecificNotificationBehavior;
						}
					}
				}
			}
			
			if (NonSpecificNotificationBehavior.Default == behavior)
			{
				behavior = NonSpecificNotificationBehavior.RefreshValue;
			}

			return behavior;
		}

		#endregion //NonSpecificNotificationBehaviorResolved

		#region OverallCellPosition

		/// <summary>
		/// Returns the overall cell position of this field, or that of the mapped field if this field is mapped.
		/// </summary>
		[ReadOnlyAttribute(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public FieldPosition? OverallCellPosition
		{
			get
			{
                if ( this.IsFieldMapped )
                    return this._mappedTreeField.OverallCellPosition;

				return this._cellOverallPosition;
			}
		}

        #endregion //OverallCellPosition

		#region Owner

        /// <summary>
        /// Gets the <see cref="FieldItem.Owner"/>
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override FieldLayout Owner
		{
			get
			{
				return this._owner;
			}
        }

		#endregion //Owner

		#region Settings

		/// <summary>
		/// Returns the associated FieldSettings object if any.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is lazy initialized and the setting object will be created the first time this property is accessed. If you don't want to lazy initialize settings object, query the <see cref="SettingsIfAllocated"/> property to see if the settings object has been created or not.</p>
		/// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public FieldSettings Settings
		{
			get
			{
				// On-demand initialization
				if (null == this._settings)
				{
					// No need to create the FieldSettings if the DataPresenter is in design mode
					if ( 
						this._owner == null ||
						this._owner.DataPresenter == null ||
						!DesignerProperties.GetIsInDesignMode(this._owner.DataPresenter) 
						)
					{
						this._settings = new FieldSettings();
						this.OnNewSettings();
					}
				}

				return this._settings;
			}
			set
			{
				if (value != this._settings)
				{
					if (null != this._settings)
						this._settings.PropertyChanged -= new PropertyChangedEventHandler(this.OnSettingsPropertyChanged);

					this._settings = value;

					if (null != this._settings)
						this.OnNewSettings();

					this._cachedEditAsTypeResolved = null;
					this._cachedEditAsTypeResolvedUnderlying = null;

					this.DirtyRecordFilterRelatedCache(true);
				}
			}
		}

		/// <summary>
		/// Returns the associated <see cref="FieldSettings"/> object or null if it has not be lazy initialized yet.
		/// Use this property when you don't want to create the settings object. 
		/// </summary>
		/// <remarks>Note that the <see cref="Settings"/> property lazy initialized the <see cref="FieldSettings"/> object. 
		/// Use this property in your code when you don't want to force settings object to be initialized.</remarks>
		/// <seealso cref="Settings"/>
		internal FieldSettings SettingsIfAllocated
		{
			get
			{
				return this._settings;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="Settings"/> property should be serialized. <b>Note</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		public bool ShouldSerializeSettings( )
		{
			return null != _settings && _settings.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the value of the <see cref="Settings"/> property to its default (i.e. null) value. <b>Note:</b>, this method is only included for support of the XamDesigners and it is not intended to be called directly from your code.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetSettings( )
		{
			this.Settings = null;
		}

		#endregion //Settings 

		#region SortComparerResolved

		/// <summary>
		/// Gets the SortComparer specified by this Field's <see cref="FieldSettings"/> or its FieldLayout's <see cref="FieldSettings"/> or its DataPresenter's <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this comparer:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="FieldSortComparisonType"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public IComparer SortComparerResolved
		{
			get
			{
				IComparer comparer = null;

				if (null != this._settings)
				{
					comparer = this._settings.SortComparer;

					if (null != comparer)
						return comparer;
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						comparer = this._owner.FieldSettings.SortComparer;

						if (null != comparer)
							return comparer;
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						comparer = dp.FieldSettings.SortComparer;

						if (null != comparer)
							return comparer;
					}
				}

				return null; 
			}
		}
		#endregion SortComparerResolved

		#region SortComparisonTypeResolved

		/// <summary>
		/// Gets the SortComparisonType specified by this Field's <see cref="FieldSettings"/> or its FieldLayout's <see cref="FieldSettings"/> or its DataPresenter's <see cref="FieldSettings"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The following properties are provided to obtain this type:
		/// <ol>
		/// <li><see cref="DataPresenterBase.FieldSettings"/></li>
		/// <li><see cref="FieldLayout.FieldSettings"/></li>
		/// <li><see cref="Field.Settings"/></li>
		/// </ol>
		/// </p>
		/// <seealso cref="FieldSortComparisonType"/>
		/// <seealso cref="Field.Settings"/>
		/// <seealso cref="FieldLayout.FieldSettings"/>
		/// <seealso cref="DataPresenterBase.FieldSettings"/>
		/// </remarks>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public FieldSortComparisonType SortComparisonTypeResolved
		{
			get
			{
				FieldSortComparisonType t = FieldSortComparisonType.Default;

				if (null != this._settings)
				{
					t = this._settings.SortComparisonType;
					
					if (FieldSortComparisonType.Default != t)
						return t;
				}

				if (null != this._owner)
				{
					if (this._owner.HasFieldSettings)
					{
						t = this._owner.FieldSettings.SortComparisonType;
						
						if (FieldSortComparisonType.Default != t)
							return t;
					}

					DataPresenterBase dp = this._owner.DataPresenter;

					if (null != dp && dp.HasFieldSettings)
					{
						t = dp.FieldSettings.SortComparisonType;
						
						if (FieldSortComparisonType.Default != t)
							return t;
					}
				}

				return FieldSortComparisonType.CaseSensitive;
			}
		}
		#endregion //SortComparisonTypeResolved

		#region SortStatus

		private static void OnSortStatusChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			field._cachedSortStatus = (Infragistics.Windows.Controls.SortStatus)e.NewValue;

			if (null != field._owner)
			{
				if (field._cachedSortStatus == Infragistics.Windows.Controls.SortStatus.Unsorted || (Infragistics.Windows.Controls.SortStatus)e.OldValue == Infragistics.Windows.Controls.SortStatus.Unsorted)
				{
					if (field._owner.IsInitialized && field._owner.IsInitialRecordLoaded)
					{
						if ( field.MergedCellModeResolved == Infragistics.Windows.DataPresenter.MergedCellMode.OnlyWhenSorted )
						{
							// if an unsorted field gets sorted refresh the cache
							field._owner.Fields.DirtyMergedCellFieldCache();
					
							// we need to re-evaluate the merged cells
							field.BumpVersion();
						}
					}
					else
						field._owner.Fields.DirtyMergedCellFieldCache();
				}
			}
		}

		/// <summary>
		/// Returns the sort status of the field
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public Infragistics.Windows.Controls.SortStatus SortStatus 
        { 
			get
			{
				return this._cachedSortStatus;
			}
            internal set
            {
                this.SetValue(Field.SortStatusPropertyKey, value);
            }
        }
		#endregion //SortStatus

		#region SortStatusGroupBy

		private static void OnSortStatusGroupByChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
				
			field._cachedSortStatusGroupBy = (Infragistics.Windows.Controls.SortStatus)e.NewValue;
		}

		/// <summary>
		/// Returns the sort status of the field
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public Infragistics.Windows.Controls.SortStatus SortStatusGroupBy
		{
			get
			{
				return this._cachedSortStatusGroupBy;
			}
            internal set
            {
                this.SetValue(Field.SortStatusGroupByPropertyKey, value);
            }
		}
		#endregion //SortStatusGroupBy

        #region SummaryStringFormats

        private static void OnSummaryStringFormatsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field field = target as Field;
            field._cachedSummaryStringFormats = null;
        }

        /// <summary>
        /// Gets/sets the format strings used when displaying summaries for this field
        /// </summary>
        [Bindable(true)]
        public string SummaryStringFormats
        {
            get
            {
                return (string)this.GetValue(Field.SummaryStringFormatsProperty);
            }
            set
            {
                this.SetValue(Field.SummaryStringFormatsProperty, value);
            }
        }

        private static bool ValidateSummaryStringFormats(object objVal)
        {
            string v = (string)objVal;
            string error = null;

            if (!string.IsNullOrWhiteSpace(v))
            {
                if (!SummaryStringFormatsParser.IsValid(v, out error))
                {
                    if (!string.IsNullOrEmpty(error))
                        throw new ArgumentException(error);

                    return false;
                }
            }

            return true;
        }

        #endregion //SummaryStringFormats
	}
}
