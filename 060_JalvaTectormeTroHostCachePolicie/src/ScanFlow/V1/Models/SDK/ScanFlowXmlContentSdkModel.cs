/*
 * Holds raw XML content with a list of key/value tag models; the constructor creates the list
 * empty, so callers can add tags without a null check.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowXmlContentSdkModel
    {
        public string XmlContent { get; set; }
        public List<ScanFlowXmlTagSdkModel> XmlTags { get; set; } 

        public ScanFlowXmlContentSdkModel()
        {
            XmlTags = new List<ScanFlowXmlTagSdkModel>();
        }
    }
}
