/*
 * Converts merged-user records, each pairing a main user with a bound user, into the alias shapes
 * the cache layer uses. A single record becomes a UserAlias keyed by the bound user's key.
 * Sequences become UserAliasModel objects whose MainUser and UserAliases hold domain-name and
 * logon pairs built by the private AsLegacyUserModel helper.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host.Cache.Business.AliasModels;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserModule;
using LegacyUser = JalvaTec.tormeTro.Host._360.Domain.UsersModule.User;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.MergedUsersModule
{
    public static class MergedUserExtensions
    {
        public static UserAlias AsLegacyUserAlias(this MergedUser mergedUserToParse) => new()
        {
            UserID = mergedUserToParse.BoundUserPrimaryKeyDC,
            UserMain = mergedUserToParse.MainUser.AsLegacyUser()
        };

        public static UserAliasModel AsLegacyUserAliasModel(this IEnumerable<MergedUser> mergedUsersToParse)
        {
            var userAliasModel = new UserAliasModel();

            // The main user is read from the first element only, so the sequence is expected to be
            // non-empty and every element is treated as sharing that main user;
            // AsLegacyUserAliasModels handles several main users.
            var mainUser = mergedUsersToParse.FirstOrDefault().MainUser;
            userAliasModel.MainUser = mainUser.AsLegacyUserModel();

            foreach (var mergedUser in mergedUsersToParse)
            {
                userAliasModel.UserAliases.Add(mergedUser.BoundUser.AsLegacyUserModel());
            }

            return userAliasModel;
        }

        public static List<UserAliasModel> AsLegacyUserAliasModels(this IEnumerable<MergedUser> mergedUsersToParse)
        {
            var usersAlias = new List<UserAliasModel>();

            // Groups come out in the order their main-user key first appears: records (main 1,
            // bound 5), (main 1, bound 6) and (main 2, bound 7) yield two models, main 1 with
            // aliases 5 and 6, then main 2 with alias 7.
            foreach (var mergedUserGroup in mergedUsersToParse.GroupBy(m => m.MainUser.PrimaryKeyDC))
            {
                var userAliasModel = new UserAliasModel();

                userAliasModel.MainUser = mergedUserGroup.First().MainUser.AsLegacyUserModel();

                userAliasModel.UserAliases.AddRange(mergedUserGroup.Select((mergedUser) => mergedUser.BoundUser.AsLegacyUserModel()));

                usersAlias.Add(userAliasModel);
            }

            return usersAlias;
        }

        private static UserModel AsLegacyUserModel(this LegacyUser userToParse) => new()
        {
            DomainName = userToParse.Domain.Name,
            Logon = userToParse.LogonName,
        };
    }
}
