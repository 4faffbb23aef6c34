/*
 * Implements the legacy printer device group repository over 360 printer cost groups. The unit of
 * work factory is taken from the IoC container in the constructor. Each call creates a unit of
 * work, reads the default group or all groups, and converts them with PrinterCostGroupsExtensions.
 * RemoveAll deletes every group.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule
{
    public class PrinterCostGroupsRepositoryFacade : IRepositorioPrinterDeviceGroup
    {
        #region Private Members

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Construtor

        public PrinterCostGroupsRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Public Members

        public PrinterDeviceGroup RetrieveDefault()
        {
            // The repository's RetrieveDefault must return a group, because the mapper reads its
            // properties without a null check.
            return _host360UnitOfWorkFactory.Create().PrinterCostGroups.RetrieveDefault().AsLegacyPrinterDeviceGroup();
        }
        public List<PrinterDeviceGroup> RetrieveAll()
        {
            // The list conversion preserves repository order, and the repository must return a
            // non-null collection for the foreach in the mapper.
            return _host360UnitOfWorkFactory.Create().PrinterCostGroups.RetrieveAll().AsLegacyPrinterDeviceGroups();
        }

        public void RemoveAll()
        {
            // Deletes every cost group through a newly created unit of work.
            _host360UnitOfWorkFactory.Create().PrinterCostGroups.DeleteAll();
        }

        public int Insert( PrinterDeviceGroup obj ) {throw new NotImplementedException();}
        public PrinterDeviceGroup Retrieve( int id ) {throw new NotImplementedException();}

        public void Update( PrinterDeviceGroup obj ) {throw new NotImplementedException();}

        #endregion
    }
}
