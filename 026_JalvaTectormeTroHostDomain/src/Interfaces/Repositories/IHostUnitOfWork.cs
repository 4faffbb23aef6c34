/*
 * Groups the domain connection settings, sync execution info and parameter repositories in one
 * disposable unit, whose changes are committed by calling Commit.
 */
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    public interface IHostUnitOfWork : IDisposable
    {
        IDomainConnectionSettingsRepository DomainsConnectionSettings { get; }

        ISyncExecutionInfoRepository SyncExecutionsInfo { get; }

        IParametersRepository Parameters { get; }

        void Commit();
    }
}
