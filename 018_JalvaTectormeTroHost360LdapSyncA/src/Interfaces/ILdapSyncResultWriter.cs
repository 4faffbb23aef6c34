/*
 * Declares writing one run's account, group and user results for a domain, together with its
 * execution info, and clearing that domain's directory files, either by kind or all together.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    public interface ILdapSyncResultWriter
    {
        /// <summary>
        /// basesDNWithError defaults to null, so callers may leave it out.
        /// </summary>
        void WriteSynchronizationResult(DomainConnectionSettings domainConnectionSettings, AccountsSyncResult accountsSyncResult,
            GroupsSyncResult groupsSyncResult, UsersSyncResult usersSyncResult, SyncExecutionInfo syncExecutionInfo,
            List<string> basesDNWithError = null);

        void ClearDomainDirectoryNsuFiles(string domainName);
        /// <summary>
        /// Unlike the NSU variant, this one also needs the result file name.
        /// </summary>
        void ClearDomainDirectorySyncResultFiles(string domainName, string syncResultFileName);

        void ClearAllDomainDirectoryFiles(string domainName);
    }
}
