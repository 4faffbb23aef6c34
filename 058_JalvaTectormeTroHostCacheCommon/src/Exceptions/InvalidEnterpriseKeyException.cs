using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    /// <summary>
    /// Exceção utilizada para mostrar ao usuário que a chave de licença (EnterpriseKey) não é válida.
    /// </summary>
    [Serializable]
    public class InvalidEnterpriseKeyException : Exception
    {
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public InvalidEnterpriseKeyException(){

            // Runs before the resource lookup so the string below is read under the culture this
            // call sets.
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();

            ErrorDescription = Core.Globalization.ResourceHelper.GetString("InvalidEnterpriseKeyForThisCompany");
        }
        /// <summary>
        /// Construtor que recebe uma mensagem para identificar o motivo da InvalidEnterpriseKeyException.
        /// </summary>
        /// <param name="message">Mensagem que contém informações do erro recebido.</param>
        public InvalidEnterpriseKeyException(string message)
            : base()
        {
            // The text is kept only in ErrorDescription; the base gets none, and Message returns
            // it through the override below.
            ErrorDescription = message;
        }
        /// <summary>
        /// Construtor que recebe uma mensagem e uma InnerException, que contém informações do erro ocorrido.
        /// </summary>
        /// <param name="message">Mensagem que contém informações do erro recebido.</param>
        /// <param name="innerException">InnerException com informações do erro ocorrido.</param>
        public InvalidEnterpriseKeyException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public string ErrorDescription
        {
            get;
            private set;
        }

        public override string Message
        {
            get
            {
                // Null, empty or blank descriptions, as from the two-argument constructor, fall
                // back to the base message.
                if (!string.IsNullOrWhiteSpace(ErrorDescription))
                    return ErrorDescription;
                return base.Message;
            }
        }
    }
}
