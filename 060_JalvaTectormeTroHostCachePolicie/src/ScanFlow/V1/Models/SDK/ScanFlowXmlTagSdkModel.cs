/*
 * A single string key/value pair used as a tag in scan-flow XML content.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowXmlTagSdkModel
    {
        public String Key { get; set; }
        public String Value { get; set; }
    }
}
