/*
 * Checks credentials against an LDAP server described by one DomainConnectionSettings object.
 * AuthenticateEndUser checks a person's typed credentials, and AuthenticateConfiguredDomainUser
 * checks the service account stored in the settings. Both build the connection with the same
 * authentication type, port, timeout, protocol version, SSL flag and certificate check, and then
 * call Connect. Either method returns true once Connect returns, so its only other outcome is an
 * exception. With DN lookup enabled, the end-user path first searches the directory to turn the
 * typed logon into a distinguished name.
 */
using JalvaTec.tormeTro.Common.DirectoryHelper;
using JalvaTec.tormeTro.Common.DirectoryHelper.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using AuthType = JalvaTec.tormeTro.Common.DirectoryHelper.AuthType;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class LdapAuthentication
    {
        private DomainConnectionSettings _domainConnectionSettings;

        public LdapAuthentication(DomainConnectionSettings domainConnectionSettings)
        {
            _domainConnectionSettings = domainConnectionSettings;
        }

        /// <summary>
        /// Example: with DN lookup on and a search match, the bind uses the match's
        /// DistinguishedName with useDn true. Otherwise the typed logon is passed unchanged with
        /// useDn false.
        /// </summary>
        public bool AuthenticateEndUser(string enteredLogonName, string password)
        {
            var dn = enteredLogonName;
            var useDn = false;

            if (_domainConnectionSettings.UseDnOnAuthentication)
            {
                string filter = GetSearchUserFilter(enteredLogonName);
                List<User> userResult = LdapSearcherUtils.CreateSearcher(_domainConnectionSettings).SearchUsers(_domainConnectionSettings.BaseDN, filter, JalvaTec.tormeTro.Common.DirectoryHelper.SearchScope.Subtree, false, false, false, false, false).ToList();

                // With several matches, the first result's DN is used.
                if (userResult.Count > 0)
                {
                    useDn = true;
                    dn = userResult[0].DistinguishedName;
                }
            }

            // AuthType is parsed from the setting's enum name, so the names must exist in both
            // enums or Enum.Parse throws. The certificate callback accepts a server certificate
            // only when X509Certificate2.Verify succeeds.
            LdapConnection ldapConnection = new LdapConnection(_domainConnectionSettings.ServerAddress, _domainConnectionSettings.DomainName, dn, password, useDn)
            {
                AuthType = (AuthType)Enum.Parse(typeof(AuthType), _domainConnectionSettings.AuthenticationType.ToString()),
                Port = _domainConnectionSettings.Port.ToString(),
                Timeout = Convert.ToInt32(_domainConnectionSettings.Timeout),
                SessionOptions = new SessionOptions
                {
                    ProtocolVersion = Convert.ToInt32(_domainConnectionSettings.LdapVersion),
                    UseSSL = _domainConnectionSettings.EnableSSL,
                    VerifyCertificate = (connect, certificate) => { return new X509Certificate2(certificate).Verify(); }
                }
            };

            ldapConnection.Connect();
            return true;
        }

        /// <summary>
        /// Binds with the stored logon and decrypted password. IgnoreDomain is passed as the last
        /// constructor flag, where the end-user path passes useDn.
        /// </summary>
        public bool AuthenticateConfiguredDomainUser()
        {
            LdapConnection ldapConnection = new LdapConnection(_domainConnectionSettings.ServerAddress, _domainConnectionSettings.DomainName, _domainConnectionSettings.Logon, _domainConnectionSettings.GetDecryptedPassword(), _domainConnectionSettings.IgnoreDomain)
            {
                AuthType = (AuthType)Enum.Parse(typeof(AuthType), _domainConnectionSettings.AuthenticationType.ToString()),
                Port = _domainConnectionSettings.Port.ToString(),
                Timeout = Convert.ToInt32(_domainConnectionSettings.Timeout),
                SessionOptions = new SessionOptions
                {
                    ProtocolVersion = Convert.ToInt32(_domainConnectionSettings.LdapVersion),
                    UseSSL = _domainConnectionSettings.EnableSSL,
                    VerifyCertificate = (connect, certificate) => { return new X509Certificate2(certificate).Verify(); }
                }
            };

            ldapConnection.Connect();
            return true;
        }

        /// <summary>
        /// Example: logon attribute "uid" and typed "jo(e" give "(uid=jo\28e)". With object class
        /// "person" the result is "(&amp;(objectClass=person)(uid=jo\28e))". The Logon key must be
        /// present or the indexer throws.
        /// </summary>
        private string GetSearchUserFilter(string enteredLogonName)
        {
            var filter = "(" + _domainConnectionSettings.AdvancedParameters[AdvancedParameters.Logon] + "=" + EscapeFilterValue(enteredLogonName) + ")";

            if (_domainConnectionSettings.AdvancedParameters.ContainsKey(AdvancedParameters.UserObjectClass) && !string.IsNullOrWhiteSpace(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserObjectClass]))
            {
                var filterByUserObjectClass = "(objectClass=" + _domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserObjectClass] + ")";
                return "(&" + filterByUserObjectClass + filter + ")";
            }
            else
                return filter;
        }

        /// <summary>
        /// Replaces each LDAP filter special character with a backslash and two hex digits, so the
        /// typed logon cannot change the filter's structure. Null or empty input is returned as it
        /// is.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var escaped = new StringBuilder();
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
    }
}
