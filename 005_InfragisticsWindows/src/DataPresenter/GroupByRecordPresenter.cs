using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Infragistics.Windows.Internal;
using Infragistics.Windows.Themes;

namespace Infragistics
{
	namespace Windows
	{
		namespace DataPresenter
		{
			/// <summary>
			/// A component used to display an <see cref="Infragistics.Windows.DataPresenter.GroupByRecord"/>.
			/// </summary>
			/// <remarks>
			///		<para class="body">
			///         A record presenter that is used to visually represent a group by record.  It consists of a primary
			///         <see cref="LabelPresenter"/> that displays the <see cref="RecordPresenter.RecordCachedValueProperty">cached value</see> of 
			///         the record, a set of group by fields that contains one <see cref="CellValuePresenter"/> per visible field of a descendant
			///         <see cref="DataRecord"/> and a set of <see cref="SummaryResultPresenter"/>s that display the 
			///         <see cref="Infragistics.Windows.DataPresenter.GroupByRecord.SummaryResults"/> for this <see cref="GroupByRecord"/>.
			///         </para>
			///     <para class="body">
			///			Note that the <see cref="Infragistics.Windows.DataPresenter.RecordPresenter.VisibleFieldsPresentedByRecordPresenter"/> on 
			///			<see cref="Infragistics.Windows.DataPresenter.GroupByRecord"/> instances is an empty collection if the 
			///			<see cref="GroupByRecord"/>'s <see cref="Infragistics.Windows.DataPresenter.Record.Records"/>
			///			collection is empty so you should use that property instead to determine the associated field layout.
			///		</para>
			/// </remarks>
			[DesignTimeVisible(false)]
			public class GroupByRecordPresenter : RecordPresenter
			{
				#region Private Variables

				private static bool						s_DefaultTemplatesCached = false;
				private static ControlTemplate			s_DefaultTemplate = null;
				private static ControlTemplate			s_DefaultTemplateTabluar = null;
				private static ControlTemplate			s_DefaultTemplateCardView = null;

				private PropertyValueTracker					_styleTracker;

				#endregion Private Variables

				#region ShouldDisplaySummaryCells

