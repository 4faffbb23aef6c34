using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    // This interface must be implemented by all RepositorioDataAccess Classes.
    public interface IRepositorio<T>
    {
        #region Métodos 
        
        /// <summary>
        /// Lookups use int ids; repositories with long ids do not extend this interface.
        /// </summary>
        T Retrieve(int id);                     // Must return an specific persisting object

        /// <summary>
        /// Insert a new object into Persistence
        /// </summary>
        /// <param name="obj">Object that will be inserted into persistence</param>
        /// <returns>Identify of the new object</returns>
        int Insert(T obj);                      
        /// <summary>
        /// The object passed in must already be persisted.
        /// </summary>
        void Update(T obj);                     // This method must update a persisting object
        List<T> RetrieveAll();                   //  This method must return a list with all of the persisting objects

        #endregion
    }
}
