/*
 * Keeps the host's printer records in step with a data-center service through four independent
 * operations, each of which catches, traces and event-logs its own exceptions. The
 * monitoring-configuration sync asks for a delta keyed by a stored synchronization ID. It applies
 * the discard-rule changes and then deletes printers matched by discard rules or by removed
 * addresses. Next it drops network-address rules for incoming addresses and inserts the new
 * printers, storing the new ID only after every step has finished. Manufacturer filters and custom
 * monitoring rules are assigned into advanced settings. The upload path sends stored printers that
 * no discard rule matches, retrying once with a flag set after a MAC-address validation failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;

namespace JalvaTec.tormeTro.Host.MPS.Application.Sync
{
    public class PrintersSyncService : IPrintersSyncService
    {
        #region Fields

        /// <summary>
        /// Trace writer tagged "MPSPrintersSyncService"; every sync step below logs through it, and
        /// errors also go to the event log through the static TraceHelper call.
        /// </summary>
        private readonly TraceHelper _logger;
        private readonly IPrintersDataCenterService _printersDataCenterService;

        #endregion

        #region Constructors

        public PrintersSyncService(IPrintersDataCenterService printersDataCenterService)
        {
            this._printersDataCenterService = printersDataCenterService;
            this._logger = new TraceHelper("MPSPrintersSyncService");
        }

        #endregion

        #region Methods

        #region Sincronia MonitoringConfiguration

        /// <summary>
        /// Applies one server delta to local printers and discard rules. Any exception aborts the
        /// remaining steps and leaves the stored synchronization ID unchanged, so the next run asks
        /// the server for the same delta again.
        /// </summary>
        public void SynchronizePrinterMonitoringConfiguration()
        {
            this._logger.Write("Inicio da sincronia de endereços e seriais para monitoração");

            try
            {
                this._logger.Write("Buscando ID de sincronia no banco");
                // A value of -1 marks a host that has never synced; the stored ID is then sent to
                // the server so it can return only changes made since that ID.
                var mpsPrintersToMonitorSynchronizationID = Settings.MPSPrintersToMonitorSynchronizationID;
                this._logger.Write("ID de sincronia: " + mpsPrintersToMonitorSynchronizationID.ToString());

                //Verificar se é a primeira sincronia(Todas as impressoras detectadas no HOST devem ser removidas).
                if (mpsPrintersToMonitorSynchronizationID == -1)
                {
                    this._logger.Write("Identificado que é a primeira sincronia. Remover todas as impressoras do cadastradas no Host.");
                    // On a first sync every locally detected printer is wiped, so the host ends up
                    // holding only what the server sends.
                    PrinterDevice.RemoveAll();
                }

                this._logger.Write("Buscando endereços e seriais no servidor");
                var printerMonitoringConfiguration = this._printersDataCenterService.GetPrintersMonitoringConfiguration(mpsPrintersToMonitorSynchronizationID);

                if (printerMonitoringConfiguration == null)
                {
                    // A null result means nothing changed. On a first sync the ID is moved from -1
                    // to 0 so the wipe above does not run again on every later call while the
                    // server still has no changes.
                    if (mpsPrintersToMonitorSynchronizationID == -1)
                    {
                        Settings.MPSPrintersToMonitorSynchronizationID = 0;
                    }
                    this._logger.Write("Não houve alteração nos dados no servidor");
                    this._logger.Write("Fim da sincronia de endereços e seriais para monitoração");
                    return;
                }

                this._logger.Write("Novo ID de sincronia: " + printerMonitoringConfiguration.SynchronizationID.ToString());

                this._logger.Write("Novos endereços de rede para adicionar à monitoração obtidos no servidor: " + printerMonitoringConfiguration.PrintersToMonitorAdded.Count.ToString());
                this._logger.Write("Novos endereços de rede para remover da monitoração obtidos no servidor: " + printerMonitoringConfiguration.PrintersToMonitorRemoved.Count.ToString());
                this._logger.Write("Novos regras de descarte para adicionar obtidos no servidor: " + printerMonitoringConfiguration.DiscardRulesAdded.Count.ToString());
                this._logger.Write("Novos regras de descarte para remover obtidos no servidor: " + printerMonitoringConfiguration.DiscardRulesRemoved.Count.ToString());

                // Discard rules are written before being read back below, so the deletion step
                // works from the updated rule set rather than the one stored before this delta.
                UpdateDiscardRulesOnDB(printerMonitoringConfiguration.DiscardRulesAdded, printerMonitoringConfiguration.DiscardRulesRemoved);

                var currentSerialNumberDiscartRulesOnDB = DiscardRule.GetAllSerialNumberDiscardRuleValues();
                var currentNetworkAddressDiscartRulesOnDB = DiscardRule.GetAllNetworkAddressDiscardRuleValues();

                this._logger.Write("Validando endereços de rede a serem removidos do banco de dados");
                //Filter for valid values
                currentNetworkAddressDiscartRulesOnDB.AddRange(GetValidValuesToPersistOnDB(printerMonitoringConfiguration.PrintersToMonitorRemoved).Select(p => p.AddressName));

                this._logger.Write("Validando endereços de rede a serem adicionados do banco de dados");
                //Filter for valid values
                var printersToInsertOnDB = GetValidValuesToPersistOnDB(printerMonitoringConfiguration.PrintersToMonitorAdded);

                // Deletion runs before the new addresses are cleared from the discard rules. An
                // address that is both a discard rule and newly added is therefore deleted here
                // and re-inserted by the insert step.
                DeletePrintersFromDB(currentNetworkAddressDiscartRulesOnDB, currentSerialNumberDiscartRulesOnDB);

                // Any network-address discard rule equal to an address about to be inserted is
                // removed, so the upload filter does not discard the new printer.
                DeletePrintersFromDiscartRules(printersToInsertOnDB);

                InsertNewPrintersOnDB(printersToInsertOnDB);

                this._logger.Write("Atualizando ID de sincronia no banco de dados");
                // The new ID is stored only after deletion and insertion have both completed.
                Settings.MPSPrintersToMonitorSynchronizationID = printerMonitoringConfiguration.SynchronizationID;
            }
            catch (Exception exc)
            {
                // The whole exception, not only its message, goes into the text, so the stack
                // trace reaches both the trace and the event log.
                var message = "Erro ao sincronizar endereços e seriais para monitoração: " + exc;
                this._logger.Write(message);
                TraceHelper.WriteInEventVwr(message, EventLogEntryType.Error);
            }

            this._logger.Write("Fim da sincronia de endereços e seriais para monitoração");
            this._logger.Write("\r\n");

        }

        /// <summary>
        /// Returns a new list with every device whose AddressName contains a single quote left out,
        /// logging each skipped address. Input order is kept, and an empty input yields an empty
        /// list.
        /// </summary>
        private List<PrinterDevice> GetValidValuesToPersistOnDB(List<PrinterDevice> printerDevicesToPersistOnDB)
        {
            var printerDevicesToPersistOnDBValid = new List<PrinterDevice>();
            foreach (var printerDeviceToPersistOnDB in printerDevicesToPersistOnDB)
            {
                if (printerDeviceToPersistOnDB.AddressName.Contains("'"))
                {
                    this._logger.Write("Valor inválido para persistir no banco de dados: " + printerDeviceToPersistOnDB.AddressName);
                }
                else 
                {
                    printerDevicesToPersistOnDBValid.Add(printerDeviceToPersistOnDB);
                }
            }
            return printerDevicesToPersistOnDBValid;
        }

        /// <summary>
        /// Despite the parameter name, this receives the printers about to be inserted and removes
        /// the network-address discard rules matching their addresses.
        /// </summary>
        private void DeletePrintersFromDiscartRules(List<PrinterDevice> printersMonitorToRemove)
        {
            this._logger.Write("Removendo lista de endereços de rede obsoletos(nas regras de descarte) do banco de dados");
            var networkAddresses = new List<string>();
            networkAddresses.AddRange(printersMonitorToRemove.Select(p => p.AddressName));
            DiscardRule.RemoveNetworkAddressDiscardRules(networkAddresses);
        }

        #endregion


        #region Filtros de Fabricantes


        /// <summary>
        /// Overwrites the local manufacturer filter with the server's copy. A null configuration or
        /// a null manufacturer list throws at the count log line, before either setting is written.
        /// A failure in the second assignment leaves the enabled flag already saved.
        /// </summary>
        public void SynchronizeManufacturerFilterConfiguration()
        {

            this._logger.Write("Início da sincronia de regras de filtro de fabricantes");

            try
            {
                this._logger.Write("Buscando regras de filtro de fabricantes no servidor");
                var filterConfiguration = _printersDataCenterService.GetManufacturerFilterConfiguration();
                this._logger.Write("Fabricantes encontrados: " + filterConfiguration.ManufacturersToMonitor.Count);
                
                this._logger.Write("Salvando configuração de ativação de filtro de fabricantes.");
                AdvancedSettings.DiscoverySettings.DiscoveryManufacturerRestrictionEnabled = filterConfiguration.ManufacturersFilterEnabled;

                this._logger.Write("Salvando filtro de fabricantes para monitorar no banco de dados.");
                AdvancedSettings.DiscoverySettings.DiscoveryAllowedManufacturers = filterConfiguration.ManufacturersToMonitor;
                
            }
            catch (Exception exc)
            {
                var message = "Erro ao sincronizar regras de filtro de fabricantes: " + exc;
                this._logger.Write(message);
                TraceHelper.WriteInEventVwr(message, EventLogEntryType.Error);
            }

            this._logger.Write("Fim da sincronia de regras de filtro de fabricantes");

        }

        #endregion

        #region CustomMonitorationRules       

        /// <summary>
        /// Replaces the locally stored custom monitoring rules with the server's set. If the
        /// returned object or its DeviceRules is null, the count log throws and nothing is stored.
        /// </summary>
        public void SynchronizeManufacturerMonitoringConfiguration()
        {

            this._logger.Write("Início da sincronia de regras de monitoração por fabricantes");

            try
            {
                this._logger.Write("Buscando regras de monitoração por fabricantes no servidor");
                var customMonitorationRules = _printersDataCenterService.GetCustomMonitorationRules();
                this._logger.Write("Número de regras de monitoração por fabricantes:" + customMonitorationRules.DeviceRules.Count.ToString());

                this._logger.Write("Salvando regras de monitoração por fabricantes no banco de dados.");
                AdvancedSettings.MonitorationSettings.CustonRules = customMonitorationRules;               
            }
            catch (Exception exc)
            {
                var message = "Erro ao sincronizar regras de monitoração por fabricantes: " + exc;
                this._logger.Write(message);
                TraceHelper.WriteInEventVwr(message, EventLogEntryType.Error);
            }

            this._logger.Write("Fim da sincronia de regras de monitoração por fabricantes");

        }

        #endregion

        #region Printers Monitorados para MPS
        /// <summary>
        /// Uploads every stored printer that no discard rule matches. The false argument to
        /// GetAllPrintersDevices is passed as given.
        /// </summary>
        public void SynchronizeMonitoredPrintersWithMPS()
        {
            try
            {
                this._logger.Write("Início do processo de envio de impressoras monitoradas ao MPS");

                var filteredPrinters = new List<PrinterDevice>();

                this._logger.Write("Buscar impressoras no banco de dados");                
                var printers = PrinterDevice.GetAllPrintersDevices(false);
                this._logger.Write("Impressoras encontradas: " + printers.Count);

                var printerDiscardRules = DiscardRule.GetAll();
                this._logger.Write("Discard Rules: " + printerDiscardRules.Count);

                this._logger.Write("Filtrar impressoras cadastradas nas regras de descarte por número de série ou endereço de rede");
                foreach (var printer in printers)
                {
                    // Each printer is checked against the full rule list, so the cost grows with
                    // printers times rules.
                    if (!ShouldDiscardPrinter(printerDiscardRules, printer))
                        filteredPrinters.Add(printer);
                }

                this._logger.Write("Enviar impressoras para o DC. Count: " + filteredPrinters.Count);
                try
                {
                    // The first attempt passes false. Only a MAC-address validation exception
                    // triggers the retry, and if the retry also fails, the outer catch logs it as
                    // an error.
                    _printersDataCenterService.SendMonitoredPrinters(filteredPrinters, false);
                }
                catch (MPSPrintersMacAddressValidationException exc)
                {
                    this._logger.Write(exc.Message);
                    TraceHelper.WriteInEventVwr(exc.Message, EventLogEntryType.Warning);

                    this._logger.Write("Tentando novo envio somente de impressoras com MacAddress");
                    // The log line describes this retry as sending only printers that have a MAC
                    // address; the shown code only changes the flag to true.
                    _printersDataCenterService.SendMonitoredPrinters(filteredPrinters, true);
                }

                this._logger.Write("Fim do envio de impressoras monitoradas para o MPS");
            }
            catch (Exception exc)
            {
                var message = "Erro ao enviar impressoras monitoradas para o MPS: " + exc;
                this._logger.Write(message);
                TraceHelper.WriteInEventVwr(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// True when any rule matches the printer, either as a SerialNumber rule equal to its
        /// serial or as a NetworkAddress rule equal to its address. Both comparisons ignore case
        /// under the invariant culture, so a rule "ab12" discards a printer with serial "AB12".
        /// </summary>
        private Boolean ShouldDiscardPrinter(List<DiscardRule> printerDiscardRules, PrinterDevice printerDevice)
        {
            return printerDiscardRules.Exists(d => (d.DiscardRuleType == DiscardRuleType.SerialNumber && d.DiscardRuleValue.Equals(printerDevice.SerialNumber, StringComparison.InvariantCultureIgnoreCase))
                                                || (d.DiscardRuleType == DiscardRuleType.NetworkAddress && d.DiscardRuleValue.Equals(printerDevice.AddressName, StringComparison.InvariantCultureIgnoreCase)));
        }

        #endregion

        #region CRUD Base Impressoras

        /// <summary>
        /// Each bulk removal runs only for a non-empty list, so an empty list makes no database
        /// call of that kind.
        /// </summary>
        private void DeletePrintersFromDB(List<string> addressNamesToRemove, List<string> serialNumbersToRemove)
        {
            this._logger.Write("Início do processo de remoção de impressoras do banco de dados");

            if (addressNamesToRemove.Count > 0)
            {
                this._logger.Write("Removendo lista de impressoras por endereços de rede. Quantidade: " + addressNamesToRemove.Count);
                PrinterDevice.RemoveBulkByAddressName(addressNamesToRemove);
            }

            if (serialNumbersToRemove.Count > 0)
            {
                this._logger.Write("Removendo lista de impressoras por números de série. Quantidade: " + serialNumbersToRemove.Count);
                PrinterDevice.RemoveBulkBySerialNumber(serialNumbersToRemove);
            }

            this._logger.Write("Fim do processo de remoção de endereços do banco de dados");
        }        

        /// <summary>
        /// Inserts each given printer whose address is not already stored. The existing printers
        /// are loaded once, after deletion, so printers deleted just before count as absent and are
        /// saved again.
        /// </summary>
        private void InsertNewPrintersOnDB(List<PrinterDevice> printersToAdd)
        {
            this._logger.Write("Início do processo de inserção de endereços no banco de dados");

            if (printersToAdd.Count > 0)
            {
                this._logger.Write("Buscando impressoras no banco");
                var printers = PrinterDevice.GetAllPrintersDevices();

                this._logger.Write("Atualizando banco de dados");
                foreach (var printer in printersToAdd)
                {
                    // This address comparison is ordinal and case-sensitive, unlike the
                    // case-insensitive discard-rule checks. "Host1" and "host1" are treated as
                    // different printers here.
                    var find = printers.Find(p => p.AddressName.Equals(printer.AddressName));
                    if (find == null)
                    {
                        // New printers get the default SNMP entry before saving; printers whose
                        // address is already stored keep their current entry.
                        printer.SnmpEntry = Settings.DefaultSnmpEntry;
                        printer.Save();
                    }
                }
            }

            this._logger.Write("Fim do processo de inserção de endereços no banco de dados");
        }

        #endregion

        #region CRUD Base DiscardRules

        /// <summary>
        /// Splits the added and removed rules by type and hands each pair to its updater.
        /// Serial-number rules are processed before network-address rules.
        /// </summary>
        private void UpdateDiscardRulesOnDB(List<DiscardRule> discardRulesAdded, List<DiscardRule> discardRulesRemoved)
        {
            this._logger.Write("Início do processo de atualização das regras de descarte no banco de dados");

            //Adição de modelos na blacklist de seriais           
            var serialNumbersToAdd = discardRulesAdded.Where(d => d.DiscardRuleType == DiscardRuleType.SerialNumber).Select(d => d.DiscardRuleValue).ToList();

            //Remoção de modelos na blacklist de seriais            
            var serialNumbersToRemove = discardRulesRemoved.Where(d => d.DiscardRuleType == DiscardRuleType.SerialNumber).Select(d => d.DiscardRuleValue).ToList();

            //Faz a atualização das regras por número de série.
            UpdateSerialNumberDiscardRulesOnDB(serialNumbersToAdd, serialNumbersToRemove);


            //Adição de modelos na blacklist de endereços de rede
            var networkAdressesToAdd = discardRulesAdded.Where(d => d.DiscardRuleType == DiscardRuleType.NetworkAddress).Select(d => d.DiscardRuleValue).ToList();

            //Remoção de modelos na blacklist de endereços de rede
            var networkAdressesToRemove = discardRulesRemoved.Where(d => d.DiscardRuleType == DiscardRuleType.NetworkAddress).Select(d => d.DiscardRuleValue).ToList();

            //Faz a atualização das regras por endereço de rede.
            UpdateNetworkAddressDiscardRulesOnDB(networkAdressesToAdd, networkAdressesToRemove);


            this._logger.Write("Fim do processo de atualização da blacklist de seriais no banco de dados");
        }

        /// <summary>
        /// Removes the given addresses, then saves those added ones that were not already stored,
        /// compared case-insensitively. The stored list is read before removal, so an address
        /// stored earlier that appears in both lists is removed and not re-added.
        /// </summary>
        private void UpdateNetworkAddressDiscardRulesOnDB(List<string> networkAddressesToAdd, List<string> networkAddressesToRemove)
        {
            this._logger.Write("Início do processo de atualização das regras de descarte de endereços de rede no banco de dados");

            this._logger.Write("Buscando endereços de rede no banco de dados");
            var currentNetworkAdressesOnDB = DiscardRule.GetAllNetworkAddressDiscardRuleValues();
            this._logger.Write("Endereços de rede encontrados: " + currentNetworkAdressesOnDB.Count);

            var newNetworkAdressesToAdd = new List<string>();

            foreach (var networkAddress in networkAddressesToAdd)
            {
                // The check runs only against the database snapshot. Duplicates within
                // networkAddressesToAdd are all kept and passed to the save call.
                if (!currentNetworkAdressesOnDB.Exists(sn => sn.Equals(networkAddress, StringComparison.InvariantCultureIgnoreCase)))
                {
                    newNetworkAdressesToAdd.Add(networkAddress);
                }
            }

            this._logger.Write("Removendo lista de endereços de rede obsoletos do banco de dados");
            this._logger.Write("Endereços de rede para remover: " + networkAddressesToRemove.Count);
            if (networkAddressesToRemove.Count > 0)
            {
                DiscardRule.RemoveNetworkAddressDiscardRules(networkAddressesToRemove);
            }
            this._logger.Write("Inserindo novos endereços de rede no banco de dados");
            this._logger.Write("Endereços de rede para inserir: " + newNetworkAdressesToAdd.Count);
            if (newNetworkAdressesToAdd.Count > 0)
            {
                DiscardRule.SaveNetworkAddressDiscardRules(newNetworkAdressesToAdd);
            }
            this._logger.Write("Fim do processo de atualização das regras de descarte de endereços de rede no banco de dados");
        }

        /// <summary>
        /// Same steps as the network-address updater, applied to serial numbers. Example: stored
        /// {"S1"}, add {"s1","S2"}, remove {"S1"}. "s1" matches "S1" ignoring case and is skipped,
        /// "S1" is removed and only "S2" is saved, leaving {"S2"}.
        /// </summary>
        private void UpdateSerialNumberDiscardRulesOnDB(List<string> serialNumbersToAdd, List<string> serialNumbersToRemove)
        {
            this._logger.Write("Início do processo de atualização das regras de descarte de números de série no banco de dados");

            this._logger.Write("Buscando números de série no banco de dados");
            var currentSerialNumbersOnDB = DiscardRule.GetAllSerialNumberDiscardRuleValues();
            this._logger.Write("Números de série encontrados: " + currentSerialNumbersOnDB.Count);

            var newSerialNumbersToAdd = new List<string>();

            foreach (var serialNumber in serialNumbersToAdd)
            {
                if (!currentSerialNumbersOnDB.Exists(sn => sn.Equals(serialNumber, StringComparison.InvariantCultureIgnoreCase)))
                {
                    newSerialNumbersToAdd.Add(serialNumber);
                }
            }

            this._logger.Write("Removendo lista de números de série obsoletos do banco de dados");
            this._logger.Write("Números de série para remover: " + serialNumbersToRemove.Count);
            if (serialNumbersToRemove.Count > 0)
            {
                DiscardRule.RemoveSerialNumberDiscardRules(serialNumbersToRemove);
            }
            this._logger.Write("Inserindo novos números de série no banco de dados");
            this._logger.Write("Números de série para inserir: " + newSerialNumbersToAdd.Count);
            if (newSerialNumbersToAdd.Count > 0)
            {
                DiscardRule.SaveSerialNumberDiscardRules(newSerialNumbersToAdd);
            }
            this._logger.Write("Fim do processo de atualização das regras de descarte de números de série no banco de dados");
        }

        #endregion

        #endregion

    }
}
