using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The parsed form of one metadata string, which reads
	/// <c>(platform:Name/Transform,...)KnownType:SpecificExternalType:SpecificType:CollectionElementType</c>,
	/// e.g. <c>(w:Width/DimensionTransform)String</c> or <c>Collection:Column:GridColumnsCollection:Column</c>.
	/// The platform part and the trailing parts are optional; an empty part means none, and a missing
	/// SpecificType is the SpecificExternalType (so <c>Array:string</c> holds strings); an array's missing
	/// CollectionElementType is its SpecificType.
	/// </summary>
	[DontObfuscate]
	public class TypeDescriptionMetadata
	{
		#region Members

		private Dictionary<TypeDescriptionPlatform, string> _platformNames = new Dictionary<TypeDescriptionPlatform, string>();
		private Dictionary<TypeDescriptionPlatform, string> _platformTransforms = new Dictionary<TypeDescriptionPlatform, string>();

		#endregion //Members

		#region Constructor
		/// <summary>
		/// Parses the metadata string of a property.
		/// </summary>
		public TypeDescriptionMetadata(string propertyName, string metadata)
		{
			this.PropertyName = propertyName;

			string rest = metadata.Trim();
			if (rest.StartsWith("("))
			{
				int end = rest.IndexOf(')');
				foreach (string entry in rest.Substring(1, end - 1).Split(','))
				{
					int colon = entry.IndexOf(':');
					TypeDescriptionPlatform platform;
					if (colon < 0 || !TryGetPlatform(entry.Substring(0, colon).Trim(), out platform))
					{
						continue;
					}

					string name = entry.Substring(colon + 1).Trim();
					int slash = name.IndexOf('/');
					if (slash >= 0)
					{
						_platformTransforms[platform] = name.Substring(slash + 1);
						name = name.Substring(0, slash);
					}
					_platformNames[platform] = name;
				}
				rest = rest.Substring(end + 1);
			}

			string[] parts = rest.Split(':');
			TypeDescriptionWellKnownType knownType;
			if (!Enum.TryParse(parts[0].Trim(), true, out knownType))
			{
				knownType = TypeDescriptionWellKnownType.Unknown;
			}
			this.KnownType = knownType;
			this.SpecificExternalType = GetPart(parts, 1);
			this.SpecificType = GetPart(parts, 2) ?? this.SpecificExternalType;
			this.CollectionElementType = GetPart(parts, 3) ?? (knownType == TypeDescriptionWellKnownType.Array ? this.SpecificType : null);
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the name of the described property.
		/// </summary>
		public string PropertyName { get; private set; }

		/// <summary>
		/// Gets the kind of value the property holds.
		/// </summary>
		public TypeDescriptionWellKnownType KnownType { get; private set; }

		/// <summary>
		/// Gets the type of the value as written in a description (e.g. int, string, or the described type's name).
		/// </summary>
		public string SpecificExternalType { get; private set; }

		/// <summary>
		/// Gets the type of the value on the platform (e.g. an enum or collection type); if the metadata names none, the SpecificExternalType.
		/// </summary>
		public string SpecificType { get; private set; }

		/// <summary>
		/// Gets the element type of a collection or an array.
		/// </summary>
		public string CollectionElementType { get; private set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Gets the name of the property on a platform: the name the metadata gives for it, else the property name.
		/// </summary>
		public string GetPlatformName(TypeDescriptionPlatform platform)
		{
			if (_platformNames.ContainsKey(platform))
			{
				return _platformNames[platform];
			}
			if (ShouldCamelize(platform))
			{
				return Camelize(this.PropertyName);
			}
			return this.PropertyName;
		}

		/// <summary>
		/// Gets the name of the transform the metadata gives for a platform, or null.
		/// </summary>
		public string GetPlatformTransform(TypeDescriptionPlatform platform)
		{
			if (_platformTransforms.ContainsKey(platform))
			{
				return _platformTransforms[platform];
			}
			return null;
		}

		/// <summary>
		/// Gets whether property names are camel cased on a platform.
		/// </summary>
		public static bool ShouldCamelize(TypeDescriptionPlatform platform)
		{
			return platform == TypeDescriptionPlatform.Web;
		}

		/// <summary>
		/// Lower cases the first letter of a name.
		/// </summary>
		public static string Camelize(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return name;
			}
			return name.Substring(0, 1).ToLowerInvariant() + name.Substring(1);
		}

		private static string GetPart(string[] parts, int index)
		{
			if (index >= parts.Length || parts[index].Trim().Length == 0)
			{
				return null;
			}
			return parts[index].Trim();
		}

		private static bool TryGetPlatform(string key, out TypeDescriptionPlatform platform)
		{
			switch (key)
			{
				case "w":
					platform = TypeDescriptionPlatform.WPF;
					return true;
				case "wf":
					platform = TypeDescriptionPlatform.WindowsForms;
					return true;
				case "web":
					platform = TypeDescriptionPlatform.Web;
					return true;
			}
			platform = TypeDescriptionPlatform.WPF;
			return false;
		}

		#endregion //Methods
	}
}
