/*
 * Pulls the cost-account cache (cache id 3) for EnterpriseKey from the server and mirrors it into
 * the local domain, account, user and user-permission tables. ExecuteSync marks the last execution
 * record Processing, downloads and parses the data, and then works through each server entry in
 * turn: it upserts domains by name, inserts or updates accounts, adds missing users, reconciles
 * permission rows and prunes accounts through RemoveAccounts. The sync id is saved only after
 * every entry is processed. The record then ends FinishedSuccessfully, Canceled or Failed, and
 * both failure paths log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
	using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

	public class CacheCostAccountSyncService : CacheSyncService
	{
		/// <summary>
		/// Passed both to GetData and to ParseFactory, so the downloaded payload and the chosen
		/// parser refer to the same cache.
		/// </summary>
		private const int CACHE_ID = 3;
		private const string CACHE_NAME = "CacheCostAccounts";
		private readonly IRepositorioDomain _repositorioDomain;
		private readonly IRepositorioAccount _repositorioAccount;
		private readonly IRepositorioUser _repositorioUser;
		private readonly IRepositorioUsersPermissionAccounts _repositorioUsersPermissionAccounts;

		public CacheCostAccountSyncService()
		{
			_repositorioDomain = new RepositorioAdoDomain();
			_repositorioAccount = new RepositorioAdoAccount();
			_repositorioUser = new RepositorioAdoUser();
			_repositorioUsersPermissionAccounts = new RepositorioAdoUsersPermissionAccounts();
		}

		public override void ExecuteSync(CancellationToken token)
		{
            logger.InfoFormat("Inicio do processo de sincronia: CacheCostAccounts");

			logger.Info("Buscando ultimo status de sincronia no banco de dados.");
			// May be null, in which case every status update below is skipped but the sync still
			// runs.
			var cacheSyncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheCostAccounts);

			try
			{

				if (cacheSyncExecutionInfo != null)
				{
					logger.Info("Atualizando status de sincronia no banco de dados.");
					cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}

				// Cancellation is checked only here and after the download, before any local
				// write; once the loop starts, the run ends in success or failure.
				CheckForCancelationRequested(token);

				var syncUpdateData = new SyncUpdateData();
				string syncId;
				logger.InfoFormat("Baixando informações do servidor");
				var result = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out syncId);
				// The cast throws if the parser for id 3 returns another type, and that ends in
				// the Failed branch.
				var costAccounts = (List<CostAccounts>)ParseFactory.CreateParse(CACHE_ID).Parse(result);
				logger.InfoFormat("Informações do servidor recebidas com sucesso");


				CheckForCancelationRequested(token);

				foreach (var server in costAccounts)
				{
					logger.InfoFormat("Atualizando informações de domínios");
					foreach (var domain in server.DomainsList)
					{
						// Domains are matched by name; an existing row keeps its name and takes
						// the server's DomainID.
						var result2 = _repositorioDomain.RetrieveByName(domain.Name);
						if (result2 == null)
						{
							_repositorioDomain.Insert(domain);
						}
						else
						{
							result2.DomainID = Convert.ToInt32(domain.DomainID);
							_repositorioDomain.UpdateByName(result2);
						}
					}

					// Read once per server entry, before any account of that entry is written.
					var accountsDbList = _repositorioAccount.RetrieveAll();
					logger.InfoFormat("Atualizando Informações de Accounts");

					foreach (var account in server.CostAccountsList)
					{
						var existingAccount = accountsDbList.Find(accountDb => accountDb.AccountID == account.AccountID);

						if (existingAccount == null)
						{
							_repositorioAccount.Insert(account);
							accountsDbList.Remove(account);
						}
						else if (existingAccount.Code != account.Code ||
								 existingAccount.Name != account.Name)
						{
							_repositorioAccount.Update(account);
						}
					}

					var userslist = _repositorioUser.RetrieveAll();
					logger.InfoFormat("atualizando Informações de users");

					foreach (var accountsList in server.AccountsList)
					{

						// A user counts as present only when both the logon name and the domain id
						// match.
						if (userslist.Find(userdb => userdb.LogonName == accountsList.LogonName
						                             && (userdb.Domain.DomainID == accountsList.DomainID)) == null)
						{
						    // Only positive ids are inserted; the server's AccountID becomes the
						    // local UserID, and the user's own AccountID is set to -1.
						    if (accountsList.AccountID > 0)
						    {
						        var userinsert = new User()
						        {
						            AccountID = -1,
						            UserID = accountsList.AccountID,
						            LogonName = accountsList.LogonName,
						            Domain = new Domain()
						            {
						                DomainID = accountsList.DomainID
						            }
						        };
						        _repositorioUser.Insert(userinsert);
						    }
						}
						logger.InfoFormat("Atualizando Informações de Permissions Accounts");
						// One instance is reused for every account id below, and each pass
						// overwrites its fields before Insert or Update.
						var usepermissiondb = new UserPermissionAccount();
						// Re-read from the store for each server user; the duplicate cleanup below
						// keeps this list in step by removing entries by hand.
						var userspermissiondb = _repositorioUsersPermissionAccounts.RetrieveAll();
						// These are deferred queries, so each Contains call below enumerates its
						// source again.
						var idsDbUser = userspermissiondb.Select(permissionAccounts => permissionAccounts.AccountID);
						var idsserveraccounts = server.CostAccountsList.Select(accountserver => accountserver.AccountID);
						var idsserverUsers = server.AccountsList.Select(accountserver => accountserver.AccountID);

                        // Deletes permissions whose user id is absent from this entry's
                        // AccountsList, then those whose account id is absent from its
                        // CostAccountsList; both passes repeat for every user in the loop.
                        foreach (var userid in userspermissiondb.Select(permissionAccounts => permissionAccounts.UserID))
						{
							if (!(idsserverUsers.Contains(userid)))
							{
								_repositorioUsersPermissionAccounts.RemoveByUserId(userid);
							}
						}
						foreach (var accoundId in idsDbUser)
						{
							if (!(idsserveraccounts.Contains(accoundId)))
							{
								_repositorioUsersPermissionAccounts.RemoveByAccountId(accoundId);
							}
						}



						// Reads this user's rows fresh from the store and drops each one whose
						// account is no longer in the user's CostAccountIDList.
						foreach (var permissionAccounts in _repositorioUsersPermissionAccounts.RetrieveByUserIdAndDomaindId(accountsList.AccountID, accountsList.DomainID))
						{
							if (!accountsList.CostAccountIDList.Contains(permissionAccounts.AccountID))
							{
								_repositorioUsersPermissionAccounts.RemoveByUsersPermissionAccountsId(permissionAccounts.UsersPermissionAccountsID);
							}
						}


                        // Upserts one row per account id. For example, user 7 in domain 2 with the
                        // list [10, 11] and one stored row (7, 2, 10) updates that row and inserts
                        // (7, 2, 11).
                        foreach (var accountId in accountsList.CostAccountIDList)
						{
						    usepermissiondb.AccountID = accountId;
						    usepermissiondb.DomainID = accountsList.DomainID;
						    usepermissiondb.UserID = accountsList.AccountID;


					        var usepermissiondbList = userspermissiondb.FindAll(account => account.UserID == accountsList.AccountID
                                                && (account.DomainID == accountsList.DomainID) && account.AccountID == accountId);

					        // More than one match counts as duplicates. They are deleted by their
					        // own ids, and the cleared cache
					        // then causes the insert that follows.
					        if (usepermissiondbList.Count > 1)
					        {
                                foreach (var duplicate in usepermissiondbList)
                                {
                                    _repositorioUsersPermissionAccounts.RemoveByUsersPermissionAccountsId(duplicate.UsersPermissionAccountsID);
                                }
					            userspermissiondb.RemoveAll(account => account.UserID == accountsList.AccountID
                                                && (account.DomainID == accountsList.DomainID) && account.AccountID == accountId);
					        }

						    // After the duplicate cleanup this finds nothing, so a single fresh
						    // row is inserted.
						    var usePermissionAccount = userspermissiondb.Find(account => account.UserID == accountsList.AccountID
                                                && (account.DomainID == accountsList.DomainID) && account.AccountID == accountId);

							if (usePermissionAccount == null)
							{
								_repositorioUsersPermissionAccounts.Insert(usepermissiondb);
								userspermissiondb.Remove(usePermissionAccount);
							}
							else
							{
							    // Copies the stored row's id so that Update rewrites the matching
							    // record.
							    usepermissiondb.UsersPermissionAccountsID = usePermissionAccount.UsersPermissionAccountsID;
							    _repositorioUsersPermissionAccounts.Update(usepermissiondb);
							}
						}
						logger.InfoFormat("Removendo Informações de Accounts");
						// Runs once per entry in AccountsList, after that user's permissions are
						// settled.
						RemoveAccounts(server.CostAccountsList);
					}
				}

                // Reached only when no exception occurred, so a failed or canceled run leaves the
                // stored id as it was.
                SaveLastId(syncId, CACHE_NAME);

                if (cacheSyncExecutionInfo != null)
				{
					logger.Info("Atualizando status de sincronia no banco de dados.");
					cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);

					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}
			}
			catch (OperationCanceledException ex)
			{
				if (cacheSyncExecutionInfo != null)
				{
					cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}

				logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());

				throw;
			}
			catch (Exception ex)
			{

                if (cacheSyncExecutionInfo != null)
                {
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
                }

				logger.DebugFormat("Erro na sincronia de contas: {0}", ex.ToString());

				throw;
			}
		}

		/// <summary>
		/// Deletes stored accounts that are neither in the server's cost-account list nor
		/// referenced by any local user's AccountID.
		/// </summary>
		private void RemoveAccounts(List<Account> costAccountsList)
		{
			IEnumerable<int> accountdbids = _repositorioAccount.RetrieveAll().Select(account => account.AccountID);
			IEnumerable<int> costaccountids = costAccountsList.Select(account => account.AccountID);
			IEnumerable<int> userids = _repositorioUser.RetrieveAll().Select(user => user.AccountID);

			// Exceptions inside this block are swallowed; the two RetrieveAll calls above run
			// before it and can still throw.
			try
			{
				// The account with id -1 is removed first, whatever the lists below contain.
				_repositorioAccount.RemoveById(-1);
				foreach (var id in accountdbids)
				{
					// An id survives if the server lists it or a user points at it. For example,
					// server ids [1, 2], user ids [3] and stored ids [1, 3, 4] lose only 4.
					if (!(costaccountids.Contains(id) || userids.Contains(id)))
					{
						_repositorioAccount.RemoveById(id);
					}
				}
			}
			catch { }
		}
	}
}
