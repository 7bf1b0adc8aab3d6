using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter
{
	#region ImageField Class
	/// <summary>
    /// Represents a field that supports rendering and editing image data.
	/// </summary>
    public class ImageField : Field
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ImageField class.
        /// </summary>
        public ImageField()
            : base() { }
        #endregion //Constructor

        #region Base class overrides

        #region DefaultEditorType

        /// <summary>
        /// Gets the default editor type 
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Editors.ImageEditor); }
        }

        #endregion //DefaultEditorType

        #region ExpandEnumerablesByDefault

        /// <summary>
        /// Gets a flag indicating if this field supports expansion of enumerable collections within the underlying record.
        /// </summary>
        protected override bool ExpandEnumerablesByDefault
        {
            get { return false; }
        }
        #endregion //ExpandEnumerablesByDefault

        #endregion //Base class overrides

        #region Properties

        #region BaseUri
        /// <summary>
        /// Identifies the <see cref="BaseUri"/> dependency property
        /// </summary>
        public static readonly DependencyProperty BaseUriProperty = DependencyProperty.Register("BaseUri",
            typeof(Uri),
            typeof(ImageField),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, new PropertyChangedCallback(OnBaseUriChanged)));

        private static void OnBaseUriChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.BaseUri, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the base uri that will be used for resolving relative URIs when the source of an image content is specified in xaml.
        /// </summary>
        public Uri BaseUri
        {
            get { return (Uri)this.GetValue(ImageField.BaseUriProperty); }
            set { this.SetValue(ImageField.BaseUriProperty, value); }
        }
        #endregion //BaseUri

        #region ImageHeight
        /// <summary>
        /// Identifies the <see cref="ImageHeight"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
            typeof(double),
            typeof(ImageField),
            new FrameworkPropertyMetadata(double.NaN, new PropertyChangedCallback(OnImageHeightChanged)));

        private static void OnImageHeightChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ImageHeight, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the intended height of an image.
        /// </summary>
        public double ImageHeight
        {
            get { return (double)this.GetValue(ImageField.ImageHeightProperty); }
            set { this.SetValue(ImageField.ImageHeightProperty, value); }
        }
        #endregion //ImageHeight

        #region ImageWidth
        /// <summary>
        /// Identifies the <see cref="ImageWidth"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
            typeof(double),
            typeof(ImageField),
            new FrameworkPropertyMetadata(double.NaN, new PropertyChangedCallback(OnImageWidthChanged)));

        private static void OnImageWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ImageWidth, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the intended width of an image.
        /// </summary>
        public double ImageWidth
        {
            get { return (double)this.GetValue(ImageField.ImageWidthProperty); }
            set { this.SetValue(ImageField.ImageWidthProperty, value); }
        }
        #endregion //ImageWidth

        #region Stretch
        /// <summary>
        /// Identifies the <see cref="Stretch"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", 
			typeof(Stretch), 
			typeof(ImageField), 
			new FrameworkPropertyMetadata(Stretch.Uniform, new PropertyChangedCallback(OnStretchChanged)));

        private static void OnStretchChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.Stretch, e.NewValue);
        }

        /// <summary>
        /// Gets or sets a Stretch enumeration that describes how the image will be resized to fill its destination rectangle.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property allows you to specify whether and how the image to display for this 
        /// field should be stretched to fit within the cell.
        /// </para>
        /// </remarks>
        public Stretch Stretch
        {
            get
            {
                return (Stretch)GetValue(StretchProperty);
            }
            set
            {
                SetValue(StretchProperty, value);
            }
        }
        #endregion //Stretch

        #region StretchDirection
        /// <summary>
        /// Identifies the <see cref="StretchDirection"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StretchDirectionProperty = DependencyProperty.Register("StretchDirection", 
			typeof(StretchDirection), 
			typeof(ImageField), 
			new FrameworkPropertyMetadata(StretchDirection.Both, new PropertyChangedCallback(OnStretchDirectionChanged)));

        private static void OnStretchDirectionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.StretchDirection, e.NewValue);
        }

		/// <summary>
        /// Gets or sets a value that restricts the stretch direction in which the image content is resized.
		/// </summary>
		/// <remarks>
		/// <para class="body">
        /// This property allows you to specify in which, if any, direction the image to display for this 
        /// field should be stretched to fit within the cell.
		/// </para>
		/// </remarks>
        public StretchDirection StretchDirection
        {
            get
            {
                return (StretchDirection)this.GetValue(ImageField.StretchDirectionProperty);
            }
            set
            {
                this.SetValue(ImageField.StretchDirectionProperty, value);
            }
        }
        #endregion //StretchDirection

        #endregion //Properties
    }
    #endregion //ImageField Class
}
