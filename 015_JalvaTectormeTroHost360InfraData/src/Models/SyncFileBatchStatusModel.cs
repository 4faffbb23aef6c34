/*
 * Wraps the SyncFileBatchStatus value the server reports for a batch.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public class SyncFileBatchStatusModel
    {
        public SyncFileBatchStatus Status { get; set; }

    }
}
