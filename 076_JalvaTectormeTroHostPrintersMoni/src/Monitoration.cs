/*
 * Runs one monitoring pass for a single printer. DataInformation resolves the SNMP entry and reads
 * the device, and discard rules may end the pass early. If the read fails, the pass decides
 * whether to remove the printer or raise an offline event, then rethrows. On success it checks for
 * duplicates by serial or MAC, saves the device with a fresh LastComunication, and runs event
 * processing. When the minute intervals in MonitorationInterval have elapsed it reads counters and
 * supplies, then hands the device to ManagerNSL. Two fields carry state through all of this:
 * _dataInformation.PrinterDevice holds the freshly read values, while _printerDevice is the stored
 * record that readings and timestamps are written through.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Common.Metadata;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service
{
    /// <summary>
    /// Holds one printer's monitoring context, with RefreshPrinterDeviceProperties as its entry
    /// point. _printerDevice and _httpCredentials are reassigned during a pass, so a later pass on
    /// the same instance starts from the device object and credential order that the previous pass
    /// left behind.
    /// </summary>
    public class Monitoration
    {
        private PrinterDevice _printerDevice;
        private DataInformation _dataInformation;
        private MonitorationInterval _intervalMonitor;
        private Enterprise _enterprise;
        private TraceHelper _trace;
        /// <summary>
        /// Handed unchanged to both DeviceEventsManager constructors in UpdateEvents; nothing else
        /// in this class reads it.
        /// </summary>
        private Dictionary<string, int> _genericAlerts;
        /// <summary>
        /// Candidate SNMP entries given to DataInformation.LoadSnmpEntry at the start of each pass.
        /// </summary>
        private List<SnmpEntry> _snmpEntries;
        private List<DiscardRule> _printerDiscardRules;
        /// <summary>
        /// Candidate HTTP credentials tried one by one in LoadCountersAndSupplies; that method
        /// reorders this list in place on every counter or supply read.
        /// </summary>
        private List<HttpCredential> _httpCredentials;
        private PrinterCustomFeatures _printerCustomFeatures;
		  /// <summary>
		  /// Serial-less discard settings read only by ShouldDiscardPrinterWithoutSerial.
		  /// </summary>
		  private readonly DiscardMonitorationRules _discardMonitorationRules;

        public Monitoration(PrinterDevice printerDevice,
                            MonitorationInterval intervalMonior,
                            Enterprise enterprise,
                            Dictionary<string, int> genericAlerts,
                            List<SnmpEntry> snmpEntries,
                            List<DiscardRule> printerDiscardRules,
                            List<HttpCredential> httpCredentials,
                            PrinterCustomFeatures printerCustomFeatures,
				            DiscardMonitorationRules discardMonitorationRules)
        {
            // The trace is keyed by the device's AddressName, so printerDevice must be non-null.
            // The empty write marks the start of an instance in the log.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _trace.Write("");

            _enterprise = enterprise;
            _printerDevice = printerDevice;
            _intervalMonitor = intervalMonior;
            _genericAlerts = genericAlerts;
            _snmpEntries = snmpEntries;
            _printerDiscardRules = printerDiscardRules;
            _httpCredentials = httpCredentials;
            _printerCustomFeatures = printerCustomFeatures;
            _discardMonitorationRules = discardMonitorationRules;
        }

        /// <summary>
        /// The state argument is never read. Any exception from Execute is logged here and
        /// swallowed, so the caller never sees a failed pass, and the method always returns null.
        /// </summary>
        public Object RefreshPrinterDeviceProperties(Object state)
        {
            try
            {
                Execute();
            }
            catch(Exception ex)
            {
                _trace.Write("Falha ao executar monitoração: " + ex.ToString());
            }

            return null;
        }

        private bool ShouldDiscardPrinter(PrinterDevice printerDevice)
        {
            // Matching ignores case. A SerialNumber rule compares against the device serial and a
            // NetworkAddress rule against AddressName. For example, a NetworkAddress rule "PRN01"
            // discards a device whose AddressName is "prn01".
            return _printerDiscardRules.Exists(
                    d => ((d.DiscardRuleType == DiscardRuleType.SerialNumber && d.DiscardRuleValue.Equals(printerDevice.SerialNumber, StringComparison.InvariantCultureIgnoreCase)) ||
                        (d.DiscardRuleType == DiscardRuleType.NetworkAddress && d.DiscardRuleValue.Equals(printerDevice.AddressName, StringComparison.InvariantCultureIgnoreCase)))
                );
        }

        /// <summary>
        /// Decides whether a device with no usable serial is dropped, according to the single
        /// DiscardMonitorationRules object passed to the constructor.
        /// </summary>
        private bool ShouldDiscardPrinterWithoutSerial(PrinterDevice printerDevice)
        {
            // This rule only applies to devices whose serial is empty or whitespace. The Disabled type
            // never discards.
            if (_discardMonitorationRules.DiscardMonitorationRuleType == DiscardMonitorationRuleType.Disabled ||
                (!string.IsNullOrWhiteSpace(printerDevice.SerialNumber)))
            {
                return false;
            }

            // AllDevices drops every serial-less device, whatever its manufacturer or model.
            if (_discardMonitorationRules.DiscardMonitorationRuleType == DiscardMonitorationRuleType.AllDevices)
            {
                return true;
            }

            // ByManufacturer needs a printer rule whose ManufacturerName matches the device
            // (ignoring case) and that either has AllModels set or a matching ModelName. For
            // example, the rule {ManufacturerName "MakerA", AllModels false, ModelName "X1"} drops
            // a serial-less "makera"/"x1" but keeps "makera"/"X2".
            if (_discardMonitorationRules.DiscardMonitorationRuleType == DiscardMonitorationRuleType.ByManufacturer &&
                _discardMonitorationRules.DiscardMonitorationPrinterRules.Exists(d =>
                    string.Equals(d.ManufacturerName, printerDevice.Manufacturer,
                        StringComparison.InvariantCultureIgnoreCase) &&
                    (d.AllModels ||
                     string.Equals(d.ModelName, printerDevice.Model,
                         StringComparison.InvariantCultureIgnoreCase))
                ))
            {
                return true;
            }

            // Any other rule type, or ByManufacturer with no matching rule, keeps the device.
            return false;
        }

        /// <summary>
        /// Order matters. Read and discard checks come first, then duplicate handling and Save,
        /// then the Id reconciliation, and only then events and counters, so that readings are
        /// written against the record Save resolved.
        /// </summary>
        private void Execute()
        {
            _trace.Write("Iniciando monitoração.");

            // This try covers only SNMP resolution, the device read and the discard checks. A
            // failure in any of them leads to the offline and removal handling below and is then
            // rethrown.
            try
            {
                _trace.Write("Carregando SnmpEntry correta com base na lista do Banco de Dados");
                // _printerDevice is passed by ref, so this call can replace the object the field
                // refers to; everything after it uses the possibly replaced instance.
                DataInformation.LoadSnmpEntry(ref _printerDevice, _snmpEntries, MonitorationSettings.EnablePingTest);

                if (_printerDevice.SnmpEntry != null)
                {
                    _trace.Write("SnmpEntry carregada com sucesso: " + _printerDevice.SnmpEntry.Name);
                }

                // Both discard checks run on the freshly read device, so a serial the printer
                // reports right now counts even if the stored record lacks one.
                _dataInformation = new DataInformation(_printerDevice, _printerCustomFeatures, MonitorationSettings.EnablePingTest);
                if (ShouldDiscardPrinter(_dataInformation.PrinterDevice))
                {
                    _trace.Write($"Regra de descarte cadastrada para esta impressora. SerialNumber: {_dataInformation.PrinterDevice.SerialNumber}\tAddressName: {_dataInformation.PrinterDevice.AddressName}");
                    // Returning here skips saving, duplicate handling, events and counters for
                    // this pass, and LastComunication is not refreshed.
                    return;
                }

                if (ShouldDiscardPrinterWithoutSerial(_dataInformation.PrinterDevice))
                {
                    _trace.Write($"Efetuado descarte do equipamento {_dataInformation.PrinterDevice.Manufacturer} {_dataInformation.PrinterDevice.Model} de endereço {_dataInformation.PrinterDevice.AddressName} devido a regra de descarte de equipamentos sem serial.");
                    return;
                }
            }
            catch(Exception ex)
            {
                // The read did not complete, so the rules are checked against the stored device. A
                // discarded printer returns without rethrowing, so no failure is logged by the
                // caller.
                if (ShouldDiscardPrinter(_printerDevice))
                {
                    _trace.Write($"Regra de descarte cadastrada para esta impressora. SerialNumber: {_printerDevice.SerialNumber}\tAddressName: {_printerDevice.AddressName}");
                    return;
                }

                _trace.Write("Falha ao buscar informações do equipamento. ex: " + ex.Message);
                _trace.Write("Última comunicação do equipamento: " + _printerDevice.LastComunication.ToString("yyyy/MM/dd HH:mm:ss"));
                _trace.Write("Dias limites para remoção: " + MonitorationSettings.DaysLimitPrinterOffline.ToString());

                //teste para remoção de equipamentos que nunca comunicaram
                if (_printerDevice.LastComunication == DateTime.MinValue)
                {
                    // A printer that never communicated is aged from RegisteredDate. For example,
                    // with DaysLimitPrinterOffline 30 and registration 40 days ago, 40 > 30, so it
                    // is removed when EnableRemovalEquipment is on. If the limit has passed but
                    // removal is disabled, nothing is logged or done.
                    if (_printerDevice.RegisteredDate.AddDays(MonitorationSettings.DaysLimitPrinterOffline) < DateTime.Now)
                    {
                        if (MonitorationSettings.EnableRemovalEquipment)
                        {
                            _trace.Write("Impressora nunca comunicou, sendo removida fisicamente.");
                            _printerDevice.Remove(true);
                        }
                    }
                    else
                    {
                        _trace.Write("Não deve remover");
                    }
                }
                else
                {
                    //teste para remoção de equipamentos que comunicaram ao menos 1 vez
                    if (_printerDevice.LastComunication.AddDays(MonitorationSettings.DaysLimitPrinterOffline) < DateTime.Now)
                    {
                        // Here the age is measured from LastComunication. When event monitoring is
                        // on, DeviceEventsManager is told about the removal before Remove is
                        // called on the device.
                        if (MonitorationSettings.EnableRemovalEquipment)
                        {
                            _trace.Write("removendo impressora que já houve alguma comunicação.");

                            if (_intervalMonitor.EventsMonitorEnabled)
                            {
                                Events.DeviceEventsManager.RemovePrinterDevice(_printerDevice, true, _enterprise);
                            }
                            _printerDevice.Remove(true);
                        }
                    }
                    else
                    {
                        _trace.Write("Não deve remover");

                        if (_intervalMonitor.EventsMonitorEnabled && _printerDevice.LastComunication != DateTime.MinValue)
                        {
                            // The printer is still within the limit, so an offline event is raised
                            // instead of removing it.
                            Events.DeviceEventsManager.PrinterDeviceOffline(_printerDevice, _trace, _enterprise);
                        }
                    }
                }

                // Rethrowing ends the pass here, and RefreshPrinterDeviceProperties logs the
                // original exception.
                throw;
            }


            _trace.Write("Iniciando rotina de eliminação de duplicidade");

            // The duplicate lookup prefers the serial number and falls back to the MAC address. If
            // both are blank, PrinterDB stays null and this block is skipped.
            PrinterDevice PrinterDB = null;
            if (!String.IsNullOrWhiteSpace(_dataInformation.PrinterDevice.SerialNumber))
            {
                _trace.Write("Procurando repetição por serialNumber");
                PrinterDB = PrinterDevice.GetPrinterDeviceBySerialNumber(_dataInformation.PrinterDevice.SerialNumber);
            }
            else if (!String.IsNullOrWhiteSpace(_dataInformation.PrinterDevice.MacAddress))
            {
                _trace.Write("Procurando repetição por macAddress");
                PrinterDB = PrinterDevice.GetPrinterDeviceByMacAddress(_dataInformation.PrinterDevice.MacAddress);
            }

            if (PrinterDB != null)
            {
                _trace.Write("Impressora encontrada");

                _trace.Write("Impressora encontra está removida: " + PrinterDB.IsRemoved.ToString());
                _trace.Write("Endereço da impressora atual: " + _dataInformation.PrinterDevice.AddressName);
                _trace.Write("Endereço da impressora encontrada: " + PrinterDB.AddressName);

                if (IsIPAddress(_dataInformation.PrinterDevice.AddressName) == true && IsIPAddress(PrinterDB.AddressName) == false)
                {
                    return;
                }
                else if (IsIPAddress(_dataInformation.PrinterDevice.AddressName) == false && IsIPAddress(PrinterDB.AddressName) == true)
                {
                    //não deve remover pois no cadastro manual foi atribuído IP que não pode ser usado como nome
                    var printerDeviceToRemove = new PrinterDevice();
                    // Opposite case: the current address is a name and the match has an IP. A
                    // fresh object carrying the match's Id and address, with the default SNMP
                    // entry and HTTP credential, is saved. When both addresses are IPs, or both
                    // are names, nothing is done.
                    printerDeviceToRemove.Id = PrinterDB.Id;
                    printerDeviceToRemove.AddressName = PrinterDB.AddressName;
                    printerDeviceToRemove.SnmpEntry = SnmpEntry.GetDefault();
                    printerDeviceToRemove.HttpCredential = HttpCredential.GetDefault();
                    printerDeviceToRemove.Save();
                }
            }

            _trace.Write("Fim da rotina de eliminação de duplicidade");

            // Set before Save so the stored record shows this successful contact. The
            // offline-removal branch measures its day limit from this value on later failures.
            _dataInformation.PrinterDevice.LastComunication = DateTime.Now;

            _dataInformation.PrinterDevice.Save();

            // Save can leave _dataInformation.PrinterDevice with an Id other than the one this
            // instance started with. In that case _printerDevice is reloaded by the new Id so that
            // events, counters and NSL target that record.
            if(_printerDevice.Id != _dataInformation.PrinterDevice.Id)
            {
                _trace.Write("Chaves primárias não bateram, carregando novamente o objeto do banco.");
                _trace.Write("Anterior: " + _printerDevice.Id.ToString() + " - após método Save: " + _dataInformation.PrinterDevice.Id.ToString());
                _printerDevice = new PrinterDevice(_dataInformation.PrinterDevice.Id);

                if (_printerDevice.IsRemoved)
                {
                    _trace.Write("Impressora marcada como removida mas, foi adiciona manualmente em outro IP que estava offline.");
                    // A reloaded record flagged as removed is made active again and saved, since
                    // it has just communicated.
                    _printerDevice.IsRemoved = false;
                    _printerDevice.Save();
                }
            }

            //load é necessário caso exista impressora que este service não esteja hostiando
            //os dados da impressora é lazy load.
            _printerDevice.Load();



            _trace.Write("Monitoração de eventos ativa: " + _intervalMonitor.EventsMonitorEnabled.ToString());

            // Events are processed on every successful pass that gets this far, independent of the
            // counter and supply intervals.
            if (_intervalMonitor.EventsMonitorEnabled)
            {
                UpdateEvents();
            }



            if (_intervalMonitor.CountersSuppliesMonitorEnabled)
            {
                //buloes para verificar se deve rodar ou não a contagem.
                _trace.Write("Última exucução completa (contadores): " + _printerDevice.LastCounterRead.ToString("yyyy-MM-dd HH:mm:ss"));
                _trace.Write("Intervalo de execução completa: " + _intervalMonitor.IntervalCounters.ToString());
                _trace.Write("Última exucução de suprimentos: " + _printerDevice.LastSupplyRead.ToString("yyyy-MM-dd HH:mm:ss"));
                _trace.Write("Intervalo de execução de suprimentos: " + _intervalMonitor.IntervalSupplies.ToString());

                // Both intervals are in minutes, and the counter interval is checked first; a full
                // counter run also reads supplies. For example, with IntervalCounters 1440 and
                // IntervalSupplies 60, a last counter read 120 minutes ago and a last supply read
                // 90 minutes ago, only supplies run.
                if ((DateTime.Now - _printerDevice.LastCounterRead).TotalMinutes >= _intervalMonitor.IntervalCounters)
                {
                    _trace.Write("Executando monitoração de contadores e suprimentos.");
                    UpdateCountersSupplies();
                }
                else if ((DateTime.Now - _printerDevice.LastSupplyRead).TotalMinutes >= _intervalMonitor.IntervalSupplies)
                {
                    _trace.Write("Executando monitoração de somente suprimentos.");
                    // forceInsert is false, so unchanged supplies write nothing and leave empty
                    // history for NSL.
                    UpdateSupplies(false);
                    //ADICIONADO PARA RESOLVER BUG 5072
                    if (_printerDevice.CountersGroupsReadingsList != null)
                    {
                        // Clearing any counter reading kept on the object from an earlier full
                        // pass leaves only this pass's supply data on the device handed to
                        // ManagerNSL below.
                        _printerDevice.CountersGroupsReadingsList.Clear();
                    }
                }
                else
                {
                    _trace.Write("Não executando monitoração, intervalos não atingidos.");
                }

                // NSL generation runs whenever counter and supply monitoring is enabled, even when
                // neither interval was reached. With an enterprise that also sends to the default
                // enterprise, ManagerNSL runs twice: once per target.
                try
                {
                    if (_enterprise != null)
                    {
                        _trace.Write("enterprise: true");
                        ManagerNSL managerNSL = new ManagerNSL(_printerDevice, _enterprise);
                        managerNSL.GenerateNSL();
                    }

                    if (_enterprise == null || (_enterprise != null && _enterprise.SendDataToDefaultEnterprise))
                    {
                        _trace.Write("enterprise: false");
                        ManagerNSL managerNSL = new ManagerNSL(_printerDevice);
                        managerNSL.GenerateNSL();
                    }
                }
                catch(Exception ex)
                {
                    // Backdating the read timestamps by two days makes the next pass's interval
                    // checks succeed, as long as the intervals are under 2880 minutes, so the
                    // reading is repeated. With counters present, both timestamps are reset; with
                    // only supplies, only the supply timestamp is.
                    if(_printerDevice.CountersList.Count > 0)
                    {
                        _printerDevice.LastCounterRead = DateTime.Now.AddDays(-2);
                        _printerDevice.UpdateLastCounterRead();
                        _printerDevice.LastSupplyRead = DateTime.Now.AddDays(-2);
                        _printerDevice.UpdateLastSupplyRead();
                    }
                    else if (_printerDevice.SuppliesList.Count > 0)
                    {
                        _printerDevice.LastSupplyRead = DateTime.Now.AddDays(-2);
                        _printerDevice.UpdateLastSupplyRead();
                    }
                    
                    // Rethrown so RefreshPrinterDeviceProperties logs it. The completion trace
                    // lines below are not written on this path.
                    throw ex;
                }
            }
            else
            {
                _trace.Write("Monitoração de Contadores e Suprimentos desabilitada");
            }

            _trace.Write("Monitoração concluída.");
            _trace.Write("");
        }


        /// <summary>
        /// Uses the same enterprise split as NSL generation. An enterprise-scoped manager runs when
        /// an enterprise exists, and a default manager runs when there is none or when
        /// SendDataToDefaultEnterprise is set, so both may run.
        /// </summary>
        private void UpdateEvents()
        {
            _trace.Write("Iniciando: UpdateEvents()");

            if (this._enterprise != null)
            {
                var eventsManager = new JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events.DeviceEventsManager(_printerDevice, _enterprise, _genericAlerts);
                eventsManager.Execute();
            }

            if (_enterprise == null || (_enterprise != null && _enterprise.SendDataToDefaultEnterprise))
            {
                JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events.DeviceEventsManager eventsManager = new JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events.DeviceEventsManager(_printerDevice, _genericAlerts);
                eventsManager.Execute();
                _trace.Write("");
            }

            _trace.Write("Finalizado: UpdateEvents()");
            _trace.Write("");

        }

        /// <summary>
        /// Reads supplies and stores them as a SupplyReading. A full counter run passes forceInsert
        /// true to store unconditionally; a supplies-only run passes false and stores only when
        /// something changed.
        /// </summary>
        private void UpdateSupplies(bool forceInsert)
        {
            _trace.Write("Carregando lista de suprimentos e contadores da impressora");
            // Picks the HTTP credential and leaves fresh CountersList and SuppliesList on
            // _dataInformation.PrinterDevice; everything below reads those lists.
            LoadCountersAndSupplies();

            if (_dataInformation.PrinterDevice.CountersList.Count == 0)
            {
                _trace.Write("Impressora sem contadores, levantando exceção...");
                // A device with no counters aborts the whole pass, including supplies-only runs.
                // This throw happens outside Execute's NSL try, so the timestamps are not
                // backdated, and LastSupplyRead stays old, so the next pass retries.
                throw new Exception("Impressoras sem contadores, leitura cancelada.");
            }

            // The production counter's totals are stamped on the reading, so each supply history
            // entry carries the page counts at read time.
            Counter counterProduction = Counter.GetProductionCounter(_dataInformation.PrinterDevice.CountersList);
            _trace.Write("Contador de produção (Total - Mono - Color): " + counterProduction.Total.ToString() + " - " + counterProduction.Mono.ToString() + " - " + counterProduction.Color.ToString());

            // The reading is tied to _printerDevice.Id, which after the reload in Execute is the
            // Id that Save resolved.
            SupplyReading supplyReadingCurrent = new SupplyReading()
                                                {
                                                    CounterColor = counterProduction.Color,
                                                    CounterTotal = counterProduction.Total,
                                                    DateTimeRead = DateTime.Now,
                                                    SuppliesHistorics = new List<SupplyHistoric>(),
                                                    PrinterDeviceID = _printerDevice.Id
                                                };

            _trace.Write("Total de suprimentos: " + _dataInformation.PrinterDevice.SuppliesList.Count.ToString());
            _trace.Write("Suprimento: MaxCapacity - ClientControlID - ColorantIndex - Description - PartNumber - SerialNumber - StatusRemain - Type");
            foreach (Supply supply in _dataInformation.PrinterDevice.SuppliesList)
            {
                SupplyHistoric supplyHistoric = new SupplyHistoric();
                supplyHistoric.Capacity = supply.MaxCapacity;
                supplyHistoric.ClientControlID = supply.ClientControlID;
                supplyHistoric.ColorValue = supply.ColorantValue;
                supplyHistoric.Description = supply.Description;
                supplyHistoric.PartNumber = supply.PartNumber;
                supplyHistoric.SerialNumber = supply.SerialNumber;
                supplyHistoric.StatusRemain = supply.StatusRemain;
                // The supply type is stored as its enum's integer value.
                supplyHistoric.SupplyTypeID = ((int)supply.Type);
                
                supplyReadingCurrent.SuppliesHistorics.Add(supplyHistoric);

                //carrega log mostrando conteúdo dos suprimentos.
                _trace.Write("Suprimento: " + supply.MaxCapacity.ToString() + " - " + supply.ClientControlID + " - " + supply.ColorantIndex.ToString() + " - " + supply.Description + " - " + supply.PartNumber + " - " + supply.SerialNumber + " - " + supply.StatusRemain.ToString() + " - " + supply.Type.ToString());
            }

            // The stored previous reading is the comparison base; an empty SupplyReading is used
            // when none exists.
            _printerDevice.SuppliesReading = SupplyReading.GetSuppliesReading(_printerDevice) ?? new SupplyReading();

            if (forceInsert)
            {
                _trace.Write("Atualização forçada de suprimentos iniciada...");
                _printerDevice.SuppliesReading.Update(supplyReadingCurrent);
                _trace.Write("Atualização forçada de suprimentos concluida.");
            }
            else
            {
                _trace.Write("Verificar se tem alteração para atualização de suprimentos.");

                if (_printerDevice.SuppliesReading.AreThereDifs(supplyReadingCurrent))
                {
                    _trace.Write("Existem diferenças, executar atualização.");
                    _printerDevice.SuppliesReading.Update(supplyReadingCurrent);
                    _trace.Write("Atualização concluída.");
                }
                else
                {
                    _trace.Write("Não existem diferenças, não fazer nada, nem gerar NSL.");
                    // With no differences, the history is emptied so the device handed to NSL
                    // carries no supply entries for this pass.
                    _printerDevice.SuppliesReading.SuppliesHistorics = new List<SupplyHistoric>(); //limpando para não ser gerada NSL errada.
                }
                            
            }
                      
            // The timestamp is set on both objects, but only _printerDevice's is persisted. It is
            // updated even when nothing changed, so the supplies interval restarts either way.
            _dataInformation.PrinterDevice.LastSupplyRead = DateTime.Now;
            _printerDevice.LastSupplyRead = DateTime.Now;
            _printerDevice.UpdateLastSupplyRead();

            _trace.Write("Finalizado processo de leitura de suprimentos.");
            _trace.Write("");

                   
        }

        /// <summary>
        /// Reads counters and supplies first with the device's current credential, then with each
        /// configured credential. It keeps the one that returns the most data, then reads once more
        /// with the winner so the lists reflect that credential alone.
        /// </summary>
        private void LoadCountersAndSupplies()
        {
            if (_dataInformation.PrinterDevice.HttpCredential != null)
            {
                _trace.Write("HttpCredential encontrada, ordenar por ID");
                // Sorting descending on a boolean puts the credential whose Id equals the device's
                // current one first (true sorts after false). The reordered list replaces the
                // field for later passes.
                _httpCredentials = _httpCredentials.OrderByDescending(httpCred => httpCred.Id == _dataInformation.PrinterDevice.HttpCredential.Id).ToList();
            }

            _trace.Write("Atribuir Best Match HttpCredential");

            HttpCredential _bestMatch = HttpCredential.Clone(_dataInformation.PrinterDevice.HttpCredential); //ir o primeiro da lista
            if (_dataInformation.PrinterDevice.HttpCredential != null)
            {
                _trace.Write("HttpCredential - Name: " + _dataInformation.PrinterDevice.HttpCredential.Name + " / UserName: " + _dataInformation.PrinterDevice.HttpCredential.UserName);
            }


            int _counterTotalCounters = 0;
            int _counterTotalSupplies = 0;
            try
            {
                _trace.Write("Testando com HttCredential padrão ");
                // Baseline counts from the current credential. If this read throws, both baselines
                // stay 0.
                _dataInformation.LoadCountersAndSupplies();
                _counterTotalCounters = _dataInformation.PrinterDevice.CountersList.Count;
                _counterTotalSupplies = _dataInformation.PrinterDevice.SuppliesList.Count;
                _trace.Write("httpCredential padrão, Counters: " + _counterTotalCounters.ToString() + ", Supplies: " + _counterTotalSupplies.ToString());
            }
            catch(Exception ex)
            {
                _trace.Write("Erro ao atribuir http credential padrão : " + ex.ToString());
            }

            _trace.Write("Verificar outras HttpCredential,  quantidade =" + _httpCredentials.Count.ToString());


            foreach (var httpCred in _httpCredentials)
            {
                try
                {
                    // The lists are reset so the counts below reflect only this candidate's read.
                    _dataInformation.PrinterDevice.CountersList = new List<Counter>();
                    _dataInformation.PrinterDevice.SuppliesList = new List<JalvaTec.tormeTro.Host.Business.Supplies.Supply>();
                    _trace.Write("Verificando httpCredential: " + httpCred.Name);

                    if(_dataInformation.PrinterDevice.HttpCredential != null)
                    {
                        _trace.Write("HttpCredential - Name: " + httpCred.Name + " / UserName: " + httpCred.UserName);
                    }

                    // Both objects point at the candidate, because DataInformation reads through
                    // _dataInformation.PrinterDevice's credential.
                    _printerDevice.HttpCredential = httpCred;
                    _dataInformation.PrinterDevice.HttpCredential = httpCred;

                    
                    
                    _dataInformation.LoadCountersAndSupplies();

                    _trace.Write("Counters: " + _dataInformation.PrinterDevice.CountersList.Count.ToString());
                    _trace.Write("Supplies: " + _dataInformation.PrinterDevice.SuppliesList.Count.ToString());


                    // A candidate wins only if it returns at least one counter and one supply, and
                    // no fewer of either than the best so far; on a tie the later candidate wins.
                    // For example, with baseline 5 counters and 3 supplies, a candidate with 5/3
                    // wins, but one with 6/2 loses because supplies dropped.
                    if (_dataInformation.PrinterDevice.CountersList.Count > 0 && _dataInformation.PrinterDevice.CountersList.Count >= _counterTotalCounters &&
                        _dataInformation.PrinterDevice.SuppliesList.Count > 0  && _dataInformation.PrinterDevice.SuppliesList.Count >= _counterTotalSupplies)
                    {
                        _counterTotalCounters = _dataInformation.PrinterDevice.CountersList.Count;
                        _counterTotalSupplies = _dataInformation.PrinterDevice.SuppliesList.Count;
                        _bestMatch = HttpCredential.Clone(httpCred);
                        _trace.Write("httpCredential adicionada " + httpCred.Name+ ", Counters: " + _counterTotalCounters.ToString() + ", Supplies: " + _counterTotalSupplies.ToString());
                    }
                    
                }
                catch(Exception ex)
                {
                    _trace.Write("Erro ao atribuir http credential : " + ex.ToString());
                }
                
            }
            // If no credential was ever chosen, a blank credential with the configured monitoring
            // HTTP port is used.
            if(_bestMatch != null)
            {
                _trace.Write("BestMatch is not null");
                _printerDevice.HttpCredential = _bestMatch;
                _trace.Write("Best Match HttpCredential: " + _printerDevice.HttpCredential.Name);
                _dataInformation.PrinterDevice.HttpCredential = _bestMatch;
            }
            else
            {
                _trace.Write("BestMatch is null");
                _printerDevice.HttpCredential = new HttpCredential() { Port = MonitorationSettings.MonitorHttpPort };
                _dataInformation.PrinterDevice.HttpCredential = new HttpCredential() { Port = MonitorationSettings.MonitorHttpPort };
                
            }


            try
            {
                // The lists are emptied so the final read starts from nothing, whichever candidate
                // filled them last.
                if (_dataInformation.PrinterDevice.CountersList != null)
                {
                    _trace.Write("quantidade de contadores antes: " + _dataInformation.PrinterDevice.CountersList.Count.ToString());
                    _dataInformation.PrinterDevice.CountersList.Clear();

                }

                if(_dataInformation.PrinterDevice.SuppliesList != null)
                { 
                    _trace.Write("quantidade de suprimentos antes: " + _dataInformation.PrinterDevice.SuppliesList.Count.ToString());
                    _dataInformation.PrinterDevice.SuppliesList.Clear();
                }


            }
            catch (Exception ex)
            {
                _trace.Write("Erro ao limpar lista de contares e suprimentos: " + ex.Message);
            }

            _trace.Write("Carregar contadores e suprimentos");
            // The final read with the chosen credential produces the lists that UpdateSupplies and
            // UpdateCountersSupplies consume.
            _dataInformation.LoadCountersAndSupplies();

            if (_dataInformation.PrinterDevice.HttpCredential != null)
            {
                _trace.Write("HttpCredential - Name: " + _dataInformation.PrinterDevice.HttpCredential.Name + " / UserName: " + _dataInformation.PrinterDevice.HttpCredential.UserName);
            }

            _trace.Write("quantidade de contadores Depois: " + _dataInformation.PrinterDevice.CountersList.Count.ToString());
            _trace.Write("quantidade de suprimentos Depois: " + _dataInformation.PrinterDevice.SuppliesList.Count.ToString());



        }
        /// <summary>
        /// Runs supplies with forceInsert first; if that throws, no counter reading is stored for
        /// this pass.
        /// </summary>
        private void UpdateCountersSupplies()
        {
            //A impressao de contador só ocorrerá se os contadores e suprimentos forem lido com sucesso.
            UpdateSupplies(true);
  

            _trace.Write("Iniciando atualização de contadores:");

            CountersGroupReading _countersGroupReadingCurrent = new CountersGroupReading();
            // The reading references the same list object as the device, not a copy.
            _countersGroupReadingCurrent.CountersList = _dataInformation.PrinterDevice.CountersList;
            _countersGroupReadingCurrent.DateTimeRead = _printerDevice.LastSupplyRead; //Utilizado a hora que o suprimento foi lido para que o NSL sejá gerado certo..
            _countersGroupReadingCurrent.PrinterDeviceID = _dataInformation.PrinterDevice.Id;

            _trace.Write("Total de contadores: " + _dataInformation.PrinterDevice.CountersList.Count.ToString());
            _trace.Write("Contador: Total - Mono - Color");
            foreach (Counter counter in _dataInformation.PrinterDevice.CountersList)
            {   
                //carrega log mostrando conteúdo dos contadores.
                _trace.Write(counter.Type.ToString() + ": " + counter.Total.ToString() + " - " + counter.Mono.ToString() + " - " + counter.Color.ToString());
            }
            // The stored counters reading is the base. With none stored, the current one is
            // inserted; otherwise the stored one loads its counters and is updated from the
            // current reading.
            CountersGroupReading _countersGroupReadingDB = CountersGroupReading.Retrieve(_printerDevice);

            if (_countersGroupReadingDB == null)
            {
                _countersGroupReadingCurrent.Insert();
            }
            else
            {
                _countersGroupReadingDB.LoadCountersList();
                _countersGroupReadingDB.Update(_countersGroupReadingCurrent);
            }

            // The device carries only this pass's counter reading, ready for NSL generation in
            // Execute.
            _printerDevice.CountersGroupsReadingsList = new List<CountersGroupReading>();
            _printerDevice.CountersGroupsReadingsList.Add(_countersGroupReadingCurrent);

            // Persisting LastCounterRead restarts the counter interval that Execute checks on the
            // next pass.
            _dataInformation.PrinterDevice.LastCounterRead = DateTime.Now;
            _printerDevice.LastCounterRead = DateTime.Now;
            _printerDevice.UpdateLastCounterRead();

            _trace.Write("Atualização de contadores concluída.");
            _trace.Write("");
        }

        private bool IsIPAddress(string addressName)
        {
            try
            {
                string[] campos = addressName.Split(('.'));
                if (campos.Length == 4)
                {
                    for (int i = 0; i < 4; i++)
                    { Byte ipByte = Convert.ToByte(campos[i]); }
                    return true;
                }
                else { return false; }
            }
            catch
            {
                return false;
            }
            
        }
    }

    /// <summary>
    /// Per-pass monitoring switches and minute intervals that Execute compares against elapsed
    /// time. Defaults are false and 0, and an interval of 0 passes the elapsed-minutes check on
    /// every pass.
    /// </summary>
    public class MonitorationInterval
    {
        private int _intervalSupplies;
        private int _intervalCounters;
        private int _intervalEvents;

        private bool _eventsMonitorEnabled;

        public bool EventsMonitorEnabled
        {
            get { return _eventsMonitorEnabled; }
            set { _eventsMonitorEnabled = value; }
        }

        public int IntervalSupplies
        {
            get{return _intervalSupplies;}
            set{_intervalSupplies = value;}
        }

        public int IntervalCounters
        {
            get{return _intervalCounters;}
            set{_intervalCounters = value;}
        }

        public int IntervalEvents
        {
            get{return _intervalEvents;}
            set{_intervalEvents = value;}
        }

        public MonitorationInterval()
	    {
	    }
	    
	    /// <summary>
	    /// Gates the whole counter, supply and NSL block in Execute.
	    /// </summary>
	    public bool CountersSuppliesMonitorEnabled { get; set; }
    }
    
}
