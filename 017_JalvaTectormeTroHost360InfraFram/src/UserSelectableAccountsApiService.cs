/*
 * Fetches the selectable accounts that changed since the last sync from the accounts API and turns
 * them into a ServerChangesReport of domain Account objects. GetUserSelectableAccounts drops
 * removed entries and passes each remaining model through GetParsedAccount. That method derives
 * the selection type and builds the allowed users through GetParsedUsers and GetParsedUser. The
 * report date is the server's sync time in UTC, and each step writes debug entries to a file
 * logger created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class UserSelectableAccountsApiService : IUserSelectableAccountsApiService
    {
        /// <summary>
        /// Users whose ID equals this value are left out of an account's allowed list.
        /// </summary>
        private const int INVALID_USER_ID = 0;
        private readonly AccountsApi _accountsApi;
        private readonly Logger _logger;

        public UserSelectableAccountsApiService(AccountsApi accountsApi)
        {
            _accountsApi = accountsApi;
            _logger = Logger.GetLogger(LogType.File);
        }

        public ServerChangesReport<Account> GetUserSelectableAccounts(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            _logger.Debug("Buscando contas selecionáveis no portal 360.");

            // A single call with the last sync date and page size; its ChangedItems and
            // SyncDateTime feed everything below.
            var selectableAccounts = _accountsApi.GetSelectableAccounts(lastSyncDate, syncPageSize, identityToken);

            // This count includes removed entries, so it can exceed the later one: 5 changed items
            // with 2 removed log 5 here and 3 after parsing.
            _logger.DebugFormat("Número contas selecionávies encontradas no servidor: {0}.",
                                selectableAccounts.ChangedItems.Count);

            // Removed accounts are dropped rather than reported as deletions. The query is
            // deferred, so parsing and its per-account logging run only when AddRange enumerates
            // it.
            var accounts = selectableAccounts.ChangedItems.Where(selectableAccountModel => !selectableAccountModel.Removed)
                                                          .Select(selectableAccountModel => GetParsedAccount(selectableAccountModel));

            // ToUniversalTime treats a DateTime of Unspecified kind as local time before
            // converting it.
            var accountServerChangesReport = new ServerChangesReport<Account>
            {
                ReportDate = selectableAccounts.SyncDateTime.ToUniversalTime()
            };

            accountServerChangesReport.ChangedItems.AddRange(accounts);

            _logger.DebugFormat("Número de contas selecionáveis: {0}.",
                                accountServerChangesReport.ChangedItems.Count);

            _logger.Debug("Parse de contas selecionáveis realizado com sucesso.");

            return accountServerChangesReport;
        }

        private Account GetParsedAccount(SelectableAccountModel selectableAccountModel)
        {
            _logger.Debug("Realizando parse da conta selecionável.");
            _logger.DebugFormat("PrimaryKeyDC: {0}.", selectableAccountModel.ID);
            _logger.DebugFormat("Name: {0}.", selectableAccountModel.Name);
            _logger.DebugFormat("Code: {0}.", selectableAccountModel.Code);
            _logger.DebugFormat("Removed: {0}.", selectableAccountModel.Removed);
            _logger.DebugFormat("Type: {0}.", selectableAccountModel.Type);
            // Users may be null, so the count falls back to 0 instead of throwing.
            _logger.DebugFormat("Users Count: {0}.", selectableAccountModel.Users?.Count() ?? 0);

            var parsedAccount = new Account
            {
                PrimaryKeyDC = selectableAccountModel.ID,
                Name = selectableAccountModel.Name,
                Code = selectableAccountModel.Code,
                SelectionType = this.GetParsedAccountSelecionType(selectableAccountModel),
                SelectionAllowedUsers = this.GetParsedUsers(selectableAccountModel.Users)
            };

            return parsedAccount;
        }

        private List<User> GetParsedUsers(IEnumerable<tormeTro360.Common.Sync.Domain.UsersModule.Models.IUserSelectableAccount> userModels)
        {
            // A null list yields an empty one, so SelectionAllowedUsers is never null. Entries
            // with ID 0 are skipped: users with IDs 0, 7 and 9 produce two users.
            if (userModels != null)
                return userModels.Where(u => u.UserID != UserSelectableAccountsApiService.INVALID_USER_ID).Select(u => this.GetParsedUser(u)).ToList();

            return new List<User>();
        }

        /// <summary>
        /// PerUsers restricts the account even when it has no users. The type is decided on the
        /// unfiltered Users, so a non-PerUsers account whose only entry has ID 0 gets AllowedUsers
        /// with an empty allowed list.
        /// </summary>
        private AccountSelectionType GetParsedAccountSelecionType(SelectableAccountModel selectableAccountModel)
        {
            if (selectableAccountModel.Type == tormeTro360.Common.Sync.Domain.AccountsModule.Models.SelectableType.PerUsers)
                return AccountSelectionType.AllowedUsers;

            // Only reached when Type is not PerUsers: a non-empty user list then means the account
            // is restricted by directory, while a null or empty list leaves it open to anyone.
            if (selectableAccountModel.Users != null && selectableAccountModel.Users.Any())
                return AccountSelectionType.AllowedUsers;

            return AccountSelectionType.Everyone;
        }

        private User GetParsedUser(tormeTro360.Common.Sync.Domain.UsersModule.Models.IUserSelectableAccount userModel)
        {
            _logger.Debug("Realizando parse do usuário.");
            _logger.DebugFormat("DomainName: {0}.", userModel.UserDomainName);
            _logger.DebugFormat("LogonName: {0}.", userModel.LogonName);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", userModel.UserID);

            // The domain is a new UserDomain that carries only the name taken from the model.
            var user = new User()
            {
                PrimaryKeyDC = userModel.UserID,
                LogonName = userModel.LogonName,
                Domain = new UserDomain()
                {
                    Name = userModel.UserDomainName
                }
            };

            return user;
        }
    }
}
