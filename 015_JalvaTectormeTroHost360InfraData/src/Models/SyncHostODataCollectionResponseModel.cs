/*
 * Envelope of sync-host list replies. The API classes read its Items list.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    internal class SyncHostODataCollectionResponseModel<T>
    {
        public List<T> Items { get; set; }
    }
}
