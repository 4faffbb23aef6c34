using JalvaTec.Core.Globalization;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{   

    /// <summary>
    /// Exceção utilizada quando ocorre algum problema com formato do Json.
    /// </summary>
    [Serializable]
    public class JsonFormatException : Exception
    {
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public JsonFormatException()
            : base()
        {
        }
        /// <summary>
        /// Construtor que estende a Exceção e que recebe uma mensagem que será utilizada no log.
        /// </summary>
        /// <param name="message">Mensagem referente ao erro ocorrido.</param>
        /// <param name="innerException">InnerException que contém informações sobre o erro ocorrido.</param>
        public JsonFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// Construtor que recebe uma mensagem para ser colocada nos logs.
        /// </summary>
        /// <param name="message">Mensagem referente ao erro ocorrido.</param>
        public JsonFormatException(string message)
           : base(message)
        {
            
        }        

        /// <summary>
        /// Variável que armazena mensagem de erro referente ao formato inválido do Json.
        /// </summary>
        public string ErrorMessage
        {
            // Fixed text, independent of the message passed to any constructor; Message still
            // carries that message.
            get {

                return "Formato Json Invalido";
            }
        }

        /// <summary>
        /// Constant for every instance and read-only, unlike the settable Erroid on
        /// SynchronizeException.
        /// </summary>
        public int Erroid
        {
            get
            {

                return 1002001;
            }
        }
    }
}
