/*
 * Holds the document, printer and storage-flag figures that ReleaserSessionBuilder reads from a
 * session reply; any count it does not set stays 0.
 */
namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    public class ReleaserSession
    {
        public int PendingDocumentsCount { get; set; }
        public int PrivateDocumentsCount { get; set; }
        public bool PrivateDocumentsEnabled { get; set; }
        public int PrintersCount { get; set; }
        public bool PublicDocumentsEnabled { get; set; }
        public bool SharedDocumentsEnabled { get; set; }
        public bool DelegatedDocumentsEnabled { get; set; }
    }
}
