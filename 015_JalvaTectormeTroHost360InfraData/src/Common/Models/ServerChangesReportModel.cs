/*
 * Carries the changed items gathered from the server together with the sync time reported for
 * them.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models
{
    public class ServerChangesReportModel<T>
    {
        public DateTime SyncDateTime { get; set; }

        public List<T> ChangedItems { get; set; }

        public ServerChangesReportModel()
        {
            // Starts with an empty list so the paging loops can AddRange straight away.
            ChangedItems = new List<T>();
        }
    }
}
