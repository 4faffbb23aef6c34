using System;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions
{
    /// <summary>
    /// A separate type from LdapSearchException, so callers can catch directory connection failures
    /// on their own. Handlers for ApplicationException will also catch it.
    /// </summary>
    public class LdapConnectionException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the LdapConnectionException class with its message string set to the specified string.
        /// </summary>
        /// <param name="message">Messagem a ser setada</param>
        public LdapConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LdapConnectionException class with its message string and inner exception set to the specified values.
        /// </summary>
        /// <param name="message">mensagem a ser setada</param>
        /// <param name="innerException">exceção a ser setada</param>
        public LdapConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
