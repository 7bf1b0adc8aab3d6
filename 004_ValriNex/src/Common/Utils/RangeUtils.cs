using System;
using System.Globalization;

namespace ValriNex.Common.Utils
{
    /// <summary>
    /// Reads the per-member values that an enum member carries as attributes
    /// </summary>
    public static class RangeUtils
    {
        /// <summary>
        /// Gets the value of the attribute named name + "Attribute" on the member value
        /// </summary>
        /// <param name="value">enum member</param>
        /// <param name="name">attribute name without the "Attribute" suffix</param>
        /// <returns>the value, formatted with the invariant culture</returns>
        public static string GetRange<T>(T value, string name)
        {
            var field = typeof(T).GetField(value.ToString());
            if (field != null)
            {
                foreach (var attribute in field.GetCustomAttributes(false))
                {
                    if (attribute is SomeAttribute some && attribute.GetType().Name == name + "Attribute")
                    {
                        return some.Value.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            throw new ArgumentException(name);
        }
    }
}
