/*
 * Integration options of a destination: enabled flag, integer destination type, folder and FTP
 * paths, and key/value XML tags.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowIntegrationBehaviorModel
    {
        public bool Enabled { get; set; }
        public int IntegrationDestinationType { get; set; }
        public string IntegrationFolderPath { get; set; }
        public string IntegrationFtpPath { get; set; }
        public List<ScanFlowTagModel> XMLTags { get; set; }
    }
}
