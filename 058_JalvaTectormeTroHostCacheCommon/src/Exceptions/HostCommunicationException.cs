/*
 * Exception carrying a host communication error text and numeric id, both supplied by the thrower.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    [Serializable]
    public class HostCommunicationException : Exception
    {
        public string ErrorDescription { get; private set; }
        public int Erroid { get; set; }

        /// <summary>
        /// The message goes only to ErrorDescription; the base Exception gets none.
        /// </summary>
        public HostCommunicationException(string message, int erroid)
        {
            ErrorDescription = message;
            Erroid = erroid;
        }
    }
}
