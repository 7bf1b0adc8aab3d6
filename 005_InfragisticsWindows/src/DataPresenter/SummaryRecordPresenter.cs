using System.ComponentModel;
using System.Text;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A <see cref="RecordPresenter"/> for <see cref="SummaryRecord"/>s: shows the summary results of the records above it.
	/// </summary>
	/// <remarks>
	/// <p class="body">The record's content is a <see cref="SummaryRecordCellArea"/> placing the results under their fields;
	/// the element's <see cref="RecordPresenter.Description"/> lists them too.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class SummaryRecordPresenter : RecordPresenter
	{
		#region Constructor

		static SummaryRecordPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SummaryRecordPresenter), new FrameworkPropertyMetadata(typeof(SummaryRecordPresenter)));
		}

		/// <summary>
		/// Initializes a new <see cref="SummaryRecordPresenter"/>
		/// </summary>
		public SummaryRecordPresenter()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		#region GetRecordContentAreaTemplate

		/// <summary>
		/// Returns the template showing each summary result under its field: a <see cref="SummaryRecordCellArea"/> holding
		/// the panel that lays out the fields.
		/// </summary>
		internal override DataTemplate GetRecordContentAreaTemplate(FieldLayoutTemplateGenerator generator)
		{
			return generator.SummaryRecordContentAreaTemplate;
		}

		#endregion //GetRecordContentAreaTemplate

		#region GetRecordDescription

		/// <summary>
		/// Returns the display texts of the record's summary results, separated by commas.
		/// </summary>
		internal override string GetRecordDescription()
		{
			SummaryRecord record = this.Record as SummaryRecord;

			if (null == record)
				return null;

			StringBuilder sb = new StringBuilder();

			foreach (SummaryResult result in record.SummaryResults)
			{
				if (sb.Length > 0)
					sb.Append(", ");

				sb.Append(result.DisplayText);
			}

			return sb.ToString();
		}

		#endregion //GetRecordDescription

		#region OnRecordPropertyChanged

		/// <summary>
		/// Updates the description when the record's summary results change.
		/// </summary>
		protected override void OnRecordPropertyChanged(PropertyChangedEventArgs e)
		{
			base.OnRecordPropertyChanged(e);

			if (e.PropertyName == "SummaryResults")
				this.OnRecordPropertyChanged(new PropertyChangedEventArgs("Description"));
		}

		#endregion //OnRecordPropertyChanged

		#endregion //Base class overrides
	}
}
