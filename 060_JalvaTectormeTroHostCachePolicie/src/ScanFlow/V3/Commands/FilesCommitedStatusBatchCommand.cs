using FluentValidation;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.Commands.V3;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Comando para definir que os arquivos digitalizados foram commitados no destino, indicando que começou o processo de copia do destino
    /// </summary>
    public class FilesCommitedStatusBatchCommand
    {
        /// <summary>
        /// Identificador único de um registro do lote de digitalização do ScanFlow
        /// </summary>
        public Guid ScanFlowBatchID { get; set; }

        /// <summary>
        /// Destino da digitalização (exemplo: sharepoint, caminho pra uma pasta compartilhada)
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Dispositivo da digitalização
        /// </summary>
        public DeviceCommand Device { get; set; }

        /// <summary>
        /// Usuário que gerou a digitalização
        /// </summary>
        public UserBatchCommand User { get; set; }
    }
}
