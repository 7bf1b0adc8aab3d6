using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class of the areas of a record's element that hold its cells or labels (its content is the panel laying
	/// them out).
	/// </summary>
	/// <remarks>
	/// <p class="body">The area's data context is the record (or, in a header, the field layout); its
	/// <see cref="FieldLayout"/> is taken from it.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public abstract class RecordCellAreaBase : ContentControl
	{
		#region Private Members

		private CellAreaStyleSelectorHelper _styleSelectorHelper;

		#endregion //Private Members

		#region Dependency Properties

		#region FieldLayout

		private static readonly DependencyPropertyKey FieldLayoutPropertyKey =
			DependencyProperty.RegisterReadOnly("FieldLayout", typeof(FieldLayout), typeof(RecordCellAreaBase),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="FieldLayout"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldLayoutProperty = FieldLayoutPropertyKey.DependencyProperty;

		#endregion //FieldLayout

		#endregion //Dependency Properties

		#region Constructor

		static RecordCellAreaBase()
		{
			UIElement.FocusableProperty.OverrideMetadata(typeof(RecordCellAreaBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
			FrameworkElement.DataContextProperty.OverrideMetadata(typeof(RecordCellAreaBase),
				new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataContextChanged)));
		}

		/// <summary>
		/// Initializes a new <see cref="RecordCellAreaBase"/>
		/// </summary>
		protected RecordCellAreaBase()
		{
			_styleSelectorHelper = new CellAreaStyleSelectorHelper(this);
		}

		private static void OnDataContextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			RecordCellAreaBase area = (RecordCellAreaBase)target;
			FieldLayout fl = GetFieldLayout(e.NewValue);

			if (null == fl)
				area.ClearValue(FieldLayoutPropertyKey);
			else
				area.SetValue(FieldLayoutPropertyKey, fl);

			area._styleSelectorHelper.InvalidateStyle();
		}

		#endregion //Constructor

		#region Properties

		#region FieldLayout

		/// <summary>
		/// Returns the <see cref="Infragistics.Windows.DataPresenter.FieldLayout"/> of the record.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return (FieldLayout)this.GetValue(FieldLayoutProperty); }
		}

		#endregion //FieldLayout

		#endregion //Properties

		#region Methods

		#region GetFieldLayout

		/// <summary>
		/// Returns the field layout of a data context that is a record or a field layout.
		/// </summary>
		internal static FieldLayout GetFieldLayout(object dataContext)
		{
			Record record = dataContext as Record;

			return null != record ? record.FieldLayout : dataContext as FieldLayout;
		}

		#endregion //GetFieldLayout

		#region GetStyleSelector

		/// <summary>
		/// Returns the data presenter's selector of the style of the area, or null for none.
		/// </summary>
		internal virtual StyleSelector GetStyleSelector(DataPresenterBase dp)
		{
			return null;
		}

		#endregion //GetStyleSelector

		#endregion //Methods

		#region CellAreaStyleSelectorHelper

		private class CellAreaStyleSelectorHelper : StyleSelectorHelperBase
		{
			private RecordCellAreaBase _area;

			internal CellAreaStyleSelectorHelper(RecordCellAreaBase area) : base(area)
			{
				_area = area;
			}

			public override Style Style
			{
				get
				{
					FieldLayout fl = _area.FieldLayout;
					DataPresenterBase dp = null != fl ? fl.DataPresenter : null;
					StyleSelector selector = null != dp ? _area.GetStyleSelector(dp) : null;

					return null != selector ? selector.SelectStyle(_area.DataContext, _area) : null;
				}
			}
		}

		#endregion //CellAreaStyleSelectorHelper
	}
}
