/*
 * Converts Description objects to indented JSON text and back. Serialize builds a
 * DescriptionTreeNode tree; SerializeHelper then writes each node as an object whose first key is
 * "type", recursing through SerializeValue for child nodes and arrays and using
 * SerializePrimitiveValue for scalars. Deserialize parses the text into JsonDictionary items, and
 * ConvertObjToDescription walks them, asking the TypeDescriptionContext to create each description
 * from its "type" name and using per-property metadata to choose how each value is converted.
 * Unknown types and unexpected numbers become warnings on the returned DescriptionResult, while
 * structural problems throw NotSupportedException. The _transformMemberPaths flag is instance
 * state that lasts for one DeserializeItem call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infragistics.Controls.Description
{
    public class DescriptionSerializer
    {
        /// <summary>
        /// While true, member-path strings and axis label strings are bracketed during conversion;
        /// DeserializeItem clears it after each conversion, so the next call starts from false.
        /// </summary>
        private bool _transformMemberPaths;
        /// <summary>
        /// Used only for Point, Size and Rect values, so their public properties come out
        /// camel-cased; for example, X and Y become x and y.
        /// </summary>
        private static readonly System.Text.Json.JsonSerializerOptions CamelCaseJson = new System.Text.Json.JsonSerializerOptions { PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase };

        public DescriptionSerializer()
        {
        }

        /// <summary>
        /// A new builder per call means indentation and output start fresh each time; the text has
        /// "type" first, then properties in the order the tree's Items returns them.
        /// </summary>
        public string Serialize(TypeDescriptionContext context, Description desc)
        {
            var tree = DescriptionTreeBuilder.CreateTree(context, desc);

            var builder = new DescriptionSerializerBuilder();

            SerializeHelper(context, tree, builder);

            return builder.ToString();
        }

        /// <summary>
        /// Writes an existing tree into a builder the caller owns, so output can continue in that
        /// builder after it, without building a new tree.
        /// </summary>
        internal void SerializeTree(TypeDescriptionContext context, DescriptionTreeNode tree, DescriptionSerializerBuilder builder)
        {
            SerializeHelper(context, tree, builder);
        }

        /// <summary>
        /// Always runs without member-path transformation, because it passes false.
        /// </summary>
        public DescriptionResult Deserialize(TypeDescriptionContext context, string json)
        {
            var parser = new JsonDictionaryParser();
            var item = parser.Parse(json);

            return DeserializeItem(context, item, false);
        }

        internal DescriptionResult DeserializeItem(TypeDescriptionContext context, JsonDictionaryItem item, bool transformMemberPaths)
        {
            if (!(item is JsonDictionaryObject))
            {
                throw new NotSupportedException("expected an object at the root of the json");
            }

            var obj = (JsonDictionaryObject)item;

            if (transformMemberPaths)
            {
                _transformMemberPaths = true;
            }

            var ret = ConvertObjToDescription(context, obj);

            // Cleared only after the whole recursive conversion, so every nested object in one
            // call sees the same setting.
            _transformMemberPaths = false;

            return ret;
        }

        /// <summary>
        /// Builds one description from a JSON object, recursing into child objects and arrays, and
        /// returns it together with every warning from its subtree.
        /// </summary>
        private DescriptionResult ConvertObjToDescription(TypeDescriptionContext context, JsonDictionaryObject obj, TypeDescriptionWellKnownType wellKnownType = TypeDescriptionWellKnownType.ExportedType)
        {
            // "type" is required at every level, including nested objects and array elements,
            // because it selects which description the context creates.
            if (!obj.ContainsKey("type"))
            {
                throw new NotSupportedException("expected type to be defined for the json object");
            }

            var result = new DescriptionResult();

            string type = (string)((JsonDictionaryValue)obj["type"]).Value;

            var desc = (Description)context.CreateDescriptionForType(type);
            result.Result = desc;
            // An unregistered type is not an error: the result carries a null Result and one
            // warning, and a parent still assigns that null to its property.
            if (desc == null)
            {
                result.AddWarning("couldn't find registered description for type: " + type);
                return result;
            }

            foreach (var key in obj.GetKeys())
            {
                // The key is converted with ToPascal before the metadata lookup, and also before
                // the Name comparison below.
                var metadata = context.GetMetadata(type, TypeDescriptionContext.ToPascal(key));
                if (metadata == null)
                {
                    // Keys without metadata are dropped silently, apart from Name, which is
                    // converted as a string and set directly on Description.Name.
                    if (TypeDescriptionContext.ToPascal(key) == "Name")
                    {
                        string xt = "string";
                        JsonDictionaryValue t = (JsonDictionaryValue)obj[key];
                        object ret = ConvertDescriptionValue(result, context, t, xt);
                        desc.Name = (string)ret;
                    }
                    
                    continue;
                }

                var item = obj[key];

                // Point, Size and Rect arrive as JSON objects, but SerializeValue writes them
                // without a "type" key, so they go to the context unconverted; recursing would
                // throw at the "type" check.
                if (item is JsonDictionaryObject && (metadata.KnownType == TypeDescriptionWellKnownType.Point || metadata.KnownType == TypeDescriptionWellKnownType.Size || metadata.KnownType == TypeDescriptionWellKnownType.Rect))
                {
                    context.SetDescriptionProperty(desc, key, item);
                }
                else if (item is JsonDictionaryObject)
                {
                    var childObj = (JsonDictionaryObject)item;
                    var desc2 = ConvertObjToDescription(context, childObj, metadata.KnownType);

                    // Warnings from the child subtree are merged into this result before the child
                    // is assigned.
                    result.AddWarnings(desc2);

                    context.SetDescriptionProperty(desc, key, desc2.Result);
                }
                else if (item is JsonDictionaryArray)
                {
                    var childObj = (JsonDictionaryArray)item;

                    // Array elements default to string conversion; only Array and Collection
                    // properties supply SpecificExternalType as the element type. For example,
                    // with "double", the elements of [1, 2] are converted as doubles.
                    string xt = "string";
                    if (metadata.KnownType == TypeDescriptionWellKnownType.Array)
                    {
                        xt = metadata.SpecificExternalType;
                    }

                    if (metadata.KnownType == TypeDescriptionWellKnownType.Collection)
                    {
                        xt = metadata.SpecificExternalType;
                    }

                    object[] array = ConvertArrayToDescriptionArray(result, context, childObj, xt);

                    context.SetDescriptionProperty(desc, key, array);
                }
                else
                {
                    // Anything that is neither an object nor an array is treated as a scalar. With
                    // no external type the target is "String", so a JSON number lands in the
                    // unexpected-number warning and is kept as parsed.
                    var t = (JsonDictionaryValue)item;

                    string xt = metadata.SpecificExternalType;
                    if (xt == null)
                    {
                        xt = "String";
                    }

                    object ret = ConvertDescriptionValue(result, context, t, xt);
                    
                    // Wraps a member path, or a label property on a type whose name ends in Axis,
                    // in brackets unless it is already bracketed: "Value" becomes "[Value]",
                    // "{Value}" becomes "{[Value]}", and "[Value]" or "{[Value]}" stay unchanged.
                    if (_transformMemberPaths)
                    {
                        if (metadata.PropertyName.EndsWith("MemberPath")  ||
                            (type != null && type.EndsWith("Axis") &&  metadata.PropertyName.ToLower() == "label"))
                        {
                            string va = ret.ToString();
                            if (va.StartsWith("{"))
                            {
                                if (!va.StartsWith("{["))
                                {
                                    // Drops the first and last characters, the braces of
                                    // "{Value}", before re-wrapping the rest as "{[Value]}".
                                    va = va.Substring(1, va.Length - 2);
                                    va = "{[" + va + "]}";
                                    ret = va;
                                }
                            }
                            else
                            {
                                if (!va.StartsWith("["))
                                {
                                    va = "[" + va + "]";
                                    ret = va;
                                }
                            }
                        }

                    }

                    context.SetDescriptionProperty(desc, key, ret);
                }
            }

            return result;
        }

        private object[] ConvertArrayToDescriptionArray(DescriptionResult res, TypeDescriptionContext context, JsonDictionaryArray a, string eleType)
        {
            // The array's runtime element type comes from the context for eleType, so each
            // converted element must be assignable to it; nested arrays reuse the same eleType.
            var arr = (object[])Array.CreateInstance(context.GetDescriptionObjectType(eleType), a.Items.Length);

            for (int i = 0; i < a.Items.Length; i++)
            {
                JsonDictionaryItem item = a.Items[i];
                if (item is JsonDictionaryObject)
                {
                    var childObj = (JsonDictionaryObject)item;
                    // Objects inside arrays are resolved by their own "type" key like any nested
                    // object, and their warnings merge into the shared result.
                    var desc2 = ConvertObjToDescription(context, childObj);

                    res.AddWarnings(desc2);

                    arr[i] = desc2.Result;
                }
                else if (item is JsonDictionaryArray)
                {
                    var childObj = (JsonDictionaryArray)item;

                    object[] val = ConvertArrayToDescriptionArray(res, context, childObj, eleType);
                    arr[i] = val;
                }
                else
                {
                    var t = (JsonDictionaryValue)item;
                    object ret = ConvertDescriptionValue(res, context, t, eleType);
                    arr[i] = ret;
                }
            }

            return arr;
        }

        /// <summary>
        /// Maps a parsed scalar to the type named by targetType, compared case-insensitively.
        /// Strings pass through unless the target is datetime; booleans and nulls are returned as
        /// parsed.
        /// </summary>
        private object ConvertDescriptionValue(DescriptionResult res, TypeDescriptionContext context, JsonDictionaryValue v, string targetType)
        {
            switch (v.Type)
            {
                case JsonDictionaryValueType.BooleanValue:
                    return v.Value;
                case JsonDictionaryValueType.StringValue:
                    // RoundtripKind keeps the kind stated by the text, so a trailing Z gives a UTC
                    // DateTime, matching the "o" format that SerializePrimitiveValue writes.
                    if (targetType.ToLower() == "datetime")
                    {
                        //2015-07-08T16:43:24.021Z
                        return DateTime.Parse((string)v.Value, null, DateTimeStyles.RoundtripKind);
                    }
                    return v.Value;
                case JsonDictionaryValueType.NumberValue:
                    switch (targetType.ToLower())
                    {
                        case "int":
                            return (int)v.Value;
                        case "double":
                            return (double)v.Value;
                        // A timespan target yields a double, not a TimeSpan value.
                        case "timespan":
                            return (double)v.Value;
                        case "short":
                            return (short)v.Value;
                        case "long":
                            return (long)v.Value;
                        case "float":
                            return (float)v.Value;
                        case "byte":
                            return (byte)v.Value;
                    }
                    // Any other target, such as "string" or "decimal", still returns the raw
                    // parsed value but records the unexpected type name.
                    res.AddWarning("unexpected target type for number: " + targetType);
                    return v.Value;
                case JsonDictionaryValueType.NullValue:
                    return v.Value;
            }
            // Reached only for a value type that none of the cases above handle.
            res.AddWarning("unexpected value type");
            return v.Value;
        }

        /// <summary>
        /// Writes one node. For a node with one property, the output is "{", a newline, a tab,
        /// "type": "X", a comma and newline, a tab, the property, a newline, then "}".
        /// </summary>
        private void SerializeHelper(TypeDescriptionContext context, DescriptionTreeNode tree, DescriptionSerializerBuilder builder)
        {
            builder.AppendLine("{");
            builder.IncreaseTabLevel();
            // The type line gets no comma of its own; each later property writes the comma before
            // itself, so no trailing comma appears after the last one.
            builder.Append("\"type\": \"" + tree.Type  + "\"");
            var items = tree.Items();
            for (int i = 0; i < items.Count; i++)
            {
                DescriptionPropertyValue item = items[i];
                SerializeItem(context, tree, item, builder);
            }
            // Ends the last property's line so that the closing brace starts at the outer
            // indentation.
            builder.AppendLine("");
            builder.DecreaseTabLevel();
            builder.AppendLine("}");
        }

        private string Camelize(string val)
        {
            if (val == null)
            {
                return null;
            }

            // Lower-cases only the first character: "PropertyName" gives "propertyName" and "X"
            // gives "x".
            return val.Substring(0, 1).ToLower() + val.Substring(1);
        }

        private void SerializeItem(TypeDescriptionContext context, DescriptionTreeNode owner, DescriptionPropertyValue item, DescriptionSerializerBuilder builder)
        {
            // Skipped because SerializeHelper already wrote "type" from the node, which would
            // otherwise appear twice as a key.
            if (item.PropertyName.ToLower() == "type")
            {
                return;
            }

            builder.AppendLine(",");

            builder.Append("\"" + Camelize(item.PropertyName) + "\": ");

            SerializeValue(context, owner, item, item.Value, builder);
        }

        private void SerializeValue(TypeDescriptionContext context, DescriptionTreeNode owner, DescriptionPropertyValue item, object value, DescriptionSerializerBuilder builder)
        {
            // Without metadata, the value is written as a JSON string, so it has to be a string.
            var knownType = TypeDescriptionWellKnownType.String;

            if (item.Metadata != null)
            {
                knownType = item.Metadata.KnownType;
            }

            switch (knownType)
            {
                case TypeDescriptionWellKnownType.Void:
                case TypeDescriptionWellKnownType.IList:
                case TypeDescriptionWellKnownType.DataTemplate:
                case TypeDescriptionWellKnownType.Unknown:
                    // These kinds have no JSON form here, so writing one stops the whole Serialize
                    // call.
                    throw new NotSupportedException();
                // serializes to the type directly
                case TypeDescriptionWellKnownType.String:
                case TypeDescriptionWellKnownType.Brush:
                case TypeDescriptionWellKnownType.Color:
                case TypeDescriptionWellKnownType.MethodRef:
                case TypeDescriptionWellKnownType.EventRef:
                case TypeDescriptionWellKnownType.DataRef:
                    SerializePrimitiveValue(context, "String", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Boolean:
                    SerializePrimitiveValue(context, "Boolean", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Number:
                    SerializePrimitiveValue(context, "Double", value, builder);
                    break;
                case TypeDescriptionWellKnownType.Date:
                    SerializePrimitiveValue(context, "DateTime", value, builder);
                    break;
                case TypeDescriptionWellKnownType.TimeSpan:
                    SerializePrimitiveValue(context, "TimeSpan", value, builder);
                    break;
                case TypeDescriptionWellKnownType.ExportedType:
                    // An exported type whose external type is string is written as text; any other
                    // exported type has to arrive as a DescriptionTreeNode, which is written as a
                    // nested object.
                    if (item.Metadata.SpecificExternalType.ToLower() == "string")
                    {
                        SerializePrimitiveValue(context, "String", value, builder);
                    }
                    else
                    {
                        SerializeHelper(context, (DescriptionTreeNode)value, builder);
                    }
                    break;
                // serializes to an array 
                case TypeDescriptionWellKnownType.ColorCollection:
                case TypeDescriptionWellKnownType.BrushCollection:
                case TypeDescriptionWellKnownType.Array:
                    builder.Append("[");
                    var arr1 = (object[])item.Value;
                    // Primitive elements take their type from SpecificType; brush and color
                    // collections force "String", so each element is written as a JSON string.
                    var eleType1 = item.Metadata.SpecificType;
                    if (item.Metadata.KnownType == TypeDescriptionWellKnownType.BrushCollection ||
                        item.Metadata.KnownType == TypeDescriptionWellKnownType.ColorCollection)
                    {
                        eleType1 = "String";
                    }
                    for (int i = 0; i < arr1.Length; i++)
                    {
                        if (i > 0)
                        {
                            builder.Append(", ");
                        }

                        if (arr1[i] is DescriptionTreeNode)
                        {
                            SerializeHelper(context, (DescriptionTreeNode)arr1[i], builder);
                        }
                        else
                        {
                            SerializePrimitiveValue(context, eleType1, arr1[i], builder);
                        }
                    }
                    builder.Append("]");
                    break;
                case TypeDescriptionWellKnownType.Collection:
                    builder.Append("[");
                    var arr2 = (object[])item.Value;
                    // Collections use SpecificExternalType for primitive elements, the same field
                    // the deserializer uses as the element type.
                    var eleType2 = item.Metadata.SpecificExternalType;
                    for (int i = 0; i < arr2.Length; i++)
                    {
                        if (i > 0)
                        {
                            builder.Append(", ");
                        }

                        if (arr2[i] is DescriptionTreeNode)
                        {
                            SerializeHelper(context, (DescriptionTreeNode)arr2[i], builder);
                        }
                        else
                        {
                            SerializePrimitiveValue(context, eleType2, arr2[i], builder);
                        }
                    }
                    builder.Append("]");
                    break;
                case TypeDescriptionWellKnownType.Point:
                case TypeDescriptionWellKnownType.Size:
                case TypeDescriptionWellKnownType.Rect:
                    // Written as one compact JSON object with camel-cased keys, on the same line
                    // as its key.
                    builder.Append(System.Text.Json.JsonSerializer.Serialize(value, CamelCaseJson));
                    break;
            }
        }

        private void SerializePrimitiveValue(TypeDescriptionContext context, string t, object v, DescriptionSerializerBuilder builder)
        {
            // Type names match case-insensitively, and numbers use the invariant culture, so 1.5
            // is written as 1.5 even where the current culture uses a comma as the decimal
            // separator.
            switch (t.ToLower())
            {
                case "string":
                    builder.AppendString((string)v);
                    break;
                case "double":
                case "number":
                    builder.Append(Convert.ToDouble(v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "int":
                    builder.Append(((int)v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "float":
                    builder.Append(((float)v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "long":
                    builder.Append(((long)v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "decimal":
                    builder.Append(((decimal)v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "timespan":
                    builder.Append(((int)v).ToString(CultureInfo.InvariantCulture));
                    break;
                case "boolean":
                    // Boolean.ToString gives "True" or "False"; lower-casing turns them into the
                    // JSON literals true and false.
                    builder.Append(v.ToString().ToLower());
                    break;
                case "datetime":
                    // The "o" round-trip format keeps full precision and the kind marker, which
                    // the DateTime.Parse call in ConvertDescriptionValue reads back.
                    builder.Append("\"" + ((DateTime)v).ToString("o") + "\"");
                    break;

            }
        }
      
    }
}
