/*
 * Reply to starting a batch: the Guid that identifies the new batch.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class StartSyncFileBatchResultModel
    {
        public Guid BatchID { get; set; }
    }
}
