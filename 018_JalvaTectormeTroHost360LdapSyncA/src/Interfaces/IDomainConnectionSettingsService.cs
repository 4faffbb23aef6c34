using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using tormeTro.Host.Domain.ResultModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    /// <summary>
    /// Storage and lookup for domain connection settings, plus directory queries run with those
    /// settings.
    /// </summary>
    public interface IDomainConnectionSettingsService
    {
        /// <summary>
        /// Adds new DomainConnectionSettings to Storage.
        /// </summary>
        /// <param name="obj">An Object with all properties filled.</param>
        /// <returns>The Id of the added object.</returns>
        int Add(DomainConnectionSettings obj);

        /// <summary>
        /// Retrieves all DomainConnectionSettings Objects from Storage.
        /// </summary>
        /// <returns>A List with DomainConnectionSettings Objects.</returns>
        List<DomainConnectionSettings> RetrieveAll();

        /// <summary>
        /// Removes a DomainConnectionSettings Object from Storage.
        /// </summary>
        /// <param name="obj">The DomainConnectionSettings Object.</param>
        void Delete(DomainConnectionSettings obj);


        /// <summary>
        /// Updates a DomainConnectionSettings Object in Storage.
        /// </summary>
        /// <param name="obj">A DomainConnectionSettings Object with the new properties values.</param>
        void Update(DomainConnectionSettings obj);

        /// <summary>
        /// Looks up one settings object by its name.
        /// </summary>
        DomainConnectionSettings Retrieve(string name);
        
        /// <summary>
        /// Tests the connection to the domain.
        /// </summary>
        Result<Exception, bool> TestConnection(DomainConnectionSettings obj);

        /// <summary>
        /// Failures come back as the Exception side of the Result rather than being thrown; on
        /// success the accounts are keyed by string.
        /// </summary>
        Result<Exception, Dictionary<string, Account>> SearchAccountsByOuWithLdapDistinguishedNames(DomainConnectionSettings domainConSettings);
        
        /// <summary>
        /// Returns the directory's distinguished names, with failures carried in the Result like
        /// the other directory calls.
        /// </summary>
        Result<Exception, List<string>> FetchDomainDNs(DomainConnectionSettings domainConnectionSettings);
    }
}
