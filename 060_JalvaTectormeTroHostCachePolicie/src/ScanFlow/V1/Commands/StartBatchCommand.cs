/*
 * Command data for starting a scan-flow batch: user logon and domain, printer serial number,
 * integer scan flow id and a DestinationType value.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands
{
    public class StartBatchCommand
    {
        public string Logon { get; set; }
        public string DomainName { get; set; }
        public string PrinterSerialNumber { get; set; }
        public int ScanFlowID { get; set; }
        public DestinationType DestinationType { get; set; }
    }
}
