/*
 * Command data carrying only the Guid of the scan-flow batch to finish.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.SDK
{
    public class FinishBatchSdkCommand
    {
        public Guid ScanFlowBatchId { get; set; }
    }
}
