using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Directory queries of the printers' panels: domains, users, groups and memberships of the
    /// cache, plus the users found in the directory of a domain integrated at this host (a domain
    /// with a search account), through the ActiveDirectoryManager. Answers are JSON texts.
    /// </summary>
    public class UsersManager
    {
        /// <summary>
        /// The names of the cache's domains (Access_DomainListResult).
        /// </summary>
        public string GetDomains()
        {
            var result = new AccessDomains();
            foreach (Cache.Business.Domain domain in CacheRepositoryIoC.GetInstance().Get<IRepositorioDomain>().RetrieveAll() ?? new List<Cache.Business.Domain>())
            {
                result.domainList.Add(domain.Name);
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Users of the domains ("a;b;") whose logon or full name contains the filter, from the
        /// cache and, for an integrated domain, from its directory (there the filter is the logon).
        /// With no domain the answer is EmptyDomainError.
        /// </summary>
        public string GetUsers(string domains, string filter)
        {
            List<string> domainNames = SplitDomains(domains);
            if (domainNames.Count == 0)
            {
                return JsonConvert.SerializeObject(new EmptyDomainError());
            }

            var result = new AccessUsers();
            IRepositorioUser users = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>();

            foreach (string domainName in domainNames)
            {
                result.GetUsers(users.RetrieveByFilterAndDomainName(filter ?? string.Empty, domainName) ?? new List<User>());
                result.GetAdUsers(GetDirectoryUsers(domainName, filter));
            }

            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Groups of the domains whose name contains the filter (Access_GroupListResult).
        /// </summary>
        public string GetGroups(string domains, string filter)
        {
            var result = new AccessGroups();

            foreach (Cache.Business.Domain domain in SplitDomains(domains).Select(FindDomain).Where(d => d != null))
            {
                result.groupList.AddRange(new RepositorioAdoDomainGroup().RetrieveAllByDomainId(domain.DomainID)
                                                                           .Where(g => Contains(g.Name, filter))
                                                                           .Select(g => g.Name));
            }

            return JsonConvert.SerializeObject(result);
        }

        public bool IsMember(string domain, string group, string userLogon)
        {
            return IsMember(domain, group, userLogon, false);
        }

        /// <summary>
        /// Whether the user is a member of the group of the domain; with useUserAliases a
        /// membership of a main user the logon is an alias of counts too.
        /// </summary>
        public bool IsMember(string domain, string group, string userLogon, bool useUserAliases)
        {
            Cache.Business.Domain cacheDomain = FindDomain(domain);
            User user = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>().RetrieveByLogonName(userLogon, domain);
            if (cacheDomain == null || user == null)
            {
                return false;
            }

            DomainGroup domainGroup = new RepositorioAdoDomainGroup().RetrieveAllByDomainId(cacheDomain.DomainID)
                                                                     .FirstOrDefault(g => string.Equals(g.Name, group, StringComparison.InvariantCultureIgnoreCase));
            if (domainGroup == null)
            {
                return false;
            }

            var candidates = new List<User> { user };
            if (useUserAliases && user.AliasesUsersList != null)
            {
                candidates.AddRange(user.AliasesUsersList.Where(u => u != null));
            }

            var memberships = new RepositorioAdoUserDomainGroup();
            return candidates.Any(u => memberships.RetrieveAllByUser(u.UserID).Any(m => m.UserDomainGroupID == domainGroup.DomainGroupID));
        }

        /// <summary>
        /// The cache user with the e-mail, as a user list of one (empty when none).
        /// </summary>
        public string GetUserByEmail(string email)
        {
            var result = new AccessUsers();
            User user = CacheRepositoryIoC.GetInstance().Get<IRepositorioUser>().RetrieveByEmail(email);
            if (user != null)
            {
                result.GetUsers(new List<User> { user });
            }

            return JsonConvert.SerializeObject(result);
        }

        private static List<string> SplitDomains(string domains)
        {
            return (domains ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                            .Select(d => d.Trim())
                                            .Where(d => d.Length > 0)
                                            .ToList();
        }

        private static Cache.Business.Domain FindDomain(string domainName)
        {
            return CacheRepositoryIoC.GetInstance().Get<IRepositorioDomain>().RetrieveByName(domainName);
        }

        private static bool Contains(string value, string filter)
        {
            return string.IsNullOrEmpty(filter) || (value ?? string.Empty).IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Users of an integrated domain's directory; none for a domain without a search account
        /// (and with the 360 synchronization, where the cache keeps no search accounts).
        /// </summary>
        private static List<ActiveDirectoryManager.ActiveDirectory.UserProperties> GetDirectoryUsers(string domainName, string filter)
        {
            if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
            {
                return new List<ActiveDirectoryManager.ActiveDirectory.UserProperties>();
            }

            Cache.Business.Domain domain = new RepositorioAdoDomain().RetrieveByName(domainName);
            UserSearch userSearch = domain == null ? null : new RepositorioAdoUserSearch().RetrieveByDomainId(domain.LocalDomainID);
            if (userSearch == null || domain.IsLocal)
            {
                return new List<ActiveDirectoryManager.ActiveDirectory.UserProperties>();
            }

            var directory = new ActiveDirectoryManager.ActiveDirectory.ActiveDirectoryManager();
            string password = CryptoRijndaelManagedHelper.Decrypt(userSearch.UserSearchPassWord);
            string login = filter ?? string.Empty;

            if (domain.UseOpenLDAP)
            {
                return domain.LdapUseSSL
                    ? directory.GetUsersOpenLDAPSSL(domain.Name, domain.AddressName, domain.LdapPort.ToString(), domain.LdapCheckCertificate, userSearch.UserSearchBaseDN,
                                                    userSearch.UserSearchLogon, password, userSearch.UserSearchLoginFilter, login)
                    : directory.GetUsersOpenLDAP(domain.Name, domain.AddressName, userSearch.UserSearchBaseDN, userSearch.UserSearchLogon, password,
                                                 userSearch.UserSearchLoginFilter, login);
            }

            DomainProviders provider = domain.UseWinNT ? DomainProviders.WinNT : DomainProviders.LDAP;
            return directory.GetUsers(provider, domain.Name, userSearch.UserSearchLogon, password, AuthenticationTypes.Secure, login);
        }
    }
}
