namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Destination of a version 5 scan flow: none (workflow only), the default folder, the user's archive folder, FTP, e-mail or SharePoint.
    /// </summary>
    public enum DestinationType
    {
        Workflow = 0,
        LocalFolder = 1,
        Archive = 2,
        Ftp = 3,
        Email = 4,
        SharePoint = 5
    }
}
