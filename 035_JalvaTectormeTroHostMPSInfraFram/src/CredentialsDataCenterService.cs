/*
 * Loads SNMP and HTTP credentials from the data-center API and turns them into domain credential
 * objects. HTTP entries are copied field by field. Each SNMP community goes through
 * ParseSnmpCredentialModel, which uses the IsSNMPVersion3 flag to choose between version 3 and
 * version 2 fields, and maps the algorithm strings to enums through the two switch helpers. The
 * string constants are the exact, case-sensitive names those switches accept.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class CredentialsDataCenterService : ICredentialsDataCenterService
    {
        /// <summary>
        /// A switch on a string uses exact, case-sensitive equality, so "md5" or "SHA-1" would not
        /// match and would fall to the default case.
        /// </summary>
        private const string AUTH_ALGORITHM_MD5 = "MD5";
        private const string AUTH_ALGORITHM_SHA1 = "SHA1";
        private const string CRYPTOGRAPHY_ALGORITHM_AES128 = "AES128";
        private const string CRYPTOGRAPHY_ALGORITHM_AES192 = "AES192";
        private const string CRYPTOGRAPHY_ALGORITHM_AES256 = "AES256";
        private const string CRYPTOGRAPHY_ALGORITHM_DES = "DES";
        private const string CRYPTOGRAPHY_ALGORITHM_TripleDES = "TripleDES";

        private readonly SnmpCommunitiesApi _snmpCommunitiesApi;
        private readonly HttpAuthenticationsApi _httpAuthenticationsApi;

        public CredentialsDataCenterService(SnmpCommunitiesApi snmpCommunitiesApi, HttpAuthenticationsApi httpAuthenticationsApi)
        {
            _snmpCommunitiesApi = snmpCommunitiesApi;
            _httpAuthenticationsApi = httpAuthenticationsApi;
        }

        /// <summary>
        /// The result keeps the API's order, with one entry per community, and nothing is filtered
        /// or deduplicated.
        /// </summary>
        public List<SnmpEntry> GetSnmpCredentials()
        {
            var result = new List<SnmpEntry>();
            foreach (var snmp in _snmpCommunitiesApi.GetSnmpCommunities())
            {
                result.Add(ParseSnmpCredentialModel(snmp));
            }
            return result;
        }

        /// <summary>
        /// Each API record maps directly to one HttpCredential. An empty API result gives an empty
        /// list, not null.
        /// </summary>
        public List<HttpCredential> GetHttpCredentials()
        {
            var result = new List<HttpCredential>();
            foreach (var http in _httpAuthenticationsApi.GetHttpAuthentications())
            {
                result.Add(new HttpCredential { Name = http.HttpName, UserName = http.HttpUser, Password = http.HttpPass, Port = http.HttpPort });
            }
            return result;
        }

        private SnmpEntry ParseSnmpCredentialModel(SnmpCommunityModel snmpModel)
        {
            var _snmp = new SnmpEntry();

            _snmp.Name = snmpModel.SnmpName;
            _snmp.Timeout = snmpModel.TimeoutValue;
            _snmp.Retries = snmpModel.RetriesNumber;

            // For version 3, the single user and password from the model go into both the read and
            // the write slots, so reads and writes use the same identity.
            if (snmpModel.IsSNMPVersion3)
            {
                _snmp.Version = SnmpVersion.Version3;
                _snmp.UserReadV3 = snmpModel.SnmpUser;
                _snmp.UserWriteV3 = snmpModel.SnmpUser;
                _snmp.PassUserReadV3 = snmpModel.SnmpPass;
                _snmp.PassUserWriteV3 = snmpModel.SnmpPass;
                _snmp.ContextNameV3 = snmpModel.SnmpContext;
                // The model's Encryption string feeds AuthenticationLevelV3 and its Authentication
                // string feeds AuthenticationHashV3. For example, Encryption "AES256" becomes
                // PrivacyProtocols.AES256, while an unlisted value such as "AES" becomes None.
                _snmp.AuthenticationLevelV3 = GetPrivacyProtocols(snmpModel.Encryption);
                _snmp.AuthenticationHashV3 = GetAuthenticationDigests(snmpModel.Authentication);
                _snmp.PrivacyPassword = snmpModel.SnmpEncryptionPass;
            }
            else
            {
                // Any community not flagged as version 3 is treated as version 2, and only the
                // community strings are copied. The version 3 fields keep whatever defaults
                // SnmpEntry gives them.
                _snmp.Version = SnmpVersion.Version2;
                _snmp.CommunityRead = snmpModel.ReadingCommunity;
                _snmp.CommunityWrite = snmpModel.WritingCommunity;
            }

            return _snmp;
        }

        /// <summary>
        /// Any unmatched input returns AuthenticationDigests.None instead of throwing. A C# switch
        /// on a null string also falls to default, so null gives None too.
        /// </summary>
        private AuthenticationDigests GetAuthenticationDigests(string authenticationAlgorithm)
        {
            switch (authenticationAlgorithm)
            {
                case AUTH_ALGORITHM_MD5:
                    {
                        return AuthenticationDigests.MD5;
                    }
                case AUTH_ALGORITHM_SHA1:
                    {
                        return AuthenticationDigests.SHA1;
                    }
                default:
                    {
                        return AuthenticationDigests.None;
                    }
            }
        }

        /// <summary>
        /// Follows the same pattern as GetAuthenticationDigests: an exact name match returns its
        /// protocol, and anything else, including null, returns PrivacyProtocols.None.
        /// </summary>
        private PrivacyProtocols GetPrivacyProtocols(string cryptographyAlgorithm)
        {
            switch (cryptographyAlgorithm)
            {
                case CRYPTOGRAPHY_ALGORITHM_AES128:
                    {
                        return PrivacyProtocols.AES128;
                    }
                case CRYPTOGRAPHY_ALGORITHM_AES192:
                    {
                        return PrivacyProtocols.AES192;
                    }
                case CRYPTOGRAPHY_ALGORITHM_AES256:
                    {
                        return PrivacyProtocols.AES256;
                    }
                case CRYPTOGRAPHY_ALGORITHM_DES:
                    {
                        return PrivacyProtocols.DES;
                    }
                case CRYPTOGRAPHY_ALGORITHM_TripleDES:
                    {
                        return PrivacyProtocols.TripleDES;
                    }
                default:
                    {
                        return PrivacyProtocols.None;
                    }
            }
        }
    }
}
