/*
 * Pulls the users changed or removed on the server since the last stored sync date, and brings the
 * local database in line with them. Server users are matched to database rows and have their
 * account and domain swapped for the stored entities, then are added or updated in bulk. Removed
 * users are deleted, and each changed user's physical identifiers are compared against the stored
 * ones to decide what to add and delete. Every read and write opens its own unit of work from the
 * factory. The new sync date is stored only after all of these phases finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    /// <summary>
    /// Runs one users sync pass against the server and writes the changes to the database in a
    /// fixed sequence of phases.
    /// </summary>
    public class UsersSyncService : IUsersSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IUsersApiService _usersApiService;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Receives the Portuguese execution log, while the English progress messages go to the
        /// agent SDK manager.
        /// </summary>
        private readonly Logger _logger;

        public UsersSyncService(
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IUsersApiService usersApiService,
            ILastSyncService lastSyncService,
            IIdentityService identityService,
            IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _usersApiService = usersApiService;
            _lastSyncService = lastSyncService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.EXECUTION);
        }

        /// <summary>
        /// Sets the users step on the execution info before the sync starts, so the reported step
        /// is already current if the sync throws.
        /// </summary>
        public void SynchronizeUsers(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.Users);
            SynchronizeUsers();
        }

        /// <summary>
        /// The order matters: users are saved before the credential read, so users added in this
        /// pass can be found with their stored identifiers. Because the last sync date is written
        /// last, to the report's own date, any exception leaves the old date in place and the next
        /// run asks the server for the same changes again.
        /// </summary>
        public void SynchronizeUsers()
        {
            _agentSdkManager.LogInformation("Starting sync of users with portal 360.");
            _logger.Info("Iniciando sincronia de usuários com o portal 360.");

            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
            DateTime lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.UsersLastSyncDate);
            int serverCallPageSize = GetUsersSyncPageSize();
            string token = _identityService.GetToken();

            _logger.Info("Buscando usuários no servidor.");
            ServerChangesReport<User, User> usersServerChangesReport = _usersApiService.GetUsers(lastSyncDate, serverCallPageSize, token);
            _logger.InfoFormat("Número de usuários alterados no servidor: {0}.", usersServerChangesReport.ChangedItems.Count);
            _logger.InfoFormat("Número de usuários removidos no servidor: {0}.", usersServerChangesReport.RemovedItems.Count);

            _agentSdkManager.LogInformation($"Number of users changed on the server: {usersServerChangesReport.ChangedItems.Count}.");
            _agentSdkManager.LogInformation($"Number of users removed on the server: {usersServerChangesReport.RemovedItems.Count}.");

            // Loads only the users whose keys appear in the report, without their physical
            // identifiers, because the identifiers are read separately after the users are saved.
            List<User> usersOnDb = GetUsersFromDatabase(usersServerChangesReport, false);
            _logger.InfoFormat("Número de usuários encontrados no banco de dados: {0}.", usersOnDb.Count);

            SaveUsers(usersServerChangesReport, usersOnDb);
            RemoveObsoleteUsers(usersServerChangesReport, usersOnDb);
            
            List<User> usersWithCredentialsToSync = GetUsersWithCredentialsFromDatabase(usersServerChangesReport);
            
            SavePhysicalIdentifiers(usersServerChangesReport, usersWithCredentialsToSync);

            _lastSyncService.SaveLastSyncDate(ParameterType.UsersLastSyncDate, usersServerChangesReport.ReportDate);
            
            _agentSdkManager.LogInformation("Sync of users with portal 360 successfully completed.");
            _logger.Info("Sincronia de usuários com o portal 360 concluída com sucesso.");
        }

        /// <summary>
        /// Reads the page size from the parameters table. int.Parse throws if the stored value is
        /// not a whole number, which stops the sync before the server is called.
        /// </summary>
        private int GetUsersSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de usuários no banco de dados.");
            int serverCallPageSize = 0;

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                serverCallPageSize = int.Parse(uow.Parameters.Retrieve(ParameterType.UsersSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", serverCallPageSize);
            }

            return serverCallPageSize;
        }

        /// <summary>
        /// Builds every add and update in memory first and writes them only after the loop, so a
        /// user with a missing domain or an unknown account throws before anything in the batch is
        /// written.
        /// </summary>
        private void SaveUsers(ServerChangesReport<User, User> serverChangesReport, List<User> usersOnDb)
        {
            _logger.Info("Sincronizando usuários do servidor com usuários do banco de dados.");

            List<User> usersToAdd = new List<User>();
            List<User> usersToUpdate = new List<User>();
            List<UserDomain> userDomainsOnDb = GetUserDomainsFromDatabase();
            List<Account> accountsOnDb = GetAccountsFromDatabase(serverChangesReport);

            foreach (User userOnServer in serverChangesReport.ChangedItems)
            {
                // A changed user must have a named domain, because both the domain lookup below
                // and the database matching depend on that name.
                if (userOnServer.Domain == null || string.IsNullOrWhiteSpace(userOnServer.Domain.Name))
                {
                    throw new InvalidUserDomainException(
                        $"Usuário {userOnServer.LogonName}({userOnServer.PrimaryKeyDC}) não possui domínio.");
                }

                User userOnDb = FindUserOnDB(userOnServer, usersOnDb);

                if (userOnServer.Account != null)
                {
                    _logger.DebugFormat("Buscando conta({0}) no banco de dados.", userOnServer.Account.PrimaryKeyDC);
                    // Replaces the account from the server with the stored entity that has the
                    // same PrimaryKeyDC. Accounts are not created here, so any account missing
                    // from the database stops the sync.
                    userOnServer.Account = accountsOnDb.Find(a => a.PrimaryKeyDC == userOnServer.Account.PrimaryKeyDC);
                    _logger.DebugFormat("Conta encontrada: {0}", userOnServer.Account != null);

                    if (userOnServer.Account == null)
                    {
                        throw new SynchronizationException("User account is not synchronized.");
                    }
                }

                _logger.DebugFormat("Buscando domínio ({0}) no banco de dados.", userOnServer.Domain.Name);
                // Domains are matched by name in any letter case. For example, a server name of
                // "corp" resolves to a stored domain named "CORP".
                userOnServer.Domain =
                    userDomainsOnDb.Find(d => d.Name.Equals(userOnServer.Domain.Name, StringComparison.InvariantCultureIgnoreCase));

                if (userOnServer.Domain == null)
                {
                    throw new SynchronizationException("User domain is not synchronized.");
                }

                if (userOnDb == null)
                {
                    _logger.Debug("Usuário não existe no banco de dados. Adicionando usuário.");
                    usersToAdd.Add(userOnServer);
                }
                else
                {
                    _logger.Debug("Usuário já existe no banco de dados.");

                    // A user that already exists is only updated when IsEqual finds a difference.
                    // The account is assigned separately after CopyTo, so the stored user points
                    // to the resolved account entity.
                    if (!userOnServer.IsEqual(userOnDb))
                    {
                        _logger.Debug("Atualizando propriedades do usuário.");
                        userOnServer.CopyTo(userOnDb);
                        userOnDb.Account = userOnServer.Account;
                        usersToUpdate.Add(userOnDb);
                    }
                }
            }

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Adicionando {0} usuários ao banco de dados", usersToAdd.Count);
                uow.Users.AddBulk(usersToAdd);

                _logger.InfoFormat("Atualizando {0} usuários no banco de dados", usersToUpdate.Count);
                uow.Users.UpdateBulk(usersToUpdate);
            }
        }

        /// <summary>
        /// Removed server users are matched by PrimaryKeyDC only, with no fallback to domain and
        /// logon. Users that are not in the database are skipped.
        /// </summary>
        private void RemoveObsoleteUsers(ServerChangesReport<User, User> serverChangesReport, List<User> usersOnDb)
        {
            _logger.Info("Removendo usuários obsoletos do banco de dados.");
            List<User> obsoleteUsers = new List<User>();

            foreach (User userOnServer in serverChangesReport.RemovedItems)
            {
                _logger.DebugFormat("Buscando usuário {0}\\{1}({2}) no banco de dados.", userOnServer.Domain.Name, userOnServer.LogonName, userOnServer.PrimaryKeyDC);
                User userOnDb = usersOnDb.FirstOrDefault(u => u.PrimaryKeyDC == userOnServer.PrimaryKeyDC);

                if (userOnDb != null)
                {
                    _logger.Debug("Usuário existe no banco de dados. Removendo Usuário.");
                    obsoleteUsers.Add(userOnDb);
                }
            }

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Removendo {0} usuários do banco de dados", obsoleteUsers.Count);
                uow.Users.DeleteBulk(obsoleteUsers);
            }
        }
        
        /// <summary>
        /// Compares the identifiers for each changed user that exists in the given list. For
        /// example, stored {A, B} against server {B, C} adds C with the stored user as owner, and
        /// deletes A.
        /// </summary>
        private void SavePhysicalIdentifiers(ServerChangesReport<User, User> serverChangesReport, List<User> usersOnDb)
        {
            _logger.Info("Inicio da sincronia de identificadores físicos com o portal 360");

            List<PhysicalIdentifier> physicalIdentifiersToAdd = new List<PhysicalIdentifier>();
            List<PhysicalIdentifier> physicalIdentifiersToRemove = new List<PhysicalIdentifier>();
            
            foreach (User userOnServer in serverChangesReport.ChangedItems)
            {
                _logger.DebugFormat("Buscando usuário {0}\\{1}({2}) no banco de dados.", userOnServer.Domain.Name, userOnServer.LogonName, userOnServer.PrimaryKeyDC);
                // Changed users that are not in the list are skipped, so their identifiers are
                // left as they are.
                User userOnDb = usersOnDb.Find(u => u.PrimaryKeyDC == userOnServer.PrimaryKeyDC);

                if(userOnDb != null)
                {
                    List<PhysicalIdentifier> physicalIdentifiers = new List<PhysicalIdentifier>();
                    
                    if(userOnDb.Credential.PhysicalIdentifiers != null)
                    {
                        _logger.Debug("Usuário possui identificadores físicos no banco de dados.");
                        // The working list is the user's own list, so the removals below also
                        // change userOnDb's credential collection.
                        physicalIdentifiers = userOnDb.Credential.PhysicalIdentifiers;
                    }
                    
                    foreach (PhysicalIdentifier physicalIdentifierOnServer in userOnServer.Credential.PhysicalIdentifiers)
                    {
                        _logger.DebugFormat("Buscando identificador físico {0} no usuário.", physicalIdentifierOnServer.Code);
                        PhysicalIdentifier physicalIdentifier = physicalIdentifiers.Find(p => p.IsEqual(physicalIdentifierOnServer));

                        if (physicalIdentifier != null)
                        {
                            _logger.Debug("Identificador físico encontrado.");
                            // A server identifier that matches a stored one is dropped from the
                            // working list. Whatever is left after the loop has no match on the
                            // server and is deleted.
                            physicalIdentifiers.Remove(physicalIdentifier);
                        }
                        else
                        {
                            _logger.Debug("Identificador físico não encontrado. Adicionando identificador físico.");
                            physicalIdentifierOnServer.Owner = userOnDb;
                            physicalIdentifiersToAdd.Add(physicalIdentifierOnServer);
                        }
                    }
                    
                    _logger.Debug("Removendo identificadores físicos obsoletos.");
                    // If the server sends an empty identifier list for a stored user, none of the
                    // stored identifiers are matched, so all of them are deleted.
                    physicalIdentifiersToRemove.AddRange(physicalIdentifiers);
                }
            }

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Adicionando {0} identificadores físicos do banco de dados", physicalIdentifiersToAdd.Count);
                uow.PhysicalIdentifiers.AddBulk(physicalIdentifiersToAdd);
                
                _logger.InfoFormat("Removendo {0} identificadores físicos do banco de dados", physicalIdentifiersToRemove.Count);
                uow.PhysicalIdentifiers.DeleteBulk(physicalIdentifiersToRemove);
            }

            _logger.Info("Sincronia de identificadores físicos concluída com sucesso.");
        }

        /// <summary>
        /// Tries PrimaryKeyDC first and then falls back to domain name plus logon name in any
        /// letter case. This lets a stored user with a different key be treated as the same user
        /// and updated instead of added.
        /// </summary>
        private User FindUserOnDB(User userOnServer, List<User> usersOnDb)
        {
            User userOnDb;

            _logger.DebugFormat("Buscando usuário {0}\\{1}({2}) no banco de dados pelo PrimaryKeyDC.", userOnServer.Domain.Name, userOnServer.LogonName, userOnServer.PrimaryKeyDC);
            userOnDb = usersOnDb.FirstOrDefault(u => u.PrimaryKeyDC == userOnServer.PrimaryKeyDC);

            if (userOnDb == null)
            {
                _logger.Debug("Usuário não encontrado no banco de dados. Buscando pelo dominio\\logon.");
                // This fallback relies on every stored user in the list having a domain, because
                // it reads u.Domain.Name without checking it.
                userOnDb = usersOnDb.FirstOrDefault(u =>
                    u.Domain.Name.Equals(userOnServer.Domain.Name, StringComparison.InvariantCultureIgnoreCase) &&
                    u.LogonName.Equals(userOnServer.LogonName, StringComparison.InvariantCultureIgnoreCase));
            }

            return userOnDb;
        }
        
        /// <summary>
        /// Gathers the distinct account keys of the changed users and fetches them in a single
        /// query. If no changed user has an account, the key list is empty.
        /// </summary>
        private List<Account> GetAccountsFromDatabase(ServerChangesReport<User, User> serverChangesReport)
        {
            _logger.Info("Buscando contas no banco de dados.");

            using (IHost360UnitOfWork uow = _host360UnitOfWorkFactory.Create())
            {
                List<int> accountPrimaryKeyDCsToRetrieve = new List<int>();
                accountPrimaryKeyDCsToRetrieve.AddRange(serverChangesReport.ChangedItems
                    .Where(u => u.Account != null)
                    .Select(u => u.Account.PrimaryKeyDC)
                    .Distinct());
                
                // The list is built before the return, so the data is already loaded when the unit
                // of work is disposed.
                return uow.Accounts.RetrieveManyByPrimaryKeyDC(accountPrimaryKeyDCsToRetrieve).ToList();
            }
        }

        /// <summary>
        /// Loads every stored domain, so each changed user's domain can be looked up in memory
        /// without another query.
        /// </summary>
        private List<UserDomain> GetUserDomainsFromDatabase()
        {
            _logger.Info("Buscando domínios no banco de dados.");
            List<UserDomain> userDomainsOnDb;

            using (IHost360UnitOfWork uow = _host360UnitOfWorkFactory.Create())
            {
                userDomainsOnDb = uow.UserDomains.RetrieveAll().ToList();
            }

            return userDomainsOnDb;
        }

        /// <summary>
        /// The keys from both changed and removed users are merged and made distinct, so one query
        /// serves both the save phase and the remove phase.
        /// </summary>
        private List<User> GetUsersFromDatabase(ServerChangesReport<User, User> serverChangesReport, bool includePhysicalIdentifiers)
        {
            _logger.Info("Buscando usuários no banco de dados.");
            List<int> usersPrimaryKeyDCsToRetrieve = new List<int>();
            
            usersPrimaryKeyDCsToRetrieve.AddRange(serverChangesReport.ChangedItems.Select(u => u.PrimaryKeyDC));
            usersPrimaryKeyDCsToRetrieve.AddRange(serverChangesReport.RemovedItems.Select(u => u.PrimaryKeyDC));

            using (IHost360UnitOfWork uow = _host360UnitOfWorkFactory.Create())
            {
                return uow.Users.RetrieveManyByPrimaryKeyDC(usersPrimaryKeyDCsToRetrieve.Distinct().ToList(),
                    includePhysicalIdentifiers, false).ToList();
            }
        }

        /// <summary>
        /// Returns the changed users that have server identifiers, loaded with their identifiers.
        /// It also returns every stored user that already has identifiers, so a changed user whose
        /// server list is empty can still have its stored identifiers compared.
        /// </summary>
        private List<User> GetUsersWithCredentialsFromDatabase(ServerChangesReport<User, User> serverChangesReport)
        {
            _logger.Info("Buscando usuários no banco de dados que possuem alteração de credencial.");
            List<int> usersPrimaryKeyDCsToRetrieve = new List<int>();

            usersPrimaryKeyDCsToRetrieve.AddRange(
                serverChangesReport.ChangedItems.FindAll(u => u.Credential.PhysicalIdentifiers.Any()).Select(u => u.PrimaryKeyDC)
            );

            IEnumerable<User> usersWithPhysicalIdentifiers = new List<User>();
            IEnumerable<User> usersToRetrieve = new List<User>();
            
            using (IHost360UnitOfWork uow = _host360UnitOfWorkFactory.Create())
            {
                usersToRetrieve = uow.Users.RetrieveManyByPrimaryKeyDC(usersPrimaryKeyDCsToRetrieve.Distinct().ToList(),
                    true, false).ToList();
                
                usersWithPhysicalIdentifiers = uow.Users.RetrieveUsersWithPhysicalIdentifiers().ToList();
            }

            // Union removes duplicates using the default equality for User.
            return usersWithPhysicalIdentifiers.Union(usersToRetrieve).ToList();
        }
    }
}
