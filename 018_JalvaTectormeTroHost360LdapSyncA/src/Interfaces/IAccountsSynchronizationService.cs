/*
 * Declares the account side of the LDAP sync: building a sync result for a domain, saving
 * additions and updates separately from removals, and listing base DNs that failed.
 */
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
  public interface IAccountsSynchronizationService
  {
    AccountsSyncResult GetSynchronizedAccounts(DomainObject domain, DomainConnectionSettings domainConnectionSettings, CancellationToken cancellationToken);
    /// <summary>
    /// SynchronizationCommitter may pass null here, and it calls this before SaveRemovedAccounts.
    /// </summary>
    void SaveAddedAndUpdatedAccounts(AccountsSyncResult accountsSyncResult);
    void SaveRemovedAccounts(AccountsSyncResult accountsSyncResult);
    List<string> GetBasesDNWithError();
  }
}
