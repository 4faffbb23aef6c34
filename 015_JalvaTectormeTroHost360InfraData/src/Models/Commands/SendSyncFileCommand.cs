/*
 * One file of a sync batch: the Guid of the batch it belongs to, its file name and raw bytes, and
 * the enterprise key.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class SendSyncFileCommand
    {
        #region - Properties -

        public string EnterpriseKey { get; set; }

        public Guid BatchID { get; set; }

        public string FileName { get; set; }

        public byte[] File { get; set; }

        #endregion
    }
}
