/*
 * Wraps a System.DirectoryServices.Protocols LDAP connection behind IConnection. A constructor
 * takes the server, domain and credentials. Port, timeout, auth type and session options can then
 * be changed through properties before Connect builds and binds the underlying connection.
 * ValidateParameters runs both in the constructor and again in Connect, so property changes made
 * in between are rechecked. After a successful bind the stored connection is used by FetchDNs and
 * released by Dispose. Bind and search failures are rethrown as this library's exception types,
 * with the original as inner exception.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions;

namespace JalvaTec.tormeTro.Common.DirectoryHelper {
    public class LdapConnection : IConnection, IDisposable {
        private const string DEFAULT_PORT = "389";
        /// <summary>
        /// Interpreted as seconds, because Connect passes it through TimeSpan.FromSeconds.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 60; //In senconds.
        private const string NAMING_CONTEXTS_DOMAIN_ATTRIBUTE_NAME = "namingContexts";

        /// <summary>
        /// Stays null until a Bind in Connect succeeds; FetchDNs and Dispose both read it.
        /// </summary>
        private System.DirectoryServices.Protocols.LdapConnection _connection;
        private bool _disposed;

        private string _serverAddress;
        private string _port;
        private string _baseDN;
        private string _domain;
        private string _username;
        private string _password;
        private SessionOptions _sessionOptions;
        private int _timeout;
        private AuthType _authType;
        /// <summary>
        /// When true, the credential is built without the domain, but ValidateParameters still
        /// requires a non-empty domain.
        /// </summary>
        private bool _ignoreDomain;
        /// <summary>
        /// Added to the connection's client certificates only when UseSSL is set.
        /// </summary>
        private X509Certificate2Collection _certificates;


        internal System.DirectoryServices.Protocols.LdapConnection Connection {
            get {
                return _connection;
            }
        }

        public string ServerAddress {
            get {
                return _serverAddress;
            }
            set {
                _serverAddress = value;
            }
        }
        public string Port {
            get {
                return _port;
            }
            set {
                _port = value;
            }
        }
        public string BaseDN {
            get {
                return _baseDN;
            }
            set {
                _baseDN = value;
            }
        }
        public string Domain {
            get {
                return _domain;
            }
            set {
                _domain = value;
            }
        }
        public string Password {
            get {
                return _password;
            }
            set {
                _password = value;
            }
        }
        public string Username {
            get {
                return _username;
            }
            set {
                _username = value;
            }
        }
        public SessionOptions SessionOptions {
            get {
                return _sessionOptions;
            }
            set {
                _sessionOptions = value;
            }
        }
        public int Timeout {
            get {
                return _timeout;
            }
            set {
                _timeout = value;
            }
        }
        public AuthType AuthType {
            get {
                return _authType;
            }
            set {
                _authType = value;
            }
        }


        /// <summary>
        /// Sets defaults of port 389, a 60 second timeout, protocol version 3 and Basic auth; each
        /// can be overridden through its property before Connect.
        /// </summary>
        private LdapConnection() {
            _port = DEFAULT_PORT;

            _timeout = DEFAULT_TIMEOUT;

            _sessionOptions = new SessionOptions { ProtocolVersion = 3 };

            _authType = AuthType.Basic;
        }


        public LdapConnection(string serverAddress, string domain, string username, string password, bool ignoreDomain = false)
            : this() {
            _serverAddress = serverAddress;
            _domain = domain;
            _username = username;
            _password = password;
            _ignoreDomain = ignoreDomain;

            // Throws ArgumentException right away if the server address or domain is null or
            // empty.
            ValidateParameters();
        }
        /// <summary>
        /// Chains to the other constructor, so validation has already run by the time the
        /// certificates are stored.
        /// </summary>
        public LdapConnection(string serverAddress, string domain, string username, string password, X509Certificate2Collection certificates, bool ignoreDomain = false)
            : this(serverAddress, domain, username, password, ignoreDomain) {
            _certificates = certificates;
        }

        public void Connect() {
            ValidateParameters();

            // The port is appended only when the server address differs from the domain; for
            // example server "dc1" with domain "corp" gives "dc1:389", while a server equal to the
            // domain is passed unchanged.
            System.DirectoryServices.Protocols.LdapConnection connection = new System.DirectoryServices.Protocols.LdapConnection(_serverAddress.Equals(_domain) ? _serverAddress : _serverAddress + ":" + _port);

            // Maps this library's AuthType to the protocol enum by member name; Enum.Parse throws
            // if no member has the same name, and this happens outside the try block.
            connection.AuthType = (System.DirectoryServices.Protocols.AuthType)Enum.Parse(typeof(System.DirectoryServices.Protocols.AuthType), _authType.ToString());
            connection.SessionOptions.ProtocolVersion = _sessionOptions.ProtocolVersion;
            connection.SessionOptions.SecureSocketLayer = _sessionOptions.UseSSL;

            if (_sessionOptions.UseSSL) {
                // The session's certificate callback decides when the caller set one; otherwise the
                // server certificate is accepted only if a chain can be built for it.
                connection.SessionOptions.VerifyServerCertificate = (ldapConnection, certificate) => { return _sessionOptions.VerifyCertificate != null ? _sessionOptions.VerifyCertificate(this, certificate) : new X509Chain().Build(new X509Certificate2(certificate)); };
                if (_certificates != null)
                    connection.ClientCertificates.AddRange(_certificates);
            }

            connection.Timeout = TimeSpan.FromSeconds(_timeout);

            // External auth sets no credential, so the bind depends on what the session supplies,
            // such as client certificates.
            if (_authType != AuthType.External)
                connection.Credential = _ignoreDomain ? new NetworkCredential(_username, _password) : new NetworkCredential(_username, _password, _domain);

            // _connection is assigned only after Bind returns, so a failed Connect leaves the
            // earlier value in place.
            try {
                connection.Bind();
                _connection = connection;
            }
            catch (Exception e) {
                throw new LdapConnectionException("Connection to server failed.", e);
            }
        }
        /// <summary>
        /// Gathers every failing parameter so that one message names all of them; it returns true
        /// only when nothing failed, since every failure path throws.
        /// </summary>
        private bool ValidateParameters() {
            bool result = true;
            List<string> parametersWithError = new List<string>();

            if (string.IsNullOrEmpty(_serverAddress)) {
                result = false;
                parametersWithError.Add("serverAddress");
            }

            if (string.IsNullOrEmpty(_domain)) {
                result = false;
                parametersWithError.Add("domain");
            }

            if (this.SessionOptions.ProtocolVersion > 3 || this.SessionOptions.ProtocolVersion < 2) {
                result = false;
                parametersWithError.Add("protocolVersion");
            }

            if (!result) {
                string errorMessage = "Invalid parameters values: ";

                foreach (string parameter in parametersWithError) {
                    errorMessage += parameter + ", ";
                }
                // Strips the trailing ", " before the period; if both server and domain are empty,
                // the message becomes "Invalid parameters values: serverAddress, domain."
                errorMessage = errorMessage.Remove(errorMessage.Length - 2);
                errorMessage += ".";

                throw new ArgumentException(errorMessage);
            }

            return result;
        }


        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The _disposed flag makes repeated calls do nothing; the wrapped connection is disposed
        /// only on the explicit Dispose path.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (_disposed)
                return;

            if (disposing && _connection != null)
                _connection.Dispose();

            _disposed = true;
        }

        public List<string> FetchDNs() {
            try {
                // An empty base DN with base scope targets the server's root DSE, and only
                // namingContexts is requested.
                SearchRequest dnRequest = new SearchRequest(
                    "",
                    "(objectclass=*)",
                    System.DirectoryServices.Protocols.SearchScope.Base,
                    new string[] { NAMING_CONTEXTS_DOMAIN_ATTRIBUTE_NAME }
                );

                SearchResponse dnResponse = (SearchResponse)_connection.SendRequest(dnRequest);

                List<string> dns = new List<string>();
                // Reads only the first returned entry and adds each namingContexts value as one
                // string. Any failure, including a null _connection before Connect, surfaces as
                // LdapSearchException.
                for (int i = 0; i < dnResponse.Entries[0].Attributes[NAMING_CONTEXTS_DOMAIN_ATTRIBUTE_NAME].Count; i++) {
                    dns.Add(dnResponse.Entries[0].Attributes[NAMING_CONTEXTS_DOMAIN_ATTRIBUTE_NAME][i].ToString());
                }

                return dns;
            }
            catch (Exception e) {
                throw new LdapSearchException("Failed to fetch DNs for informed domain.", e);
            }
        }
    }
}
