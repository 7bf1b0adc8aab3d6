/*
 * Base of the settings objects the views expose (grid, card, carousel and tree view settings).
 * Each setting is a dependency property; every change is raised as PropertyChanged so a view can
 * react. Reset clears the values set locally and ShouldSerialize reports whether any is set;
 * derived classes that track a value in a field override both.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class for the settings of a <see cref="ViewBase"/>.
	/// </summary>
	public abstract class ViewSettingsBase : DependencyObjectNotifier
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewSettingsBase"/> class.
		/// </summary>
		protected ViewSettingsBase()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnPropertyChanged

		/// <summary>
		/// Raises PropertyChanged with the name of the dependency property whose value changed.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			this.RaisePropertyChangedEvent(e.Property.Name);
		}

		#endregion //OnPropertyChanged

		#endregion //Base class overrides

		#region Methods

		#region OnControlInitialized

		/// <summary>
		/// Called when the associated <see cref="DataPresenterBase"/> instance has been initialized.
		/// </summary>
		protected internal virtual void OnControlInitialized()
		{
		}

		#endregion //OnControlInitialized

		#region Reset

		/// <summary>
		/// Clears every value set locally on the object, so each property returns its default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Reset()
		{
			// The properties are collected first: clearing a value while enumerating would
			// invalidate the enumerator.
			List<DependencyProperty> properties = new List<DependencyProperty>();
			LocalValueEnumerator enumerator = this.GetLocalValueEnumerator();

			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Property.ReadOnly == false)
					properties.Add(enumerator.Current.Property);
			}

			foreach (DependencyProperty property in properties)
				this.ClearValue(property);
		}

		#endregion //Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any property has a local value (set or bound) and so needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerialize()
		{
			return this.GetLocalValueEnumerator().Count > 0;
		}

		#endregion //ShouldSerialize

		#endregion //Methods
	}
}
