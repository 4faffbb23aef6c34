/*
 * Gives each FTP encryption choice an explicit number, so reordering members leaves values
 * unchanged.
 */
namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// FTP encryption, version 5.
    /// </summary>
    public enum ScanFlowFtpEncryptionMode
    {
        /// <summary>
        /// Zero is the enum's default, so an unset value reads as None.
        /// </summary>
        None = 0,
        ImplicitSSL = 1,
        ExplicitSSL = 2,
        StartTLS = 3
    }
}
