/*
 * Identifies the sync file batch to cancel by enterprise key and batch Guid.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class CancelSyncFileBatchCommand
    {
        #region - Properties -

        public string EnterpriseKey { get; set; }

        public Guid BatchID { get; set; }

        #endregion
    }
}
