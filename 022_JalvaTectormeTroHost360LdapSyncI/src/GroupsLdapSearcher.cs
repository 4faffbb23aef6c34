/*
 * Reads groups from an LDAP directory into Group entities of the sync domain. SearchGroups gets a
 * searcher and a filter from LdapSearcherUtils, queries each configured base DN one level deep,
 * and converts every result with ParseGroup. Group IDs are offset by the number of groups already
 * collected. Base DNs that the server reports as missing, other than the main BaseDN, are skipped
 * and recorded for GetBasesDNWithError, and that list is cleared at the start of each search.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;

using JalvaTec.tormeTro.Common.DirectoryHelper;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

using SearchScope = JalvaTec.tormeTro.Common.DirectoryHelper.SearchScope;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher
{
    public class GroupsLdapSearcher : IGroupsLdapSearcher
    {
        private readonly Host.Infra.Framework.Logger.Logger _logger;
        /// <summary>
        /// Base DNs skipped by the latest SearchGroups call; the same list is reused and cleared on
        /// each call.
        /// </summary>
        private readonly List<string> _basesDNWithError;

        public GroupsLdapSearcher()
        {
            _logger = Host.Infra.Framework.Logger.Logger.GetLogger(LogType.File);
            _basesDNWithError = new List<string>();
        }

        /// <summary>
        /// Carrega os grupos do controlador de domínio.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão.</param>
        /// <returns>Lista de grupos.</returns>
        public List<Group> SearchGroups(DomainConnectionSettings domainConnectionSettings)
        {
            _logger.Debug("Iniciando busca por grupos no controlador de domínio");
            
            #region Carregando e instanciando o searcher
            _logger.Debug("Instanciando searcher");
            _logger.Debug(domainConnectionSettings.ToString());
            _logger.Debug(domainConnectionSettings.SyncSettings.GroupsSettings.ToString());
            ISearcher searcher = JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher.LdapSearcherUtils.CreateSearcher(domainConnectionSettings);

            string ldapSearchFilter = LdapSearcherUtils.GetGroupsSearchLdapFilter(domainConnectionSettings);
            _logger.DebugFormat("Filtro Ldap: {0}", ldapSearchFilter);

            #endregion

            _logger.Debug("Carregando lista de BaseDN");
            List<string> listBaseDN = LdapSearcherUtils.GetBasesOfSearch(domainConnectionSettings);
            List<Group> groupsOnDomainController = new List<Group>();

            // Every returned group shares this single DomainObject.
            DomainObject domain = new DomainObject { Name = domainConnectionSettings.DomainName };
            // Offset added to directory group IDs: 0 for the first base DN, then the number of
            // groups collected so far.
            int idController = 0;
            
            _logger.DebugFormat("Iniciando busca em {0} BaseDN", listBaseDN.Count);

            _basesDNWithError.Clear();

            foreach (var baseDN in listBaseDN)
            {
                _logger.DebugFormat("Buscando BaseDN: {0}", baseDN);
                // This call sits outside the try, so only failures raised while the results are
                // enumerated reach the catch below.
                IEnumerable<JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Group> listGroupFromDomainController = searcher.SearchGroups(baseDN, ldapSearchFilter, SearchScope.OneLevel);

                try
                {
                    if (listGroupFromDomainController.Any())
                    {
                        int groupLoadCount = 0;
                        foreach (var groupFromDomainController in listGroupFromDomainController)
                        {
                            Group group = ParseGroup(groupFromDomainController, idController, domain);

                            // Groups with a blank name are dropped and do not count toward the
                            // offset.
                            if (group == null)
                                continue;

                            groupsOnDomainController.Add(group);
                            groupLoadCount++;
                        }

                        // Updated only when the base DN returned something. If the first base DN
                        // adds 3 groups, a group with directory ID 5 from the next base DN gets
                        // GroupID 8.
                        idController = groupsOnDomainController.Count;
                        _logger.DebugFormat("Quantidade de grupos encontrados no baseDN {0}: {1}", baseDN, groupLoadCount);
                    }
                }
                catch (Exception e)
                {
                    // Tolerates only a wrapped NoSuchObject error on a base DN other than the main
                    // BaseDN: it logs, records the base DN and moves on. Groups already added from
                    // that base DN are kept, and the offset is not updated. Any other error is
                    // rethrown and aborts the search.
                    var ldapException = e.InnerException as DirectoryOperationException;
                    if (ldapException != null && ldapException.Response.ResultCode == ResultCode.NoSuchObject
                        && baseDN != domainConnectionSettings.BaseDN)
                    {
                        _logger.Info(e.Message + " --> filter: " + baseDN + " - " + ldapException.Response.ResultCode);
                        _basesDNWithError.Add(baseDN);
                        continue;
                    }
                    throw e;
                }
            }

            _logger.DebugFormat("Total de grupos encontrados: {0}", groupsOnDomainController.Count);

            return groupsOnDomainController;
        }

        /// <summary>
        /// Hands out the shared list itself, so a later SearchGroups call empties it.
        /// </summary>
        public List<string> GetBasesDNWithError()
        {
            return _basesDNWithError;
        }

        /// <summary>
        /// Efetua o parser de um grupo do controlador de domínio para um objeto do Host.
        /// </summary>
        /// <param name="groupFromDomainController">Grupo do controlador de domínio.</param>
        /// <param name="idController">Parâmetro externo utilizado para popular o GroupID.</param>
        /// <param name="domain">Domain.</param>
        /// <returns>Grupo carregado.</returns>
        private Group ParseGroup(JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Group groupFromDomainController,
            int idController, JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.DomainObject domain)
        {
            _logger.DebugFormat("Efetuando parse do grupo: {0}", groupFromDomainController.DistinguishedName);

            // Null, empty or whitespace names are rejected, and the caller skips the null.
            if (string.IsNullOrWhiteSpace(groupFromDomainController.Name))
            {
                _logger.Debug("Atributo nome está vazio. Grupo será ignorado.");
                return null;
            }

            // GroupID is the directory ID plus the offset passed by SearchGroups; Name is copied
            // unchanged.
            var group = new Group
            {
                GroupID = groupFromDomainController.ID + idController,
                Domain = domain,
                Name = groupFromDomainController.Name
            };

            return group;
        }

    }
}
