/*
 * Models the host's authentication-result reply. Its defaults describe a successful session for a
 * user with nothing enabled. The nested objects and the list are created up front, so
 * serialization and callers see non-null members. The JsonProperty attributes fix the JSON names
 * of the nested objects to their property names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public class AccessAuthenticateResultToSession
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public bool encryptSerialization { get; set; }
        [JsonProperty("userInfo")]
        public UserInfo userInfo { get; set; }
        public bool showMFDCosts { get; set; }
        public bool showMFDDenyAlerts { get; set; }
        public bool showMFDQuota { get; set; }
        public bool billingPrivateEnable { get; set; }
        public bool billingAccountEnable { get; set; }
        public bool allowedEmptyAccount { get; set; }
        public List<int> allowedAccounts { get; set; }
        public bool allowAddPrepaidCard { get; set; }
        public bool isCorporativePrepaidCard { get; set; }
        public int lastAccountSyncId { get; set; }
        public string enterpriseName { get; set; }
        [JsonProperty("releaseStorageQuota")]
        public ReleaseStorageQuota releaseStorageQuota { get; set; }
        public bool hasPrintPolicies { get; set; }
        public bool hasMFDPolicies { get; set; }
        public int decimalPlaces { get; set; }
        public string billingTargetDisplay { get; set; }
        public string accountDisplay { get; set; }
        public string corporateDisplay { get; set; }
        public int timeOut { get; set; }
        [JsonProperty("corporateActualQuota")]
        public NewBalance corporateActualQuota { get; set; }
        [JsonProperty("privateActualQuota")]
        public NewBalance privateActualQuota { get; set; }

        /// <summary>
        /// Booleans and numbers keep their type defaults (false, 0); only the members set below
        /// differ.
        /// </summary>
        public AccessAuthenticateResultToSession()
        {
            objectName = "Access_AuthenticateResultToSession";
            version = "1.0.0";
            // result starts as "success", so an instance that is never changed reports success.
            result = "success";
            encryptSerialization = false;
            userInfo = new UserInfo();
            releaseStorageQuota = new ReleaseStorageQuota();
            // Both quotas start as page quotas with zero balances, since NewBalance only sets
            // quotaType.
            corporateActualQuota = new NewBalance("page");
            privateActualQuota = new NewBalance("page");
            allowedAccounts = new List<int>();
            billingTargetDisplay = "";
            accountDisplay = "";
            corporateDisplay = "";
        }
    }

    /// <summary>
    /// Storage release settings; a new instance is disabled with zero allowed bytes.
    /// </summary>
    public class ReleaseStorageQuota
    {
        public bool enabled { get; set; }
        public long allowedTotalBytes { get; set; }
    }
}
