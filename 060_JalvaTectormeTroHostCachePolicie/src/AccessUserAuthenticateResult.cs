using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// Armazena o resultado do processo de autenticação
    /// </summary>
    public class AccessUserAuthenticateResult
    {
        /// <summary>
        /// The defaults give a successful version 1.0.0 result with an empty user info object.
        /// </summary>
        public AccessUserAuthenticateResult()
        {
            objectName = "Access_UserAuthenticateResult";
            version = "1.0.0";
            result = "success";
            userInfo = new UserInfo();
        }
        /// <summary>
        /// Nome do objeto : Access_UserAuthenticateResult
        /// </summary>
        public string objectName { get; set; }

        public string version { get; set; }

        /// <summary>
        /// Retorno da autenticação 
        /// </summary>
        public string result { get; set; }

        

        /// <summary>
        /// Tells the receiver whether this object's serialized form is encrypted.
        /// </summary>
        public bool encryptSerialization { get; set; }

        /// <summary>
        /// Armazena as informações sobre o usuario.
        /// </summary>
        [JsonProperty("userInfo")]
        public UserInfo userInfo { get; set; }
    }
}
