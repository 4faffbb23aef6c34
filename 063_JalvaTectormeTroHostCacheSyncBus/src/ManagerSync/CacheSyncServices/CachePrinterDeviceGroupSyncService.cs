/*
 * Pulls the printer-device-group feed and parses it into WsPrinterDeviceGroup items. It calls
 * RemoveAll on the group repository, inserts the groups, then inserts or updates each group's
 * per-paper-size costs. GetPrinterGroup copies a group's own fields into a PrinterDeviceGroup,
 * GetCost turns each PaperSizeList entry into a Costs row tagged with the group ID, and
 * UpdadeCosts writes those rows. Status moves from Processing to FinishedSuccessfully, Canceled or
 * Failed when a status record exists, and the last update id is saved only after all groups and
 * costs are written. CachePrinterDeviceSyncService runs this ExecuteSync before it writes devices.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrinterDeviceGroupSyncService : CacheSyncService
        {
            /// <summary>
            /// This id selects the status record type, the feed and the parser, so it must match
            /// the parser that returns WsPrinterDeviceGroup lists.
            /// </summary>
            private const Int32 CACHE_ID = 8;
            private const String CACHE_NAME = "CachePrintersDevicesGroups";

            #region Construtor

            public CachePrinterDeviceGroupSyncService()
            {
            }

            #endregion

            #region Métodos de Suporte

            public override void ExecuteSync(CancellationToken token)
            {
                // May be null. In that case no status is written, but the sync still runs and
                // errors still propagate.
                CacheSyncExecutionInfo cacheSyncExecutionInfoAtual = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

                try
                {
                    if(cacheSyncExecutionInfoAtual != null)
                    {
                        logger.Info("Atualizando status de sincronia no banco de dados.");

                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Processing);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }

                    CheckForCancelationRequested(token);

                    SyncUpdateData cacheData = new SyncUpdateData();
                    var lastUpdateId = String.Empty;
                    var data = cacheData.GetData(EnterpriseKey, CACHE_ID, out lastUpdateId);

                    var parse = ParseFactory.CreateParse(CACHE_ID);

                    // The cast assumes the parser for this id yields a List<WsPrinterDeviceGroup>;
                    // any other type throws InvalidCastException, which is recorded as Failed.
                    List<WsPrinterDeviceGroup> list = (List<WsPrinterDeviceGroup>) parse.Parse(data);

                    CheckForCancelationRequested(token);

                    // One repository instance serves the removal and every group lookup and insert
                    // below. Costs get their own repositories inside UpdadeCosts.
                    var repositorio = new RepositorioAdoPrinterDeviceGroup();

                    logger.Info("Iniciando remoção de PrinterDeviceGroups");

                    // Runs after the parse and the cancellation check, so a feed that fails to
                    // parse or an early cancel stops before RemoveAll is reached.
                    repositorio.RemoveAll();

                    logger.Info("Atualizando informações de PrinterDeviceGroups");

                    foreach (WsPrinterDeviceGroup item in list)
                    {
                        PrinterDeviceGroup printerDeviceGroup = GetPrinterGroup(item);
                        // Groups are only inserted, never updated. If Retrieve still finds a row
                        // for this ID, that row keeps its stored values; for example, a second
                        // item carrying the same ID as an earlier item in the list is not written
                        // again.
                        if (repositorio.Retrieve(printerDeviceGroup.PrinterDeviceGroupID) == null)
                            repositorio.Insert(printerDeviceGroup);

                        // Costs are written for every item, whether or not its group row was just
                        // inserted.
                        UpdadeCosts(item.PaperSizeList, item.PrinterDeviceGroupID);
                    }

                    // Saved only after all groups and costs are written. An exception before here
                    // leaves the id stored under CACHE_NAME unchanged.
                    SaveLastId(lastUpdateId,CACHE_NAME );

                    if(cacheSyncExecutionInfoAtual != null)
                    {
                        logger.Info("Atualizando status de sincronia no banco de dados.");

                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }
                }
                catch(OperationCanceledException cedx)
                {
                    // OperationCanceledException is caught before the general handler so it is
                    // recorded as Canceled, not Failed. The exception is rethrown in both handlers
                    // after the status is written.
                    if(cacheSyncExecutionInfoAtual != null)
                    {
                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Canceled, cedx);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }

                    logger.DebugFormat("Sincronia cancelada: {0}", cedx.ToString());
                    throw;
                }
                catch(Exception ex)
                {
                    if(cacheSyncExecutionInfoAtual != null)
                    {
                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Failed, ex);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }

                    logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                    throw;
                }
            }

            /// <summary>
            /// Copies the group's own fields one by one. The PaperSizeList entries are not copied
            /// here; UpdadeCosts handles them separately.
            /// </summary>
            private static PrinterDeviceGroup GetPrinterGroup(WsPrinterDeviceGroup wsPrinterDeviceGroup)
            {
                return new PrinterDeviceGroup
                {
                    PrinterDeviceGroupID = wsPrinterDeviceGroup.PrinterDeviceGroupID,
                    PrinterDeviceGroupName = wsPrinterDeviceGroup.PrinterDeviceGroupName,
                    IsDefault = wsPrinterDeviceGroup.IsDefault,
                    CostScan = wsPrinterDeviceGroup.CostScan,
                    CostSentFax = wsPrinterDeviceGroup.CostSentFax,
                    CostColorLevelID = wsPrinterDeviceGroup.CostColorLevelID,
                    CostLevel1 = wsPrinterDeviceGroup.CostLevel1,
                    CostLevel2 = wsPrinterDeviceGroup.CostLevel2,
                    CostLevel3 = wsPrinterDeviceGroup.CostLevel3
                };
            }

            /// <summary>
            /// Upsert keyed by the pair (group ID, paper size ID). For group 3 with paper sizes 1
            /// and 2, GetCost yields rows (3,1) and (3,2). Each row is inserted if
            /// RetrieveByGroupIDAndPaperSizeID returns null and updated otherwise. Cost rows for
            /// paper sizes missing from the list are not touched, and a new repository is created
            /// for each row.
            /// </summary>
            private static void UpdadeCosts(List<PaperSizeList> wsPrinterDeviceGroup, int printerDeviceGroupId)
            {
                foreach (Costs costs in GetCost(wsPrinterDeviceGroup, printerDeviceGroupId))
                {
                    var repositoryCosts = new RepositorioAdoCosts();
                    if (repositoryCosts.RetrieveByGroupIDAndPaperSizeID(printerDeviceGroupId, costs.PaperSizeID) == null)
                        repositoryCosts.Insert(costs);
                    else
                        repositoryCosts.Update(costs);
                }
            }

            /// <summary>
            /// Builds one Costs per PaperSizeList entry and stamps each with the given group ID. An
            /// empty list yields an empty result, and a null list throws NullReferenceException in
            /// the foreach.
            /// </summary>
            private static List<Costs> GetCost(List<PaperSizeList> sizeLists, int printerDeviceGroupId)
            {
                var list = new List<Costs>();
                foreach (PaperSizeList item in sizeLists)
                {
                    Costs costs = new Costs
                    {
                        PrinterDeviceGroupID = printerDeviceGroupId,
                        PaperSizeID = item.PaperSizeID,
                        CostMono = item.CostMono,
                        CostColor = item.CostColor,
                        CostDuplexMono = item.CostDuplexMono,
                        CostDuplexColor = item.CostDuplexColor
                    };
                    list.Add(costs);
                }
                return list;
            }

            #endregion
        }
}
