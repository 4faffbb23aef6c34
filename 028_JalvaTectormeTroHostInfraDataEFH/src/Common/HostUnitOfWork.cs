/*
 * Unit of work that pairs one context scope with the three host repositories. Callers reach the
 * repositories through its properties, Commit saves through the scope, and Dispose ends the scope.
 */
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common
{
    public class HostUnitOfWork : IHostUnitOfWork
    {
        private readonly IDbContextScope _dbContextScope;

        public ISyncExecutionInfoRepository SyncExecutionsInfo { get; }

        public IDomainConnectionSettingsRepository DomainsConnectionSettings { get; }

        public IParametersRepository Parameters { get; }

        /// <summary>
        /// The repositories keep only an ambient locator and resolve the context on every call, so
        /// the same instances can serve any unit of work and act on whichever HostContext the
        /// locator returns at call time.
        /// </summary>
        public HostUnitOfWork(IDbContextScope dbContextScope,
                              ISyncExecutionInfoRepository syncExecutionInfoRepository,
                              IDomainConnectionSettingsRepository domainConnectionSettingsRepository,
                              IParametersRepository parametersRepository)
        {
            this._dbContextScope = dbContextScope;
            this.SyncExecutionsInfo = syncExecutionInfoRepository;
            this.DomainsConnectionSettings = domainConnectionSettingsRepository;
            this.Parameters = parametersRepository;
        }

        public void Commit()
        {
            this._dbContextScope.SaveChanges();
        }

        public void Dispose()
        {
            this._dbContextScope.Dispose();
        }
    }
}
