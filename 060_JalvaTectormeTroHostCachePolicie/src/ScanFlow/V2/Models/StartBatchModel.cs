/*
 * Carries a single batch GUID as a plain data object.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class StartBatchModel
    {
        public Guid ScanFlowBatchID { get; set; }
    }
}
