/*
 * Fetches account changes since a last sync date, in pages of the given size, authorized by an
 * identity token string.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.AccountsModule
{
    public interface IAccountsApiService
    {     
        ServerChangesReport<Account, Account> GetAccounts(DateTime lastSyncDate, int syncPageSize, String identityToken);
    }
}
