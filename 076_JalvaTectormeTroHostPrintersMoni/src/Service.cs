/*
 * Hosts the printer monitoring work as a service driven by System.Threading timers created in
 * OnStart: a monitoring pass, scheduled discovery and imports, queued file sends, historic-file
 * generation and agent SDK setup. Apart from the agent SDK timer, each callback first stops its
 * own timer, runs its work, then re-arms it as a one-shot, so a long pass is not re-entered by its
 * timer and each delay counts from the end of the previous pass. A monitoring pass reloads
 * settings into fields, decides from the configured intervals whether to run, and queues one
 * Monitoration per printer on a SmartThreadPool, waiting for all of them. Contract data is loaded
 * on the first pass and then read by both the monitoring and the historic passes.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ServiceProcess;
using Amib.Threading;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.WizardsImporter;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events;
using BA = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service
{
    public class Service : ServiceBase
    {

        #region Fields

        private System.Threading.Timer _timerRefreshPrintersDevicesList;
        private System.Threading.Timer _timerGenerateEventsHistorics;
        private System.Threading.Timer _timerAgentSdkSetup;
        private System.Threading.Timer _timerSchedules;
        private System.Threading.Timer _timerSendFiles;

        /// <summary>
        /// Per-printer timeout in seconds, turned into the work item's Timeout by multiplying by
        /// 1000; reloaded on every pass by LoadSettings.
        /// </summary>
        private double _printerMonitorationTimeOut;
        /// <summary>
        /// Minutes between complete monitorations. LoadSettings tests it against
        /// _lastMonirotationTime before reloading it, so each test uses the value read on the
        /// previous pass.
        /// </summary>
        private int _intervalCounters;
        /// <summary>
        /// Seconds between monitoring passes; the 30 stays in use until LoadSettings first
        /// succeeds, for example when the first load throws.
        /// </summary>
        private int _intervalEvents = 30;
        private bool _eventsMonitorEnabled;

        TraceHelper _trace = null;

        /// <summary>
        /// Created on the first monitoring pass; if that creation or its LoadFile throws,
        /// _enablePrintersByContract stays false and the contract lookups are not reached.
        /// </summary>
        ContractManager.Business.Manager _contractManager;
        bool _sendDataToDefaultEnterprise;
        bool _enablePrintersByContract;
        /// <summary>
        /// Copied onto each printer's HttpCredential before it is queued.
        /// </summary>
        int _monitorHttpPort;
        /// <summary>
        /// True until the first pass's setup ends; while it is true the interval check is skipped
        /// and the pass runs regardless.
        /// </summary>
        bool _isFirstTime = true;
        /// <summary>
        /// Copied onto each printer's SnmpEntry before it is queued.
        /// </summary>
        int _snmpV3WaitInterval;
        private Dictionary<string, int> _genericAlerts;

        /// <summary>
        /// MinValue so that the first LoadSettings always finds the complete-monitoration interval
        /// reached.
        /// </summary>
        private DateTime _lastMonirotationTime;
        // None yet: the first pass after the start sends the queued files.
        private DateTime _lastSendTime = DateTime.MinValue;
        private List<SnmpEntry> _snmpEntries;
        private List<DiscardRule> _printerDiscardRules;
        private List<HttpCredential> _httpCredentials;
        private PrinterCustomFeatures _printerCustomFeatures;
        private BA.DiscardMonitorationRules _discardMonitorationRules;
        private BA.CustonMonitorationRules _custonMonitorationRules;
        private bool _countersSuppliesMonitorEnabled;
        private global::tormeTro.Host.Antares.Application.Interfaces.IAgentsSdkManager _agentsSdkManager;
        /// <summary>
        /// Started in OnStart and stopped in OnStop.
        /// </summary>
        private readonly JalvaTec.tormeTro.Host.Business.Integrations.IntegrationsRunner _integrationsRunner = new JalvaTec.tormeTro.Host.Business.Integrations.IntegrationsRunner();

        #endregion

        /// <summary>
        /// InitializeComponent runs first so ServiceName is set before OnStart may log it; _logger
        /// is readonly, so the constructor is where it can be assigned.
        /// </summary>
        public Service()
        {
            InitializeComponent();
            _trace = new TraceHelper("PrintersMonitor.Service");
            _isFirstTime = true;
            _lastMonirotationTime = DateTime.MinValue;
            _logger = Logger.GetLogger(LogType.FileLog);

        }

        /// <summary>
        /// Starts the service in this process as the service manager would. Not an overload of
        /// OnStart: mono-service looks OnStart up by its name alone.
        /// </summary>
        public void Start()
        {
            OnStart(null);
        }

        /// <summary>
        /// The agent SDK and integrations start inside their own try, so a failure there is only
        /// logged and the monitoring timers are still created. Each timer first fires 10 or 20
        /// seconds after start.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                _agentsSdkManager = new global::tormeTro.Host.Antares.Application.Agents.AgentsSdkManager(null);
                // Setup runs 10 seconds after start and then every 12 hours; its callback does not
                // pause this timer as the others do.
                this._timerAgentSdkSetup = new Timer(new TimerCallback(AntaresAgentSdkSetup), new object(), TimeSpan.FromSeconds(10), TimeSpan.FromHours(12));
                _integrationsRunner.Start();
            }
            catch (Exception ex)
            {
                _logger.Info(string.Format("{0}: {1}", ServiceName, ex));
            }
            try
            {
                // The one-minute period matters only until the first callback, which replaces it
                // with one-shots _intervalEvents seconds apart.
                this._timerRefreshPrintersDevicesList = new Timer(new TimerCallback(ExecuteMonitoration), new object(), TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(1)); 
                // The scheduled work is looked at several times a minute, as the printer search's
                // schedule is checked, and the send every NplNslSendInterval minutes, apart so a
                // slow send holds up no search; both re-arm as one-shots too.
                this._timerSchedules = new Timer(new TimerCallback(ExecuteSchedules), null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(20));
                this._timerSendFiles = new Timer(new TimerCallback(SendFiles), null, TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(1));
                // The period is GenerateNPAHistoricInterval hours; a throw while reading or
                // applying it, or while creating any timer above, lands in the catch below.
                this._timerGenerateEventsHistorics = new Timer(new TimerCallback(GenerateEventsHistorics), null, TimeSpan.FromSeconds(20), TimeSpan.FromHours(JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.GenerateNPAHistoricInterval));
            }
            catch (Exception ex)
            {
                _trace.Write("Erro ao atribuir tempo de geração de histórico no serviço principal: " + ex.ToString());
                TraceHelper.WriteInEventVwr("Erro ao atribuir tempo de geração de histórico no serviço principal: " + ex.ToString(), EventLogEntryType.Error);

                // timer configurado para 4 horas como fallback
                this._timerGenerateEventsHistorics = new Timer(new TimerCallback(GenerateEventsHistorics), null, TimeSpan.FromSeconds(20), TimeSpan.FromHours(4));
            }
        }

        /// <summary>
        /// The null checks cover a start whose timer creation threw part-way. A callback still
        /// running when its timer is disposed fails at its re-arm with ObjectDisposedException,
        /// which each callback lets pass without re-arming.
        /// </summary>
        protected override void OnStop()
        {
            // Clean
            _integrationsRunner.Stop();
            if (this._timerRefreshPrintersDevicesList != null)
            {
                _timerRefreshPrintersDevicesList.Dispose();
            }

            if (this._timerGenerateEventsHistorics != null)
            {
                _timerGenerateEventsHistorics.Dispose();
            }

            if (this._timerSchedules != null)
            {
                _timerSchedules.Dispose();
            }

            if (this._timerSendFiles != null)
            {
                _timerSendFiles.Dispose();
            }
        }

        /// <summary>
        /// A failed setup is logged and the next attempt is pushed to 12 hours after the failure.
        /// </summary>
        private void AntaresAgentSdkSetup(object context)
        {
            try
            {
                _agentsSdkManager.Setup();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteInEventVwr(ex.Message, EventLogEntryType.Error);
                this._timerAgentSdkSetup.Change(TimeSpan.FromHours(12), TimeSpan.FromHours(12));
            }
        }

        /// <summary>
        /// On a Local server nothing is written, but the timer is still re-armed, so the server
        /// type is checked again on the next pass.
        /// </summary>
        private void GenerateEventsHistorics(object context)
        {
            // Stopped at once so the constructor's period cannot start a second pass while this
            // one writes.
            this._timerGenerateEventsHistorics.Change(-1, -1);

            try
            {

                if (Settings.ServerType != ServerSettings.ServerType.Local)
                {

                    try
                    {
                        EventsHistoricManager historicManager = new EventsHistoricManager();

                        // _enablePrintersByContract is set by the first monitoring pass; until
                        // that pass has done its setup it is false and no contract manager is
                        // passed.
                        if (_enablePrintersByContract)
                        {
                            historicManager.ControlWriteHistoricFile(_contractManager);
                        }
                        else
                        {
                            historicManager.ControlWriteHistoricFile(null);
                        }
                    }
                    catch (Exception ex)
                    {
                        this._trace.Write("Erro durante o processo de geração de historico de eventos: " + ex);
                        TraceHelper.WriteInEventVwr("Erro durante o processo de geração de historico de eventos: " + ex, EventLogEntryType.Error);
                    }
                }
                else
                {
                    _trace.Write("Não são gerados arquivos NPA de histórico quando o servidor está configurado como LOCAL");
                }

                // A zero period makes this a one-shot: with a setting of 6 the next pass fires 6
                // hours after this one ends.
                this._timerGenerateEventsHistorics.Change(TimeSpan.FromHours(JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.GenerateNPAHistoricInterval), TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                _trace.Write("Erro durante o processo de geração de historico de eventos: " + ex);
                TraceHelper.WriteInEventVwr("Erro durante o processo de geração de historico de eventos: " + ex, EventLogEntryType.Error);

                // When even the configured delay cannot be applied, or anything else here fails,
                // retry in 4 hours, unless OnStop disposed the timer.
                if (!(ex is ObjectDisposedException))
                    this._timerGenerateEventsHistorics.Change(TimeSpan.FromHours(4), TimeSpan.FromSeconds(0));
            }
        }

        /// <summary>
        /// Failures of the pass are only traced, so the re-arm below is always attempted.
        /// </summary>
        private void ExecuteMonitoration(object context)
        {
            // Stopped at once so the constructor's one-minute period cannot start a second pass
            // during a long one.
            this._timerRefreshPrintersDevicesList.Change(-1, -1);
            try
            {
                this.Monitorarion(false);
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao iniciar serviço de monitoria: " + ex.Message);
            }
            try
            {
                // _intervalEvents was just refreshed by LoadSettings inside the pass, so a changed
                // setting applies to this delay; with 30, the next pass starts 30 seconds after
                // this one ends.
                this._timerRefreshPrintersDevicesList.Change(TimeSpan.FromSeconds(this._intervalEvents), TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                // An interval that cannot be applied falls back to the default 30 seconds; a timer
                // disposed by OnStop stays stopped.
                _trace.Write("Falha ao reagendar serviço de monitoria: " + ex.Message);
                if (!(ex is ObjectDisposedException))
                    this._timerRefreshPrintersDevicesList.Change(TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(0));
            }
        }

        /// <summary>
        /// ExecuteScheduledWork catches its own exceptions, so the 20-second re-arm is reached
        /// after every pass.
        /// </summary>
        private void ExecuteSchedules(object context)
        {
            this._timerSchedules.Change(-1, -1);
            this.ExecuteScheduledWork();
            try
            {
                this._timerSchedules.Change(TimeSpan.FromSeconds(20), TimeSpan.FromSeconds(0));
            }
            catch (ObjectDisposedException)
            {
                // OnStop disposed the timer while this pass ran.
            }
        }

        /// <summary>
        /// SendQueuedFiles decides whether a send is due, so a due send starts at the first check
        /// at or after its time, up to NplNslSendInterval minutes late.
        /// </summary>
        private void SendFiles(object context)
        {
            this._timerSendFiles.Change(-1, -1);
            this.SendQueuedFiles();
            try
            {
                this._timerSendFiles.Change(TimeSpan.FromMinutes(BA.SendFileSettings.NplNslSendInterval), TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                // An interval that cannot be read or applied falls back to the default minute.
                _trace.Write("Falha ao ler o intervalo de verificação de envio: " + ex);
                if (!(ex is ObjectDisposedException))
                    this._timerSendFiles.Change(TimeSpan.FromMinutes(1), TimeSpan.FromSeconds(0));
            }
        }

        /// <summary>
        /// One pass of the host's scheduled work: the printer search at its scheduled times, the
        /// found printers stored as the administration's search stores them, and the imports whose
        /// schedules are due, their files then sent as the wizards send them.
        /// </summary>
        public void ExecuteScheduledWork()
        {
            try
            {
                // DiscoveryPrintersLastExecution is stamped before the search runs, so it is
                // recorded even when discovery throws.
                if (HostMonitorationSchedule.CheckSearchSchedule())
                {
                    Settings.DiscoveryPrintersLastExecution = DateTime.Now;
                    // The same SNMP list feeds both the read-only communities given to discovery
                    // and the save of every device the search reports.
                    List<SnmpEntry> snmpEntries = SnmpEntry.GetAllSnmpCommunities();
                    ManagerDiscoveryPrinters discovery = new ManagerDiscoveryPrinters(ManagerDiscoveryPrinters.GetOnlyReadCommunities(snmpEntries));
                    discovery.FoundPrinterDeviceEvent += printerDevice => ManagerDiscoveryPrinters.SaveFoundPrinterDevice(printerDevice, snmpEntries);
                    discovery.Execute();
                }

                List<IProcess> imports = ScheduleProcess.GetWizardsToExecute();
                foreach (IProcess import in imports)
                {
                    // Each import has its own try, so one failure does not stop the rest, and
                    // SaveLastExecutedScheduling is reached only after Execute returns.
                    try
                    {
                        import.Execute();
                        import.SaveLastExecutedScheduling();
                    }
                    catch (Exception ex)
                    {
                        _trace.Write("Falha na importação agendada: " + ex);
                    }
                }
                // Files are sent when at least one import was due, whether or not it succeeded;
                // the four types go in this order, and a throw in one skips those after it.
                if (imports.Count > 0)
                {
                    foreach (FileTypes fileType in new[] { FileTypes.NUI, FileTypes.QTD, FileTypes.ALD, FileTypes.NCI })
                        SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(fileType, false)).Send(false, 1);
                }
            }
            catch (Exception ex)
            {
                _trace.Write("Falha na execução do trabalho agendado: " + ex);
            }
        }

        /// <summary>
        /// At the send time the settings give, the print logs' consolidation and the send of the
        /// queued files as the administration's send-now sends them. An interval counts from the
        /// last send; a fixed hour is due once a day.
        /// </summary>
        public void SendQueuedFiles()
        {
            try
            {
                // In Interval mode the due time is the last send plus SendInterval's time of day:
                // a last send at 10:00 and an interval of 02:00 give 12:00, and the MinValue start
                // makes the first pass due. In fixed mode it is today at SendSpecificHour: with
                // 18:00, a pass at 18:05 after a send yesterday sends, and later passes today see
                // _lastSendTime at or after 18:00 and skip.
                DateTime sendTime = BA.SendFileSettings.SendTimeType == BA.SendTimeType.Interval
                    ? _lastSendTime.Add(BA.SendFileSettings.SendInterval.TimeOfDay)
                    : DateTime.Today.Add(BA.SendFileSettings.SendSpecificHour.TimeOfDay);
                // The second test prevents repeats, because once _lastSendTime is set to now it is
                // no longer before the due time. With an interval of 00:00 the due time equals
                // _lastSendTime, so nothing is sent.
                if (DateTime.Now >= sendTime && _lastSendTime < sendTime)
                {
                    // Stamped before the send, so a send that throws is not tried again until the
                    // next due time.
                    _lastSendTime = DateTime.Now;
                    // NPL files are consolidated and sent first, then the printers' data files are
                    // consolidated and sent.
                    new NplFile().ConsolidateFilesToSend();
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NPL, false)).Send(false, 15);
                    NslFile.ConsolidatePrintersDataFiles();
                    SenderWay.SendPrintersDataFiles();
                }
            }
            catch (Exception ex)
            {
                _trace.Write("Falha no envio dos arquivos: " + ex);
            }
        }

        /// <summary>
        /// On a non-Local server, reloads settings, decides whether to run, and on the first call
        /// loads the contract data. forceMonitorarion skips the interval check and zeroes both
        /// per-printer intervals; without it, only the first call runs without consulting the
        /// intervals.
        /// </summary>
        public void Monitorarion(bool forceMonitorarion)
        {
            if (Settings.ServerType != ServerSettings.ServerType.Local)
            {

                try
                {
                    // Reloaded before the check on every pass; a failed load is logged and the
                    // pass goes on with the values from the previous pass.
                    this.LoadSettings();

                }
                catch (Exception ex)
                {
                    TraceHelper.WriteInEventVwr("Falha ao carregar configurações: " + ex.Message, EventLogEntryType.Error);
                }

                bool condicaoParaExecutarMonitoria = false;

                // _isFirstTime is still true here on the first pass, because it is cleared only in
                // the block below.
                if (!forceMonitorarion && !_isFirstTime)
                {
                    _trace.Write("iniciando verificação de intervalo de monitoria");
                    MonitoringIntervalAnalytics monitoringIntervalAnalytics = new MonitoringIntervalAnalytics();
                    condicaoParaExecutarMonitoria = monitoringIntervalAnalytics.CheckMonitorationsIntervals();

                    _trace.Write("Executar monitoria : " + condicaoParaExecutarMonitoria.ToString());
                }
                else
                {
                    _trace.Write("É primeira execução ou monitoria forçada, executar agora");
                    condicaoParaExecutarMonitoria = true;
                }


                //method attribution of _contractManager and _enablePrintersByContract to be contemplated only once
                if (_isFirstTime)
                {
                    // The finally clears _isFirstTime even when creation or LoadFile throws, so
                    // the contract setup is not tried again and contract mode stays off for the
                    // life of the service.
                    try
                    {
                        _trace.Write("Environment.Is64BitOperatingSystem: " + Environment.Is64BitOperatingSystem.ToString());

                        _trace.Write("Environment.Is64BitProcess: " + Environment.Is64BitProcess.ToString());

                        _trace.Write("Environment.MachineName: " + Environment.MachineName);

                        _trace.Write("Environment.OSVersion.VersionString: " + Environment.OSVersion.VersionString);

                        _trace.Write("Environment.ProcessorCount: " + Environment.ProcessorCount.ToString());

                        _trace.Write("Environment.SystemPageSize: " + Environment.SystemPageSize.ToString());

                        _trace.Write("Environment.WorkingSet: " + Environment.WorkingSet.ToString());

                        _trace.Write("");
                        _trace.Write("Carregando objeto contractsManger...");
                        _contractManager = new JalvaTec.tormeTro.Host.ContractManager.Business.Manager();
                        _trace.Write("ContractsManger carregado com sucesso.");

                        if (Settings.EnablePrintersByContract)
                        {
                            _contractManager.LoadFile();
                            // Read once here and copied onto every matched enterprise on each
                            // pass.
                            _sendDataToDefaultEnterprise = _contractManager.SendDataToDefaultEnterprise;
                            _enablePrintersByContract = true;
                        }
                        else
                        {
                            _enablePrintersByContract = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        _trace.Write("Falha ao carregar propriedades do servidor: " + ex.Message);
                    }
                    finally
                    {
                        _isFirstTime = false;
                    }
                }

                if (condicaoParaExecutarMonitoria)
                {
                    try
                    {

                        _trace.Write("Environment.WorkingSet: " + Environment.WorkingSet.ToString());

                        // Printers are taken in the order GetAllPrintersDevicesOrderByAsc returns
                        // and handed to the pool one by one.
                        Queue printersQueue = new Queue(PrinterDevice.GetAllPrintersDevicesOrderByAsc());

                        _trace.Write("Número de impressoras: " + printersQueue.Count.ToString());

                        // SmartThreadPool - adiciona threads ao conteiner e cria fila de tarefas

                        SmartThreadPool pool = new SmartThreadPool(0, 200);
                        // The concurrency from settings also marks where the timeout growth below
                        // begins.
                        pool.Concurrency = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.PrintersMonitorationConcurrency;
                        _trace.Write("Apenas testando...");
                        _trace.Write("Número de Threads em concorrencia: " + pool.Concurrency.ToString());

                        List<IWaitableResult> resultsList = new List<IWaitableResult>();
                        _trace.Write("Inicializado objeto resultsList.");

                        // Para evitar massivo estouro de impressoras passa a contar depois da minha forte chamada
                        double printerMonitorationTimeOut = _printerMonitorationTimeOut;

                        // From the printer whose count reaches pool.Concurrency onward, each
                        // printer adds 0.050 s to a running timeout: with 10 s and a concurrency
                        // of 3, printers 1 and 2 get 10000 ms, printer 3 gets 10050 ms and printer
                        // 4 gets 10100 ms.
                        int printerCounting = 0;
                        _trace.Write("Entrando no laço de repetição para a monitoração da pilha de impressoras.");
                         


                        while (printersQueue.Count > 0)
                        {

                            // Dequeue comes first inside the try, so a printer whose setup throws
                            // is already removed and the loop moves on to the next one.
                            try
                            {

                                     PrinterDevice pd = (PrinterDevice)printersQueue.Dequeue();
                                     // Every printer gets the configured SNMPv3 wait and HTTP
                                     // port; one without an HttpCredential gets a new one so that
                                     // the port can be set.
                                     pd.SnmpEntry.SnmpV3WaitInterval = _snmpV3WaitInterval;

                                    if (pd.HttpCredential == null)
                                    {
                                        pd.HttpCredential = new HttpCredential();
                                        pd.HttpCredential.Port = _monitorHttpPort;
                                    }
                                    else
                                    {
                                        pd.HttpCredential.Port = _monitorHttpPort;
                                    }



                                    _trace.Write("Dequeue da impressora: " + pd.AddressName);

                                    MonitorationInterval monitorationInterval = new MonitorationInterval();
                                    _trace.Write("Inicializado o objeto MonitorationInterval.");
                                    // The supplies interval comes from the custom rules for this
                                    // manufacturer and model; the counters interval is the shared
                                    // complete-monitoration value.
                                    monitorationInterval.IntervalSupplies = _custonMonitorationRules.GetInterval(pd.Manufacturer, pd.Model);

                                    monitorationInterval.EventsMonitorEnabled = _eventsMonitorEnabled;
                                    monitorationInterval.IntervalCounters = _intervalCounters;
                                    monitorationInterval.CountersSuppliesMonitorEnabled = _countersSuppliesMonitorEnabled;

                                    if (forceMonitorarion)
                                    {
                                        monitorationInterval.IntervalCounters = 0;
                                        monitorationInterval.IntervalSupplies = 0;
                                    }

                                    WorkItemInfo workItemInfo = new WorkItemInfo();

                                    // Incrementa o contador e 
                                    printerCounting++;
                                    if (printerCounting >= pool.Concurrency)
                                    {
                                           printerMonitorationTimeOut += 0.050;
                                        workItemInfo.Timeout = Convert.ToInt32(printerMonitorationTimeOut * 1000);
                                    }
                                    else
                                    {
                                        workItemInfo.Timeout = Convert.ToInt32(_printerMonitorationTimeOut * 1000);
                                    }

                                    // Stays null outside contract mode and for printers that no
                                    // contract lists.
                                    Enterprise enterprise = null;
                                    if (_enablePrintersByContract)
                                    {
                                        enterprise = GetEnterpriseToSendData(pd);
                                        if (enterprise != null)
                                        {
                                            enterprise.SendDataToDefaultEnterprise = _sendDataToDefaultEnterprise;
                                        }
                                        _trace.Write("Impressora contrato: " + pd.AddressName + " - " + (enterprise == null ? "Null" : enterprise.Name));
                                    }


                                    Monitoration m = new Monitoration(pd,
                                                                monitorationInterval,
                                                                enterprise,
                                                                _genericAlerts,
                                                                _snmpEntries,
                                                                _printerDiscardRules,
                                                                _httpCredentials,
                                                                _printerCustomFeatures,
                                                                _discardMonitorationRules);

                                    _trace.Write("Impressora: " + pd.Id.ToString() + " - " + pd.AddressName + " - " + pd.Manufacturer + " " + pd.Model + " - " + pd.SerialNumber + " - " + pd.MacAddress + " - " + workItemInfo.Timeout.ToString() + " - " + printerCounting.ToString());

                                    // Each result is kept so the wait loop below can poll it.
                                    IWorkItemResult oWorkItemResult = pool.QueueWorkItem(workItemInfo, new WorkItemCallback(m.RefreshPrinterDeviceProperties));

                                    resultsList.Add(oWorkItemResult);
                                    _trace.Write("Impressora adicionada ao thread pool. Restando: " + printersQueue.Count.ToString());
                            }
                            catch (Exception ex)
                            {
                                _trace.Write("Erro, descrição: " + ex);
                            }
                        }

                        _trace.Write("Aguardando que todas as threads sejam concluídas.");

                        // Polls once a second until every queued item is completed or canceled, so
                        // this pass, and through ExecuteMonitoration the start of the next one,
                        // waits for the last printer.
                        while (true)
                        {
                            List<IWaitableResult> workingJob = resultsList.FindAll(delegate(IWaitableResult q)
                            {
                                return !q.GetWorkItemResult().IsCanceled && !q.GetWorkItemResult().IsCompleted;
                            });
                            _trace.Write("Quantidade rodando: " + workingJob.Count.ToString());

                            if (workingJob.Count == 0)
                                break;
                            Thread.Sleep(1000);
                        }

                        _trace.Write("Todas as threads concluídas.");
                        _trace.Write("executando shutdown");
                        // The pool is created for each pass and shut down here once the wait ends.
                        pool.Shutdown();
                        _trace.Write("Executou Shutdown");
                        _trace.Write("");
                        pool.Dispose();



                    }
                    catch (Exception ex)
                    {
                        // The event log entry includes the stack trace when there is one; the full
                        // exception also goes to the trace.
                        if (ex.StackTrace != null)
                        {
                            TraceHelper.WriteInEventVwr("Erro ao executar processo de monitoração: " + ex.Message + " Stack Trace: " + ex.StackTrace, EventLogEntryType.Error);
                        }
                        else
                        {
                            TraceHelper.WriteInEventVwr("Erro ao executar processo de monitoração: " + ex.Message, EventLogEntryType.Error);
                        }
                        
                        _trace.Write(ex.ToString());
                    }
                }
                else
                {
                    _trace.Write("Os arquivos não são gerados fora dos intervalos configurados.");
                }
            }
            else
            {
                _trace.Write("Não são gerados arquivos NPA e NSL quando o servidor está configurado como LOCAL");
            }
        }

        /// <summary>
        /// Matches by serial number when the printer has one, otherwise by MAC address; a printer
        /// whose serial no contract lists is not tried again by MAC. The first contract in
        /// ContractList that lists the printer wins, and null means no match or no identifier.
        /// </summary>
        private Enterprise GetEnterpriseToSendData(PrinterDevice pd)
        {
            if (!string.IsNullOrEmpty(pd.SerialNumber))
            {
                foreach (Contract item in _contractManager.ContractList)
                {
                    if (item.Printers.Exists(delegate(global::tormeTro.Host.ContractManager.Business.Printer printer) { return printer.SerialNumber == pd.SerialNumber; }))
                    {
                        return item.Enterprise;
                    }

                }
            }
            else if (!string.IsNullOrEmpty(pd.MacAddress))
            {
                foreach (Contract item in _contractManager.ContractList)
                {
                    if (item.Printers.Exists(delegate(global::tormeTro.Host.ContractManager.Business.Printer printer) { return printer.MACAddress == pd.MacAddress; }))
                    {
                        return item.Enterprise;
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Runs at the start of every pass on a non-Local server. It first decides whether a new
        /// complete-monitoration period has begun, then refreshes every setting field the pass
        /// reads.
        /// </summary>
        private void LoadSettings()
        {
            _trace.Write("");
            _trace.Write("Iniciando LoadSettings");

            // Verifica se a monitoração completa deve ser realizada novamente
            _trace.Write("Verificação de intervalo único de monitoração completa de impressoras.");
            // On the first call _lastMonirotationTime is MinValue, so the reset runs. After that,
            // with an interval of 60, a reset at 10:00 makes the next one due from 11:00 on.
            if (DateTime.Now >= _lastMonirotationTime.AddMinutes(_intervalCounters))
            {
                _trace.Write("Intervalo atingido. Efetuando limpeza dos tempos de monitoração completa.");
                ResetMonitorationTime();
            }

            // Recarregando configurações
            _printerMonitorationTimeOut = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.PrinterMonitorationTimeOut;

            _custonMonitorationRules = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.CustonRules;

            _eventsMonitorEnabled = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.EventsMonitorEnabled;
            _countersSuppliesMonitorEnabled = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.CountersSuppliesMonitorEnabled;
            _intervalCounters = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.MonitorarionCompleteInterval;
            _intervalEvents = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.MonitorationEventsInterval;
            _monitorHttpPort = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.MonitorHttpPort;
            _snmpV3WaitInterval = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.SnmpV3WaitInterval;
            _genericAlerts = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.GenericsPrinterAlerts;
            _snmpEntries = SnmpEntry.GetAllEntries();
            _printerDiscardRules = DiscardRule.GetAll();
            _httpCredentials = HttpCredential.GetAllHttpCredential();
            _discardMonitorationRules = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.DiscardMonitorationRules;
            _printerCustomFeatures = new PrinterCustomFeatures
            {
                IsRicohAlternativeOid = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.UseRicohAlternativeOid

            };

            _trace.Write("Monitoração de eventos ativa = " + _eventsMonitorEnabled.ToString());
            _trace.Write("Intervalo de monitoração dos eventos: " + _intervalEvents.ToString());
            _trace.Write("Intervalo de monitoração dos completa: " + _intervalCounters.ToString());
            _trace.Write("Monitor Http Port: " + _monitorHttpPort.ToString());
            _trace.Write("Intervalo (ms) para cada chamada SNMP V3: " + _snmpV3WaitInterval.ToString());
            _trace.Write("Quantidade de alertas genéricos especificados: " + _genericAlerts.Count.ToString());
            _trace.Write("Quantidade de SnmpEntries especificadas: " + _snmpEntries.Count.ToString());
            _trace.Write("Quantidade de regras de descarte especificadas: " + _printerDiscardRules.Count.ToString());
            _trace.Write("Quantidade de HttpCredentials especificadas: " + _httpCredentials.Count.ToString());
            _trace.Write("Usar OID alternativo para Printer name: " + _printerCustomFeatures.IsRicohAlternativeOid.ToString());
            _trace.Write("LoadSettings concluído com sucesso.");

        }

        /// <summary>
        /// Clears the stored last counter reads through PrinterDevice, then records the start of
        /// the new period both in the field, for the next LoadSettings test, and in
        /// LastCompleteMonitorationTime.
        /// </summary>
        private void ResetMonitorationTime()
        {
            PrinterDevice.ClearLastCounterRead();
            _lastMonirotationTime = DateTime.Now;
            JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings.LastCompleteMonitorationTime = _lastMonirotationTime;
            _trace.Write("Setando intervalo da ultima monitoração: " + _lastMonirotationTime.ToString());

        }

        #region ServiceBase Sucks

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container when disposing, then lets the base service dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the ServiceName that OnStart's error log uses.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "tormeTro.Host.PrintersMonitor";
        }
        #endregion

        /// <summary>
        /// A file logger obtained in the constructor; only OnStart's error path writes to it.
        /// </summary>
        private readonly Logger _logger;
    }
}
