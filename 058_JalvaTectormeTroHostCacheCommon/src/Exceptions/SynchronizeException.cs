using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    /// <summary>
    /// Exceção utilizada quando ocorre algum problema que impede a sincronização com JalvaTec.
    /// </summary>
    [Serializable]
    public class SynchronizeException : Exception
    {
        /// <summary>
        /// Construtor que recebe uma descrição do erro ocorrido.
        /// </summary>
        /// <param name="message">Descrição do erro ocorrido.</param>
        public SynchronizeException(string message)
            : base()
        {
            // The base gets no message, so Message keeps the default Exception text; the
            // description lives only in ErrorDescription.
            ErrorDescription = message;
           
            
        }
        /// <summary>
        /// Construtor que recebe uma descrição e o id do erro ocorrido.
        /// </summary>
        /// <param name="message">Mensagem do erro.</param>
        /// <param name="erroid">Id do erro</param>
        public SynchronizeException(string message, int erroid)
            : base()
        {
            ErrorDescription = message;
            // Only this constructor sets Erroid; the others leave it 0 unless a caller assigns it
            // later through the public setter.
            Erroid = erroid;


        }
        /// <summary>
        /// Construtor que recebe uma descrição e uma InnerException com informações sobre o erro ocorrido.
        /// </summary>
        /// <param name="message">Descrição do erro ocorrido.</param>
        /// <param name="innerException">InnerException com informações sobre o erro ocorrido.</param>
        public SynchronizeException(string message, Exception innerException)
            : base(message, innerException)
        {
            
        }

        /// <summary>
        /// Null when built with an inner exception; that message then reaches only Message.
        /// </summary>
        public string ErrorDescription
        {
            get;
            private set;
        }

        public int Erroid
        {
            get;
            set;
        }
    }
}
