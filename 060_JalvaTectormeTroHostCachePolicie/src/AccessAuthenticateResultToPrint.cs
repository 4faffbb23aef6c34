/*
 * Carries the authenticate-to-print reply that is serialized to JSON with Newtonsoft. It holds
 * quota balances, the job authorization list and toner-saving options, and the constructor gives
 * every field a default.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessAuthenticateResultToPrint
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        [JsonProperty("corporateActualQuota")]
        public NewBalance corporateActualQuota { get; set; }
        [JsonProperty("privateActualQuota")]
        public NewBalance privateActualQuota { get; set; }
        public string jobAuthorizationStatus { get; set; }
        public int forceColor { get; set; }
        [JsonProperty("jobAuthorizationList")]
        public List<JobAuthorization> jobAuthorizationList { get; set; }
        
        public bool saveTonerRuleEnabled { get; set; }

        public int savingPercentage { get; set; }

        /// <summary>
        /// The defaults make a new instance serialize as a successful reply with page-based
        /// balances, an empty job list, an empty status, no forced color and toner saving off, so
        /// callers only overwrite what applies.
        /// </summary>
        public AccessAuthenticateResultToPrint()
        {
            objectName = "Access_AuthenticateResultToPrint";
            version = "1.0.0";
            result = "success";
            corporateActualQuota = new NewBalance("page");
            privateActualQuota = new NewBalance("page");
            jobAuthorizationList = new List<JobAuthorization>();
            jobAuthorizationStatus = "";
            forceColor = 0;
            saveTonerRuleEnabled = false;
            savingPercentage = 0;
        }
    }
}
