using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Represents a single UnboundField in a <see cref="FieldLayout"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">An UnboundField object represents a column in a <see cref="XamDataGrid"/>'s 
	/// <see cref="RecordPresenter"/> in which data bound directly to an object property is rendered. The objects represented by a 
	/// UnboundField have an implicit <see cref="Field.DataType"/> of <see cref="System.String"/>, which allows them to display data of 
	/// any <see cref="System.Type"/> and in combination will all of the standard <see cref="Field"/> properties it provides a dynamic means of
	/// adding information to a grid via a template or <see cref="DataTemplate"/>.</para>
	/// 
	/// <para class="body">For instance, to display the current Yield of a MutualFund (a bank's estimate of the income your your money will provide
	/// over the next twelve months, expressed as a percentage of your money) you could display it via the optional <see cref="Field.HeaderTemplate"/> and
	/// <see cref="Field.CellContentTemplate"/> properties:
	/// <code>
	/// &lt;my:XamDataGrid x:Name="myGrid">
	/// 
	///     &lt;!-- Define a callout/label to use in the grid headers --> 
	///     &lt;my:XamDataGrid.Resources>
	///         &lt;DataTemplate x:Key="yieldHeaderTemplate">
	///             &lt;Border CornerRadius="3" Padding="3,2,3,3" Background="Tan">
	///                 &lt;Grid>
	///                     &lt;TextBlock Text="{Binding}" FontSize="16.7" FontWeight="Bold" />
	///                     &lt;TextBlock Text="{Binding}" FontSize="16.7" FontWeight="Bold" Margin="1,1,0,0" Foreground="Chocolate" />
	///                     &lt;TextBlock Text="{Binding}" FontSize="16.7" FontWeight="Bold" Foreground="#FFF7F5D7" />
	///                 &lt;/Grid>
	///             &lt;/Border>
	///         &lt;/DataTemplate>
	///     &lt;/my:XamDataGrid.Resources>
	///     
	///     &lt;my:XamDataGrid.FieldLayoutSettings>
	///         &lt;my:FieldLayoutSettings AutoGenerateFields="False"/>
	///     &lt;/my:XamDataGrid.FieldLayoutSettings>
	///     &lt;my:XamDataGrid.FieldLayouts>
	///         &lt;my:FieldLayout>
	///             &lt;my:Field Name="Name" />
	///             &lt;my:Field Name="Family" />
	///             &lt;my:Field Name="AnnualYield" />
	///                 &lt;my:UnboundField  Name="CurrentYield" Label="Current Yield" 
	///                                 HeaderTemplate="{StaticResource yieldHeaderTemplate}">
	///                     &lt;my:UnboundField.CellContentTemplate>
	///                         &lt;DataTemplate>
	///                             &lt;TextBlock Text="{Binding ConverterParameter={StaticResource yieldConverterParm}, 
	///                                                        Converter={StaticResource doubleToPercentConverter}}"/>
	///                         &lt;/DataTemplate>
	///                     &lt;/my:UnboundField.CellContentTemplate>
	///                 &lt;/my:UnboundField>
	///         &lt;/my:FieldLayout>
	///     &lt;/my:XamDataGrid.FieldLayouts>
	/// &lt;/my:XamDataGrid>
	/// &lt;Window.Resources>
	///     &lt;local:MathConverter x:Key="yieldConverter" />
	///     &lt;local:DoubleToPercentConverter x:Key="doubleToPercentConverter" />
	/// &lt;Window.Resources>
	/// </code>
	/// </para>
	/// <para class="note"><b>Note:</b> If you need an UnboundField object that will allow you to directly to edit the values it contains, 
	/// please see the <see cref="UnboundEditorField"/> class instead. Regarding the <see cref="UnboundField.CellContentTemplate"/> 
	/// property of the UnboundField object, please note that it is optional and we've provided it here to demonstrate features associated 
	/// with UnboundFields. The creation of proportionally modifiable styles with converter bindings and adorner callouts cannot be explained or demonstrated 
	/// in this help topic though they are important parts of the typical UnboundField. For more information, please look at our high level help topic
	/// for templating for DataPresenter elements. For demonstrations on how to do this please see our <i>Appearance</i> sample code under <i>Community Samples</i>
	/// then <i>GettingStarted</i>.</para>
	/// <para class="body">The rest of the Field properties, such as <see cref="Field.IsSummarized"/>, function in a similar manner to their
	/// intended purpose with the other Field object types/classes. Binding push or pull operations for UnboundField objects can be managed
	/// by setting the new <see cref="Field.BindingType"/> property to 'Unbound' or 'UseAlternateBinding', and then using the related 
	/// <see cref="Field.AlternateBinding"/> and <see cref="Field.AlternateBindingRetentionMode"/> properties.</para>
	/// </remarks>
	/// <seealso cref="Field"/>
	/// <seealso cref="UnboundEditorField"/>
	/// <seealso cref="Cards"/>
	/// <seealso cref="CardView"/>
	/// <seealso cref="CardView.CardFieldLayoutSettings"/>
	/// <seealso cref="CardView.CardFieldLayouts"/>
	/// <seealso cref="Cards.CardViewSettings"/>
	/// <seealso cref="Cards.CardViewStyle"/>
	/// <seealso cref="XamDataGrid"/>
	/// <seealso cref="XamDataGrid.FieldLayouts"/>
	/// <seealso cref="XamDataGrid.FieldLayoutSettings"/>
	/// <seealso cref="FieldLayout"/>
	/// <seealso cref="FieldLayout.CellValueFromString"/>
	/// <seealso cref="FieldLayout.Fields"/>
	/// <seealso cref="Record.Cells"/>
	/// <seealso cref="CellValuePresenter"/>
	/// <seealso cref="CellValuePresenter.Field"/>
	/// <seealso cref="Cell"/>
	[Obsolete("Use Field (or one of its editor specific derived classes) with the new BindingType property set to 'Unbound' or 'UseAlternateBinding' instead. The new 'AlternateBinding' and 'AlternateBindingRetentionMode' properties replace all the UnboundFields 'Binding...' properties", false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class UnboundField : Field
	{
		#region DependencyProperties

		#region BindingPath

		/// <summary>
		/// Identifies the  <see cref="BindingPath"/> dependency property
		/// </summary>
		public static readonly DependencyProperty BindingPathProperty = DependencyProperty.Register("BindingPath", typeof(PropertyPath), typeof(UnboundField), new FrameworkPropertyMetadata(null, OnBindingRelatedPropertyChanged));

		#endregion // BindingPath

		#region BindingMode

		/// <summary>
		/// Identifies the  <see cref="BindingMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty BindingModeProperty = DependencyProperty.Register("BindingMode", typeof(BindingMode), typeof(UnboundField),
			new FrameworkPropertyMetadata(BindingMode.OneWay, OnBindingRelatedPropertyChanged));

		#endregion // BindingMode

		#region BindingRetentionMode

		/// <summary>
		/// Identifies the <see cref="BindingRetentionMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BindingRetentionModeProperty = DependencyProperty.Register(
			"BindingRetentionMode", typeof(BindingRetentionMode), typeof(UnboundField),
			new FrameworkPropertyMetadata(BindingRetentionMode.AutoRelease, FrameworkPropertyMetadataOptions.None, OnBindingRetentionModeChanged)
			);

		#endregion // BindingRetentionMode

		#region Static Constructor

		static UnboundField()
		{
			DataTypeProperty.OverrideMetadata(typeof(UnboundField), new FrameworkPropertyMetadata(typeof(string)));
			IsUnboundPropertyKey.OverrideMetadata(typeof(UnboundField), new FrameworkPropertyMetadata(KnownBoxes.TrueBox));
			BindingTypeProperty.OverrideMetadata(typeof(UnboundField), new FrameworkPropertyMetadata(BindingType.Unbound));
		}

		#endregion // Static Constructor

		#endregion // DependencyProperties

		#region Constructor

		/// <summary>
		/// Initializes an instance of an <see cref="UnboundField"/> object. 
		/// </summary>
		/// <seealso cref="FieldLayout.Fields"/>
		/// <seealso cref="FieldLayoutSettings.AutoGeneratedFieldDefaults"/>
		public UnboundField()
		{
		}
		#endregion // Constructor

		#region Base class overrides

		#region HasValidBinding
		internal override bool HasValidBinding
		{
			get
			{
				// unbound fields will always have a valid binding without
				// needing to know the underlying objects.
				if (this.BindingPath != null &&
					this.BindingType == BindingType.Unbound)
					return true;

				return base.HasValidBinding;
			}
		} 
		#endregion //HasValidBinding

		#region InitializeFrom
		/// <summary>
		/// Copies the properties from the source object.
		/// </summary>
		/// <param name="source">Source object.</param>
		protected internal override void InitializeFrom(FieldItem source)
		{
			UnboundField other = source as UnboundField;

			base.InitializeFrom(source);

			this.BindingMode = other.BindingMode;
			this.BindingPath = other.BindingPath;
		}
		#endregion // InitializeFrom

		#region IsUnbound
		/// <summary>
		/// Determines whether the field does not have a value provider assigned.
		/// </summary>
		[Obsolete("Use BindingType instead", false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public override bool IsUnbound
		{
			get { return true; }
		}
		#endregion // IsUnbound

		#endregion // Base class overrides

		#region Methods

		#region OnBindingRelatedPropertyChanged
		private static void OnBindingRelatedPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			UnboundField target_UnboundField = target as UnboundField;

			// Validate both the BindingPath and Binding so we don't throw an exception
			// after doing the type check below
			BindingBase bindingBase = target_UnboundField.Binding;
			if ( null != bindingBase)
				target_UnboundField.ValidateBindingSetting( bindingBase );


			target_UnboundField.InitializeIsBoundToRootProperty();

			// The bindings for the unbound fields may have been changed
			//					so we need to refresh the value of CellValuePresenter.DisplayTextProperty properties
			//					to get the new fields bindings resolved. We will do it by refreshing the whole
			//					FieldLayout's hasUnboundFieldsWithoutBindings since those setting dictate whether
			//					to use a style with trigger with each of the unbound cell value presenters or not.
			if (null != target_UnboundField.Owner)
				target_UnboundField.Owner._hasUnboundFieldsWithoutBindings = null;
		}

		#endregion // OnBindingRelatedPropertyChanged

		#region OnBindingRetentionModeChanged

		private static void OnBindingRetentionModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			UnboundField unboundField = target as UnboundField;

			if (unboundField != null)
				unboundField.SetCurrentValue(Field.AlternateBindingRetentionModeProperty, e.NewValue);
		}

		#endregion // OnBindingRetentionModeChanged	
    
		#endregion //Methods

		#region Properties

		#region Public Properties

		#region Binding

		/// <summary>
		/// Gets or sets the local object based on the <see cref="System.Windows.Data.Binding"/> class
		/// used to bind an <see cref="UnboundField"/> to underlying data and to how updates are handled. 
		/// </summary>
		/// <seealso cref="BindingRetentionMode"/>
		/// <seealso cref="BindingModeProperty"/>
		/// <seealso cref="BindingMode"/>
		/// <seealso cref="BindingPathProperty"/>
		/// <seealso cref="BindingPath"/>
		[Obsolete("Use Field (or one of its editor specific derived classes) with the new BindingType property set to 'Unbound' or 'UseAlternateBinding' instead. The new 'AlternateBinding' and 'AlternateBindingRetentionMode' properties replace all the UnboundFields 'Binding...' properties", false)]
		[Bindable(false)]
		[DefaultValue(null)]
		public BindingBase Binding
		{
			get
			{
				return this.AlternateBinding;
			}

			set
			{
				this.AlternateBinding = value;
			}
		}

		#endregion // Binding

		#region BindingMode

		/// <summary>
		/// Gets or sets a value indicating the direction of the data flow in a binding in this <see cref="UnboundField"/>.
		/// </summary>
		/// <p class="body">
		/// Valid enum values include OneWay, OneTime, TwoWay, and OneWayToSource which can be used to describe how a binding can flow from the 
		/// CellContentPresenter to the underlying data via a binding if supported by the object in a <see cref="Cell"/>.
		/// </p>
		/// <seealso cref="BindingModeProperty"/>
		/// <seealso cref="BindingRetentionMode"/>
		/// <seealso cref="BindingPath"/>
		/// <seealso cref="BindingPathProperty"/>
		/// <seealso cref="Binding"/>
		[DefaultValue(BindingMode.OneWay)]
		[Obsolete("Use Field (or one of its editor specific derived classes) with the new BindingType property set to 'Unbound' or 'UseAlternateBinding' instead. The new 'AlternateBinding' and 'AlternateBindingRetentionMode' properties replace all the UnboundFields 'Binding...' properties", false)]
		public BindingMode BindingMode
		{
			get
			{
				return (BindingMode)this.GetValue(BindingModeProperty);
			}
			set
			{
				this.SetValue(BindingModeProperty, value);
			}
		}

		#endregion // BindingMode

		#region BindingPath

		/// <summary>
		/// Gets or sets the string path to the source property that is bound to the target property of an <see cref="UnboundField"/>.
		/// </summary>
		/// <seealso cref="BindingPathProperty"/>
		/// <seealso cref="BindingMode"/>
		/// <seealso cref="BindingModeProperty"/>
		/// <seealso cref="BindingRetentionMode"/>
		/// <seealso cref="Binding"/>
		[DefaultValue(null)]
		[Obsolete("Use Field (or one of its editor specific derived classes) with the new BindingType property set to 'Unbound' or 'UseAlternateBinding' instead. The new 'AlternateBinding' and 'AlternateBindingRetentionMode' properties replace all the UnboundFields 'Binding...' properties", false)]
		public PropertyPath BindingPath
		{
			get
			{
				return (PropertyPath)this.GetValue(BindingPathProperty);
			}
			set
			{
				this.SetValue(BindingPathProperty, value);
			}
		}

		#endregion // BindingPath

		#region BindingRetentionMode

		/// <summary>
		/// Returns or sets a value indicating whether to automatically release binding object after they are created or to retain them after they are created.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Binding objects returned by the <see cref="FieldLayout.BindingCreating"/> event and set via its 
		/// <see cref="BindingCreatingEventArgs.Binding"/> property are subject to different lifetime policies depending on the <b>BindingRetentionMode</b> setting.
		/// </para>
		/// <para class="body">
		///	When the mode is set to <i>AutoRelease</i> the grid will automatically remove its internal reference to any binding object after the grid
		///	has used it to create a binding.  Meaning that any changes made to the binding object will not impact the grid or its associated bindings 
		///	after the grid has established them.
		/// </para>
		/// <para class="body">
		///	When the mode is set to <i>Persist</i> the grid will hold on to binding objects created for the life of the grid.  This gives you the ability 
		///	access and make change to the binding object if necessary.  This setting is provided for backwards compatability with applications developed 
		///	against version 7.1 and prior and tightens up memory leaks and suppresses Debug Trace messages when a complexity for a single field exceeds 255.
		/// </para>
		/// <para class="note"><b>Note:</b> Because <i>Persist</i> mode can hold on to more objects internally that may stay rooted longer than <i>AutoRelease</i>
		/// care should be taken to monitor possible rooted objects and assess possible memory impact if using this mode.
		/// </para>
		/// </remarks>
		/// <seealso cref="UnboundField.BindingMode"/>
		/// <seealso cref="UnboundField.BindingPath"/>
		/// <seealso cref="UnboundField.Binding"/>
		[Bindable(true)]
		[Description("Specifies whether to auto-release binding objects or to retain them after they are created.")]
		[Category("Behavior")]
		[Obsolete("Use Field (or one of its editor specific derived classes) with the new BindingType property set to 'Unbound' or 'UseAlternateBinding' instead. The new 'AlternateBinding' and 'AlternateBindingRetentionMode' properties replace all the UnboundFields 'Binding...' properties", false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BindingRetentionMode BindingRetentionMode
		{
			get
			{
				return (BindingRetentionMode)this.GetValue(BindingRetentionModeProperty);
			}
			set
			{
				this.SetValue(BindingRetentionModeProperty, value);
			}
		}
		#endregion // BindingRetentionMode

		#endregion // Public Properties

		#endregion // Properties
	}
}
