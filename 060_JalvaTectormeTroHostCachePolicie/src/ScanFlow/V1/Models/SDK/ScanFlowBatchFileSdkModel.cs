/*
 * Pairs a batch identifier with the list of file descriptions that belong to that batch.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowBatchFileSdkModel
    {
        public Guid ScanFlowBatchId { get; set; }
        public List<ScanFlowFileSdkModel> ScanFlowFiles { get; set; }
    }
}
