namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    /// <summary>
    /// Start Sync Result Model.
    /// </summary>
    public class StartSyncResultModel
    {
        /// <summary>
        /// Success.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// SyncInfo ID.
        /// </summary>
        public int SyncInfoID { get; set; }
    }
}
