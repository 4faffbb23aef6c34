/*
 * Command data tying a file name and its ScanFlowFileType to the Guid of the scan-flow batch it
 * belongs to.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands
{
    public class ScanFlowFileCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        public String FileName { get; set; }
        public ScanFlowFileType FileType { get; set; }
    }
}
