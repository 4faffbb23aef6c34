// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the
// exceptions an LdapConnection throws. LdapException carries the LDAP error code of a failed bind
// or of a connection that cannot be made; DirectoryOperationException carries the response of an
// operation the server answered with an error (022 reads Response.ResultCode).
using System.Runtime.Serialization;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// Base of the directory exceptions.
    /// </summary>
    [Serializable]
    public class DirectoryException : Exception
    {
        public DirectoryException()
        {
        }

        public DirectoryException(string message)
            : base(message)
        {
        }

        public DirectoryException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DirectoryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// An LDAP error of the connection or of a bind.
    /// </summary>
    [Serializable]
    public class LdapException : DirectoryException
    {
        public LdapException(int errorCode, string message, string serverErrorMessage)
            : base(message)
        {
            ErrorCode = errorCode;
            ServerErrorMessage = serverErrorMessage;
        }

        internal LdapException(int errorCode, string message, string serverErrorMessage, Exception inner)
            : base(message, inner)
        {
            ErrorCode = errorCode;
            ServerErrorMessage = serverErrorMessage;
        }

        protected LdapException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The LDAP error code (for example 49, invalid credentials; 81, server unavailable).</summary>
        public int ErrorCode { get; private set; }

        /// <summary>The diagnostic message the server sent, if any.</summary>
        public string ServerErrorMessage { get; private set; }
    }

    /// <summary>
    /// An operation the server answered with an error result.
    /// </summary>
    [Serializable]
    public class DirectoryOperationException : DirectoryException
    {
        public DirectoryOperationException(DirectoryResponse response, string message)
            : base(message)
        {
            Response = response;
        }

        protected DirectoryOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The server's response, with its result code.</summary>
        public DirectoryResponse Response { get; private set; }
    }
}
