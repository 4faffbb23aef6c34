/*
 * Hosts the AccessService WCF endpoint as a Windows service and runs an agents SDK setup on a
 * schedule. OnStart starts a threading timer that calls the setup after 20 seconds and then every
 * 12 hours. It also starts a timers timer whose tick opens the WCF host. OnStop disables that
 * timer and closes the host.
 */
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Cache.Policies.WCFService;
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Timers;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Service
{
    public class Service : ServiceBase
    {
        private readonly Logger _logger;
        private System.Threading.Timer _timerAgentSdkSetup;
        private IAgentsSdkManager _agentsSdkManager;
        /// <summary>
        /// The host is static, so it is shared by every Service instance in the process;
        /// OnElapsedTime sets it and OnStop clears it.
        /// </summary>
        internal static ServiceHost MyServiceHost = null;
        private IContainer components;
        System.Timers.Timer timer = new System.Timers.Timer();

        public Service()
        {
            InitializeComponent();
            _logger = Logger.GetLogger((LogType)LogType.CallCenter);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                _agentsSdkManager = new AgentsSdkManager(null);
                _timerAgentSdkSetup = new System.Threading.Timer(new TimerCallback(AntaresAgentSdkSetup), new object(), TimeSpan.FromSeconds(20), TimeSpan.FromHours(12));
            }
            catch (Exception e)
            {
                // If creating the SDK manager or its timer fails, the error is logged at Info
                // level only, and the WCF host timer below is still started.
                _logger.Info($"{ServiceName}: {e}");
            }
            // The host opens on the first tick, 15 seconds after start; nothing listens before
            // then. The timer stops once the host is open.
            timer.Elapsed += new ElapsedEventHandler(OnElapsedTime);
            //Define o tempo em milessegundos que sera executado. Neste caso a cada 15 segundos
            timer.Interval = 15000;
            timer.Enabled = true;
        }

        protected override void OnStop()
        {
            timer.Enabled = false;
            if (MyServiceHost != null)
            {
                MyServiceHost.Close();
            }
            MyServiceHost = null;
        }

        internal void Start()
        {
            OnStart(null);
            // Blocks the calling thread forever after OnStart, leaving all further work to the
            // timer callbacks.
            System.Threading.Thread.Sleep(Timeout.Infinite);
        }

        private void OnElapsedTime(object source, ElapsedEventArgs e)
        {
            // A host left by an earlier tick is closed before the new one is made.
            if (MyServiceHost != null)
            {
                MyServiceHost.Close();
            }

            // The return value is not used; the call is made before the host is built.
            IoC.GetInstance();
            MyServiceHost = new ServiceHost(typeof(AccessService));
            // Lets a later Close wait up to ten minutes for the host to shut down.
            MyServiceHost.CloseTimeout = new TimeSpan(0, 10, 0);
            MyServiceHost.Open();
            // This line is reached only if Open succeeded; if building or opening the host throws,
            // the timer stays enabled and the next tick, 15 seconds later, tries again.
            timer.Enabled = false;
        }

        private void AntaresAgentSdkSetup(object context)
        {
            try
            {
                _agentsSdkManager.Setup();
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
                // After a failed setup, the next attempt is moved to 12 hours from now, with a
                // 12-hour period after that.
                _timerAgentSdkSetup.Change(TimeSpan.FromHours(12), TimeSpan.FromHours(12));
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

        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = "tormeTro.Host.Cache.Policies";
        }
    }
}
