/*
 * Mirrors the domain cache (cache id 2) from the server into the local domain table, matching each
 * domain by name. New names are inserted, and names already known take the server's DomainID. The
 * last execution record, when one exists, moves from Processing to FinishedSuccessfully, Canceled
 * or Failed, and both failure paths log and rethrow. The new sync id is saved only after every
 * domain is written.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
	using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

	public class CacheDomainsSyncService : CacheSyncService
	{
		private const int CACHE_ID = 2;
		private const string CACHE_NAME = "CacheDomains";
		private readonly IRepositorioDomain _repositorioDomain;

		public CacheDomainsSyncService()
		{
			_repositorioDomain = new RepositorioAdoDomain();
		}

		public override void ExecuteSync(CancellationToken token)
		{
			// Null means there is no record; the sync still runs, only without status updates.
			var cacheSyncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType(CacheSyncType.CacheDomains);

			try
			{
				if (cacheSyncExecutionInfo != null)
				{
					logger.Info("Atualizando status de sincronia no banco de dados.");
                    cacheSyncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
					cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfo);
				}

				var syncUpdateData = new SyncUpdateData();
				string syncId;
				// The sync id comes back through the out parameter and is kept for the SaveLastId
				// call after the writes.
				var result = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out syncId);

				// The cast throws InvalidCastException if the parser for id 2 returns another
				// type, and that ends in Failed.
				var domains = (List<Domain>)ParseFactory.CreateParse(CACHE_ID).Parse(result);

			    // The only cancellation point, after download and parse and before any local
			    // write.
			    CheckForCancelationRequested(token);

				logger.Info("Atualizando informações de domínios");
				foreach (var domain in domains)
				{
					var result2 = _repositorioDomain.RetrieveByName(domain.Name);
					if (result2 == null)
					{
						_repositorioDomain.Insert(domain);
					}
					else
					{
						// The stored row keeps its name and takes the server's DomainID; other
						// fields of the server copy are not applied.
						result2.DomainID = Convert.ToInt32(domain.DomainID);
						_repositorioDomain.UpdateByName(result2);
					}
				}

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

				logger.DebugFormat("Erro na sincronia de Domains : {0}", ex.ToString());

				throw;
			}
		}
	}
}
