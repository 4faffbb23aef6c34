/*
 * Pulls the printer-device feed, parses it into PrinterDevice items, and runs the
 * printer-device-group sync before writing any device, so groups are refreshed first. Two passes
 * then adjust stored devices missing from the feed. UpdatePrintersDevicesGroups moves those not in
 * a default group to the default group, and UpdateForceColor sets ForceColor to 0 on all of them.
 * Only then are the incoming devices inserted or updated by ID and the last update id saved. Any
 * exception, including one from the nested group sync, is recorded in this type's status and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using tormeTro.Host.CacheSyncManager.Contracts;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Common.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePrinterDeviceSyncService : CacheSyncService
    {
        private const int CACHE_ID = 5;
        private const string CACHE_NAME = "CachePrintersDevices";
        private readonly IRepositorioPrinterDevice _repositorioPrinterDevice;

        #region Construtor

        public CachePrinterDeviceSyncService()
        {
            _repositorioPrinterDevice = new RepositorioAdoPrinterDevice();
        }

        #endregion

        #region Métodos de Suporte

        public override void ExecuteSync(CancellationToken token)
        {
            CacheSyncExecutionInfo cacheSyncExecutionInfoAtual = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                #region Verificar

                    if (cacheSyncExecutionInfoAtual != null)
                    {
                        logger.Info("Atualizando status de sincronia no banco de dados.");

                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Processing);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }

                    CheckForCancelationRequested(token);

                #endregion

                #region Recuperar

                    var cacheData = new SyncUpdateData();
                    string lastUpdateId;
                    string data = cacheData.GetData(EnterpriseKey, CACHE_ID, out lastUpdateId);
                    IParse parse = ParseFactory.CreateParse(CACHE_ID);
                    // The cast must match the parser chosen by CACHE_ID. A mismatch throws
                    // InvalidCastException, which is recorded as Failed.
                    var list = (List<PrinterDevice>)parse.Parse(data);

                    CheckForCancelationRequested(token);

                #endregion

                #region Atualizar

                // The group sync records its own status and saves its own last id. If it throws,
                // the exception reaches this method's handlers, so this sync is also marked Failed
                // or Canceled and nothing below runs.
                new CachePrinterDeviceGroupSyncService().ExecuteSync(token);

                logger.Info("Atualizando informações de grupos padrão");

                // Both passes read the stored devices before the incoming ones are written.
                // Devices that are new in this feed are therefore not in the stored set and are
                // never touched by these passes.
                UpdatePrintersDevicesGroups(list);

                logger.Info("Atualizando informações de de forceColor");

                UpdateForceColor(list);

                logger.Info("Atualizando informações de PrinterDevice");

                foreach (PrinterDevice item in list)
                {
                    // Upsert by PrinterDeviceID. Stored devices absent from the feed are kept,
                    // changed only by the two passes above.
                    if (_repositorioPrinterDevice.RetrievePrinterDevice(item.PrinterDeviceID) == null)
                        _repositorioPrinterDevice.Insert(item);
                    else
                        _repositorioPrinterDevice.Update(item);
                }

                // Saved only after every device is written, so any earlier exception leaves the id
                // under CACHE_NAME as it was.
                SaveLastId(lastUpdateId, CACHE_NAME);

                    if (cacheSyncExecutionInfoAtual != null)
                    {
                        logger.Info("Atualizando status de sincronia no banco de dados.");

                        cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                        cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                    }
                #endregion
            }
            catch (OperationCanceledException cedx)
            {
                if (cacheSyncExecutionInfoAtual != null)
                {
                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Canceled, cedx);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", cedx.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (cacheSyncExecutionInfoAtual != null)
                {
                    cacheSyncExecutionInfoAtual.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncExecutionInfoAtual);
                }

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Example: stored devices are 1 (default group), 2 (non-default group) and 3 (no group),
        /// and the incoming IDs are [2]. The filter keeps 2 and 3, dropping those in the feed
        /// leaves 3, and 3 is given the default group's ID. Device 1 is skipped because it is
        /// already in a default group.
        /// </summary>
        private static void UpdatePrintersDevicesGroups(List<PrinterDevice> objectList)
        {

            // ToList fixes the stored IDs before the loop writes updates, so the Update calls
            // below cannot change what this query returned.
            IEnumerable<int> printerNotDefault = new RepositorioAdoPrinterDevice().RetrieveAll()
                .Where(printerDevice =>
                    printerDevice.PrinterDeviceGroup == null || !printerDevice.PrinterDeviceGroup.IsDefault)
                .Select(printerDevice => printerDevice.PrinterDeviceID)
                .ToList();

            IEnumerable<int> printersList = objectList.Select(device => device.PrinterDeviceID);

            // This is lazy. printersList is enumerated again by Contains for every stored ID, and
            // each device is fetched only when the foreach reaches it.
            IEnumerable<PrinterDevice> printersRemove = printerNotDefault
                .Where(printerId => !printersList.Contains(printerId))
                .Select(printerId => new RepositorioAdoPrinterDevice().Retrieve(printerId));

            foreach (var printerDevice in printersRemove)
            {
                // The replacement group carries only the default group's ID, and RetrieveDefault
                // is called again for every device.
                printerDevice.PrinterDeviceGroup = new PrinterDeviceGroup();
                printerDevice.PrinterDeviceGroup.PrinterDeviceGroupID = new RepositorioAdoPrinterDeviceGroup().RetrieveDefault().PrinterDeviceGroupID;
                new RepositorioAdoPrinterDevice().Update(printerDevice);
            }
        }

        /// <summary>
        /// Unlike the group pass, there is no default filter here: every stored device whose ID is
        /// absent from the feed gets ForceColor 0. For example, stored [1,2,3] with incoming [2]
        /// resets 1 and 3.
        /// </summary>
        private static void UpdateForceColor(List<PrinterDevice> objectList)
        {

            IEnumerable<int> printerNotDefault = new RepositorioAdoPrinterDevice().RetrieveAll()
                .Select(printerDevice => printerDevice.PrinterDeviceID)
                .ToList();

            IEnumerable<int> printersList = objectList.Select(device => device.PrinterDeviceID);

            IEnumerable<PrinterDevice> printersRemove = printerNotDefault
                .Where(printerId => !printersList.Contains(printerId))
                .Select(printerId => new RepositorioAdoPrinterDevice().Retrieve(printerId));

            foreach (var printerDevice in printersRemove)
            {
                printerDevice.ForceColor = 0;
                new RepositorioAdoPrinterDevice().Update(printerDevice);
            }
        }

        #endregion

    }
}
