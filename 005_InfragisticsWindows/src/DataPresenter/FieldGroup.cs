using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldGroup Class

	/// <summary>
	/// Represents a single group of fields.
	/// </summary>
	[ContentProperty("Children")]
	[DefaultProperty("Children")]
    [StyleTypedProperty(Property = "LabelPresenterStyle", StyleTargetType = typeof(FieldGroupLabelPresenter))]
    public class FieldGroup : FieldItem
	{
		#region Member Variables

        private FieldLayout _owner;
        private FieldItemCollection _children;

		#endregion //Member Variables

		#region Constructors
		/// <summary>
		/// Creates a new FieldGroup object.
		/// </summary>
		public FieldGroup()
		{
			_children = new FieldItemCollection( this );

			if (false == this is PlaceholderFieldGroup)
				_children.CollectionChanged += OnChildrenChanged;
		}
		#endregion Constructors

		#region Base class overrides

        #region AllowLabelVirtualizationResolved

        /// <summary>
        /// Gets a value that determines whether the FieldGroup's label presenter will be recycled when it's scrolled out of view.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This combines the state of the <see cref="FieldLayoutSettings.AllowLabelVirtualization"/> and other properties/styles to determine what the
        /// actual state is for the FieldGroup.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> This property will return false for fieldgroups that are in a report data view, since reports always generate a label
        /// presenter for each FieldGroup.
        /// </para>
        /// </remarks>
        /// <seealso cref="FieldLayoutSettings.AllowLabelVirtualization"/>
        /// <seealso cref="Field.AllowLabelVirtualization"/>
        /// <seealso cref="Field.AllowLabelVirtualizationResolved"/>
        [Browsable(false)]
        [Bindable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowLabelVirtualizationResolved
        {
            get
            {
                DataPresenterBase dp = null;

                if (this._owner != null)
                    dp = this._owner.DataPresenter;

                //  if the dp is a reports control then return false since reports need to always generate the containers in case
                //  they have to flow to another column.
                //
                if (dp != null && dp.IsReportControl)
                    return false;

                bool? allowVirtualization = null;

                if (!allowVirtualization.HasValue)
                {
                    if (null != this._owner)
                    {
                        // First check to see if this FieldLayout has any field settings defined for it.
                        if (this._owner.HasFieldSettings)
                            allowVirtualization = this._owner.FieldSettings.AllowLabelVirtualization;

                        //  if virtualization is not set, check the containing dp control.
                        if (null == allowVirtualization && null != dp && dp.HasFieldSettings)
                            allowVirtualization = dp.FieldSettings.AllowLabelVirtualization;
                    }
                }

                if (allowVirtualization != null && !(bool)allowVirtualization)
                    return false;

                // If there's no content then there's no point in virtualizing
                if (this.CachedLabel == null)
                    return false;

                // If we have a label presenter style then we want to let the presenter handle the entire
                // creation of the content, so we don't want to virtualize in that case.
                if (this.LabelPresenterStyle != null)
                    return false;

                // Only TextBlocks can be optimized.
                if (this.CachedLabel is string && !string.IsNullOrEmpty((string)this.CachedLabel))
                {
                    // Only labels that don't wrap can be virtualized.
                    if (this.LabelTextWrappingResolved != TextWrapping.NoWrap)
                        return false;

                    return true;
                }

                return false;
            }
        }

        #endregion // AllowLabelVirtualizationResolved 

		#region CellContentAlignmentResolved

		/// <summary>
		/// Gets a merged value of the <see cref="Field.CellContentAlignment"/> and the <see cref="FieldLayoutSettings.CellContentAlignment"/>.
		/// </summary>
		/// <seealso cref="Field.CellContentAlignment"/>
		/// <seealso cref="FieldLayoutSettings.CellContentAlignment"/>
		[Browsable( false )]
		[Bindable( true )]
		[ReadOnly( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override CellContentAlignment CellContentAlignmentResolved
		{
			get
			{
				return CellContentAlignment.LabelOnly;
			}
		}

		#endregion // CellContentAlignmentResolved

		#region CreateLabelPresenter


		/// <summary>
		/// Called when a label presenter needs to created for this field.
		/// </summary>
        /// <returns>The label presenter for the specified presenter.</returns>
        /// <seealso cref="FieldLabelPresenter"/>
        /// <seealso cref="Field.LabelPresenterStyle"/>
        internal override ContentControl CreateLabelPresenter()
        {
            return new FieldGroupLabelPresenter(this);
        }

		#endregion //CreateLabelPresenter	
        
		#region IndexInternal

        internal override int IndexInternal
        {
            get
            {
                return -1;
            }
        }

		#endregion //IndexInternal	

		#region Initialize

		internal override void Initialize( FieldLayout owner )
		{
			base.Initialize( owner );

			if( owner != null && owner != _owner )
			{
                this._owner = owner;
                this._children.InitializeFieldLayout(this._owner);

                if (this.ParentFieldGroup != null && this.ParentFieldGroup.Owner != this._owner)
                    this.ParentFieldGroup.Initialize(this._owner);
            }
		}
		#endregion Initialize

		#region InitializeFrom

		/// <summary>
		/// Called when properties need to be initialized based on specified source.
		/// </summary>
		/// <param name="source">The item from which to initialize the properties.</param>
		protected internal override void InitializeFrom( FieldItem source )
		{
			base.InitializeFrom( source );

			FieldGroup fieldGroup = source as FieldGroup;

			if ( fieldGroup == null )
				return;

            this.AllowCollapsing = fieldGroup.AllowCollapsing;
            this.IsCollapsed = fieldGroup.IsCollapsed;
			this.LabelPresenterStyle = fieldGroup.LabelPresenterStyle;
            this.LabelVisibility = fieldGroup.LabelVisibility;
		}
		#endregion InitializeFrom

		#region InitializeParentGroup

		internal override void InitializeParentGroup( FieldGroup parentGroup )
		{
			base.InitializeParentGroup( parentGroup );

            if (parentGroup != null && parentGroup.Owner != null && parentGroup.Owner != this._owner)
                this.Initialize(parentGroup.Owner);
		}
		#endregion //InitializeParentGroup	
    
		#region IsFieldItemEquatable

		internal override bool IsFieldItemEquatable( FieldItem fieldItem )
		{
			if ( !( fieldItem is FieldGroup ) )
				return false;

			if ( base.IsFieldItemEquatable( fieldItem ) )
				return true;

			FieldGroup fieldGroup = fieldItem as FieldGroup;

			if ( fieldGroup.LabelTextAlignment != LabelTextAlignment )
				return false;

			if ( fieldGroup.LabelTextTrimming != LabelTextTrimming )
				return false;

			if ( fieldGroup.LabelTextWrapping != LabelTextWrapping )
				return false;


			if ( fieldGroup.LabelPresenterStyle != LabelPresenterStyle )
				return false;

			return true;
						
		}

		#endregion IsFieldItemEquatable        

        #region IsValid

        internal override bool IsValid
        {
            get
            {
                return this.IndexInParentGroup >= 0;
            }
        }

        #endregion //IsValid

		#region OnPropertyChanged

		/// <summary>
		/// Called when a dependency property has changed.
		/// </summary>
		/// <param name="e">Property arguments.</param>
		protected override void OnPropertyChanged( DependencyPropertyChangedEventArgs e )
		{
			base.OnPropertyChanged( e );

			RaisePropertyChangedEvent( e.Property.Name );
		}
		#endregion OnPropertyChanged

        #region SyncCellLabelHeight

        internal override bool SyncCellLabelHeight
        {
            get
            {
                return true;
            }
        }

        #endregion //SyncCellLabelHeight

        #region SyncCellLabelWidth

        internal override bool SyncCellLabelWidth
        {
            get
            {
                return true;
            }
        }

        #endregion //SyncCellLabelWidth

        #region ToString

        /// <summary>
        /// Returns a string for the FieldGroup
        /// </summary>
		/// <returns>The FieldGroup name or label.</returns>        
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append( "FieldGroup: " );

			if ( !string.IsNullOrEmpty( Name ) )
			{
				sb.Append( Name );
			}
			else
			{
				string label = this.Label as string;

				if ( !string.IsNullOrEmpty( label ) )
					sb.Append( label );
			}

			return sb.ToString();
		}
		#endregion //ToString

        #region VisibilityInCellArea
        
        internal override Visibility VisibilityInCellArea
        {
            get
            {
                return this.VisibilityResolved;
            }
        }
        #endregion //VisibilityInCellArea

		#endregion // Base class overrides

		#region Properties

			#region Public Properties

				#region AllowCollapsing

		/// <summary>
		/// Identifies the AllowCollapsing dependency property
		/// </summary>
		[TypeConverter(typeof(NullableBoolConverter))]
		public static readonly DependencyProperty AllowCollapsingProperty = DependencyProperty.Register("AllowCollapsing",
			typeof(bool?), typeof(FieldGroup), new FrameworkPropertyMetadata(null,
				new PropertyChangedCallback(OnAllowCollapsingChanged)));


		private static void OnAllowCollapsingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldGroup fieldGroup = target as FieldGroup;

			fieldGroup.RaisePropertyChangedEvent( "AllowCollapsingResolved" );
		}

		/// <summary>
		/// Gets/sets if the group can be collapsed or expanded.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When not set, the AllowFieldGroupCollapsing setting on the FieldLayoutSettings object is used.
		/// </para>
		/// </remarks>
		/// <seealso cref="AllowCollapsingResolved"/>
		/// <seealso cref="AllowCollapsingProperty"/>
		/// <seealso cref="FieldLayoutSettings.AllowFieldGroupCollapsing"/>
		[TypeConverter(typeof(NullableBoolConverter))]
		public bool? AllowCollapsing
		{
			get
			{
				return (bool?)this.GetValue( AllowCollapsingProperty );
			}
			set
			{
				this.SetValue( AllowCollapsingProperty, value );
			}
		}

		#endregion //AllowCollapsing

                #region AllowCollapsingResolved

        /// <summary>
        /// Gets the resolved value of the AllowCollapsing setting.
        /// </summary>
        /// <seealso cref="AllowCollapsing"/>
        /// <seealso cref="AllowCollapsingProperty"/>
        /// <seealso cref="FieldLayoutSettings.AllowFieldGroupCollapsing"/>
        [Bindable( true )]
        [ReadOnly( true )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public bool AllowCollapsingResolved
        {
            get
            {
                bool? isCollapsingAllowed = this.AllowCollapsing;

                if ( isCollapsingAllowed != null )
                    return (bool)isCollapsingAllowed;

                FieldLayout fieldLayout = this.Owner;

                if ( fieldLayout != null )
                {
                    if ( fieldLayout.HasSettings )
                    {
                        isCollapsingAllowed = fieldLayout.Settings.AllowFieldGroupCollapsing;

                        if ( isCollapsingAllowed != null )
                            return (bool)isCollapsingAllowed;
                    }

                    DataPresenterBase dp = fieldLayout.DataPresenter;

                    if ( dp != null && dp.HasFieldLayoutSettings )
                    {
                        isCollapsingAllowed = dp.FieldLayoutSettings.AllowFieldGroupCollapsing;

                        if ( isCollapsingAllowed != null )
                            return (bool) isCollapsingAllowed;
                    }
                }

                return false;
            }
        }

                #endregion //AllowCollapsingResolved	
    
				#region Children

		/// <summary>
		/// Gets the collection of child fields and child field groups contained within the group.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public FieldItemCollection Children
		{
			get
			{
				return this._children;
			}
		}

				#endregion //Children	
    
				#region IsCollapsed

        /// <summary>
		/// Identifies the <see cref="IsCollapsed"/> dependency property.
		/// </summary>
        /// <see cref="IsCollapsed"/>
		public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(
			"IsCollapsed", typeof( bool ), typeof( FieldGroup ), new FrameworkPropertyMetadata( KnownBoxes.FalseBox,
			new PropertyChangedCallback( OnIsCollapsedChanged ) ) );

        private static void OnIsCollapsedChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            FieldGroup fieldGroup = target as FieldGroup;

            if ( fieldGroup.Owner != null && fieldGroup._children != null)
            {
                DataPresenterBase dp = fieldGroup._owner.DataPresenter;
                if ( dp != null && dp.IsInitialized )
                {
                    fieldGroup.BumpLayoutItemVersion();

                    // We should check to make sure the children changed version matches the fieldgroups version
                    // next time synchronize is called which we will do by incremented the version of the children.
                    //
                    foreach (FieldItem item in fieldGroup._children)
                    {
                        item.BumpLayoutItemVersion();
                        item.RaisePropertyChangedEventHelper("VisibilityResolved");
                    }

                    fieldGroup.Owner.InvalidateGeneratedStylesAsnyc(true, false);
                }
            }
        }

		/// <summary>
		/// Gets/sets a value indicating whether the group is collapsed and its children are hidden.
		/// </summary>
        /// <seealso cref="IsCollapsedProperty"/>
        /// <seealso cref="AllowCollapsing"/>
		public bool IsCollapsed
		{
            get
            {
                return (bool)this.GetValue( IsCollapsedProperty );
            }
            set
            {
                this.SetValue( IsCollapsedProperty, value );
            }
		}

				#endregion //IsCollapsed	
        
                #region LabelPresenterStyle

        /// <summary>
        /// Identifies the LabelPresenterStyle dependency property
        /// </summary>
        /// <seealso cref="LabelPresenterStyle"/>
        /// <seealso cref="LabelPresenterStyleResolved"/>
        /// <seealso cref="FieldLayoutSettings.FieldGroupLabelPresenterStyle"/>
        public static readonly DependencyProperty LabelPresenterStyleProperty = DependencyProperty.Register(
            "LabelPresenterStyle", typeof( Style ), typeof( FieldGroup ), new FrameworkPropertyMetadata( null, null ),
            ValidateLabelPresenterStyle );


        private static void OnLabelPresenterStyleChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            FieldGroup fieldGroup = target as FieldGroup;

            fieldGroup.RaisePropertyChangedEvent( "LabelPresenterStyleResolved" );
        }

        private static bool ValidateLabelPresenterStyle( object value )
        {
            if ( value == null )
                return true;

			Style style = value as Style;

            if ( style == null )
                return false;

			Utilities.ValidateTargetTypeOfStyle(style, typeof(FieldGroupLabelPresenter), "FieldGroup.LabelPresenterStyle");
            return true;
        }

        /// <summary>
        /// Returns or sets the style to use for the label presenter of this particular field.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When not set, the <see cref="FieldLayoutSettings.FieldGroupLabelPresenterStyle"/>
		/// property of the FieldLayoutSettings object is used.
        /// </para>
        /// </remarks>
        /// <seealso cref="LabelPresenterStyleResolved"/>
        /// <seealso cref="FieldLayoutSettings.FieldGroupLabelPresenterStyle"/>
        /// <seealso cref="LabelPresenterStyleProperty"/>
        /// <seealso cref="Field.LabelPresenterStyle"/>
        public Style LabelPresenterStyle
        {
            get
            {
                return (Style)this.GetValue( LabelPresenterStyleProperty );
            }
            set
            {
                this.SetValue( LabelPresenterStyleProperty, value );
            }
        }
        #endregion //LabelPresenterStyle

		#region LabelVisibility

		/// <summary>
		/// Identifies the <see cref="LabelVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelVisibilityProperty = DependencyProperty.Register(
			"LabelVisibility", typeof( Visibility ), typeof( FieldGroup ), new FrameworkPropertyMetadata(
			KnownBoxes.VisibilityVisibleBox) );

		/// <summary>
		/// Gets/sets the visibility of the group's label.
		/// </summary>
		/// <seealso cref="LabelVisibilityProperty"/>
		public Visibility LabelVisibility
		{
			get
			{
				return (Visibility)this.GetValue( LabelVisibilityProperty );
			}
			set
			{
				this.SetValue( LabelVisibilityProperty, value );
			}
		}
		#endregion //LabelVisibility	
    
			#endregion //Public Properties	
    
			#region Internal Properties

				#region Owner


		/// <summary>
		/// Gets the <see cref="FieldLayout"/> instance that owns this field group.
		/// </summary>
        /// <seealso cref="FieldLayout"/>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override FieldLayout Owner
		{
			get
			{
				return this._owner;
			}
		}
				#endregion Owner
    
				#region LabelPresenterStyleResolved

        /// <summary>
        /// This is the style that will be set on the container for a field.
        /// </summary>
        /// <seealso cref="LabelPresenterStyle"/>
        /// <seealso cref="FieldLayoutSettings.FieldGroupLabelPresenterStyle"/>
        /// <seealso cref="Field.LabelPresenterStyle"/>
        internal Style LabelPresenterStyleResolved
        {
            get
            {
                Style style = this.LabelPresenterStyle;

                if ( style != null )
                    return style;

                FieldLayout fieldLayout = this.Owner;

                if ( fieldLayout != null )
                {
                    if ( fieldLayout.HasSettings )
                        style = fieldLayout.Settings.FieldGroupLabelPresenterStyle;

                    if ( style == null )
                    {
                        DataPresenterBase dp = fieldLayout.DataPresenter;

                        if ( dp != null && dp.HasFieldLayoutSettings )
                            return dp.FieldLayoutSettings.FieldGroupLabelPresenterStyle;
                    }
                }

                return style;
            }
        }
				#endregion LabelPresenterStyleResolved


			#region ParentGroup

			/// <summary>
			/// Gets the topmost FieldGroup.
			/// </summary>
			internal FieldGroup RootGroup
			{
				get
				{
					if ( null == this.ParentFieldGroup )
						return this;
					
					return this.ParentFieldGroup.RootGroup;
				}
			}

			#endregion //ParentGroup	
    
			#endregion //Internal Properties	
		#endregion //Properties

		#region Methods

			#region Internal Methods

				#region IsAncestorOf

		/// <summary>
		/// Returns a boolean indicating if this group contains the field
		/// </summary>
		/// <param name="descendant">The field item that could be the descendant of this group.</param>
		/// <returns>True if the field item is contained within this field group; false otherwise.</returns>
		internal bool IsAncestorOf( FieldItem descendant )
		{
			while ( descendant != null )
			{
				if ( descendant.ParentFieldGroup == this )
					return true;

				descendant = descendant.ParentFieldGroup;
			}

			return false;
		}
				#endregion //IsAncestorOf	
    
			#endregion //Internal Methods	
    
			#region Private Methods

        private void OnChildrenChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            if (this._owner != null)
                this._owner.OnFieldItemCollectionChanged(this._children, e);
        }

			#endregion // Private Methods

		#endregion // Methods
	}

	#endregion FieldGroup Class
}
