/*
 * Serves the user-permission-account interface from the domain unit of work's
 * UserSelectableAccounts. The constructor resolves the factory from the IoC container, and each
 * method that reaches the store creates a fresh unit of work and converts the results with
 * UserPermissionAccountsExtensions. Reads for one user attach the given user and domain IDs to
 * each account. Reads of accounts open to everyone pass no IDs.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSelectableAccountModule
{
    public class UserPermissionAccountsRepositoryFacade : IRepositorioUsersPermissionAccounts
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #region ** Constructor **

        public UserPermissionAccountsRepositoryFacade()
        {
            // Resolved once at construction, so the container must be ready before this facade is
            // built.
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region ** IRespositorioUsersPermissionAccounts **

        /// <summary>
        /// Accounts are fetched by user only; domainId is never sent to the store and is only
        /// copied into each returned record.
        /// </summary>
        public List<UserPermissionAccount> RetrieveByUserIdAndDomaindId(int userId,
                                                                        int domainId)
        {
            return _host360UnitOfWorkFactory
                .Create()
                .UserSelectableAccounts
                .RetrieveUserSelectableAccounts(userId)
                .AsLegacyUserPermissionAccounts(userId, domainId);
        }

        public List<UserPermissionAccount> RetrieveAllowedToDomain(int domainId)
        {
            return new List<UserPermissionAccount>();
        }

        /// <summary>
        /// Calls the converter without keys, so Everyone accounts get -2 and any other account gets
        /// 0 for UserID and DomainID.
        /// </summary>
        public List<UserPermissionAccount> RetrieveAllowedToAll()
        {
            return _host360UnitOfWorkFactory
                .Create()
                .UserSelectableAccounts
                .RetrieveAccountsSelectableByEveryone()
                .AsLegacyUserPermissionAccounts();
        }

        /// <summary>
        /// Runs DeleteAll on a fresh unit of work and calls no Commit afterward, unlike the deletes
        /// in UserPhysicalIdentifierRepositoryFacade.
        /// </summary>
        public void RemoveAll()
        {
            _host360UnitOfWorkFactory
                .Create()
                .UserSelectableAccounts
                .DeleteAll();
        }

        #endregion

        public List<UserPermissionAccount> RetrieveByUserId(int userId) { throw new NotImplementedException(); }

        public List<UserPermissionAccount> RetrieveByDomainId(int domainId) { throw new NotImplementedException(); }

        public UserPermissionAccount Retrieve(int userId, int domainId, int accountId) { throw new NotImplementedException(); }

        public void RemoveByUsersPermissionAccountsId(int usersPermissionAccountsId) { throw new NotImplementedException(); }

        public void RemoveByUserId(int userId) { throw new NotImplementedException(); }

        public void RemoveByAccountId(int accountId) { throw new NotImplementedException(); }

        public void Update(UserPermissionAccount obj) { throw new NotImplementedException(); }

        public List<UserPermissionAccount> RetrieveAll() { throw new NotImplementedException(); }

        public UserPermissionAccount Retrieve(int id) { throw new NotImplementedException(); }

        public int Insert(UserPermissionAccount obj) { throw new NotImplementedException(); }
    }
}
