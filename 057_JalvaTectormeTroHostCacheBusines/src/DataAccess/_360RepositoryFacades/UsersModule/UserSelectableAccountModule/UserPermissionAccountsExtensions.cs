/*
 * Turns domain Account objects into UserPermissionAccount records. An account whose SelectionType
 * is Everyone gets DomainID and UserID set to -2, which marks it as selectable by every user. Any
 * other account takes the user and domain keys passed in.
 */
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSelectableAccountModule
{
    public static class UserPermissionAccountsExtensions
    {
        /// <summary>
        /// Written into DomainID and UserID for accounts selectable by everyone.
        /// </summary>
        private const int SELECTABLE_TO_ALL_DEFAULT_VALUE = -2;

        /// <summary>
        /// Both keys default to 0, so a call without them, as RetrieveAllowedToAll makes, gives
        /// accounts that are not Everyone a UserID and DomainID of 0.
        /// </summary>
        public static List<UserPermissionAccount> AsLegacyUserPermissionAccounts(this IEnumerable<_360.Domain.AccountsModule.Account> accountListToParse,
                                                                                 int userPrimaryKeyDC = 0,
                                                                                 int domainPrimaryKeyDC = 0)
        {
            var userPermissionAccounts = new List<UserPermissionAccount>();

            foreach (var account in accountListToParse)
                userPermissionAccounts.Add(account.AsLegacyUserPermissionAccount(userPrimaryKeyDC, domainPrimaryKeyDC));

            return userPermissionAccounts;
        }

        public static UserPermissionAccount AsLegacyUserPermissionAccount(this _360.Domain.AccountsModule.Account accountToParse,
                                                                          int userPrimaryKeyDC,
                                                                          int domainPrimaryKeyDC)
        {
            // An Everyone account with key 12, for user 5 in domain 3, gives AccountID 12,
            // DomainID -2, UserID -2; a regular account gives 12, 3, 5.
            if (accountToParse.SelectionType == AccountSelectionType.Everyone)
                return new UserPermissionAccount
                {
                    AccountID = accountToParse.PrimaryKeyDC,
                    DomainID = SELECTABLE_TO_ALL_DEFAULT_VALUE,
                    UserID = SELECTABLE_TO_ALL_DEFAULT_VALUE
                };

            return new UserPermissionAccount
            {
                AccountID = accountToParse.PrimaryKeyDC,
                DomainID = domainPrimaryKeyDC,
                UserID = userPrimaryKeyDC
            };
        }
    }
}
