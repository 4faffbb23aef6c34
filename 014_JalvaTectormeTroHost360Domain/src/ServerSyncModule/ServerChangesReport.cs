using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    /// <summary>
    /// What the server reports as changed and as removed since the last sync; ReportDate is the
    /// server time of the report, stored as the next last-sync date.
    /// </summary>
    public class ServerChangesReport<TChanged, TRemoved>
    {
        public DateTime ReportDate { get; set; }
        public List<TChanged> ChangedItems { get; set; }
        public List<TRemoved> RemovedItems { get; set; }

        public ServerChangesReport()
        {
            ChangedItems = new List<TChanged>();
            RemovedItems = new List<TRemoved>();
        }
    }

    /// <summary>
    /// A report whose removed items are of the same type as the changed ones.
    /// </summary>
    public class ServerChangesReport<T> : ServerChangesReport<T, T>
    {
    }
}
