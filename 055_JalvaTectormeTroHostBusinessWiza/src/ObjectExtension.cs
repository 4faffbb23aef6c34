/*
 * Extension helpers that convert objects to and from XML text, XML files and binary files, plus a
 * list chunker. Each XML method builds an XmlSerializer for the requested type or for the object's
 * runtime type. The binary pair uses BinaryFormatter on a file path, so a file written by ToBinary
 * can be read back with FromBinaryToObject.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Where keeps one element per chunk start (indices 0, chunkSize, 2*chunkSize…), and
        /// Select's own index then picks that chunk through Skip/Take. For example, 7 items with
        /// chunkSize 3 keep indices 0, 3 and 6, giving chunks of 3, 3 and 1. A chunkSize of 0
        /// throws DivideByZeroException once enumeration starts.
        /// </summary>
        public static IEnumerable<List<T>> Split<T>(this List<T> source, int chunkSize)
        {
            return source.Where((x, i) => i % chunkSize == 0).Select((x, i) => source.Skip(i * chunkSize).Take(chunkSize).ToList());
        }

        /// <summary>
        /// The target type T must be XmlSerializer-compatible; malformed or mismatched XML throws
        /// from Deserialize.
        /// </summary>
        public static T FromXMLToObject<T>(this string obj)
        {
            using (var reader = XmlReader.Create(new StringReader(obj)))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(reader);
            }
        }

        public static object FromXMLToObject(this string obj, System.Type type)
        {
            using (var reader = XmlReader.Create(new StringReader(obj)))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(type);
                return serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// The object is serialized to the file at path, which is created or overwritten, and not
        /// to the returned string.
        /// </summary>
        public static string ToXML(this object obj, string path)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(path))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                serializer.Serialize(writer, obj);
            }
            return sb.ToString();
        }

        public static string ToXML(this object obj)
        {
            using (var sw = new StringWriter())
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                serializer.Serialize(sw, obj);
                return sw.ToString();
            }
        }

        public static void ToBinary(this object obj, string filename)
        {
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bin.Serialize(stream, obj);
                stream.Close();
            }
        }

        /// <summary>
        /// A missing file is not an error: a fresh default T is returned instead.
        /// </summary>
        public static T FromBinaryToObject<T>(string filename) where T : new()
        {
            if (!File.Exists(filename))
                return new T();

            T returnObj;
            using (Stream stream = File.Open(filename, FileMode.Open))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                returnObj = (T)bin.Deserialize(stream);
                stream.Close();
            }
            return returnObj;
        }
    }
}
