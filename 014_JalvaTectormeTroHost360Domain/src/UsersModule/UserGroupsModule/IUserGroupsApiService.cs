/*
 * Fetches user group changes since the given date, in pages of the given size, returned as a
 * ServerChangesReport.
 */
using System;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule
{
    public interface IUserGroupsApiService
    {
        ServerChangesReport<UserGroup, UserGroup> GetUserGroups(DateTime lastSyncDate, int pageSize, string identityToken);
    }
}
