/*
 * Holds SharePoint connection settings: server URL, login, password and an IsOnline flag, with the
 * password decrypted on read through DecryptedPassword. ScanFlow keeps
 * ScanFlowSharePointSettingsID in step when an instance is assigned to it.
 */
using System;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;


namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule
{
    public class ScanFlowSharePointSettings
    {
        public int ScanFlowSharePointSettingsID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string ServerUrl { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool IsOnline { get; set; }
        /// <summary>
        /// Decrypts Password with AesCryptography.Decrypt on each read; nothing is cached.
        /// </summary>
        public string DecryptedPassword
        {
            get
            {
                return AesCryptography.Decrypt(Password);
            }
        }

        /// <summary>
        /// Copies all fields except ScanFlowSharePointSettingsID, so the target keeps its own ID.
        /// </summary>
        public void CopyTo(ScanFlowSharePointSettings scanFlowSharePointSettingsToCopyTo)
        {
            if (scanFlowSharePointSettingsToCopyTo == null)
            {
                throw new ArgumentNullException("scanFlowSharePointSettingsToCopyTo");
            }

            scanFlowSharePointSettingsToCopyTo.PrimaryKeyDC = PrimaryKeyDC;
            scanFlowSharePointSettingsToCopyTo.ServerUrl = ServerUrl;
            scanFlowSharePointSettingsToCopyTo.Login = Login;
            scanFlowSharePointSettingsToCopyTo.Password = Password;
            scanFlowSharePointSettingsToCopyTo.IsOnline = IsOnline;
        }

        /// <summary>
        /// String fields compare ignoring case, while PrimaryKeyDC and IsOnline compare exactly;
        /// the ID is not compared.
        /// </summary>
        public bool IsEqual(ScanFlowSharePointSettings scanFlowSharePointSettings)
        {
            return scanFlowSharePointSettings != null
                   && PrimaryKeyDC == scanFlowSharePointSettings.PrimaryKeyDC
                   && String.Equals(ServerUrl, scanFlowSharePointSettings.ServerUrl, StringComparison.InvariantCultureIgnoreCase)
                   && String.Equals(Login, scanFlowSharePointSettings.Login, StringComparison.InvariantCultureIgnoreCase)
                   && String.Equals(Password, scanFlowSharePointSettings.Password, StringComparison.InvariantCultureIgnoreCase)
                   && IsOnline == scanFlowSharePointSettings.IsOnline;
        }
    }
}
