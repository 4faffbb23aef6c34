/*
 * Provides a Newtonsoft JSON serializer preset that writes indented output with unchanged member
 * names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace tormeTro.Host.Cache.Polices.NancyService.Utils
{
	public class CustomJsonSerializer : JsonSerializer
    {
        public CustomJsonSerializer()
        {
            // DefaultContractResolver writes property names exactly as declared, with no
            // camel-casing applied.
            ContractResolver = new DefaultContractResolver();
            Formatting = Formatting.Indented;
        }
    }
}
