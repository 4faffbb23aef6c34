/*
 * Checks whether a logon and password are accepted by a directory server. It can try a global
 * catalog bind first, then tries one bind path chosen by the protocol. Each failed attempt is
 * caught and adds a localized message to a shared error text, so later attempts still run, and the
 * first bind that succeeds returns true. When every attempt fails, ValidUser either throws an
 * exception carrying that text or returns false. The LDAPS and SSL OpenLDAP paths go through
 * Authenticate.
 */
using System;
using System.Text;
using JalvaTec.Core.Globalization;
using System.DirectoryServices;
using JalvaTec.Core.Win32;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Novell.Directory.Ldap;
using AuthenticationTypes = System.DirectoryServices.AuthenticationTypes;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects
{
    public class Authentication : MarshalByRefObject
    {   
        /// <summary>
        /// Returns true for any call, so a caller can check that the object still answers.
        /// </summary>
        public bool IsAlive() { return true; }

        /// <summary>
        /// Returns true as soon as one bind succeeds. Local and NCS have no case in the switch, so
        /// for them only the global catalog attempt can succeed.
        /// </summary>
        public bool ValidUser(string domain, string ipAddress, string logon, string password, bool raiseException, bool isUseGC, DirectoryProtocols protocol, bool ldapsCheckCertificate, int port, bool isSslOpenLDAP, string baseDN = "")
        {
            // Checked before any directory contact, and thrown whatever raiseException says.
            if (String.IsNullOrEmpty(password)) throw new Exception("Invalid  redentials (blank pass).");

            GlobalizationSettings.InitializeCulture();
            // Collects one message per failed attempt, joined by CRLF. With protocol Local and
            // isUseGC false it stays empty, so the exception thrown has an empty message.
            string error = "";

            // A global catalog failure does not end the method; control falls through to the
            // protocol's own attempt.
            if (isUseGC && !DirectoryProtocols.OpenLDAP.Equals(protocol)) //open ldap não tem GC, somente primarytedc
            {
                try
                {
                    using (DirectoryEntry entry = new DirectoryEntry("GC://" + domain,
                    domain + "\\" + logon, password, AuthenticationTypes.Secure))
                    {
                        // Reading NativeObject forces the bind. Constructing the DirectoryEntry
                        // alone does not contact the server, so bad credentials throw here.
                        entry.NativeObject.Equals(null);
                        entry.Dispose();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    error = ResourceHelper.GetString("Failure") + " GC: " + ex.Message;
                }
            }

            switch (protocol)
            {
                case DirectoryProtocols.LDAP:
                    try
                    {
                        // When the LocalMachine value LdapConnection reads true (default False),
                        // the bind uses LdapConnectionHelper with basic authentication on
                        // ipAddress and port instead of DirectoryEntry. Text that
                        // Convert.ToBoolean cannot parse throws and is recorded as an LDAP
                        // failure.
                        if (Convert.ToBoolean(Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "LdapConnection", "False").ToString()))
                        {
                            // The constructor throws ArgumentException when ipAddress, domain,
                            // logon or password is empty, and that exception lands in the catch
                            // below.
                            LdapConnectionHelper connectionHelper = new LdapConnectionHelper(ipAddress, domain, logon, password, port.ToString(), false);

                            connectionHelper.Connect();

                            return true;
                        }

                        using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain,
                        domain + "\\" + logon, password, AuthenticationTypes.Secure))
                        {
                            entry.NativeObject.Equals(null);
                            entry.Dispose();
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error += "\r\n" + ResourceHelper.GetString("Failure") + " LDAP: " + ex.Message;
                    }
                    break;
                case DirectoryProtocols.LDAPS:
                    try
                    {
                        // Binds over SSL with the domain added to the credential; failures here
                        // are also labelled LDAP in the error text.
                        return Authenticate(domain, ipAddress, port, ldapsCheckCertificate, logon, password);
                    }
                    catch (Exception ex)
                    {
                        error += "\r\n" + ResourceHelper.GetString("Failure") + " LDAP: " + ex.Message;
                    }
                    break;
                case DirectoryProtocols.WinNT:
                    try
                    {
                        using (DirectoryEntry entry = new DirectoryEntry("WinNT://" + domain ,
                        domain + "\\" + logon, password, AuthenticationTypes.Secure))
                        {
                            entry.NativeObject.Equals(null);
                            entry.Dispose();
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        error += "\r\n" + ResourceHelper.GetString("Failure") + " WinNT: " + ex.Message;
                    }
                    break;
                case DirectoryProtocols.OpenLDAP:
                    if (isSslOpenLDAP)
                    {
                        try
                        {
                            // An empty domain makes Authenticate build a credential from logon and
                            // password only.
                            return Authenticate("", ipAddress, port, ldapsCheckCertificate, logon, password);
                        }
                        catch (Exception ex)
                        {
                            error += "\r\n" + ResourceHelper.GetString("Failure") + " OPENLDAP & SSL: " + ex.Message;
                        }
                    }
                    else
                    {
                        try
                        {
                            // First OpenLDAP attempt is a plain bind with the logon as given; the
                            // finally disconnects whether or not the bind succeeds.
                            var connection = new Novell.Directory.Ldap.LdapConnection();

                            try
                            {
                                connection.Connect(ipAddress, port);
                                connection.Bind(logon, password);

                                return true;
                            }
                            finally
                            {
                                connection.Disconnect();
                            }
                        }
                        catch (Exception ex1)
                        {
                            error += "\r\n" + ResourceHelper.GetString("Failure") + " OPENLDAP Bind user(" + logon + "): " + ex1.Message;
                        }

                        try
                        {
                            using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + ipAddress + "/" + baseDN,
                                logon, password, AuthenticationTypes.None))
                            {
                                entry.NativeObject.Equals(null);
                                entry.Dispose();
                                entry.Dispose();
                                return true;
                            }
                        }
                        catch (Exception ex2)
                        {
                            error += "\r\n" + ResourceHelper.GetString("Failure") + " OPENLDAP NativeObject user(" + logon + "): " + ex2.Message;
                        }
                    }
                    break;
            }

            // Every attempt failed by this point, so raiseException decides between throwing the
            // collected messages and returning false.
            if (raiseException)
            {
                throw new Exception(error);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when Bind returns; a rejected bind, certificate or timeout failure
        /// surfaces as an exception for the caller to record. The timeout comes from
        /// Settings.LdapsTimeout, in seconds.
        /// </summary>
        private bool Authenticate(string domain, string ipAddress, int port, bool checkCertificate, string user, string password)
        {
            using var ldapConnection = new System.DirectoryServices.Protocols.LdapConnection(ipAddress + ":" + port);

            LdapSessionOptions options = ldapConnection.SessionOptions;

            options.ProtocolVersion = 3;
            options.SecureSocketLayer = true;

            if (!checkCertificate)
            {
                // With certificate checking off, this callback accepts every server certificate.
                options.VerifyServerCertificate = (con, cer) => { return true; };
            }

            ldapConnection.AuthType = AuthType.Basic;
            // A blank or whitespace domain gives a credential without a domain. Domain must not be
            // null, since Trim is called on it.
            NetworkCredential credentials = domain.Trim() == "" ? new NetworkCredential(user, password) : new NetworkCredential(user, password, domain);

            ldapConnection.Credential = credentials;
            ldapConnection.Timeout = TimeSpan.FromSeconds(Settings.LdapsTimeout);
            ldapConnection.Bind();

            return true;
        }

    }
}
