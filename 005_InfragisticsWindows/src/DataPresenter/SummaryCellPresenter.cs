using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Shows the label of a <see cref="Field"/> and its summary results together in a <see cref="SummaryRecord"/> (as in a card).
	/// </summary>
	/// <remarks>
	/// <p class="body">The template hosts a <see cref="SummaryCellPresenterLayoutElement"/>, which creates the label and a
	/// <see cref="SummaryResultsPresenter"/>.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class SummaryCellPresenter : CellPresenterBase
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Dependency Properties

		#region Field

		/// <summary>
		/// Identifies the <see cref="Field"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field",
			typeof(Field), typeof(SummaryCellPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldChanged)));

		private static void OnFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((SummaryCellPresenter)target).InvalidateLayoutElement();
		}

		#endregion //Field

		#endregion //Dependency Properties

		#region Constructor

		static SummaryCellPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SummaryCellPresenter), new FrameworkPropertyMetadata(typeof(SummaryCellPresenter)));
			UIElement.FocusableProperty.OverrideMetadata(typeof(SummaryCellPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		}

		/// <summary>
		/// Initializes a new <see cref="SummaryCellPresenter"/>
		/// </summary>
		public SummaryCellPresenter()
		{
			if (null == s_DefaultTemplate)
				s_DefaultTemplate = CreateDefaultTemplate(typeof(SummaryCellPresenter), typeof(SummaryCellPresenterLayoutElement));

			// without a template from a style the built-in one hosts the layout element
			this.SetCurrentValue(TemplateProperty, s_DefaultTemplate);
		}

		#endregion //Constructor

		#region Properties

		#region Field

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Windows.DataPresenter.Field"/> whose summaries are shown.
		/// </summary>
		public Field Field
		{
			get { return (Field)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}

		#endregion //Field

		#endregion //Properties
	}
}
