/*
 * Version 4 FTP encryption modes, numbered 0 to 3 like the version 3 enum.
 */
namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// FTP encryption, version 4.
    /// </summary>
    public enum ScanFlowFtpEncryptionMode
    {
        None = 0,
        Implicit = 1,
        Explicit = 2,
        ExplicitAutomatic = 3
    }
}
