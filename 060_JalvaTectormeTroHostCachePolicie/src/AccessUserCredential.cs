/*
 * Carries a user's domain and logon name. The constructor sets a fixed object name and version,
 * turns encryption off and starts both strings empty rather than null; JobValidator copies them
 * into a User.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessUserCredential
    {
        public AccessUserCredential()
        {
            objectName = "Access_UserCredential";
            version = "2.0.0";
            encryptSerialization = false;
            domainName = "";
            logon = "";
        }
        public string objectName { get; set; }
        public string version { get; set; }
        public bool encryptSerialization { get; set; }
        public string domainName { get; set; }
        public string logon { get; set; }
    }
}
