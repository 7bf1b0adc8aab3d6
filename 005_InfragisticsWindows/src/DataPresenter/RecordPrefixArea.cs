using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
			FieldLayout fl = e.NewValue as FieldLayout;

			area.OnFieldLayoutChanged(fl, e.OldValue as FieldLayout);
			area.InvalidateStyle();

			if (null == fl)
				BindingOperations.ClearBinding(area, RecordSelectorNumberSizeVersionProperty);
			else
				area.SetBinding(RecordSelectorNumberSizeVersionProperty, Utilities.CreateBindingObject(FieldLayout.RecordSelectorNumberSizeVersionProperty, BindingMode.OneWay, fl));

			area.InitializePlacement();
		}

		#endregion //FieldLayout

		#region RecordSelectorNumberSizeVersion

		/// <summary>
		/// Bound to the field layout's version of the record selector number sizes: a wider number widens the selectors.
		/// </summary>
		private static readonly DependencyProperty RecordSelectorNumberSizeVersionProperty = DependencyProperty.Register("RecordSelectorNumberSizeVersion",
			typeof(int), typeof(RecordPrefixArea), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnRecordSelectorNumberSizeVersionChanged)));

		private static void OnRecordSelectorNumberSizeVersionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((RecordPrefixArea)target).InitializePlacement();
		}

		#endregion //RecordSelectorNumberSizeVersion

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

			// the number, and so the extent, may differ from level to level
			area.InitializePlacement();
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

		#region CreateDefaultTemplate

		/// <summary>
		/// Returns a built-in template: the content in a border shaded like a header.
		/// </summary>
		internal static ControlTemplate CreateDefaultTemplate(System.Type targetType, FrameworkElementFactory content, params TriggerBase[] triggers)
		{
			FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
			border.SetValue(Border.BackgroundProperty, SystemColors.ControlBrush);
			border.SetValue(Border.BorderBrushProperty, SystemColors.ControlDarkBrush);
			border.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 1, 1));
			border.AppendChild(content);

			ControlTemplate template = new ControlTemplate(targetType);
			template.VisualTree = border;

			foreach (TriggerBase trigger in triggers)
				template.Triggers.Add(trigger);

			template.Seal();

			return template;
		}

		#endregion //CreateDefaultTemplate

		#region CreateStyleSelectorHelper

		/// <summary>
		/// Returns the helper selecting the style of the element, or null when the element has no style selector.
		/// </summary>
		internal virtual StyleSelectorHelperBase CreateStyleSelectorHelper()
		{
			return null;
		}

		#endregion //CreateStyleSelectorHelper

		#region InitializePlacement

		/// <summary>
		/// Places the element, a child of a DockPanel in the record's template or the header's, where the layout's
		/// <see cref="Infragistics.Windows.DataPresenter.FieldLayout.RecordSelectorLocationResolved"/> puts the record
		/// selectors, as wide (above or below the cells: as high) as the record selector extent, so that the header's
		/// prefix area lines up with the records' selectors; collapsed when the location is None.
		/// </summary>
		internal void InitializePlacement()
		{
			FieldLayout fl = this.FieldLayout;

			if (null == fl)
				return;

			RecordSelectorLocation location = fl.RecordSelectorLocationResolved;
			bool isAcrossCells = location == RecordSelectorLocation.AboveCellArea || location == RecordSelectorLocation.BelowCellArea;
			double extent = fl.GetRecordSelectorExtent(this.Record);
			Dock dock = Dock.Left;

			if (location == RecordSelectorLocation.RightOfCellArea || location == RecordSelectorLocation.RightAligned)
				dock = Dock.Right;
			else if (location == RecordSelectorLocation.AboveCellArea)
				dock = Dock.Top;
			else if (location == RecordSelectorLocation.BelowCellArea)
				dock = Dock.Bottom;

			DockPanel.SetDock(this, dock);
			this.Visibility = location == RecordSelectorLocation.None ? Visibility.Collapsed : Visibility.Visible;
			this.Width = isAcrossCells ? double.NaN : extent;
			this.Height = isAcrossCells ? extent : double.NaN;
		}

		#endregion //InitializePlacement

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
