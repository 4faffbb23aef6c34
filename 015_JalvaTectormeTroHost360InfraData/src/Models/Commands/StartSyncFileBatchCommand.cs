/*
 * Request to start a sync file batch: the host's strong name and the number of files the batch
 * will hold.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class StartSyncFileBatchCommand
    {
        #region - Properties -

        public string EnterpriseKey { get; set; }

        public string HostStrongName { get; set; }

        public int FilesCount { get; set; }

        #endregion
    }
}
