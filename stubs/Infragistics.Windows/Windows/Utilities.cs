// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows (outside code): only the members part 005 calls.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Infragistics.Windows
{
	#region PanelNavigationDirection

	/// <summary>
	/// The direction of a keyboard navigation within a panel.
	/// </summary>
	public enum PanelNavigationDirection
	{
		/// <summary>The item above.</summary>
		Above,
		/// <summary>The item below.</summary>
		Below,
		/// <summary>Down.</summary>
		Down,
		/// <summary>The item to the left.</summary>
		Left,
		/// <summary>The next item.</summary>
		Next,
		/// <summary>The next sibling.</summary>
		NextSibling,
		/// <summary>The previous item.</summary>
		Previous,
		/// <summary>The previous sibling.</summary>
		PreviousSibling,
		/// <summary>The item to the right.</summary>
		Right,
		/// <summary>Up.</summary>
		Up,
	}

	#endregion //PanelNavigationDirection

	/// <summary>
	/// Helpers for element trees, bindings, styles and messages.
	/// </summary>
	public static class Utilities
	{
		#region DependencyObjectSearchCallback

		/// <summary>
		/// Decides whether an element found by a tree search is the one wanted.
		/// </summary>
		public delegate bool DependencyObjectSearchCallback<T>( T item );

		#endregion //DependencyObjectSearchCallback

		#region IsHiddenElementForMeasuring

		/// <summary>
		/// Marks an element that is created only to be measured and is never shown.
		/// </summary>
		public static readonly DependencyProperty IsHiddenElementForMeasuringProperty = DependencyProperty.RegisterAttached(
			"IsHiddenElementForMeasuring", typeof( bool ), typeof( Utilities ), new FrameworkPropertyMetadata( KnownBoxes.FalseBox ) );

		/// <summary>
		/// Sets <see cref="IsHiddenElementForMeasuringProperty"/> on the element.
		/// </summary>
		public static void SetIsHiddenElementForMeasuring( DependencyObject element, bool value )
		{
			element.SetValue( IsHiddenElementForMeasuringProperty, KnownBoxes.FromValue( value ) );
		}

		#endregion //IsHiddenElementForMeasuring

		#region Bindings

		/// <summary>
		/// Returns a binding to the dependency property of the source.
		/// </summary>
		public static Binding CreateBindingObject( DependencyProperty sourceProperty, BindingMode mode, object source )
		{
			Binding binding = new Binding();
			binding.Path = new PropertyPath( sourceProperty );
			binding.Mode = mode;
			binding.Source = source;
			return binding;
		}

		/// <summary>
		/// Returns a binding to the property path of the source (an empty path binds to the source itself).
		/// </summary>
		public static Binding CreateBindingObject( string path, BindingMode mode, object source )
		{
			Binding binding = new Binding( path );
			binding.Mode = mode;
			binding.Source = source;
			return binding;
		}

		#endregion //Bindings

		#region Tree walking

		/// <summary>
		/// Returns the parent of the element: the visual parent, or the logical parent when the element is not a visual,
		/// or when it has no visual parent and <paramref name="allowLogicalParent"/> is true.
		/// </summary>
		public static DependencyObject GetParent( DependencyObject element, bool allowLogicalParent = true )
		{
			if ( element == null )
				return null;

			if ( !( element is Visual || element is Visual3D ) )
				return LogicalTreeHelper.GetParent( element );

			DependencyObject parent = VisualTreeHelper.GetParent( element );

			if ( parent == null && allowLogicalParent )
				parent = LogicalTreeHelper.GetParent( element );

			return parent;
		}

		/// <summary>
		/// Returns the nearest ancestor of the specified type (or a derived type when <paramref name="allowSubclass"/>),
		/// or null when <paramref name="stopAtVisual"/> or an element of <paramref name="stopAtType"/> is reached first.
		/// </summary>
		public static DependencyObject GetAncestorFromType( DependencyObject descendant, Type type, bool allowSubclass,
			DependencyObject stopAtVisual = null, Type stopAtType = null )
		{
			for ( DependencyObject d = GetParent( descendant ); d != null; d = GetParent( d ) )
			{
				if ( d == stopAtVisual )
					return null;

				if ( IsOfType( d, type, allowSubclass ) )
					return d;

				if ( stopAtType != null && stopAtType.IsInstanceOfType( d ) )
					return null;
			}

			return null;
		}

		/// <summary>
		/// Returns the value of the property on the nearest ancestor where it has a value, stopping at
		/// <paramref name="stopAt"/>; null if none has.
		/// </summary>
		public static object GetAncestorPropertyValue( Visual descendant, DependencyProperty property, DependencyObject stopAt )
		{
			for ( DependencyObject d = GetParent( descendant ); d != null && d != stopAt; d = GetParent( d ) )
			{
				if ( DependencyPropertyHelper.GetValueSource( d, property ).BaseValueSource != BaseValueSource.Default )
					return d.GetValue( property );
			}

			return null;
		}

		/// <summary>
		/// Returns the first visual descendant (depth first) with the specified name, or null.
		/// </summary>
		public static FrameworkElement GetDescendantFromName( DependencyObject root, string name )
		{
			return FindDescendant( root, d => d is FrameworkElement && ( (FrameworkElement)d ).Name == name, null ) as FrameworkElement;
		}

		/// <summary>
		/// Returns the first visual descendant (depth first) of the specified type (or a derived type when
		/// <paramref name="allowSubclass"/>), or null.
		/// </summary>
		public static DependencyObject GetDescendantFromType( DependencyObject root, Type type, bool allowSubclass )
		{
			return FindDescendant( root, d => IsOfType( d, type, allowSubclass ), null );
		}

		/// <summary>
		/// Returns the first visual descendant (depth first) of type T that the callback accepts, without looking
		/// into elements of the types to ignore.
		/// </summary>
		public static T GetDescendantFromType<T>( DependencyObject root, bool allowSubclass,
			DependencyObjectSearchCallback<T> callback, params Type[] typesToIgnore ) where T : DependencyObject
		{
			return (T)FindDescendant( root,
				d => IsOfType( d, typeof( T ), allowSubclass ) && ( callback == null || callback( (T)d ) ),
				typesToIgnore );
		}

		/// <summary>
		/// Returns the panel hosting the items of an items control that contains the item, or null.
		/// </summary>
		public static Panel GetItemsHostFromItem( Visual item )
		{
			for ( DependencyObject d = VisualTreeHelper.GetParent( item ); d != null; d = GetParent( d, false ) )
			{
				Panel panel = d as Panel;
				if ( panel != null && panel.IsItemsHost )
					return panel;
			}

			return null;
		}

		/// <summary>
		/// Invalidates the measure of the element and of its ancestors up to and including <paramref name="stopAt"/>.
		/// </summary>
		public static void InvalidateMeasure( UIElement element, DependencyObject stopAt )
		{
			for ( DependencyObject d = element; d != null; d = GetParent( d, false ) )
			{
				UIElement uie = d as UIElement;
				if ( uie != null )
					uie.InvalidateMeasure();

				if ( d == stopAt )
					break;
			}
		}

		/// <summary>
		/// Returns whether <paramref name="descendant"/> is within <paramref name="ancestor"/> (or is it); logical parents
		/// are followed where a visual has none when <paramref name="allowLogicalParent"/> is true.
		/// </summary>
		public static bool IsDescendantOf( DependencyObject ancestor, DependencyObject descendant, bool allowLogicalParent = false )
		{
			for ( DependencyObject d = descendant; d != null; d = GetParent( d, allowLogicalParent ) )
			{
				if ( d == ancestor )
					return true;
			}

			return false;
		}

		private static DependencyObject FindDescendant( DependencyObject root, Predicate<DependencyObject> match, Type[] typesToIgnore )
		{
			if ( !( root is Visual || root is Visual3D ) )
				return null;

			int count = VisualTreeHelper.GetChildrenCount( root );

			for ( int i = 0; i < count; i++ )
			{
				DependencyObject child = VisualTreeHelper.GetChild( root, i );

				if ( match( child ) )
					return child;

				if ( typesToIgnore != null && Array.Exists( typesToIgnore, t => t.IsInstanceOfType( child ) ) )
					continue;

				DependencyObject found = FindDescendant( child, match, typesToIgnore );
				if ( found != null )
					return found;
			}

			return null;
		}

		private static bool IsOfType( DependencyObject d, Type type, bool allowSubclass )
		{
			return allowSubclass ? type.IsInstanceOfType( d ) : d.GetType() == type;
		}

		#endregion //Tree walking

		#region Styles

		/// <summary>
		/// Returns the value a setter of the style (or, when <paramref name="searchBasedOn"/>, of its BasedOn styles)
		/// assigns to the property; trigger setters are not searched (the callers pass false). Null if none does.
		/// </summary>
		public static object GetPropertyValueFromStyle( Style style, DependencyProperty property, bool searchBasedOn, bool includeTriggers )
		{
			object value;
			return FindSetterValue( style, property, searchBasedOn, out value ) ? value : null;
		}

		/// <summary>
		/// Copies the value the style assigns to <paramref name="sourceProperty"/> into <paramref name="targetProperty"/> of
		/// the target (bindings and dynamic resource references stay live); returns false if the style assigns none.
		/// </summary>
		public static bool SetPropertyFromStyle( FrameworkElement target, DependencyProperty targetProperty, Style style,
			DependencyProperty sourceProperty, bool searchBasedOn )
		{
			object value;
			if ( !FindSetterValue( style, sourceProperty, searchBasedOn, out value ) )
				return false;

			BindingBase binding = value as BindingBase;
			DynamicResourceExtension resource = value as DynamicResourceExtension;

			if ( binding != null )
				BindingOperations.SetBinding( target, targetProperty, binding );
			else if ( resource != null )
				target.SetResourceReference( targetProperty, resource.ResourceKey );
			else
				target.SetValue( targetProperty, value );

			return true;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentException"/> if the style targets a type the specified type is not derived from.
		/// </summary>
		public static void ValidateTargetTypeOfStyle( Style style, Type type, string propertyName )
		{
			if ( style != null && style.TargetType != null && !style.TargetType.IsAssignableFrom( type ) )
				throw new ArgumentException( string.Format( "The TargetType of the style ({0}) is not compatible with {1}.", style.TargetType.Name, type.Name ), propertyName );
		}

		private static bool FindSetterValue( Style style, DependencyProperty property, bool searchBasedOn, out object value )
		{
			for ( ; style != null; style = searchBasedOn ? style.BasedOn : null )
			{
				foreach ( SetterBase setterBase in style.Setters )
				{
					Setter setter = setterBase as Setter;
					if ( setter != null && setter.Property == property && setter.TargetName == null )
					{
						value = setter.Value;
						return true;
					}
				}
			}

			value = null;
			return false;
		}

		#endregion //Styles

		#region Other

		/// <summary>
		/// Reports a failed assertion in debug builds.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void DebugFail( string message )
		{
			Debug.Fail( message );
		}

		/// <summary>
		/// Returns the matrix that transforms logical units to device pixels (<paramref name="toDevice"/>) or back for
		/// the visual's presentation source; identity when it has none.
		/// </summary>
		public static Matrix GetDeviceMatrix( bool toDevice, Visual visual )
		{
			PresentationSource source = visual != null ? PresentationSource.FromVisual( visual ) : null;

			if ( source == null || source.CompositionTarget == null )
				return Matrix.Identity;

			return toDevice ? source.CompositionTarget.TransformToDevice : source.CompositionTarget.TransformFromDevice;
		}

		/// <summary>
		/// Returns the number of lines in the text (0 for null or empty text).
		/// </summary>
		public static int GetLineCount( string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				return 0;

			return text.Replace( "\r\n", "\n" ).Split( '\n', '\r' ).Length;
		}

		/// <summary>
		/// Returns a specific (non-neutral) culture: of <paramref name="culture"/>, or of the element's language when it is null.
		/// </summary>
		public static CultureInfo GetNonNeutralCulture( FrameworkElement element, CultureInfo culture = null )
		{
			if ( culture == null )
			{
				try
				{
					culture = element.Language.GetSpecificCulture();
				}
				catch ( InvalidOperationException )
				{
					culture = CultureInfo.CurrentCulture;
				}
			}

			if ( culture.IsNeutralCulture )
			{
				try
				{
					culture = CultureInfo.CreateSpecificCulture( culture.Name );
				}
				catch ( ArgumentException )
				{
					culture = CultureInfo.InvariantCulture;
				}
			}

			return culture;
		}

		/// <summary>
		/// Returns whether the type is one of the built-in numeric types (an enum is not, though its type code is that of
		/// its underlying type).
		/// </summary>
		public static bool IsNumericType( Type type )
		{
			if ( type == null || type.IsEnum )
				return false;

			switch ( Type.GetTypeCode( type ) )
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns whether the property has a local value other than its default, i.e. whether it should be serialized.
		/// </summary>
		public static bool ShouldSerialize( DependencyProperty property, DependencyObject d )
		{
			object value = d.ReadLocalValue( property );
			return value != DependencyProperty.UnsetValue && !Equals( value, property.GetMetadata( d ).DefaultValue );
		}

		/// <summary>
		/// Shows a message box owned by the window containing <paramref name="owner"/> (if any).
		/// </summary>
		public static MessageBoxResult ShowMessageBox( DependencyObject owner, string message, string caption,
			MessageBoxButton button, MessageBoxImage image )
		{
			Window window = owner != null ? Window.GetWindow( owner ) : null;

			return window != null
				? MessageBox.Show( window, message, caption, button, image )
				: MessageBox.Show( message, caption, button, image );
		}

		#endregion //Other
	}
}
