namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Where a version 5 scan flow writes its integration file.
    /// </summary>
    public enum IntegrationType
    {
        Filesystem = 1,
        Ftp = 2,
        SharePoint = 3
    }
}
