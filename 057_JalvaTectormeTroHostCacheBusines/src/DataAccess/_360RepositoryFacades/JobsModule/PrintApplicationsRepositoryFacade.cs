/*
 * Serves the cache's print-application repository interface from the 360 data store. The
 * constructor pulls a unit-of-work factory from the IoC container once. RetrieveAll and RemoveAll
 * each ask that factory for a fresh unit of work and reach its PrintApplications repository.
 * RetrieveAll then converts the loaded items with AsLegacyPrintApplications.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.JobsModule
{
    public class PrintApplicationsRepositoryFacade : IRepositorioPrintApplication
    {
        #region FIELDS

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        public PrintApplicationsRepositoryFacade()
        {
            // Resolved at construction, so IHost360UnitOfWorkFactory must already be registered in
            // the container before this facade is created.
            this._host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public List<PrintApplication> RetrieveAll()
        {
            return this._host360UnitOfWorkFactory.Create().PrintApplications.RetrieveAll().AsLegacyPrintApplications();
        }

        public void RemoveAll()
        {
            this._host360UnitOfWorkFactory.Create().PrintApplications.DeleteAll();
        }

        public void Update(PrintApplication obj) { throw new NotImplementedException(); }

        public PrintApplication Retrieve(int id) { throw new NotImplementedException(); }

        public int Insert(PrintApplication obj) { throw new NotImplementedException(); }
    }
}
