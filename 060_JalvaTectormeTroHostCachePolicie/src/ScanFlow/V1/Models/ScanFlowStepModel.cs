/*
 * Step model whose Type number controls what Json.NET writes. Nullable fields marked with
 * NullValueHandling.Ignore are left out when null, and two ShouldSerialize methods hide fields for
 * some types. ScanFlowsManager sets Type 1 for instruction steps, 2 for text, 3 for numeric and 4
 * for digitalization.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowStepModel
    {
        public int Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Instruction { get; set;}

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Identification { get; set; }

        public bool HasDigitalization { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutomaticFileName { get; set; }

        public string CustomFileName { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Json.NET finds this method by its name. HasDigitalization is written only for types 2
        /// and 3, so for a type 1 or type 4 step the field is left out.
        /// </summary>
        public bool ShouldSerializeHasDigitalization()
        {
            return (this.Type == 3 || this.Type == 2);
        }

        /// <summary>
        /// CustomFileName is written for every type except 1. It has no NullValueHandling
        /// attribute, so a null value is still written as null for those types.
        /// </summary>
        public bool ShouldSerializeCustomFileName()
        {
            return (this.Type != 1);
        }
    }
}
