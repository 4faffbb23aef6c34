using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    /// <summary>
    /// Persistence for sync execution records; DeleteAllFromDomain removes only the records of one
    /// domain.
    /// </summary>
    public interface ISyncExecutionInfoRepository
    {
        #region Basic CUD Operations

        int Add(SyncExecutionInfo obj);

        /// <summary>
        /// Recupera uma entidade especifica pelo seu identificador.
        /// </summary>
        /// <param name="id">Identificador da entidade.</param>
        /// <returns>Retorna uma entidade de armazenamento.</returns>
        SyncExecutionInfo Retrieve(int id);

        List<SyncExecutionInfo> RetrieveAll(bool trackEntities = false);
        
        void Delete(SyncExecutionInfo obj);

        void DeleteAll();

        void DeleteAllFromDomain(string domainName);
        
        void Update(SyncExecutionInfo obj);

        #endregion
    }
}
