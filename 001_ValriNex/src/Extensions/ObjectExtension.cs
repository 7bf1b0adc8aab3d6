/*
 * Deep-copies an object by writing it with a DataContractSerializer into a memory stream and
 * reading it back. Object references are preserved, so shared and cyclic references keep their
 * shape in the copy. A custom resolver writes types the serializer does not already know under
 * their full type name and assembly name, so derived types can be read back.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;

namespace ValriNex.Extensions
{
    public static class ObjectExtension
    {
        // オブジェクトのディープコピー
        public static T DeepClone<T>(this T source)
        {
            using (var memoryStream = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T), new DataContractSerializerSettings
                {
                    PreserveObjectReferences = true,
                    DataContractResolver = new TypeNameResolver()
                });
                serializer.WriteObject(memoryStream, source);
                // The stream must be rewound after writing, or ReadObject would start at the end.
                memoryStream.Seek(0, SeekOrigin.Begin);
                return (T)serializer.ReadObject(memoryStream);
            }
        }

        // 派生型を型名で解決する
        private sealed class TypeNameResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver,
                out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                {
                    return true;
                }
                var dictionary = new XmlDictionary();
                // An unknown type is named by its full type name, with the assembly's full name as
                // the namespace; ResolveName reverses this by joining the two for Type.GetType.
                typeName = dictionary.Add(type.FullName);
                typeNamespace = dictionary.Add(type.Assembly.FullName);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType,
                DataContractResolver knownTypeResolver)
            {
                // A null from the known-type resolver falls through to loading the type by its
                // assembly-qualified name.
                return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                       ?? Type.GetType(typeName + ", " + typeNamespace);
            }
        }
    }
}
