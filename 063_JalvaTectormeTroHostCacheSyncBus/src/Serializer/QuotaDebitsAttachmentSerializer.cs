/*
 * Turns the given object into JSON text with Newtonsoft.Json's default settings.
 */
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Serializer
{
    public class QuotaDebitsAttachmentSerializer : ISerialize
    {
        public string Serializer(object quotaDebitsAttachment)
        {
            return JsonConvert.SerializeObject(quotaDebitsAttachment);
        }
    }
}
