// Stand-in for the vendor's Infragistics.Windows.Themes library (outside code): only the members part 005 calls.
// No theme resources ship with the stand-in: the generic dictionaries start empty and no named theme is
// registered, so the controls fall back to their own defaults.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace Infragistics.Windows.Themes
{
	#region ThemeManager

	/// <summary>
	/// The Theme property of the controls and the resource groupings each control type uses.
	/// </summary>
	public static class ThemeManager
	{
		private static readonly Dictionary<Type, string[]> _groupings = new Dictionary<Type, string[]>();

		/// <summary>
		/// Identifies the Theme attached property: the name of the theme an element uses.
		/// </summary>
		public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached("Theme",
			typeof(string), typeof(ThemeManager), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the ThemeChanged routed event.
		/// </summary>
		public static readonly RoutedEvent ThemeChangedEvent = EventManager.RegisterRoutedEvent("ThemeChanged",
			RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(ThemeManager));

		/// <summary>
		/// Records the resource groupings (Primitives, Editors, ...) the control type draws on.
		/// </summary>
		public static void RegisterGroupings(Type controlType, string[] groupings)
		{
			CoreUtilities.ValidateNotNull(controlType, "controlType");

			lock (_groupings)
				_groupings[controlType] = groupings ?? new string[0];
		}

		/// <summary>
		/// Returns the resources of the theme for the grouping, or null when no such theme is
		/// registered (the stand-in registers none).
		/// </summary>
		public static ResourceDictionary GetResourceSet(string theme, string grouping)
		{
			return null;
		}
	}

	#endregion //ThemeManager

	#region Generic resource dictionaries

	/// <summary>
	/// The default (generic) resources of the data presenter, keyed by element type.
	/// </summary>
	public class DataPresenterGeneric : ResourceDictionary
	{
		/// <summary>The one instance.</summary>
		public static readonly DataPresenterGeneric Instance = new DataPresenterGeneric();

		/// <summary>
		/// Names the data presenter's resource grouping.
		/// </summary>
		public class Locator
		{
			/// <summary>"DataPresenter".</summary>
			public string Grouping
			{
				get { return "DataPresenter"; }
			}
		}
	}

	/// <summary>
	/// The default (generic) resources of the editors, keyed by element type.
	/// </summary>
	public class EditorsGeneric : ResourceDictionary
	{
		/// <summary>The one instance.</summary>
		public static readonly EditorsGeneric Instance = new EditorsGeneric();

		/// <summary>
		/// Names the editors' resource grouping.
		/// </summary>
		public class Locator
		{
			/// <summary>"Editors".</summary>
			public string Grouping
			{
				get { return "Editors"; }
			}
		}
	}

	/// <summary>
	/// The default (generic) resources of the primitives, keyed by element type.
	/// </summary>
	public class PrimitivesGeneric : ResourceDictionary
	{
		/// <summary>The one instance.</summary>
		public static readonly PrimitivesGeneric Instance = new PrimitivesGeneric();

		/// <summary>
		/// Names the primitives' resource grouping.
		/// </summary>
		public class Locator
		{
			/// <summary>"Primitives".</summary>
			public string Grouping
			{
				get { return "Primitives"; }
			}
		}
	}

	#endregion //Generic resource dictionaries

	#region Resource sets

	/// <summary>
	/// The data presenter's resources located by TLocator: its grouping and its element styles.
	/// </summary>
	public static class DataPresenterResourceSet<TLocator> where TLocator : new()
	{
		/// <summary>The locator naming the grouping.</summary>
		public static readonly TLocator Location = new TLocator();

		/// <summary>The default style of DataRecordPresenter, or null.</summary>
		public static Style DataRecordPresenter
		{
			get { return GetStyle("DataRecordPresenter"); }
		}

		/// <summary>The default style of ExpandableFieldRecordPresenter, or null.</summary>
		public static Style ExpandableFieldRecordPresenter
		{
			get { return GetStyle("ExpandableFieldRecordPresenter"); }
		}

		/// <summary>The default style of GroupByRecordPresenter, or null.</summary>
		public static Style GroupByRecordPresenter
		{
			get { return GetStyle("GroupByRecordPresenter"); }
		}

		/// <summary>
		/// The generic style keyed by the element type of that name.
		/// </summary>
		private static Style GetStyle(string typeName)
		{
			foreach (object key in DataPresenterGeneric.Instance.Keys)
			{
				Type type = key as Type;

				if (type != null && type.Name == typeName)
					return DataPresenterGeneric.Instance[key] as Style;
			}

			return null;
		}
	}

	/// <summary>
	/// The editors' resources located by TLocator.
	/// </summary>
	public static class EditorsResourceSet<TLocator> where TLocator : new()
	{
		/// <summary>The locator naming the grouping.</summary>
		public static readonly TLocator Location = new TLocator();
	}

	/// <summary>
	/// The primitives' resources located by TLocator.
	/// </summary>
	public static class PrimitivesResourceSet<TLocator> where TLocator : new()
	{
		/// <summary>The locator naming the grouping.</summary>
		public static readonly TLocator Location = new TLocator();
	}

	#endregion //Resource sets

	#region StaticPropertyResourceKey

	/// <summary>
	/// A resource key made of a type and the name of its static property holding the key.
	/// </summary>
	public class StaticPropertyResourceKey : ResourceKey
	{
		private readonly Type _type;
		private readonly string _propertyName;

		/// <summary>
		/// Creates the key.
		/// </summary>
		public StaticPropertyResourceKey(Type type, string propertyName)
		{
			CoreUtilities.ValidateNotNull(type, "type");

			_type = type;
			_propertyName = propertyName;
		}

		/// <summary>The type's assembly.</summary>
		public override Assembly Assembly
		{
			get { return _type.Assembly; }
		}

		/// <summary>Equal to a key of the same type and name.</summary>
		public override bool Equals(object obj)
		{
			StaticPropertyResourceKey other = obj as StaticPropertyResourceKey;

			return other != null && other._type == _type && other._propertyName == _propertyName;
		}

		/// <summary>Hash of the type and name.</summary>
		public override int GetHashCode()
		{
			return _type.GetHashCode() ^ (_propertyName == null ? 0 : _propertyName.GetHashCode());
		}
	}

	#endregion //StaticPropertyResourceKey

	#region DependencyPropertyUtilities

	/// <summary>
	/// Registers dependency properties with framework metadata.
	/// </summary>
	public static class DependencyPropertyUtilities
	{
		/// <summary>Metadata with a change callback and no default.</summary>
		public static PropertyMetadata CreateMetadata(PropertyChangedCallback propertyChangedCallback)
		{
			return new FrameworkPropertyMetadata(propertyChangedCallback);
		}

		/// <summary>Metadata with a default value.</summary>
		public static PropertyMetadata CreateMetadata(object defaultValue)
		{
			return new FrameworkPropertyMetadata(defaultValue);
		}

		/// <summary>Metadata with a default value and a change callback.</summary>
		public static PropertyMetadata CreateMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
		{
			return new FrameworkPropertyMetadata(defaultValue, propertyChangedCallback);
		}

		/// <summary>Registers the dependency property.</summary>
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			return DependencyProperty.Register(name, propertyType, ownerType, metadata);
		}
	}

	#endregion //DependencyPropertyUtilities

	#region ScrollingMode

	/// <summary>
	/// How a control scrolls while the scroll thumb is dragged.
	/// </summary>
	public enum ScrollingMode
	{
		/// <summary>The content moves when the thumb is released; a tip shows where it will be.</summary>
		DeferredWithScrollTips
	}

	#endregion //ScrollingMode
}

namespace Infragistics.Windows.Themes.Internal
{
	/// <summary>
	/// Converts a theme name (a string).
	/// </summary>
	public class DataPresenterThemeTypeConverter : StringConverter
	{
	}
}
