using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Turns platform neutral (CSS like) property values into the values a platform's property takes, as the
	/// property's metadata names them (e.g. <c>(w:Width/DimensionTransform)String</c>).
	/// </summary>
	internal class TypeDescriptionPropretyTransforms
	{
		/// <summary>
		/// Transforms the value of an action for a platform; values without a transform are returned as they are.
		/// </summary>
		public object Transform(TypeDescriptionPlatform platform, object value, DescriptionTreeAction action)
		{
			if (action.PropertyMetadata == null || platform != TypeDescriptionPlatform.WPF || !(value is string))
			{
				return value;
			}

			string s = ((string)value).Trim();
			switch (action.PropertyMetadata.GetPlatformTransform(platform))
			{
				case "FontFamilyTransform":
					return new FontFamily(s);
				case "FontStyleTransform":
					return new FontStyleConverter().ConvertFromInvariantString(s);
				case "FontWeightTransform":
					int weight;
					if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out weight))
					{
						return FontWeight.FromOpenTypeWeight(weight);
					}
					return new FontWeightConverter().ConvertFromInvariantString(s);
				case "DimensionTransform":
					// a percentage has no WPF length: the element is left to size itself (stretch)
					if (s.EndsWith("%"))
					{
						return double.NaN;
					}
					return new LengthConverter().ConvertFromInvariantString(s);
			}
			return value;
		}
	}
}
