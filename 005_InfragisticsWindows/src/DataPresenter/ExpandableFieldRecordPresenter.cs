using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Infragistics.Windows.Themes;

namespace Infragistics
{
	namespace Windows
	{
		namespace DataPresenter
		{
			/// <summary>
			/// A component used to display an <see cref="Infragistics.Windows.DataPresenter.ExpandableFieldRecord"/>.
			/// </summary>
			/// <remarks>
			///		<para class="body">
			///         A record presenter that is used to visually represent an <see cref="ExpandableFieldRecord"/>.
			///         It consists of an <see cref="IsExpandedProperty">expansion indicator</see>, an <see cref="LabelPresenter"/>
			///         (which displays the value of the <see cref="RecordPresenter.RecordCachedValueProperty">cached value</see>) and one or more  <see cref="CellValuePresenter"/>s which
			///         bind to the <see cref="Infragistics.Windows.DataPresenter.ExpandableFieldRecord.ChildRecords">child records</see> of the <see cref="ExpandableFieldRecord"/>'s
			///         <see cref="Infragistics.Windows.DataPresenter.Record.Fields"/> collection.
			///         </para>
			///     <para class="body">
			///			Note that the <see cref="Infragistics.Windows.DataPresenter.RecordPresenter.VisibleFieldsPresentedByRecordPresenter"/> on 
			///			<see cref="Infragistics.Windows.DataPresenter.ExpandableFieldRecord"/> instances is an empty collection if the 
			///			<see cref="ExpandableFieldRecord"/>'s <see cref="Infragistics.Windows.DataPresenter.ExpandableFieldRecord.ChildRecords"/>
			///			collection is empty so you should use that property instead to determine the associated field layout.
			///		</para>
			/// </remarks>
			[DesignTimeVisible(false)]
			public class ExpandableFieldRecordPresenter : RecordPresenter
			{
				#region Private Variables

				private static bool                     s_DefaultTemplatesCached = false;
				private static ControlTemplate          s_DefaultTemplate = null;
				private static ControlTemplate          s_DefaultTemplateTabluar = null;
				private static ControlTemplate          s_DefaultTemplateCardView = null;

				#endregion Private Variables

				#region HeaderVisibility

				// The header (field name label) is shown only if the record reports it as
				// visible, in which case this property will be Visible and will be set to 
				// Collapsed otherwise.
				private static readonly DependencyPropertyKey HeaderVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("HeaderVisibility",
					typeof(System.Windows.Visibility), typeof(ExpandableFieldRecordPresenter), new FrameworkPropertyMetadata(KnownBoxes.VisibilityVisibleBox));

				/// <summary>
				/// Determines whether the header (i.e. label) is visible or not.
				/// </summary>
				public static readonly DependencyProperty HeaderVisibilityProperty = HeaderVisibilityPropertyKey.DependencyProperty;

				/// <summary>
				/// Determines whether the header (i.e. label) is visible or not.
				/// </summary>
				[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				[ReadOnly(true), Browsable(false), Bindable(true)]
				[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Call from designers")]
				public System.Windows.Visibility HeaderVisibility
				{
					get { return (System.Windows.Visibility)this.GetValue( ExpandableFieldRecordPresenter.HeaderVisibilityProperty ); }
				}

				private void SetHeaderVisibility()
				{
					ExpandableFieldRecord record = this.Record as ExpandableFieldRecord;
					if ( record != null )
					{
						bool isHeaderVisible = record.IsHeaderVisible;
						this.SetValue( HeaderVisibilityPropertyKey, isHeaderVisible 
							? KnownBoxes.VisibilityVisibleBox 
							: KnownBoxes.VisibilityCollapsedBox );
					}
				}

				#endregion // HeaderVisibility

				#region Constructor

				static ExpandableFieldRecordPresenter()
				{
					// Override the Style to allow proper style inheritance from the RecordPresenter.
					//
					FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpandableFieldRecordPresenter), new FrameworkPropertyMetadata(typeof(ExpandableFieldRecordPresenter)));

					// Override the default value for the HorizontalAlignment. As is set in the refresh, the record element will be collapsed
					// or stretched to fit the record area extent. This allows this record presenter to exhibit the same behaviors in both cases.
					//
					FrameworkElement.HorizontalAlignmentProperty.OverrideMetadata(typeof(ExpandableFieldRecordPresenter), new FrameworkPropertyMetadata(HorizontalAlignment.Left));

					// Override the default value for the VerticalAlignment. As is set in the refresh, the record element will be collapsed
					// or stretched to fit the record area extent. This allows this record presenter to exhibit the same behaviors in both cases.
					//
					FrameworkElement.VerticalAlignmentProperty.OverrideMetadata(typeof(ExpandableFieldRecordPresenter), new FrameworkPropertyMetadata(VerticalAlignment.Top));
				}

