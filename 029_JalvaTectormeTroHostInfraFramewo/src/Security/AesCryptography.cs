using JalvaTec.Core.Extensions;
using System;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security
{
    /// <summary>
    /// Both wrappers pass the one constant below as the key, so Encrypt and Decrypt here always use
    /// the same key and callers never choose one.
    /// </summary>
    public static class AesCryptography
    {
        private const string CRYPTOGRAPHY_KEY = "<CRYPTOGRAPHY_KEY>";
        /// <summary>
        /// Faz a encriptografia de uma string
        /// </summary>        
        /// <param name="stringToEncrypt">String a ser criptografada</param>
        /// <returns>string</returns>
        public static string Encrypt(string stringToEncrypt)
        {
            return Core.Security.AesCryptography.Encrypt(stringToEncrypt, CRYPTOGRAPHY_KEY);
        }

        /// <summary>
        /// Faz a decodificação de uma string encriptografada
        /// </summary>        
        /// <param name="stringToDecrypt">String a ser descriptografada</param>
        /// <returns>string</returns>
        public static string Decrypt(string stringToDecrypt)
        {
            return Core.Security.AesCryptography.Decrypt(stringToDecrypt, CRYPTOGRAPHY_KEY);
        }
    }
}
