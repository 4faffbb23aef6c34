using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Comando de entrada de um arquivo individual do ScanFlow v3
    /// </summary>
    public class ScanFlowFileCommand
    {
        /// <summary>
        /// Identificador do lote de digitalização
        /// </summary>
        public Guid ScanFlowBatchID { get; set; }

        /// <summary>
        /// Nome do arquivo
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Nome do arquivo no destino
        /// </summary>
        public string DestinationFileName { get; set; }

        /// <summary>
        /// Tipo do arquivo que retornou da digitalização
        /// </summary>
        public ScanFlowFileType ScanFlowFileType { get; set; }
    }
}
