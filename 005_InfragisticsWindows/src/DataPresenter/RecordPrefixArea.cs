using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the elements shown before the cells of a record or before the labels of a header
	/// (<see cref="RecordSelector"/>, <see cref="HeaderPrefixArea"/>).
	/// </summary>
	/// <remarks>
	/// <p class="body">The element's data context is the record (or, in a header, the field layout); its
	/// <see cref="FieldLayout"/> is taken from it.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public abstract class RecordPrefixArea : Control
	{
		#region Private Members

		private StyleSelectorHelperBase _styleSelectorHelper;

		#endregion //Private Members

		#region Dependency Properties

		#region FieldLayout

		/// <summary>
		/// Identifies the <see cref="FieldLayout"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldLayoutProperty = DependencyProperty.Register("FieldLayout",
			typeof(FieldLayout), typeof(RecordPrefixArea), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldLayoutChanged)));

		private static void OnFieldLayoutChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPrefixArea area = (RecordPrefixArea)target;

			area.OnFieldLayoutChanged(e.NewValue as FieldLayout, e.OldValue as FieldLayout);
			area.InvalidateStyle();
		}

		#endregion //FieldLayout

		#endregion //Dependency Properties

		#region Constructor

		static RecordPrefixArea()
		{
			UIElement.FocusableProperty.OverrideMetadata(typeof(RecordPrefixArea), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			FrameworkElement.DataContextProperty.OverrideMetadata(typeof(RecordPrefixArea),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataContextChanged)));
		}

		/// <summary>
		/// Initializes a new <see cref="RecordPrefixArea"/>
		/// </summary>
		protected RecordPrefixArea()
		{
			_styleSelectorHelper = this.CreateStyleSelectorHelper();
		}

		private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordPrefixArea area = (RecordPrefixArea)target;
			FieldLayout fl = RecordCellAreaBase.GetFieldLayout(e.NewValue);

			if (null == fl)
				area.ClearValue(FieldLayoutProperty);
			else
				area.SetValue(FieldLayoutProperty, fl);

			area.InvalidateStyle();
		}

		#endregion //Constructor

		#region Properties

		#region FieldLayout

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Windows.DataPresenter.FieldLayout"/> of the record.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return (FieldLayout)this.GetValue(FieldLayoutProperty); }
			set { this.SetValue(FieldLayoutProperty, value); }
		}

		#endregion //FieldLayout

		#region Record

		/// <summary>
		/// Returns the record (the data context), or null in a header.
		/// </summary>
		public Record Record
		{
			get { return this.DataContext as Record; }
		}

		#endregion //Record

		#endregion //Properties

		#region Methods

		#region CreateStyleSelectorHelper

		/// <summary>
		/// Returns the helper selecting the style of the element, or null when the element has no style selector.
		/// </summary>
		internal virtual StyleSelectorHelperBase CreateStyleSelectorHelper()
		{
			return null;
		}

		#endregion //CreateStyleSelectorHelper

		#region InvalidateStyle

		/// <summary>
		/// Selects the style of the element again.
		/// </summary>
		internal void InvalidateStyle()
		{
			if (null != _styleSelectorHelper)
				_styleSelectorHelper.InvalidateStyle();
		}

		#endregion //InvalidateStyle

		#region OnFieldLayoutChanged

		/// <summary>
		/// Invoked when the <see cref="FieldLayout"/> changes.
		/// </summary>
		internal virtual void OnFieldLayoutChanged(FieldLayout newValue, FieldLayout oldValue)
		{
		}

		#endregion //OnFieldLayoutChanged

		#endregion //Methods
	}
}
