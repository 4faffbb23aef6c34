/*
 * Base class for the data-access classes. The constructor takes a database provider from the
 * DataManager singleton, and Dispose releases that provider's connection.
 */
using System;
using JalvaTec.Core.DataAccess;
using System.Data.SqlClient;
using JalvaTec.Core.Security;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal abstract class DB : IDisposable
    {
        #region construção
        protected DataBaseProvider _provider;

        protected DB()
        {
            _provider = DataManager.Instance().GetDataBaseProvider();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only the connection is disposed. Subclasses open and close it within their own
            // calls.
            _provider.Connection.Dispose();
        }

        #endregion

        #endregion
    }
}
