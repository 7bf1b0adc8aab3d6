// Stand-in for the vendor's Infragistics core library (outside code): only the members part 005 calls.
using System.ComponentModel;
using System.Windows;

namespace Infragistics
{
	#region PropertyChangeNotifier

	/// <summary>
	/// Base class for objects that raise <see cref="INotifyPropertyChanged.PropertyChanged"/> and want to know whether anyone listens.
	/// </summary>
	public abstract class PropertyChangeNotifier : INotifyPropertyChanged
	{
		private PropertyChangedEventHandler _propertyChanged;

		/// <summary>
		/// Raised when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				bool hadListeners = this.HasListeners;
				_propertyChanged += value;

				if ( !hadListeners && this.HasListeners )
					this.OnHasListenersChanged();
			}
			remove
			{
				bool hadListeners = this.HasListeners;
				_propertyChanged -= value;

				if ( hadListeners && !this.HasListeners )
					this.OnHasListenersChanged();
			}
		}

		/// <summary>
		/// Returns true while at least one handler is attached to <see cref="PropertyChanged"/>.
		/// </summary>
		protected bool HasListeners
		{
			get { return _propertyChanged != null; }
		}

		/// <summary>
		/// Called when the first handler is attached or the last one is removed.
		/// </summary>
		protected virtual void OnHasListenersChanged()
		{
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the property.
		/// </summary>
		protected virtual void OnPropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = _propertyChanged;

			if ( handler != null )
				handler( this, new PropertyChangedEventArgs( propertyName ) );
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the property through <see cref="OnPropertyChanged"/>.
		/// </summary>
		protected void RaisePropertyChangedEvent( string propertyName )
		{
			this.OnPropertyChanged( propertyName );
		}
	}

	#endregion //PropertyChangeNotifier

	#region DependencyObjectNotifier

	/// <summary>
	/// A <see cref="DependencyObject"/> that also raises <see cref="INotifyPropertyChanged.PropertyChanged"/> for its plain properties.
	/// </summary>
	public abstract class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Raised when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the property.
		/// </summary>
		protected virtual void OnPropertyChanged( string propertyName )
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;

			if ( handler != null )
				handler( this, new PropertyChangedEventArgs( propertyName ) );
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the property through <see cref="OnPropertyChanged(string)"/>.
		/// </summary>
		protected void RaisePropertyChangedEvent( string propertyName )
		{
			this.OnPropertyChanged( propertyName );
		}
	}

	#endregion //DependencyObjectNotifier

	#region IComplexFocusableControl

	/// <summary>
	/// Implemented by a control that moves focus between its own parts before Tab leaves it.
	/// </summary>
	public interface IComplexFocusableControl
	{
		/// <summary>
		/// Moves focus to the next (or previous) part within the control; returns false when focus should leave the control.
		/// </summary>
		bool CanTabInternally( bool previous );
	}

	#endregion //IComplexFocusableControl
}
