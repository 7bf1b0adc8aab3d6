using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The render side of the context: resolving described type names to the platform's (WPF) types and making
	/// objects of them. A name resolves to a type only if an assembly holding it is loaded; the control libraries
	/// (charts, grids, maps, gauges) are not part of this library, so without them their names resolve to null.
	/// </summary>
	public partial class TypeDescriptionContext
	{
		#region Members

		private Dictionary<string, Type> _objectTypes = new Dictionary<string, Type>();

		#endregion //Members

		#region Constructor
		/// <summary>
		/// Creates a context that renders through an adapter on a platform.
		/// </summary>
		internal TypeDescriptionContext(IComponentRendererAdapter adapter, TypeDescriptionPlatform platform)
			: this()
		{
			this.Adapter = adapter;
			this.Platform = platform;
		}
		#endregion //Constructor

		#region Properties

		internal IComponentRendererAdapter Adapter { get; private set; }

		internal TypeDescriptionPlatform Platform { get; private set; }

		#endregion //Properties

		#region Render

		/// <summary>
		/// Makes an object of a described type for a container: an instance of its platform type, the default
		/// value of an enum, or null if the type is not loaded or cannot be made.
		/// </summary>
		public object CreateObject(string type, Panel container)
		{
			Type t = this.GetObjectType(type);
			if (t == null || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters)
			{
				return null;
			}
			if (!t.IsValueType && t.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}
			return Activator.CreateInstance(t);
		}

		/// <summary>
		/// Gets the platform type of a described type name: a primitive type, the type the type's metadata
		/// names (_qualifiedName), a full type name, or a loaded public type of that name (Infragistics namespaces
		/// first, then WPF's). Gives null if none is loaded.
		/// </summary>
		public Type GetObjectType(string type)
		{
			if (type == null)
			{
				return null;
			}
			Type t;
			if (_objectTypes.TryGetValue(type, out t))
			{
				return t;
			}

			t = GetPrimitiveType(type);
			if (t == null)
			{
				TypeDescriptionMetadata qualifiedName = this.GetMetadata(type, "_qualifiedName");
				string name = qualifiedName != null && qualifiedName.SpecificExternalType != null ? qualifiedName.SpecificExternalType : type;
				t = FindLoadedType(name);
			}
			if (t != null)
			{
				_objectTypes[type] = t;
			}
			return t;
		}

		/// <summary>
		/// Gets the enum value a string names (ignoring case), or the string itself if the type is no loaded enum.
		/// </summary>
		public object CoerceToEnum(string type, string value)
		{
			Type t = this.GetObjectType(type);
			if (t == null || !t.IsEnum)
			{
				return value;
			}
			return Enum.Parse(t, value, true);
		}

		/// <summary>
		/// Makes a colour collection of colours: the loaded ColorCollection type if there is one, else an array.
		/// </summary>
		public object CreateColorCollection(object[] colors)
		{
			return CreateCollection("ColorCollection", typeof(Color), colors);
		}

		/// <summary>
		/// Makes a brush collection of brushes: the loaded BrushCollection type if there is one, else an array.
		/// </summary>
		public object CreateBrushCollection(object[] brushes)
		{
			return CreateCollection("BrushCollection", typeof(Brush), brushes);
		}

		private object CreateCollection(string collectionType, Type elementType, object[] items)
		{
			Type t = this.GetObjectType(collectionType);
			IList list;
			if (t != null && typeof(IList).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				list = (IList)Activator.CreateInstance(t);
				foreach (object item in items)
				{
					list.Add(item);
				}
				return list;
			}

			list = Array.CreateInstance(elementType, items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				list[i] = items[i];
			}
			return list;
		}

		private static Type GetPrimitiveType(string type)
		{
			switch (type)
			{
				case "int":
				case "Int32":
					return typeof(int);
				case "short":
				case "Int16":
					return typeof(short);
				case "long":
				case "Int64":
					return typeof(long);
				case "double":
				case "Double":
					return typeof(double);
				case "float":
				case "Float":
				case "single":
				case "Single":
					return typeof(float);
				case "decimal":
				case "Decimal":
					return typeof(decimal);
				case "byte":
					return typeof(byte);
				case "bool":
					return typeof(bool);
				case "DateTime":
					return typeof(DateTime);
				case "string":
				case "String":
					return typeof(string);
				case "object":
					return typeof(object);
			}
			return null;
		}

		private static Type FindLoadedType(string name)
		{
			bool fullName = name.Contains(".");
			Type wpfType = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
				{
					continue;
				}
				if (fullName)
				{
					Type t = assembly.GetType(name);
					if (t != null)
					{
						return t;
					}
					continue;
				}

				Type[] types;
				try
				{
					types = assembly.GetExportedTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (Type t in types)
				{
					if (t.Name != name || t.Namespace == null)
					{
						continue;
					}
					if (t.Namespace.StartsWith("Infragistics.") && t.Namespace != typeof(Description).Namespace)
					{
						return t;
					}
					if (wpfType == null && t.Namespace.StartsWith("System.Windows"))
					{
						wpfType = t;
					}
				}
			}
			return wpfType;
		}

		#endregion //Render
	}
}
