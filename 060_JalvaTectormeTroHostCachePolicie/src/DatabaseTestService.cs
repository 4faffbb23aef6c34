/*
 * Checks that the application's databases answer by reading a database version parameter from each
 * of three stores, and reports either true or a serialized error. The two unit-of-work factories
 * are pulled from the container when the service is built, while the cache parameter repository is
 * created directly, so the container must be set up before construction.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Exceptions;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using tormeTro.Host.Domain.ResultModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class DatabaseTestService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly IRepositorioParameters _cacheParametersRepository;
        private const int DATABASE_COMMUNICATION_ERROR_ID = 1101001;

        public DatabaseTestService() 
        {
            _host360UnitOfWorkFactory = Infra.Framework.IoC.IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
            _hostUnitOfWorkFactory = Infra.Framework.IoC.IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
            _cacheParametersRepository = new RepositorioAdoParameters();
        }

        /// <summary>
        /// Any exception, including the one raised when the cache store has no version parameter,
        /// becomes the same JSON error with id 1101001 and a resource message; the exception's own
        /// text is not included. The bool and string returns become the Result through its
        /// conversions.
        /// </summary>
        public Result<string, bool> IsWorking()
        {
            try
            {
                // Each unit of work is disposed right after one read, and the value read is
                // discarded because only a throw matters here.
                using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create())
                    host360UnitOfWork.Parameters.Retrieve(Host._360.Domain.ParametersModule.ParameterType.DataBaseVersion);
                using (var hostUnitOfWork = _hostUnitOfWorkFactory.Create())
                    hostUnitOfWork.Parameters.Retrieve(ParameterType.DatabaseVersion);
                var dataBaseVersion = _cacheParametersRepository.Retrieve("DataBaseVersion");

                if (dataBaseVersion == null)
                    throw new DatabaseTestException();

                return true;
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(GetAccessError(ResourceHelper.GetString("HostDatabaseCommunicationError"), DATABASE_COMMUNICATION_ERROR_ID));
            }
        }
        private AccessError GetAccessError(String message, Int32 errorId)
        {
            return new AccessError { errorDescription = message, errorId = errorId };
        }
    }
}
