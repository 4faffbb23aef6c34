/*
 * Pulls the user groups changed since a given sync date from the 360 portal, one page of the given
 * size, and turns them into a ServerChangesReport of domain UserGroup objects. GetUserGroups makes
 * the single API call and places each mapped group in the report's removed or changed list
 * according to the model's Removed flag. GetUserGroup builds each group, and GetUserGroupMembers
 * builds that group's member users.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class UserGroupsApiService : IUserGroupsApiService
    {
        private readonly UserGroupsApi _userGroupsApi;
        private readonly Logger _logger;

        public UserGroupsApiService(UserGroupsApi userGroupsApi)
        {
            _userGroupsApi = userGroupsApi;
            _logger = Logger.GetLogger(LogType.Host360);
        }

        /// <summary>
        /// lastSyncDate and pageSize go straight to the API. The report's date comes from the
        /// response's SyncDateTime, not from lastSyncDate, so the report carries the server's time
        /// rather than the requested one.
        /// </summary>
        public ServerChangesReport<UserGroup, UserGroup> GetUserGroups(DateTime lastSyncDate, int pageSize,
            string identityToken)
        {
            _logger.Debug("Buscando grupos de usuário no portal 360.");

            var userGroups = _userGroupsApi.GetUserGroups(lastSyncDate, pageSize, identityToken);

            _logger.DebugFormat("Número de grupos de usuário encontrados no servidor: {0}.", userGroups.ChangedItems.Count);

            // ToUniversalTime converts a local or unspecified-kind time to UTC and leaves a UTC
            // one as it is, so ReportDate always has UTC kind.
            var serverChangesReport = new ServerChangesReport<UserGroup, UserGroup>
            {
                ReportDate = userGroups.SyncDateTime.ToUniversalTime(),
            };

            foreach (var userGroup  in userGroups.ChangedItems)
            {
                // Removed groups are mapped in full as well, members included, before the flag
                // decides which list receives them.
                var userGroupModel = GetUserGroup(userGroup);

                // Removed set to true sends the group to RemovedItems and false sends it to
                // ChangedItems, so each group lands in exactly one of the two lists.
                if(userGroup.Removed)
                {
                    _logger.Debug("Adicionando grupo na lista de itens removidos.");

                    serverChangesReport.RemovedItems.Add(userGroupModel);
                }   
                else
                {
                    _logger.Debug("Adicionando grupo na lista de itens alterados.");

                    serverChangesReport.ChangedItems.Add(userGroupModel);
                }
            }

            _logger.Debug("Parse de grupos de usuário realizado com sucesso.");

            return serverChangesReport;
        }

        private UserGroup GetUserGroup(UserGroupModel userGroupModel)
        {
            _logger.Debug("Realizando parse do grupo de usuários.");
            _logger.DebugFormat("Name: {0}.", userGroupModel.Name);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", userGroupModel.ID);
            _logger.DebugFormat("Domain PrimaryKeyDC: {0}.", userGroupModel.DomainID);

            // The group's domain is known only by its key, DomainID, so its Name stays unset here.
            var userGroup = new UserGroup
            {
                Name = userGroupModel.Name,
                PrimaryKeyDC = userGroupModel.ID,
                Members = GetUserGroupMembers(userGroupModel.Members),
                Domain = new UserDomain
                {
                    PrimaryKeyDC = userGroupModel.DomainID
                }
            };

            return userGroup;
        }

        /// <summary>
        /// Members keep their source order. Each member's domain gets only DomainName and no key,
        /// the reverse of the group's own domain.
        /// </summary>
        private List<User> GetUserGroupMembers(IEnumerable<IUserGroupMember> userGroupMemberModels)
        {
            _logger.Debug("Realizando parse dos membros do grupo de usuários.");

            var members = new List<User>();

            foreach (var userGroupMember in userGroupMemberModels)
            {
                _logger.DebugFormat("Realizando parse do usuário {0}\\{1}({2}).", userGroupMember.DomainName, userGroupMember.LogonName, userGroupMember.ID);
                var member = new User
                {
                    PrimaryKeyDC = userGroupMember.ID,
                    LogonName = userGroupMember.LogonName,
                    Domain = new UserDomain
                    {
                        Name = userGroupMember.DomainName
                    }
                };

                members.Add(member);
            }

            _logger.Debug("Parse dos membros do grupo de usuários realizado com sucesso.");

            return members;
        }
    }
}
