using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the element in the template of a <see cref="CellPresenterBase"/> that creates the label and the value
	/// element of a field and places them within its bounds with the layout manager of the field.
	/// </summary>
	/// <remarks>
	/// <p class="body">Derived classes decide which elements show the field and the record (see
	/// <see cref="GetFieldAndRecordForCaching"/>) and hand elements that are replaced back to the field.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public abstract class CellPresenterLayoutElementBase : FrameworkElement
	{
		#region Private Members

		private FieldItem _field;
		private FrameworkElement _cellValuePresenter;
		private FrameworkElement _labelPresenter;

		#endregion //Private Members

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Places the label and the value where the field's layout manager puts them.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			Rect cellRect, labelRect;

			this.CalculateLayout(finalSize, out cellRect, out labelRect);

			if (null != _cellValuePresenter)
				_cellValuePresenter.Arrange(cellRect);

			if (null != _labelPresenter)
				_labelPresenter.Arrange(labelRect);

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region GetVisualChild

		/// <summary>
		/// Returns the label element (if any) and then the value element.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			if (null != _labelPresenter)
			{
				if (0 == index)
					return _labelPresenter;

				index--;
			}

			if (0 == index && null != _cellValuePresenter)
				return _cellValuePresenter;

			throw new ArgumentOutOfRangeException("index");
		}

		#endregion //GetVisualChild

		#region MeasureOverride

		/// <summary>
		/// Creates the elements for the current field and returns the extent the layout manager needs for them.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			this.VerifyChildElements();

			Rect cellRect, labelRect;

			this.CalculateLayout(availableSize, out cellRect, out labelRect);

			if (null != _cellValuePresenter)
				_cellValuePresenter.Measure(cellRect.Size);

			if (null != _labelPresenter)
				_labelPresenter.Measure(labelRect.Size);

			Rect bounds = Rect.Union(cellRect, labelRect);

			return bounds.IsEmpty ? new Size() : new Size(bounds.Right, bounds.Bottom);
		}

		#endregion //MeasureOverride

		#region VisualChildrenCount

		/// <summary>
		/// Returns the number of the label and value elements.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return (null != _labelPresenter ? 1 : 0) + (null != _cellValuePresenter ? 1 : 0); }
		}

		#endregion //VisualChildrenCount

		#endregion //Base class overrides

		#region Properties

		#region CellValuePresenter

		/// <summary>
		/// Returns the element showing the value, or null.
		/// </summary>
		internal FrameworkElement CellValuePresenter
		{
			get { return _cellValuePresenter; }
		}

		#endregion //CellValuePresenter

		#region Field

		/// <summary>
		/// Returns the field (or field group) shown.
		/// </summary>
		internal FieldItem Field
		{
			get
			{
				FieldItem field;
				Record record;

				this.GetFieldAndRecordForCaching(out field, out record);

				return field;
			}
		}

		#endregion //Field

		#region LabelPresenter

		/// <summary>
		/// Returns the element showing the label, or null.
		/// </summary>
		internal FrameworkElement LabelPresenter
		{
			get { return _labelPresenter; }
		}

		#endregion //LabelPresenter

		#region Record

		/// <summary>
		/// Returns the record shown.
		/// </summary>
		internal Record Record
		{
			get
			{
				FieldItem field;
				Record record;

				this.GetFieldAndRecordForCaching(out field, out record);

				return record;
			}
		}

		#endregion //Record

		#endregion //Properties

		#region Methods

		#region Abstract Methods

		/// <summary>
		/// Returns the element to show the value: <paramref name="oldElem"/> when it still fits, otherwise a new one.
		/// </summary>
		internal abstract FrameworkElement CreateCellValuePresenter(FrameworkElement oldElem);

		/// <summary>
		/// Returns the element to show the label: <paramref name="oldElem"/> when it still fits, otherwise a new one.
		/// </summary>
		internal abstract FrameworkElement CreateLabelPresenter(FrameworkElement oldElem);

		/// <summary>
		/// Returns the field (or field group) and the record the element shows.
		/// </summary>
		internal abstract void GetFieldAndRecordForCaching(out FieldItem field, out Record record);

		/// <summary>
		/// Sets up the value element for the field.
		/// </summary>
		internal abstract void InitializeCellValuePresenter(FrameworkElement cvp);

		/// <summary>
		/// Called when the value element is no longer shown; with <paramref name="recycle"/> it may be reused.
		/// </summary>
		internal abstract void ReleaseCellValuePresenter(FrameworkElement cellValuePresenter, bool recycle);

		/// <summary>
		/// Called when the label element is no longer shown; with <paramref name="recycle"/> it may be reused.
		/// </summary>
		internal abstract void ReleaseLabelPresenter(FrameworkElement labelPresenter, bool recycle);

		#endregion //Abstract Methods

		#region CalculateLayout

		/// <summary>
		/// Has the field's layout manager place the label and the value within the size.
		/// </summary>
		private void CalculateLayout(Size size, out Rect cellRect, out Rect labelRect)
		{
			cellRect = labelRect = Rect.Empty;

			FieldItem field = _field;

			if (null == field || (null == _cellValuePresenter && null == _labelPresenter))
				return;

			CPGridBagLayoutManager lm = field.GetCPLayoutManager(size);

			try
			{
				lm.Initialize(this, new Rect(size), Rect.Empty, Rect.Empty);

				cellRect = lm.CellRect;
				labelRect = lm.LabelRect;
			}
			finally
			{
				field.ReleaseCPLayoutManager(lm);
			}
		}

		#endregion //CalculateLayout

		#region VerifyChildElements

		/// <summary>
		/// Creates (or keeps) the label and value elements for the current field; those of a previous field are released.
		/// </summary>
		private void VerifyChildElements()
		{
			FieldItem field = this.Field;

			// the elements of another field can't be given back to this one
			if (field != _field)
			{
				this.SetCellValuePresenter(null, false);
				this.SetLabelPresenter(null, false);
				_field = field;
			}

			if (null == field)
				return;

			this.SetLabelPresenter(this.CreateLabelPresenter(_labelPresenter), true);

			// a field group only has a label
			FrameworkElement cvp = field is Field ? this.CreateCellValuePresenter(_cellValuePresenter) : null;

			this.SetCellValuePresenter(cvp, true);

			if (null != cvp)
				this.InitializeCellValuePresenter(cvp);
		}

		private void SetCellValuePresenter(FrameworkElement element, bool recycle)
		{
			if (element == _cellValuePresenter)
				return;

			FrameworkElement old = _cellValuePresenter;
			_cellValuePresenter = element;

			if (null != old)
			{
				this.RemoveVisualChild(old);
				this.ReleaseCellValuePresenter(old, recycle);
			}

			if (null != element)
				this.AddVisualChild(element);
		}

		private void SetLabelPresenter(FrameworkElement element, bool recycle)
		{
			if (element == _labelPresenter)
				return;

			FrameworkElement old = _labelPresenter;
			_labelPresenter = element;

			if (null != old)
			{
				this.RemoveVisualChild(old);
				this.ReleaseLabelPresenter(old, recycle);
			}

			if (null != element)
				this.AddVisualChild(element);
		}

		#endregion //VerifyChildElements

		#endregion //Methods
	}
}
