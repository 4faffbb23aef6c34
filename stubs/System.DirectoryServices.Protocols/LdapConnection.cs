// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the LDAP
// connection that 009, 055, 056 and 078 bind and search with. Mono's own
// System.DirectoryServices.Protocols throws NotImplementedException on Bind, so this assembly takes
// its name (the parts reference this project, not the framework's) and hands the protocol work to
// Novell.Directory.Ldap from Mono's GAC.
//
// As in the framework: the server string is "host" or "host:port" (port 389, or 636 with
// SecureSocketLayer); AuthType.Basic is a simple bind as "domain\user" when the credential has a
// domain and as "user" otherwise; SendRequest binds first if Bind was not called; Timeout (30 s
// unless set) limits the connect and every operation; a server error answer to a request becomes
// DirectoryOperationException with the response, and a failed bind, an unreachable server or a
// timeout becomes LdapException with the LDAP error code. Search continuation references are not
// followed. LDAPS runs through TlsRelay (see there). Not available over Novell: Negotiate and
// External binds (LdapException 7).
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using NovellLdap = global::Novell.Directory.Ldap;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// A connection to an LDAP server.
    /// </summary>
    public class LdapConnection : IDisposable
    {
        private const int ServerDown = 81;
        private const int Timeout_ = 85;
        private const int ConnectError = 91;

        private readonly string _host;
        private readonly int? _port;
        private readonly LdapSessionOptions _sessionOptions = new LdapSessionOptions();
        private readonly X509CertificateCollection _clientCertificates = new X509CertificateCollection();
        private AuthType _authType = AuthType.Negotiate;
        private TimeSpan _timeout = TimeSpan.FromSeconds(30);
        private NetworkCredential _credential;
        private NovellLdap.LdapConnection _connection;
        private TlsRelay _relay;
        private bool _bound;
        private bool _disposed;

        /// <param name="server">"host" or "host:port".</param>
        public LdapConnection(string server)
        {
            if (server == null)
                throw new ArgumentNullException("server");
            // Only the first space-separated host is kept, whereas the framework class hands the
            // whole server string to the native LDAP library, which tries each listed host in
            // turn.
            string first = server.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0];
            int colon = first.LastIndexOf(':');
            int port;
            if (colon > 0 && int.TryParse(first.Substring(colon + 1), out port))
            {
                _host = first.Substring(0, colon);
                _port = port;
            }
            else
            {
                _host = first;
            }
        }

        /// <summary>How Bind authenticates; Negotiate unless set.</summary>
        public AuthType AuthType
        {
            get { return _authType; }
            set
            {
                if (!Enum.IsDefined(typeof(AuthType), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(AuthType));
                _authType = value;
            }
        }

        public LdapSessionOptions SessionOptions
        {
            get { return _sessionOptions; }
        }

        /// <summary>Client certificates for an LDAPS connection.</summary>
        public X509CertificateCollection ClientCertificates
        {
            get { return _clientCertificates; }
        }

        /// <summary>Time limit of the connect and of each operation.</summary>
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value < TimeSpan.Zero)
                    throw new ArgumentException("The timeout cannot be negative.", "value");
                _timeout = value;
            }
        }

        /// <summary>The credential Bind uses.</summary>
        public NetworkCredential Credential
        {
            set { _credential = value; }
        }

        /// <summary>Connects (if not yet connected) and binds with Credential.</summary>
        public void Bind()
        {
            Bind(_credential);
        }

        /// <summary>Connects (if not yet connected) and binds with <paramref name="newCredential"/>,
        /// which becomes the connection's credential.</summary>
        public void Bind(NetworkCredential newCredential)
        {
            ThrowIfDisposed();
            _credential = newCredential;
            _bound = false;

            // Any bind other than Basic fails here with LdapException code 7 before connecting,
            // unlike the framework's LdapConnection, which also performs Negotiate binds and
            // External binds with a client certificate.
            if (_authType != AuthType.Basic)
                throw new LdapException(7, "The authentication method is not supported.", null);

            string dn = null;
            string password = null;
            if (newCredential != null)
            {
                string user = newCredential.UserName ?? string.Empty;
                dn = string.IsNullOrEmpty(newCredential.Domain) ? user : newCredential.Domain + "\\" + user;
                password = newCredential.Password;
            }

            NovellLdap.LdapConnection connection = Connect();
            try
            {
                NovellLdap.LdapConstraints constraints = new NovellLdap.LdapConstraints();
                constraints.TimeLimit = TimeLimitMilliseconds();
                connection.Bind(_sessionOptions.ProtocolVersion, dn, password, constraints);
            }
            catch (NovellLdap.LdapException e)
            {
                throw ToLdapException(e);
            }
            _bound = true;
        }

        /// <summary>
        /// Sends <paramref name="request"/> (a SearchRequest) and returns the server's response.
        /// </summary>
        public DirectoryResponse SendRequest(DirectoryRequest request)
        {
            ThrowIfDisposed();
            if (request == null)
                throw new ArgumentNullException("request");
            SearchRequest search = request as SearchRequest;
            // Only searches get through; the framework class also sends add, modify, delete,
            // compare, modify-DN and extended requests through SendRequest.
            if (search == null)
                throw new NotSupportedException("Only search requests are supported.");

            if (!_bound)
                Bind();

            NovellLdap.LdapSearchConstraints constraints = new NovellLdap.LdapSearchConstraints();
            constraints.TimeLimit = TimeLimitMilliseconds();
            constraints.MaxResults = 0;
            constraints.ReferralFollowing = false;
            constraints.Dereference = NovellLdap.LdapSearchConstraints.DEREF_NEVER;
            if (search.Controls.Count > 0)
            {
                NovellLdap.LdapControl[] controls = new NovellLdap.LdapControl[search.Controls.Count];
                for (int i = 0; i < controls.Length; i++)
                {
                    DirectoryControl control = search.Controls[i];
                    controls[i] = new NovellLdap.LdapControl(control.Type, control.IsCritical, ToSbytes(control.GetValue()));
                }
                constraints.setControls(controls);
            }

            string filter = string.IsNullOrEmpty(search.Filter) ? "(objectClass=*)" : search.Filter.Trim();
            if (!filter.StartsWith("(", StringComparison.Ordinal))
                filter = "(" + filter + ")";
            string[] attributes = null;
            if (search.Attributes.Count > 0)
            {
                attributes = new string[search.Attributes.Count];
                search.Attributes.CopyTo(attributes, 0);
            }

            SearchResultEntryCollection entries = new SearchResultEntryCollection();
            NovellLdap.LdapSearchResults results;
            try
            {
                results = _connection.Search(search.DistinguishedName ?? string.Empty, (int)search.Scope, filter, attributes, false, constraints);
                while (results.hasMore())
                {
                    NovellLdap.LdapEntry entry;
                    try
                    {
                        // A continuation reference is skipped and never reaches the returned
                        // SearchResponse, whereas the framework's SearchResponse lists such
                        // references in its References collection.
                        entry = results.next();
                    }
                    catch (NovellLdap.LdapReferralException)
                    {
                        // A search continuation reference; not followed.
                        continue;
                    }
                    entries.Add(ToEntry(entry));
                }
            }
            catch (NovellLdap.LdapException e)
            {
                if (IsClientSideError(e.ResultCode))
                    throw ToLdapException(e);
                SearchResponse failed = new SearchResponse(entries, (ResultCode)e.ResultCode, e.LdapErrorMessage, e.MatchedDN, new DirectoryControl[0]);
                throw new DirectoryOperationException(failed, e.Message);
            }

            List<DirectoryControl> responseControls = new List<DirectoryControl>();
            NovellLdap.LdapControl[] returned = results.ResponseControls;
            if (returned != null)
            {
                foreach (NovellLdap.LdapControl control in returned)
                    responseControls.Add(DirectoryControl.FromResponse(control.ID, ToBytes(control.getValue()), control.Critical));
            }
            return new SearchResponse(entries, ResultCode.Success, null, null, responseControls.ToArray());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            _disposed = true;
            if (disposing && _connection != null)
            {
                try
                {
                    _connection.Disconnect();
                }
                catch (NovellLdap.LdapException)
                {
                }
                _connection = null;
            }
            if (disposing && _relay != null)
            {
                _relay.Dispose();
                _relay = null;
            }
        }

        private NovellLdap.LdapConnection Connect()
        {
            if (_connection != null && _connection.Connected)
                return _connection;
            if (_relay != null)
            {
                _relay.Dispose();
                _relay = null;
            }

            string host = _host;
            int port = _port ?? (_sessionOptions.SecureSocketLayer ? 636 : 389);
            if (_sessionOptions.SecureSocketLayer)
            {
                try
                {
                    _relay = TlsRelay.Open(_host, port, _clientCertificates, VerifyServerCertificate, _timeout);
                }
                catch (Exception e)
                {
                    throw new LdapException(ServerDown, "The LDAP server is unavailable.", null, e);
                }
                host = "127.0.0.1";
                port = _relay.Port;
            }

            NovellLdap.LdapConnection connection = new NovellLdap.LdapConnection();
            Task connect = Task.Run(() => connection.Connect(host, port));
            bool finished;
            try
            {
                finished = connect.Wait(_timeout == TimeSpan.Zero ? System.Threading.Timeout.InfiniteTimeSpan : _timeout);
            }
            catch (AggregateException e)
            {
                throw new LdapException(ServerDown, "The LDAP server is unavailable.", null, e.InnerException);
            }
            if (!finished)
                throw new LdapException(ServerDown, "The LDAP server is unavailable.", null);

            _connection = connection;
            return connection;
        }

        private bool VerifyServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            VerifyServerCertificateCallback callback = _sessionOptions.VerifyServerCertificate;
            return callback != null ? callback(this, certificate) : errors == SslPolicyErrors.None;
        }

        private int TimeLimitMilliseconds()
        {
            return _timeout == TimeSpan.Zero ? 0 : (int)Math.Min(int.MaxValue, _timeout.TotalMilliseconds);
        }

        private static bool IsClientSideError(int code)
        {
            return code >= ServerDown && code != 87;
        }

        private static LdapException ToLdapException(NovellLdap.LdapException e)
        {
            int code = e.ResultCode;
            string message;
            switch (code)
            {
                case 49:
                    message = "The supplied credential is invalid.";
                    break;
                case 34:
                    message = "The distinguished name contains invalid syntax.";
                    break;
                case Timeout_:
                    message = "The operation was aborted because the client side timeout limit was exceeded.";
                    break;
                case ServerDown:
                case ConnectError:
                    code = ServerDown;
                    message = "The LDAP server is unavailable.";
                    break;
                default:
                    message = e.Message;
                    break;
            }
            return new LdapException(code, message, e.LdapErrorMessage, e);
        }

        private static SearchResultEntry ToEntry(NovellLdap.LdapEntry entry)
        {
            SearchResultAttributeCollection attributes = new SearchResultAttributeCollection();
            foreach (NovellLdap.LdapAttribute attribute in entry.getAttributeSet())
            {
                sbyte[][] values = attribute.ByteValueArray;
                byte[][] converted = new byte[values.Length][];
                for (int i = 0; i < values.Length; i++)
                    converted[i] = ToBytes(values[i]);
                attributes.Add(new DirectoryAttribute(attribute.Name, converted));
            }
            return new SearchResultEntry(entry.DN, attributes);
        }

        private static byte[] ToBytes(sbyte[] value)
        {
            if (value == null)
                return null;
            byte[] bytes = new byte[value.Length];
            Buffer.BlockCopy(value, 0, bytes, 0, value.Length);
            return bytes;
        }

        private static sbyte[] ToSbytes(byte[] value)
        {
            if (value == null || value.Length == 0)
                return null;
            sbyte[] bytes = new sbyte[value.Length];
            Buffer.BlockCopy(value, 0, bytes, 0, value.Length);
            return bytes;
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
        }
    }
}
