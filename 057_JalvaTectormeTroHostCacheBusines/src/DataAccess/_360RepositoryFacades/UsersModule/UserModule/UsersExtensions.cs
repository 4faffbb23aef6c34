/*
 * Converts between Host 360 domain users and the legacy User record. AsLegacyUser and
 * AsLegacyUsers go from the domain form to the legacy form for reads. AsNewUser goes the other way
 * and takes the UserDomain as a separate argument, which UsersRepositoryFacade.Insert looks up by
 * the legacy domain's name.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserModule
{

    public static class UsersExtensions
    {

        public static User AsLegacyUser(this JalvaTec.tormeTro.Host._360.Domain.UsersModule.User userToParse)
        {

            // Missing parts get defaults instead of errors: no Domain gives a null Domain, no
            // Account gives AccountID 0, and a missing FullName, Credential or Email gives empty
            // strings. The nested Domain sets DomainID, Name and IsLocal but not LocalDomainID.
            var user = new User
            {
                UserID = userToParse.PrimaryKeyDC,
                Domain = userToParse.Domain is null ? null : new Domain
                {
                    DomainID = userToParse.Domain.PrimaryKeyDC,
                    Name = userToParse.Domain.Name,
                    IsLocal = userToParse.Domain.IsSystemDomain,
                },
                LogonName = userToParse.LogonName,
                FullName = userToParse.FullName is null ? string.Empty : userToParse.FullName,
                AccountID = userToParse.Account is null ? 0 : userToParse.Account.PrimaryKeyDC,
                Pin = userToParse.Credential is null ? string.Empty : userToParse.Credential.PinCode,
                Email = userToParse.Email is null ? string.Empty : userToParse.Email,
            };
            return user;
        }

        public static List<User> AsLegacyUsers(this IEnumerable<JalvaTec.tormeTro.Host._360.Domain.UsersModule.User> usersToParse)
        {

            var usersLegacy = new List<User>();

            foreach (var user in usersToParse)
            {
                usersLegacy.Add(user.AsLegacyUser());
            }

            return usersLegacy;
        }


        /// <summary>
        /// Only the PIN is carried into the new credential. FullName falls back to an empty string
        /// while Email is copied as is, and UnlimitedQuota and AccountID are not used.
        /// </summary>
        public static JalvaTec.tormeTro.Host._360.Domain.UsersModule.User AsNewUser(this User legacyUser, UserDomain userDomain)
        {
            return new JalvaTec.tormeTro.Host._360.Domain.UsersModule.User
            {
                PrimaryKeyDC = legacyUser.UserID,
                LogonName = legacyUser.LogonName,
                Email = legacyUser.Email,
                FullName = legacyUser.FullName is null ? string.Empty : legacyUser.FullName,
                Domain = userDomain,
                Credential = new UserCredential
                {
                    PinCode = legacyUser.Pin,
                }
            };
        }
    }
}
