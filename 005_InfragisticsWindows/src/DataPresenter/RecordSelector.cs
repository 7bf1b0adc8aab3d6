using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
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
			RecordSelector rs = (RecordSelector)target;

			rs.InvalidateStyle();

			// the layout's record selector location or extent may have changed
			rs.InitializePlacement();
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
			// without a template from a style the built-in one shows the record's number
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());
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

		#region GetDefaultTemplate

		private static ControlTemplate s_DefaultTemplate;

		/// <summary>
		/// The built-in template: the <see cref="RecordSelectorNumber"/>, centered.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory number = new FrameworkElementFactory(typeof(RecordSelectorNumber));
				number.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
				number.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

				s_DefaultTemplate = CreateDefaultTemplate(typeof(RecordSelector), number);
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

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
