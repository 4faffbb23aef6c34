using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Modelo - Entidade de parametros de GET do lote de digitalização
    /// </summary>
    public class ScanFlowBatchCommand
    {
        /// <summary>
        /// Identificador único de um registro do lote de digitalização do ScanFlow
        /// </summary>
        public Guid ScanFlowBatchID { get; set; }
    }
}
