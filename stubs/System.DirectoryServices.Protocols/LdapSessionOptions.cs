// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the session
// options 009, 055, 056 and 078 set before binding: protocol version, LDAPS and the server
// certificate check.
using System.Security.Cryptography.X509Certificates;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// Decides whether the server certificate of an LDAPS connection is accepted.
    /// </summary>
    public delegate bool VerifyServerCertificateCallback(LdapConnection connection, X509Certificate certificate);

    /// <summary>
    /// Options of an LdapConnection's session; they take effect when the connection is made.
    /// </summary>
    public class LdapSessionOptions
    {
        private int _protocolVersion = 3;

        internal LdapSessionOptions()
        {
        }

        /// <summary>LDAP protocol version, 3 unless set.</summary>
        public int ProtocolVersion
        {
            get { return _protocolVersion; }
            set
            {
                if (value != 2 && value != 3)
                    throw new LdapException(89, "The parameter is incorrect.", null);
                _protocolVersion = value;
            }
        }

        /// <summary>Connect over TLS (LDAPS).</summary>
        public bool SecureSocketLayer { get; set; }

        /// <summary>
        /// Checks the server certificate instead of the default check (a certificate that chains to
        /// a trusted root and matches the host).
        /// </summary>
        public VerifyServerCertificateCallback VerifyServerCertificate { get; set; }
    }
}
