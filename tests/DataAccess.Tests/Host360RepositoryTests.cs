using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// The Host 360 repositories (016) through the unit-of-work factory the IoC part binds, on the
    /// SQL CE file the setup made.
    /// </summary>
    [Collection(InstalledHost.Collection)]
    public class Host360RepositoryTests
    {
        private readonly IHost360UnitOfWorkFactory _factory;

        public Host360RepositoryTests(InstalledHost host)
        {
            _factory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
            using (var unitOfWork = _factory.Create())
            {
                // IN lists of two ids, so three ids take two round trips.
                var batchSize = unitOfWork.Parameters.Retrieve(ParameterType.IN_SqlOperationBatchSize);
                batchSize.ParameterValue = "2";
                unitOfWork.Parameters.Save(batchSize);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The database numbers the accounts (the bulk copy does not keep identities); they are
        /// told apart by their key on the server.
        /// </summary>
        private static Account NewAccount(int primaryKeyDC) =>
            new Account { PrimaryKeyDC = primaryKeyDC, Name = "Account " + primaryKeyDC, Code = "C" + primaryKeyDC, SelectionType = AccountSelectionType.Everyone };

        private static User AddDomainAndUser(IHost360UnitOfWork unitOfWork, string domainName, int primaryKeyDC, int? accountId)
        {
            var domain = new UserDomain { PrimaryKeyDC = primaryKeyDC, Name = domainName };
            unitOfWork.UserDomains.Add(domain);
            unitOfWork.Commit();
            unitOfWork.Users.AddBulk(new List<User>
            {
                new User { PrimaryKeyDC = primaryKeyDC, LogonName = "user" + primaryKeyDC, DomainID = domain.UserDomainID, AccountID = accountId }
            });
            return unitOfWork.Users.RetrieveByPrimaryKeyDC(primaryKeyDC);
        }

        [Fact]
        public void AccountsAreBulkAddedReadByPrimaryKeyInBatchesAndDeletedWithTheirUsersUnassigned()
        {
            using (var unitOfWork = _factory.Create())
            {
                unitOfWork.Accounts.AddBulk(Enumerable.Range(101, 5).Select(NewAccount).ToList());

                var found = unitOfWork.Accounts.RetrieveManyByPrimaryKeyDC(new List<int> { 101, 102, 103 }).ToList();
                Assert.Equal(new[] { 101, 102, 103 }, found.Select(a => a.PrimaryKeyDC).OrderBy(k => k));
                AddDomainAndUser(unitOfWork, "ACCOUNTS", 150, found.Single(a => a.PrimaryKeyDC == 101).AccountID);

                // The user of account 101 stays, without an account.
                unitOfWork.Accounts.DeleteBulk(found);
            }

            using (var unitOfWork = _factory.Create())
            {
                Assert.Equal(new[] { 104, 105 }, unitOfWork.Accounts.RetrieveAll().Select(a => a.PrimaryKeyDC).Where(k => k > 100 && k < 200).OrderBy(k => k));
                Assert.Null(unitOfWork.Users.RetrieveByPrimaryKeyDC(150).AccountID);
            }
        }

        [Fact]
        public void ACardIsFoundByItsCodeWithItsOwnersDomainAndAccountAndDeletedThroughItsOwner()
        {
            using (var unitOfWork = _factory.Create())
            {
                unitOfWork.Accounts.AddBulk(new List<Account> { NewAccount(201) });
                int accountId = unitOfWork.Accounts.RetrieveSelectableByPrimaryKeyDC(201).AccountID;
                User owner = AddDomainAndUser(unitOfWork, "CARDS", 250, accountId);
                unitOfWork.PhysicalIdentifiers.AddBulk(new[] { new PhysicalIdentifier { Code = "CARD-0251", OwnerID = owner.UserID } });
            }

            using (var unitOfWork = _factory.Create())
            {
                // Include of the owner, its domain and its account; the code matches in any case.
                var card = unitOfWork.PhysicalIdentifiers.RetrieveByCode("card-0251");
                Assert.Equal("user250", card.Owner.LogonName);
                Assert.Equal("CARDS", card.Owner.Domain.Name);
                Assert.Equal("Account 201", card.Owner.Account.Name);

                // Any() over the owner's cards, then the delete.
                unitOfWork.PhysicalIdentifiers.DeleteByUserPrimaryKeyDC(250);
                Assert.Null(unitOfWork.PhysicalIdentifiers.RetrieveByUserPrimaryKeyDC(250));
            }
        }
    }
}
