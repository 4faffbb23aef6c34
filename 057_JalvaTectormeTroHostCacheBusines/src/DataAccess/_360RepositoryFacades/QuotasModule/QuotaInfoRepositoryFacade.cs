/*
 * Reads the server's quota configuration for the cache layer. The configuration is stored as JSON
 * in the ServerSettings parameter of the domain's parameter store. Retrieve() deserializes it and
 * converts only the first quota settings entry with AsLegacyQuotaInfo. Each call opens a new unit
 * of work from a factory that the constructor gets from the IoC container. Only the parameterless
 * Retrieve returns data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.QuotasModule
{
    public class QuotaInfoRepositoryFacade : IRepositorioQuotaInfo
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public QuotaInfoRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public QuotaInfo Retrieve()
        {
            QuotaInfo result = null;

            // A fresh unit of work is opened on each call, so every read sees the currently stored
            // parameter rather than a cached copy.
            var unitOfWork = _host360UnitOfWorkFactory.Create();
            var parameter = unitOfWork.Parameters.Retrieve(ParameterType.ServerSettings);
            // If no ServerSettings parameter is stored, the method returns null rather than
            // throwing.
            if (parameter != null)
            {
                // The parameter value is a JSON document. If it deserializes to null, the result
                // stays null as well.
                var serverSettings = JsonHelper.Deserialize<ServerSettings>(parameter.ParameterValue);
                if (serverSettings != null)
                {
                    // Only the first entry of QuotasSettings is used. An empty list makes First
                    // throw InvalidOperationException.
                    result = serverSettings.QuotasSettings.First().AsLegacyQuotaInfo();
                }
            }

            return result;
        }


        public void RemoveAll()
        {
            throw new System.NotImplementedException();
        }

        public int Insert(QuotaInfo obj)
        {
            throw new System.NotImplementedException();
        }

        public QuotaInfo Retrieve(int id)
        {
            throw new System.NotImplementedException();
        }

        public List<QuotaInfo> RetrieveAll()
        {
            throw new System.NotImplementedException();
        }

        public void Update(QuotaInfo obj)
        {
            throw new System.NotImplementedException();
        }

    }
}
