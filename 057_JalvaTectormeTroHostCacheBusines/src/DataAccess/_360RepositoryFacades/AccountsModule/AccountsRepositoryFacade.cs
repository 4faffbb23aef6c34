/*
 * Implements the legacy account repository by delegating to the _360 unit of work and converting
 * the results with the AccountsExtensions helpers. The factory is taken from the IoC container
 * once at construction, and each call creates a fresh unit of work from it. Listing, retrieval by
 * id and removal of all accounts go through _360.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using _360Account = JalvaTec.tormeTro.Host._360.Domain.AccountsModule.Account;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.AccountsModule
{
    public class AccountsRepositoryFacade : IRepositorioAccount
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        public AccountsRepositoryFacade()
        {
            // The container must be able to supply IHost360UnitOfWorkFactory when this class is
            // constructed, because every backed method relies on it.
            _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        public List<Account> RetrieveAll()
        {
            // Maps each result of RetrieveSelectableAccounts to the legacy Account.
            return _host360UnitOfWorkFactory.Create().Accounts.RetrieveSelectableAccounts().AsLegacyAccounts();
        }

        public Account Retrieve(int id)
        {
            Account legacyAccount = null;
            // The id is matched against PrimaryKeyDC, the same key AsLegacyAccount copies into
            // AccountID; when nothing comes back, null is returned.
            var account = _host360UnitOfWorkFactory.Create().Accounts.RetrieveSelectableByPrimaryKeyDC(id);
            if (account != null)
            {
                legacyAccount = account.AsLegacyAccount();
            }
            return legacyAccount;
        }

        public void RemoveAll()
        {
            _host360UnitOfWorkFactory.Create().Accounts.DeleteAll();
        }

        public int Insert(Account accountToAdd)
        {
            throw new NotImplementedException();
        }

        public void Update(Account obj)
        {
            throw new NotImplementedException();
        }

        public Account RetrieveLast()
        {
            throw new NotImplementedException();
        }

        public void RemoveById(int Id)
        {
            throw new NotImplementedException();
        }
    }
}
