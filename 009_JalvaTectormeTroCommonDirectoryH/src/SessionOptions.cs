/*
 * Session settings: a protocol version, an SSL switch, and a callback given the LdapConnection and
 * an X509Certificate that returns a bool.
 */
using System.DirectoryServices.Protocols;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.tormeTro.Common.DirectoryHelper
{
    public delegate bool VerifyCertificateCallback(LdapConnection connection, X509Certificate certificate);

    public class SessionOptions
    {
        public int ProtocolVersion { get; set; }

        public bool UseSSL { get; set; }

        public VerifyCertificateCallback VerifyCertificate { get; set; }
    }
}