				private static readonly DependencyPropertyKey ShouldDisplaySummaryCellsPropertyKey = DependencyProperty.RegisterReadOnly("ShouldDisplaySummaryCells",
					typeof(bool), typeof(GroupByRecordPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

				/// <summary>
				/// Identifies the <see cref="ShouldDisplaySummaryCells"/> dependency property
				/// </summary>
				public static readonly DependencyProperty ShouldDisplaySummaryCellsProperty = ShouldDisplaySummaryCellsPropertyKey.DependencyProperty;

				/// <summary>
				/// Returns true if the summary cells should be displayed instead of the <see cref="LabelPresenter"/>.
				/// </summary>
				/// <seealso cref="ShouldDisplaySummaryCellsProperty"/>
				/// <seealso cref="Infragistics.Windows.DataPresenter.GroupBySummaryDisplayStyle"/>
				[ReadOnly(true), Browsable(false), Bindable(true)]
				[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
				[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Call from designers")]
				public bool ShouldDisplaySummaryCells
				{
					get { return (bool)this.GetValue( ShouldDisplaySummaryCellsProperty ); }
				}

				#endregion // ShouldDisplaySummaryCells

				#region Constructor

				static GroupByRecordPresenter()
				{
					// Override the Style to allow proper style inheritance from the RecordPresenter.
					//
					FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupByRecordPresenter), new FrameworkPropertyMetadata(typeof(GroupByRecordPresenter)));
				}

				#endregion //Constructor

				#region Base Class Overrides


				internal override ControlTemplate GetDefaultTemplateProperty(DependencyProperty templateProperty)
				{
					if (!GroupByRecordPresenter.s_DefaultTemplatesCached)
					{
						lock (typeof(GroupByRecordPresenter))
						{
							if (!GroupByRecordPresenter.s_DefaultTemplatesCached)
							{
								Style groupByRecordPresenter = DataPresenterResourceSet<DataPresenterGeneric.Locator>.GroupByRecordPresenter;

								if (null != groupByRecordPresenter)
								{
									GroupByRecordPresenter.s_DefaultTemplate = Utilities.GetPropertyValueFromStyle(groupByRecordPresenter, GroupByRecordPresenter.TemplateProperty, true, false) as ControlTemplate;
									GroupByRecordPresenter.s_DefaultTemplateTabluar = Utilities.GetPropertyValueFromStyle(groupByRecordPresenter, RecordPresenter.TemplateGridViewProperty, true, false) as ControlTemplate;
									GroupByRecordPresenter.s_DefaultTemplateCardView = Utilities.GetPropertyValueFromStyle(groupByRecordPresenter, RecordPresenter.TemplateCardViewProperty, true, false) as ControlTemplate;
								}

								GroupByRecordPresenter.s_DefaultTemplatesCached = true;
							}
						}
					}

					if (GroupByRecordPresenter.TemplateProperty == templateProperty) return GroupByRecordPresenter.s_DefaultTemplate;
					else
						if (GroupByRecordPresenter.TemplateGridViewProperty == templateProperty) return GroupByRecordPresenter.s_DefaultTemplateTabluar;
						else
							if (GroupByRecordPresenter.TemplateCardViewProperty == templateProperty) return GroupByRecordPresenter.s_DefaultTemplateCardView;
							else
								return null;
				}

				internal override string GetRecordDescription()
				{
					GroupByRecord groupByRecord = this.Record as GroupByRecord;
					if (groupByRecord == null)
						return null;
					
					return groupByRecord.DescriptionWithSummaries;
				}

				/// <summary>
				/// Each component of the template is accessible by QueryInterface in this function.
				/// </summary>
				public override void OnApplyTemplate()
				{
					if ( this.Tag == RecordPresenter.TemplateRecordPresenterId )
					{
						FieldLayout fl = this.FieldLayout;
						if ( null != fl )
							fl.TemplateDataRecordCache.OnTemplateRecordTemplateChanged( this );
					}

					base.OnApplyTemplate();
				}

				protected override void OnRecordChanged(Record oldRecord, Record newRecord)
				{
					base.OnRecordChanged(oldRecord, newRecord);

					this.UpdateShouldDisplaySummaries();

					GroupByRecord gbr = newRecord as GroupByRecord;
					Field groupByField = null != gbr ? gbr.GroupByField : null;
					if ( null == groupByField )
						_styleTracker = null;
					else
						_styleTracker = new PropertyValueTracker( groupByField, "GroupByRecordPresenterStyleResolved", this.OnStyleSettingChanged, true );
				}

				protected override void OnRecordPropertyChanged(PropertyChangedEventArgs e)
				{
					base.OnRecordPropertyChanged(e);

					switch (e.PropertyName)
					{
						case ("IsExpanded"):
							GroupByRecord groupByRecord = this.Record as GroupByRecord;

							if (groupByRecord != null && groupByRecord.RecordType == RecordType.GroupByFieldLayout && groupByRecord.ScrollCountInternal == 1)
							{
								// Recreate the flat plots to make sure we don't irregularly update child records that are not visible
								// For example if this groupbyrecord is collapsed and the plot height changes, we will incorrectly
								// update the plot area of the child record.
								//
								this.InvalidateGridViewPanelFlat();
							}

							break;
						default:
							break;
					}
				}

				#endregion //Base Class Overrides 

				#region Private Methods

				private void OnStyleSettingChanged()
				{
					// Only the Cell Value and Summary presenters look for summary and group by field styles.
					// The group by record presenter doesn't use the group by field style.
					// 
					this.InvalidateStyle();
				}

				internal void UpdateShouldDisplaySummaries()
				{
					GroupByRecord groupByRecord = this.Record as GroupByRecord;
					bool newValue = GroupByRecord.ShouldDisplaySummaries(groupByRecord);
					this.SetValue(GroupByRecordPresenter.ShouldDisplaySummaryCellsPropertyKey, newValue);
				}

				#endregion //Private Methods
			}
		}
	}
}
