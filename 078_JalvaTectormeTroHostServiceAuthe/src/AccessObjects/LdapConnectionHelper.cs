/*
 * Wraps an LDAP v3 bind with basic authentication and no SSL, using a server address, port,
 * domain, username and password. The constructor stores the values and validates them, so an empty
 * one throws at construction. Connect validates again, builds a new connection and binds, and only
 * then stores the connection in Connection. The timeout starts at sixty seconds and can be changed
 * through Timeout before Connect.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Exceptions;
using System.DirectoryServices.Protocols;
using System.Net;

namespace JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects
{
    internal class LdapConnectionHelper
    {
        private const string DEFAULT_PORT = "389";
        /// <summary>
        /// In seconds; Connect turns it into the connection timeout.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 60;
        private const string NAMING_CONTEXTS_DOMAIN_ATTRIBUTE_NAME = "namingContexts";

        private LdapConnection _connection;
        private bool _disposed;
        private string _serverAddress;
        private string _port;
        private string _baseDN;
        private string _domain;
        private string _username;
        private string _password;
        private int _timeout;
        private bool _ignoreDomain;

        /// <summary>
        /// Null until Connect completes a bind.
        /// </summary>
        internal LdapConnection Connection
        {
            get { return _connection; }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        
        public string BaseDN
        {
            get { return _baseDN; }
            set { _baseDN = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        private LdapConnectionHelper()
        {
            this._timeout = DEFAULT_TIMEOUT;
        }

        public LdapConnectionHelper(string serverAddress, string domain, string username, string password,
                                    string port, bool ignoreDomain = false)
            : this()
        {
            _serverAddress = serverAddress;
            _domain = domain;
            _username = username;
            _password = password;
            _port = port;
            _ignoreDomain = ignoreDomain;

            ValidateParameters();
        }

        public void Connect()
        {
            // Repeated because the setters can empty a value after construction.
            ValidateParameters();

            // When the server address equals the domain, the port is left out. Server corp with
            // domain corp gives corp, while server dc1 with port 389 gives dc1:389.
            LdapConnection connection = new LdapConnection(_serverAddress.Equals(_domain) ? _serverAddress : _serverAddress + ":" + _port);

            connection.AuthType = AuthType.Basic;

            connection.SessionOptions.ProtocolVersion = 3;
            connection.SessionOptions.SecureSocketLayer = false;

            connection.Timeout = TimeSpan.FromSeconds(_timeout);

            connection.Credential = new NetworkCredential(_username, _password, _domain);

            // Throws on rejected credentials or an unreachable server, which leaves _connection
            // unchanged.
            connection.Bind();

            _connection = connection;
        }
     
        /// <summary>
        /// Gathers the name of every empty required value and throws one ArgumentException listing
        /// them; it never returns false. Empty username and password give: Invalid parameters
        /// values: username, password.
        /// </summary>
        private bool ValidateParameters()
        {
            bool isValid = true;
            List<string> errorList = new List<string>();

            if (string.IsNullOrEmpty(_serverAddress))
            {
                isValid = false;
                errorList.Add("serverAddress");
            }

            if (string.IsNullOrEmpty(_username))
            {
                isValid = false;
                errorList.Add("username");
            }

            if (string.IsNullOrEmpty(_domain))
            {
                isValid = false;
                errorList.Add("domain");
            }

            if (string.IsNullOrEmpty(_password))
            {
                isValid = false;
                errorList.Add("password");
            }

            if (!isValid)
            {
                string invalidParameters = "Invalid parameters values: ";
                foreach (string invalidParameter in errorList)
                {
                    invalidParameters += invalidParameter + ", ";
                }

                // Drops the trailing comma and space. The list holds at least one name here, so
                // the string is long enough.
                invalidParameters = invalidParameters.Remove(invalidParameters.Length - 2);
                invalidParameters += ".";

                throw new ArgumentException(invalidParameters);
            }

            return isValid;
        }
    }
}
