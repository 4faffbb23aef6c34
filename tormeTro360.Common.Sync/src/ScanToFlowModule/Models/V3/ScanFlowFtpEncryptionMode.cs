namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// FTP encryption, version 3: none, implicit SSL, explicit TLS or automatic.
    /// </summary>
    public enum ScanFlowFtpEncryptionMode
    {
        None = 0,
        Ssl = 1,
        Tls = 2,
        Auto = 3
    }
}
