using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization
{
    /// <summary>
    /// Json Helper
    /// </summary>
    public static class JsonHelper
    {

        /// <summary>
        /// Serializers the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="camelCase">CamelCase</param>
        /// <param name="typeNameHandling">TypeNameHandling</param>
        public static string Serialize(object value, CultureInfo culture = null, bool camelCase = false, bool typeNameHandling = false)
        {
            // Objects get "$id" and repeated references are written as "$ref", so shared or cyclic
            // object graphs serialize without duplication or endless looping.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                Culture = CultureInfo.InvariantCulture,
            };

            // Numbers and dates use the invariant culture unless a culture is given. Pass the same
            // culture to Deserialize so values read back the same way.
            if (culture != null)
                jsonSerializerSettings.Culture = culture;
                
            if(camelCase)
                jsonSerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            // Adds "$type" to every object and collection. Deserialize needs its own
            // typeNameHandling flag set to read those types back.
            if (typeNameHandling)
                jsonSerializerSettings.TypeNameHandling = TypeNameHandling.All;

            return JsonConvert.SerializeObject(value, jsonSerializerSettings);
        }

        /// <summary>
        /// Deserializes the specified value.
        /// </summary>
        /// <typeparam name="T">The return type.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="typeNameHandling">TypeNameHandling</param>
        public static T Deserialize<T>(string value, CultureInfo culture = null, bool typeNameHandling = false)
        {
            // No contract resolver is set here. Camel-cased names from Serialize still bind, since
            // Json.NET falls back to case-insensitive property matching.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                Culture = CultureInfo.InvariantCulture
            };

            if (culture != null)
                jsonSerializerSettings.Culture = culture;

            if (typeNameHandling)
                jsonSerializerSettings.TypeNameHandling = TypeNameHandling.All;

            return JsonConvert.DeserializeObject<T>(value, jsonSerializerSettings);
        }

        /// <summary>
        /// Deserializes the specified value.
        /// </summary>
        /// <typeparam name="T">The return type.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="jsonConverters">The JSON converter.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="typeNameHandling">TypeNameHandling</param>
        public static T Deserialize<T>(string value, List<ConcreteTypeConverter> jsonConverters, CultureInfo culture = null, bool typeNameHandling = false)
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                Culture = CultureInfo.InvariantCulture
            };

            if (culture != null)
                jsonSerializerSettings.Culture = culture;

            if (typeNameHandling)
                jsonSerializerSettings.TypeNameHandling = TypeNameHandling.All;

            // A null list is allowed. Converters are added in list order.
            if (jsonConverters != null)
                foreach (var jsonConverter in jsonConverters)
                    jsonSerializerSettings.Converters.Add(jsonConverter);

            return JsonConvert.DeserializeObject<T>(value, jsonSerializerSettings);
        }

    }

    /// <seealso cref="Newtonsoft.Json.JsonConverter" />
    public abstract class ConcreteTypeConverter : JsonConverter
    {
        /// <summary>
        /// Writes the JSON.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Serializes with the runtime type of value. A runtime type is never an interface, so
            // ConcreteTypeConverter<TConcrete> does not claim it and the converter is not
            // re-entered.
            serializer.Serialize(writer, value);
        }

    }

    /// <seealso cref="JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization.ConcreteTypeConverter" />
    public class ConcreteTypeConverter<TConcrete> : ConcreteTypeConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        public override bool CanConvert(Type objectType)
        {
            // Matches only interfaces TConcrete implements, not TConcrete itself or its base
            // classes. With Foo : IFoo, ConcreteTypeConverter<Foo> handles members declared as
            // IFoo.
            return typeof(TConcrete).GetInterfaces().Contains(objectType);
        }

        /// <summary>
        /// Reads the JSON.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="serializer">The serializer.</param>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Always builds a new TConcrete with the same serializer and settings, ignoring
            // existingValue. There is no recursion, because TConcrete is not among its own
            // interfaces.
            return serializer.Deserialize<TConcrete>(reader);
        }

    }

    /// <summary>
    /// Base64 with '/' written as '_' and '+' as '.', keeping '=' padding. Bytes 0xFB 0xFF give
    /// "+/8=", which is sent as "._8=".
    /// </summary>
    public static class UrlSafeHelper
    {
        public static string SafeEncode(string item)
        {
            var texto = Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(item));
            return texto.Replace('/', '_').Replace('+', '.');
        }

        public static string SafeDecode(string item)
        {
            // Only the exact empty string short-circuits; null throws on Replace. The swap back is
            // unambiguous because standard Base64 never contains '_' or '.'.
            if (item == "")
                return item;

            var texto = item.Replace('_', '/').Replace('.', '+');
            byte[] bts = Convert.FromBase64String(texto);
            return Encoding.GetEncoding(28591).GetString(bts);
        }
    }

}
