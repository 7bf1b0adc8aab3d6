using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;

using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldItem
    /// <summary>
	/// Abstract base class that represents a field or field group.
	/// </summary>
	/// <seealso cref="FieldLayout.Fields"/>
	/// <seealso cref="Field"/>
	/// <seealso cref="FieldGroup"/>
	public abstract partial class FieldItem : DependencyObjectNotifier
	{
		#region Member variables

		private FieldGroup		_parentGroup;
		private Field.FieldGridPosition _cellPosition		= new Field.FieldGridPosition();

		private int				_layoutVersion				= 0;
		private Stack<ContentControl>	_cachedLabelPresenters;

		private string			_cachedName					= string.Empty;
		private FixedFieldLocation	_cachedFixedLocation;

		private Field.FieldFlags	_fieldFlags					= 0;
		private bool			_nameExplicitySet			= false;
		private FilterCellElementKey _filterCellElementKey;
		private CPGridBagLayoutManager	_cachedCPLayoutManager;
		private int				_autoSizeVersion			= 1;
		private int				_templateCellIndex			= -1;

		private CellElementKey	_cellElementKey;
		private LabelElementKey	_labelElementKey;
		private Binding			_visibilityBinding;

		private FieldLength?	_cachedWidth, _cachedHeight;

		private FieldLayoutItem	_cellLayoutItem;
		private FieldLayoutItem _labelLayoutItem;
		private GridBagConstraint _layoutConstraint;
		
		private Field.FieldResizeInfo _explicitResizeInfo;

		private int _labelLineCount;
		private int _indexInParentGroup;
		private int _layoutItemVersion;
		private FieldPosition? _labelOverallPosition;

		private object _defaultLabel	= Field.DefaultValueMarker.Instance;
		internal bool _hasPendingInitialAutoSize = true;
		private bool _ignoreParentGroupVisibility;

		private FixedFieldLocation _actualFixedLocation;

		private object _cachedLabel;
		private TextAlignment? _cachedLabelTextAlignment;
		private TextTrimming? _cachedLabelTextTrimming;
		private TextWrapping? _cachedLabelTextWrapping;
		private Visibility _cachedVisibility;
		#endregion //Member variables

		#region Constructor

		internal FieldItem()
		{
			_cachedFixedLocation = this.FixedLocation;
		}

		#endregion //Constructor

        #region Base class overrides

        #region OnPropertyChanged

        /// <summary>
        /// Called when any dependency property has been changed on the item.
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            FieldLayout fl = this.Owner;
            // Only bother calling this method when the property has actually changed
            bool? oldAllowLabelVirtualizationResolved = false;
            if (fl != null && e.Property == FieldItem.LabelProperty)
                oldAllowLabelVirtualizationResolved = this.AllowLabelVirtualizationResolved;

            base.OnPropertyChanged(e);

            DependencyProperty p = e.Property;
            if (p == FieldItem.LabelProperty)
            {
                if (fl != null && oldAllowLabelVirtualizationResolved.HasValue)
                {
                    if (oldAllowLabelVirtualizationResolved.Value != this.AllowLabelVirtualizationResolved)
                    {
                        if (null != fl.TemplateDataRecordCache)
                            fl.BumpTemplateVersion(false);
                    }
                }
            }
            else if (p == FieldItem.VisibilityProperty)
            {
                // If this property changes, raise the VisibilityResolved property changed
                // so the forwarding element's binding get an update.
                if (fl != null)
                {
					DataPresenterBase dp = fl.DataPresenter;
					if (dp != null)
					{
						Field field = this as Field;
						if (field != null)
							fl.Fields.OnIsExpandableFieldInvalidated(field);

						fl.OnFieldVisibilityChanged(this);
					}
                }

				this.BumpLayoutItemVersion();
                this.RaisePropertyChangedEvent("VisibilityResolved");
            }
        }
        #endregion //OnPropertyChanged

        #endregion // Base class overrides

        #region Public interface
		#region Public properties

			#region ActualPosition

		/// <summary>
		/// Returns a <see cref="FieldPosition"/> structure representing the field's actual row/column position as used for layout.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="FieldPosition"/> structure exposes four properties, <b>Row</b>, <b>Column</b>, <b>RowSpan</b> and <b>ColumnSpan</b>.
		/// Those properties reflect the actual row/column info as was used for layout, or reserved for this field, or would have been used
		/// for layout if this field was displayed.
		/// </para>
		/// <para class="body">
		/// Note - this could be different from those values that are exposed by the field itself, as returned by the <see cref="Row"/>,
		///  <see cref="Column"/>, <see cref="RowSpan"/> and <see cref="ColumnSpan"/> properties, since the layout may rely on
		///  explicitly set field position information (that wouldn't get reflected by those field properties), and may adjust the
		///  field positions to use empty cells (for example bump a field down a row, if it would overlap with another field).
		/// </para>
		/// <seealso cref="FieldPosition"/>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FieldPosition ActualPosition
		{
			get
			{
				FieldLayout layout = this.Owner;

                if (layout != null && layout.IsTreeView)
                {
                    if (this.IsFieldMapped)
                        return this.MappedTreeField.ActualPosition;
                }

				// Fall back to trying to reconstruct the position info from the explicitly specified positions
				if (null != layout)
				{
					LayoutInfo li = layout.GetFieldLayoutInfo(true, false);

					ItemLayoutInfo itemLayoutInfo = li != null ? li[this] : null;

					if (null != itemLayoutInfo)
						return new FieldPosition(itemLayoutInfo.Column, itemLayoutInfo.Row, itemLayoutInfo.ColumnSpan, itemLayoutInfo.RowSpan);
				}

				Field.FieldGridPosition fieldGridPosition = this.GridPosition;

				if (null != fieldGridPosition && false == fieldGridPosition.IsEmpty)
					return new FieldPosition(fieldGridPosition.Column, fieldGridPosition.Row, fieldGridPosition.ColumnSpan, fieldGridPosition.RowSpan);

				// Finally fall back to the row/column settings
				return new FieldPosition(this.Column, this.Row, this.ColumnSpan, this.RowSpan);
			}
			set
			{
				this.SetActualPosition(value, false);
			}
		}
		#endregion //ActualPosition

		#region AllowCellVirtualizationResolved

		/// <summary>
		/// Returns the effective value of <see cref="FieldSettings.AllowCellVirtualization"/>.
		/// </summary>
		[Bindable( true )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public bool AllowCellVirtualizationResolved
		{
			get { return this.GetAllowCellVirtualizationResolved(null); }
		}

		#endregion //AllowCellVirtualizationResolved

		#region AllowLabelVirtualizationResolved

		/// <summary>
		/// Returns whether the label of the item may be virtualized.
		/// </summary>
		[Bindable( true )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public abstract bool AllowLabelVirtualizationResolved
		{
			get;
		}

		#endregion //AllowLabelVirtualizationResolved

		#region AllowFixing

		private static void OnPromotedPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field field = target as Field;
			if (field != null)
				Field.ProcessResolvedFieldPropertyChanged(field, e);
			else
			{
				FieldItem fieldItem = (FieldItem)target;
				if (e.Property == FieldItem.AllowHidingProperty)
					fieldItem.RaisePropertyChangedEvent("AllowHidingResolved");
				else if (e.Property == FieldItem.AllowResizeProperty)
					fieldItem.RaisePropertyChangedEvent("AllowResizeResolved");
				else
					fieldItem.RaisePropertyChangedEvent("AllowFixingResolved");
			}
		}

		/// <summary>
		/// Identifies the <see cref="AllowFixing"/> property.
		/// </summary>
		public static readonly DependencyProperty AllowFixingProperty = FieldSettings.AllowFixingProperty.AddOwner(typeof(FieldItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(FieldItem.OnPromotedPropertyChanged), null));
		
		/// <summary>
		/// Used to determine whether or not this field item can be 'fixed' to either the left or right edge of the data area.
		/// </summary>
		/// <seealso cref="FieldSettings.AllowFixingProperty"/>
		/// <seealso cref="IsFixed"/>
		/// <seealso cref="ActualFixedLocation"/>
		/// <seealso cref="FieldLayoutSettings.AllowFieldFixingDefault"/>
		[Bindable(true)]
		public AllowFieldFixing AllowFixing
		{
			get { return (AllowFieldFixing)this.GetValue(FieldItem.AllowFixingProperty); }
			set { this.SetValue(FieldItem.AllowFixingProperty, value); }
		}

		/// <summary>
		/// Returns the value of the <see cref="P:AllowFixing"/> property.
		/// </summary>
		/// <seealso cref="AllowFixing"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public AllowFieldFixing AllowFixingResolved
		{
			get
			{
				// Items within a field group cannot be fixed themselves.
				if (this.ParentFieldGroup != null)
					return AllowFieldFixing.No;

				AllowFieldFixing local = this.AllowFixing;

				if (local != AllowFieldFixing.Default)
					return local;

				FieldLayout fieldLayout = this.Owner;
				DataPresenterBase dp = fieldLayout != null ? fieldLayout.DataPresenter : null;

				if ( null != dp && dp.IsFixedFieldsSupportedResolved )
				{
					Field field = this as Field;

					// first look to the field's settings
					if (null != field && field.HasSettings)
						local = field.Settings.AllowFixing;

					// then look to the FLO settings via the default
					if ( local == AllowFieldFixing.Default && null != fieldLayout )
						local = fieldLayout.GetDefaultAllowFieldFixing( );
				}

				if (local != AllowFieldFixing.Default)
					return local;

				return AllowFieldFixing.No;
			}
		}

		#endregion //AllowFixing

		#region AllowHiding

		/// <summary>
		/// Identifies the <see cref="AllowHiding"/> dependency property
		/// </summary>
		/// <seealso cref="AllowHiding"/>
		public static readonly DependencyProperty AllowHidingProperty = FieldSettings.AllowHidingProperty.AddOwner(typeof(FieldItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(FieldItem.OnPromotedPropertyChanged), null));

		/// <summary>
		/// Indicated whether this field item can be hidden by the user.
		/// </summary>
		/// <seealso cref="AllowHidingProperty"/> 
		[Bindable(true)]
		public AllowFieldHiding AllowHiding
		{
			get { return (AllowFieldHiding)this.GetValue(FieldItem.AllowHidingProperty); }
			set { this.SetValue(FieldItem.AllowHidingProperty, value); }
		}

		/// <summary>
		/// Returns the value of the <see cref="P:AllowHiding"/> property.
		/// </summary>
		/// <seealso cref="AllowHiding"/>
		[Browsable( false )]
		public AllowFieldHiding AllowHidingResolved
		{
			get { return AllowHidingResolved_internal; }
		}
		#endregion //AllowHiding

		#region AllowResize

		/// <summary>
		/// Identifies the <see cref="AllowResize"/> dependency property
		/// </summary>
		/// <seealso cref="AllowResize"/>
		public static readonly DependencyProperty AllowResizeProperty = FieldSettings.AllowResizeProperty.AddOwner(typeof(FieldItem), new FrameworkPropertyMetadata(new PropertyChangedCallback(FieldItem.OnPromotedPropertyChanged), null));

		/// <summary>
		/// Indicates whether the field's width or height can be resized by the user a the run-time.
		/// </summary>
		/// <seealso cref="AllowResizeProperty"/>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<bool>))]
		public bool? AllowResize
		{
			get { return (bool?)this.GetValue(FieldItem.AllowResizeProperty); }
			set { this.SetValue(FieldItem.AllowResizeProperty, value); }
		}

		/// <summary>
		/// Returns the value of the <see cref="P:AllowResize"/> dependency property.
		/// </summary>
		/// <seealso cref="AllowResize"/>
		[Bindable( true )]
		[Browsable( false )]
		[ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool AllowResizeResolved
		{
			get 
			{ 
				bool? val = this.AllowResize; // this is the fields setting
				if (val != null)
					return (bool)val;

				Field f = this as Field;
				if (null != f && null != f.SettingsIfAllocated)
					val = f.Settings.AllowResize;

				if (val != null)
					return (bool)val;

				return null == this.Owner || this.Owner.GetDefaultAllowResize( this ); 
			}
		}
		#endregion //AllowResize

		#region CellContentAlignmentResolved

		/// <summary>
		/// Returns the resolved alignment of the cell content relative to the label.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[Bindable( true )]
		[ReadOnly( true )]
		public abstract CellContentAlignment CellContentAlignmentResolved
		{
			get;
		}

		#endregion //CellContentAlignmentResolved

		#region Column

		private static bool OnValidateRowColumnSetting(object value)
		{
			return (int)value >= 0;
		}

		private static void OnRowOrColumnChange(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fieldItem = target as FieldItem;

			if (null != fieldItem && null != fieldItem.Owner && null != fieldItem.Owner.DataPresenter && fieldItem.VisibilityResolved != Visibility.Collapsed)
			{
				fieldItem.Owner.PostDelayedInvalidation(true);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Column"/> dependency property
		/// </summary>
		/// <seealso cref="Column"/>
		public static readonly DependencyProperty ColumnProperty =
			DependencyProperty.Register("Column",
									typeof(int),
									typeof(FieldItem),
									new FrameworkPropertyMetadata((int)0, new PropertyChangedCallback(OnRowOrColumnChange)),
									new ValidateValueCallback(OnValidateRowColumnSetting)
									);

		/// <summary>
		/// Gets/sets on which column this field will appear in the grid layout. This defines not only the column in the grid layout, 
		/// but also the order in which a card's fields appear in a stack layout.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// If this property is not set, the column will be automatically determined based on AddRecord order and the grid layout.
		/// A column value of 0 is the same as no explicity column.
		/// </para>
		/// <para class="note">
		/// <b>Note:</b> Any grid cells not filled with a field have a width equivalent to the width of the current minimum column width. 
		/// Therefore, it is possible to have a field that has a layout grid column > 0, but does not appear on the far left of the control.
		/// </para>
		/// </remarks>
		/// <seealso cref="ColumnSpan"/>
		/// <seealso cref="Row"/>
		/// <seealso cref="ColumnProperty"/>
		/// <seealso cref="FieldLayoutSettings.MinimumColumnWidth"/>
		[Bindable( true )]
		public int Column
		{
			get 
			{
				return (int)this.GetValue( ColumnProperty ); 
			}
			set 
			{	
				this.SetValue( ColumnProperty, value ); 
			}
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeColumn( )
		{
			return this.Column > 0;
		}

		/// <summary>
		/// Resets the value of the associated dependency property to 0.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetColumn() 
		{
			this.ClearValue( ColumnProperty );
		}
		#endregion //Column

		#region ColumnSpan

		private static object OnCoerceRowColumnSpan(DependencyObject target, object value)
		{
			if ((int)value < 1)
				return 1;

			return value;
		}

		/// <summary>
		/// Identifies the <see cref="ColumnSpan"/> dependency property
		/// </summary>
		/// <seealso cref="ColumnSpan"/>
		public static readonly DependencyProperty ColumnSpanProperty =
			DependencyProperty.Register("ColumnSpan",
									typeof(int),
									typeof(FieldItem),
									new FrameworkPropertyMetadata((int)1, new PropertyChangedCallback(OnRowOrColumnChange), new CoerceValueCallback(OnCoerceRowColumnSpan))
									);

		/// <summary>
		/// Gets/sets on how many columns this field will span.
		/// </summary>
		/// <seealso cref="Column"/>
		/// <seealso cref="Row"/>
		/// <seealso cref="ColumnSpanProperty"/>
		[Bindable( true )]
		public int ColumnSpan
		{
			get 
			{ 
				return (int)this.GetValue( ColumnSpanProperty ); 
			}
			set 
			{ 
				this.SetValue( ColumnSpanProperty, value ); 
			}
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeColumnSpan( )
		{
			return this.ColumnSpan >= 0;
		}

		/// <summary>
		/// Resets the value of the associated dependency property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetColumnSpan( )
		{
			this.ClearValue( ColumnSpanProperty );
		}
		#endregion //ColumnSpan

		#region FixedButtonVisibility

		/// <summary>
		/// Identifies the <see cref="FixedButtonVisibility"/> dependency property
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property is automatically computed based on <see cref="IsFixed"/> and <see cref="FieldLayoutSettings.FixedFieldUIResolved"/>.
		/// </para>
		/// </remarks>
		/// <seealso cref="FixedButtonVisibility"/>
		internal static readonly DependencyPropertyKey FixedButtonVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("FixedButtonVisibility",
			typeof(Visibility), typeof(FieldItem),
			new FrameworkPropertyMetadata( KnownBoxes.VisibilityCollapsedBox ) );

		/// <summary>
		/// Identifies the <see cref="FixedButtonVisibility"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FixedButtonVisibilityProperty = FixedButtonVisibilityPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns a value indicating if the pin button should be displayed for the field.
		/// </summary>
		/// <seealso cref="FixedButtonVisibilityProperty"/>
		[Bindable( true )]
		[ReadOnly( true )]
		public Visibility FixedButtonVisibility
		{
			get { return (Visibility)this.GetValue( FixedButtonVisibilityProperty ); }
		}
		#endregion //FixedButtonVisibility

		#region FixedLocation

		private static object FixedFieldLocationScrollable = FixedFieldLocation.Scrollable;

		private static object CoerceFixedLocation( DependencyObject d, object newValue )
		{
			FieldItem fieldItem = d as FieldItem;
			FieldLayout fieldLayout = fieldItem.Owner;

			if ( null != fieldItem.ParentFieldGroup )
			{
				// field group's app to child
				return fieldItem.ParentFieldGroup.FixedLocation;
			}

			DataPresenterBase dp = fieldLayout != null ? fieldLayout.DataPresenter : null;
			Field field = fieldItem as Field;
			if (field != null && field.IsFieldMapped)
			{
				return field.MappedTreeField_NoVerify.FixedLocation;
			}
			// Gotta set the value here otherwise the value will be different
			// depending on when we access it.
			//
			fieldItem._actualFixedLocation = (FixedFieldLocation)newValue;

			// if not supported, return unfixable
			if ( null != dp && ! dp.IsFixedFieldsSupportedResolved )
				return FieldItem.FixedFieldLocationScrollable;

			return newValue;
		}

		/// <summary>
		/// Gets the location at which the field has been fixed.
		/// </summary>
		internal FixedFieldLocation ActualFixedLocation
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.ActualFixedLocation;

				return _actualFixedLocation;
			}
		}

		private static void OnFixedLocationChanged( DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e )
		{
			FieldItem fieldItem = dependencyObject as FieldItem;
			fieldItem._cachedFixedLocation = (FixedFieldLocation)e.NewValue;

			// for the default value, the ActualFix value will not be correct (for example, on
			// a field that is explicitly set to Unfixed, if its parent field group is fixed, the actual fix
			// state will be propagated from the parent to the child, thus if the child is NOT explicitly
			// set, it would reteain that fixed value.
			//
			if (fieldItem.ReadLocalValue(e.Property) == DependencyProperty.UnsetValue)
				fieldItem._actualFixedLocation = (FixedFieldLocation)e.Property.GetMetadata(fieldItem).DefaultValue;

			fieldItem.VerifyFixedState();

			FieldLayout fieldLayout = fieldItem.Owner;

			if ( null != fieldLayout )
			{
				fieldLayout.DirtyFixedState( );

				DataPresenterBase dp = fieldLayout.DataPresenter;
				if (dp != null && fieldLayout.DataPresenter != null && fieldItem.ParentFieldGroup == null && !dp.IsApplyingCustomizations)
				{
					// AS 3/22/11 FieldLayout TemplateGenerator
					// Just as we handle applying customization directly to the field layout's generator
					// we do the same for the field's fixed location so we can avoid the change
					// in this case while we let it through for other cases.
					//
					if (!fieldLayout.IsInFieldInitialization)
						fieldLayout.ShouldCreateDragFieldLayout = true;

					// Don't invalidate the generated styles while the fixed location is being set internally.
					//
					if (!fieldItem.GetFlag(Field.FieldFlags.SuppressFixedLocationInvalidate))
						fieldLayout.InvalidateGeneratedStylesAsnyc(false, false);
				}

				// When we unfix a field group, we need to propagate that change to the children.
				//
				FieldGroup asFieldGroup = fieldItem as FieldGroup;

				if ( null != asFieldGroup )
				{
					foreach ( FieldItem item in asFieldGroup.Children )
						item.CoerceValue( FieldItem.FixedLocationProperty );
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="FixedLocation"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FixedLocationProperty =
			DependencyProperty.Register("FixedLocation",
			typeof(FixedFieldLocation), typeof(FieldItem),
									new FrameworkPropertyMetadata((FixedFieldLocation)FixedFieldLocation.Scrollable, new PropertyChangedCallback(OnFixedLocationChanged), new CoerceValueCallback(FieldItem.CoerceFixedLocation))
									);

		/// <summary>
		/// Indicates where this field will be fixed at runtime.
		/// </summary>
		[Bindable( true )]
		public FixedFieldLocation FixedLocation
		{
			get 
            {
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.FixedLocation;

                return _cachedFixedLocation;
            }
			set { this.SetValue( FieldItem.FixedLocationProperty, value ); }
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeFixedLocation( )
		{
			return
                Utilities.ShouldSerialize(FieldItem.FixedLocationProperty, this);
		}

		/// <summary>
		/// Resets the value of the associated dependency property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetFixedLocation( )
		{
			this.ClearValue( FieldItem.FixedLocationProperty );
		}

		#endregion //FixedLocation

		#region HasLabel

		/// <summary>
		/// Returns true if the item has a label that is not null or an empty string.
		/// </summary>
		[Browsable( false )]
		[ReadOnly( true )]
		public bool HasLabel
		{
			get
			{
				return _cachedLabel != null && (!(_cachedLabel is string) || ((string)_cachedLabel).Length > 0);
			}
		}

		#endregion //HasLabel

		#region Height

		private static void OnWidthHeightChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			FieldItem field = d as FieldItem;
			bool isHeight = e.Property == FieldItem.HeightProperty;

			// clear any cached info
			if ( isHeight )
				field._cachedHeight = null;
			else
				field._cachedWidth = null;

			// if any specifically set on the fieldlayout, clear them
			if (field.ExplicitResizeInfoMember != null)
			{
				field.ExplicitResizeInfoMember.ClearExplicit( true, !isHeight );
				field.ExplicitResizeInfoMember.ClearExplicit(false, !isHeight );
			}

			if ( null != field.Owner )
			{
				field.Owner.OnFieldWidthHeightChanged();
			}
		}

		/// <summary>
		/// Identifies the <see cref="Height"/> dependency property
		/// </summary>
		/// <seealso cref="Height"/>
		public static readonly DependencyProperty HeightProperty =
			FieldSettings.HeightProperty.AddOwner(typeof(FieldItem),
				new FrameworkPropertyMetadata(
					new PropertyChangedCallback(OnWidthHeightChanged)
						));

		/// <summary>
		/// Gets/sets the height of the item.
		/// </summary>
		[Bindable(true)]
		public FieldLength? Height
		{
			get { return (FieldLength?)this.GetValue(FieldItem.HeightProperty); }
			set { this.SetValue(FieldItem.HeightProperty, value); }
		}
		#endregion //Height

		#region IsFixed

		/// <summary>
		/// Identifies the <see cref="IsFixed"/> dependency property.
		/// </summary>
		internal static readonly DependencyPropertyKey IsFixedPropertyKey = DependencyProperty.RegisterReadOnly( "IsFixed",
			typeof( bool ), typeof( FieldItem ),
			new FrameworkPropertyMetadata( KnownBoxes.FalseBox ) );

		/// <summary>
		/// Identifies the <see cref="IsFixed"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsFixedProperty = IsFixedPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets a value indicating whether the field is fixed.
		/// </summary>
		/// <seealso cref="AllowFixing"/>
		/// <seealso cref="FixedLocation"/>
		/// <seealso cref="IsFixedProperty"/>
		[Bindable( true )]
		[ReadOnly( true )]
		public bool IsFixed
		{
			get { return ( bool )GetValue( IsFixedProperty); }
		}

		#endregion //IsFixed

		#region IsFixedStateChanging (Read-Only)

		/// <summary>
		/// Identifies the read-only <see cref="IsFixedStateChanging"/> dependency property.
		/// </summary>
		internal static readonly DependencyPropertyKey IsFixedStateChangingPropertyKey = DependencyProperty.RegisterReadOnly("IsFixedStateChanging", typeof(bool), typeof(FieldItem), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsFixedStateChanging"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsFixedStateChangingProperty = IsFixedStateChangingPropertyKey.DependencyProperty;

		/// <summary>
		/// Indicates that the field's fixed state is in the process of changing.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property is only valid during a drag and drop operation involving
		/// the field that this property is referring to.</para>
		/// </remarks>
		/// <seealso cref="IsFixedStateChangingProperty"/>
		/// <seealso cref="IsFixed"/>
		/// <seealso cref="AllowFixing"/>
		[Bindable( true )]
		[ReadOnly( true )]
		public bool  IsFixedStateChanging
		{
			get { return (bool)GetValue( IsFixedStateChangingProperty ); }
		}

		#endregion //IsFixedStateChanging (Read-Only)

		#region IsVisibleWhenParentGroupIsCollapsed

		/// <summary>
		/// Identifies the <see cref="IsVisibleWhenParentGroupIsCollapsed"/> dependency property.
		/// </summary>
		/// <seealso cref="IsVisibleWhenParentGroupIsCollapsed"/>
		public static readonly DependencyProperty IsVisibleWhenParentGroupIsCollapsedProperty = DependencyProperty.Register("IsVisibleWhenParentGroupIsCollapsed",
			typeof(bool), typeof(FieldItem),
			new FrameworkPropertyMetadata( KnownBoxes.FalseBox ) );

		/// <summary>
		/// Indicates, that even when the ParentFieldGroup is collapsed, this field will still be visible.
		/// </summary>
		/// <seealso cref="IsVisibleWhenParentGroupIsCollapsedProperty"/>
		public bool  IsVisibleWhenParentGroupIsCollapsed
		{
			get { return (bool)GetValue( IsVisibleWhenParentGroupIsCollapsedProperty ); }
			set { this.SetValue( IsVisibleWhenParentGroupIsCollapsedProperty, value ); }
		}

		#endregion //IsVisibleWhenParentGroupIsCollapsed

		#region Label

		private static object CoerceLabel(DependencyObject target, object value)
		{
			if (object.ReferenceEquals(value, Field.DefaultValueMarker.Instance))
			{
				FieldItem fi = target as FieldItem;

				if (null != fi && false == object.ReferenceEquals(fi._defaultLabel, Field.DefaultValueMarker.Instance))
					return fi._defaultLabel;

				return null;
			}

			return value;
		}

		private static void OnLabelChanged( DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e )
		{
			FieldItem fieldItem = ( FieldItem )dependencyObject;

			object newValue = e.NewValue;
			object oldValue = fieldItem._cachedLabel;

			if (object.ReferenceEquals(newValue, Field.DefaultValueMarker.Instance))
			{
				if (object.ReferenceEquals(fieldItem._defaultLabel, Field.DefaultValueMarker.Instance))
				{
					fieldItem._defaultLabel = null;
				}
				else
				{
					fieldItem._cachedLabel = fieldItem._defaultLabel;
				}

				// we want to invoke the coerce logic again with the actual value
				fieldItem.CoerceValue(FieldItem.LabelProperty);
			}
			else
				fieldItem._cachedLabel = newValue;

            if (fieldItem.IsPlaceholderForTreeViewInternal)
                return;

			int lineCount = Utilities.GetLineCount(fieldItem._cachedLabel as string);
			
			if (fieldItem._labelLineCount == lineCount &&
				object.Equals(oldValue, fieldItem._cachedLabel) )
				return;

			if (fieldItem.Owner != null)
			{
				fieldItem.Owner.OnLabelChanged();	

				if (lineCount != fieldItem._labelLineCount)
					fieldItem.Owner.InternalVersion++;

                fieldItem.Owner.AutoSizeInfo.OnLabelChanged(fieldItem);
			}

			fieldItem._labelLineCount = lineCount;
			fieldItem.BumpLayoutItemVersion();
		}

		/// <summary>
		/// Identifies the <see cref="Label"/> dependency property
		/// </summary>
		/// <seealso cref="Label"/>
		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.Register("Label",
									typeof(object),
									typeof(FieldItem),
									new FrameworkPropertyMetadata(Field.DefaultValueMarker.Instance, new PropertyChangedCallback(OnLabelChanged), new CoerceValueCallback(FieldItem.CoerceLabel))
									);

		/// <summary>
		/// Can be used to specify a header that will be used for the associated field in an items layout. This value will not be exposed when using the field layout grid layout.
		/// </summary>
		[Bindable( true )]
		public object Label
		{
			get 
			{ 
				return _cachedLabel; 
			}
			set 
			{ 
				this.SetValue( FieldItem.LabelProperty, value ); 
			}
		}

		internal void InitializeDefaultLabel(object value)
		{
			_defaultLabel = value;
			this.CoerceValue(FieldItem.LabelProperty);
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeLabel( )
		{
			BaseValueSource source = DependencyPropertyHelper.GetValueSource( this, FieldItem.LabelProperty ).BaseValueSource;
			return source >= BaseValueSource.Local;
		}

		/// <summary>
		/// Resets the value of the associated dependency property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetLabel( )
		{
			this.ClearValue( FieldItem.LabelProperty );
		}
		#endregion //Label

		#region LabelHeightResolved

		/// <summary>
		/// Returns the binding for the effective value of <see cref="FieldSettings.LabelHeight"/>
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public double LabelHeightResolved
		{
			get
			{
				if (null != Owner)
				{
					Size size = VirtualizingDataRecordCellPanel.GetTemplateItemSize(this, true);

					// AS 4/22/11 NA 2011.1 - CardView
					// The template item size supercedes the label max height.
					double maxHeight = this.LabelMaxHeightResolved;

					if (!double.IsNaN(maxHeight) && size.Height > maxHeight)
						size.Height = maxHeight;

					return size.Height;
				}

				return LabelHeightResolvedInternal;
			}
		}

		internal double LabelHeightResolvedInternal
		{
			get
			{
				// AS 4/22/11 NA 2011.1 - CardView
				// The cell/label height code has been move here directly from Field but would be used by the 
				// field group as well.
				//
				// attempt to compute a default value - if we can't compute one, then return NaN
				double ret = this.GetLabelHeightResolvedHelper(false, false);

				if (!double.IsNaN(ret))
					return ret;

				if (this.CellPositionInternal.RowSpan > 1)
					return double.NaN; // Height = Auto to start with

				FieldLayout layout = this.Owner;
				bool isSizingLabelTheSameAsValue = true;

				if (null != layout)
				{
					if (layout.IsHorizontal)
						isSizingLabelTheSameAsValue = false;
					else
						isSizingLabelTheSameAsValue = layout.IsDataRecordSizedToContent;
				}

				if (isSizingLabelTheSameAsValue)
					return double.NaN; // Height = Auto to start with

				ret = this.GetCellHeightResolvedHelper( false );

				if ( ! double.IsNaN( ret ) )
					return ret;

				return this.GetDefaultHeight(true);
			}
		}

		/// <summary>
		/// Returns the resolved value for the Label height.
		/// </summary>
		/// <param name="provideDefault">Specifies whether what is returned should include the field's default value.</param>
		/// <param name="forceDefault">Specifies if the default value should always returned if one could be determined.</param>
		internal double GetLabelHeightResolvedHelper(bool provideDefault, bool forceDefault)
		{
			FieldSize explicitHeight = this.GetResizeSize(true, false);

            // Add support for new MaxLines to allow label to be word wrapped on horizontal layouts
            if (explicitHeight.HasExplicitSize)
            {
                ViewBase view = GridUtilities.GetView(this);

				Orientation orientation = view != null ? view.LogicalOrientation : Orientation.Vertical;

				if (orientation == Orientation.Horizontal)
					return explicitHeight.Value;
			}

			FieldLength width = this.GetWidthOrHeight(false);

			if (width.IsAbsolute && this.SyncCellLabelHeight)
				return width.Value;

			if (width.IsAnyAuto && explicitHeight.HasAutoModeSize)
				return explicitHeight.Value;

			double ret = this.GetResolvedValue<double>(FieldSettings.LabelHeightProperty, double.NaN, double.NaN);

			if (!double.IsNaN(ret))
				return ret;

			if (provideDefault)
			{
				ret = this.GetDefaultHeight(true);

				if (forceDefault && double.IsNaN(ret))
					return FieldItem.FallbackDefaultHeight;

				return ret;
			}

			return double.NaN;
		}

		#endregion LabelHeightResolved

		#region LabelMaxHeightResolved

		/// <summary>
		/// Returns the computed value that should be used for the <see cref="FieldSettings.LabelMaxHeight"/> property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public double LabelMaxHeightResolved
		{
			get
			{
				FieldGroup fieldGroup = this as FieldGroup;

				if (null != fieldGroup && null != this.Owner && this.Owner.IsHorizontal)
					return double.PositiveInfinity;

				double maxHeightResolved = this.GetResolvedValue<double>(FieldSettings.LabelMaxHeightProperty, double.NaN, double.PositiveInfinity);

				return maxHeightResolved;
			}
		}

		#endregion // LabelMaxHeightResolved

		#region LabelMaxWidthResolved

		/// <summary>
		/// Returns the computed value that should be used for the <see cref="FieldSettings.LabelMaxWidth"/> property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public double LabelMaxWidthResolved
		{
			get
			{
				FieldGroup fieldGroup = this as FieldGroup;

				if (null != fieldGroup && null != this.Owner && !this.Owner.IsHorizontal)
					return double.PositiveInfinity;

				double maxWidthResolved = this.GetResolvedValue<double>(FieldSettings.LabelMaxWidthProperty, double.NaN, double.PositiveInfinity);

				return maxWidthResolved;
			}
		}

		#endregion // LabelMaxWidthResolved

		#region LabelMinHeightResolved

		/// <summary>
		/// Returns the binding for the resolved effective value of <see cref="FieldSettings.LabelMinHeight"/>
		/// </summary>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		public double LabelMinHeightResolved
		{
			get
			{
				double minHeightResolved = GetResolvedValue<double>(FieldSettings.LabelMinHeightProperty, double.NaN, 0);

				return minHeightResolved;
			}
		}

		#endregion // LabelMinHeightResolved

		#region LabelMinWidthResolved

		/// <summary>
		/// Returns the binding for the resolved effective value of <see cref="FieldSettings.LabelMinWidth"/>
		/// </summary>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[ReadOnly(true)]
		public double LabelMinWidthResolved
		{
			get
			{
				double minWidthResolved = GetResolvedValue<double>(FieldSettings.LabelMinWidthProperty, double.NaN, 0);

				return minWidthResolved;
			}
		}

		#endregion // LabelMinWidthResolved

		#region LabelTextAlignment

		private static void OnLabelTextAlignmentChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fieldItem = (FieldItem)dependencyObject;

			TextAlignment? value = (TextAlignment?)e.NewValue;
			fieldItem._cachedLabelTextAlignment = value;
			fieldItem.RaisePropertyChangedEventHelper("LabelTextAlignmentResolved");
		}
		/// <summary>
		/// Identifies the <see cref="LabelTextAlignment"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls how text content will be aligned horizontally within the label element.
		/// </para>
		/// </remarks>
		/// <seealso cref="LabelTextAlignment"/>
		public static readonly DependencyProperty LabelTextAlignmentProperty =
			FieldSettings.LabelTextAlignmentProperty.AddOwner(typeof(FieldItem),
				new FrameworkPropertyMetadata((TextAlignment?)null, OnLabelTextAlignmentChanged));

		/// <summary>
		/// Controls how the text content will be aligned horizontally within the label element.
		/// </summary>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<TextAlignment>))]
		public TextAlignment? LabelTextAlignment
		{
			get { return _cachedLabelTextAlignment; }
			set { this.SetValue(LabelTextAlignmentProperty, value); }
		}

		#endregion // LabelTextAlignment

		#region LabelTextTrimming

		private static void OnLabelTextTrimmingChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fieldItem = (FieldItem)dependencyObject;

			TextTrimming? value = (TextTrimming?)e.NewValue;
			fieldItem._cachedLabelTextTrimming = value;
			fieldItem.RaisePropertyChangedEventHelper("LabelTextTrimmingResolved");
		}

		/// <summary>
		/// Identifies the <see cref="LabelTextTrimming"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls how text content will be trimmed if it does not fit within the width of the label element.
		/// </para>
		/// </remarks>
		/// <seealso cref="LabelTextTrimming"/>
		public static readonly DependencyProperty LabelTextTrimmingProperty =
			FieldSettings.LabelTextTrimmingProperty.AddOwner(typeof(FieldItem), new FrameworkPropertyMetadata((TextTrimming?)null, OnLabelTextTrimmingChanged));

		/// <summary>
		/// Controls how the text content will be trimmed if it doesn't fit within the width of the label element.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> to match the appearance of a standard <see cref="TextBlock"/>, a value of 'None' should be specified.
		/// </para>
		/// </remarks>
		[Bindable(true)]
		[TypeConverter(typeof(NullableConverter<TextTrimming>))]
		public TextTrimming? LabelTextTrimming
		{
			get { return _cachedLabelTextTrimming; }
			set { this.SetValue(LabelTextTrimmingProperty, value); }
		}

		#endregion // LabelTextTrimming

		#region LabelTextWrapping

		private static void OnLabelTextWrappingChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fieldItem = (FieldItem)dependencyObject;

			TextWrapping? value = (TextWrapping?)e.NewValue;
			fieldItem._cachedLabelTextWrapping = value;
			fieldItem.RaisePropertyChangedEventHelper("LabelTextWrappingResolved");
		}
		/// <summary>
		/// Identifies the <see cref="LabelTextWrapping"/> dependency property.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property controls how text content will be wrapped within the label element.
		/// </para>
		/// </remarks>
		/// <seealso cref="LabelTextWrapping"/>
		public static readonly DependencyProperty LabelTextWrappingProperty =
			FieldSettings.LabelTextWrappingProperty.AddOwner(typeof(FieldItem),
				new FrameworkPropertyMetadata((TextWrapping?)null, OnLabelTextWrappingChanged));

		/// <summary>
		/// Controls how the text content will be wrapped within the label element.
		/// </summary>
		[TypeConverter(typeof(NullableConverter<TextWrapping>))]
		[Bindable(true)]
		public TextWrapping? LabelTextWrapping
		{
			get { return _cachedLabelTextWrapping; }
			set { this.SetValue(LabelTextWrappingProperty, value); }
		}

		#endregion // LabelTextWrapping

		#region LabelTextAlignmentResolved

		/// <summary>
		/// Gets the resolved value for <see cref="LabelTextAlignment"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public virtual TextAlignment LabelTextAlignmentResolved
		{
			get
			{
				if (_cachedLabelTextAlignment.HasValue)
					return _cachedLabelTextAlignment.Value;

				FieldLayout owner = this.Owner;

				if (null != owner)
					return owner.GetDefaultLabelTextAlignment(this);

				return TextAlignment.Left;
			}
		}

		#endregion // LabelTextAlignmentResolved

		#region LabelTextTrimmingResolved

		/// <summary>
		/// Gets the resolved value for <see cref="LabelTextTrimming"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		[ReadOnly(true)]
		public virtual TextTrimming LabelTextTrimmingResolved
		{
			get
			{
				if (_cachedLabelTextTrimming.HasValue)
					return _cachedLabelTextTrimming.Value;

				FieldLayout owner = this.Owner;

				if (null != owner)
					return owner.GetDefaultLabelTextTrimming(this);

				return TextTrimming.None;
			}
		}

		#endregion // LabelTextTrimmingResolved

		#region LabelTextWrappingResolved

		/// <summary>
		/// Gets the resolved value for <see cref="LabelTextWrapping"/>.
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public virtual TextWrapping LabelTextWrappingResolved
		{
			get
			{
				if (_cachedLabelTextWrapping.HasValue)
					return _cachedLabelTextWrapping.Value;

				FieldLayout owner = this.Owner;

				if (null != owner)
					return owner.GetDefaultLabelTextWrapping(this);

				return TextWrapping.NoWrap;
			}
		}

		#endregion // LabelTextWrappingResolved

		#region LabelWidthResolved

		/// <summary>
		/// Returns the binding for the effective value of <see cref="FieldSettings.LabelWidth"/>
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public double LabelWidthResolved
		{
			get
			{
				if (null != Owner)
				{
					Size size = VirtualizingDataRecordCellPanel.GetTemplateItemSize(this, true);

					// AS 10/28/09 NA 2010.1 - CardView
					// The template item size supercedes the label max width.
					double maxWidth = this.LabelMaxWidthResolved;

					if (!double.IsNaN(maxWidth) && size.Width > maxWidth)
						size.Width = maxWidth;

					return size.Width;
				}

				return LabelWidthResolvedInternal;
			}
		}

		internal double LabelWidthResolvedInternal
		{
			get
			{
				// AS 11/1/07
				// Moved from Field since we will need a similar method for groups
				// since when they are shared w/ header placement they need to
				// be sized by default to the labels.
				//
				double ret = this.GetLabelWidthResolvedHelper(false, false);

				if (!double.IsNaN(ret))
					return ret;

				// AS 10/29/09 NA 2010.1 - CardView
				// Pulled this check out from the GetCellWidth helper.
				//
				if (this.CellPositionInternal.ColumnSpan > 1)
					return double.NaN; // Width = Auto to start with

				FieldLayout layout = this.Owner;
				bool isSizingLabelTheSameAsValue = true;

				if (layout != null)
				{
					if (!layout.IsHorizontal)
						isSizingLabelTheSameAsValue = false;
					else
						isSizingLabelTheSameAsValue = layout.IsDataRecordSizedToContent;
				}

				if (isSizingLabelTheSameAsValue)
					return double.NaN; // Width = Auto to start with

				ret = this.GetCellWidthResolvedHelper(false);

				if (!double.IsNaN(ret))
					return ret;

				return this.GetDefaultWidth(true);
			}
		}

		/// <summary>
		/// Returns the resolved value for the Label's width.
		/// </summary>
		/// <param name="provideDefault">Specifies whether what is returned should include the field's default value.</param>
		/// <param name="forceDefault">Specifies if the default value should always returned if one could be determined.</param>
		internal double GetLabelWidthResolvedHelper(bool provideDefault, bool forceDefault)
		{
			FieldSize explicitWidth = this.GetResizeSize(true, true);

			// AS 11/1/07
			// This needs to be generic for both field and group.
			//
			if (explicitWidth.HasExplicitSize)
			{
                ViewBase view = GridUtilities.GetView(this);

				Orientation orientation = view != null ? view.LogicalOrientation : Orientation.Vertical;

				if (Orientation.Vertical == orientation)
					return explicitWidth.Value;
			}

			FieldLength width = this.GetWidthOrHeight(true);

			if (width.IsAbsolute && this.SyncCellLabelWidth)
				return width.Value;

			if (width.IsAnyAuto && explicitWidth.HasAutoModeSize)
				return explicitWidth.Value;

			double ret = this.GetResolvedValue<double>(FieldSettings.LabelWidthProperty, double.NaN, double.NaN);

			if (!double.IsNaN(ret))
				return ret;

			if (provideDefault)
			{
				ret = this.GetDefaultWidth(true);

				if (forceDefault && double.IsNaN(ret))
					return FieldItem.FallbackDefaultWidth;

				return ret;
			}

			return double.NaN;
		}
		#endregion //LabelWidthResolved

		#region OverallLabelPosition

		/// <summary>
		/// Indicates the position of the label of the field within the field layout.
		/// </summary>
		/// <seealso cref="ActualPosition"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ReadOnly( true )]
		public FieldPosition? OverallLabelPosition
		{
			get 
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.OverallLabelPosition;

                return this._labelOverallPosition;
            }
		}
		#endregion //OverallLabelPosition

		#region Name

		private static void OnNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fieldItem = target as FieldItem;

			if (null != fieldItem)
			{
				fieldItem._nameExplicitySet = true;

                // If the field is a placeholder for the treeview don't update the owner's cache
                // just raise the various property change events
                if (fieldItem.IsPlaceholderForTreeViewInternal)
                {
                    fieldItem._cachedName = e.NewValue as string;
                    fieldItem._defaultLabel = e.NewValue as string;

                    fieldItem.CoerceValue(FieldItem.LabelProperty);
                    return;
                }

                if ( null != fieldItem.Owner )
				{
					fieldItem.Owner.Fields.OnFieldNameChanged( fieldItem, ( string )e.NewValue, ( string )e.OldValue );
				}

				// Need to cache the value of Name because this will also fire
				// when the Label is changed and and won't be the name.
				//
				fieldItem._cachedName = (string)fieldItem.GetValue( FieldItem.NameProperty );

				if ( object.ReferenceEquals( fieldItem._defaultLabel, Field.DefaultValueMarker.Instance ) ||
					(fieldItem._defaultLabel is string && string.Compare((string)e.OldValue, (string)fieldItem._defaultLabel) == 0) )
				{
					// AS 11/12/07
					// Since the Label is coerced, the default label has to follow the name.
					//
					fieldItem._defaultLabel = fieldItem._cachedName;
					fieldItem.CoerceValue(FieldItem.LabelProperty);
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="Name"/> dependency property
		/// </summary>
		/// <seealso cref="Name"/>
		public static readonly DependencyProperty NameProperty =
			DependencyProperty.Register("Name",
									typeof(string),
									typeof(FieldItem),
									new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnNameChanged))
									);

		/// <summary>
		/// Identifies the unique name of the field. Also used as the default field label text.
		/// </summary>
		public string  Name
		{
			get 
			{ 
				return _cachedName; 
			}
			set 
			{ 
				this.SetValue( FieldItem.NameProperty, value ); 
			}
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeName( )
		{
			return _nameExplicitySet && !string.IsNullOrEmpty(_cachedName);
		}

		/// <summary>
		/// Resets the value of the associated dependency property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetName( )
		{
			if (this.ShouldSerializeName())
				this.ClearValue( FieldItem.NameProperty );
		}
		#endregion //Name

		#region Owner

		/// <summary>
		/// Returns the <see cref="FieldLayout"/> that owns the item.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public abstract FieldLayout Owner
		{
			get;
		}

		#endregion //Owner

		#region ParentFieldGroup

		/// <summary>
		/// Returns the <see cref="FieldGroup"/> that contains the field item.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Checks if the field is in another field's <see cref="FieldItemCollection"/>.
		/// </para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public FieldGroup  ParentFieldGroup
		{
			get
			{
				FieldGroup		result	= _parentGroup;

				if ( null == result )
					return result;

				// The field is only considered to belong to the group if the group
				// itself also belongs to the same layout as the field.
				if ( null == result.Owner || result.Owner != this.Owner )
					return null;

				return result;
			}
		}

		#endregion //ParentFieldGroup

		#region Row

		/// <summary>
		/// Identifies the <see cref="Row"/> dependency property
		/// </summary>
		/// <seealso cref="Row"/>
		public static readonly DependencyProperty RowProperty =
				DependencyProperty.Register("Row",
										typeof(int),
										typeof(FieldItem),
										new FrameworkPropertyMetadata((int)0, new PropertyChangedCallback(OnRowOrColumnChange)),
										new ValidateValueCallback(OnValidateRowColumnSetting)
										);

		/// <summary>
		/// Gets/sets on which row this field will appear in the grid layout. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// If this property is not set, the row will be automatically determined based on AddRecord order and the grid layout.
		/// By default, field layout row are numbered starting at zero.
		/// </para>
		/// </remarks>
		/// <seealso cref="RowSpan"/>
		/// <seealso cref="Column"/>
		/// <seealso cref="RowProperty"/>
		[Bindable( true )]
		public int Row
		{
			get 
			{
				return (int)GetValue( FieldItem.RowProperty ); 
			}
			set 
			{ 
				this.SetValue( FieldItem.RowProperty, value ); 
			}
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRow( )
		{
			return this.Row > 0;
		}

		/// <summary>
		/// Resets the value of the associated dependency property to 0.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRow( )
		{
			this.ClearValue( FieldItem.RowProperty );
		}
		#endregion //Row

		#region RowSpan

		/// <summary>
		/// Identifies the <see cref="RowSpan"/> dependency property
		/// </summary>
		/// <seealso cref="RowSpan"/>
		public static readonly DependencyProperty RowSpanProperty =
                DependencyProperty.Register("RowSpan",
										typeof(int),
										typeof(FieldItem),
										new FrameworkPropertyMetadata((int)1, new PropertyChangedCallback(OnRowOrColumnChange), new CoerceValueCallback(FieldItem.OnCoerceRowColumnSpan))
										);

		/// <summary>
		/// Gets/sets on how many rows this field will span. 
		/// </summary>
		/// <seealso cref="Row"/>
		/// <seealso cref="Column"/>
		/// <seealso cref="RowSpanProperty"/>
		[Bindable( true )]
		public int RowSpan
		{
			get 
			{ 
				return (int)GetValue( FieldItem.RowSpanProperty );
			}
			set 
			{ 
				this.SetValue( FieldItem.RowSpanProperty, value ); 
			}
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRowSpan( )
		{
			return this.RowSpan >= 0;
		}

		/// <summary>
		/// Resets the value of the associated dependency property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRowSpan( )
		{
			this.ClearValue( FieldItem.RowSpanProperty );
		}
		#endregion //RowSpan

		#region Tag

		/// <summary>
		/// Identifies the <see cref="Tag"/> dependency property
		/// </summary>
		/// <seealso cref="Tag"/>
		public static readonly DependencyProperty TagProperty = FrameworkElement.TagProperty.AddOwner(typeof(FieldItem));

		/// <summary>
		/// Enables you to set any arbitrary data on a field, useful for individual identification and working with custom data.
		/// </summary>
		[Localizability(LocalizationCategory.NeverLocalize)]
		[CloneBehavior(CloneBehavior.ReferenceCopy)]
		public object Tag
		{
			get
			{
				return GetValue(FieldItem.TagProperty);
			}
			set
			{
				this.SetValue(FieldItem.TagProperty, value);
			}
		}
		#endregion //Tag

		#region ToolTip

		/// <summary>
		/// Identifies the <see cref="ToolTip"/> dependency property
		/// </summary>
		/// <seealso cref="ToolTip"/>
		public static readonly DependencyProperty ToolTipProperty =
            DependencyProperty.Register("ToolTip",
                                    typeof(object),
                                    typeof(FieldItem),
                                    new FrameworkPropertyMetadata((PropertyChangedCallback)null)
                                    );

        /// <summary>
        /// Object to display as ToolTip.
        /// </summary>
        [Bindable(true)]
        public object ToolTip
		{
			get 
			{ 
				return GetValue( FieldItem.ToolTipProperty ); 
			}
			set 
			{ 
				this.SetValue( FieldItem.ToolTipProperty, value ); 
			}
		}
		#endregion //ToolTip

		#region Visibility

		private static void OnVisibilityChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			FieldItem fi = dependencyObject as FieldItem;

            Visibility v = (Visibility)e.NewValue;
			fi._cachedVisibility = v;

            fi.BumpLayoutItemVersion();

            // If this property changes, raise the VisibilityResolved property changed
			// so the forwarding element's binding get an update.
			fi.RaisePropertyChangedEvent("VisibilityResolved");

			// Also raise the event for any children since this is an inherited property.
			FieldGroup fg = fi as FieldGroup;

			if (fg != null)
			{
				foreach (FieldItem child in fg.Children.GetFieldItems(true, true, true))
					child.RaisePropertyChangedEvent("VisibilityResolved");
			}
		}

		/// <summary>
		/// Identifies the <see cref="Visibility"/> dependency property.
		/// </summary>
		/// <seealso cref="Visibility"/>
		public static readonly DependencyProperty VisibilityProperty =
			DependencyProperty.Register("Visibility",
									typeof(Visibility),
									typeof(FieldItem),
									new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox, new PropertyChangedCallback( OnVisibilityChanged )) 
									);

		/// <summary>
		/// Determines whether to display the field and its label in the layout grid. If set to <see cref="Visibility.Collapsed"/> the field will not appear in the layout grid, however the column
		/// argument for the field will be considered when allocation space for other fields.
		/// </summary>
		[Bindable( true )]
		public Visibility  Visibility
		{
			get 
			{ 
				return _cachedVisibility; 
			}
			set 
			{ 
				this.SetValue( FieldItem.VisibilityProperty, value ); 
			}
		
		}

		/// <summary>
		/// Determines whether the value of the associated dependency property has been modified. Returns true if the associated property has been modified, otherwise false.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeVisibility( ) 
		{ 
			return Visibility != System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Resets the value of the associated dependency property to Visible.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void  ResetVisibility( ) 
		{ 
			this.ClearValue( FieldItem.VisibilityProperty ); 
		}
		#endregion //Visibility

		#region VisibilityResolved

		/// <summary>
		/// Returns the resolved value of <see cref="FieldItem.Visibility"/>.
		/// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Bindable( true )]
		[ReadOnly( true )]
		public virtual System.Windows.Visibility VisibilityResolved
		{
			get 
			{
				FieldGroup fieldGroup = this.ParentFieldGroup;

				if (null != fieldGroup && !this._ignoreParentGroupVisibility)
				{
					Visibility parentGroupVisiblility = fieldGroup.VisibilityResolved;

					// If the parent is not visible, the child takes on its visibility.
					if (parentGroupVisiblility != Visibility.Visible)
						return parentGroupVisiblility;

					if (fieldGroup.IsCollapsed && false == this.IsVisibleWhenParentGroupIsCollapsed )
                        return System.Windows.Visibility.Collapsed;
				}

                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped && this._cachedVisibility == System.Windows.Visibility.Visible)
                    return this.MappedTreeField.VisibilityResolved;

                return this._cachedVisibility; 
			}
		}
		#endregion //VisibilityResolved

		#region Width

		/// <summary>
		/// Identifies the <see cref="Width"/> dependency property
		/// </summary>
		/// <seealso cref="Width"/>
		public static readonly DependencyProperty WidthProperty =
			FieldSettings.WidthProperty.AddOwner(typeof(FieldItem),
				new FrameworkPropertyMetadata(
					new PropertyChangedCallback(OnWidthHeightChanged)
						));

		/// <summary>
		/// Gets/sets the width of the item.
		/// </summary>
		[Bindable(true)]
		public FieldLength? Width
		{
			get { return (FieldLength?)this.GetValue(FieldItem.WidthProperty); }
			set { this.SetValue(FieldItem.WidthProperty, value); }
		}

		#endregion //Width

		#endregion //Public properties
		#endregion //Public interface

		#region Internal Members

		#region Abstract Members

		internal abstract int IndexInternal
		{
			get;
		}

		internal abstract bool IsValid
		{
			get;
		}

		internal abstract Visibility VisibilityInCellArea
		{
			get;
		}

		internal abstract ContentControl CreateLabelPresenter();

		#endregion //Abstract Members

		#region TempFields for Refactoring

		internal virtual bool AllowGroupByResolved_Internal
		{
			get { return false; }
		}

		internal virtual AllowFieldHiding AllowHidingResolved_internal
		{
			get
			{
				AllowFieldHiding local = this.AllowHiding;

				if (local != AllowFieldHiding.Default)
					return local; 
				
				local = this.GetResolvedValue<AllowFieldHiding>( FieldSettings.AllowHidingProperty, AllowFieldHiding.Default, AllowFieldHiding.Default );
				if (local == AllowFieldHiding.Default)
				{
					// AS 11/1/07
					// The owner may not be available so fall back to allowing hiding.
					//
					local = this.Owner != null && this.Owner.IsFieldChooserUIEnabled ? AllowFieldHiding.HideFromFieldChooser : AllowFieldHiding.Hide;
				}
				return local;
			}
		}

		internal virtual bool AllowUnGrouping
		{
			get { return false; }
		}

		internal FieldAutoSizeOptions AutoSizeOptionsResolved
		{
			get
			{
                // Had to account for when the fields are mapped over.
                if (this.IsFieldMapped)
                    return this.MappedTreeField.AutoSizeOptionsResolved;

				FieldAutoSizeOptions local = this.GetResolvedValue<FieldAutoSizeOptions?>(FieldSettings.AutoSizeOptionsProperty, null, AutoSizeOptionsDefault).Value;

				FieldAutoSizeOptions asOptions = local & AutoSizeOptionsDefault;

				return asOptions;
			}
		}

		internal virtual FieldAutoSizeOptions AutoSizeOptionsDefault
		{
			get { return FieldAutoSizeOptions.Label; }
		}

		internal FieldAutoSizeScope AutoSizeScopeResolved
		{
			get
			{
                // Had to account for when the fields are mapped over.
                if (this.IsFieldMapped)
                    return this.MappedTreeField.AutoSizeScopeResolved;

				FieldAutoSizeScope value = this.GetResolvedValue<FieldAutoSizeScope>(FieldSettings.AutoSizeScopeProperty, FieldAutoSizeScope.Default, FieldAutoSizeScope.RecordsInView);

				if (value == FieldAutoSizeScope.RecordsInView)
				{
					FieldLayout fl = this.Owner;
					DataPresenterBase dp = fl != null ? fl.DataPresenter : null;

					if (null != dp && dp.IsReportControl)
						return FieldAutoSizeScope.ViewableRecords;
				}
				
				return value;
			}
		}

        internal int AutoSizeVersion
		{
			get 
			{
                // Had to account for when the fields are mapped over.
                if (this.IsFieldMapped)
                    return this.MappedTreeField.AutoSizeVersion;
                
                return this._autoSizeVersion; 
			}
			set { this._autoSizeVersion = value; }
		}

		internal virtual double CellMaxHeightResolved_Internal
		{
			get { return double.PositiveInfinity; }
		}

		internal virtual double CellMaxWidthResolved_Internal
		{
			get { return double.PositiveInfinity; }
		}

		internal virtual double CellMinHeightResolved_Internal
		{
			get { return 0.0 ; }
		}

		internal virtual double CellMinWidthResolved_Internal
		{
			get { return 0.0; }
		}

		internal Style CellPresenterStyleResolved
		{
			get
			{
				return this.GetResolvedValue<Style>(FieldSettings.CellPresenterStyleProperty, null, null);
			}
		}

		internal object CachedLabel
		{
			get { return this._cachedLabel; }
		}

		internal CellElementKey CellElementKey
		{
			get
			{
				this.VerifyLayoutVersion();

				if (null == _cellElementKey)
					_cellElementKey = new CellElementKey(this);

				return _cellElementKey;
			}
		}

		internal IGridBagConstraint CellLayoutConstraint
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.CellLayoutConstraint;
                
                if ( this.Owner != null && this.Owner.UseCellPresenters)
					return this.CellLayoutItem;
				else
					return this.LayoutConstraint;
			}
		}

		internal FieldLayoutItem CellLayoutItem
		{
			get
			{
				if (_cellLayoutItem == null)
					_cellLayoutItem = new FieldLayoutItem(this, false);

				return _cellLayoutItem;
			}
		}

		internal Field.FieldGridPosition CellPositionInternal
		{
			get { return this._cellPosition; }
		}

		internal DataPresenterBase DataPresenter
		{
			get
			{
				FieldLayout fl = this.Owner;

				if (fl == null)
					return null;

				return fl.DataPresenter;
			}
		}

		internal object DefaultLabel
		{
			get { return _defaultLabel; }
		}

		internal Field.FieldResizeInfo ExplicitResizeInfo
		{
			get
			{
                // Had to account for when the fields are mapped over.
                if (this.IsFieldMapped)
                    return this.MappedTreeField.ExplicitResizeInfo;

				if (_explicitResizeInfo == null)
					_explicitResizeInfo = new Field.FieldResizeInfo(this);

				return _explicitResizeInfo;
			}
		}

        // JJD 1/31/12 - Added wrapper for ExplicitResizedData
        internal Field.FieldResizeInfo ExplicitResizeInfoIfAllocated
        {
            get
            {
                // Had to account for when the fields are mapped over.
                if (this.IsFieldMapped)
                    return this.MappedTreeField.ExplicitResizeInfoIfAllocated;
                
                return (this._explicitResizeInfo);
            }
        }

        internal Field.FieldResizeInfo ExplicitResizeInfoMember
		{
			get { return _explicitResizeInfo; }
		}

		internal FilterCellElementKey FilterCellElementKey
		{
			get
			{
				this.VerifyLayoutVersion();

				if (null == _filterCellElementKey)
					_filterCellElementKey = new FilterCellElementKey(this);

				return _filterCellElementKey;
			}
		}

		internal Field.FieldGridPosition GridPosition
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.GridPosition;

				return _cellPosition;
			}
		}

		internal FieldSize GetResizeSize(bool label, bool width)
		{
			Field.FieldResizeInfo resizeData = ExplicitResizeInfoIfAllocated;

			if (resizeData == null)
				return FieldSize.Empty;

			return resizeData.GetSize(label, width);
		}

		internal virtual int IndexForCompare
		{
			get { return -1; }
		}

		internal int IndexInParentGroup
		{
			get
			{
				FieldLayout fieldLayout = this.Owner;

				if (null == fieldLayout)
					return -1;

				FieldGroup parentGroup = this.ParentFieldGroup;
				FieldItemCollection items = null != parentGroup ? parentGroup.Children : fieldLayout.FieldItems;

				int index = this._indexInParentGroup;

				if (index < 0 || index >= items.Count || !Object.ReferenceEquals(items[index], this))
				{
					this._indexInParentGroup = -1;

					for (int i = 0, count = items.Count; i < count; i++)
						items[i]._indexInParentGroup = i;

					index = this._indexInParentGroup;
				}

				return index;
			}
		}

		internal bool IsCellVirtualized
		{
			get
			{
				return this.GetFlag(Field.FieldFlags.CellVirtualized);
			}
			set { this.SetFlag(Field.FieldFlags.CellVirtualized, value); }
		}

		internal virtual bool IsFieldMapped
		{
			get { return this.MappedTreeField != null; }
		}

		internal virtual bool IsFieldMapped_NoVerify
		{
			get { return this.MappedTreeField != null; }
		}

		internal bool IsFilterCellVirtualized
		{
			get
			{
				return this.GetFlag(Field.FieldFlags.FilterCellVirtualized);
			}
			set { this.SetFlag(Field.FieldFlags.FilterCellVirtualized, value); }
		}

		internal virtual bool IsGroupBy_Internal
		{
			get { return false; }
		}

		internal bool IsLabelVirtualized
		{
			get
			{
				return this.GetFlag(Field.FieldFlags.LabelVirtualized);
			}
			set { this.SetFlag(Field.FieldFlags.LabelVirtualized, value); }
		}

		internal virtual bool IsInLayout
		{
			get { return this.GetFlag(Field.FieldFlags.IsInLayout); }
			set { this.SetFlag(Field.FieldFlags.IsInLayout, value); }
		}

		internal virtual bool IsPlaceholderForTreeViewInternal
		{
			get { return false; }
		}

		internal bool IsVisibleInCellArea
		{
			get { return Visibility.Collapsed != this.VisibilityInCellArea; }
		}

		internal LabelElementKey LabelElementKey
		{
			get
			{
				this.VerifyLayoutVersion();

				if (null == _labelElementKey)
					_labelElementKey = new LabelElementKey(this);

				return _labelElementKey;
			}
		}

		internal IGridBagConstraint LabelLayoutConstraint
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.LabelLayoutConstraint;
                else
					if (this.Owner != null && this.Owner.UseCellPresenters)
					return this.LabelLayoutItem;
				else
					return this.LayoutConstraint;
			}
		}

		internal int LabelLineCount
		{
			get { return this._labelLineCount; }
		}

		internal GridBagConstraint LayoutConstraint
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.LayoutConstraint;
                
                if (null == _layoutConstraint)
					_layoutConstraint = new GridBagConstraint();

				return _layoutConstraint;
			}
		}

		internal int LayoutItemVersion
		{
			get 
			{ 
				return this._layoutItemVersion + (null != this.Owner ? this.Owner.LayoutItemVersion : 0);
			}
		}

		internal FieldLayoutItem LabelLayoutItem
		{
			get
			{
				if (null == _labelLayoutItem)
					_labelLayoutItem = new FieldLayoutItem(this, true);

				return _labelLayoutItem;
			}
		}

		internal virtual FieldItem  MappedTreeField
		{
			get 
			{ 
				return null; 
			}
            set 
			{ 
				throw new NotSupportedException(); 
			}
		}

		internal virtual FieldItem MappedTreeField_NoVerify
		{
			get { return null; }
		}

		internal int NestingDepth
		{
			get
			{
				return null != this.ParentFieldGroup ? this.ParentFieldGroup.NestingDepth + 1 : 0;
			}
		}

        // AS 3/11/11 FieldLayout TemplateGenerator
        // This is a convenience method for getting the group's child collection if the field is 
        // in a group otherwise gets the field layout.
        //
		internal FieldItemCollection ParentCollection
		{
			get
			{
				FieldGroup parentGroup = this.ParentFieldGroup;

				if (parentGroup != null)
					return parentGroup.Children;

				FieldLayout fl = this.Owner;

				if (fl != null)
					return fl.FieldItems;

				return null;
			}
		}

		internal virtual bool SyncCellLabelWidth
		{
			get
			{
				FieldLayout fieldLayout = this.Owner;
				if (fieldLayout != null)
				{
					if (fieldLayout.UseCellPresenters)
						return GridUtilities.IsLabelAboveBelowCell(this.CellContentAlignmentResolved);
					else
						return fieldLayout.IsHorizontal == false && fieldLayout.CellPresentation == CellPresentation.GridView;
				}
				return false;
			}
		}

		internal virtual bool SyncCellLabelHeight
		{
			get
			{
				FieldLayout fieldLayout = this.Owner;
				if (fieldLayout != null)
				{
                    if (fieldLayout.UseCellPresenters)
                        return GridUtilities.IsLabelLeftRightCell(this.CellContentAlignmentResolved);
					else
						return fieldLayout.IsHorizontal && fieldLayout.CellPresentation == CellPresentation.GridView;
				}
				return false;
			}
		}

		internal int TemplateCellIndex
		{
			get
			{
                // AS 8/16/11 Expander Support
                if (this.IsFieldMapped)
                    return this.MappedTreeField.TemplateCellIndex;
                
                return this._templateCellIndex; 
			}
			set { this._templateCellIndex = value; }
		}

		internal Binding VisibilityBinding
		{
			get
			{
				if (this._visibilityBinding == null)
					this._visibilityBinding = Utilities.CreateBindingObject("VisibilityResolved", BindingMode.OneWay, this);

				return this._visibilityBinding;
			}
		}

		internal Visibility VisibilityResolvedExcludingParentGroup
		{
			get
			{
				try
				{
					this._ignoreParentGroupVisibility = true;
					return this.VisibilityResolved;
				}
				finally
				{
					this._ignoreParentGroupVisibility = false;
				}
			}
		}

		#endregion //TempFields for Refactoring

		#region Internal Methods

		internal void BumpLayoutItemVersion()
		{
			this._layoutItemVersion++;

			FieldLayout fl = this.Owner;

			if (fl != null)
				fl.BumpLayoutItemVersion(false);
		}

		internal void ClearCachedHeight()
		{
			this._cachedHeight = null;
		}

		internal void ClearCachedWidth()
		{
			this._cachedWidth = null;
		}

		internal void ClearUserResize()
		{
			if (this.ExplicitResizeInfoMember != null)
			{
				this.ExplicitResizeInfoMember.Reset();

                // JJD 12/20/10 - NA 2011.1 - CardView
                // Use the Width if vertical and Height otherwise
                FieldLayout layout = this.Owner;
                bool isHorizontal = layout != null && layout.IsHorizontal;

				if (this.GetWidthOrHeight(!isHorizontal).IsInitialAuto)
					this._hasPendingInitialAutoSize = true;
			}
		}

		internal virtual void DirtyCellContentAlignmentCache()
		{
		}


		internal void FlipFieldPositions()
		{
			int row = this.Row;
			int rowSpan = this.RowSpan;

			// Don't use the dependency property settingsince that could clear
			// the value entirely. The desire was to just maintain what they 
			// currently had.
			//
			this.SetCurrentValue(FieldItem.RowProperty, this.Column);
			this.SetCurrentValue(FieldItem.RowSpanProperty, this.ColumnSpan);
			this.SetCurrentValue(FieldItem.ColumnProperty, row);
			this.SetCurrentValue(FieldItem.ColumnSpanProperty, rowSpan);

			FieldPosition? position = this.OverallLabelPosition;

			if (position != null)
				this.SetOverallLabelPosition(position.Value.FlipRowColumn());


			Field field = this as Field;

			if (field != null)
			{
				position = field.OverallCellPosition;

				if (position != null)
					field.SetOverallCellPosition(position.Value.FlipRowColumn());
			}
		}

		internal bool GetAllowCellVirtualizationResolved(Orientation? orientation)
		{
			FieldLayout fl = this.Owner;
			DataPresenterBase dp = null;

			if (fl != null)
				dp = this.Owner.DataPresenter;

			// don't allow for summaries at this time, since summaries are always build to fit their contents for now
			if (dp != null && dp.IsReportControl)
			{
				return false;
			}

			bool? allowCellVirtualization = null;

			Field field = this as Field;

			if (field != null)
			{
				if (field.SettingsIfAllocated != null)
					allowCellVirtualization = field.Settings.AllowCellVirtualization;

				// if the treeview is generating cells don't allow it to be virtualized
				if (dp != null && dp.IsTreeView && fl.TreeField == this)
					return false;
			}

			if (allowCellVirtualization == null && fl != null)
			{
				if (fl.HasFieldSettings)
					allowCellVirtualization = fl.FieldSettings.AllowCellVirtualization;

				if (!allowCellVirtualization.HasValue && dp != null && dp.HasFieldSettings)
					allowCellVirtualization = dp.FieldSettings.AllowCellVirtualization;
			}

			if (allowCellVirtualization.HasValue && !allowCellVirtualization.Value)
				return false;

			// Always ask the template data record cache if it allows for virtualization.
			if (fl != null && field != null && false == fl.TemplateDataRecordCache.EditorAllowsVirtualization(field, orientation))
			{
				bool? useForcedVirtualization = this.GetResolvedValue<bool?>(FieldSettings.ForceCellVirtualizationProperty, null, false);

				if (!useForcedVirtualization.Value)
				{
					if (false == field.IsPlaceholderForTreeView)
						return false;
				}
			}
			return true;
		}

		internal float GetAutoFitWeight(bool cell, bool weightX, AutoFitMode autoFitMode)
		{
			float ret = this.GetAutoFitWeight(cell, weightX);

			if (cell && ret == 0)
			{
				if (autoFitMode == AutoFitMode.Default ||
					(autoFitMode == AutoFitMode.Always))
				{
					FieldLayout fl = this.Owner;

					if (null != fl &&
						fl.CellPresentation == CellPresentation.CardView &&
						fl.LabelLocationResolved == LabelLocation.InCells)
					{
						if (weightX && !fl.HasStarFieldsX)
							ret = 1;
						else if (!weightX && !fl.HasStarFieldsY)
							ret = 1.0f;
					}
				}
			}

			return ret;
		}

		internal float GetAutoFitWeight(bool cell, bool weightX)
		{
			LayoutItemSize itemSize = (weightX ? LayoutItemSize.PreferredWidth : LayoutItemSize.PreferredHeight);

			if (!cell && !FieldLayoutItemBase.ShouldSynchronize(itemSize, this))
				return 0;

			FieldLength w_or_h = this.GetWidthOrHeight(weightX);

			if (!w_or_h.IsStar)
				return 0;

			return (float)w_or_h.Value;
		}

		internal virtual double GetCellHeightResolvedHelper(bool provideDefault)
		{
			return 0;
		}

		internal virtual double GetCellWidthResolvedHelper(bool provideDefault)
		{
			return 0;
		}

		internal CPGridBagLayoutManager GetCPLayoutManager(Size constrainedSize)
		{
			CPGridBagLayoutManager ret = this._cachedCPLayoutManager;

			if (ret == null)
			{
				ret = new CPGridBagLayoutManager(this, constrainedSize);
				ret.ExpandToFitHeight = true;
				ret.ExpandToFitWidth = true;
			}
			else
			{
				ret.ConstrainedSize = constrainedSize;
				this._cachedCPLayoutManager = null;
			}

			return ret;
		}

		internal FieldAutoSizeOptions GetCurrentAutoSizeOptions()
		{
			FieldAutoSizeOptions local = this.AutoSizeOptionsResolved;
			Field.FieldResizeInfo resizeInfo = this.ExplicitResizeInfoIfAllocated;
			FieldLayout fieldLayout = this.Owner;

			if (0 != local &&
				resizeInfo != null && null != fieldLayout)
			{
				if (fieldLayout.IsHorizontal == false && this.SyncCellLabelWidth == false ||
					fieldLayout.IsHorizontal && this.SyncCellLabelHeight == false)
				{
					FieldSize size = resizeInfo.GetSize(true, fieldLayout.IsHorizontal == false);

					if (size.HasExplicitSize)
						local &= ~FieldAutoSizeOptions.Label;

					size = resizeInfo.GetSize(false, fieldLayout.IsHorizontal == false);

					if (size.HasExplicitSize)
						local &= FieldAutoSizeOptions.Label;
				}
			}

			return local;
		}

		internal double GetDefaultHeight(bool isLabel)
		{
			FieldLayout fl = this.Owner;

			if (null != fl)
			{
				FieldLength length;

				if (fl.IsAutoFitHeight)
				{
					if (fl.IsHorizontal)
					{
						length = this.GetWidthOrHeight(false);
						if (length.IsStar)
							return 0;
					}

					return double.NaN;
				}

				if (fl.TemplateDataRecordCache.IsInitializingCache)
				{
					Field field = this as Field;

					if (null == field)
						return double.NaN;

					if (null != Field.GetDefaultDataForType(field.EditAsTypeResolved, field.DataType))
						return double.NaN;

					return FallbackDefaultHeight;
				}

				if (fl.StyleGenerator != null && fl.StyleGenerator.IsGeneratingTemplates)
				{
					if (!fl.IsHorizontal)
						return double.NaN;
					else
						return FallbackDefaultHeight;
				}


				if (isLabel)
				{
					double headerHeight = fl.TemplateDataRecordCache.GetLabelPresenterHeight(this);
					if (!double.IsNaN(headerHeight))
						return headerHeight;

					return 0.0;
				}
				else
				{
					Field field = this as Field;

					if (null == field)
						return double.NaN;

					double cellHeight = fl.TemplateDataRecordCache.GetCellValuePresenterHeight(this);
					bool isCellVirtualized = field.GetAllowCellVirtualizationResolved(Orientation.Vertical);

					if (!double.IsNaN(cellHeight))
					{
						// JJD 11/04/09 - NA 2010.1 - CardView
						// non virtualized fields should have a minimum height of 16 always
						if (!isCellVirtualized)
							cellHeight = Math.Max(16.0d, cellHeight);

						return cellHeight;
					}
					if (!isCellVirtualized)
						return FallbackDefaultHeight;

					return 0.0;
				}
			}

			return FallbackDefaultHeight;
		}

		internal double GetDefaultWidth(bool isLabel)
		{
			double ret = FieldItem.FallbackDefaultWidth;

			FieldLayout fl = this.Owner;

			if (fl != null && fl.IsAutoFitWidth && !fl.IsHorizontal)
			{
				if (this.GetWidthOrHeight(true /* Width */).IsStar)
					return 0;
			}

			TemplateDataRecordCache cache = fl != null ? fl.TemplateDataRecordCache : null;

			if (cache != null)
			{
				if (isLabel && fl != null && fl.CellPresentation == CellPresentation.CardView)
				{
					// AS 10/28/09 NA 2010.1 - CardView
					ret = cache.GetLabelPresenterWidth(this);
					return ret;
				}

				ret = cache.GetDefaultCellWidth(this, ret);
			}

			return ret;
		}

		internal ContentControl GetLabelPresenter()
		{
			this.VerifyLayoutVersion();

			if (null != _cachedLabelPresenters && _cachedLabelPresenters.Count > 0)
				return _cachedLabelPresenters.Pop();

			return CreateLabelPresenter();
		}

        internal virtual IEnumerable<FieldItem> GetMappedFields(bool excludeThisField = false)
        {
            yield break;
        }

		internal virtual T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
		{
			FieldLayout fieldLayout = this.Owner;

			if (null != fieldLayout)
			{
				FieldSettings fs = fieldLayout.FieldSettingsIfAllocated;

				if (null != fs)
				{
					T t = (T)fs.GetValue(property);

                    if (!Object.Equals(defaultValue, t))
					{
						return t;
					}
				}

				DataPresenterBase dp = fieldLayout.DataPresenter;

				fs = dp != null ? dp.FieldSettingsIfAllocated : null;

				if (null != fs)
				{
					T t = (T)fs.GetValue(property);

					if (!Object.Equals(defaultValue, t))
						return t;
				}
			}

			return defaultResolvedValue;

		}

		internal bool GetFlag(Field.FieldFlags flag)
		{
			return 0 != (flag & _fieldFlags);
		}

		internal virtual FieldLength GetWidthOrHeight(bool width)
		{
			if (width && _cachedWidth != null)
				return (FieldLength)_cachedWidth;

			if (!width && _cachedHeight != null)
				return (FieldLength)_cachedHeight;

			FieldLength? val = width ? this.Width : this.Height;

			if (val == null)
			{
				DependencyProperty p = width ? FieldSettings.WidthProperty : FieldSettings.HeightProperty;

				val = this.GetResolvedValue<FieldLength?>(p, null, null);
			}

			if (val == null)
				val = new FieldLength(1, FieldLengthUnitType.InitialAuto);

			if (width)
				_cachedWidth = val;
			else
				_cachedHeight = val;

			// AS 10/29/07
			// Clear the element's manual adjust as well. The width/height can't be forced
			// to be non-auto and have the element manually adjusted.
			//
			if (false == ((FieldLength)val).IsAnyAuto && this.ExplicitResizeInfoMember != null)
			{
				this.ExplicitResizeInfoMember.ClearAuto(true, width);
				this.ExplicitResizeInfoMember.ClearAuto(false, width);
			}

			return (FieldLength)val;
		}

		internal virtual void Initialize(FieldLayout owner)
		{
			this.CoerceValue( FieldItem.FixedLocationProperty );
		}

		protected internal virtual void InitializeFrom(FieldItem source)
		{
			// AS 7/14/06 AppStyling
			// Copy the dependency properties for the item
			//
			this.AllowFixing = source.AllowFixing;
			this.AllowHiding = source.AllowHiding;
			this.AllowResize = source.AllowResize;
			this.Column = source.Column;
			this.ColumnSpan = source.ColumnSpan;
			this.LabelTextAlignment = source.LabelTextAlignment;
			this.LabelTextTrimming = source.LabelTextTrimming;
			this.LabelTextWrapping = source.LabelTextWrapping;
			this.Tag = source.Tag;
			this.Row = source.Row;
			this.RowSpan = source.RowSpan;
			this.Visibility = source.Visibility;

			if (source.HasLabel)
				this.Label = source.Label;

			this.Name = source.Name;
			this.Height = source.Height;
			this.Width = source.Width;

			if (source._explicitResizeInfo != null)
			{
				this._explicitResizeInfo = new Field.FieldResizeInfo(this, source._explicitResizeInfo);
				this._hasPendingInitialAutoSize = source._hasPendingInitialAutoSize;
			}

			this._labelOverallPosition = source._labelOverallPosition;
			this._cellPosition = new Field.FieldGridPosition();
			if (source._cellPosition != null && !source._cellPosition.IsEmpty)
			{
				this._cellPosition.Column = source._cellPosition.Column;
				this._cellPosition.ColumnSpan = source._cellPosition.ColumnSpan;
				this._cellPosition.Row = source._cellPosition.Row;
				this._cellPosition.RowSpan = source._cellPosition.RowSpan;
			}
			this._fieldFlags = source._fieldFlags;
			this._layoutConstraint = source._layoutConstraint == null ? null : source._layoutConstraint.Clone();
		}

		internal virtual void InitializeParentGroup(FieldGroup parentGroup)
		{
			if (this._parentGroup != null)
			{
				if (parentGroup == this._parentGroup)
					return;

				if (parentGroup != null && parentGroup.MappedTreeField != null && object.Equals(parentGroup.MappedTreeField, this._parentGroup.MappedTreeField))
					return;

				if (null != parentGroup)
				{
					if (parentGroup.IsPlaceholderForTreeViewInternal && !this._parentGroup.IsPlaceholderForTreeViewInternal && !this.IsPlaceholderForTreeViewInternal)
						return;

					throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_31"));
				}
			}

			if (null != this.Owner &&
				null != parentGroup &&
				null != parentGroup.Owner &&
				this.Owner != parentGroup.Owner)
				throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_32"));

			this._parentGroup = parentGroup;

			// AS 3/9/07
			// These properties should be raised in the case when we move
			// from no group to a group or one group to another.
			//
			this.RaisePropertyChangedEvent("ParentFieldGroup");
			this.RaisePropertyChangedEvent("NestingDepth");
			if (null != this._parentGroup)
			{
				foreach (FieldItem sibling in _parentGroup.Children.GetFieldItems(true, true, true))
					sibling.RaisePropertyChangedEvent("NestingDepth");
			}
			// AS 9/29/06
			// Previously this was in the FixedLocation property changed
			// handler but the ParentFieldGroup would never have been
			// set by that time (when the parent sets a child in the 
			// collection).
			//
			if (!this.IsPlaceholderForTreeViewInternal)
				this.CoerceValue(FieldItem.FixedLocationProperty);
		}

		internal bool IsDescendantOfGroup(FieldGroup ancestor)
		{
			if (this._parentGroup == ancestor)
				return true;

			if (null == this._parentGroup)
				return false;

			return this._parentGroup.IsDescendantOfGroup(ancestor);
		}

		internal virtual bool IsFieldItemEquatable(FieldItem fieldItem)
		{
			return this == fieldItem;
		}

		internal bool IsFixedLocationAllowed(FixedFieldLocation fixedFieldLocation)
		{
			switch (this.AllowFixingResolved)
			{
				case AllowFieldFixing.Far:
					return fixedFieldLocation != FixedFieldLocation.FixedToNearEdge;
				case AllowFieldFixing.Near:
					return fixedFieldLocation != FixedFieldLocation.FixedToFarEdge;
				case AllowFieldFixing.No:
				default:
					return false;
				case AllowFieldFixing.NearOrFar:
					return true;
			}
		}

		internal void OnFieldLayoutTemplatesGenerated()
		{
			this.VerifyFixedState();
		}

		internal virtual void OnCurrentViewChanged(bool formatSettingsChanged)
		{
			// AS 9/27/06
			// The verify fixed state will cause the Allow setting to change
			// which will raise its property changed so we don't need to
			// raise the property changed here.
			this.VerifyFixedState();

			// AS 9/28/06
			// The current view may have locally set the allow fixing on
			// the settings object so we need to recompute it.
			//
			this.CoerceValue( FieldItem.FixedLocationProperty );
		}

		internal virtual void OnLayoutVersionChanged()
		{
			_cellElementKey = null;
			_labelElementKey = null;

			if (null != _cachedLabelPresenters)
				_cachedLabelPresenters.Clear();

			_filterCellElementKey = null;
		}

		internal virtual void OnPropertyDescriptorChanged(PropertyDescriptor pd, PropertyDescriptorProvider provider)
		{
			// The Name setter will clear the flag so we have to cache the value
			// before calling the setter.
			//
			string oldLabel = null;

			if ( null != this.Owner )
				oldLabel = this.Owner.GetLabelFromPropertyDescriptor( pd, provider.Source );

			// Since ShouldSerializeName uses the flag then we need to set it for 
			// conceptual purposes only (we don't actually want to serialize this value).
			//
			this.Name = pd.Name;
			this.InitializeDefaultLabel(oldLabel);
			this._nameExplicitySet = false;
		}

		internal void ProcessSizeChange(bool isCell, bool isWidth, Field.SizeChangeType changeType, double value)
		{
			FieldLayout fl = this.Owner;

			if (null != fl && null != fl.StyleGenerator)
			{
				this.BumpLayoutItemVersion();
			}
		}

		internal static void RaisePropertyChangedEventHelper(IEnumerable<FieldItem> fields, string propertyName)
		{
			if (fields != null)
			{
				foreach (FieldItem fieldItem in fields)
				{
					fieldItem.RaisePropertyChangedEvent(propertyName);
				}
			}
		}

		internal void RaisePropertyChangedEventHelper(string propertyName)
		{
			base.RaisePropertyChangedEvent(propertyName);
		}

		internal void ReleaseCPLayoutManager(CPGridBagLayoutManager lm)
		{
			lm.Initialize(null, Rect.Empty, Rect.Empty, Rect.Empty);

			if (this._cachedCPLayoutManager == null)
				this._cachedCPLayoutManager = lm;
		}

		internal void ReleaseLabelPresenter(ContentControl presenter)
		{
			if (null == _cachedLabelPresenters)
				_cachedLabelPresenters = new Stack<ContentControl>();

			if (null != presenter)
				_cachedLabelPresenters.Push(presenter);
		}

		internal void SetActualPosition(FieldPosition position, bool ensureItemDoesntOverlap)
		{
			FieldLayout fl = this.Owner;

			// if part of a field layout we need to create/delete the
			// position info data
			if (null != fl)
			{
				LayoutInfo li = fl.GetFieldLayoutInfo(true, false);

				// AS 1/21/08 Optimization
				// We're going to need the layout info populated with the 
				// remaining items so avoid doing it twice.
				if (li == null)
					li = new LayoutInfo(fl);

				ItemLayoutInfo layoutInfo;

				if (li.TryGetValue(this, out layoutInfo))
				{
					layoutInfo.SetPosition(position);
				}
				else
				{
					li.Add(this, layoutInfo = ItemLayoutInfo.Create(this, position));
				}

				layoutInfo.UpdateExplicitSetPositionTimeStamp();

				if (ensureItemDoesntOverlap)
					li.EnsureItemDoesntOverlap(this);


				li.DirtyFlattenedInfo();

				fl.SetFieldLayoutInfo(li, true, false, null, null);

				fl.InvalidateGeneratedStylesAsnyc(false, false);
			}
			else
			{
				// If the field isn't associated with a layout, set the cell
				// position information directly.
				//
				this.Row = position.Row;
				this.Column = position.Column;
				this.RowSpan = position.RowSpan;
				this.ColumnSpan = position.ColumnSpan;
			}
		}

		internal void SetFixedLocation( FixedFieldLocation fixedLocation )
		{
			bool origValue = this.GetFlag(Field.FieldFlags.SuppressFixedLocationInvalidate);

			this.SetFlag(Field.FieldFlags.SuppressFixedLocationInvalidate, true);

			try
			{
				this.FixedLocation = fixedLocation;
			}
			finally
			{
				this.SetFlag(Field.FieldFlags.SuppressFixedLocationInvalidate, origValue);
			}
		}

		internal void SetFlag(Field.FieldFlags flag, bool value)
		{
			if (value)
				_fieldFlags |= flag;
			else
				_fieldFlags &= ~flag;
		}

		internal void SetGridPositions(ref FieldLayoutTemplateGenerator.RowColInfo rcInfo, ref FieldLayoutTemplateGenerator.SpanInfo spanInfo)
		{
			Field.FieldGridPosition cellPosition = this.CellPositionInternal;
			cellPosition.Column = rcInfo.Column;
			cellPosition.ColumnSpan = spanInfo.ColumnSpan;
			cellPosition.Row = rcInfo.Row;
			cellPosition.RowSpan = spanInfo.RowSpan;

			GridBagConstraint layoutConstraint = this.LayoutConstraint;
			layoutConstraint.Column = rcInfo.Column;
			layoutConstraint.ColumnSpan = spanInfo.ColumnSpan;
			layoutConstraint.Row = rcInfo.Row;
			layoutConstraint.RowSpan = spanInfo.RowSpan;
		}

		internal void SetOverallLabelPosition(FieldPosition? value)
		{
			this._labelOverallPosition = value;
		}

		internal virtual void SetPlaceholderIndex(int index)
		{
		}

		internal void VerifyFixedState()
		{
			bool isFixed = false;
			bool showButton = false;

			// AS 12/22/06
			// Verify this through the dataPresenter and FieldLayout properties
			// now that we have dependency properties.
			//
			if (null == this.ParentFieldGroup)
			{
				FieldLayout fl = this.Owner;
				if (null != fl)
				{
                    isFixed = FixedLocation != FixedFieldLocation.Scrollable;

					DataPresenterBase dp = fl.DataPresenter;

                    if (null == dp || !dp.IsFixedFieldsSupportedResolved)
                        isFixed = false;
                    else if (this.AllowFixingResolved != AllowFieldFixing.No && GridUtilities.IncludesFixedButton(fl.GetFixedFieldUITypeResolved(isFixed, true)))
                        showButton = true;
				}
			}

			// AS 12/22/06
			// Use the dependency properties so we will always be in sync.
			//
			this.SetValue( FieldItem.IsFixedPropertyKey, isFixed ? KnownBoxes.TrueBox : DependencyProperty.UnsetValue );
			this.SetValue( FieldItem.FixedButtonVisibilityPropertyKey, showButton ? KnownBoxes.VisibilityVisibleBox : DependencyProperty.UnsetValue );
		}

		internal void VerifyLayoutVersion()
		{
			FieldLayout fl = this.Owner;
			int version = fl != null ? fl.InternalVersion + fl.TemplateVersion : -1;

			if (_layoutVersion != version)
			{
				_layoutVersion = version;
				this.OnLayoutVersionChanged();
			}
		}

		internal static int? NormalizingCompareHelper(ref FieldItem x, ref FieldItem y)
		{
			FieldGroup xParentGroup = x.ParentFieldGroup;
			FieldGroup yParentGroup = y.ParentFieldGroup;

			// if the fields are in the same set skip over this
			if (xParentGroup != yParentGroup)
			{
				// check if the parent of one is the other, and if so, put the parent first
				if (x == yParentGroup) return -1;
				if (y == xParentGroup) return 1;

				// find the nesting depth
				int xNestingDepth = x.NestingDepth;
				int yNestingDepth = y.NestingDepth;

				// for now walk up the parents until we are equalized
				while (xNestingDepth != yNestingDepth)
				{
					if (xNestingDepth > yNestingDepth)
					{
						x = x.ParentFieldGroup;
						xNestingDepth--;

						if (x == y)
							return 1;
					}
					else
					{
						y = y.ParentFieldGroup;
						yNestingDepth--;

						if (x == y)
							return -1;
					}
				}

				// continue up the hierarchies until they match
				while (x.ParentFieldGroup != y.ParentFieldGroup)
				{
					x = x.ParentFieldGroup;
					y = y.ParentFieldGroup;
				}
			}

			return null;
		}

		#endregion Internal Methods

		#endregion //Internal Members

		#region Constants

		internal const double FallbackDefaultHeight = 32.0;
		internal const double FallbackDefaultWidth = 120.0;

		#endregion //Constants
	}

	#endregion //FieldItem
}
