/*
 * Hosts the main administration window: a ribbon of Infragistics toolbar tools over three tab
 * pages (overview, printer grid, import scheduling). The constructor loads localization, builds
 * the designer layout, resolves a services manager through IoC and places the three content
 * controls into their tabs. Most ribbon clicks reach a single ToolClick dispatcher, which opens a
 * modal dialog or wizard for the chosen key. Two jobs run on background threads: printer discovery
 * (SearchNow/ExecuteSearch, sharing the running flag, SNMP entry list and found-printer count) and
 * forced printer data synchronization (StartPrintersSyncNow), which stops and restarts two Windows
 * services. Tool keys are string literals that must match across InitializeComponent, the
 * dispatcher, LoadResourcesHelper and the enable/visibility helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Administration.DomainSync;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PhysicalAccess;
using JalvaTec.tormeTro.Host.Business.Integrations.UI;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PinID;
using JalvaTec.tormeTro.Host.Business.WizardsImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.GroupImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.SelectableAccountsImporter.UI;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.SplashFiery.UI;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.UI;
using JalvaTec.tormeTro.Host.Administration._360Sync;
using JalvaTec.tormeTro.Host.Administration.Recovery;
using JalvaTec.tormeTro.Host.Administration.ScanFlow;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.Infra.Services.Manager.Interfaces;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using EnvironmentSettings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Main administration form. Its state is shared between the UI thread and the two worker
    /// threads it starts, so toolbar changes made from a worker go through Invoke or BeginInvoke.
    /// </summary>
    public class FormAdmistration : Form
	{
        /// <summary>
        /// Service name stopped and restarted around a forced sync. It is stopped first and started
        /// last, so the host service is never running while this one is stopped.
        /// </summary>
        private const string SERVICE_NAME_PRINTERS_MONITOR = "tormeTro.Host.PrintersMonitor";
        /// <summary>
        /// Host service name. It is stopped after the printers monitor and restarted before it.
        /// Closing the form also starts both services.
        /// </summary>
        private const string SERVICE_NAME_HOST = "tormeTro.Host";
        /// <summary>
        /// Thread running ExecuteSearch. SearchNow creates a new one for each search and aborts it
        /// when the user cancels.
        /// </summary>
        private Thread _threadSearch;
        /// <summary>
        /// Thread running StartPrintersSyncNow. FormClosing checks IsAlive on it to block closing
        /// while a sync is in progress. It stays null until the first sync.
        /// </summary>
        private Thread _printersDataSyncNow;
        /// <summary>
        /// Discovery engine for the current search. ExecuteSearch replaces it on every run, and
        /// SearchNow locks on it while cancelling.
        /// </summary>
        private ManagerDiscoveryPrinters _discoveryPrintersManager;
        /// <summary>
        /// Signature used to marshal the sync-button enable flag onto the UI thread from the sync
        /// worker.
        /// </summary>
        private delegate void SetEnabledCallback(bool enabled);

        /// <summary>
        /// Designer container. The toolbars manager is created with it, so Dispose releases the
        /// manager through it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// SNMP communities loaded on the UI thread when a search starts. The search thread and the
        /// found-printer handler then read them.
        /// </summary>
        private List<SnmpEntry> _snmpEntries;

        /// <summary>
        /// Fill panel holding the tab control between the four toolbar dock areas.
        /// </summary>
        private System.Windows.Forms.Panel FormAdmistrationII_Fill_Panel;

        /// <summary>
        /// Ribbon and tool registry. Every tool lookup in this class indexes Tools or Ribbon.Tabs
        /// by a string key, so renaming a key in InitializeComponent breaks those lookups.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
        private UltraToolbarsDockArea _FormAdmistrationII_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _FormAdmistrationII_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _FormAdmistrationII_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _FormAdmistrationII_Toolbars_Dock_Area_Bottom;
        private TabControl tabCtrlMain;
        private TabPage tabPageOverview;
        private TabPage tabPagePrinters;

        /// <summary>
        /// True while a discovery search runs. ExecuteSearch sets it to true, and both
        /// ExecuteSearch and a cancel in SearchNow clear it. SearchNow uses it to decide between
        /// start and cancel.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Read once in the constructor from Settings. It stays fixed for the life of the form and
        /// gates printer editing actions and several dialogs.
        /// </summary>
        private bool _isHostMonitoringConfigurationModeCloud;
        /// <summary>
        /// Number of printers saved during the current search. It is reset when a search starts and
        /// shown in the cancel confirmation.
        /// </summary>
        private int _printerFoundCount;

        private PrintersGridControl _printersGridControl;
        private OverviewControl _overviewControl;
        private TabPage tabPageScheduling;
        private SchedulingControl _schedulingControl;
        /// <summary>
        /// Service controller resolved once from the IoC container. The sync worker and FormClosing
        /// use it to stop and start the two named services.
        /// </summary>
        private readonly IServicesManager _serviceManager;

        public FormAdmistration()
        {
            // Localization and culture are set up before InitializeComponent, so designer-created
            // controls pick up the localized resources and culture.
            GlobalizationForms.LocalizeResources(this);
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            // The services manager is resolved outside the try block, so a failure here propagates
            // out of the constructor instead of showing a message box.
            _serviceManager = IoC.GetInstance().Get<IServicesManager>();

            try
            {
                // Cloud mode is computed before the printer grid is created, because the grid
                // constructor takes it as an argument.
                _isHostMonitoringConfigurationModeCloud = Settings.HostMonitoringConfigurationMode == HostMonitoringConfigurationMode.Cloud;
                _overviewControl = new OverviewControl();
                _printersGridControl = new PrintersGridControl(_isHostMonitoringConfigurationModeCloud);
                _schedulingControl = new SchedulingControl();

                // Each tab is cleared before its control is added, so the tab ends up holding
                // exactly one control.
                tabPageOverview.Controls.Clear();
                tabPageOverview.Controls.Add(_overviewControl);
                tabPagePrinters.Controls.Clear();
                tabPagePrinters.Controls.Add(_printersGridControl);
                tabPageScheduling.Controls.Clear();
                tabPageScheduling.Controls.Add(_schedulingControl);

                this._schedulingControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this._overviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this._printersGridControl.Dock = System.Windows.Forms.DockStyle.Fill;

                // With new authentication on, the legacy domain-integration button is hidden.
                // LoadResourcesHelper then gives its caption to IntegrationSyncDomain instead.
                ToolbarsManager.Tools["OldDomainsIntegration"].SharedProps.Visible = !Settings.NewAuthentication;
                // The classic server-sync button and the 360 sync button are mutually exclusive:
                // exactly one is visible, depending on Is360SyncEnabled.
                ToolbarsManager.Tools["SynctormeTroServerButton"].SharedProps.Visible = !EnvironmentSettings.Settings.Is360SyncEnabled;
                ToolbarsManager.Tools["btn360Sync"].SharedProps.Visible = EnvironmentSettings.Settings.Is360SyncEnabled;

                SetStartTab();
            }
            catch (Exception ex)
            {
                // Any failure while building the tab contents or applying settings is shown to the
                // user and swallowed, so the form still opens, possibly with empty tabs.
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Captions are applied even when setup failed. The Load handler applies them
                // again.
                LoadResourcesHelper();
            }
        }

        /// <summary>
        /// Selects the initial tab from the HostDefaultTab setting and sets the printer-only tools
        /// to match. For example, 2 selects Printers and enables those tools. Values 0, 1 and any
        /// unknown value fall back to Overview.
        /// </summary>
        private void SetStartTab()
        {
            switch (Settings.HostDefaultTab)
            {
                case 1:
                    tabPageOverview.Focus();
                    tabCtrlMain.SelectedTab = tabPageOverview;
                    EnablePrinterControls(false);
                    break;
                case 2:
                    tabPagePrinters.Focus();
                    tabCtrlMain.SelectedTab = tabPagePrinters;
                    EnablePrinterControls(true);
                    break;
                case 3:
                    tabPageScheduling.Focus();
                    tabCtrlMain.SelectedTab = tabPageScheduling;
                    EnablePrinterControls(false);
                    break;
                case 0:
                default:
                    tabPageOverview.Focus();
                    tabCtrlMain.SelectedTab = tabPageOverview;
                    EnablePrinterControls(false);
                    break;
            }
        }

        /// <summary>
        /// Switches to the printer grid. Setting SelectedTab raises Selecting, and
        /// tabCtrlMain_Selecting then enables the printer tools.
        /// </summary>
        public void ChangeTabToPrinters()
        {
            tabCtrlMain.SelectedTab = tabPagePrinters;
        }

        /// <summary>
        /// Toggles the tools that only make sense on the printer grid. Delete also requires
        /// non-cloud mode: with cloud mode on and enable true, delete stays disabled while
        /// properties, refresh and indicators are enabled.
        /// </summary>
        private void EnablePrinterControls(bool enable)
        {
            ToolbarsManager.Tools["deletPrinterButton"].SharedProps.Enabled = (!_isHostMonitoringConfigurationModeCloud && enable);
            ToolbarsManager.Tools["propertiesPrinterButton"].SharedProps.Enabled = enable;
            ToolbarsManager.Tools["btnRefresh"].SharedProps.Enabled = enable;
            ToolbarsManager.Tools["MonitorationInfoButton"].SharedProps.Enabled = enable;
        }

        /// <summary>
        /// Central click handler for every ribbon and application-menu tool. It dispatches on the
        /// tool's Key, and keys without a case are ignored.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "AddPrinterButton": // "Add Printer"
                    _printersGridControl.AddPrinter();
                    break;
                case "deletPrinterButton": // "Delete Printer"
                    _printersGridControl.DeletePrinter();
                    break;
                case "propertiesPrinterButton": // "Printer Properties"
                    _printersGridControl.PropertiesPrinter();
                    break;
                case "btnRefresh": // "Refresh"
                    _printersGridControl.RefreshDataSet(false);
                    break;
                case "ExecuteSearchButton": // "Execute Search"
                    SearchNow();
                    break;
                case "ConfigButton": //"Configuration";
                    Configuration();
                    break;
                case "SnmpButton": //"Snmp Entries";
                    Snmp();
                    break;
                case "HttpButton": //"Http Credential"
                    Http();
                    break;
                case "btnPrinterImporter": //"Importação Impressora";
                    Printers();
                    break;
                case "MonitorationInfoButton":
                    _printersGridControl.MonitorationPrinter();
                    break;
                case "btnGroupss": //"Importação Grupo"
                    GroupImporter();
                    break;
                case "btnCredits": //"Importação Crédito"
                    QuotesImporter();
                    break;
                case "btnAccounts": //"Importação Conta"
                    Accounts();
                    break;
                case "btnPhysicalIdentifiers": //"Importação Identificador físico"
                    PhysicalIdentifiers();
                    break;
                case "btnPINCodes": //"Importação Código PIN"
                    PinCodes();
                    break;
                case "btnUsersByCSV":
                    UserBy_Csv();
                    break;
                case "UsersAliasesButton":
                    UsersAliasesButton();
                    break;
                case "btnUsersPerDomainController":
                    DomainController();
                    break;
                case "OldDomainsIntegration": //"Integração com Domínios";
                    DomainIntegration();
                    break;
                case "IntegrationSyncDomain":
                    DomainSync();
                    break;
                case "btnSelectableAccounts": //"Contas Selecionáveis";
                    SelectableAccounts();
                    break;
                case "btnDefaultEmail": // "E-mail padrão"

                    DefaultEmail();
                    break;
                case "NovellButton":
                    Novell();
                    break;
                case "SapButton":
                    Sap();
                    break;
                case "btnCypress":
                    Cypress();
                    break;
                case "btnSplashFiery":
                    SplashFiery();
                    break;
                case "JobsButton":
                    GenericJobs();
                    break;
                case "btnErpImporter":
                    ErpImporter();
                    break;
                case "SynctormeTroServerButton":
                    SynctormeTroServerButton();
                    break;
                case "btnConfigProxy":
                    ConfigProxy();
                    break;
                case "SettingsButton":
                    ServerSettings();
                    break;
                case "btnMonitoredData": //"Monitoração de dados";
                    ServerMonitoration();
                    break;
                case "btnServerAuthentication": //"Configuração de autenticação de usuários";
                    ServerAuthentication();
                    break;
                case "btnAutomaticUpdater":
                    AutomaticUpdater();
                    break;
                case "btnSendData": //"Envio de Dados"
                    SendDataConfig();
                    break;
                case "btnToolWindowsAuthentication":
                    ShowFormWindowsAuthentication();
                    break;
                case "ConfigEmailAlert":
                    ShowEmailAlertConfiguration();
                    break;
                case "btn360Sync":
                    Sync360();
                    break;
                case "btnScanFlowSetup":
                    ScanFlowSetup();
                    break;
                case "btnRecovery":
                    Recovery();
                    break;
                case "btnSystemHelp"://"Help";
                    Help();
                    break;
                case "btnSystemAbout"://"About";
                    About();
                    break;
                case "btnSystemOptions"://"Opções";
                    SystemOptions();
                    break;
                case "btnPrintersSyncNow"://"Sincronizar agora";
                    SynchronizeMPSData();
                    break;
                case "btnSysteExit"://"Exit";
                    // Close raises FormClosing, which can cancel it while a forced sync is still
                    // running.
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Opens the synchronized-domains settings dialog modally. This is the action behind
        /// IntegrationSyncDomain.
        /// </summary>
        private void DomainSync()
        {
            var form = new SynchronizedDomainsSettingsForm();
            form.ShowDialog();
        }

        private void ShowEmailAlertConfiguration()
        {
            FormConfigSendEmail form = new FormConfigSendEmail();
            form.ShowDialog();
        }

        private void ShowFormWindowsAuthentication()
        {
            FormConfigWindowsAuthentication formConfigWindowsAuthentication = new FormConfigWindowsAuthentication();
            formConfigWindowsAuthentication.ShowDialog();
        }

        /// <summary>
        /// Entry point for the sync-now button. In Local server mode it only shows a warning.
        /// Otherwise it starts StartPrintersSyncNow on a new thread, and that worker disables the
        /// button itself.
        /// </summary>
        public void SynchronizeMPSData()
        {
            if (Settings.ServerType == Business.ServerSettings.ServerType.Local)
            {
                MessageBox.Show(ResourceHelper.GetString("TormeTroHostSynchronizeMPSDataDisable"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A new thread is created on every call. The field keeps only the latest one, which is
            // the one FormClosing checks.
            this._printersDataSyncNow = new Thread(StartPrintersSyncNow);
            this._printersDataSyncNow.Start();
        }

        /// <summary>
        /// Thread-aware setter for the sync-now button. DockWithinContainer is this form (set in
        /// InitializeComponent), so InvokeRequired tells whether the caller is off the UI thread.
        /// </summary>
        public void SetPrinterSyncNowEnabledProperty(bool enabled)
        {
            if (ToolbarsManager.DockWithinContainer.InvokeRequired)
            {
                // Invoke blocks the sync worker until the UI thread has applied the change, so the
                // button is disabled before the services are stopped.
                this.Invoke(new SetEnabledCallback(PrinterSyncNowEnabledProperty), new object[] { enabled });
            }
            else
            {
                PrinterSyncNowEnabledProperty(enabled);
            }
        }

        private void PrinterSyncNowEnabledProperty(bool enabled)
        {
            ToolbarsManager.Tools["btnPrintersSyncNow"].SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Inicia a sincronização de todos os arquivos de dados de impressoras
        /// </summary>
        private void StartPrintersSyncNow()
        {
            try
            {
                this.SetPrinterSyncNowEnabledProperty(false);

                // The monitor is stopped before the host. The finally block starts them in reverse
                // order. Both calls pass the same 30000 value.
                this._serviceManager.Stop(SERVICE_NAME_PRINTERS_MONITOR, 30000);
                this._serviceManager.Stop(SERVICE_NAME_HOST, 30000);

                PrintersMonitor.Service.Service service = new PrintersMonitor.Service.Service();
                // Runs one monitoring pass directly in this process while the service is stopped.
                service.Monitorarion(true);

                // Files are consolidated before they are sent, so the send step works on the
                // consolidated output.
                NslFile.ConsolidatePrintersDataFiles();
                SenderWay.SendPrintersDataFiles();
            }
            catch (Exception ex)
            {
                // Failures are only written to the Windows event log, and the user sees no
                // message.
                TraceHelper.WriteInEventVwr("Falha ao realizar sincronia forçada dos dados das impressoras: " + ex.Message, EventLogEntryType.Error);
            }
            finally
            {
                // Runs even after an exception, so the services are not left stopped by a failed
                // sync.
                this._serviceManager.Start(SERVICE_NAME_HOST, 30000);
                this._serviceManager.Start(SERVICE_NAME_PRINTERS_MONITOR, 30000);
                SetPrinterSyncNowEnabledProperty(true);
            }
        }

        private void DefaultEmail()
        {
            var oFormSelectableAccounts = new FormDefaultSender();
            oFormSelectableAccounts.ShowDialog();
        }

        private void SelectableAccounts()
        {
            var wizard = new SelectableAccountsImportWizard();
            wizard.ShowDialog();
        }

        private void Help()
        {
            // Reads the LocalizeLanguage registry value from the 64-bit view, defaulting to pt-BR,
            // and lowercases it. Only pt-br, en-us and es-es open a help page, so any other value
            // makes Help do nothing.
            switch (Registry.Read64(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\Framework\\Globalization", "LocalizeLanguage", "pt-BR").ToString().ToLower())
            {
                case "pt-br":
                    Process.Start("https://docs.example/downloads/#/pt-br");
                    break;
                case "en-us":
                    Process.Start("https://docs.example/downloads/#/en-us");
                    break;
                case "es-es":
                    Process.Start("https://docs.example/downloads/#/es-es");
                    break;
            }
        }

        /// <summary>
        /// Opens the printer import wizard with this form as owner. The grid is reloaded only when
        /// the wizard returns OK.
        /// </summary>
        private void Printers() //IMPRESSORAS
        {
            var printersImporterWizard = new PrintersImporterWizard();
            if (printersImporterWizard.ShowDialog(this) == DialogResult.OK)
                _printersGridControl.RefreshDataSet(false);
        }

        private void SendDataConfig()
        {
            // Opens the configurations form with the flag set to true. SystemOptions opens the
            // same form with false.
            var configurations = new FormConfigurations(true);
            configurations.ShowDialog(this);
        }

        private void SynctormeTroServerButton()
        {
            var formSynchronizationSettings = new FormSynchronizationSettings();
            formSynchronizationSettings.ShowDialog();
        }

        private void DomainIntegration()
        {
            var formDomainIntegration = new FormDomainIntegration();
            formDomainIntegration.ShowDialog();
        }

        private void UsersAliasesButton()
        {
            var aliasWizard = new Business.WizardsImporter.AliasesSync.UI.BaseWizardForm();
            aliasWizard.ShowDialog();
            // ShowDialog does not dispose a form when it closes, so the wizard is disposed
            // explicitly once it returns.
            aliasWizard.Dispose();
        }

        private void AutomaticUpdater()
        {
            var updater = new FormAutomaticUpdater();
            updater.ShowDialog();
            updater.Dispose();
        }

        private void ConfigProxy()
        {
            var configureProxyForm = new FormConfigProxyServer();
            configureProxyForm.ShowDialog();
            configureProxyForm.Dispose();
        }

        private void ErpImporter()
        {
            var formWizard = new Business.WizardsImporter.ErpImporter.BaseWizardForm();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void About()
        {
            var formAbout = new FormAbout { Owner = this };
            formAbout.ShowDialog();
            formAbout.Dispose();
        }

        private void SystemOptions()
        {
            var formConfigurations = new FormConfigurations(false);
            formConfigurations.ShowDialog(this);
            formConfigurations.Dispose();
        }

        private void ServerAuthentication()
        {
            var formAccessCOntrolSettings = new FormAccessControlSettings();
            formAccessCOntrolSettings.ShowDialog();
            formAccessCOntrolSettings.Dispose();
        }

        private void ServerMonitoration()
        {
            var formServerMonitoration = new FormServerMonitoration(_isHostMonitoringConfigurationModeCloud);
            formServerMonitoration.ShowDialog();
            formServerMonitoration.Dispose();
        }

        private void ServerSettings()
        {
            var formServerSettings = new FormServerSettings();
            formServerSettings.ShowDialog();
            formServerSettings.Dispose();
        }

        private void GenericJobs()
        {
            var formWizard = new FrmConfigGenericJobs();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void SplashFiery()
        {
            var formWizard = new FrmMain();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void Cypress()
        {
            var formWizard = new frmConfigErpCypress();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void Sap()
        {
            var formWizard = new frmConfigErpSAP();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void Novell()
        {
            var formWizard = new frmConfigNovell();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void PhysicalIdentifiers()
        {
            new CardIDProcess().ShowDialog();
        }

        private void DomainController()
        {
            var formWizard = new AdImporterWizard();
            formWizard.ShowDialog();
            formWizard.Dispose();
        }

        private void UserBy_Csv()
        {
            var wizard = new FileImporterWizard();
            wizard.ShowDialog();
            wizard.Dispose();
        }

        private void PinCodes()
        {
            var wizard = new FormWizardPinCodeImporter();
            wizard.ShowDialog();
            wizard.Dispose();
        }

        private void Accounts()
        {
            var wizard = new AccountsImportWizard();
            wizard.ShowDialog();
            wizard.Dispose();
        }

        private void GroupImporter()
        {
            new GroupProcess().ShowDialog();
        }

        private void QuotesImporter()
        {
            var wizard = new QuotasWizardForm();
            wizard.ShowDialog();
            wizard.Dispose();
        }

        private void Http()
        {
            var programDefinitionHttp = new FormHttpCredentials(_isHostMonitoringConfigurationModeCloud);
            programDefinitionHttp.ShowDialog();
            programDefinitionHttp.Dispose();
        }

        private void Snmp()
        {
            var programDefinition = new FormSnmpEntries(_isHostMonitoringConfigurationModeCloud);
            programDefinition.ShowDialog();
            programDefinition.Dispose();
        }

        /// <summary>
        /// Opens the discovery settings dialog. In Local server mode it shows a warning and returns
        /// instead.
        /// </summary>
        private void Configuration()
        {
            if (Settings.ServerType == Business.ServerSettings.ServerType.Local)
            {
                MessageBox.Show(ResourceHelper.GetString("TormeTroHostLocalSearchPrintersDisable"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The form passes itself to the dialog's constructor.
            var searchParameters = new FormSearchPrinters(this);
            searchParameters.ShowDialog();
            // Runs after the dialog closes so the Execute button matches the broadcast and unicast
            // settings as they are now stored.
            VerifySettingsSearch();
            searchParameters.Dispose();
        }

        /// <summary>
        /// Acts as a start/cancel toggle for the Execute Search button, depending on _isRunning.
        /// </summary>
        private void SearchNow()
        {
            if (_isRunning == false)
            {
                // Communities are loaded on the UI thread before the worker starts, because
                // ExecuteSearch and the found-printer handler both read this list.
                _snmpEntries = SnmpEntry.GetAllSnmpCommunities();

                // Muda o texto do botão após a inicialização (invocado por única vez)
                ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Caption = ResourceHelper.GetString("Running");

                // The worker sets _isRunning itself, so the flag only turns true once the thread
                // is running.
                _threadSearch = new Thread(ExecuteSearch);
                _threadSearch.Start();
            }
            else
            {
                // The resource text holds literal \n and \r sequences, which are turned into real
                // line breaks before the found count is formatted into {0}. Any answer other than
                // Yes leaves the search running.
                if (MessageBox.Show(String.Format(ResourceHelper.GetString("EquipmentWereFoundSoFar").Replace(@"\n", "\n").Replace(@"\r", "\r"), _printerFoundCount), ResourceHelper.GetString("Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                // Cancels the discovery engine if it is still running, then aborts the worker
                // thread, clears the flag and restores the button caption.
                lock (_discoveryPrintersManager)
                {
                    if (_discoveryPrintersManager.IsRunning)
                        _discoveryPrintersManager.Cancel();

                    if (_threadSearch.IsAlive)
                        _threadSearch.Abort();

                    _isRunning = false;
                    // Muda o texto do botão após a inicialização (invocado por única vez)
                    ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Caption = ResourceHelper.GetString("ExecuteNow");
                }
            }
        }

        /// <summary>
        /// Body of the search worker thread. It builds a discovery engine from the read-only
        /// communities in _snmpEntries, hooks the found-printer event, starts the engine and blocks
        /// until the engine reports it is no longer running.
        /// </summary>
        private void ExecuteSearch()
        {
            _isRunning = true;
            // The count is reset per search, so the cancel prompt reports only printers found in
            // this run.
            _printerFoundCount = 0;

            _discoveryPrintersManager = new ManagerDiscoveryPrinters(ManagerDiscoveryPrinters.GetOnlyReadCommunities(_snmpEntries));

            _discoveryPrintersManager.FoundPrinterDeviceEvent
                                    += new ManagerDiscoveryPrinters.FindPrinterDevice(m_FoundPrinterDeviceEvent);

            _discoveryPrintersManager.Start();

            // Waits 2000 ms before the first IsRunning check, then polls every 100 ms. The
            // engine's running state is only checked after this delay.
            Thread.Sleep(2000);

            while (_discoveryPrintersManager.IsRunning)
            {
                Thread.Sleep(100);
            }
            // Clears the flag so the next click of the button starts a new search instead of
            // offering to cancel.
            _isRunning = false;

            //Alterando o texto do botão APENAS SE ele não for nulo
            // Assim previne que o _threadSearch esteja vivo após o fechamento do Form 
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    // The caption is changed through BeginInvoke because toolbar tools belong to
                    // the UI thread. BeginInvoke does not wait, so the worker can finish right
                    // away.
                    ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Caption = ResourceHelper.GetString("ExecuteNow");
                });
        }

        /// <summary>
        /// Evento executado sempre que uma impressora é encontrada durante o processo de descoberta.
        /// </summary>
        /// <param name="printerDevice"></param>
        private void m_FoundPrinterDeviceEvent(PrinterDevice printerDevice)
        {
            // Saves the device with the current SNMP entries. A null result means nothing was
            // saved, so the grid and count are left unchanged. The count grows by one for each
            // non-null result.
            PrinterDevice printerDeviceFound = ManagerDiscoveryPrinters.SaveFoundPrinterDevice(printerDevice, _snmpEntries);
            if (printerDeviceFound != null)
            {
                _printersGridControl.GridAddPrinter(printerDeviceFound);
                _printerFoundCount++;
            }
        }

        /// <summary>
        /// Load handler. It narrows the application menu's right tool area to 1 pixel, reapplies
        /// captions, sets the Execute button from the discovery settings and, in cloud mode,
        /// disables printer editing actions.
        /// </summary>
        private void FormAdmistrationII_Load(object sender, EventArgs e)
        {
            ToolbarsManager.Ribbon.ApplicationMenu.ToolAreaRight.MaxWidth = 1;
            ToolbarsManager.Ribbon.ApplicationMenu.ToolAreaRight.Settings.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            LoadResourcesHelper();
            VerifySettingsSearch();

            if (_isHostMonitoringConfigurationModeCloud)
            {
                DisablePrinterActions();
            }
        }

        /// <summary>
        /// Disables add, delete, discovery configuration and printer import. Only the Load handler
        /// calls this, and only in cloud mode.
        /// </summary>
        private void DisablePrinterActions()
        {
            ToolbarsManager.Tools["AddPrinterButton"].SharedProps.Enabled = false;
            ToolbarsManager.Tools["deletPrinterButton"].SharedProps.Enabled = false;
            ToolbarsManager.Tools["ConfigButton"].SharedProps.Enabled = false;
            ToolbarsManager.Tools["btnPrinterImporter"].SharedProps.Enabled = false;
        }

        /// <summary>
        /// Faz a verificação para ver se é possível realizar uma busca, que pode ser: Broadcast ou Unicast
        /// </summary>
        private void VerifySettingsSearch()
        {
            if (!AdvancedSettings.DiscoverySettings.BroadcastSearchEnabled && !AdvancedSettings.DiscoverySettings.UnicastSearchEnabled)
            {
                ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Enabled = false;
            }
            else
            {
                ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Enabled = true;
            }
        }

        /// <summary>
        /// Resource Helper
        /// </summary>
        private void LoadResourcesHelper()
        {
            // The same localized string becomes both the window title and the ribbon caption.
            this.Text = ToolbarsManager.Ribbon.Caption = ResourceHelper.GetString("tormeTroHostAdministration");

            ToolbarsManager.Tools["btnSystemHelp"].SharedProps.Caption = ResourceHelper.GetString("Help");
            ToolbarsManager.Tools["btnSystemAbout"].SharedProps.Caption = ResourceHelper.GetString("About");
            ToolbarsManager.Tools["btnSystemOptions"].SharedProps.Caption = ResourceHelper.GetString("Options");
            ToolbarsManager.Tools["btnSysteExit"].SharedProps.Caption = ResourceHelper.GetString("Quit");

            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Caption = ResourceHelper.GetString("Printers");
            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Groups["printerPanel"].Caption = ResourceHelper.GetString("Printer");
            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Groups["discoveryPanel"].Caption = ResourceHelper.GetString("Search");
            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Groups["ComunicationPanel"].Caption = ResourceHelper.GetString("CommunicationProperties");
            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Groups["MonitorationPanel"].Caption = ResourceHelper.GetString("nMFMonitor");

            ToolbarsManager.Tools["AddPrinterButton"].SharedProps.Caption = ResourceHelper.GetString("Add");
            ToolbarsManager.Tools["deletPrinterButton"].SharedProps.Caption = ResourceHelper.GetString("Remove");
            ToolbarsManager.Tools["propertiesPrinterButton"].SharedProps.Caption = ResourceHelper.GetString("Properties");
            ToolbarsManager.Tools["btnRefresh"].SharedProps.Caption = ResourceHelper.GetString("Refresh");
            ToolbarsManager.Tools["ExecuteSearchButton"].SharedProps.Caption = ResourceHelper.GetString("ExecuteNow");
            ToolbarsManager.Tools["ConfigButton"].SharedProps.Caption = ResourceHelper.GetString("Settings02");
            ToolbarsManager.Tools["SnmpButton"].SharedProps.Caption = ResourceHelper.GetString("SnmpEntries");
            ToolbarsManager.Tools["HttpButton"].SharedProps.Caption = ResourceHelper.GetString("HttpCredential");
            ToolbarsManager.Tools["btnPrinterImporter"].SharedProps.Caption = ResourceHelper.GetString("Printers");
            ToolbarsManager.Tools["btnPrintersSyncNow"].SharedProps.Caption = ResourceHelper.GetString("SincronizeNow");
            ToolbarsManager.Tools["MonitorationInfoButton"].SharedProps.Caption = ResourceHelper.GetString("PrinterIndicators");

            ToolbarsManager.Ribbon.Tabs["TabPrinters"].Groups["ImportationPanel"].Caption = ResourceHelper.GetString("Imports");

            ToolbarsManager.Ribbon.Tabs["TabIntegration"].Caption = ResourceHelper.GetString("Integration");
            ToolbarsManager.Ribbon.Tabs["TabIntegration"].Groups["ModulesPanel"].Caption = ResourceHelper.GetString("ImporterJobs");
            ToolbarsManager.Tools["NovellButton"].SharedProps.Caption = ResourceHelper.GetString("Novell");
            ToolbarsManager.Tools["SapButton"].SharedProps.Caption = ResourceHelper.GetString("Sap");
            ToolbarsManager.Tools["btnCypress"].SharedProps.Caption = ResourceHelper.GetString("Cypress");
            ToolbarsManager.Tools["JobsButton"].SharedProps.Caption = ResourceHelper.GetString("GenricJobs");
            ToolbarsManager.Tools["btnErpImporter"].SharedProps.Caption = ResourceHelper.GetString("ErpImporter");

            ToolbarsManager.Ribbon.Tabs["TabServer"].Caption = ResourceHelper.GetString("Tools");
            ToolbarsManager.Ribbon.Tabs["TabServer"].Groups["ServerPanel"].Caption = ResourceHelper.GetString("Server");
            ToolbarsManager.Tools["SynctormeTroServerButton"].SharedProps.Caption = ResourceHelper.GetString("Sync");
            ToolbarsManager.Tools["btn360Sync"].SharedProps.Caption = ResourceHelper.GetString("Sync");
            ToolbarsManager.Tools["SettingsButton"].SharedProps.Caption = ResourceHelper.GetString("Settings");
            ToolbarsManager.Tools["btnMonitoredData"].SharedProps.Caption = ResourceHelper.GetString("MonitoredData");
            ToolbarsManager.Tools["btnToolWindowsAuthentication"].SharedProps.Caption = ResourceHelper.GetString("WindowsAuthentication");

            ToolbarsManager.Ribbon.Tabs["TabServer"].Groups["EmailConfig"].Caption = ResourceHelper.GetString("ReleaserEmailNotificationConfig");
            ToolbarsManager.Tools["ConfigEmailAlert"].SharedProps.Caption = ResourceHelper.GetString("EmailServerNotification");

            ToolbarsManager.Tools["btnScanFlowSetup"].SharedProps.Caption = ResourceHelper.GetString("SetupScanFlow");
            ToolbarsManager.Tools["btnRecovery"].SharedProps.Caption = ResourceHelper.GetString("BackupHost");

            //Tab Users
            ToolbarsManager.Ribbon.Tabs["TabUsers"].Groups["rbGroupDomains"].Caption = ResourceHelper.GetString("Domais");
            // The Users tab caption is passed through UppercaseFirst, so a resource value of
            // "users" shows as "Users".
            ToolbarsManager.Ribbon.Tabs["TabUsers"].Caption = UppercaseFirst(ResourceHelper.GetString("Users"));
            ToolbarsManager.Ribbon.Tabs["TabUsers"].Groups["ImportofUserPanel"].Caption = ResourceHelper.GetString("ImportofUserPanel");
            ToolbarsManager.Ribbon.Tabs["TabUsers"].Groups["AccessControlPanel"].Caption = ResourceHelper.GetString("Client.FullNamePlural");
            ToolbarsManager.Ribbon.Tabs["TabUsers"].Groups["EmailPanel"].Caption = ResourceHelper.GetString("Sender");
            ToolbarsManager.Tools["btnServerAuthentication"].SharedProps.Caption = ResourceHelper.GetString("ConfigAuth");
            ToolbarsManager.Tools["btnGroupss"].SharedProps.Caption = ResourceHelper.GetString("Groups");
            ToolbarsManager.Tools["btnAccounts"].SharedProps.Caption = ResourceHelper.GetString("Accounts");
            ToolbarsManager.Tools["btnCredits"].SharedProps.Caption = ResourceHelper.GetString("Credits");
            ToolbarsManager.Tools["btnPhysicalIdentifiers"].SharedProps.Caption = ResourceHelper.GetString("PhysicalIdentifiers");
            ToolbarsManager.Tools["btnPINCodes"].SharedProps.Caption = ResourceHelper.GetString("PINCodes");
            ToolbarsManager.Tools["btnUsersByCSV"].SharedProps.Caption = ResourceHelper.GetString("UserByCSV");
            ToolbarsManager.Tools["btnUsersPerDomainController"].SharedProps.Caption = ResourceHelper.GetString("UsersPerDomainController");
            ToolbarsManager.Tools["UsersAliasesButton"].SharedProps.Caption = ResourceHelper.GetString("UsersAliasesButton");
            ToolbarsManager.Tools["btnSendData"].SharedProps.Caption = ResourceHelper.GetString("sendData");
            ToolbarsManager.Tools["btnConfigProxy"].SharedProps.Caption = ResourceHelper.GetString("ProxyConfig");
            ToolbarsManager.Tools["btnAutomaticUpdater"].SharedProps.Caption = ResourceHelper.GetString("AutomaticUpdater");
            ToolbarsManager.Tools["btnSelectableAccounts"].SharedProps.Caption = ResourceHelper.GetString("SelectableAccounts");
            ToolbarsManager.Tools["btnDefaultEmail"].SharedProps.Caption = ResourceHelper.GetString("DefaultSender");

            tabCtrlMain.TabPages["tabPageOverview"].Text = ResourceHelper.GetString("Overview");
            tabCtrlMain.TabPages["tabPagePrinters"].Text = ResourceHelper.GetString("PrinterListTab");
            tabCtrlMain.TabPages["tabPageScheduling"].Text = ResourceHelper.GetString("ImportSchedule");

            // With new authentication, IntegrationSyncDomain gets the domain-integration caption,
            // since the legacy button is hidden. Otherwise the legacy button takes that caption
            // and IntegrationSyncDomain shows the LDAP sync caption.
            if (Settings.NewAuthentication)
            {
                ToolbarsManager.Tools["IntegrationSyncDomain"].SharedProps.Caption = ResourceHelper.GetString("DomainsIntegrationBtn");
            }
            else
            {
                ToolbarsManager.Tools["OldDomainsIntegration"].SharedProps.Caption = ResourceHelper.GetString("DomainsIntegrationBtn");
                ToolbarsManager.Tools["IntegrationSyncDomain"].SharedProps.Caption = ResourceHelper.GetString("LdapDomainSync");
            }
        }

        /// <summary>
        /// Capitalizes only the first character, using the current culture, and leaves the rest as
        /// is. Null or empty input returns an empty string instead of throwing on s[0].
        /// </summary>
        private static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }

            return char.ToUpper(s[0]) + s.Substring(1);
        }

        private void ToolbarsManager_BeforeApplicationMenuDropDown(object sender, CancelEventArgs e)
        {
        }

        private void ToolbarsManager_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling here means the toolbar list dropdown never opens, consistent with the
            // locked, non-customizable toolbar settings.
            e.Cancel = true;
        }
        private void ToolbarsManager_PropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
        {
            // Any toolbar manager property change forces the ribbon back to its expanded state, so
            // the user cannot keep it minimized.
            ToolbarsManager.Ribbon.IsMinimized = false;
        }

        private void tabCtrlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Runs before every tab switch, including ones done in code, and enables the printer
            // tools only for the printer grid tab. It applies the same rule SetStartTab uses.
            EnablePrinterControls(e.TabPage == tabPagePrinters);
        }

        private void FormAdmistration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the sync worker is alive, closing is refused with a warning. Its finally block
            // must be allowed to restart the services.
            if (_printersDataSyncNow != null && _printersDataSyncNow.IsAlive)
            {
                MessageBox.Show(ResourceHelper.GetString("TormeTroHostSynchronizeMPSDataCloseWarning").Replace(@"\r\n", "\r\n"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }

            // On a normal close both services are started, host first, with the same 30000 value
            // used by the sync.
            this._serviceManager.Start(SERVICE_NAME_HOST, 30000);
            this._serviceManager.Start(SERVICE_NAME_PRINTERS_MONITOR, 30000);
        }

        private void tabPageOverview_SizeChanged(object sender, EventArgs e)
        {
            // SizeChanged can fire before the constructor has created the overview control, hence
            // the null check. The header is kept 128 narrower than the control: a control 1000
            // wide gets an 872 wide header.
            if (_overviewControl != null && tabPageOverview != null)
                _overviewControl.pnlHeader.Width = _overviewControl.Width - 128;
        }

        private void Sync360()
        {
            var sync360Form = new _360SyncForm();
            sync360Form.ShowDialog();
        }

        private void ScanFlowSetup()
        {
            var sync360Form = new ScanFlowSetupForm();
            sync360Form.ShowDialog();
        }

        private void Recovery()
        {
            var sync360Form = new RecoveryForm();
            sync360Form.ShowDialog();
        }

        #region: Windows.Forms Generated Stuff

        /// <summary>
        /// Disposing the designer container also disposes the toolbars manager, which was created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. Ribbon tabs and groups hold tool instances that refer to
        /// shared tool definitions by key, and the definitions are registered in
        /// ToolbarsManager.Tools with their images and default captions. The method also wires the
        /// ToolClick, Selecting, SizeChanged, Load and FormClosing handlers. The default captions
        /// here are replaced by LoadResourcesHelper.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance("sssss");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemAbout");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSysteExit");
            Infragistics.Win.UltraWinToolbars.ContextualTabGroup contextualTabGroup1 = new Infragistics.Win.UltraWinToolbars.ContextualTabGroup("contextualTabGroup1");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("TabPrinters");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("printerPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddPrinterButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("deletPrinterButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("propertiesPrinterButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MonitorationInfoButton");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("discoveryPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExecuteSearchButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigButton");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ComunicationPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SnmpButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HttpButton");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("MonitorationPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnMonitoredData");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrintersSyncNow");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ImportationPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrinterImporter");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("TabUsers");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup15 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("rbGroupDomains");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OldDomainsIntegration");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("IntegrationSyncDomain");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup18 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ImportofUserPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnGroupss");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCredits");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAccounts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPhysicalIdentifiers");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPINCodes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUsersByCSV");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUsersPerDomainController");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UsersAliasesButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSelectableAccounts");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup23 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("AccessControlPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnServerAuthentication");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup24 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EmailPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDefaultEmail");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab3 = new Infragistics.Win.UltraWinToolbars.RibbonTab("TabIntegration");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup26 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ModulesPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NovellButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SapButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCypress");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSplashFiery");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("JobsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnErpImporter");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab4 = new Infragistics.Win.UltraWinToolbars.RibbonTab("TabServer");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup32 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ServerPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SynctormeTroServerButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66360Sync = new Infragistics.Win.UltraWinToolbars.ButtonTool("btn360Sync");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SettingsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSendData");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup33 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("internetPanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnConfigProxy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnToolWindowsAuthentication");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup34 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("updatePanel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAutomaticUpdater");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroupExceptionEmail = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EmailConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolConfigExceptionEmail = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigEmailAlert");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroupScanFlow = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ScanFlowGroup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolScanFlow = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnScanFlowSetup");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroupBackup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Backup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolBackup = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRecovery");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4p = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddPrinterButton");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5p = new Infragistics.Win.UltraWinToolbars.ButtonTool("deletPrinterButton");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6p = new Infragistics.Win.UltraWinToolbars.ButtonTool("propertiesPrinterButton");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelToolSearchDescription = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelTool1");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerToolSearchBegin = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("PopupControlContainerTool1");
            Infragistics.Win.UltraWinToolbars.MaskedEditTool maskedEditToolSearchEnd = new Infragistics.Win.UltraWinToolbars.MaskedEditTool("MaskedEditTool1");
            Infragistics.Win.UltraWinToolbars.TextBoxTool textBoxToolCommunity = new Infragistics.Win.UltraWinToolbars.TextBoxTool("TextBoxTool1");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8p = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExecuteSearchButton");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9p = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigButton");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10p = new Infragistics.Win.UltraWinToolbars.ButtonTool("SnmpButton");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11p = new Infragistics.Win.UltraWinToolbars.ButtonTool("HttpButton");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnGroups");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnGroupss");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCredits");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAccounts");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPhysicalIdentifiers");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPINCodes");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUsersByCSV");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUsersPerDomainController");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52p = new Infragistics.Win.UltraWinToolbars.ButtonTool("NovellButton");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53p = new Infragistics.Win.UltraWinToolbars.ButtonTool("SapButton");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCypress");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSplashFiery");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56p = new Infragistics.Win.UltraWinToolbars.ButtonTool("JobsButton");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnErpImporter");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58p = new Infragistics.Win.UltraWinToolbars.ButtonTool("SynctormeTroServerButton");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59p = new Infragistics.Win.UltraWinToolbars.ButtonTool("SettingsButton");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnMonitoredData");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("StateButtonTool1", string.Empty);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemHelp");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemAbout");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnServerAuthentication");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSystemOptions");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3335 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSysteExit");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGallery1 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("PopupGalleryTool1");
            Infragistics.Win.UltraWinToolbars.PopupGalleryTool popupGallery2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("PopupGalleryTool2");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool16 = new Infragistics.Win.UltraWinToolbars.LabelTool("Just a test");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool = new Infragistics.Win.UltraWinToolbars.LabelTool("Just a test");
            Infragistics.Win.UltraWinToolbars.FontListTool fontListTool1 = new Infragistics.Win.UltraWinToolbars.FontListTool("FontListTool1");
            Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("ListTool1");
            Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("ListTool2");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool10 = new Infragistics.Win.UltraWinToolbars.LabelTool("_________________");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnConfigProxy");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("StateButtonTool2", string.Empty);
            Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowListTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAutomaticUpdater");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAliases = new Infragistics.Win.UltraWinToolbars.ButtonTool("AliasesButton");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDomainsIntegration1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolDomainsIntegration");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolUsersAliases = new Infragistics.Win.UltraWinToolbars.ButtonTool("UsersAliasesButton");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDataSend1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDataSend");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSendData");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrinterImporter");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnSelectableAccounts");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EmailSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDefaultEmail");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPrintersSyncNow");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65p = new Infragistics.Win.UltraWinToolbars.ButtonTool("MonitorationInfoButton");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool toolConfigureDNSTesting = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnToolWindowsAuthentication");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConfigEmailAlert");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSync = new Infragistics.Win.UltraWinToolbars.ButtonTool("LDAP Domain Synchronization");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDomainSync = new Infragistics.Win.UltraWinToolbars.ButtonTool("domainSync");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDomainsIntegration = new Infragistics.Win.UltraWinToolbars.ButtonTool("OldDomainIntegration");
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOldIntegrationDomain = new Infragistics.Win.UltraWinToolbars.ButtonTool("OldDomainsIntegration");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolIntegrationDomain = new Infragistics.Win.UltraWinToolbars.ButtonTool("IntegrationSyncDomain");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66360 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btn360Sync");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34p = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnScanFlowSetup");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57r = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRecovery");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdmistration));
            this.FormAdmistrationII_Fill_Panel = new System.Windows.Forms.Panel();
            this.tabCtrlMain = new System.Windows.Forms.TabControl();
            this.tabPageOverview = new System.Windows.Forms.TabPage();
            this.tabPagePrinters = new System.Windows.Forms.TabPage();
            this.tabPageScheduling = new System.Windows.Forms.TabPage();
            this._FormAdmistrationII_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._FormAdmistrationII_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FormAdmistrationII_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.FormAdmistrationII_Fill_Panel.SuspendLayout();
            this.tabCtrlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // FormAdmistrationII_Fill_Panel
            // 
            this.FormAdmistrationII_Fill_Panel.Controls.Add(this.tabCtrlMain);
            this.FormAdmistrationII_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormAdmistrationII_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormAdmistrationII_Fill_Panel.Location = new System.Drawing.Point(4, 146);
            this.FormAdmistrationII_Fill_Panel.Name = "FormAdmistrationII_Fill_Panel";
            this.FormAdmistrationII_Fill_Panel.Size = new System.Drawing.Size(1082, 570);
            this.FormAdmistrationII_Fill_Panel.TabIndex = 8;
            // 
            // tabCtrlMain
            // 
            this.tabCtrlMain.Controls.Add(this.tabPageOverview);
            this.tabCtrlMain.Controls.Add(this.tabPagePrinters);
            this.tabCtrlMain.Controls.Add(this.tabPageScheduling);
            this.tabCtrlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrlMain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabCtrlMain.Location = new System.Drawing.Point(0, 0);
            this.tabCtrlMain.Name = "tabCtrlMain";
            this.tabCtrlMain.Padding = new System.Drawing.Point(10, 5);
            this.tabCtrlMain.SelectedIndex = 0;
            this.tabCtrlMain.Size = new System.Drawing.Size(1082, 570);
            this.tabCtrlMain.TabIndex = 8;
            this.tabCtrlMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrlMain_Selecting);
            // 
            // tabPageOverview
            // 
            this.tabPageOverview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tabPageOverview.Location = new System.Drawing.Point(4, 28);
            this.tabPageOverview.Name = "tabPageOverview";
            this.tabPageOverview.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOverview.Size = new System.Drawing.Size(1074, 538);
            this.tabPageOverview.TabIndex = 0;
            this.tabPageOverview.Text = "Visão geral";
            this.tabPageOverview.UseVisualStyleBackColor = true;
            this.tabPageOverview.SizeChanged += new System.EventHandler(this.tabPageOverview_SizeChanged);
            // 
            // tabPagePrinters
            // 
            this.tabPagePrinters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tabPagePrinters.Location = new System.Drawing.Point(4, 28);
            this.tabPagePrinters.Name = "tabPagePrinters";
            this.tabPagePrinters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrinters.Size = new System.Drawing.Size(1074, 513);
            this.tabPagePrinters.TabIndex = 1;
            this.tabPagePrinters.Text = "Impressoras";
            this.tabPagePrinters.UseVisualStyleBackColor = true;
            // 
            // tabPageScheduling
            // 
            this.tabPageScheduling.Location = new System.Drawing.Point(4, 28);
            this.tabPageScheduling.Name = "tabPageScheduling";
            this.tabPageScheduling.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageScheduling.Size = new System.Drawing.Size(1074, 513);
            this.tabPageScheduling.TabIndex = 2;
            this.tabPageScheduling.Text = "Agendamentos de Importação";
            this.tabPageScheduling.UseVisualStyleBackColor = true;
            // 
            // _FormAdmistrationII_Toolbars_Dock_Area_Left
            // 
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 146);
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.Name = "_FormAdmistrationII_Toolbars_Dock_Area_Left";
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(4, 570);
            this._FormAdmistrationII_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
            // 
            // ToolbarsManager
            // 
            this.ToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
            this.ToolbarsManager.DesignerFlags = 1;
            this.ToolbarsManager.DockWithinContainer = this;
            this.ToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolbarsManager.LockToolbars = true;
            this.ToolbarsManager.MiniToolbar.AutoShow = Infragistics.Win.UltraWinToolbars.MiniToolbarAutoShow.Never;
            this.ToolbarsManager.Office2007UICompatibility = false;
            this.ToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.AccessibleDescription = "dfdfdfd";
            this.ToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.AccessibleName = "dfdfdfdfd";
            appearance1.Cursor = System.Windows.Forms.Cursors.Default;
            this.ToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.Settings.Appearance = appearance1;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance2.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.ToolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.Settings.EditAppearance = appearance2;
            this.ToolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool34});
            this.ToolbarsManager.Ribbon.Caption = "tormeTro Host";
            this.ToolbarsManager.Ribbon.GroupSettings.CanCollapse = Infragistics.Win.DefaultableBoolean.False;
            contextualTabGroup1.Caption = "Printers";
            contextualTabGroup1.GroupSettings.CanCollapse = Infragistics.Win.DefaultableBoolean.False;
            contextualTabGroup1.Key = "contextualTabGroup1";
            this.ToolbarsManager.Ribbon.NonInheritedContextualTabGroups.AddRange(new Infragistics.Win.UltraWinToolbars.ContextualTabGroup[] {
            contextualTabGroup1});
            ribbonTab1.Caption = "Printers";
            ribbonGroup1.Caption = "Printer";
            buttonTool4.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool6.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool65.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool65.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool65});
            ribbonGroup2.Caption = "Discovery";
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9});
            ribbonGroup3.Caption = "Comunication Properties";
            buttonTool10.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11});
            ribbonGroup4.Caption = "Monitoration";
            buttonTool13.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool35.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool35});
            ribbonGroup5.Caption = "Importações";
            buttonTool15.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool15.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4,
            ribbonGroup5});
            ribbonTab2.Caption = "User";
            ribbonGroup15.Caption = "Domínios";
            buttonTool40.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool40.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool66.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool40,
            buttonTool66});
            ribbonGroup18.Caption = "Import of User";
            buttonTool41.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool42.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool62.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool43.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool44.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool45.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool46.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool47.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool63.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool63.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool41,
            buttonTool42,
            buttonTool62,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool63});
            ribbonGroup23.Caption = "Controle de acesso";
            buttonTool50.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup23.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool50});
            ribbonGroup24.Caption = "E-mail";
            buttonTool51.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool51});
            ribbonTab2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup15,
            ribbonGroup18,
            ribbonGroup23,
            ribbonGroup24});
            ribbonTab3.Caption = "Integration";
            ribbonGroup26.Caption = "Modules";
            buttonTool52.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool53.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool54.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool55.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool56.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool57.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup26.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57});
            ribbonTab3.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup26});
            ribbonTab4.Caption = "Server";
            ribbonGroup32.Caption = "Server";
            buttonTool58.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool66360Sync.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool66360Sync.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.ImageOnly;
            buttonTool59.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool60.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup32.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool58,
            buttonTool66360Sync,
            buttonTool59,
            buttonTool60});
            ribbonGroup33.Caption = "Internet";
            buttonTool81.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool85.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool85.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup33.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool81,
            buttonTool85});
            ribbonGroup34.Caption = "Update";
            buttonTool61.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup34.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool61});
            ribbonGroupExceptionEmail.Caption = "Alert Email Configuration";
            buttonToolConfigExceptionEmail.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonToolConfigExceptionEmail.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroupExceptionEmail.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolConfigExceptionEmail});
            ribbonGroupScanFlow.Caption = "Digital Shift";
            ribbonGroupScanFlow.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroupScanFlow.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolScanFlow});
            ribbonGroupBackup.Caption = "Backup";
            buttonToolBackup.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonToolBackup.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroupBackup.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolBackup});
            ribbonTab4.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup32,
            ribbonGroup33,
            ribbonGroup34,
            ribbonGroupExceptionEmail,
            ribbonGroupScanFlow,
            ribbonGroupBackup});
            this.ToolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1,
            ribbonTab2,
            ribbonTab3,
            ribbonTab4});
            this.ToolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
            this.ToolbarsManager.Ribbon.ReserveMenuBarKeyTips = false;
            this.ToolbarsManager.Ribbon.Visible = true;
            this.ToolbarsManager.ShowFontNamesInFont = false;
            this.ToolbarsManager.ShowFullMenusDelay = 0;
            this.ToolbarsManager.ShowQuickCustomizeButton = false;
            this.ToolbarsManager.ShowToolTips = false;
            this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.RibbonWithStatusBar;
            this.ToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance3.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressora_adicionar1;
            buttonTool4p.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool4p.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool4p.SharedPropsInternal.Caption = "Add";
            appearance5.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressora_excluir1;
            buttonTool5p.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            buttonTool5p.SharedPropsInternal.Caption = "Delete";
            appearance6.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressora_propriedades1;
            buttonTool6p.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
            buttonTool6p.SharedPropsInternal.Caption = "Properties";
            appearance7.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressora_atualizar1;
            buttonTool7p.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            buttonTool7p.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool7p.SharedPropsInternal.Caption = "Refresh";
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            labelToolSearchDescription.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            labelToolSearchDescription.SharedPropsInternal.Caption = "LabelTool1";
            popupControlContainerToolSearchBegin.SharedPropsInternal.Caption = "PopupControlContainerTool1";
            maskedEditToolSearchEnd.SharedPropsInternal.Caption = "MaskedEditTool1";
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            textBoxToolCommunity.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
            textBoxToolCommunity.SharedPropsInternal.Caption = "TextBoxTool1";
            appearance11.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.procuras_executar_agora1;
            buttonTool8p.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            buttonTool8p.SharedPropsInternal.Caption = "Execute Now";
            appearance12.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.procuras_configuracao1;
            buttonTool9p.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
            buttonTool9p.SharedPropsInternal.Caption = "Configuration";
            appearance13.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.conexao_snmp1;
            buttonTool10p.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            buttonTool10p.SharedPropsInternal.Caption = "SNMP Entries";
            appearance14.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.credenciais_http1;
            buttonTool11p.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            buttonTool11p.SharedPropsInternal.Caption = "HTTP Credentials";
            buttonTool38p.SharedPropsInternal.Caption = "ButtonTool1";
            appearance15.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.grupos;
            buttonTool41p.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            buttonTool41p.SharedPropsInternal.Caption = "Groups";
            appearance16.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.creditos;
            buttonTool42p.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            buttonTool42p.SharedPropsInternal.Caption = "Credits";
            appearance17.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.contas;
            buttonTool62p.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            buttonTool62p.SharedPropsInternal.Caption = "Accounts";
            appearance18.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.identificadores;
            buttonTool43p.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            buttonTool43p.SharedPropsInternal.Caption = "Physical Identifiers";
            appearance19.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.codigos_pin;
            buttonTool44p.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            buttonTool44p.SharedPropsInternal.Caption = "PIN Codes";
            appearance20.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.usuarios_por_csv;
            buttonTool45p.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            buttonTool45p.SharedPropsInternal.Caption = "btnUsers By .CSV";
            appearance21.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.usuarios_por_controlador_de_dominio;
            buttonTool46p.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            buttonTool46p.SharedPropsInternal.Caption = "Users Per Domain Controller";
            appearance22.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.novell;
            buttonTool52p.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
            buttonTool52p.SharedPropsInternal.Caption = "Novell";
            appearance23.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.sap;
            buttonTool53p.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            buttonTool53p.SharedPropsInternal.Caption = "Sap";
            appearance24.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.cypress;
            buttonTool54p.SharedPropsInternal.AppearancesLarge.Appearance = appearance24;
            buttonTool54p.SharedPropsInternal.Caption = "Cypress";
            appearance25.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.splash_fiery;
            buttonTool55p.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            buttonTool55p.SharedPropsInternal.Caption = "Splash/Fiery";
            appearance26.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.formato_padrao;
            buttonTool56p.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
            buttonTool56p.SharedPropsInternal.Caption = "Generic Jobs";
            appearance27.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.importar_erp;
            buttonTool57p.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            buttonTool57p.SharedPropsInternal.Caption = "ERP";
            appearance28.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_sincronizar;
            buttonTool58p.SharedPropsInternal.AppearancesLarge.Appearance = appearance28;
            buttonTool58p.SharedPropsInternal.Caption = "Sincronizar";
            appearance29.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_configuracao;
            buttonTool59p.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            buttonTool59p.SharedPropsInternal.Caption = "Settings";
            appearance30.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.monitorar_dados;
            buttonTool13p.SharedPropsInternal.AppearancesLarge.Appearance = appearance30;
            appearance31.Image = ((object)(resources.GetObject("appearance31.Image")));
            buttonTool13p.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool13p.SharedPropsInternal.Caption = "Monitored Data";
            appearance32.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ajuda;
            buttonTool1p.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            buttonTool1p.SharedPropsInternal.Caption = "Help";
            appearance33.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.sobre;
            buttonTool2p.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            buttonTool2p.SharedPropsInternal.Caption = "About";
            appearance34.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.configurar_autenticacao;
            buttonTool50p.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
            buttonTool50p.SharedPropsInternal.Caption = "Autenticação dos módulos tormeTro";
            appearance35.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.opções;
            buttonTool3p.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            buttonTool3p.SharedPropsInternal.Caption = "Options";
            appearance36.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.sair;
            buttonTool3335.SharedPropsInternal.AppearancesLarge.Appearance = appearance36;
            appearance37.Image = ((object)(resources.GetObject("appearance37.Image")));
            buttonTool3335.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool3335.SharedPropsInternal.Caption = "Exit";
            stateButtonTool1.SharedPropsInternal.Caption = "StateButtonTool1";
            popupGallery1.SharedPropsInternal.Caption = "PopupGalleryTool1";
            popupGallery2.SharedPropsInternal.Caption = "PopupGalleryTool2";
            popupGallery2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool16});
            labelTool.SharedPropsInternal.Caption = "Just a test";
            fontListTool1.SharedPropsInternal.Caption = "FontListTool1";
            listTool1.SharedPropsInternal.Caption = "ListTool1";
            listTool2.SharedPropsInternal.Caption = "ListTool2";
            labelTool10.SharedPropsInternal.Caption = "___________________";
            labelTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance38.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.configuracao_de_proxy;
            buttonTool81p.SharedPropsInternal.AppearancesLarge.Appearance = appearance38;
            buttonTool81p.SharedPropsInternal.Caption = "Configuração de Proxy";
            stateButtonTool2.SharedPropsInternal.Caption = "StateButtonTool2";
            mdiWindowListTool.SharedPropsInternal.Caption = "MDIWindowListTool1";
            appearance39.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.atualizacao_automatica;
            buttonTool61p.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            buttonTool61p.SharedPropsInternal.Caption = "Atualização Automática";
            appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonToolAliases.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
            buttonToolAliases.SharedPropsInternal.Caption = "AliasesButton";
            appearance41.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.integracao_dominios1;
            buttonToolDomainsIntegration1.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            buttonToolDomainsIntegration1.SharedPropsInternal.Caption = "Integração Domínios LDAP/WinNT";
            buttonToolDomainsIntegration1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance42.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.aliases_de_usuarios;
            buttonToolUsersAliases.SharedPropsInternal.AppearancesLarge.Appearance = appearance42;
            buttonToolUsersAliases.SharedPropsInternal.Caption = "Aliases de Usuarios";
            appearance43.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources._1386806182_data_transport;
            buttonToolDataSend1.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            buttonToolDataSend1.SharedPropsInternal.Caption = "Envio de Dados";
            appearance44.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_envio_de_dados;
            buttonTool60p.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
            buttonTool60p.SharedPropsInternal.Caption = "Envio de Dados";
            appearance45.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressoras_importação__01_2;
            buttonTool15p.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            buttonTool15p.SharedPropsInternal.Caption = "Impressoras";
            appearance46.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.selecao_dominio;
            buttonTool63p.SharedPropsInternal.AppearancesLarge.Appearance = appearance46;
            buttonTool63p.SharedPropsInternal.Caption = "Contas Selecionáveis";
            buttonTool94.SharedPropsInternal.Caption = "Configurações";
            appearance47.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.icon_mail;
            buttonTool51p.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            buttonTool51p.SharedPropsInternal.Caption = "E-mail padrão";
            appearance48.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_sincronizar;
            buttonTool35p.SharedPropsInternal.AppearancesLarge.Appearance = appearance48;
            appearance49.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_sincronizar;
            buttonTool35p.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            buttonTool35p.SharedPropsInternal.Caption = "Sincronizar agora";
            buttonTool35p.SharedPropsInternal.CustomizerCaption = "Sincronizar agora";
            appearance50.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.printerinfo1;
            buttonTool65p.SharedPropsInternal.AppearancesLarge.Appearance = appearance50;
            buttonTool65p.SharedPropsInternal.Caption = "Indicators";
            appearance51.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.WindowsAuthenticationIco;
            toolConfigureDNSTesting.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
            toolConfigureDNSTesting.SharedPropsInternal.Caption = "Autenticação Windows";
            appearance52.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.email;
            buttonTool99.SharedPropsInternal.AppearancesLarge.Appearance = appearance52;
            buttonTool99.SharedPropsInternal.Caption = "Email Alert";
            buttonToolSync.SharedPropsInternal.Caption = "LDAP Domain Synchronization";
            appearance53.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ldapsync;
            buttonToolDomainSync.SharedPropsInternal.AppearancesLarge.Appearance = appearance53;
            buttonToolDomainSync.SharedPropsInternal.Caption = "LDAP Domain Synchronization";
            appearance54.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ldapsync;
            buttonToolDomainsIntegration.SharedPropsInternal.AppearancesLarge.Appearance = appearance54;
            buttonToolDomainsIntegration.SharedPropsInternal.Caption = "toolDomainsIntegration";
            appearance55.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.integracao_dominios1;
            buttonToolOldIntegrationDomain.SharedPropsInternal.AppearancesLarge.Appearance = appearance55;
            buttonToolOldIntegrationDomain.SharedPropsInternal.Caption = "IntegrationDomain";
            appearance56.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ldapsync;
            buttonToolIntegrationDomain.SharedPropsInternal.AppearancesLarge.Appearance = appearance56;
            buttonToolIntegrationDomain.SharedPropsInternal.Caption = "IntegrationSyncDomain";
            appearance57.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_sincronizar;
            buttonTool66360.SharedPropsInternal.AppearancesLarge.Appearance = appearance57;
            appearance58.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.servidor_sincronizar;
            buttonTool66360.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
            buttonTool66360.SharedPropsInternal.Caption = "btn360Sync";
            appearance59.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ScanFlow;
            buttonTool34p.SharedPropsInternal.AppearancesLarge.Appearance = appearance59;
            buttonTool34p.SharedPropsInternal.Caption = "btnScanFlowSetup";
            appearance60.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.recovery1;
            buttonTool57r.SharedPropsInternal.AppearancesLarge.Appearance = appearance60;
            buttonTool57r.SharedPropsInternal.Caption = "btnRecovery";
            this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4p,
            buttonTool5p,
            buttonTool6p,
            buttonTool7p,
            labelToolSearchDescription,
            popupControlContainerToolSearchBegin,
            maskedEditToolSearchEnd,
            textBoxToolCommunity,
            buttonTool8p,
            buttonTool9p,
            buttonTool10p,
            buttonTool11p,
            buttonTool38p,
            buttonTool41p,
            buttonTool42p,
            buttonTool62p,
            buttonTool43p,
            buttonTool44p,
            buttonTool45p,
            buttonTool46p,
            buttonTool52p,
            buttonTool53p,
            buttonTool54p,
            buttonTool55p,
            buttonTool56p,
            buttonTool57p,
            buttonTool58p,
            buttonTool59p,
            buttonTool13p,
            buttonTool1p,
            buttonTool2p,
            buttonTool50p,
            buttonTool3p,
            buttonTool3335,
            stateButtonTool1,
            popupGallery1,
            popupGallery2,
            labelTool,
            fontListTool1,
            listTool1,
            listTool2,
            labelTool10,
            buttonTool81p,
            stateButtonTool2,
            mdiWindowListTool,
            buttonTool61p,
            buttonToolAliases,
            buttonToolDomainsIntegration1,
            buttonToolUsersAliases,
            buttonToolDataSend1,
            buttonTool60p,
            buttonTool15p,
            buttonTool63p,
            buttonTool94,
            buttonTool51p,
            buttonTool35p,
            buttonTool65p,
            toolConfigureDNSTesting,
            buttonTool99,
            buttonToolSync,
            buttonToolDomainSync,
            buttonToolDomainsIntegration,
            buttonToolOldIntegrationDomain,
            buttonToolIntegrationDomain,
            buttonTool66360,
            buttonTool34p,
            buttonTool57r});
            this.ToolbarsManager.TransitionAreas = Infragistics.Win.UltraWinToolbars.ToolbarTransitionAreas.Horizontal;
            this.ToolbarsManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ToolbarsManager.BeforeApplicationMenuDropDown += new System.ComponentModel.CancelEventHandler(this.ToolbarsManager_BeforeApplicationMenuDropDown);
            this.ToolbarsManager.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ToolbarsManager_BeforeToolbarListDropdown);
            this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ToolbarsManager.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(this.ToolbarsManager_PropertyChanged);
            // 
            // _FormAdmistrationII_Toolbars_Dock_Area_Right
            // 
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1086, 146);
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.Name = "_FormAdmistrationII_Toolbars_Dock_Area_Right";
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(4, 570);
            this._FormAdmistrationII_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
            // 
            // _FormAdmistrationII_Toolbars_Dock_Area_Top
            // 
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.Name = "_FormAdmistrationII_Toolbars_Dock_Area_Top";
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1090, 146);
            this._FormAdmistrationII_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
            // 
            // _FormAdmistrationII_Toolbars_Dock_Area_Bottom
            // 
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 716);
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.Name = "_FormAdmistrationII_Toolbars_Dock_Area_Bottom";
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1090, 4);
            this._FormAdmistrationII_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
            // 
            // FormAdmistration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1090, 720);
            this.Controls.Add(this.FormAdmistrationII_Fill_Panel);
            this.Controls.Add(this._FormAdmistrationII_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FormAdmistrationII_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._FormAdmistrationII_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._FormAdmistrationII_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 500);
            this.Name = "FormAdmistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Host Administration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAdmistration_FormClosing);
            this.Load += new System.EventHandler(this.FormAdmistrationII_Load);
            this.FormAdmistrationII_Fill_Panel.ResumeLayout(false);
            this.tabCtrlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion: Generated Stuff

    }
}
