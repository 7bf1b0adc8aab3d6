using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ValriNex
{
    /// <summary>
    /// Reads and writes an object as UTF-8 XML with XmlSerializer
    /// </summary>
    public class GenericXmlSerializer<T>
    {
        /// <summary>
        /// Reads the object; returns default on any failure (missing file, bad XML)
        /// </summary>
        public T ReadObject(string path)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var reader = new StreamReader(path, Encoding.UTF8))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Writes the object
        /// </summary>
        public void WriteObject(string path, T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                serializer.Serialize(writer, obj);
            }
        }
    }
}
