/*
 * Command data identifying a single scan-flow batch by its Guid.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands
{
    public class ScanFlowBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
    }
}
