using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using Nancy.Hosting.Self;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Ninject;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using tormeTro.Host.MPS.Application.Interfaces;

namespace JalvaTec.tormeTro.Host.DS.SyncApi
{
    /// <summary>
    /// Windows service hosting the Nancy API plus two timers: agent SDK setup every 12 hours, and
    /// an MPS sync that reschedules itself.
    /// </summary>
    public class Service : ServiceBase
    {
        #region Attributes
        private Timer _timerAgentSdkSetup;

        private Timer _timerMpsSync;

        private IAgentsSdkManager _agentsSdkManager;
        #endregion Attributes

        #region Services

        private readonly Logger _logger;
        #endregion Services

        private IContainer components;

        /// <summary>
        /// Inicializador
        /// </summary>
        public Service()
        {
            InitializeComponent();
            _logger = Logger.GetLogger(LogType.LogManageService);
        }

        internal void Start()
        {
            // Debug entry that runs OnStart directly and then blocks the calling thread forever.
            OnStart(null);

            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// MÉTODO DE INICIALIZAÇÃO DO SERVIÇO
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            var uri = "http://localhost:56566";

            var nancyHost = new NancyHost(new Uri(uri));

            // The API starts before the try block, so a failure there still leaves it serving.
            nancyHost.Start();

            try
            {
                // If this resolve throws, neither timer is created and the failure is logged only
                // at Info level.
                _agentsSdkManager = IoC.GetInstance().Get<IAgentsSdkManager>();

                // Setup dos SDKS dos agentes uma vez a cada X horas.
                _timerAgentSdkSetup = new Timer(AntaresAgentSdkSetup, new object(), TimeSpan.FromSeconds(10),
                    TimeSpan.FromHours(12));

                // MPS sync 10 seconds after the start, then at the interval MPS sets (see MpsSync).
                _timerMpsSync = new Timer(MpsSync, new object(), TimeSpan.FromSeconds(10), Timeout.InfiniteTimeSpan);
            }
            catch (Exception ex)
            {
                _logger.Info(string.Format("{0}: {1}", this.ServiceName, ex));
            }

            base.OnStart(args);
        }

        /// <summary>
        /// MÉTODO CHAMADO QUANDO O SERVIÇO FOR PARADO
        /// </summary>
        protected override void OnStop()
        {
        }

        private void AntaresAgentSdkSetup(object context)
        {
            try
            {
                // Runs on a thread-pool thread; without a failure the next run follows the 12-hour
                // period.
                _agentsSdkManager.Setup();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);

                // After a failure, the next attempt moves to 12 hours from now.
                _timerAgentSdkSetup.Change(TimeSpan.FromHours(12), TimeSpan.FromHours(12));
            }
        }

        /// <summary>
        /// Registers the host at MPS (a key when it has none, then its info), migrates its settings
        /// when MPS asks for it, takes its monitoring mode and, in cloud mode, its settings, then
        /// sends the monitored printers, then lets HostServicesManager stop or start the host's services. A local server has no MPS. The next run is
        /// DownloadMonitorationConfigurationFromMPSInterval minutes later (60 until MPS sets it).
        /// </summary>
        private void MpsSync(object context)
        {
            try
            {
                // Local servers skip every MPS step but are still rescheduled below.
                if (Business.Settings.ServerType != Business.ServerSettings.ServerType.Local)
                {
                    var validationSync = IoC.GetInstance().Get<IValidationSyncService>();
                    validationSync.GetHostKey();
                    validationSync.UpdateHostInfo();

                    // Resolved after GetHostKey: the clients take the key stored then.
                    var parametersSync = IoC.GetInstance().Get<IParametersSyncService>();
                    if (parametersSync.IsMigrationToCloudEnabled())
                        IoC.GetInstance().Get<IMigrateToCloudService>().ExecuteMigration();
                    parametersSync.SynchronizeHostMonitoringConfigurationMode();

                    var printersSync = IoC.GetInstance().Get<IPrintersSyncService>();
                    if (Business.Settings.HostMonitoringConfigurationMode == Business.HostMonitoringConfigurationMode.Cloud)
                    {
                        parametersSync.SynchronizeParameters();
                        var credentialsSync = IoC.GetInstance().Get<ICredentialsSyncService>();
                        credentialsSync.SynchronizeSnmpCredentials();
                        credentialsSync.SynchronizeHttpCredentials();
                        var automaticSearchSync = IoC.GetInstance().Get<IAutomaticSearchSyncService>();
                        automaticSearchSync.SynchronizeBroadcastAddresses();
                        automaticSearchSync.SynchronizetUnicastAddressRange();
                        var eventSettingsSync = IoC.GetInstance().Get<IEventSettingsSyncService>();
                        eventSettingsSync.SynchronizeGenericPrinterAlerts();
                        eventSettingsSync.SynchronizeEventDiscartRules();
                        // After the SNMP credentials: new printers get the default SNMP entry.
                        printersSync.SynchronizePrinterMonitoringConfiguration();
                        printersSync.SynchronizeManufacturerFilterConfiguration();
                        printersSync.SynchronizeManufacturerMonitoringConfiguration();
                        IoC.GetInstance().Get<IUsbMonitoringCountersSyncService>().SynchronizeUsbMonitoringModels();
                    }
                    // Runs in both monitoring modes, outside the Cloud block.
                    printersSync.SynchronizeMonitoredPrintersWithMPS();
                    // Last: it stops or starts the host's services by the host's status at MPS.
                    IoC.GetInstance().Get<IHostServicesManager>().ValidateHostServices();
                }
            }
            catch (Exception ex)
            {
                // A failing step ends the run there; only the message is logged, and the timer is
                // still rescheduled.
                _logger.Error(ex.Message);
            }

            int minutes;
            // An unparseable, zero or negative value falls back to 60; for example "15" schedules
            // the next run 15 minutes after this one ends.
            if (!int.TryParse(Business.Parameters.Get("DownloadMonitorationConfigurationFromMPSInterval"), out minutes) || minutes <= 0)
                minutes = 60;
            // One-shot timer: the next due time counts from the end of this run, so two MPS runs
            // never overlap.
            _timerMpsSync.Change(TimeSpan.FromMinutes(minutes), Timeout.InfiniteTimeSpan);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "tormeTro.Host.ApiService";
        }
    }
}
