/*
 * The button a field's label shows for fixing the field to the near or far edge (see
 * LabelPresenter.FixedButtonVisibility); its template gives it its look. It reports itself to UI
 * Automation through FixedFieldButtonAutomationPeer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A button within a <see cref="LabelPresenter"/> used to change the fixed location of its <see cref="Field"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">A click unfixes a fixed field, else fixes it to the near edge (to the far edge when its
	/// <see cref="FieldSettings.AllowFixing"/> allows only that). The pin it shows is filled while the field is fixed.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class FixedFieldButton : ButtonBase
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FixedFieldButton"/>
		/// </summary>
		public FixedFieldButton()
		{
			// without a template from a style the built-in one shows the pin
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnClick

		/// <summary>
		/// Fixes or unfixes the field of the label holding the button through the data presenter's fix commands.
		/// </summary>
		protected override void OnClick()
		{
			base.OnClick();

			LabelPresenter lp = this.TemplatedParent as LabelPresenter;
			Field field = null != lp ? lp.Field : null;
			DataPresenterBase dp = null != field ? field.DataPresenter : null;

			if (null == dp)
				return;

			RoutedCommand command = field.FixedLocation != FixedFieldLocation.Scrollable
				? DataPresenterCommands.UnfixField
				: field.IsFixedLocationAllowed(FixedFieldLocation.FixedToNearEdge) ? DataPresenterCommands.FixFieldNear : DataPresenterCommands.FixFieldFar;

			dp.ExecuteCommand(command, field);
		}

		#endregion //OnClick

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="FixedFieldButtonAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FixedFieldButtonAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides

		#region Methods

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: a pin, filled while the field of the label is fixed.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory glyph = new FrameworkElementFactory(typeof(Path), "glyph");
				glyph.SetValue(Path.DataProperty, Geometry.Parse("M3,0 L7,0 L7,5 L9,7 L5.5,7 L5,11 L4.5,7 L1,7 L3,5 Z"));
				glyph.SetResourceReference(Shape.StrokeProperty, SystemColors.ControlTextBrushKey);
				glyph.SetValue(FrameworkElement.MarginProperty, new Thickness(2));

				// a transparent background takes the clicks between the lines of the pin
				FrameworkElementFactory root = new FrameworkElementFactory(typeof(Border));
				root.SetValue(Border.BackgroundProperty, Brushes.Transparent);
				root.AppendChild(glyph);

				Binding isFixed = new Binding();
				isFixed.Path = new PropertyPath("(0).(1)", LabelPresenter.FieldItemProperty, FieldItem.IsFixedProperty);
				isFixed.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(LabelPresenter), 1);

				DataTrigger fixedTrigger = new DataTrigger();
				fixedTrigger.Binding = isFixed;
				fixedTrigger.Value = true;
				fixedTrigger.Setters.Add(new Setter(Shape.FillProperty, new DynamicResourceExtension(SystemColors.ControlTextBrushKey), "glyph"));

				ControlTemplate template = new ControlTemplate(typeof(FixedFieldButton));
				template.VisualTree = root;
				template.Triggers.Add(fixedTrigger);
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#endregion //Methods
	}
}
