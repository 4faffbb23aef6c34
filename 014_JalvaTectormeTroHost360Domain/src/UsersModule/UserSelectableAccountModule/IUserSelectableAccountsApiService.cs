/*
 * Fetches selectable account changes since the given date, in pages. It returns the single-type
 * form ServerChangesReport<Account>, unlike the two-type form used by the users and groups APIs.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule
{
    public interface IUserSelectableAccountsApiService
    {
        ServerChangesReport<Account> GetUserSelectableAccounts(DateTime lastSyncDate, int syncPageSize, string identityToken);
    }
}
