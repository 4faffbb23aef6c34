/*
 * Models the authentication command that HostCallHelper.BuildAuthCommand fills in and the helpers
 * serialize.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public class AccessUserAuthentication
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public bool encryptSerialization { get; set; }
        public string authenticationType { get; set; }
        [JsonProperty("authenticationData")]
        public List<string> authenticationData { get; set; }

        /// <summary>
        /// authenticationData starts empty so BuildAuthCommand can append to it directly.
        /// objectName and version stay null here until that builder sets them.
        /// </summary>
        public AccessUserAuthentication()
        {
            authenticationType = "";
            authenticationData = new List<string>();
        }
    }
}
