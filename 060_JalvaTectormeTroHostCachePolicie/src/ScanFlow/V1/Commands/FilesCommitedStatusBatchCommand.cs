/*
 * Command data naming a scan-flow batch by Guid, together with a destination string.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands
{
    public class FilesCommitedStatusBatchCommand
    {
        public Guid ScanFlowBatchID { get; set; }
        public string Destination { get; set; }
    }
}
