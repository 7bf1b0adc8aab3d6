using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Holds the place of one field in the panels of the template record a field layout measures its cells and labels
	/// with, and hosts the element (value, label or both) of that field.
	/// </summary>
	/// <remarks>
	/// <p class="body">The element is created when the placeholder is first measured and is recorded in the field layout's
	/// template record cache, which reads the sizes of the cells and labels from it.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class CellPlaceholder : FrameworkElement
	{
		#region Private Members

		private static int s_MeasureCount;

		private readonly bool _useCellPresenters;
		private Control _childCellElement;

		#endregion //Private Members

		#region Dependency Properties

		#region Field

		/// <summary>
		/// Identifies the <see cref="Field"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field",
			typeof(FieldItem), typeof(CellPlaceholder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

		#endregion //Field

		#region IsLabel

		/// <summary>
		/// Identifies the <see cref="IsLabel"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsLabelProperty = DependencyProperty.Register("IsLabel",
			typeof(bool), typeof(CellPlaceholder), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, FrameworkPropertyMetadataOptions.AffectsMeasure));

		#endregion //IsLabel

		#endregion //Dependency Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CellPlaceholder"/>
		/// </summary>
		/// <param name="useCellPresenters">True to host a <see cref="CellPresenter"/> (label and value together) rather than
		/// a value or a label element.</param>
		internal CellPlaceholder(bool useCellPresenters)
		{
			_useCellPresenters = useCellPresenters;
		}

		#endregion //Constructor

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Gives the hosted element the whole size.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (null != _childCellElement)
				_childCellElement.Arrange(new Rect(finalSize));

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region GetVisualChild

		/// <summary>
		/// Returns the hosted element.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			if (0 != index || null == _childCellElement)
				throw new ArgumentOutOfRangeException("index");

			return _childCellElement;
		}

		#endregion //GetVisualChild

		#region MeasureOverride

		/// <summary>
		/// Creates the element of the field if needed and returns its size.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			s_MeasureCount++;

			try
			{
				this.EnsureHasOwnControl();

				if (null == _childCellElement)
					return new Size();

				_childCellElement.Measure(availableSize);

				return _childCellElement.DesiredSize;
			}
			finally
			{
				s_MeasureCount--;
			}
		}

		#endregion //MeasureOverride

		#region VisualChildrenCount

		/// <summary>
		/// Returns 1 while an element is hosted.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return null != _childCellElement ? 1 : 0; }
		}

		#endregion //VisualChildrenCount

		#endregion //Base class overrides

		#region Properties

		#region ChildCellElement

		/// <summary>
		/// Returns the hosted element, or null before the first measure.
		/// </summary>
		internal Control ChildCellElement
		{
			get { return _childCellElement; }
		}

		#endregion //ChildCellElement

		#region Field

		/// <summary>
		/// Returns or sets the field (or field group) whose place the element holds.
		/// </summary>
		public FieldItem Field
		{
			get { return (FieldItem)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}

		#endregion //Field

		#region IsInMeasure

		/// <summary>
		/// Returns true while a placeholder is being measured (so the cache isn't verified again from within).
		/// </summary>
		internal static bool IsInMeasure
		{
			get { return s_MeasureCount > 0; }
		}

		#endregion //IsInMeasure

		#region IsLabel

		/// <summary>
		/// Returns or sets whether the element holds the place of the field's label rather than of its value.
		/// </summary>
		public bool IsLabel
		{
			get { return (bool)this.GetValue(IsLabelProperty); }
			set { this.SetValue(IsLabelProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsLabel

		#endregion //Properties

		#region Methods

		#region EnsureHasOwnControl

		/// <summary>
		/// Makes sure the hosted element shows the placeholder's field: one showing another field is replaced, and the
		/// element is recorded in the field layout's template record cache.
		/// </summary>
		internal void EnsureHasOwnControl()
		{
			FieldItem field = this.Field;

			if (null == field)
			{
				this.SetChildCellElement(null);
				return;
			}

			if (null != _childCellElement && GridUtilities.GetFieldFromControl(_childCellElement) == field)
				return;

			bool isLabel = this.IsLabel;

			this.SetChildCellElement(this.CreateCellElement(field, isLabel));

			FieldLayout fl = field.Owner;

			if (null != fl && null != _childCellElement)
				fl.TemplateDataRecordCache.CacheCellElement(field, _childCellElement, isLabel);
		}

		#endregion //EnsureHasOwnControl

		#region CreateCellElement

		private Control CreateCellElement(FieldItem field, bool isLabel)
		{
			if (_useCellPresenters)
			{
				CellPresenter cp = new CellPresenter();

				if (field is FieldGroup)
					cp.FieldGroup = (FieldGroup)field;
				else
					cp.Field = field as Field;

				return cp;
			}

			if (isLabel)
				return (Control)CellPresenterLayoutElement.CreateLabelPresenter(null, field);

			Field dataField = field as Field;

			if (null == dataField)
				return null;

			CellValuePresenter cvp = dataField.GetCellValuePresenter();
			cvp.Field = dataField;

			return cvp;
		}

		#endregion //CreateCellElement

		#region SetChildCellElement

		private void SetChildCellElement(Control element)
		{
			if (element == _childCellElement)
				return;

			if (null != _childCellElement)
				this.RemoveVisualChild(_childCellElement);

			_childCellElement = element;

			if (null != element)
				this.AddVisualChild(element);
		}

		#endregion //SetChildCellElement

		#endregion //Methods
	}
}
