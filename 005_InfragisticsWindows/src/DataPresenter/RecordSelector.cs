using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Resizing;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element shown before the cells of a record (e.g. to select or resize the record); its template may hold a
	/// <see cref="RecordSelectorNumber"/>.
	/// </summary>
	/// <seealso cref="FieldLayout.RecordSelectorLocationResolved"/>
	[DesignTimeVisible(false)]
	public class RecordSelector : RecordPrefixArea, IResizableElement
	{
		#region Dependency Properties

		#region InternalVersion

		/// <summary>
		/// Bound to the field layout's version: each change (the layout regenerated its templates) selects the style again.
		/// </summary>
		private static readonly DependencyProperty InternalVersionProperty = DependencyProperty.Register("InternalVersion",
			typeof(int), typeof(RecordSelector), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnInternalVersionChanged)));

		private static void OnInternalVersionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((RecordSelector)target).InvalidateStyle();
		}

		#endregion //InternalVersion

		#endregion //Dependency Properties

		#region Constructor

		static RecordSelector()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordSelector), new FrameworkPropertyMetadata(typeof(RecordSelector)));
		}

		/// <summary>
		/// Initializes a new <see cref="RecordSelector"/>
		/// </summary>
		public RecordSelector()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		internal override StyleSelectorHelperBase CreateStyleSelectorHelper()
		{
			return new RecordSelectorStyleSelectorHelper(this);
		}

		internal override void OnFieldLayoutChanged(FieldLayout newValue, FieldLayout oldValue)
		{
			if (null == newValue)
				BindingOperations.ClearBinding(this, InternalVersionProperty);
			else
				this.SetBinding(InternalVersionProperty, Utilities.CreateBindingObject(FieldLayout.InternalVersionProperty, BindingMode.OneWay, newValue));
		}

		#endregion //Base class overrides

		#region Properties

		#region InternalVersion

		/// <summary>
		/// Returns the version of the field layout's generated templates.
		/// </summary>
		internal int InternalVersion
		{
			get { return (int)this.GetValue(InternalVersionProperty); }
		}

		#endregion //InternalVersion

		#endregion //Properties

		#region RecordSelectorStyleSelectorHelper

		private class RecordSelectorStyleSelectorHelper : StyleSelectorHelperBase
		{
			private RecordSelector _rs;

			internal RecordSelectorStyleSelectorHelper(RecordSelector rs) : base(rs)
			{
				_rs = rs;
			}

			public override Style Style
			{
				get
				{
					FieldLayout fl = _rs.FieldLayout;
					DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

					return null != dp ? dp.InternalRecordSelectorStyleSelector.SelectStyle(_rs.DataContext, _rs) : null;
				}
			}
		}

		#endregion //RecordSelectorStyleSelectorHelper

		#region IResizableElement Members

		object IResizableElement.ResizeContext
		{
			get { return this.Record; }
		}

		#endregion //IResizableElement Members
	}
}
