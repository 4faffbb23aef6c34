using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host.Domain.ScanFlowModule
{
    /// <summary>
    /// Represents a connection to a repository where scans will be sent
    /// </summary>
    public class ScanFlowSettings
    {
        /// <summary>
        /// Stores the encrypted form and serializes under the public property name, so the plain
        /// password is never written to JSON.
        /// </summary>
        [JsonProperty("AuthenticationPassword")]
        string _authenticationPassword;

        /// <summary>
        /// The folder where all files will be sent
        /// </summary>
        public string SharedFolder { get; set; }

        /// <summary>
        /// If UseAuthentication equals true, files will be sent using SharedFolder + user + password
        /// </summary>
        public bool UseAuthentication { get; set; }

        /// <summary>
        /// Just used if UseAuthentication is true
        /// </summary>
        public string AuthenticationUser { get; set; }

        /// <summary>
        /// Just used if UseAuthentication is true
        /// </summary>
        [JsonIgnore]
        public string AuthenticationPassword
        {
            get
            {
                // Decrypts on every read; the result depends on what Cryptography.Decrypt does
                // with a null field when no password was ever set.
                return Cryptography.Decrypt(this._authenticationPassword);
            }
            set
            {
                // Setting the property encrypts at once, so the backing field never holds the
                // plain text.
                this._authenticationPassword = Cryptography.Encrypt(value);
            }
        }

        /// <summary>
        /// Returns the user encrypted
        /// </summary>
        public string GetEncryptedUser()
        {
            // Encrypts on each call; AuthenticationUser itself is kept as plain text.
            return Cryptography.Encrypt(this.AuthenticationUser);
        }

        /// <summary>
        /// Returns internal password value encrypted
        /// </summary>
        public string GetEncryptedPassword()
        {
            // Returns the stored ciphertext as it is, without decrypting and encrypting it again.
            return this._authenticationPassword;
        }

        /// <summary>
        /// Authentication stays off and the user and password stay unset; only the folder is filled
        /// in.
        /// </summary>
        public static ScanFlowSettings CreateDefaultSettings(string sharedFolder)
        {
            ScanFlowSettings scanFlowSettingss = new ScanFlowSettings();
            scanFlowSettingss.SharedFolder = sharedFolder;

            return scanFlowSettingss;
        }

    }
}
