/*
 * Backs the legacy printer billing-rule repository with the 360 disable-accounting rules. Each
 * call creates its own unit of work from a factory taken from the IoC container at construction.
 * RetrieveAll converts every rule through DisablePrinterAccountingRuleExtensions, and RemoveAll
 * deletes them all.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.DisablePrinterAccountingRulesModule
{public class DisablePrinterAccountingRuleRepositoryFacade : IRepositorioPrinterDeviceBillingRule
    {
        #region Private Members

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Construtor

        public DisablePrinterAccountingRuleRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Public Members

        public List<PrinterDeviceBillingRule> RetrieveAll()
        {
            // No null check sits between the repository and the mapper, so the repository must
            // return a collection. An empty collection gives an empty list.
            return _host360UnitOfWorkFactory.Create().DisablePrinterAccountingRules.RetrieveAll().AsLegacyPrinterDeviceBillingRules();
        }

        public void RemoveAll()
        {
            // Removes every rule through a newly created unit of work.
            _host360UnitOfWorkFactory.Create().DisablePrinterAccountingRules.DeleteAll();
        }

        public int Insert( PrinterDeviceBillingRule obj ) {throw new NotImplementedException();}
        public PrinterDeviceBillingRule Retrieve( int id ) {throw new NotImplementedException();}

        public void Update( PrinterDeviceBillingRule obj ) {throw new NotImplementedException();}

        #endregion
    }
}
