/*
 * Resolves legacy printer queues from 360 printer shared names. The unit of work factory comes
 * from the IoC container at construction. Both lookups query PrinterSharedNames by one shared-name
 * string and convert a hit with AsLegacyPrinterQueue, and they return null when nothing matches.
 * They differ only in how the lookup string is formed.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

#endregion

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterQueuesModule
{
    public class PrinterQueueRepositoryFacade : IRepositorioPrinterQueue
    {
        #region Private Members

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #endregion

        #region Ctor

        public PrinterQueueRepositoryFacade()
        {
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The argument is passed unchanged as the shared-name key, so it must already have the
        /// form that is stored in PrinterSharedNames.
        /// </summary>
        public PrinterQueue RetrieveByClusterName( string cluesterName )
        {
            PrinterQueue printerQueue = null;

            PrinterSharedName printerSharedName = _host360UnitOfWorkFactory.Create().PrinterSharedNames.RetrieveBySharedName( cluesterName );

            if (printerSharedName != null)
                printerQueue = printerSharedName.AsLegacyPrinterQueue();

            return printerQueue;
        }
        public PrinterQueue RetrieveByShareNameAndServer( string shared, string server )
        {
            PrinterQueue printerQueue = null;

            // Joins server and share with one backslash. For example, server "srv01" and share
            // "hp1" become the key "srv01\hp1", which is the same form that RetrieveByClusterName
            // expects to receive ready-made.
            PrinterSharedName printerSharedName = _host360UnitOfWorkFactory.Create().PrinterSharedNames.RetrieveBySharedName(server + "\\" + shared);

            // A hit is converted through PrinterSharedNameExtensions, and a miss leaves the result
            // null.
            if (printerSharedName != null)
                printerQueue = printerSharedName.AsLegacyPrinterQueue();

            return printerQueue;
        }

        public void RemoveAll()
        {
            throw new NotImplementedException();
        }
        public void Update( PrinterQueue obj ) {throw new NotImplementedException();}
        public int Insert( PrinterQueue obj ) {throw new NotImplementedException();}
        public PrinterQueue Retrieve( int id ) {throw new NotImplementedException();}
        public List<PrinterQueue> RetrieveAll() {throw new NotImplementedException();}
    }



    #endregion
}
