/*
 * Synchronizes user credentials incrementally, keyed by the sync id stored under
 * PolicyControlCredentialID. With no stored id, it runs CredentialsSyncService for a full load and
 * then calls GetAccountsDatav520 with id 0 to obtain a sync id, which it saves. With a stored id,
 * it fetches the changes since that id. A Stream result is unpacked to text, parsed from JSON into
 * ParcialCredentials and applied in order: removed users, domains, physical-access parameters,
 * user credentials, and finally the new id. Execution status follows the same Processing,
 * FinishedSuccessfully, Canceled and Failed path as the cache sync services.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CredentialsSyncServices
{
	public class CredentialsV520SyncService : CacheSyncService
	{
		private const string CACHE_NAME = "PolicyControlCredentialID";

		private readonly IRepositorioUserAlias _repositorioadoUserAlias;
		private readonly IRepositorioUser _repositorioAdoUser;
		private readonly IRepositorioUserLocalPass _repositorioAdoUserLocalPass;
		private readonly IRepositorioUserSecurePin _repositorioAdoUserSecurePin;
		private readonly IRepositorioUserPhysicalAccess _repositorioAdoUserPhysicalAccess;
		private readonly CredentialsSyncUtils _credentialsSyncUtils;

		public CredentialsV520SyncService()
		{
			_repositorioadoUserAlias = new RepositorioAdoUserAlias();
			_repositorioAdoUser = new RepositorioAdoUser();
			_repositorioAdoUserLocalPass = new RepositorioAdoUserLocalPass();
			_repositorioAdoUserSecurePin = new RepositorioAdoUserSecurePin();
			_repositorioAdoUserPhysicalAccess = new RepositorioAdoUserPhysicalAccess();
			_credentialsSyncUtils = new CredentialsSyncUtils();
		}

		public override void ExecuteSync(CancellationToken token)
		{

			string strSyncId;
			var cacheSyncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheCredentials);

			try
			{
				logger.InfoFormat("Start GetAccountsDataV520");

				if (cacheSyncExecutionInfo != null)
				{
					logger.Info("Atualizando status de sincronia no banco de dados.");
					cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}

				// The presence of this control row is what chooses between a full load and an
				// incremental update.
				var control = new RepositorioAdoControlUpdate().RetrieveByControlIdName(CACHE_NAME);

				if (control == null)
				{
					logger.InfoFormat("Sem controlCredentialId, chamada GetAccountsData antigo");
					var credentialsSyncService = new CredentialsSyncService();
					// Runs with the same token, inside this method's try, so anything it throws
					// reaches the catch blocks below.
					credentialsSyncService.ExecuteSync(token);

					// The returned data is discarded; only the out sync id is kept, so the next
					// run takes the incremental branch.
					new SyncCredentials().GetAccountsDatav520(EnterpriseKey, 0, out strSyncId);
					SaveLastId(strSyncId, CACHE_NAME);
				}
				else
				{
					// Throws if the stored value is not an integer; the outer catch then records
					// Failed and rethrows.
					var lastSyncId = Convert.ToInt32(control.Value);
					logger.InfoFormat("GetAccountsDataV520  lastSyncId: {0}", lastSyncId.ToString());
					var accountsData = new SyncCredentials().GetAccountsDatav520(EnterpriseKey, lastSyncId, out strSyncId);
					// Any other result type skips the update and leaves the stored id unchanged,
					// but the status still advances to FinishedSuccessfully.
					if (accountsData is Stream)
					{
						var dataAttachmentParser = new DataAttachmentParser();

						// The attachment parser yields the file's text, and the JSON parser turns
						// that text into one ParcialCredentials.
						var dataFile = (string)dataAttachmentParser.Parse((Stream)accountsData);

						var userscredentialsDto = (ParcialCredentials)new ParcialCredentialsJsonPaser().Parse(dataFile);

                        CheckForCancelationRequested(token);

						logger.InfoFormat("Removed Users, Credentials");
						// Removed users are deleted before domains and credentials are applied.
						DeleteUsers(userscredentialsDto.RemovedUsers);

						CheckForCancelationRequested(token);

						logger.InfoFormat("Atualizar Dominios, Credentials");
						_credentialsSyncUtils.UpdateDomains(userscredentialsDto.Domains);

						CheckForCancelationRequested(token);

						logger.InfoFormat("Atualizar PhysicalAccess, Credentials");
						// No cancellation check stands between this step and the credentials
						// update that follows.
						_credentialsSyncUtils.UpdateParameters(userscredentialsDto.AllowedMultiPhysicalAccess);

						logger.InfoFormat("Atualizar Credenciais de usuarios, Credentials");
						_credentialsSyncUtils.UpdateUsersCredentials(userscredentialsDto.UsersCredentialses);

						logger.InfoFormat("SalveLastId, Credentials {0}", strSyncId);
					    // Saved only after all four steps finish; an exception in any of them
					    // leaves the previous id in place.
					    SaveLastId(strSyncId, CACHE_NAME);
						logger.InfoFormat("Final de sincronia de credentials");

					}
				}

				if (cacheSyncExecutionInfo != null)
				{
					logger.Info("Atualizando status de sincronia no banco de dados.");
					cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}
			}
			catch (OperationCanceledException ex)
			{
				if(cacheSyncExecutionInfo != null)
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

				logger.DebugFormat("Erro na sincronia: {0}", ex.ToString());

				throw;
			}
		}

		/// <summary>
		/// For each removed user, alias rows keyed on the user's main id are deleted before the
		/// user row itself. An empty list does nothing, and a null list throws on Count.
		/// </summary>
		private void DeleteUsers(List<UsersCredentials> removedUsers)
		{
			if (removedUsers.Count > 0)
			{
				foreach (var user in removedUsers)
				{
					_repositorioadoUserAlias.RemoveByUserMainId(user.UserID);
					_repositorioAdoUser.RemoveByUserId(user.UserID);
				}
			}
		}
	}
}
