/*
 * Holds one scan batch: who and which printer sent it, its status, scan flow, destination and any
 * failure text. GenerateBatchID replaces ScanFlowBatchID with a fresh Guid on each call. Setting
 * ScanFlow here does not update ScanFlowID.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public class ScanFlowBatch
    {
        public Guid ScanFlowBatchID { get; set; }
        public string UserLogon { get; set; }
        public string DomainName { get; set; }
        public string PrinterSerialNumber { get; set; }
        public ScanFlowBatchStatus Status { get; set; }
        public ScanFlow ScanFlow { get; set; }
        public int ScanFlowID { get; set; }
        public BatchDestinationType DestinationType { get; set; }
        public string DestinationPath { get; set; }
        public string EmailToSend { get; set; }
        public string FailureDescription { get; set; }

        public void GenerateBatchID()
        {
            ScanFlowBatchID = Guid.NewGuid();
        }
    }
}
