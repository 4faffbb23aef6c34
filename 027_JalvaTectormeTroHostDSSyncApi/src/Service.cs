using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using Nancy.Hosting.Self;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Ninject;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.DS.SyncApi
{
    public class Service : ServiceBase
    {
        #region Attributes
        private Timer _timerAgentSdkSetup;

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

            nancyHost.Start();

            try
            {
                _agentsSdkManager = IoC.GetInstance().Get<IAgentsSdkManager>();

                // Setup dos SDKS dos agentes uma vez a cada X horas.
                _timerAgentSdkSetup = new Timer(AntaresAgentSdkSetup, new object(), TimeSpan.FromSeconds(10),
                    TimeSpan.FromHours(12));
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
                _agentsSdkManager.Setup();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);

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
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "tormeTro.Host.ApiService";
        }
    }
}
