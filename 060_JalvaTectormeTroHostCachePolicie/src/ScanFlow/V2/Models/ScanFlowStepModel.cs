/*
 * Shapes one step for Newtonsoft JSON output. Null strings and a null AutomaticFileName are left
 * out, and Type decides through ShouldSerialize methods whether HasDigitalization and
 * CustomFileName appear.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowStepModel
    {
        public int Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Instruction { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Identification { get; set; }

        /// <summary>
        /// Newtonsoft calls ShouldSerializeX by name: a Type of 2 or 3 writes HasDigitalization,
        /// and a Type of 1 leaves it out.
        /// </summary>
        public bool ShouldSerializeHasDigitalization()
        {
            return this.Type == 3 || this.Type == 2;
        }

        public bool HasDigitalization { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutomaticFileName { get; set; }

        /// <summary>
        /// A Type of 1 leaves out CustomFileName; any other Type writes it, even when it is null.
        /// </summary>
        public bool ShouldSerializeCustomFileName()
        {
            return this.Type != 1;
        }

        public string CustomFileName { get; set; }

        public int Order { get; set; }

    }
}
