/*
 * Wraps the ID of a newly started batch so that it serializes as a JSON object rather than a bare
 * value.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class StartBatchModel
    {
        public Guid ScanFlowBatchID { get; set; }
    }
}
