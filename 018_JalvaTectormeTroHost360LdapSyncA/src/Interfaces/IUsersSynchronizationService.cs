/*
 * Declares user synchronization for one domain; computing users takes lists of already
 * synchronized accounts and groups, so those lists must exist first, and separate calls save the
 * added-and-updated users and the removed users.
 */
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    public interface IUsersSynchronizationService
    {        
        UsersSyncResult GetSynchronizedUsers(DomainObject domain, DomainConnectionSettings domainConnectionSettings, 
            List<Account> synchronizedAccounts, List<Group> synchronizedGroups, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no arguments, so the list comes from the service itself and not from the returned
        /// result.
        /// </summary>
        List<string> GetBasesDNWithError();
        void SaveAddedAndUpdatedUsers(UsersSyncResult usersSyncResult);
        void SaveRemovedUsers(UsersSyncResult usersSyncResult);
    }
}
