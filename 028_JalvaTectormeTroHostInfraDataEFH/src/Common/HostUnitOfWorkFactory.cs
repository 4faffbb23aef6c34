/*
 * Builds host units of work: each Create opens a new context scope from the scope factory and
 * pairs it with the repository instances received at construction. Every unit of work this factory
 * makes shares those repositories, which works because they look up their context per call instead
 * of storing one. The caller owns the returned unit of work and must dispose it to end the scope.
 */
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common
{
    public class HostUnitOfWorkFactory : IHostUnitOfWorkFactory
    {
        private readonly ISyncExecutionInfoRepository _syncExecutionInfoRepository;
        private readonly IDomainConnectionSettingsRepository _domainConnectionSettingsRepository;
        private readonly IParametersRepository _parametersRepository;
        private readonly IDbContextScopeFactory _dbContextScopeFactory;

        public HostUnitOfWorkFactory(IDbContextScopeFactory dbContextScopeFactory,
                                     ISyncExecutionInfoRepository syncExecutionInfoRepository,
                                     IDomainConnectionSettingsRepository domainConnectionSettingsRepository,
                                     IParametersRepository parametersRepository)
        {
            this._dbContextScopeFactory = dbContextScopeFactory;
            this._syncExecutionInfoRepository = syncExecutionInfoRepository;
            this._domainConnectionSettingsRepository = domainConnectionSettingsRepository;
            this._parametersRepository = parametersRepository;
        }

        public IHostUnitOfWork Create()
        {
            return new HostUnitOfWork(_dbContextScopeFactory.Create(DbContextScopeOption.JoinExisting),
                                            _syncExecutionInfoRepository,
                                            _domainConnectionSettingsRepository,
                                            _parametersRepository);
        }
    }
}
