// Stand-in for the vendor's Infragistics.Shared library (outside code): only the members part 005 calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	#region ResourceCustomizer

	/// <summary>
	/// Holds strings that replace resource strings of the same name.
	/// </summary>
	public class ResourceCustomizer
	{
		private readonly Dictionary<string, string> _customizedStrings = new Dictionary<string, string>();

		/// <summary>
		/// Raised when a customized string is set or removed.
		/// </summary>
		public event EventHandler ResourceCustomizationChanged;

		/// <summary>
		/// Returns the customized string for the name, or null when it is not customized.
		/// </summary>
		public string GetCustomizedString( string name )
		{
			string value;
			return name != null && _customizedStrings.TryGetValue( name, out value ) ? value : null;
		}

		/// <summary>
		/// Sets the string used in place of the resource string; null removes the customization.
		/// </summary>
		public void SetCustomizedString( string name, string value )
		{
			CoreUtilities.ValidateNotNull( name, "name" );

			if ( value == null )
				_customizedStrings.Remove( name );
			else
				_customizedStrings[name] = value;

			EventHandler handler = this.ResourceCustomizationChanged;
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}
	}

	#endregion //ResourceCustomizer

	#region DynamicResourceString

	/// <summary>
	/// A resource string, formatted with its arguments, whose <see cref="Value"/> follows changes made through the customizer.
	/// </summary>
	public abstract class DynamicResourceString : INotifyPropertyChanged
	{
		#region Member Variables

		private readonly CultureInfo _culture;
		private readonly string _resourceName;
		private readonly object[] _args;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the string for the resource name; <paramref name="customizer"/> may be null.
		/// </summary>
		protected DynamicResourceString( ResourceCustomizer customizer, CultureInfo culture, string resourceName, object[] args )
		{
			CoreUtilities.ValidateNotNull( resourceName, "resourceName" );

			_culture = culture;
			_resourceName = resourceName;
			_args = args;

			if ( customizer != null )
				customizer.ResourceCustomizationChanged += this.OnResourceCustomizationChanged;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the current text, formatted with the arguments.
		/// </summary>
		public string Value
		{
			get
			{
				string text = this.GetStringFromResource( _resourceName, _culture ) ?? string.Empty;

				if ( _args != null && _args.Length > 0 )
					text = string.Format( _culture, text, _args );

				return text;
			}
		}

		#endregion //Properties

		#region Events

		/// <summary>
		/// Raised for <see cref="Value"/> when the customized strings change.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion //Events

		#region Methods

		/// <summary>
		/// Returns the unformatted text for the resource name.
		/// </summary>
		protected abstract string GetStringFromResource( string resourceName, CultureInfo culture );

		private void OnResourceCustomizationChanged( object sender, EventArgs e )
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if ( handler != null )
				handler( this, new PropertyChangedEventArgs( "Value" ) );
		}

		#endregion //Methods

		#region ID class

		/// <summary>
		/// Identifies a dynamic string by culture, resource name and arguments, e.g. as a cache key.
		/// </summary>
		public sealed class ID : IEquatable<ID>
		{
			private readonly CultureInfo _culture;
			private readonly string _name;
			private readonly object[] _args;

			/// <summary>
			/// Creates the identifier.
			/// </summary>
			public ID( CultureInfo culture, string name, object[] args )
			{
				_culture = culture;
				_name = name;
				_args = args;
			}

			/// <summary>
			/// Returns whether both identify the same culture, name and arguments.
			/// </summary>
			public bool Equals( ID other )
			{
				if ( other == null || !Equals( _culture, other._culture ) || _name != other._name )
					return false;

				int count = _args == null ? 0 : _args.Length;
				if ( count != ( other._args == null ? 0 : other._args.Length ) )
					return false;

				for ( int i = 0; i < count; i++ )
				{
					if ( !Equals( _args[i], other._args[i] ) )
						return false;
				}

				return true;
			}

			/// <summary>
			/// Returns whether the object is an equal <see cref="ID"/>.
			/// </summary>
			public override bool Equals( object obj )
			{
				return this.Equals( obj as ID );
			}

			/// <summary>
			/// Returns a hash of the culture, name and arguments.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = ( _name ?? string.Empty ).GetHashCode() ^ ( _culture == null ? 0 : _culture.GetHashCode() );

				if ( _args != null )
				{
					foreach ( object arg in _args )
						hash = hash * 31 + ( arg == null ? 0 : arg.GetHashCode() );
				}

				return hash;
			}
		}

		#endregion //ID class
	}

	#endregion //DynamicResourceString
}
