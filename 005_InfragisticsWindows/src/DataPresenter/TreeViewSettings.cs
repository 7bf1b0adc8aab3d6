/*
 * Holds the settings a grid uses to show hierarchical records as an indented tree: which field
 * carries the tree, the indent per level, how the tree lines look, how filter results are shown
 * and how deep record or cell range selections reach. Each setting is a WPF dependency property on
 * the settings object, so it can be bound or styled, and reading it gives the registered default
 * until a value is set. Reset and ShouldSerialize work as a pair. Reset clears every tree-specific
 * value back to its default. ShouldSerialize reports whether any of them, or any base setting,
 * still differs from its default.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Licensing;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Contains display settings that apply to the <see cref="GridView"/>'s tree view display.
    /// </summary>
    public class TreeViewSettings : GridViewSettingsBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewSettings"/> class.
        /// </summary>
        public TreeViewSettings()
        {
        }

        #endregion //Constructor

        #region Base class overrides

        #region OnControlInitialized

        /// <summary>
        /// Called when the associated <see cref="DataPresenterBase"/> instance has been initialized.
        /// </summary>
        protected internal override void OnControlInitialized()
        {
        }
        #endregion //OnControlInitialized

        #region Reset

        /// <summary>
        /// Clears any properties set on the object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Reset()
        {
            // Base settings are cleared first, then each tree property below, so once Reset
            // returns ShouldSerialize gives false unless a style or binding sets a value again.
            base.Reset();

            // ClearValue removes the local value, so the getters fall back to the registered
            // defaults: ShowWithAncestors, 15, VisibleOnly and null for the field name and pen.
            this.ClearValue(TreeViewSettings.FilterResultsDisplayModeProperty);
            this.ClearValue(TreeViewSettings.IndentPerLevelProperty);
            this.ClearValue(TreeViewSettings.SelectionDepthModeProperty);
            this.ClearValue(TreeViewSettings.TreeFieldNameProperty);
            this.ClearValue(TreeViewSettings.TreeLinePenProperty);
            this.ClearValue(TreeViewSettings.TreeLineVisibilityProperty);
        }

        #endregion //Reset

        #region ShouldSerialize

        /// <summary>
        /// Returns true of any leaf property in the object has been modified to deviate from its default value.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShouldSerialize()
        {
            // The result is true as soon as one setting differs from its default. TreeFieldName
            // counts only when it holds visible text, so a name of "  " is not serialized. Any
            // non-null pen counts, because its default is null. SelectionDepthMode is compared
            // with the metadata for this instance's own type, so a default overridden for a
            // derived type becomes the baseline. The other properties use the metadata they were
            // registered with.
            return
                base.ShouldSerialize()              ||
                this.FilterResultsDisplayMode != (TreeViewFilterResultsDisplayMode)FilterResultsDisplayModeProperty.DefaultMetadata.DefaultValue ||
                this.IndentPerLevel != (double)IndentPerLevelProperty.DefaultMetadata.DefaultValue ||
                this.SelectionDepthMode != (SelectionDepthMode)SelectionDepthModeProperty.GetMetadata(this).DefaultValue ||
                string.IsNullOrWhiteSpace(this.TreeFieldName) == false ||
                this.TreeLinePen != null ||
                this.TreeLineVisibility != (Visibility)TreeLineVisibilityProperty.DefaultMetadata.DefaultValue;
        }

        #endregion //ShouldSerialize

        #endregion //Base class overrides

        #region Properties

        #region Public Properties

        #region FilterResultsDisplayMode

        /// <summary>
        /// Identifies the <see cref="FilterResultsDisplayMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterResultsDisplayModeProperty = DependencyProperty.Register("FilterResultsDisplayMode",
            typeof(TreeViewFilterResultsDisplayMode), typeof(TreeViewSettings), new FrameworkPropertyMetadata(TreeViewFilterResultsDisplayMode.ShowWithAncestors));

        /// <summary>
        /// Returns/sets how records that pass the filter are displayed in the tree view.
        /// </summary>
        /// <remarks>
        /// <p class="body">Also see <see cref="TreeViewFilterResultsDisplayMode"/> enumeration.</p>
        /// </remarks>
        public TreeViewFilterResultsDisplayMode FilterResultsDisplayMode
        {
            get
            {
                // The stored value is boxed, so the cast unboxes either the local value or the
                // ShowWithAncestors default.
                return (TreeViewFilterResultsDisplayMode)this.GetValue(TreeViewSettings.FilterResultsDisplayModeProperty);
            }
            set
            {
                this.SetValue(TreeViewSettings.FilterResultsDisplayModeProperty, value);
            }
        }

        #endregion //FilterResultsDisplayMode

        #region IndentPerLevel

        /// <summary>
        /// Identifies the <see cref="IndentPerLevel"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IndentPerLevelProperty = DependencyProperty.Register("IndentPerLevel",
            typeof(double), typeof(TreeViewSettings), new FrameworkPropertyMetadata(15d), new ValidateValueCallback(ValidateIndentPerLevel));

        /// <summary>
        /// Registered as the validate callback of IndentPerLevel, so WPF calls it for every value
        /// before it is stored, including the registered default of 15. A false result makes
        /// SetValue throw, and the previous indent stays in place.
        /// </summary>
        private static bool ValidateIndentPerLevel(object value)
        {
            // Values of any other boxed type, such as an int, are refused rather than converted.
            if (false == value is double)
                return false;

            double d = (double)value;
            // NaN and infinities are refused because they cannot be used to measure an indent.
            if (double.IsNaN(d) || double.IsInfinity(d))
                return false;

            // Zero is allowed and gives no indentation. Any negative value, for example -5, fails
            // here, so a negative indent can never be stored.
            return d >= 0;
        }

        /// <summary>
        ///  Returns/sets a value indicating how much each level of indentation will indent its child records.
        /// </summary>
        public double IndentPerLevel
        {
            get
            {
                return (double)this.GetValue(TreeViewSettings.IndentPerLevelProperty);
            }
            set
            {
                // A value that ValidateIndentPerLevel refuses makes this setter throw instead of
                // storing it.
                this.SetValue(TreeViewSettings.IndentPerLevelProperty, value);
            }
        }

        #endregion //IndentPerLevel

        #region SelectionDepthMode

        /// <summary>
        /// Identifies the <see cref="SelectionDepthMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionDepthModeProperty = DependencyProperty.Register("SelectionDepthMode",
            typeof(SelectionDepthMode), typeof(TreeViewSettings), new FrameworkPropertyMetadata(Infragistics.Windows.DataPresenter.SelectionDepthMode.VisibleOnly));

        /// <summary>
        /// Returns or sets a value that determines which records should be included when making a Record or Cell Range selection
        /// </summary>
        [Description("Determines which records are included when doing a Record or Cell Range selection")]
        [Category("Behavior")]
        public SelectionDepthMode SelectionDepthMode
        {
            get
            {
                // Defaults to VisibleOnly until a value is set.
                return (SelectionDepthMode)this.GetValue(TreeViewSettings.SelectionDepthModeProperty);
            }
            set
            {
                this.SetValue(TreeViewSettings.SelectionDepthModeProperty, value);
            }
        }

        #endregion // SelectionDepthMode
        

        #region TreeFieldName

        /// <summary>
        /// Identifies the <see cref="TreeFieldName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TreeFieldNameProperty = DependencyProperty.Register("TreeFieldName",
            typeof(string), typeof(TreeViewSettings), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Returns/sets the name of the <see cref="Field"/> in which the tree is to be displayed.
        /// </summary>
        [DefaultValue(null)]
        public string TreeFieldName
        {
            get
            {
                // Null by default. The property has no change callback, so a new name takes effect
                // only where other code reads it.
                return (string)GetValue(TreeViewSettings.TreeFieldNameProperty);
            }
            set
            {
                SetValue(TreeViewSettings.TreeFieldNameProperty, value);
            }
        }

        #endregion //TreeFieldName

        #region TreeLinePen

        /// <summary>
        /// Identifies the <see cref="TreeLinePen"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TreeLinePenProperty = DependencyProperty.Register("TreeLinePen",
            typeof(Pen), typeof(TreeViewSettings), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Returns/sets the pen used to draw the tree lines when <see cref="TreeLineVisibility"/> is not <see cref="Visibility.Collapsed"/>.
        /// </summary>
        [DefaultValue(null)]
        public Pen TreeLinePen
        {
            get
            {
                // Null by default, and nothing in this class supplies a replacement pen when it is
                // null.
                return (Pen)GetValue(TreeViewSettings.TreeLinePenProperty);
            }
            set
            {
                SetValue(TreeViewSettings.TreeLinePenProperty, value);
            }
        }

        #endregion //TreeLinePen

        #region TreeLineVisibility

        /// <summary>
        /// Identifies the <see cref="TreeLineVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TreeLineVisibilityProperty = DependencyProperty.Register("TreeLineVisibility",
            typeof(Visibility), typeof(TreeViewSettings), new FrameworkPropertyMetadata(Infragistics.KnownBoxes.VisibilityVisibleBox));

        /// <summary>
        /// Returns/sets the visibility of the tree lines.
        /// </summary>
        public Visibility TreeLineVisibility
        {
            get
            {
                // Defaults to the shared boxed value used in the registration, which avoids boxing
                // a new Visibility for the default.
                return (Visibility)GetValue(TreeViewSettings.TreeLineVisibilityProperty);
            }
            set
            {
                SetValue(TreeViewSettings.TreeLineVisibilityProperty, value);
            }
        }

        #endregion //TreeLineVisibility

        #endregion //Public Properties

        #endregion //Properties
    }
}
