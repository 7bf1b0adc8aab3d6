/*
 * Turns a CSS colour string into a WPF Color. A leading "#" goes to hex parsing, a "name(args)"
 * form goes to the rgb or hsl branch, and "transparent" is matched by name. Anything else is
 * handed to WPF's ColorConverter. Numbers are parsed with the invariant culture, clamped to 0..255
 * and rounded, and StringToBrush wraps the result in a solid brush.
 */
using System;
using System.Globalization;
using System.Windows.Media;

namespace Infragistics
{
	/// <summary>
	/// Turns CSS colour strings (#rgb, #rgba, #rrggbb, #rrggbbaa, rgb(), rgba(), hsl(), hsla(), colour names,
	/// transparent) into WPF colours and brushes.
	/// </summary>
	public static class CSSColorUtil
	{
		/// <summary>
		/// Parses a CSS colour string.
		/// </summary>
		public static Color StringToColor(string value)
		{
			string s = value.Trim();
			if (s.StartsWith("#"))
			{
				return HexToColor(s.Substring(1));
			}

			int open = s.IndexOf('(');
			if (open > 0 && s.EndsWith(")"))
			{
				string function = s.Substring(0, open).Trim().ToLowerInvariant();
				// Drops the name and both parentheses, and turns "/" into a comma. So "rgb(255 0 0
				// / 50%)" yields "255", "0", "0", "50%", and both comma and space syntax split
				// alike.
				string[] args = s.Substring(open + 1, s.Length - open - 2).Replace("/", ",").Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// A fourth argument is alpha; without one the colour is opaque.
				byte alpha = args.Length > 3 ? ToAlpha(args[3]) : (byte)255;
				switch (function)
				{
					case "rgb":
					case "rgba":
						return Color.FromArgb(alpha, ToChannel(args[0]), ToChannel(args[1]), ToChannel(args[2]));
					case "hsl":
					case "hsla":
						// An optional "deg" suffix on the hue is removed. Saturation and lightness
						// become fractions 0..1.
						return HslToColor(alpha, ParseNumber(args[0].Replace("deg", "")), ToFraction(args[1]), ToFraction(args[2]));
				}
				throw new FormatException("Unknown CSS colour function: " + value);
			}

			if (string.Equals(s, "transparent", StringComparison.OrdinalIgnoreCase))
			{
				return Colors.Transparent;
			}
			// the CSS colour names are WPF's known colour names
			return (Color)ColorConverter.ConvertFromString(s);
		}

		/// <summary>
		/// Parses a CSS colour string into a solid brush.
		/// </summary>
		public static Brush StringToBrush(string value)
		{
			return new SolidColorBrush(StringToColor(value));
		}

		private static Color HexToColor(string hex)
		{
			if (hex.Length == 3 || hex.Length == 4)
			{
				string longHex = "";
				foreach (char c in hex)
				{
					// Doubles each digit, so "f0a" becomes "ff00aa"; a fourth digit becomes the
					// alpha pair.
					longHex += new string(c, 2);
				}
				hex = longHex;
			}
			if (hex.Length != 6 && hex.Length != 8)
			{
				throw new FormatException("Bad CSS hex colour: #" + hex);
			}
			byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			byte a = hex.Length == 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) : (byte)255;
			return Color.FromArgb(a, r, g, b);
		}

		private static Color HslToColor(byte alpha, double hue, double saturation, double lightness)
		{
			// Wraps negative hues into 0..360 (for example -120 becomes 240), then splits the
			// circle into six 60-degree sectors.
			double h = ((hue % 360) + 360) % 360 / 60.0;
			double chroma = (1 - Math.Abs(2 * lightness - 1)) * saturation;
			double x = chroma * (1 - Math.Abs(h % 2 - 1));
			double r = 0, g = 0, b = 0;
			if (h < 1) { r = chroma; g = x; }
			else if (h < 2) { r = x; g = chroma; }
			else if (h < 3) { g = chroma; b = x; }
			else if (h < 4) { g = x; b = chroma; }
			else if (h < 5) { r = x; b = chroma; }
			else { r = chroma; b = x; }
			double m = lightness - chroma / 2;
			// For hsl(120, 100%, 50%): h=2, chroma=1, x=0, so g=1 and m=0, which gives (0,255,0).
			return Color.FromArgb(alpha, ToByte((r + m) * 255), ToByte((g + m) * 255), ToByte((b + m) * 255));
		}

		private static byte ToChannel(string arg)
		{
			if (arg.EndsWith("%"))
			{
				return ToByte(ToFraction(arg) * 255);
			}
			return ToByte(ParseNumber(arg));
		}

		private static byte ToAlpha(string arg)
		{
			if (arg.EndsWith("%"))
			{
				return ToByte(ToFraction(arg) * 255);
			}
			// A plain alpha number is on a 0..1 scale: 0.5 gives 127.5, which rounds to 128.
			return ToByte(ParseNumber(arg) * 255);
		}

		private static double ToFraction(string arg)
		{
			return ParseNumber(arg.TrimEnd('%')) / 100.0;
		}

		private static double ParseNumber(string arg)
		{
			return double.Parse(arg.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private static byte ToByte(double value)
		{
			// Clamps before the cast so out-of-range inputs cannot wrap. Math.Round rounds halves
			// to the even value.
			return (byte)Math.Round(Math.Max(0, Math.Min(255, value)));
		}
	}
}
