using Newtonsoft.Json;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Classe que contém o padrão de requisição para validar o usuário.
    /// </summary>
    public class AccessUserAuthentication
    {
        /// <summary>
        /// The type starts as empty and the data list as empty, never null, so callers can add
        /// entries straight away.
        /// </summary>
        public AccessUserAuthentication()
        {
            authenticationType = "";
            authenticationData = new List<string>();
        }

        /// <summary>
        /// Nome do objeto
        /// </summary>
        public string objectName { get; set; }

        /// <summary>
        /// Versão do objeto
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// Armazena se a serialização do objeto está criptografada ou não
        /// - TRUE = Criptografada
        /// - FALSE = Descriptografada
        /// </summary>
        public bool encryptSerialization { get; set; }

        /// <summary>
        /// Armazena o tipo de autenticação utilizada na solicitação da requisição
        /// </summary>
        public string authenticationType { get; set; }

        /// <summary>
        /// Coleção de dados que armazena o dados do usuário. 
        /// </summary>
        [JsonProperty("authenticationData")]
        public List<string> authenticationData { get; set; }
    }
}
