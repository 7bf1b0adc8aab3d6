/*
 * Shows, as one text content, the display texts of the data-context summary record's results whose
 * resolved position field is this element's field. A data-context change moves the weak
 * SummaryResults listener to the new record and rebuilds. A field change also rebuilds. Rebuilding
 * drops the DisplayText listeners on the previous results, then listens to each matching result
 * and rewrites the text. A later DisplayText change only rewrites the text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays the <see cref="SummaryResult"/>s of a <see cref="SummaryRecord"/> (its data context) that are positioned
	/// under the element's <see cref="DataItemPresenter.Field"/>, one <see cref="SummaryResult.DisplayText"/> per line.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SummaryResultsPresenter : DataItemPresenter, IWeakEventListener
	{
		#region Private Members

		/// <summary>
		/// Null whenever the data context is not a summary record; nothing is then shown.
		/// </summary>
		private SummaryRecord _record;
		/// <summary>
		/// Kept in the order of SummaryResults, which sets the order of the lines.
		/// </summary>
		private List<SummaryResult> _listenedResults = new List<SummaryResult>();

		#endregion //Private Members

		#region Constructor

		static SummaryResultsPresenter()
		{
			// Overriding the inherited DataContext metadata is what routes context changes to the
			// static callback.
			FrameworkElement.DataContextProperty.OverrideMetadata(typeof(SummaryResultsPresenter),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataContextChanged)));
		}

		/// <summary>
		/// Initializes a new <see cref="SummaryResultsPresenter"/>
		/// </summary>
		public SummaryResultsPresenter()
		{
		}

		private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			SummaryResultsPresenter srp = (SummaryResultsPresenter)target;

			// Detaching from the old record first keeps its later SummaryResults changes from
			// rebuilding this element.
			if (null != srp._record)
				PropertyChangedEventManager.RemoveListener(srp._record, srp, "SummaryResults");

			srp._record = e.NewValue as SummaryRecord;

			if (null != srp._record)
				PropertyChangedEventManager.AddListener(srp._record, srp, "SummaryResults");

			srp.InitializeSummaryResults();
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Shows the results under the new field.
		/// </summary>
		protected override void OnFieldChanged(Field oldField, Field newField)
		{
			base.OnFieldChanged(oldField, newField);

			this.InitializeSummaryResults();
		}

		#endregion //Base class overrides

		#region Methods

		#region InitializeSummaryResults

		private void InitializeSummaryResults()
		{
			foreach (SummaryResult result in _listenedResults)
				PropertyChangedEventManager.RemoveListener(result, this, "DisplayText");

			// Cleared before gathering, so a rebuild never listens to a result twice.
			_listenedResults.Clear();

			Field field = this.Field;

			if (null != _record && null != field)
			{
				foreach (SummaryResult result in _record.SummaryResults)
				{
					if (result.PositionFieldResolved == field)
					{
						_listenedResults.Add(result);
						PropertyChangedEventManager.AddListener(result, this, "DisplayText");
					}
				}
			}

			this.RefreshText();
		}

		#endregion //InitializeSummaryResults

		#region RefreshText

		private void RefreshText()
		{
			StringBuilder sb = new StringBuilder();

			foreach (SummaryResult result in _listenedResults)
			{
				// A line break goes only between entries: results "A" and "B" give "A", newline,
				// "B"; no results give empty content.
				if (sb.Length > 0)
					sb.AppendLine();

				sb.Append(result.DisplayText);
			}

			this.Content = sb.ToString();
		}

		#endregion //RefreshText

		#endregion //Methods

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType != typeof(PropertyChangedEventManager))
				return false;

			// Only the record is registered for SummaryResults, so any other sender is a listened
			// result whose DisplayText changed.
			if (sender == _record)
				this.InitializeSummaryResults();
			else
				this.RefreshText();

			return true;
		}

		#endregion //IWeakEventListener Members
	}
}
