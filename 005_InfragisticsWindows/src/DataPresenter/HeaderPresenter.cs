using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Shows the header of a field layout (its content) above records: the template is the field layout's
	/// <see cref="Infragistics.Windows.DataPresenter.FieldLayout.HeaderAreaTemplate"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">Header presenters are kept by the field layout and handed to the record elements that show a header
	/// (see <see cref="RecordPresenter.HasHeaderContent"/>); the data context is the record the header is shown with.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class HeaderPresenter : ContentControl
	{
		#region Private Members

		private HeaderStyleSelectorHelper _styleSelectorHelper;

		#endregion //Private Members

		#region Dependency Properties

		#region InternalVersion

		/// <summary>
		/// Identifies the InternalVersion dependency property, bound to the field layout's version: each change (the
		/// layout regenerated its templates) selects the style again.
		/// </summary>
		internal static readonly DependencyProperty InternalVersionProperty = DependencyProperty.Register("InternalVersion",
			typeof(int), typeof(HeaderPresenter), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnInternalVersionChanged)));

		private static void OnInternalVersionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((HeaderPresenter)target)._styleSelectorHelper.InvalidateStyle();
		}

		#endregion //InternalVersion

		#endregion //Dependency Properties

		#region Constructor

		static HeaderPresenter()
		{
			UIElement.FocusableProperty.OverrideMetadata(typeof(HeaderPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		}

		/// <summary>
		/// Initializes a new <see cref="HeaderPresenter"/>
		/// </summary>
		public HeaderPresenter()
		{
			_styleSelectorHelper = new HeaderStyleSelectorHelper(this);
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Selects the style for the new field layout.
		/// </summary>
		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);

			_styleSelectorHelper.InvalidateStyle();
		}

		#endregion //Base class overrides

		#region Properties

		#region FieldLayout

		/// <summary>
		/// Returns the field layout whose header is shown (the content).
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return this.Content as FieldLayout; }
		}

		#endregion //FieldLayout

		#endregion //Properties

		#region HeaderStyleSelectorHelper

		private class HeaderStyleSelectorHelper : StyleSelectorHelperBase
		{
			private HeaderPresenter _hp;

			internal HeaderStyleSelectorHelper(HeaderPresenter hp) : base(hp)
			{
				_hp = hp;
			}

			public override Style Style
			{
				get
				{
					FieldLayout fl = _hp.FieldLayout;
					DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

					return null != dp ? dp.InternalHeaderPresenterStyleSelector.SelectStyle(fl, _hp) : null;
				}
			}
		}

		#endregion //HeaderStyleSelectorHelper
	}
}
