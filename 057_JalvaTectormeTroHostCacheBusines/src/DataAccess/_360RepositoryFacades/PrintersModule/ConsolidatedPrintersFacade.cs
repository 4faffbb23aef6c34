/*
 * Exposes the consolidated-printer part of the domain's printer store through the cache layer's
 * consolidation repository interface. Each call opens a new unit of work from a factory that the
 * constructor gets from the IoC container. The printer found by key is converted with
 * AsLegacyPrinterDeviceConsolidation. Only lookup by ID returns data.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule
{
    public class ConsolidatedPrintersFacade : IRepositorioPrinterDeviceConsolidation
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public ConsolidatedPrintersFacade()
        {
            // The factory is resolved once per instance from the container, so the container must
            // be set up before this facade is built.
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public PrinterDeviceConsolidation Retrieve(int id)
        {
            // The lookup returns any kind of printer; the "as" cast gives null when the key
            // belongs to an ordinary printer rather than a consolidated one.
            var consolidatedPrinter = _host360UnitOfWorkFactory.Create()
                .Printers.RetrieveByPrimaryKeyDC(id) as ConsolidatedPrinter;
            PrinterDeviceConsolidation printerDevice = null;

            // A missing key and a non-consolidated printer both end here and return null, so
            // callers can't tell the two cases apart.
            if (consolidatedPrinter != null)
            {
                printerDevice = consolidatedPrinter.AsLegacyPrinterDeviceConsolidation();
            }

            return printerDevice;
        }

        #region From IRepositorio
        public int Insert(PrinterDeviceConsolidation obj)
        {
            throw new System.NotImplementedException();
        }


        public void RemoveAll()
        {
            throw new System.NotImplementedException();
        }


        public List<PrinterDeviceConsolidation> RetrieveAll()
        {
            throw new System.NotImplementedException();
        }

        public void Update(PrinterDeviceConsolidation obj)
        {
            throw new System.NotImplementedException();
        }
        #endregion From IRepositorio
    }
}
