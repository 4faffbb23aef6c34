/*
 * Holds a flag for XML generation, a destination path for the XML, and a list of key/value tags.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowIntegrationBehaviorModel
    {
        public bool GenerateXML { get; set; }
        public string XMLDestinationPath { get; set; }
        public List<ScanFlowTagModel> XMLTags { get; set; }
    }
}
