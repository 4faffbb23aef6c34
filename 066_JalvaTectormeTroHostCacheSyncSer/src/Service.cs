/*
 * Hosts background cache synchronization as a Windows service driven by four independent timers
 * started in OnStart. A one-shot 15-second timer runs the first synchronization, then becomes a
 * one-minute repeating timer that triggers Synchronize every SyncTormeTroServerInterval ticks.
 * Synchronize records a running parameter, pushes local data to the server, asks the server which
 * caches changed and queues those plus the always-required ones. Two self-rescheduling one-shot
 * timers send and verify printer licenses, and a 12-hour timer sets up the agent SDK. The static
 * _sync flag keeps overlapping ticks from running Synchronize twice at once.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using tormeTro.Host.Antares.Application.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using tormeTro.Host.CacheSyncManager.Contracts;
using Timer = System.Threading.Timer;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Service
{
    public class Service : ServiceBase
    {
        /// <summary>
        /// Guard for Synchronize: false while a run is in progress, so a tick that arrives
        /// meanwhile does nothing.
        /// </summary>
        private static bool _sync = true;
        private readonly System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Counts one-minute ticks since the last interval sync; reset to 1 each time the interval
        /// is reached.
        /// </summary>
        private int count = 1;
        /// <summary>
        /// System.Threading timers, because of the alias in the usings; the two license timers run
        /// one-shot and are re-armed by their own callbacks.
        /// </summary>
        private Timer _timerDoSendReleaserLicensePrinters;
        private Timer _timerVerifyLocalReleaserLicensePrinters;
        private Timer _timerAgentSdkSetup;
        private IAgentsSdkManager _agentsSdkManager;
        private Logger _loggerCacheSync;
        private IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private Logger _loggerSmart;
        /// <summary>
        /// Holds the container created in InitializeComponent, which Dispose releases.
        /// </summary>
        private IContainer components;

        public Service()
        {
            InitializeComponent();
            _loggerCacheSync = Logger.GetLogger(LogType.CacheSync);
            _loggerSmart = Logger.GetLogger(LogType.Smart);
        }

        /// <summary>
        /// Método para executar o serviço manualmente no console.
        /// </summary>
        public void Start()
        {
            OnStart(null);
        }

        protected override void OnStart(string[] args)
        {
            // A failure to resolve the SDK manager is only logged, and the agent timer is then
            // never created; the other timers still start.
            try
            {
                _agentsSdkManager = IoC.GetInstance().Get<IAgentsSdkManager>();
                _timerAgentSdkSetup = new Timer(AntaresAgentSdkSetup, new object(), TimeSpan.FromSeconds(10), TimeSpan.FromHours(12));
            }
            catch (Exception ex)
            {
                _loggerSmart.Info($"{this.ServiceName}: {ex}");
            }

            timer.Elapsed += OnElapsedTime;
            timer.Interval = 15000; //primeiro envio dos contadores -> 15segundos
            // One-shot for the first tick; OnElapsedTime switches it to a repeating one-minute
            // timer after that tick.
            timer.AutoReset = false;
            _sync = true;
            timer.Enabled = true;

            TimerCallback timerDelegateSendLicensesPrinters = SendReleaserLicensePrinters;
            // A zero period makes the timer fire once; the callback re-arms it with a new due
            // time.
            _timerDoSendReleaserLicensePrinters = new Timer(timerDelegateSendLicensesPrinters, null,
                TimeSpan.FromMinutes(5), TimeSpan.FromSeconds(0));

            TimerCallback timerDelegateVerifyLocalReleaserLicensePrinters = VerifyLocalReleaserLicensePrinters;
            _timerVerifyLocalReleaserLicensePrinters = new Timer(timerDelegateVerifyLocalReleaserLicensePrinters, null,
                TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(0));
        }

        protected override void OnStop()
        {
            timer.Enabled = false;
        }

        /// <summary>
        /// Does nothing while 360 sync is enabled, and on that path the timer is not switched to
        /// repeating mode. Example with SyncTormeTroServerInterval 5: ticks with count 1 to 4 only
        /// increment, and the tick with count 5 syncs and resets count to 1, so syncs occur about
        /// every five minutes.
        /// </summary>
        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
                return;

            if (timer.AutoReset == false)
            {
                Synchronize();
                timer.Interval = 60000; //A partir do segundo evento será de um em um minuto
            }
            timer.AutoReset = true;

            if (count >= Host.Business.Settings.SyncTormeTroServerInterval)
            {
                // With fixed sync time, only ticks during hours 23 and 0 synchronize; outside that
                // window the counter still resets, so that cycle passes without a sync.
                if(Convert.ToBoolean(Host.Business.Settings.FixedSyncTime))
                {
                    if(DateTime.Now.Hour >= 23 || DateTime.Now.Hour < 1)
                    {
                        Synchronize();
                    }
                }
                else
                {
                    Synchronize();
                }
                count = 1;
            }
            else
            {
                count++;
            }
        }

        private void Synchronize()
        {
            // Resolved on first use and then kept for later runs.
            if (_hostUnitOfWorkFactory == null)
            {
                _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
            }

            if (_sync)
            {
                try
                {
                    // Cleared before any work, so a tick arriving during this run finds it false
                    // and skips.
                    _sync = false;
                    // Marks the sync as running in the host parameters before any server exchange
                    // starts.
                    using (var uow = _hostUnitOfWorkFactory.Create())
                    {
                        var status = ParameterFactory.GetParameter(ParameterType.IsCacheSyncRunning);
                        status.ParameterValue = Convert.ToString(true);
                        uow.Parameters.Save(status);

                        uow.Commit();
                    }

                    _loggerCacheSync.InfoFormat("Start da Sincronia");
                    _loggerCacheSync.InfoFormat("Realizando backup de dominios integrados");
                    new SyncIntegratedDomains().GetSyncIntegratedDomains();

                    _loggerCacheSync.InfoFormat("Enviando Debitos para o servidor ");
                    new SyncQuotasDebits().SendDebitsToServer();

                    _loggerCacheSync.InfoFormat("Sincronizando identificadores fisicos");
                    new SyncUsersPhysicalAccess().SyncUserPhysicalAccess();

                    _loggerCacheSync.InfoFormat("Verificando quais sincronias precisam ser executadas");
                    // Maps cache type names to whether the server reports changes for them.
                    var lstSyncExecute = GetSyncNecessityStatus();

                    var cacheSyncExecution = new CacheSyncExecutionApiService();

                    _loggerCacheSync.InfoFormat("Carregando caches para sincronia");
                    foreach (CacheSyncType syncEnum in Enum.GetValues(typeof(CacheSyncType)))
                    {
                        // A type missing from the server answer leaves executeSync false, so it is
                        // queued only if ShouldAlwaysQueue accepts it.
                        lstSyncExecute.TryGetValue(syncEnum.ToString(), out bool executeSync);
                        _loggerCacheSync.DebugFormat("Sincronia {0} status {1}", syncEnum.ToString(), executeSync);

                        bool shouldExecuteSync = ShouldAlwaysQueue(syncEnum) || executeSync;
                        if (shouldExecuteSync)
                        {
                            cacheSyncExecution.QueueSync(syncEnum);
                            _loggerCacheSync.Debug("Adicionado sincronia à fila.");
                        }
                    }

                    _loggerCacheSync.InfoFormat("Verificando hostID");
                    new SyncHostId().GetHostId();

                    // Released before the last-sync time is stored, so another run can start while
                    // that update happens.
                    _sync = true;
                    _loggerCacheSync.InfoFormat("Final da Sincronia");

                    _loggerCacheSync.InfoFormat("Atualizando ultima data da ultima sincronia no banco");
                    Cache.Business.Settings.LastPolicySync = DateTime.Now;
                }
                catch (Exception e)
                {
                    // Resets the parameter set to true at the start, so a failed run is not left
                    // marked as updating. When the host database is what failed this fails too; the
                    // flag and the log below must still follow, and no exception leave the tick (the
                    // first tick would not re-arm the timer).
                    try
                    {
                        using (var uow = _hostUnitOfWorkFactory.Create())
                        {
                            var status = ParameterFactory.GetParameter(ParameterType.IsCacheSyncRunning);
                            status.ParameterValue = Convert.ToString(false);
                            uow.Parameters.Save(status);

                            uow.Commit();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    _sync = true;
                    Common.Log.Logger.Debug("host sync service:  " + e.Message);
                    _loggerCacheSync.InfoFormat("Erro na Sincronia : " + e.ToString(), e.Message);
                }
            }
        }

        public Dictionary<string, bool> GetSyncNecessityStatus()
        {
            // Collects local control identifiers that the server compares against its own data to
            // decide which caches changed.
            var controlIds = new ControlIds().GetControlIdValues(false);

            return new SyncUpdateData().GetChanges(GetEnterpriseKey(), controlIds);
        }

        /// <summary>
        /// Cloud servers send the cloud key; hybrid servers send the 360 key only when configured
        /// to use it, otherwise an empty string, as does every other server type.
        /// </summary>
        private string GetEnterpriseKey()
        {
            switch (Host.Business.Settings.ServerType)
            {
                case Host.Business.ServerSettings.ServerType.Cloud:
                    return Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                case Host.Business.ServerSettings.ServerType.Hybrid:
                    return Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360
                        ? Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360
                        : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Checks whether we should always synchronize the given type: the credentials and the
        /// quota settings and balances, for which the server's GetChanges answer has no flag.
        /// </summary>
        private bool ShouldAlwaysQueue(CacheSyncType typeSync)
        {
            return typeSync == CacheSyncType.CacheCredentials
                || typeSync == CacheSyncType.CacheQuotaInfo
                || typeSync == CacheSyncType.CacheQuotabalance;
        }

        /// <summary>
        /// Returns early while 360 sync is enabled without re-arming, so this one-shot timer then
        /// stays idle.
        /// </summary>
        private void SendReleaserLicensePrinters(Object state)
        {
            if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
                return;

            // Disables the timer while the send runs, so it cannot fire again mid-run.
            _timerDoSendReleaserLicensePrinters.Change(-1, -1);
            try
            {
                var sync = new SyncReleaserLicensePrinters();
                sync.SendReleaserLicensePrinters();
                // On success the next run is scheduled after the configured number of hours; a
                // failure waits one hour instead.
                _timerDoSendReleaserLicensePrinters.Change(TimeSpan.FromHours(Host.Business.Settings.TimeToSendReleaserLicensePrinters),
                    TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                Common.Log.Logger.Debug("Falha ao enviar validação de dispositivos: " + ex.Message);
                _timerDoSendReleaserLicensePrinters.Change(TimeSpan.FromHours(1), TimeSpan.FromSeconds(0)); //Tenta novamente após uma hora
            }
        }

        /// <summary>
        /// Unlike the send callback, this check runs whether or not 360 sync is enabled.
        /// </summary>
        private void VerifyLocalReleaserLicensePrinters(Object state)
        {
            // Stops the timer for the duration of the check; each branch below re-arms it once.
            _timerVerifyLocalReleaserLicensePrinters.Change(-1, -1);
            try
            {
                new LicensesManager().VerifyLocalReleaserLicensePrinters();

                _timerVerifyLocalReleaserLicensePrinters.Change(TimeSpan.FromHours(Host.Business.Settings.TimeToVerifyLocalReleaserLicensePrinters),
                    TimeSpan.FromSeconds(0));
            }
            catch (Exception ex)
            {
                Common.Log.Logger.Debug("Falha ao validar dispositivo local: " + ex.Message);
                _timerVerifyLocalReleaserLicensePrinters.Change(TimeSpan.FromHours(1), TimeSpan.FromSeconds(0)); //Tenta novamente após uma hora
            }
        }

        /// <summary>
        /// The timer already repeats every 12 hours, so a successful setup needs no rescheduling
        /// here.
        /// </summary>
        private void AntaresAgentSdkSetup(object context)
        {
            try
            {
                _agentsSdkManager.Setup();
            }
            catch (Exception ex)
            {
                _loggerSmart.Error(ex.Message);
                // Restarts the 12-hour schedule from the moment of the failure.
                _timerAgentSdkSetup.Change(TimeSpan.FromHours(12), TimeSpan.FromHours(12)); //Tenta novamente mais tarde
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the service name used to register the service with the control manager.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "tormeTro.Host.Cache.Sync";
        }
    }
}
