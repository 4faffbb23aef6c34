/*
 * Authenticates a user from a domain, logon and password triple, and records the outcome in error
 * fields, a trace file and the activity event log. Process first resolves the user from the cache
 * or, failing that, from the directory to fill the email and name fields. When new authentication
 * is on and the domain's connection settings enable integrated authentication, it binds through
 * LdapAuthentication and returns. Otherwise it checks the stored domain record, then either
 * authenticates against the directory by protocol or, for the local system domain, compares the
 * encrypted password with the stored one.
 */
using JalvaTec.tormeTro.Common.ActivitiesEventLog;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.Core;
using JalvaTec.Core.Security;
using JalvaTec.Core.Win32;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using AesCryptography = JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security.AesCryptography;
using Cryptography = JalvaTec.Core.Security.Cryptography;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class UserPasswordAuthentication : IAuthentication
    {
        TraceHelper _traceHelper;
        private bool _newAuthentication;

        private readonly IDomainConnectionSettingsService _domainConnectionSettingsService;
        private readonly IUserDomainRulesService _userDomainRulesService;

        public UserPasswordAuthentication(AccessUserAuthentication _objAccessUserAuthentication) : base(_objAccessUserAuthentication)
        {
            // Read once at construction, so each instance keeps the mode that was set when it was
            // created.
            _newAuthentication = Host.Business.Settings.NewAuthentication;
            _domainConnectionSettingsService = IoC.GetInstance().Get<IDomainConnectionSettingsService>();
            _userDomainRulesService = IoC.GetInstance().Get<IUserDomainRulesService>();
        }

        /// <summary>
        /// Every path inside the try returns its own result, so only an exception reaches the
        /// shared failure code after the catch. Failures set _errorId 1001001 and a description.
        /// </summary>
        public override bool Process()
        {
            var logon = string.Empty;
            var domainName = string.Empty;
            try
            {
                _traceHelper = new TraceHelper("UserPassAuthentication.txt");
                // authenticationData is read by position: index 0 is the domain, 1 the logon
                // (trimmed) and 2 the password. With fewer than three items ElementAt throws, and
                // the call ends in the catch.
                domainName = _domainName = objAccessUserAuthentication.authenticationData.ElementAt(0);
                logon = _login = objAccessUserAuthentication.authenticationData.ElementAt(1).Trim();
                string password = objAccessUserAuthentication.authenticationData.ElementAt(2);
                string fullDn = String.Empty;
                _traceHelper.Write($"domainName:\"{{{domainName}}}\" login:\"{{{logon}}}\"");
                _requestDomainName = domainName;
                // The user lookup uses the domain name mapped by the domain rules. The directory
                // query, connection settings and domain record below still use the requested name.
                var ruleDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(domainName);
                _domainName = ruleDomainName;
                var user = GetUser(ruleDomainName, logon);
                // fullDn is filled only here, when the user is not cached and the directory
                // returns a match; otherwise the OpenLDAP branch sees it empty.
                if (user == null)
                {
                    var rootUser = GetUserRootProperties(domainName, logon);
                    if (rootUser != null)
                    {
                        LoadUserProperties(rootUser);
                        fullDn = rootUser.fullDN;
                    }
                }
                
                if (_newAuthentication)
                {
                    _traceHelper.Write($"New authentication");
                    var domainConnection = _domainConnectionSettingsService.Retrieve(domainName);
                    // Without connection settings, or with integrated authentication disabled, new
                    // mode falls through to the DB checks below.
                    if (domainConnection != null && domainConnection.IntegratedAuthenticationEnabled)
                    {
                        _traceHelper.Write($"domainName:\" {domainName}\" login sem trim:\"{logon}");
                        try
                        {
                            _traceHelper.Write(
                                $@"Server:{domainConnection.ServerAddress},Domain:{domainConnection.DomainName},Logon:{logon},IgnoreDomain:{domainConnection.IgnoreDomain.ToString()}.");
                            // A bind failure arrives as LdapConnectionException and is reported as
                            // an invalid login. Any other exception goes to the outer catch.
                            LdapAuthentication la = new LdapAuthentication(domainConnection);
                            la.AuthenticateEndUser(logon, password);
                            _traceHelper.Write("auth AD ok");
                            JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                                ActivitiesSources.tormeTroHostAccess,
                                $"{ResourceHelper.GetString("UserSucessAD")} {domainName}/{logon}",
                                EventLogEntryType.Information, ActivitiesType.General);
                            return true; 
                            
                        }
                        catch (LdapConnectionException ex)
                        {
                            _errorId = 1001001;
                            _errorDescription = "Login inválido!";
                            _traceHelper.Write("login invalido 11");
                            _traceHelper.Write($"Login Invalido : {ex}");
                            JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                                ActivitiesSources.tormeTroHostAccess,
                                $"{ResourceHelper.GetString("AutenticFaillAD")} {domainName}/{logon}",
                                EventLogEntryType.Information, ActivitiesType.General);
                            return false;
                        }
                        
                    }
                }

                ////Authentication on DB        
                var domain = GetDomainOnDB(domainName);

                // A non-local domain must enable at least one directory protocol. A missing or
                // protocol-less domain fails without publishing an activity entry.
                if (domain == null || (!domain.IsLocal && !domain.UseLDAP && !domain.UseWinNT && !domain.UseOpenLDAP))
                {
                    _errorId = 1001001;
                    _errorDescription = "Domínio inválido";
                    _traceHelper.Write("login invalido 0");
                    return false;
                }

                _traceHelper.Write("old authentication");

                if (!domain.IsLocal)
                {
                    var remotelogon = logon.Trim();

                    // Protocol choice follows assignment order. WinNT is the default, LDAP or
                    // LDAPS (chosen by LdapUseSSL) replaces it, UseWinNT overrides LDAP, and
                    // UseOpenLDAP overrides both.
                    DirectoryProtocols directoryService = DirectoryProtocols.WinNT;

                    if (domain.UseLDAP)
                    {
                        if (domain.LdapUseSSL)
                            directoryService = DirectoryProtocols.LDAPS;
                        else
                            directoryService = DirectoryProtocols.LDAP;
                    }

                    if (domain.UseWinNT)
                        directoryService = DirectoryProtocols.WinNT;

                    string searchBaseDN = "";
                    if (domain.UseOpenLDAP)
                    {
                        directoryService = DirectoryProtocols.OpenLDAP;
                        // For OpenLDAP the bind name is a distinguished name. It is either the one
                        // found in the directory earlier or one built from the search base in the
                        // domain's user search record.
                        searchBaseDN = new RepositorioAdoUserSearch().RetrieveByDomainId(domain.LocalDomainID).UserSearchBaseDN;
                        remotelogon = fullDn;
                        if (string.IsNullOrEmpty(fullDn))
                        {
                            _traceHelper.Write($"fullDn: {fullDn}");
                            var fullDnFilter = $"{Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "LDAPFullDnFilter", "cn")}";
                            // The attribute name comes from the LDAPFullDnFilter registry value,
                            // default "cn". Logon "user1" with base "ou=people,dc=example" gives
                            // "cn=user1,ou=people,dc=example".
                            remotelogon = $"{fullDnFilter}={logon},{searchBaseDN}";
                        }
                    }
                    _traceHelper.Write($"domainName:\" {domainName}\" login sem trim:\"{logon}");
                    _traceHelper.Write($"loginName: {remotelogon}");
                    // searchBaseDN stays empty for every protocol except OpenLDAP.
                    if (Authentications.Authenticate(domainName, domain.AddressName, remotelogon, password, domain.LdapPort,
                        false, false, directoryService, domain.LdapUseSSL, searchBaseDN))
                    {
                        _traceHelper.Write($"auth AD ok");
                        JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                            ActivitiesSources.tormeTroHostAccess,
                            $"{ResourceHelper.GetString("UserSucessAD")} {domainName}/{logon}",
                            EventLogEntryType.Information, ActivitiesType.General);
                        return true;
                    }
                    else
                    {
                        _errorId = 1001001;
                        _errorDescription = "Login inválido!";
                        _traceHelper.Write("login invalido 11");
                        JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                            ActivitiesSources.tormeTroHostAccess,
                            $"{ResourceHelper.GetString("AutenticFaillAD")} {domainName}/{logon}",
                            EventLogEntryType.Information, ActivitiesType.General);
                        return false;
                    }
                }

                // Only the local system domain reaches this point. It needs
                // AllowAuhtFromSystemDomain, then a cached user, because local passwords are
                // looked up by UserID.
                if (domain.IsLocal && !Host.Business.Settings.AllowAuhtFromSystemDomain)
                {
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";
                    _traceHelper.Write("login invalido 12");
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        $"{ResourceHelper.GetString("AutenticFaillDomainNotFound")} {domainName}/{logon}",
                        EventLogEntryType.Information, ActivitiesType.General);
                    return false;
                }

                if (user == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";
                    _traceHelper.Write("login invalido 13");
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        $"{ResourceHelper.GetString("AutenticFaillUserOrDomainNotFound")} {domainName}/{logon}",
                        EventLogEntryType.Information, ActivitiesType.General);
                    return false;
                }

                _traceHelper.Write("autenticando no banco");

                // Get user password
                Host.Cache.Business.UserLocalPass userLocalPass =
                    CacheRepositoryIoC.GetInstance().Get<IRepositorioUserLocalPass>().Retrieve(
                        user.UserID);

                // A user with no stored local password gets its own error description but is
                // logged as a bad password.
                if (userLocalPass == null)
                {
                    _errorId = 1001001;
                    _errorDescription = "Senha não cadastrada!";
                    _traceHelper.Write("senha nao cadastrada");

                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        $"{ResourceHelper.GetString("AutenticFaillBadPassword")} {domainName}/{logon}",
                        EventLogEntryType.Information, ActivitiesType.General);

                    return false;
                }

                string mypass = string.Empty;
                // The entered password is encrypted with the scheme chosen by Is360SyncEnabled and
                // compared as a string with the stored value. The stored value therefore matches
                // only if it was written under the same setting.
                if (Settings.Is360SyncEnabled)
                {
                    mypass = AesCryptography.Encrypt(password);
                }
                else
                {
                    mypass = Cryptography.Encrypt("<encryption-key>", password);
                }

                if (!userLocalPass.UserPassword.Equals(mypass))
                {
                    _errorId = 1001001;
                    _errorDescription = "Login inválido!";
                    _traceHelper.Write("login invalido 20");
                    JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                        ActivitiesSources.tormeTroHostAccess,
                        $"{ResourceHelper.GetString("AutenticFaillBadPassword")} {domainName}/{logon}",
                        EventLogEntryType.Information, ActivitiesType.General);
                    return false;
                }

                _traceHelper.Write("autenticacao no banco ok");
                JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                    ActivitiesSources.tormeTroHostAccess,
                    $"Usuário autenticação com sucesso no domínio do sistema: {domainName}/{logon}",
                    EventLogEntryType.Information, ActivitiesType.General);
                return true;
            }
            catch (Exception e)
            {
                _traceHelper.Write($"Exception:{e.Message}");
                _traceHelper.Write($"StackTrace: {e.StackTrace}");
                JalvaTec.tormeTro.Common.ActivitiesEventLog.Activity.Publish(
                    ActivitiesSources.tormeTroHostAccess,
                    $"{ResourceHelper.GetString("AutenticFaillUserPassEx")} {e.Message + " " + e.StackTrace} , {domainName}/{logon}",
                    EventLogEntryType.Information, ActivitiesType.General);
            }

            // Reached only from the catch, so any exception is reported as an invalid login.
            _errorId = 1001001;
            _errorDescription = "Login inválido!";
            return false;
        }

        /// <summary>
        /// When a default email is configured, it becomes _email and the directory address is kept
        /// in _ownEmail; otherwise both take the directory address.
        /// </summary>
        private void LoadUserProperties(RootUser rootUser)
        {
            _traceHelper.Write("Achou user");
            if (HasDefaultEmail())
            {
                _email = GetDefaultEmail();
                _ownEmail = rootUser.email;
            } 
            else 
            {
                _email = rootUser.email;
                _ownEmail = rootUser.email;
            }
            _fullName = rootUser.fullName;
        }

        /// <summary>
        /// Queries the directory with the entered domain plus a trailing semicolon, and the logon.
        /// Returns null when no JSON comes back, else the first listed user whose logon equals the
        /// entered one, ignoring case.
        /// </summary>
        private RootUser GetUserRootProperties(string enteredDomainName, string enteredLogonName)
        {
            _traceHelper.Write("nao Achou user no banco");
            UsersManager usManager = new UsersManager();

            string users = usManager.GetUsers($"{enteredDomainName};", enteredLogonName);

            if (users == null)
            {
                return null;
            }
            _traceHelper.Write("Achou users no ad");

            AccessUsers au = JsonConvert.DeserializeObject<AccessUsers>(users);
            return au.userList.FirstOrDefault(u => u.logon.Equals(enteredLogonName, StringComparison.InvariantCultureIgnoreCase));

        }
        /// <summary>
        /// Applies only with new authentication off and 360 sync enabled: a non-local domain from
        /// the ADO repository is returned directly. A local or missing one falls back to the cached
        /// domain repository, which is the only source in every other case.
        /// </summary>
        private Host.Cache.Business.Domain GetDomainOnDB(string enteredDomainName)
        {
            if (!_newAuthentication && Settings.Is360SyncEnabled)
            {
                var domain = new RepositorioAdoDomain().RetrieveByName(enteredDomainName);
                if (domain != null && !domain.IsLocal)
                    return domain;
            }
            
            return CacheRepositoryIoC.GetInstance().Get<IRepositorioDomain>().RetrieveByName(enteredDomainName);
        }
    }
}
