/*
 * Fetches the accounts changed on the 360 portal since a given sync date, limited to a given page
 * size, and turns them into a server changes report of domain accounts. GetAccounts calls the
 * data-layer API once. It then runs every returned model through GetAccount and sorts each mapped
 * account into the removed or changed list by the model's Removed flag.
 */
using tormeTro360.Common.Sync.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class AccountsApiService : IAccountsApiService
    {
        private readonly AccountsApi _accountsApi;
        private readonly Logger _logger;

        public AccountsApiService(AccountsApi accountsApi)
        {
            _accountsApi = accountsApi;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        public ServerChangesReport<Account, Account> GetAccounts(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            _logger.Debug("Buscando contas no portal 360.");
            var result = _accountsApi.GetAccounts(lastSyncDate, syncPageSize, identityToken);

            _logger.DebugFormat("Número de contas encontradas no servidor: {0}.", result.ChangedItems.Count);

            // The report date is the server's sync time, not the local clock, converted with
            // ToUniversalTime, which treats an Unspecified kind as local time.
            var report = new ServerChangesReport<Account, Account>
            {
                ReportDate = result.SyncDateTime.ToUniversalTime()
            };

            foreach (var account in result.ChangedItems)
            {
                var newAccount = GetAccount(account);

                // Removed accounts are still mapped first. The continue keeps them out of
                // ChangedItems, so each account lands in exactly one of the two lists.
                if (account.Removed)
                {
                    report.RemovedItems.Add(newAccount);
                    continue;
                }
                report.ChangedItems.Add(newAccount);
            }

            _logger.Debug("Parse de contas realizado com sucesso.");

            return report;
        }

        /// <summary>
        /// Copies the name and code, and stores the server ID as PrimaryKeyDC. The Removed flag is
        /// not carried over; removal is shown only by which report list the account goes into.
        /// </summary>
        private Account GetAccount(AccountModel accountModel)
        {
            _logger.DebugFormat("Fazendo parse da conta ({0}).", accountModel.Name);
            _logger.DebugFormat("Account PrimaryKeyDC: {0}", accountModel.ID);
            _logger.DebugFormat("Account Code: {0}", accountModel.Code);
            _logger.DebugFormat("Account Removed: {0}", accountModel.Removed);
            return new Account
            {
                Name = accountModel.Name,
                Code = accountModel.Code,
                PrimaryKeyDC = accountModel.ID,
            };
        }
    }
}
