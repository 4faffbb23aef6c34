/*
 * Holds connection settings for an FTP destination: address, port, encryption mode, anonymous-user
 * flag and credentials. The password is stored as given and decrypted on read through
 * DecryptedPassword. CopyTo and IsEqual both leave out ScanFlowFtpSettingsID. ScanFlow keeps its
 * own ScanFlowFtpSettingsID in step when an instance is assigned to it.
 */
using System;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule
{
    public class ScanFlowFtpSettings
    {
        public int ScanFlowFtpSettingsID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
        public ScanFlowFtpEncryptionMode EncryptionMode { get; set; }
        public bool UseAnonymousUser { get; set; }
        public string Domain { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Calls AesCryptography.Decrypt on Password at every read; nothing is cached, so a changed
        /// Password is reflected on the next read.
        /// </summary>
        public string DecryptedPassword
        {
            get
            {
                return AesCryptography.Decrypt(Password);
            }
        }

        /// <summary>
        /// Copies every field except ScanFlowFtpSettingsID, so the target keeps its own ID.
        /// </summary>
        public void CopyTo(ScanFlowFtpSettings scanFlowFtpSettingsToCopyTo)
        {
            if (scanFlowFtpSettingsToCopyTo == null)
            {
                throw new ArgumentNullException("scanFlowFtpSettingsToCopyTo");
            }

            scanFlowFtpSettingsToCopyTo.PrimaryKeyDC = PrimaryKeyDC;
            scanFlowFtpSettingsToCopyTo.Address = Address;
            scanFlowFtpSettingsToCopyTo.Port = Port;
            scanFlowFtpSettingsToCopyTo.EncryptionMode = EncryptionMode;
            scanFlowFtpSettingsToCopyTo.UseAnonymousUser = UseAnonymousUser;
            scanFlowFtpSettingsToCopyTo.Domain = Domain;
            scanFlowFtpSettingsToCopyTo.User = User;
            scanFlowFtpSettingsToCopyTo.Password = Password;
        }

        /// <summary>
        /// Strings compare ignoring case, while PrimaryKeyDC, Port, the flag and the enum compare
        /// exactly; ScanFlowFtpSettingsID is not compared.
        /// </summary>
        public bool IsEqual(ScanFlowFtpSettings scanFlowFtpSettingsToCompare)
        {
            return scanFlowFtpSettingsToCompare != null
                   && PrimaryKeyDC == scanFlowFtpSettingsToCompare.PrimaryKeyDC
                   && string.Equals(Address, scanFlowFtpSettingsToCompare.Address,
                       StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(Domain, scanFlowFtpSettingsToCompare.Domain,
                       StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(User, scanFlowFtpSettingsToCompare.User,
                       StringComparison.InvariantCultureIgnoreCase)
                   && string.Equals(Password, scanFlowFtpSettingsToCompare.Password,
                       StringComparison.InvariantCultureIgnoreCase)
                   && Port == scanFlowFtpSettingsToCompare.Port
                   && UseAnonymousUser == scanFlowFtpSettingsToCompare.UseAnonymousUser
                   && EncryptionMode == scanFlowFtpSettingsToCompare.EncryptionMode;
        }
    }
}
