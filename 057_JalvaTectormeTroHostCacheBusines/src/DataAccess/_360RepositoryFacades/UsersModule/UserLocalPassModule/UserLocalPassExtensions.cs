/*
 * Builds the legacy UserLocalPass record from a user, pairing its primary key with the password
 * held in its credential; the user's Credential must be set.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserLocalPassModule;

public static class UserLocalPassExtensions
{
    public static UserLocalPass AsLegacyUserLocalPass(this JalvaTec.tormeTro.Host._360.Domain.UsersModule.User userToParse) => new()
    {
        UserID = userToParse.PrimaryKeyDC,
        UserPassword = userToParse.Credential.Password
    };
}
