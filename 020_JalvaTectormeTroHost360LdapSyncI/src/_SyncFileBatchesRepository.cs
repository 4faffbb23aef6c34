/*
 * Tracks sync file batches per domain in the cache context. Lookups compare domain names while
 * requesting case-insensitive equality, and they order batches by LastChangeDate. Add returns the
 * ID the entity holds at the moment it is added to the set. Nothing is saved here, so a key
 * assigned by the database would not appear in that return value yet.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF
{
    public class SyncFileBatchesRepository : ISyncFileBatchesRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        private LdapSyncCacheContext DBContext
        {
            get { return _ambientDbContextLocator.Get<LdapSyncCacheContext>(); }
        }

        public SyncFileBatchesRepository(
            IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public int Add(SyncFileBatch syncFileBatch)
        {
            return DBContext.SyncFileBatches.Add(syncFileBatch).SyncFileBatchID;
        }

        public SyncFileBatch RetrieveLastFromDomain(string domainName)
        {
            // Descending order makes FirstOrDefault return the batch with the latest
            // LastChangeDate, or null when the domain has no batches.
            return DBContext.SyncFileBatches
                 .Where(batch => batch.DomainName.Equals(domainName, StringComparison.InvariantCultureIgnoreCase))
                 .OrderByDescending(batch => batch.LastChangeDate)
                 .FirstOrDefault();
        }

        public void Update(SyncFileBatch syncFileBatch)
        {
            // Setting the state attaches a detached entity and marks every property as modified,
            // so all columns are written on the next save.
            DBContext.Entry(syncFileBatch).State = EntityState.Modified;
        }

        public List<SyncFileBatch> RetrieveBatchesFromDomainByStatus(string domainName, SyncFileBatchStatus status)
        {
            // Status is compared through int casts of both sides. Results are ordered oldest
            // change first.
            return DBContext.SyncFileBatches.Where(batch => (int)batch.Status == (int)status && batch.DomainName.Equals(domainName, StringComparison.InvariantCultureIgnoreCase))
                                            .OrderBy(batch => batch.LastChangeDate)
                                            .ToList();
        }
    }
}
