using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the elements that display something about one <see cref="Field"/>: the value of a cell
	/// (<see cref="CellValuePresenter"/>), the label (<see cref="LabelPresenter"/>) or the summaries
	/// (<see cref="SummaryResultsPresenter"/>).
	/// </summary>
	/// <remarks>
	/// <p class="body">The elements keep the default style key of <see cref="ContentControl"/>, so their content shows
	/// through its template when no style of the element's type is found.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public abstract class DataItemPresenter : ContentControl
	{
		#region Dependency Properties

		#region Field

		/// <summary>
		/// Identifies the <see cref="Field"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field",
			typeof(Field), typeof(DataItemPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldChanged)));

		private static void OnFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((DataItemPresenter)target).OnFieldChanged(e.OldValue as Field, e.NewValue as Field);
		}

		#endregion //Field

		#region IsDragIndicator

		/// <summary>
		/// Identifies the <see cref="IsDragIndicator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsDragIndicatorProperty = DependencyProperty.Register("IsDragIndicator",
			typeof(bool), typeof(DataItemPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsDragIndicator

		#endregion //Dependency Properties

		#region Properties

		#region Field

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Windows.DataPresenter.Field"/> the element is about.
		/// </summary>
		public Field Field
		{
			get { return (Field)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}

		#endregion //Field

		#region IsDragIndicator

		/// <summary>
		/// Returns or sets whether the element is a copy shown while its field is dragged.
		/// </summary>
		public bool IsDragIndicator
		{
			get { return (bool)this.GetValue(IsDragIndicatorProperty); }
			set { this.SetValue(IsDragIndicatorProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsDragIndicator

		#endregion //Properties

		#region Methods

		#region OnFieldChanged

		/// <summary>
		/// Invoked when the <see cref="Field"/> changes.
		/// </summary>
		/// <param name="oldField">The previous field</param>
		/// <param name="newField">The new field</param>
		protected virtual void OnFieldChanged(Field oldField, Field newField)
		{
		}

		#endregion //OnFieldChanged

		#endregion //Methods
	}
}
