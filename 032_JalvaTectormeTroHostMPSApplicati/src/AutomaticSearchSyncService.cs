/*
 * Pulls two address lists from the data center service and replaces the local copies: broadcast
 * addresses and unicast address ranges. Each method follows the same order: fetch the result, log
 * its flag and count, store the search-enabled flag in DiscoverySettings, delete every local
 * record of that kind, then save each received record. Both methods catch every exception, log it
 * to the trace and to the event log, and return normally, so callers get no signal that a sync
 * failed.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using System;
using System.Diagnostics;
using System.Linq;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class AutomaticSearchSyncService : IAutomaticSearchSyncService
    {
        private readonly TraceHelper _trace;
        private readonly IAutomaticSearchDataCenterService _automaticSearchDataCenterService;

        public AutomaticSearchSyncService(IAutomaticSearchDataCenterService automaticSearchDataCenterService)
        {
            _automaticSearchDataCenterService = automaticSearchDataCenterService;
            // Every trace line from this service goes under this helper's name. Failures also go
            // to the event log through the static WriteInEventVwr.
            _trace = new TraceHelper("MPSAutomaticSearchSyncService");
        }

        public void SynchronizeBroadcastAddresses()
        {
            try
            {
                _trace.Write("Inicio do método de sincronia com o MPS da lista de IPBroadcast.");

                _trace.Write("Buscar lista de endereços Broadcast no MPS");
                var broadcastResult = _automaticSearchDataCenterService.GetBroadcastAddresses();

                _trace.Write("Busca por broadcast habilitada: " + broadcastResult.BroadcastSearchEnabled);
                // Reading Count here means a null address list throws before any setting or record
                // is touched, so the catch logs it and local data stays unchanged.
                _trace.Write("Número de endereços encontrados: " + broadcastResult.BroadcastAddresses.Count);

                _trace.Write("Salvando configuração de habilitação de busca por broadcast.");
                // The flag is stored before the list is replaced. If removal or saving fails
                // later, the flag already holds the new value while the addresses may not.
                DiscoverySettings.BroadcastSearchEnabled = broadcastResult.BroadcastSearchEnabled;

                _trace.Write("Remover lista antiga de endereços do banco de dados");
                // This is a full replacement, not a merge. An empty list from the data center
                // leaves no broadcast addresses at all.
                IPBroadcast.RemoveAll();

                _trace.Write("Inserir nova lista de endereços.");
                foreach (var ip in broadcastResult.BroadcastAddresses)
                {
                    // Each received object is saved as is. If one Save throws, the ones before it
                    // stay saved, the rest are skipped, and the removed list is not restored.
                    ip.Save();
                }

                _trace.Write("Final da sincronia da lista de IPBroadcast com o MPS.");
            }
            catch (Exception e)
            {
                // Concatenating the exception itself, not its Message, writes its type, message
                // and stack trace into the log. Nothing is rethrown.
                var trace = "Falha na sincronia da lista de IPBroadcast com o MPS. " +
                            "Descrição: " + e;

                _trace.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }
        }

        public void SynchronizetUnicastAddressRange()
        {
            try
            {
                _trace.Write("Inicio do método de sincronia com o MPS da lista de UnicastRangeAddresses.");

                _trace.Write("Buscar lista de endereços UnicastRangeAddress no MPS");
                var unicastResult = _automaticSearchDataCenterService.GetUnicastAddressRange();

                _trace.Write("Busca por unicast habilitada: " + unicastResult.UnicastSearchEnabled);
                _trace.Write("Número de endereços encontrados: " + unicastResult.UnicastAddresses.Count);

                _trace.Write("Salvando configuração de habilitação de busca por unicast.");
                // Same order as the broadcast sync: store the flag, remove every local range, then
                // save each received range. An empty result leaves no ranges and the flag as sent.
                DiscoverySettings.UnicastSearchEnabled = unicastResult.UnicastSearchEnabled;

                _trace.Write("Remover lista antiga de endereços do banco de dados");
                IPRange.RemoveAll();

                _trace.Write("Inserir nova lista de endereços.");
                foreach (var ip in unicastResult.UnicastAddresses)
                {
                    // A Save that throws stops the loop. Ranges saved so far remain, and the old
                    // ones are already gone.
                    ip.Save();
                }

                _trace.Write("Final da sincronia da lista de UnicastRangeAddresses com o MPS.");
            }
            catch (Exception e)
            {
                var trace = "Falha na sincronia da lista de UnicastRangeAddresses com o MPS. " +
                            "Descrição: " + e;

                _trace.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }
        }
    }
}
