using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Shows the label and the value of a <see cref="Field"/> (or the label of a <see cref="FieldGroup"/>) of a record
	/// together, as in a card.
	/// </summary>
	/// <remarks>
	/// <p class="body">The template hosts a <see cref="CellPresenterLayoutElement"/>, which creates the
	/// <see cref="LabelPresenter"/> and the <see cref="CellValuePresenter"/> and places them as the field's
	/// <see cref="FieldItem.CellContentAlignmentResolved"/> says.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class CellPresenter : CellPresenterBase
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;
		private CellPresenterStyleSelectorHelper _styleSelectorHelper;

		#endregion //Private Members

		#region Dependency Properties

		#region Field

		/// <summary>
		/// Identifies the <see cref="Field"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field",
			typeof(Field), typeof(CellPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldItemChanged)));

		#endregion //Field

		#region FieldGroup

		/// <summary>
		/// Identifies the <see cref="FieldGroup"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldGroupProperty = DependencyProperty.Register("FieldGroup",
			typeof(FieldGroup), typeof(CellPresenter), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldItemChanged)));

		private static void OnFieldItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CellPresenter cp = (CellPresenter)target;

			cp._styleSelectorHelper.InvalidateStyle();
			cp.InvalidateLayoutElement();
		}

		#endregion //FieldGroup

		#endregion //Dependency Properties

		#region Constructor

		static CellPresenter()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CellPresenter), new FrameworkPropertyMetadata(typeof(CellPresenter)));
			UIElement.FocusableProperty.OverrideMetadata(typeof(CellPresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		}

		/// <summary>
		/// Initializes a new <see cref="CellPresenter"/>
		/// </summary>
		public CellPresenter()
		{
			_styleSelectorHelper = new CellPresenterStyleSelectorHelper(this);

			if (null == s_DefaultTemplate)
				s_DefaultTemplate = CreateDefaultTemplate(typeof(CellPresenter), typeof(CellPresenterLayoutElement));

			// without a template from a style the built-in one hosts the layout element
			this.SetCurrentValue(TemplateProperty, s_DefaultTemplate);
		}

		#endregion //Constructor

		#region Properties

		#region CellValuePresenter

		/// <summary>
		/// Returns the element showing the value, or null.
		/// </summary>
		public CellValuePresenter CellValuePresenter
		{
			get
			{
				CellPresenterLayoutElementBase layoutElement = this.LayoutElement;

				return null != layoutElement ? layoutElement.CellValuePresenter as CellValuePresenter : null;
			}
		}

		#endregion //CellValuePresenter

		#region Field

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Windows.DataPresenter.Field"/> shown.
		/// </summary>
		public Field Field
		{
			get { return (Field)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}

		#endregion //Field

		#region FieldGroup

		/// <summary>
		/// Returns or sets the <see cref="Infragistics.Windows.DataPresenter.FieldGroup"/> whose label is shown.
		/// </summary>
		public FieldGroup FieldGroup
		{
			get { return (FieldGroup)this.GetValue(FieldGroupProperty); }
			set { this.SetValue(FieldGroupProperty, value); }
		}

		#endregion //FieldGroup

		#region FieldItem

		/// <summary>
		/// Returns the <see cref="Field"/>, or else the <see cref="FieldGroup"/>.
		/// </summary>
		internal FieldItem FieldItem
		{
			get { return (FieldItem)this.Field ?? this.FieldGroup; }
		}

		#endregion //FieldItem

		#region LabelPresenter

		/// <summary>
		/// Returns the element showing the label, or null.
		/// </summary>
		public ContentControl LabelPresenter
		{
			get
			{
				CellPresenterLayoutElementBase layoutElement = this.LayoutElement;

				return null != layoutElement ? layoutElement.LabelPresenter as ContentControl : null;
			}
		}

		#endregion //LabelPresenter

		#endregion //Properties

		#region CellPresenterStyleSelectorHelper

		private class CellPresenterStyleSelectorHelper : StyleSelectorHelperBase
		{
			private CellPresenter _cp;

			internal CellPresenterStyleSelectorHelper(CellPresenter cp) : base(cp)
			{
				_cp = cp;
			}

			public override Style Style
			{
				get
				{
					FieldItem fieldItem = _cp.FieldItem;
					DataPresenterBase dp = null != fieldItem ? fieldItem.DataPresenter : null;

					return null != dp ? dp.InternalCellPresenterStyleSelector.SelectStyle(_cp, _cp) : null;
				}
			}
		}

		#endregion //CellPresenterStyleSelectorHelper
	}
}
