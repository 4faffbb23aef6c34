namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Where a version 3 scan flow writes its integration file.
    /// </summary>
    public enum IntegrationType
    {
        Folder = 1,
        Ftp = 2,
        Api = 3
    }
}
