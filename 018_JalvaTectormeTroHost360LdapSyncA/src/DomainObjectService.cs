/*
 * Removes a domain and its cached directory data from the LDAP sync cache. RemoveDomain handles
 * one domain inside a single cache unit: it deletes the domain's groups, users and accounts and
 * the domain record, settles its latest file batch, clears its sync execution info, then commits.
 * RemoveAllDomains lists the domains in a short-lived unit and calls RemoveDomain for each name.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application {
    public class DomainObjectService : IDomainObjectService {
        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly ILdapSyncResultWriter _ldapSyncResultWriter;
        private readonly ISyncExecutionInfoService _syncExecutionInfoService;

        public DomainObjectService(
            ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory, 
            ILdapSyncResultWriter ldapSyncResultWriter,
            ISyncExecutionInfoService syncExecutionInfoService           
            ) 
        {
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _ldapSyncResultWriter = ldapSyncResultWriter;
            _syncExecutionInfoService = syncExecutionInfoService;
        }

        /// <summary>
        /// An unknown name does nothing: no rows are removed, no batch or execution info is touched
        /// and nothing is committed. The three RemoveAll calls are keyed by the domain's
        /// DomainObjectID, and the domain record itself is removed after them.
        /// </summary>
        public void RemoveDomain(string domainName) {
            using (var ldapUnit = _ldapSyncCacheUnitOfWorkFactory.Create()) {
                var domain = ldapUnit.Domains.Retrieve(domainName);
                if (domain != null) {
                    ldapUnit.Groups.RemoveAll(domain.DomainObjectID);
                    ldapUnit.Users.RemoveAll(domain.DomainObjectID);
                    ldapUnit.Accounts.RemoveAll(domain.DomainObjectID);
                    ldapUnit.Domains.Remove(domain);

                    // Only the latest batch is checked; one still written, sent or processed is
                    // marked canceled and its directory files cleared, while finished batches are
                    // left as they are.
                    var fileBatch = ldapUnit.SyncFileBatches.RetrieveLastFromDomain(domainName);
                    if (fileBatch != null)
                    {
                        if (fileBatch.Status == SyncFileBatchStatus.FilesSent || fileBatch.Status == SyncFileBatchStatus.FilesWritten || fileBatch.Status == SyncFileBatchStatus.FilesProcessed)
                        {
                            fileBatch.Status = SyncFileBatchStatus.Canceled;
                            fileBatch.FailureDescription = "The domain was removed.";
                            ldapUnit.SyncFileBatches.Update(fileBatch);
                            _ldapSyncResultWriter.ClearAllDomainDirectoryFiles(domainName);
                        }
                    }

                    // Execution info is cleared through another service rather than through
                    // ldapUnit, and this call comes before the commit below.
                    _syncExecutionInfoService.ClearAllSyncExecutionInfosFromDomain(domainName);

                    ldapUnit.Commit();
                }
            }
        }

        /// <summary>
        /// The listing unit is disposed before any removal; each domain is then removed and
        /// committed in its own unit, so a failure partway leaves the domains already processed
        /// removed.
        /// </summary>
        public void RemoveAllDomains() {
            List<DomainObject> domains = new List<DomainObject>();

            using (var ldapUnit = _ldapSyncCacheUnitOfWorkFactory.Create()) {
                domains = ldapUnit.Domains.RetrieveAll();
            }

            foreach (var domain in domains) {
                RemoveDomain(domain.Name);
            }
        }
    }
}
