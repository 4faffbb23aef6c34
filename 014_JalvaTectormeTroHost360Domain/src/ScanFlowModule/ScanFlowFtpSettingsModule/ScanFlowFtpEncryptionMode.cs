/*
 * Encryption modes for an FTP target. None is 0, so an unset field reads as None.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule
{
    public enum ScanFlowFtpEncryptionMode
    {
        None = 0,
        Implicit = 1,
        Explicit = 2,
        Auto = 3
    }
}
