/*
 * Runs as a Windows service that self-hosts the Nancy modules on fixed localhost HTTP and HTTPS
 * addresses and calls setup on an agents SDK manager through a timer. Start runs the same startup
 * directly and keeps the process alive.
 */
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Nancy.Hosting.Self;
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    class Service : ServiceBase
    {
        private IAgentsSdkManager _agentsSdkManager;
        private Timer _timerAgentSdkSetup;
        private readonly Logger _logger;

        public Service()
        {
            InitializeComponent();
            _logger = Logger.GetLogger(LogType.Service);
        }

        public void Start()
        {
            this.OnStart(null);
            // Sleep(-1) is an infinite wait, keeping the calling thread and the hosted endpoints
            // alive.
            Thread.Sleep(-1);
        }

        protected override void OnStart(string[] args)
        {
            var uri = new Uri("http://localhost:56562");
            var uriS = new Uri("https://localhost:56569");

            var host = new NancyHost(uri, uriS);
            host.Start();

            try
            {
                _agentsSdkManager = new AgentsSdkManager(null);
                // The first setup runs 10 seconds after start, then every 12 hours; errors from
                // constructing the manager or timer are only logged, and the host started above
                // keeps running.
                _timerAgentSdkSetup = new Timer(this.AntaresAgentSdkSetup, new object(),
                TimeSpan.FromSeconds(10),
                TimeSpan.FromHours(12));
            }
            catch (Exception ex)
            {
                _logger.Info($"{this.ServiceName}: {ex}");
            }

            base.OnStart(args);
        }

        protected override void OnStop()
        {
        }

        private void AntaresAgentSdkSetup(object context)
        {
            try
            {
                _agentsSdkManager.Setup();
            }
            catch (Exception ex)
            {
                _logger.Error($"{ex.Message}");
                // After a failed setup the next attempt is rescheduled 12 hours from now, with the
                // 12-hour period kept.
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
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "tormeTro.Host.Cache.Polices.NancyService";
        }
        #endregion
        private IContainer components = null;
    }
}
