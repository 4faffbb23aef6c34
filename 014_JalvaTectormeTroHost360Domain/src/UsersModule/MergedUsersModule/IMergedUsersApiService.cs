/*
 * Fetches merged users from the API as a List, passing an identity token.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule
{
    public interface IMergedUsersApiService
    {
        List<MergedUser> GetMergedUsers(string identityToken);
    }
}
