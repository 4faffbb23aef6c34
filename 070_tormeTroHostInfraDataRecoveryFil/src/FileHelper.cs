/*
 * Saves a DataRecovery object as encrypted JSON text and loads it back: writing serializes,
 * encrypts and saves, while reading loads, decrypts and deserializes, so both directions rely on
 * matching Cryptography and JsonHelper steps.
 */
using System.IO;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Domain.RecoveryModule;

namespace tormeTro.Host.Infra.Data.Recovery.Files
{
    /// <summary>
    /// Helper for windows files
    /// </summary>
    public static class FileHelper
    {
        #region Properties

        /// <summary>
        /// WriteConfig appends this name to the directory it receives, while ReadConfig adds
        /// nothing, so its caller passes the full path including this name.
        /// </summary>
        private const string CONFIG_FILE_NAME = "HostRecovery.nhb";

        #endregion Properties

        #region Methods

        /// <summary>
        /// Read data recovery file
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>Data configuration</returns>
        public static DataRecovery ReadConfig(string filePath)
        {
            var contentFile = File.ReadAllText(filePath);
            // Empty or whitespace-only content throws InvalidDataException before any decryption
            // is attempted.
            if (string.IsNullOrWhiteSpace(contentFile))
            {
                throw new InvalidDataException();
            }
            return JsonHelper.Deserialize<DataRecovery>(Cryptography.Decrypt(contentFile));
        }

        /// <summary>
        /// Write data recovery file
        /// </summary>
        /// <param name="dataRecovery">data recovery</param>
        /// <param name="filePath">file path</param>
        public static void WriteConfig(DataRecovery dataRecovery, string filePath)
        {
            var contentFile = JsonHelper.Serialize(dataRecovery);
            // Here filePath is treated as a directory.
            var pathFile = Path.Combine(filePath, CONFIG_FILE_NAME);
            var dataEncrypt = Cryptography.Encrypt(contentFile);
            // Replaces any existing file at that path.
            File.WriteAllText(pathFile, dataEncrypt);
        }

        #endregion Methods
    }
}