				#endregion //Constructor

				#region Base Class Overrides

				internal override ControlTemplate GetDefaultTemplateProperty(DependencyProperty templateProperty)
				{
					if (!ExpandableFieldRecordPresenter.s_DefaultTemplatesCached)
					{
						lock (typeof(ExpandableFieldRecordPresenter))
						{
							if (!ExpandableFieldRecordPresenter.s_DefaultTemplatesCached)
							{
								Style expandableFieldRecordPresenter = DataPresenterResourceSet<DataPresenterGeneric.Locator>.ExpandableFieldRecordPresenter;

								if (null != expandableFieldRecordPresenter)
								{
									ExpandableFieldRecordPresenter.s_DefaultTemplate = Utilities.GetPropertyValueFromStyle(expandableFieldRecordPresenter, ExpandableFieldRecordPresenter.TemplateProperty, true, false) as ControlTemplate;
									ExpandableFieldRecordPresenter.s_DefaultTemplateTabluar = Utilities.GetPropertyValueFromStyle(expandableFieldRecordPresenter, RecordPresenter.TemplateGridViewProperty, true, false) as ControlTemplate;
									ExpandableFieldRecordPresenter.s_DefaultTemplateCardView = Utilities.GetPropertyValueFromStyle(expandableFieldRecordPresenter, RecordPresenter.TemplateCardViewProperty, true, false) as ControlTemplate;
								}

								ExpandableFieldRecordPresenter.s_DefaultTemplatesCached = true;
							}
						}
					}

					if (ExpandableFieldRecordPresenter.TemplateProperty == templateProperty) return ExpandableFieldRecordPresenter.s_DefaultTemplate;
					else
					if (ExpandableFieldRecordPresenter.TemplateGridViewProperty == templateProperty) return ExpandableFieldRecordPresenter.s_DefaultTemplateTabluar;
					else
					if (ExpandableFieldRecordPresenter.TemplateCardViewProperty == templateProperty) return ExpandableFieldRecordPresenter.s_DefaultTemplateCardView;
					else
						return null;
				}

				/// <summary>
				/// Invoked when the value of a property has changed.
				/// </summary>
				/// <param name="e">Arguments associated with the change in value of the property.</param>
				protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
				{
					base.OnPropertyChanged(e);

					if ( this.IsClearingBindings )
						return;


					if ( e.Property == ExpandableFieldRecordPresenter.IsExpandedProperty )
						this.SetHeaderVisibility();
				}

				protected override void OnRecordPropertyChanged(PropertyChangedEventArgs e)
				{
					base.OnRecordPropertyChanged(e);

					switch (e.PropertyName)
					{
						case ("IsExpanded"):
							ExpandableFieldRecord expandableFieldRecord = this.Record as ExpandableFieldRecord;

							if (expandableFieldRecord != null && !expandableFieldRecord.HasVisibleChildren)
							{
								// Recreate the flat plots to make sure we don't irregularly update child records that are not visible
								// For example if this expandable field record is collapsed and the plot height changes, we will incorrectly
								// update the plot area of the child record.
								//
								this.InvalidateGridViewPanelFlat();
							}

							break;
						default:
							break;
					}
				}

				internal override void PrepareContainerForItem(object item, bool isUsedForHeaderOnly)
				{
					base.PrepareContainerForItem(item, isUsedForHeaderOnly);

					if (null == item)
						return;

					ExpandableFieldRecord record = this.Record as ExpandableFieldRecord;
					if (record != null)
					{
						Binding indicatorVisibilityBinding = new Binding();
						indicatorVisibilityBinding.Path = new PropertyPath("ExpansionIndicatorVisibility");
						indicatorVisibilityBinding.Mode = BindingMode.OneWay;
						indicatorVisibilityBinding.Source = record;

						this.SetBinding(RecordPresenter.ExpansionIndicatorVisibilityProperty, indicatorVisibilityBinding);

						this.SetHeaderVisibility();
					}
				}

				#endregion //Base Class Overrides 			
			}
		}
	}
}
