using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    /// <summary>
    /// Persistence for connection settings; Retrieve looks entries up by domain name, so domain
    /// names are treated as unique keys.
    /// </summary>
    public interface IDomainConnectionSettingsRepository
    {
        #region Basic Read Operations

        /// <summary>
        /// Recupera uma entidade especifica que seja igual ao parametro.
        /// </summary>
        /// <param name="domainName">Identificador do Domínio.</param>
        /// <returns>Retorna uma entidade de armazenamento.</returns>
        DomainConnectionSettings Retrieve(string domainName);

        #endregion
                
        /// <summary>
        /// Returns an int, which is presumably the new DomainConnectionSettingsID.
        /// </summary>
        int Add(DomainConnectionSettings obj);

        void Delete(DomainConnectionSettings obj);

        /// <summary>
        /// trackEntities defaults to false, so returned objects are read-only views unless the
        /// caller asks otherwise.
        /// </summary>
        IEnumerable<DomainConnectionSettings> RetrieveAll(bool trackEntities = false);

        void Update(DomainConnectionSettings obj);

        /// <summary>
        /// Checks whether any stored settings use the given connection type.
        /// </summary>
        bool ExistConnectionType(LdapConnectionType ldapConnectionType);
    }
}
