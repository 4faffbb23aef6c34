/*
 * Models the user section of the authentication result, with the nested properties. The
 * constructors replace null with empty strings and a new UserProperties. Serialized output
 * therefore carries "" rather than null for unset text.
 */
using Newtonsoft.Json;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public class UserInfo
    {
        [JsonProperty("properties")]
        public UserProperties properties { get; set; }

        public string logon { get; set; }
        public string domain { get; set; }
        public string authenticateToken { get; set; }
        public UserInfo()
        {
            properties = new UserProperties();
            logon = "";
            domain = "";
            authenticateToken = "";
        }
    }

    public class UserProperties
    {
        public string fullName { get; set; }
        public string email { get; set; }
        public string ownEmail { get; set; }
        public UserProperties()
        {
            fullName = "";
            email = "";
            ownEmail = "";
        }
    }
}
