/*
 * Tests whether the search user configured for an integrated domain can bind to that domain's
 * directory. TestIntegratedDomainConnection picks a protocol from the domain's flags. Authenticate
 * then reads the UseGC registry value and decrypts the stored password, and ValidateUser makes one
 * bind attempt for that protocol. Unlike Authentication.ValidUser, failures are not collected:
 * they propagate and are wrapped once at the top in IntegratedDomainConnectionException with the
 * domain name. Only a protocol without a case returns false.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net;
using Novell.Directory.Ldap;
using AuthenticationTypes = System.DirectoryServices.AuthenticationTypes;
using JalvaTec.Core.Globalization;
using ServiceClasses=JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using JalvaTec.Core.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper
{
    public class IntegratedDomainConnectionTester
    {
        /// <summary>
        /// Registry, decryption and bind failures all end in the wrapping catch, so callers see a
        /// single exception type.
        /// </summary>
        public static bool TestIntegratedDomainConnection(Cache.Business.Domain domain, Cache.Business.UserSearch searchUser)
        {
            try
            {
                ServiceClasses.DirectoryProtocols protocol = GetProtocol(domain);

                // SSL counts as SSL OpenLDAP only for OpenLDAP domains; for other domains
                // GetProtocol has already turned it into LDAPS.
                bool isSslOpenLDAP = domain.LdapUseSSL && protocol.Equals(ServiceClasses.DirectoryProtocols.OpenLDAP);

                return Authenticate(domain.Name, domain.AddressName, searchUser.UserSearchLogon, searchUser.UserSearchPassWord, domain.LdapPort, domain.LdapUseSSL, domain.LdapCheckCertificate, protocol, isSslOpenLDAP, searchUser.UserSearchBaseDN);
            }
            catch (Exception exc)
            {
                throw new IntegratedDomainConnectionException(exc.Message, exc) { DomainName = domain.Name };
            }
        }

        private static bool Authenticate(string domainName, string addressName, string userSearchLogon, string userSearchPassword, int ldapPort, bool ldapUseSSL, bool ldapCheckCertificate, ServiceClasses.DirectoryProtocols protocol, bool isSSlOpenLDAP, string userSearchBaseDN)
        {
            // Read from LocalMachine with a default of true. Here it replaces the protocol's
            // scheme rather than adding a separate attempt.
            bool useGC = Convert.ToBoolean(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "UseGC", "true").ToString());

            // The stored search password is encrypted; an empty result after decryption fails the
            // blank-password check.
            userSearchPassword = CryptoRijndaelManagedHelper.Decrypt(userSearchPassword);

            return ValidateUser(domainName, addressName, userSearchLogon, userSearchPassword, useGC, protocol, ldapCheckCertificate, ldapPort, isSSlOpenLDAP, userSearchBaseDN);
        }

        private static bool ValidateUser(string domain, string ipAddress, string logon, string password, bool useGC, ServiceClasses.DirectoryProtocols protocol, bool ldapsCheckCertificate, int port, bool isSslOpenLDAP, string baseDN = "")
        {
            if (string.IsNullOrEmpty(password)) throw new ArgumentException("User password cannot be blank or null.");

            GlobalizationSettings.InitializeCulture();

            switch (protocol)
            {
                case ServiceClasses.DirectoryProtocols.WinNT:
                case ServiceClasses.DirectoryProtocols.LDAP:
                    using (DirectoryEntry entry = new DirectoryEntry((useGC ? "GC" : protocol.ToString()) + "://" + domain, domain + "\\" + logon, password, AuthenticationTypes.Secure))
                    {
                        entry.NativeObject.Equals(null);

                        return true; //não utilizaremos dados do usuário, apenas verificar se a aplicação pode conectar no domínio
                    }
                case ServiceClasses.DirectoryProtocols.LDAPS:
                    //Os parametros de conexão para este objeto são diferentes dos parametros para a classe DirectoryEntry
                    //(que utiliza indiretamente o objeto LdapConnection).
                    //O método AuthenticateLDAPUser reproduz as configurações para DirectoryEntry utilizadas nos parametros
                    //de conexão de LdapConnection
                    return AuthenticateLDAPUser(domain, ipAddress, port, ldapsCheckCertificate, logon, password);
                case ServiceClasses.DirectoryProtocols.OpenLDAP:
                    if (isSslOpenLDAP)
                    {
                        return AuthenticateLDAPUser("", ipAddress, port, ldapsCheckCertificate, logon, password);
                    }
                    else
                    {
                        try
                        {
                            // A failed plain bind is swallowed so the DirectoryEntry attempt runs;
                            // only that second attempt's exception reaches the caller.
                            return BindOpenLDAPUser(ipAddress, logon, password, port);
                        }
                        catch { } //tenta passar essa configuração nula para a validação seguinte

                        return AuthenticateNativeOpenLDAPUser(ipAddress, logon, password, baseDN);
                    }
                default:
                    // Local and NCS return false without contacting any server.
                    return false;
            }
        }

        private static bool AuthenticateNativeOpenLDAPUser(string ipAddress, string logon, string password, string baseDN)
        {
            using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + ipAddress + "/" + baseDN, logon, password, AuthenticationTypes.None))
            {
                entry.NativeObject.Equals(null);

                return true; //não utilizaremos dados do usuário, apenas verificar se a aplicação pode conectar no domínio
            }
        }

        /// <summary>
        /// Connects and binds with the logon as given; returns true only if neither call throws.
        /// </summary>
        private static bool BindOpenLDAPUser(string ipAddress, string logon, string password, int port)
        {
            var connection = new Novell.Directory.Ldap.LdapConnection();

            connection.Connect(ipAddress, port);
            connection.Bind(logon, password);

            return true; //não utilizaremos dados do usuário, apenas verificar se a aplicação pode conectar no domínio
        }

        /// <summary>
        /// Same bind as Authentication.Authenticate: LDAP v3 over SSL, basic authentication, a
        /// timeout of Settings.LdapsTimeout seconds, and the domain added to the credential unless
        /// blank. Turning certificate checking off installs a callback that accepts every
        /// certificate.
        /// </summary>
        private static bool AuthenticateLDAPUser(string domain, string ipAddress, int port, bool checkCertificate, string user, string password)
        {
            System.DirectoryServices.Protocols.LdapConnection ldapConnection = new System.DirectoryServices.Protocols.LdapConnection(ipAddress + ":" + port);

            LdapSessionOptions options = ldapConnection.SessionOptions;

            options.ProtocolVersion = 3;
            options.SecureSocketLayer = true;

            if (!checkCertificate)
            {
                options.VerifyServerCertificate = new VerifyServerCertificateCallback((con, cer) => { return true; } );
            }

            ldapConnection.AuthType = AuthType.Basic;
            NetworkCredential credentials = domain.Trim() == "" ? new NetworkCredential(user, password) : new NetworkCredential(user, password, domain);

            ldapConnection.Credential = credentials;
            ldapConnection.Timeout = TimeSpan.FromSeconds(Settings.LdapsTimeout);
            ldapConnection.Bind();

            return true; //não utilizaremos dados do usuário, apenas verificar se a aplicação pode conectar no domínio
        }

        /// <summary>
        /// Precedence is UseOpenLDAP, then LdapUseSSL, then UseWinNT, with LDAP as the default. A
        /// domain flagged for both SSL and WinNT gets LDAPS.
        /// </summary>
        private static ServiceClasses.DirectoryProtocols GetProtocol(Cache.Business.Domain domain)
        {
            ServiceClasses.DirectoryProtocols protocol = ServiceClasses.DirectoryProtocols.LDAP;

            if (domain.UseOpenLDAP)
            {
                return ServiceClasses.DirectoryProtocols.OpenLDAP;
            }

            if (domain.LdapUseSSL)
            {
                protocol = ServiceClasses.DirectoryProtocols.LDAPS;
            }
            else if (domain.UseWinNT)
            {
                protocol = ServiceClasses.DirectoryProtocols.WinNT;
            }

            return protocol;
        }
    }
}
