using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands
{
    /// <summary>
    /// Comando do StartBatch do ScanFlow v3
    /// </summary>
    public class StartBatchCommand
    {
        /// <summary>
        /// Login do usuário do Client do torrelioScan
        /// </summary>
        public string Logon { get; set; }

        /// <summary>
        /// Nome do domínio do usuário do Client do torrelioScan
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// ID do ScanFlow
        /// </summary>
        public int ScanFlowID { get; set; }

        /// <summary>
        /// Destination type of the batch. The validator requires it to be a defined member of the
        /// DestinationType enum.
        /// </summary>
        public DestinationType DestinationType { get; set; }
    }
}
