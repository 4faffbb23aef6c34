/*
 * Fetches mobile device info for a user through WsMobile. GetInfo deserializes the credential JSON
 * and decrypts logon and domain when encryptSerialization is set. It then maps the domain through
 * the domain-rules service from the IoC container and sends the enterprise key, a Base64
 * "domain\logon" and the device serial. Errors raised inside the try come back as serialized
 * MobileInfoError JSON; errors before it still throw. GetQuotasHistoryError is a separate error
 * shape with result 0.
 */
using System;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.WSMobile;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils
{
    public class GetQuotasHistoryError
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public int result { get; set; }
        public string errorDescription { get; set; }

        public GetQuotasHistoryError()
        {
            objectName = "GetQuotasHistoryError";
            // version is left null.
            result = 0;
        }
    }

    public class Mobile
    {
        public string GetInfo(string deviceSerialNumber, string userCredential)
        {
            AccessUserCredential userCredentialModel = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);
            if (userCredentialModel.encryptSerialization)
            {
                // Decryption has to run before the domain rule lookup, which expects the plain
                // domain text.
                userCredentialModel.logon = Cache.Business.DataAccess.CryptoRijndaelManaged.CryptoRijndaelManagedHelper
                    .Decrypt(userCredentialModel.logon);

                userCredentialModel.domainName = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged.CryptoRijndaelManagedHelper
                    .Decrypt(userCredentialModel.domainName);
            }
            JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule.IUserDomainRulesService userDomainRulesService = Host.Infra.Framework.IoC.IoC.GetInstance().Get<Host._360.Domain.UsersModule.UserDomainRulesModule.IUserDomainRulesService>();
            userCredentialModel.domainName = userDomainRulesService.GetRuleDomainName(userCredentialModel.domainName);
            try
            {
                WsMobile wsEvents = new WsMobile();

                string enterpriseKey = Policies.Business.HostUtils.HostSettings.GetEnterpriseKey();

                // Domain "CORP" and logon "ana" give "CORP\ana", whose UTF-8 Base64 form is
                // "Q09SUFxhbmE=".
                string SentLogon = string.Format(@"{0}\{1}", userCredentialModel.domainName, userCredentialModel.logon);
                // WsMobile returns object, so the result is cast to string here.
                return (string)wsEvents.GetInfo(enterpriseKey, Convert.ToBase64String(Encoding.UTF8.GetBytes(SentLogon)), deviceSerialNumber);
            }
            catch (Cache.Common.Exceptions.HostCommunicationException hce)
            {
                // HostCommunicationException is what WsMobile throws on call failure; only its
                // ErrorDescription goes into the JSON.
                return Newtonsoft.Json.JsonConvert.SerializeObject(new MobileInfoError() { ErrorDescription = hce.ErrorDescription });
            }
            catch (Exception e)
            {
                // Any other exception is reported with its full ToString text, including the stack
                // trace.
                return Newtonsoft.Json.JsonConvert.SerializeObject(new MobileInfoError() { ErrorDescription = e.ToString() });
            }
        }
    }

    public class MobileInfoError
    {
        public string ObjectName { get; set; }
        public string Version { get; set; }
        public int Result { get; set; }
        public string ErrorDescription { get; set; }

        public MobileInfoError()
        {
            ObjectName = "MobileInfoError";
            Version = "5.0";
            Result = 0;
        }
    }
}
