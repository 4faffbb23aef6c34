/*
 * Declares group synchronization for one domain: a cancellable call computes a GroupsSyncResult,
 * and separate calls save that result's added and removed groups.
 */
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    public interface IGroupsSynchronizationService
    {        
        GroupsSyncResult GetSynchronizedGroups(DomainObject domain, DomainConnectionSettings domainConnectionSettings, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no arguments, so the base DNs it lists are not tied to any particular call's
        /// parameters.
        /// </summary>
        List<string> GetBasesDNWithError();
        void SaveAddedGroups(GroupsSyncResult groupsSyncResult);
        void SaveRemovedGroups(GroupsSyncResult groupsSyncResult);
    }
}
