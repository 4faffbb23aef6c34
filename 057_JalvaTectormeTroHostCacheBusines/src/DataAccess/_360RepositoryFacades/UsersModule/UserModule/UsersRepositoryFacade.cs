/*
 * Backs the legacy IRepositorioUser interface with the Host 360 unit of work plus a local ADO user
 * store. Single-user reads (by PIN, logon and domain, local logon, email or key) find the user
 * through a new unit of work and map it with AsLegacyUser. They then read the local row by the
 * same primary key to fill UnlimitedQuota. List reads map with AsLegacyUsers and skip the local
 * store, so UnlimitedQuota is not set on them here. Insert resolves the domain, then adds and
 * commits in one disposed unit of work.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserModule
{
    public class UsersRepositoryFacade : IRepositorioUser
    {
        /// <summary>
        /// Resolved once from the IoC container; each call asks it for a fresh unit of work.
        /// </summary>
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        /// <summary>
        /// Local ADO store, consulted only for the UnlimitedQuota flag and keyed by the Host 360
        /// primary key.
        /// </summary>
        private readonly RepositorioAdoUser _repositoryAdoUser;

        public UsersRepositoryFacade()
        {
            this._host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
            this._repositoryAdoUser = new();
        }

        public User RetrieveByPin(string pin)
        {
            // Stays null when the PIN matches no user.
            User? user = null;

            var userFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByPin(pin);

            if (userFounded is not null)
            {
                user = userFounded.AsLegacyUser();

                // The local row is looked up by the Host 360 PrimaryKeyDC, so both stores must use
                // the same user key.
                var userLocalData = _repositoryAdoUser.Retrieve(userFounded.PrimaryKeyDC);

                // UnlimitedQuota is true only when a local row exists and has the flag set; a user
                // absent from the local store gets false.
                user.UnlimitedQuota = userLocalData is not null && userLocalData.UnlimitedQuota;
            }

            return user;
        }

        public User RetrieveByLogonName(string logonName, string domainName)
        {
            User? user = null;

            // Matches the logon within the named domain, whereas RetrieveByLocalLogonName matches
            // the logon name alone.
            var userFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByLogonNameAndDomain(logonName, domainName);

            if (userFounded is not null)
            {
                user = userFounded.AsLegacyUser();

                var userLocalData = _repositoryAdoUser.Retrieve(userFounded.PrimaryKeyDC);

                user.UnlimitedQuota = userLocalData is not null && userLocalData.UnlimitedQuota;
            }

            return user;
        }

        public User RetrieveByLocalLogonName(string localLogonName)
        {
            User? user = null;

            var userFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByLogonName(localLogonName);

            if (userFounded is not null)
            {
                user = userFounded.AsLegacyUser();

                var userLocalData = _repositoryAdoUser.Retrieve(userFounded.PrimaryKeyDC);

                user.UnlimitedQuota = userLocalData is not null && userLocalData.UnlimitedQuota;
            }

            return user;
        }

        public List<User> RetrieveByFilterAndDomainName(string filter, string domainName)
        {
            List<User>? users = null;

            var usersFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByLogonNameOrFullNameContainsAndDomain(filter, domainName);

            // A null result from the repository is passed on as null, and an empty list stays an
            // empty list.
            if (usersFounded is not null)
            {
                // No local-store lookup is made here, so UnlimitedQuota is not set on these users.
                users = usersFounded.AsLegacyUsers();
            }

            return users;
        }

        public List<User> RetrieveByFilter(string filter)
        {
            List<User>? users = null;

            var usersFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByLogonNameOrFullNameContains(filter);

            if (usersFounded is not null)
            {
                users = usersFounded.AsLegacyUsers();
            }

            return users;
        }

        public User RetrieveByEmail(string email)
        {
            User? user = null;

            // Same enrichment as RetrieveByPin, but the user is found by email address.
            var userFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByMail(email);

            if (userFounded is not null)
            {
                user = userFounded.AsLegacyUser();

                var userLocalData = _repositoryAdoUser.Retrieve(userFounded.PrimaryKeyDC);

                user.UnlimitedQuota = userLocalData is not null && userLocalData.UnlimitedQuota;
            }

            return user;
        }

        public List<User> RetrieveByDomainName(string domainName)
        {
            List<User>? users = null;

            var usersFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByDomainName(domainName);

            if (usersFounded is not null)
            {
                users = usersFounded.AsLegacyUsers();
            }

            return users;
        }

        public List<User> RetrieveAll()
        {
            List<User>? users = null;

            var usersFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveAll(false, false);

            if (usersFounded is not null)
            {
                users = usersFounded.AsLegacyUsers();
            }

            return users;
        }

        public User Retrieve(int id)
        {
            User? user = null;

            // Looks up by PrimaryKeyDC, the same key later used for the local row, so id serves
            // both stores.
            var userFounded = _host360UnitOfWorkFactory.Create().Users.RetrieveByPrimaryKeyDC(id);

            if (userFounded is not null)
            {
                user = userFounded.AsLegacyUser();

                var userLocalData = _repositoryAdoUser.Retrieve(userFounded.PrimaryKeyDC);

                user.UnlimitedQuota = userLocalData is not null && userLocalData.UnlimitedQuota;
            }

            return user;
        }

        public void RemoveAll()
        {
            // Deletes every user through a new unit of work; the local ADO store is not touched
            // here.
            _host360UnitOfWorkFactory.Create().Users.DeleteAll();
        }

        public int Insert(User user)
        {
            // A null user is ignored and nothing is written.
            if (user is not null)
            {
                // The using declaration disposes this unit of work when the if block ends, after
                // Add and Commit have run.
                using var host360UnitOfWork = _host360UnitOfWorkFactory.Create();

                // The domain is resolved by the legacy domain's name, so user.Domain must be set;
                // AsNewUser attaches the UserDomain that is found, or null if no domain matches.
                var userDomain = host360UnitOfWork.UserDomains.RetrieveByName(user.Domain.Name);
                host360UnitOfWork.Users.Add(user.AsNewUser(userDomain));
                host360UnitOfWork.Commit();
            }

            // Returns 0 whether or not a user was added, so the new key is not reported to
            // callers.
            return 0;
        }

        public int RetrieveMaxId()
        {
            throw new System.NotImplementedException();
        }

        public void InsertAll(List<UsersCredentials> user)
        {
            throw new System.NotImplementedException();
        }

        public void InsertAllbalanceUsers(List<BalancesValues> balancesValueses, List<User> users)
        {
            throw new System.NotImplementedException();
        }

        public void InsertAllbalanceUsers(List<BalancesValues> balancesValueses)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveByUserId(int userId)
        {
            throw new System.NotImplementedException();
        }

        public List<User> RetrieveByDomainId(int domainId)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveByLogonName(string logonName)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveByPhysicalAccess(string card)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveBySecureCard(string secureCard, string securePin)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveBySecurePin(string pin, string SecurePin)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveByUserCredential(string logon, string password, string domainName)
        {
            throw new System.NotImplementedException();
        }

        public User RetrieveByUserLogonAndDomainId(string logon, int domainId)
        {
            throw new System.NotImplementedException();
        }

        public List<User> RetrieveNotHaveBalances()
        {
            throw new System.NotImplementedException();
        }

        public void Update(User obj)
        {
            throw new System.NotImplementedException();
        }

        public void UpdateByLogonAndDomainId(User user)
        {
            throw new System.NotImplementedException();
        }

        public void UpdateUnlimitedQuota()
        {
            throw new System.NotImplementedException();
        }
    }
}
