/*
 * Holds the monitoring configuration as one shared instance, built lazily by GetInstance under a
 * lock. The constructor reads the product version, picks the enterprise key by server type and
 * makes sure the Events work folders exist. It then copies the event timing values and discard
 * rules from MonitorationSettings and loads host metadata, making up to five attempts. Callers
 * such as the historic manager read the properties afterwards, so each value stays fixed for as
 * long as this instance lives. If no metadata is loaded, construction throws and no instance is
 * kept.
 */
using System;
using System.IO;
using System.Threading;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Events;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events
{
    public class EventsMonitorConfiguration
    {
        #region Propriedades
        public ComputerMetadata Cpu
        {
            get
            {
                return _cpu;
            }
        }

        public bool ExistsRules
        {
            get
            {
                // Reads false both when no rules object was loaded and when it holds an empty rule
                // list, so callers can skip rule checks without a null test.
                return (_rules != null && _rules.EventsRules.Count > 0);
            }
        }

        public EventsRulesManager DiscartRulesManager
        {
            get
            {
                return _rules;
            }
        }

        public string TempFolderPath
        {
            get { return _tempFolder; }
        }

        public string EventsFolderPath
        {
            get
            {
                return _eventsFolder;
            }
        }

        public string HistoricFolderPath
        {
            get
            {
                return _historicFolder;
            }
        }

        public string EnterpriseKey
        {
            get
            {
                return _enterpriseKey;
            }
        }
        public string ProductName { get => "tormeTro Host"; }
        public string ProductVersion
        {
            get
            {
                return _productVersion;
            }
        }

        public int EventExpiredTime
        {
            get
            {
                return _eventExpiredTime;
            }
        }

        public int LimiteForHistoricEvents
        {
            get
            {
                return _limiteForHistoricEvents;
            }
        }
        #endregion

        #region ctor 
        /// <summary>
        /// Private so that GetInstance is the only way to build it; every step below runs once per
        /// successful construction.
        /// </summary>
        private EventsMonitorConfiguration()
        {
            //Inicialização de variáveis
            LoadCpuAttempts = 0;
            _cpu = null;

            //Versão do executável          
            _productVersion = Settings.Version;

            //Impressoras em nuvem
            if (Settings.ServerType == JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Cloud)
            {
                // Only Cloud and Hybrid server types carry a key, each from its own settings
                // section; any other type leaves the key empty instead of null.
                _enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
            }
            else if (Settings.ServerType == JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType.Hybrid)
            {
                _enterpriseKey = ServerSettings.HybridTormetro.EnterpriseKeyMPS;
            }
            else
            {
                _enterpriseKey = "";
            }

            //Validar diretorios de trabalho
            _workFolder = Settings.WorkFolder + @"\Events";
            // Each folder is checked separately, so a missing subfolder is created even when its
            // parent already exists. CreateDirectories builds the path one backslash segment at a
            // time.
            if (!Directory.Exists(_workFolder))
            {
                EventsMonitorHelper.CreateDirectories(_workFolder);
            }

            _eventsFolder = _workFolder + @"\EventsFiles";
            if (!Directory.Exists(_eventsFolder))
            {
                EventsMonitorHelper.CreateDirectories(_eventsFolder);
            }

            _historicFolder = _workFolder + @"\HistoricFiles";
            if (!Directory.Exists(_historicFolder))
            {
                EventsMonitorHelper.CreateDirectories(_historicFolder);
            }

            _tempFolder = _workFolder + @"\TempFiles";
            if (!Directory.Exists(_tempFolder))
            {
                EventsMonitorHelper.CreateDirectories(_tempFolder);
            }

            //Carregar Settings e configurações necessárias
            _eventExpiredTime = MonitorationSettings.TimeToEfetivationEvent;
            // Copied once here, so changes made to MonitorationSettings later are not picked up by
            // this instance.
            _limiteForHistoricEvents = MonitorationSettings.LimiteForHistoricEvents;

            //Regras de ignorar impressoras
            _rules = MonitorationSettings.EventDiscartRules;

            //Carregar informação do host
            while (_cpu == null && LoadCpuAttempts < 5)
            {
                // The attempt counter is checked before the call: attempts 1 to 5 run, each
                // followed by a 500 ms pause while _cpu is still null, which adds up to at most
                // about 2.5 s of waiting.
                LoadCpuAttempts++;
                LoadComputerMetadata();
                if (_cpu == null)
                {
                    Thread.Sleep(500);
                }
            }

            //Se não conseguiu carregar informações do server, jogar exception
            if (_cpu == null)
            {
                // Thrown from inside the constructor, so _instance stays null and the next
                // GetInstance call tries the whole construction again.
                throw new Exception("Não foi possivel carregar informação do servidor!");
            }
        }

        #endregion

        #region Principais metodos
        /// <summary>
        /// Carregar Metadados de host
        /// </summary>
        private void LoadComputerMetadata()
        {
            //Carregar dados da máquina
            _cpu = new ComputerMetadata();
            _cpu.ComputerName = Environment.MachineName;

            //Versão do Sistema Operacional
            _cpu.OperationalSystem = MiscUtils.GetOperatingSystem();

            //Carregar dados de rede                
            string[] ips = null;
            string[] masks = null;
            string[] gates = null;

            // Network errors are swallowed, so the host may end up with no addresses. The strong
            // name branch below then uses the address 0.0.0.0.
            try
            {
                MiscUtils.GetServerAddress(ref ips, ref masks, ref gates);
                // Reads masks at the same index as ips, which assumes both arrays have the same
                // length. Addresses added before any exception in this loop stay in the list.
                for (int i = 0; i < ips.Length; i++)
                {
                    NetworkAddress ipAddress = new NetworkAddress();
                    ipAddress.IP = ips[i];
                    ipAddress.Mask = masks[i];
                    ipAddress.MacAddress = MiscUtils.GetMacAddress(ips[i]);

                    _cpu.NetworksAddresses.Add(ipAddress);
                }

            }
            catch(Exception ex)
            {
                //Nada
            }

            //Carregar assinatura de rede do computador
            String ns = (String)Registry.Read(RegistryRoot.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", "");

            if (ns == "")
            {
                //Gerar uma nova assinatura
                _cpu.StrongName = MiscUtils.GenereteNewStrongName(_cpu.NetworksAddresses.Count > 0 ? _cpu.NetworksAddresses[0].IP : "0.0.0.0", _cpu.ComputerName);
            }
            else
            {
                _cpu.StrongName = ns;
            }
        }

        #endregion

        #region Singleton
        private static readonly object Padlock = new object();
        private static EventsMonitorConfiguration _instance;

        /// <summary>
        /// Retorna uma instancia da classe de configuração de eventos de monitoramento
        /// </summary>
        /// <returns>Instancia atual</returns>
        public static EventsMonitorConfiguration GetInstance()
        {
            // The lock wraps both the null check and the construction, so concurrent first callers
            // build a single instance and the others wait for it.
            lock (Padlock)
            {
                if (_instance == null)
                {
                    _instance = new EventsMonitorConfiguration();
                }

                return _instance;
            }
        }

        #endregion

        #region Variaveis

        //Variaveis Locais
        int LoadCpuAttempts;

        //Classes com informações para reports
        private ComputerMetadata _cpu;

        //Itens de configuração
        EventsRulesManager _rules;
        private int _eventExpiredTime;
        private int _limiteForHistoricEvents;
        private string _workFolder;
        private string _tempFolder;
        private string _eventsFolder;
        private string _historicFolder;
        private string _enterpriseKey;
        private string _productVersion;
        private bool _activeDebug;

        #endregion
    }
}
