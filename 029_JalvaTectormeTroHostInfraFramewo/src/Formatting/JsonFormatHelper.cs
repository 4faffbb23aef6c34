using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting
{
    /// <summary>
    /// Class responsavel pelo formatacao de dados Json
    /// </summary>
    public static class JsonFormatHelper
    {
        /// <summary>
        /// Formats the json.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>Retorna um Json formatado</returns>
        public static string FormatJson(string json)
        {
            // Null or whitespace input yields an empty string, never null.
            if (string.IsNullOrWhiteSpace(json))
            {
                return string.Empty;
            }

            // Text that does not parse is returned untouched instead of throwing. Valid input is
            // therefore parsed twice, once here and once below.
            if (!json.IsValidJson())
            {
                return json;
            }

            using (StringReader stringReader = new StringReader(json))
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    JsonTextReader jsonTextReader = new JsonTextReader(stringReader);
                    JsonTextWriter jsonTextWriter = new JsonTextWriter(stringWriter)
                    {
                        Formatting = Newtonsoft.Json.Formatting.Indented
                    };
                    jsonTextWriter.WriteToken(jsonTextReader);

                    return stringWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Determines whether [is valid json] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if [is valid json] [the specified value]; otherwise, <c>false</c>.</returns>
        private static bool IsValidJson(this string value)
        {
            // Any parse exception counts as invalid. A bare scalar such as 42 is accepted.
            try
            {
                JToken.Parse(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
