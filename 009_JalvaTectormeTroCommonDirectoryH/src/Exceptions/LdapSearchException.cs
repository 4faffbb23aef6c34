using System;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions
{
    /// <summary>
    /// This type shares no base with LdapConnectionException other than ApplicationException, so
    /// catching one never catches the other. Use the two-argument constructor to keep the cause in
    /// InnerException.
    /// </summary>
    public class LdapSearchException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the LdapSearchException class with its message string set to the specified string.
        /// </summary>
        /// <param name="message">mensagem a ser setada</param>
        public LdapSearchException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the LdapSearchException class with its message string and inner exception set to the specified values.
        /// </summary>
        /// <param name="message">mensagem a ser setada</param>
        /// <param name="innerException">exceção a ser setada</param>
        public LdapSearchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
