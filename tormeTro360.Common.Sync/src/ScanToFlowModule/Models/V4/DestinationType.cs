namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Destination of a version 4 scan flow: none, the default folder, the user's folder, FTP, e-mail or SharePoint.
    /// </summary>
    public enum DestinationType
    {
        Other = 0,
        ToPasta = 1,
        Printer = 2,
        FTP = 3,
        Email = 4,
        SharePoint = 5
    }
}
