using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security
{
    /// <summary>
    /// Symmetric encryption with key and IV derived from fixed constants. It uses the
    /// RijndaelManaged defaults (CBC mode, PKCS7 padding, 128-bit block) and Base64 output.
    /// </summary>
    public static class Cryptography
    {
        /// <summary>
        /// One shared instance. Each call builds its own transform from an explicit key and IV
        /// rather than the instance's Key and IV.
        /// </summary>
        static SymmetricAlgorithm symAlg = new RijndaelManaged();
        /// <summary>
        /// Key and IV are derived from these on every call, so the same input always gives the same
        /// output. Changing either constant leaves earlier ciphertexts undecryptable.
        /// </summary>
        private const string CRYPTOGRAPHY_KEY = "<CRYPTOGRAPHY_KEY>";
        private const string strChaveVI = "<CRYPTOGRAPHY_IV>";

        /// <summary>
        /// Faz a encriptografia de uma string
        /// </summary>        
        /// <param name="stringToEncrypt">String a ser criptografada</param>
        /// <returns>string</returns>
        public static string Encrypt(string stringToEncrypt)
        {
            // A null stringToEncrypt throws ArgumentNullException from GetBytes. An empty string
            // still yields one padded block, 24 Base64 characters.
            var encoding = Encoding.GetEncoding(28591);

            // Cria o vetor de criptografia, com os Bytes da chave de criptografia
            ICryptoTransform encryptor = symAlg.CreateEncryptor(
                                                                DeriveKey(encoding.GetBytes(CRYPTOGRAPHY_KEY)),
                                                                DeriveIV(encoding.GetBytes(strChaveVI)));

            // converte a string a ser criptografada em um vetor de Bytes
            byte[] inputBytes = encoding.GetBytes(stringToEncrypt);

            // Realiza a operação de criptografia
            return Convert.ToBase64String((Operation(encryptor, inputBytes)));
        }

        /// <summary>
        /// Faz a decodificação de uma string encriptografada
        /// </summary>        
        /// <param name="stringToDecrypt">String a ser descriptografada</param>
        /// <returns>string</returns>
        public static string Decrypt(string stringToDecrypt)
        {
            // Blank input returns empty without decrypting. Malformed Base64 throws
            // FormatException, while a wrong key or damaged data usually throws
            // CryptographicException.
            if (string.IsNullOrWhiteSpace(stringToDecrypt)) { return string.Empty; }
            var encoding = Encoding.GetEncoding(28591);

            // Cria o vetor de descriptografia, com os Bytes da chave de criptografia
            ICryptoTransform decryptor = symAlg.CreateDecryptor(
                                                                DeriveKey(encoding.GetBytes(CRYPTOGRAPHY_KEY)),
                                                                DeriveIV(encoding.GetBytes(strChaveVI)));

            // converte a string em Base64 a ser descriptografada em um vetor de Bytes
            byte[] inputBytes = Convert.FromBase64String(stringToDecrypt);

            // Realiza a operação de descriptografia
            byte[] decryptedByte = Operation(decryptor, inputBytes);

            return encoding.GetString(decryptedByte);
        }

        /// <summary>
        /// Deriva da chave uma chave de tamanho aceito pelo Rijndael (256 bits), sempre a mesma para a mesma chave.
        /// </summary>
        /// <param name="key">Bytes da chave de criptografia</param>
        /// <returns>vetor de 32 bytes</returns>
        private static byte[] DeriveKey(byte[] key)
        {
            // SHA-256 always yields 32 bytes, whatever the constant's length, giving a 256-bit
            // key.
            using (var sha = SHA256.Create())
                return sha.ComputeHash(key);
        }

        /// <summary>
        /// Deriva do vetor de inicialização um vetor do tamanho do bloco do Rijndael (128 bits), sempre o mesmo para o mesmo vetor.
        /// </summary>
        /// <param name="iv">Bytes do vetor de inicialização</param>
        /// <returns>vetor de 16 bytes</returns>
        private static byte[] DeriveIV(byte[] iv)
        {
            // MD5 always yields 16 bytes, matching the 128-bit block size the IV must have.
            using (var md5 = MD5.Create())
                return md5.ComputeHash(iv);
        }

        /// <summary>
        /// Executa a operação iformada pelo vetor.
        /// </summary>        
        /// <param name="op">Vetor de parâmetros de criptografia</param>
        /// <param name="input">Vetor com os Bytes da String a ser convertida</param>
        /// <returns>vetor de bytes</returns>
        private static byte[] Operation(ICryptoTransform op, byte[] input)
        {
            // Closing the CryptoStream writes the final padded block and also closes objMemStrm.
            // ToArray still works on a closed MemoryStream, so Close must come before ToArray.
            MemoryStream objMemStrm = new MemoryStream();

            // cria um objeto de controle de criptografia, que recebe como parâmetros
            // o objeto que escreve em memória e a transformação a aplicar. Apenas escrita
            CryptoStream objCryptStream = new CryptoStream(objMemStrm, op, CryptoStreamMode.Write);

            // escreve no objeto de controle os bytes a converter
            objCryptStream.Write(input, 0, input.Length);

            // fecha o objeto de controle de criptografia, processando
            // o último bloco de bytes
            objCryptStream.Close();

            // recebe como retorno o vetor de bytes resultante
            return objMemStrm.ToArray();
        }
    }
}
