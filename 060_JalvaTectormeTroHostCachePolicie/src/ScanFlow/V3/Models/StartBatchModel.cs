using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    /// <summary>
    /// Model - Entidade de resposta do Start Batch
    /// </summary>
    public class StartBatchModel
    {
        /// <summary>
        /// ID do Batch
        /// </summary>
        public Guid ScanFlowBatchID { get; set; }
    }
}
