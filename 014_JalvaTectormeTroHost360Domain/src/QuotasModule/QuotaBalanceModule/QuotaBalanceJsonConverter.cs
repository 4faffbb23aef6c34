/*
 * Converts a QuotaBalance of any kind to a JSON object and back. WriteJson writes the unit type,
 * then every public read-write instance property found by reflection. ReadJson picks the kind from
 * that field, builds an empty instance and fills only the properties present. Both directions
 * share GetAmountProperties, so the same set is written and read; QuotaID from the base class also
 * passes its filter and round-trips with the amounts.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule
{
    /// <summary>
    /// Keeps the kind of a QuotaBalance in its JSON (ServerSettings is stored as JSON in the
    /// Parameters table): the amounts are written with a QuotaBalanceUnitType field, and reading
    /// creates the matching kind through QuotaBalance.GetInstance.
    /// </summary>
    public class QuotaBalanceJsonConverter : JsonConverter
    {
        private const string UNIT_TYPE_PROPERTY = "QuotaBalanceUnitType";

        public override bool CanConvert(Type objectType)
        {
            return typeof(QuotaBalance).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var quotaBalance = (QuotaBalance) value;
            var json = new JObject { [UNIT_TYPE_PROPERTY] = quotaBalance.GetQuotaBalanceUnitType().ToString() };
            foreach (var property in GetAmountProperties(quotaBalance.GetType()))
            {
                json[property.Name] = JToken.FromObject(property.GetValue(quotaBalance));
            }
            json.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var json = JObject.Load(reader);
            // With no unit type field, the kind comes from existingValue, or else TotalPages:
            // {"TotalPages":5} read with no existing value gives a TotalPagesQuotaBalance of 5.
            var unitType = json[UNIT_TYPE_PROPERTY] != null
                ? json[UNIT_TYPE_PROPERTY].ToObject<QuotaBalanceUnitType>()
                : ((QuotaBalance) existingValue ?? new TotalPagesQuotaBalance()).GetQuotaBalanceUnitType();

            var quotaBalance = QuotaBalance.GetInstance(unitType);
            foreach (var property in GetAmountProperties(quotaBalance.GetType()))
            {
                var token = json[property.Name];
                // A missing or null token leaves the value the parameterless constructor set, such
                // as 0.
                if (token != null && token.Type != JTokenType.Null)
                {
                    property.SetValue(quotaBalance, token.ToObject(property.PropertyType));
                }
            }
            return quotaBalance;
        }

        private static PropertyInfo[] GetAmountProperties(Type type)
        {
            // Indexers are excluded because GetValue and SetValue need index arguments for them.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                       .ToArray();
        }
    }
}
