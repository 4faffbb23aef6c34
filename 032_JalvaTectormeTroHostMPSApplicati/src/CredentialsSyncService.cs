/*
 * Replaces the local SNMP and HTTP credential lists with the ones returned by the data center
 * service. For SNMP, the first received entry takes over the existing default's Id, is saved and
 * set as the default. Every printer is pointed at the default, all other entries are removed, and
 * the remaining received entries are saved. For HTTP, the default is cleared, printer references
 * are dropped, all credentials are removed and the received ones saved. Both methods log failures
 * and swallow them.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class CredentialsSyncService : ICredentialsSyncService
    {
        private readonly TraceHelper _trace;
        private readonly ICredentialsDataCenterService _credentialsDataCenterService;

        public CredentialsSyncService(ICredentialsDataCenterService credentialsDataCenterService)
        {
            _credentialsDataCenterService = credentialsDataCenterService;
            _trace = new TraceHelper("MPSCredentialsSyncService");
        }

        public void SynchronizeSnmpCredentials()
        {
            try
            {
                _trace.Write("Inicio da sincronia com o MPS da lista de SnmpCredentials.");
                
                _trace.Write("Buscar lista de SnmpCredentials no MPS");
                var snmpCredentials = _credentialsDataCenterService.GetSnmpCredentials();

                _trace.Write("Número de credenciais encontradas: " + snmpCredentials.Count);
                // When the list is empty, an entry named "Default" with Version2 is added. This
                // guarantees that index 0 exists for the steps below.
                if (snmpCredentials.Count == 0)
                {
                    _trace.Write("Retorno do DC vazio, criar uma credencial padrão para as impressoras.");
                    // Example: an empty result leaves only this synthesized entry. It becomes the
                    // default and nothing else is saved afterwards.
                    snmpCredentials.Add(new SnmpEntry {Name="Default", Version= SnmpVersion.Version2});
                }

                _trace.Write("Atualizar propriedades da SnmpCredential Default para o primeiro item da lista.");
                // Example: for entries A, B and C, A takes the default's Id and becomes the
                // default, and B and C are saved below as additional entries.
                UpdateDefaultSnmpEntry(snmpCredentials[0]);
                // The first entry is taken out so the loop below does not save it again as a
                // separate, non-default entry.
                snmpCredentials.Remove(snmpCredentials[0]);

                _trace.Write("Atualizar todos os equipamentos para SnmpCredential Default.");
                // Printers are moved to the default before the other entries are deleted, so none
                // still refers to a removed entry.
                PrinterDevice.SetAllPrintersToDefaultSnmpEntry();

                _trace.Write("Remover lista de SnmpCredentials existente.");
                // The default itself survives here, which is why it was updated in place above
                // rather than deleted and recreated.
                SnmpEntry.RemoveAllExceptDefault();
                
                _trace.Write("Inserir novas SnmpCredentials no Banco de dados.");
                foreach (var snmpc in snmpCredentials)
                {
                    snmpc.Save();
                }

                _trace.Write("Final da sincronia da lista de SnmpCredentials com o MPS.");
            }
            catch (Exception e)
            {
                var trace = "Falha na sincronia da lista de SnmpCredentials com o MPS. " +
                            "Descrição: " + e;

                _trace.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }
        }

        public void SynchronizeHttpCredentials()
        {
            try
            {
                _trace.Write("Inicio do Da sincronia com o MPS da lista de HttpCredentials.");

                _trace.Write("Buscar lista de HttpCredentials no MPS");
                var httpCredentials = _credentialsDataCenterService.GetHttpCredentials();

                _trace.Write("Número de credenciais encontradas: " + httpCredentials.Count);                

                _trace.Write("Atualizar propriedades da HttpCredentials Default para NULL.");
                // Clearing the default and the printer references comes before deleting the
                // credentials, so nothing points at a removed record. An empty result leaves no
                // HTTP credentials and no default.
                Settings.DefaultHttpCredential = null;

                _trace.Write("Remover todas as referências de HttpCredentials das impressoras.");
                PrinterDevice.RemoveAllHttpCredentials();

                _trace.Write("Remover lista de HttpCredentials existente.");
                HttpCredential.RemoveAll();

                _trace.Write("Inserir novas HttpCredentials no Banco de dados.");
                foreach (var httpCredent in httpCredentials)
                {
                    // Received credentials are saved as new records. No default is chosen among
                    // them.
                    httpCredent.Save();
                }

                _trace.Write("Final da sincronia da lista de HttpCredentials com o MPS.");
            }
            catch (Exception e)
            {
                var trace = "Falha na sincronia da lista de HttpCredentials com o MPS. " +
                            "Descrição: " + e;

                _trace.Write(trace);
                TraceHelper.WriteInEventVwr(trace, EventLogEntryType.Error);
            }
        }

        private void UpdateDefaultSnmpEntry(SnmpEntry firstSyncedSnmpCreadentials)
        {
            // When no default is stored, a fresh SnmpEntry supplies the Id, so the entry gets
            // whatever Id a new SnmpEntry starts with.
            var defaultSnmpCreadentials = Settings.DefaultSnmpEntry ?? new SnmpEntry();

            firstSyncedSnmpCreadentials.Id = defaultSnmpCreadentials.Id;
            // The entry is saved with the reused Id before it is assigned as the default setting.
            firstSyncedSnmpCreadentials.Save();

            Settings.DefaultSnmpEntry = firstSyncedSnmpCreadentials;
        }
    }
}
