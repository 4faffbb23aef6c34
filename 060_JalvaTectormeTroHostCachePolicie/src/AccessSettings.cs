/*
 * Settings reply sent as JSON. AccessSettings gathers general display settings, authentication
 * options, device costs and contingency options, plus quota state and type fields. Its constructor
 * creates every nested object, and the nested constructors set strings to "" and lists to empty,
 * so a default instance serializes without nulls in those places. QuotaState, QuotaObjectType and
 * ScanToFlowEnabled are left at their type defaults.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessSettings
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }

        [JsonProperty("generalSettings")]
        public GeneralSettings generalSettings { get; set; }

        [JsonProperty("authenticationSettings")]
        public AuthenticationSettings authenticationSettings { get; set; }

        [JsonProperty("deviceCosts")]
        public DeviceCosts deviceCosts { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so its JSON name is the PascalCase property name, unlike
        /// the camelCase names around it.
        /// </summary>
        public ContingencySettings ContingencySettings { get; set; }

        public int QuotaState { get; set; }
        
        
        public QuotaObjectTypes QuotaObjectType { get; set; }
        public bool ScanToFlowEnabled { get; set; }

        public AccessSettings()
        {
            this.objectName = "Access_Settings";
            this.version = "1.0.0";
            this.result = "success";
            this.generalSettings = new GeneralSettings();
            this.authenticationSettings = new AuthenticationSettings();
            this.deviceCosts = new DeviceCosts();
            ContingencySettings = new ContingencySettings();
        }
    }

    public class GeneralSettings
    {
        public string currencySymbol { get; set; }
        public string decimalPlaces { get; set; }

        public GeneralSettings()
        {
            this.currencySymbol = "";
            this.decimalPlaces = "";
        }
    }

    public class ContingencySettings
    {
        public bool EnableContingency { get; set; }
        /// <summary>
        /// EnableContingency defaults to false and Authentications to an empty list.
        /// </summary>
        public List<string> Authentications { get; set; }

        public ContingencySettings()
        {
            Authentications = new List<string>();
        }
    }

    public class AuthenticationSettings
    {
        public string primaryAuthenticationType { get; set; }
        public string secondaryAuthenticationType { get; set; }
        /// <summary>
        /// Not initialized by the constructor, unlike the primary and secondary types, so a default
        /// instance serializes it as null.
        /// </summary>
        public string thirdAuthenticationType { get; set; }        
        public bool allowUserAddCard { get; set; }
        [JsonProperty("domains")]
        public List<string> domains { get; set; }
        public string defaultDomain { get; set; }
        public bool hasAlfaPin { get; set; }

        public AuthenticationSettings()
        {
            this.domains = new List<string>();
            this.primaryAuthenticationType = "";
            this.secondaryAuthenticationType = "";
            this.defaultDomain = "";
        }
    }

    public class DeviceCosts
    {
        [JsonProperty("pagesCost")]
        public List<Dictionary<string,List<decimal>>> pagesCost { get; set; }
        public decimal scanCost { get; set; }
        public decimal faxSendCost { get; set; }

        public DeviceCosts()
        {
            this.pagesCost = new List<Dictionary<string, List<decimal>>>();
         }
    }

}
