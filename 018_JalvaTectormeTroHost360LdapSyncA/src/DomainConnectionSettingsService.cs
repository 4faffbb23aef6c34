/*
 * Manages stored domain connection settings and runs directory queries with them. Add, Update,
 * Delete, Retrieve and RetrieveAll each open their own unit from the host unit-of-work factory,
 * and the ones that write commit before the unit is disposed. Delete also removes the certificate
 * of an externally authenticated setting. TestConnection, FetchDomainDNs and
 * SearchAccountsByOuWithLdapDistinguishedNames reach the directory through the LDAP searcher code
 * and return failures as the exception side of a Result instead of throwing.
 */
using JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using tormeTro.Host.Domain.ResultModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application {
    public class DomainConnectionSettingsService : IDomainConnectionSettingsService {
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly ICertificateService _certificateService;

        public DomainConnectionSettingsService(IHostUnitOfWorkFactory hostUnitOfWorkFactory, ICertificateService certificateService) {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _certificateService = certificateService;
        }


        /// <summary>
        /// Validation runs before a unit is opened, so an invalid setting throws without touching
        /// storage. The duplicate-name check and the insert share one unit, and the ID from the
        /// repository is written back onto the passed object as well as returned.
        /// </summary>
        public int Add(DomainConnectionSettings domainConnectionSetting) {
            domainConnectionSetting.Validate();
            using (var hostUnit = _hostUnitOfWorkFactory.Create()) {
                var domainWithSameName = hostUnit.DomainsConnectionSettings.Retrieve(domainConnectionSetting.DomainName);
                if (domainWithSameName != null)
                    throw new InvalidOperationException("Domain name already registered");

                domainConnectionSetting.DomainConnectionSettingsID = hostUnit.DomainsConnectionSettings.Add(domainConnectionSetting);
                hostUnit.Commit();
                return domainConnectionSetting.DomainConnectionSettingsID;
            }
        }

        /// <summary>
        /// The certificate is removed only for External authentication with a non-blank thumbprint,
        /// and that happens before the unit is opened and the row deleted.
        /// </summary>
        public void Delete(DomainConnectionSettings domainConnectionSetting) {
            if (domainConnectionSetting.AuthenticationType == AuthType.External &&
                !string.IsNullOrWhiteSpace(domainConnectionSetting.CertificateThumbPrint)) 
            {
                _certificateService.RemoveCertificate(domainConnectionSetting.CertificateThumbPrint);
            }

            using (var hostUnit = _hostUnitOfWorkFactory.Create()) {
                hostUnit.DomainsConnectionSettings.Delete(domainConnectionSetting);
                hostUnit.Commit();
            }
        }

        /// <summary>
        /// Any exception, including one from the searcher's constructor, is turned into the failure
        /// side of the result; a new searcher is built on every call.
        /// </summary>
        public Result<Exception, Dictionary<string, Account>> SearchAccountsByOuWithLdapDistinguishedNames(DomainConnectionSettings domainConSettings) {
            try {
                IAccountsLdapSearcher searcher = new AccountsLdapSearcher();
                return searcher.SearchOUsWithLdapDistinguishedNames(domainConSettings);
            } catch (Exception ex) {
                return ex;
            }            
        }
      
        public DomainConnectionSettings Retrieve(string domainName) {
            using (var hostUnit = _hostUnitOfWorkFactory.Create()) {
                return hostUnit.DomainsConnectionSettings.Retrieve(domainName);
            }
        }

        /// <summary>
        /// ToList runs inside the using block, so the rows are read before the unit is disposed.
        /// </summary>
        public List<DomainConnectionSettings> RetrieveAll() {
            using (var hostUnit = _hostUnitOfWorkFactory.Create()) {
                return hostUnit.DomainsConnectionSettings.RetrieveAll().ToList();
            }
        }

        /// <summary>
        /// Success means only that CreateConnection returned without throwing; the connection it
        /// returns is not kept.
        /// </summary>
        public Result<Exception, bool> TestConnection(DomainConnectionSettings domainConnectionSettings)
        {   
            return Result.Run(() =>
            {
                LdapSearcherUtils.CreateConnection(domainConnectionSettings);
                return true;
            });            
        }

        public void Update(DomainConnectionSettings obj) {
            obj.Validate();
            using (var hostUnit = _hostUnitOfWorkFactory.Create()) {
                hostUnit.DomainsConnectionSettings.Update(obj);
                hostUnit.Commit();
            }
        }        

        /// <summary>
        /// A validation failure whose lower-cased message is exactly "basedn" is ignored and the
        /// fetch goes on; any other validation error is returned. For example "BaseDN" is
        /// tolerated, while "BaseDN is required" is returned as the failure.
        /// </summary>
        public Result<Exception, List<string>> FetchDomainDNs(DomainConnectionSettings domainConnectionSettings) 
        {
            try
            {
                domainConnectionSettings.Validate();
            }
            catch (Exception ex)
            {
                if (!ex.Message.ToLower().Equals("basedn"))
                {
                    return ex;
                }
            }

            try
            {
                var directoryConnection = LdapSearcherUtils.CreateConnection(domainConnectionSettings);
                return directoryConnection.FetchDNs();
            }
            catch (LdapSearchException ex)
            {
                // An LdapSearchException is rewrapped as FetchDomainDNsException, with the inner
                // message appended after a blank line when present: "Search failed" with inner
                // "Timeout" gives "Search failed\r\n\r\nTimeout". Other exceptions are returned
                // unchanged.
                var message = ex.Message;
                if(ex.InnerException != null)
                {
                    message += $"\r\n\r\n{ex.InnerException.Message}";
                }
                return new FetchDomainDNsException(message, ex);
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

    }
}
