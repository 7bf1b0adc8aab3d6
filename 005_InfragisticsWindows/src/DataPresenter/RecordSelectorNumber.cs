/*
 * Shows a data record's selector number as text. When DataContext becomes a DataRecord,
 * OnDataContextChanged fills the Record and FieldLayout properties, computes RecordNumber from the
 * record and, if the layout shows numbers, tracks the presenter's RecordNumberVersion so the
 * number is recomputed when it changes. The built-in template binds a TextBlock to RecordNumber.
 * Each measure reports the control's size plus margin to the field layout's
 * TemplateDataRecordCache. The style comes from the data presenter's record selector number style
 * selector and is re-queried when the ancestor RecordSelector's InternalVersion changes.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Controls;
using System.ComponentModel;
using Infragistics.Windows.Helpers;


namespace Infragistics.Windows.DataPresenter
{
	#region RecordSelectorNumber

    [DesignTimeVisible(false)]
    public class RecordSelectorNumber : Control
    {
		#region Member Vars
		
		/// <summary>
		/// Assigned from DataContext whenever it changes; the Record getter reads this field rather
		/// than the dependency property.
		/// </summary>
		private DataRecord				_record;
		private StyleSelectorHelper		_styleSelectorHelper;
		/// <summary>
		/// Reset on every DataContext change and only recreated when the resolved number type is
		/// not None.
		/// </summary>
		private PropertyValueTracker	_tracker;

        /// <summary>
        /// True when DataContext moves from one non-null value to a record, as when the control is
        /// reused for another record; the next MeasureOverride consumes it.
        /// </summary>
        private bool _forceMeasure;

		#endregion // Member Vars

		#region FieldLayout

        /// <summary>
        /// FieldLayout Dependency Property
        /// </summary>
        public static readonly DependencyProperty FieldLayoutProperty =
			DependencyProperty.Register("FieldLayout",
			typeof(FieldLayout),
			typeof(RecordSelectorNumber),
			new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFieldLayoutChanged)));

        /// <summary>
        /// Mirrors FieldLayoutProperty through OnFieldLayoutChanged, so the getter and
        /// MeasureOverride read a field instead of calling GetValue.
        /// </summary>
        private FieldLayout _cachedFieldLayout;

        private static void OnFieldLayoutChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            RecordSelectorNumber recordSelectorNumber = target as RecordSelectorNumber;
            if ( null != recordSelectorNumber )
            {
                recordSelectorNumber._cachedFieldLayout = e.NewValue as FieldLayout;
            }
        }

        /// <summary>
        /// Returns or sets the FieldLayout associated with the RecordSelectorNumber
        /// </summary>
        /// <seealso cref="FieldLayoutProperty"/>
        public FieldLayout FieldLayout
        {
            get
            {
                return _cachedFieldLayout;
            }
            set
            {
                this.SetValue(RecordSelectorNumber.FieldLayoutProperty, value);
            }
        }

		#endregion // FieldLayout

		#region Record

        /// <summary>
        /// Read-only key; only OnDataContextChanged sets the value.
        /// </summary>
        private static readonly DependencyPropertyKey RecordPropertyKey =
            DependencyProperty.RegisterReadOnly("Record", typeof(DataRecord), typeof(RecordSelectorNumber),
												new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Identifies the 'Record' dependency property
        /// </summary>
        public static readonly DependencyProperty RecordProperty = RecordPropertyKey.DependencyProperty;

        /// <summary>
        /// Returns the Record associated with the RecordSelectorNumber
        /// </summary>
		/// <seealso cref="RecordProperty"/>
        public DataRecord Record
        {
            get
            {
				return _record;
            }
        }
		#endregion // Record	
        
		#region RecordNumber

        /// <summary>
        /// AffectsMeasure and AffectsArrange make a changed number string trigger a new layout
        /// pass, since its text width can change.
        /// </summary>
        private static readonly DependencyPropertyKey RecordNumberPropertyKey =
            DependencyProperty.RegisterReadOnly("RecordNumber", typeof(string), typeof(RecordSelectorNumber),
												new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange ));

        /// <summary>
        /// Identifies the 'RecordNumber' dependency property
        /// </summary>
        public static readonly DependencyProperty RecordNumberProperty = RecordNumberPropertyKey.DependencyProperty;

        /// <summary>
        /// Returns the record number. This will be null for data and special records of child band instances 
        /// that are not expanded.
        /// </summary>
		/// <seealso cref="RecordNumberProperty"/>
        public string RecordNumber
        {
            get
            {
				return (string)this.GetValue( RecordNumberProperty );
            }
        }

        #endregion // RecordNumber

        #region Constructor

        static RecordSelectorNumber()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordSelectorNumber), new FrameworkPropertyMetadata(typeof(RecordSelectorNumber)));
            UIElement.FocusableProperty.OverrideMetadata(typeof(RecordSelectorNumber), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			// DataContext is what binds this control to its record, so all record state is driven
			// from this callback.
			FrameworkElement.DataContextProperty.OverrideMetadata( typeof( RecordSelectorNumber ), 
																  new FrameworkPropertyMetadata( new PropertyChangedCallback( OnDataContextChanged ) ) );
        }

        private static void OnDataContextChanged( DependencyObject target, DependencyPropertyChangedEventArgs e )
        {
            RecordSelectorNumber recordSelector = (RecordSelectorNumber)target;

            recordSelector._record = e.NewValue as DataRecord;
            recordSelector._tracker = null;

            if (null != recordSelector._record)
            {
                recordSelector.SetValue(RecordPropertyKey, recordSelector._record);

				FieldLayout fl = recordSelector._record.FieldLayout;

                // The first assignment has a null OldValue and gives false; a later switch to
                // another record gives true.
                recordSelector._forceMeasure = e.OldValue != null;

                recordSelector.SetValue(FieldLayoutProperty, fl);

				// Numbers that are never shown need no version tracking.
				if ( null != fl && fl.RecordSelectorNumberTypeResolved != RecordSelectorNumberType.None )
				{					
					recordSelector._tracker = new PropertyValueTracker( recordSelector._record.DataPresenter, 
						DataPresenterBase.RecordNumberVersionProperty,
						new PropertyValueTracker.PropertyValueChangedHandler( recordSelector.OnNumberVersionChanged ) );
				}

				// Runs after _record and FieldLayout are set, because RefreshRecordNumber reads
				// _record and InitializeVersionInfo reads _cachedFieldLayout.
				recordSelector.RefreshRecordNumber( );
				recordSelector.InitializeVersionInfo();
		    }
            else
            {   
                recordSelector.SetValue(FieldLayoutProperty, null);
            }
        }


        #endregion // Constructor

		#region Private Variables

		/// <summary>
		/// Last InternalVersion seen on the ancestor RecordSelector; starting at -1 means the first
		/// check invalidates the style unless that version is also -1.
		/// </summary>
		private int _cachedVersion = -1;
        /// <summary>
        /// Width constraint passed to the child in the last measure; starts as infinity.
        /// </summary>
        private double _lastMeasureWidth = double.PositiveInfinity;

		#endregion // Private Variables

        #region Constructor

        public RecordSelectorNumber()
        {
            _styleSelectorHelper = new StyleSelectorHelper(this);

            // without a template from a style the built-in one shows the record number
            this.SetCurrentValue( TemplateProperty, GetDefaultTemplate( ) );
        }

        #endregion // Constructor

        #region GetDefaultTemplate

        private static ControlTemplate s_DefaultTemplate;

        /// <summary>
        /// The built-in template: the <see cref="RecordNumber"/> as text.
        /// </summary>
        private static ControlTemplate GetDefaultTemplate( )
        {
            // Built once, then sealed so every instance can share it.
            if ( null == s_DefaultTemplate )
            {
                FrameworkElementFactory text = new FrameworkElementFactory( typeof( TextBlock ) );
                text.SetBinding( TextBlock.TextProperty, GridUtilities.CreateTemplatedParentBinding( "RecordNumber", System.Windows.Data.BindingMode.OneWay ) );

                ControlTemplate template = new ControlTemplate( typeof( RecordSelectorNumber ) );
                template.VisualTree = text;
                template.Seal( );

                s_DefaultTemplate = template;
            }

            return s_DefaultTemplate;
        }

        #endregion // GetDefaultTemplate

        #region MeasureOverride
		
        protected override Size MeasureOverride( Size constraint )
        {
            // With no layout, or numbers turned off, the control measures normally and reports
            // nothing to the cache.
            if ( null == _cachedFieldLayout || _cachedFieldLayout.RecordSelectorNumberTypeResolved == RecordSelectorNumberType.None )
                return base.MeasureOverride( constraint );

            // The child is measured at its natural size, whatever space is offered.
            Size newConstraint = new Size( double.PositiveInfinity, double.PositiveInfinity );

            if ( _forceMeasure )
            {
                // Measure of a child is skipped when its constraint is unchanged and nothing has
                // been invalidated, so a forced pass changes the width. After a normal pass
                // (infinity) the width is 2147483647; a second forced pass in a row gives
                // 2147483646.
                if ( double.IsInfinity( _lastMeasureWidth ) )
                    newConstraint.Width = int.MaxValue;
                else
                    newConstraint.Width = _lastMeasureWidth - 1.0;

                _forceMeasure = false;
            }

            _lastMeasureWidth = newConstraint.Width;

            Size size = base.MeasureOverride( newConstraint );
            if ( null != _cachedFieldLayout )
            {
                Thickness thickness = this.Margin;
                // For example, a size of 20x16 with a margin of 2 on each side is reported as
                // 24x20.
                Size sizeWithMargin = size;
                sizeWithMargin.Width += thickness.Left + thickness.Right;
                sizeWithMargin.Height += thickness.Top + thickness.Bottom;
                _cachedFieldLayout.TemplateDataRecordCache.OnRecordSelectorNumberMeasure( _record, sizeWithMargin );
            }

            return size;
        }

        #endregion // MeasureOverride

		#region InitializeVersionInfo

		/// <summary>
		/// Looks up the nearest RecordSelector ancestor and invalidates the style only when its
		/// InternalVersion differs from the cached one.
		/// </summary>
		private void InitializeVersionInfo( )
		{
			if ( null != _cachedFieldLayout && null != _cachedFieldLayout.DataPresenter
				&& null != _cachedFieldLayout.StyleGenerator
				&& _cachedFieldLayout.RecordSelectorNumberTypeResolved != RecordSelectorNumberType.None )
			{
				RecordSelector recordSelector = Utilities.GetAncestorFromType( this, typeof( RecordSelector ), true ) as RecordSelector;
				if ( null != recordSelector )
				{
					int version = recordSelector.InternalVersion;
					if ( _cachedVersion != version )
					{
						_cachedVersion = version;
						_styleSelectorHelper.InvalidateStyle( );
					}
				}
			}
		}

		#endregion // InitializeVersionInfo

        #region RefreshRecordNumber

        private void RefreshRecordNumber( )
        {
			string recordNumber = null;
			// With no record the number stays null, which clears RecordNumber.
			if ( null != _record )
				recordNumber = _record.RecordSelectorNumber;

			// Use the private record number property key.
			// 
			this.SetValue( RecordNumberPropertyKey, recordNumber );
		}

		#endregion // RecordNumber

		#region StyleSelectorHelper private class

		/// <summary>
		/// Chooses the style through the data presenter's internal selector, passing the current
		/// DataContext; it returns null when there is no field layout or data presenter.
		/// </summary>
		private class StyleSelectorHelper : StyleSelectorHelperBase
		{
			private RecordSelectorNumber _rsn;

			internal StyleSelectorHelper( RecordSelectorNumber rs ) : base( rs )
			{
				_rsn = rs;
			}

			public override Style Style
			{
				get
				{
					if ( null != _rsn )
					{
						FieldLayout fl = _rsn.FieldLayout;
						if ( null != fl )
						{
							DataPresenterBase dp = fl.DataPresenter;
							if ( null != dp )
							{
								return dp.InternalRecordSelectorNumberStyleSelector.SelectStyle( _rsn.DataContext, _rsn );
							}
						}
					}
					return null;
				}
			}
		}

		#endregion // StyleSelectorHelper private class

		#region Other

		/// <summary>
		/// Called through _tracker when the presenter's RecordNumberVersion changes.
		/// </summary>
		private void OnNumberVersionChanged( )
		{
			RefreshRecordNumber( );
		}

		#endregion // Other
	}

	#endregion // RecordSelectorNumber
}
