using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// XML files of the LiveUpdate client (machines, settings), written and read with the
    /// XmlSerializer.
    /// </summary>
    internal static class ObjectExtension
    {
        public static T FromXMLToObject<T>(this string obj)
        {
            using (var reader = XmlReader.Create(new StringReader(obj)))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static void ToXML(this object obj, string path)
        {
            using (XmlWriter writer = XmlWriter.Create(path))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }
    }
}
