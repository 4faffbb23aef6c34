/*
 * Carries a batch identifier with the user logon, the domain name and the scan flow that the batch
 * runs.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowBatchSdkModel
    {
        public Guid ScanFlowBatchID { get; set; }
        public string UserLogon { get; set; }
        public string DomainName { get; set; }
        public ScanFlowSdkModel ScanFlow { get; set; }
    }
}
