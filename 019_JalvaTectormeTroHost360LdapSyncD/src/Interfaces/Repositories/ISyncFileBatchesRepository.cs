/*
 * Storage contract for sync file batches: read a domain's last batch or its batches in one status,
 * add a batch and get an int back, and update a batch.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface ISyncFileBatchesRepository
    {
        SyncFileBatch RetrieveLastFromDomain(string domainName);
        List<SyncFileBatch> RetrieveBatchesFromDomainByStatus(string domainName, SyncFileBatchStatus status);

        int Add(SyncFileBatch syncFileBatch);
        void Update(SyncFileBatch syncFileBatch);
    }
}
