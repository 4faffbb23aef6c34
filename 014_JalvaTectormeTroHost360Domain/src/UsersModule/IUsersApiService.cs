/*
 * Fetches user changes since the given date from the API, in pages of the given size, returned as
 * a ServerChangesReport of users.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public interface IUsersApiService
    {
        ServerChangesReport<User, User> GetUsers(DateTime lastSyncDate, int syncPageSize, string identityToken);
    }
}
