/*
 * A WinForms dashboard that shows six status panels for the host: printer monitoring counts, host
 * server health, the MPS and 360 server connections, quota settings and policy settings. Loading
 * the control fills the localized captions and hides the three error panels, then RefreshAllInfo
 * starts one background task per panel and waits for all of them. Each panel's refresh icon can
 * also rerun its own refresh alone on a pool thread. The refresh methods keep per-panel error
 * flags and captured exceptions in fields, and the click handlers on the status labels and details
 * links read those fields later to fill the swap-in error panels and the details dialogs. Control
 * updates from worker threads go through SafeInvoke, and cross-thread checks are switched off in
 * the constructor.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.tormeTro.Host.Cache.Common;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using askResource = JalvaTec.Core.Globalization.ResourceHelper;
using Business = JalvaTec.tormeTro.Host.Business;
using PrinterDevice = JalvaTec.tormeTro.Host.Business.PrinterDevice;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// One user control that holds every panel; each panel is a group of designer labels and
    /// picture boxes that the refresh methods rewrite from worker threads.
    /// </summary>
    public class OverviewControl : UserControl
    {
        #region Class variables

        /// <summary>
        /// Pixels subtracted from the end of a caption label when a value label is placed after it
        /// by lblStatus_SizeChanged.
        /// </summary>
        private const int MINOR_LABELS_OFFSET = 5;
        /// <summary>
        /// Upper bound in milliseconds (two minutes) that RefreshAllInfo waits for all six panel
        /// refreshes to finish.
        /// </summary>
        private const int REFRESH_ALL_INFO_TIMEOUT = 120000;

        /// <summary>
        /// Codes compared against QuotaInfo.QuotasType in GetQuotasControlUnit; an unknown code
        /// falls back to the per-page text, the same as 1.
        /// </summary>
        private const int QUOTA_CONTROL_UNIT_PAGE = 1;
        private const int QUOTA_CONTROL_UNIT_COLOR = 2;
        private const int QUOTA_CONTROL_UNIT_COST = 3;

        /// <summary>
        /// Codes compared against QuotaInfo.QuotasState: 0 shows the quota panel as not configured,
        /// 1 shows blocking behavior, and any other value shows informative behavior.
        /// </summary>
        private const int QUOTA_BEHAVIOR_DISABLED = 0;
        private const int QUOTA_BEHAVIOR_BLOCK = 1;

        /// <summary>
        /// Set by the MPS and 360 refreshes when the connection test produced an error message; the
        /// status label click handlers open the error panel only while the flag is true.
        /// </summary>
        private bool _mpsServerHasError;
        private bool _360serverHasError;

        /// <summary>
        /// One flag per host server check, written by RefreshHostServerInfo and read by the
        /// matching status label click handler to decide whether a click opens the error panel.
        /// </summary>
        private bool _hostAuthenticationHasError;
        private bool _hostPoliciesHasError;
        private bool _hostServicesHasError;

        /// <summary>
        /// Maps each caption label to the value label that must sit right after it; filled in the
        /// constructor and looked up by lblStatus_SizeChanged with the resized caption as key.
        /// </summary>
        Dictionary<Control, Control> _controlsBindMapper;

        /// <summary>
        /// Per-domain failures from the latest authentication test; cleared at the start of each
        /// TestIntegratedDomains run, so a non-empty list means at least one domain failed that
        /// run.
        /// </summary>
        List<IntegratedDomainConnectionException> _integratedDomainsAuthenticationExceptions;

        /// <summary>
        /// A single dialog instance shared by the three host server checks; each status click
        /// rewrites its title and description, and the details link shows it as it was last set.
        /// </summary>
        private FormErrorDescription _hostServicesErrorDescriptionForm;

        /// <summary>
        /// Exceptions captured by the tests so the details dialogs can show full text; the host
        /// policies and services ones are set back to null when their test passes.
        /// </summary>
        private Exception _360ServerException;
        private Exception _mpsServerException;
        private Exception _hostPoliciesException;
        private Exception _hostServicesException;
        private Exception _hostAuthenticationException;

        /// <summary>
        /// Both repositories are fetched from CacheRepositoryIoC the first time they are needed and
        /// then reused for the life of the control.
        /// </summary>
        private IRepositorioQuotaInfo _quotaInfoRepository;
        private IRepositorioPolicy _policyRepository;
        #endregion

        #region UI Controls

        private System.Windows.Forms.PictureBox pbxHostServerRefresh;
        private System.Windows.Forms.Label lblHostServerErrorTitle;
        private System.Windows.Forms.LinkLabel lblHostServerErrorResumeLink;
        private System.Windows.Forms.PictureBox pbxHostServerIcon;
        private System.Windows.Forms.Label lblHostServerTitle;
        private System.Windows.Forms.Label lblHostServerPoliciesStatus;
        private System.Windows.Forms.Label lblHostServerServicesStatus;
        private System.Windows.Forms.Label lblHostServerAuthenticationStatus;
        private System.Windows.Forms.TextBox txtHostServerErrorDescription;
        private System.Windows.Forms.Label lblProductVersion;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Panel pnlMonitorationInfo;
        private System.Windows.Forms.PictureBox pbxMonitorationInfoRefresh;
        private System.Windows.Forms.PictureBox pbxMonitorationInfoPrintersList;
        private System.Windows.Forms.Label lblLastMonitoration;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblMonitoredPrintersValue;
        private System.Windows.Forms.Panel pnlHostServer;
        private System.Windows.Forms.Panel pnl360Server;
        private System.Windows.Forms.PictureBox pbx360ServerRefresh;
        private System.Windows.Forms.Label lbl360ServerEnterpriseNameValue;
        private System.Windows.Forms.Label lbl360Server;
        private System.Windows.Forms.PictureBox pbx360ServerIcon;
        private System.Windows.Forms.Label lbl360ServerConnectionMode;
        private System.Windows.Forms.Label lbl360ServerLastCommunication;
        private System.Windows.Forms.Label lbl360ServerConnectionStatus;
        private System.Windows.Forms.Panel pnlMpsServer;
        private System.Windows.Forms.PictureBox pbxMpsServerRefresh;
        private System.Windows.Forms.Label lblMpsServerEnterpriseNameValue;
        private System.Windows.Forms.Label lblMpsServer;
        private System.Windows.Forms.PictureBox pbxMpsServerIcon;
        private System.Windows.Forms.Label lblMpsServerConnectionMode;
        private System.Windows.Forms.Label lblMpsServerLastCommunication;
        private System.Windows.Forms.Label lblMpsServerConnectionStatus;
        private System.Windows.Forms.Label lblLastMonitorationValue;
        private System.Windows.Forms.Label lblRegisteredPrintersValue;
        private System.Windows.Forms.Label lblMpsServerConnectionStatusValue;
        private System.Windows.Forms.Label lblMpsServerConnectionModeValue;
        private System.Windows.Forms.Label lblMpsServerLastCommunicationValue;
        private System.Windows.Forms.Label lbl360ServerConnectionStatusValue;
        private System.Windows.Forms.Label lbl360ServerConnectionModeValue;
        private System.Windows.Forms.Label lbl360ServerLastCommunicationValue;
        private System.Windows.Forms.Label lblHostServerServicesStatusValue;
        private System.Windows.Forms.Label lblHostServerAuthenticationStatusValue;
        private System.Windows.Forms.Label lblHostServerPoliciesStatusValue;
        private System.Windows.Forms.Label lbl360ServerErrorTitle;
        private System.Windows.Forms.LinkLabel lbl360ServerErrorResume;
        private System.Windows.Forms.TextBox txt360ServerErrorDescription;
        private System.Windows.Forms.Label lblMpsServerErrorTitle;
        private System.Windows.Forms.LinkLabel lblMpsServerErrorResume;
        private System.Windows.Forms.TextBox txtMpsServerErrorDescription;
        private System.Windows.Forms.LinkLabel lblHostServerErrorDetails;
        private System.Windows.Forms.LinkLabel lbl360ServerErrorDetails;
        private System.Windows.Forms.LinkLabel lblMpsServerErrorDetails;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// The *RefreshAnimation picture boxes sit at about the same spot as the matching refresh
        /// icons; the refresh methods show one and hide the other while work is running.
        /// </summary>
        private System.Windows.Forms.PictureBox pbx360ServerRefreshAnimation;
        private System.Windows.Forms.PictureBox pbxMonitorationInfoRefreshAnimation;
        private System.Windows.Forms.PictureBox pbxHostServerRefreshAnimation;
        private System.Windows.Forms.PictureBox pbxMpsServerRefreshAnimation;
        /// <summary>
        /// Public, unlike the other designer controls, so code outside this class can reach the
        /// header panel.
        /// </summary>
        public System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlQuotas;
        private System.Windows.Forms.PictureBox pbxQuotasRefreshAnimation;
        private System.Windows.Forms.Label lblQuotasControlUnitValue;
        private System.Windows.Forms.Label lblQuotasBehaviorValue;
        private System.Windows.Forms.Label lblQuotasTypeValue;
        private System.Windows.Forms.PictureBox pbxQuotasRefresh;
        private System.Windows.Forms.PictureBox pbxQuotasIcon;
        private System.Windows.Forms.Label lblQuotasBehavior;
        private System.Windows.Forms.Label lblQuotasControlUnit;
        private System.Windows.Forms.Label lblQuotasType;
        private System.Windows.Forms.Label lblQuotas;
        private System.Windows.Forms.Panel pnlPolicies;
        private PictureBox pbxRefreshOverviewAnimation;
        private PictureBox pbxRefreshOverview;
        private FlowLayoutPanel pnlFlowLayout;
        private PictureBox pbxPoliciesRefreshAnimation;
        private Label lblPoliciesEnabledValue;
        private PictureBox pbxPoliciesRefresh;
        private PictureBox pbxPoliciesIcon;
        private Label lblPoliciesEnabled;
        private Label lblPolicies;
        private Label lblPoliciesLastSyncValue;
        private Label lblPoliciesLastSync;
        private PictureBox pbxPoliciesView;
        private Panel panel2;
        private Panel panel1;
        private PageSetupDialog pageSetupDialog1;
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the designer controls, registers the caption-to-value label pairs and prepares
        /// the shared error state; no data is loaded until the Load event.
        /// </summary>
        public OverviewControl()
        {
            // Created before InitializeComponent, because the designer code attaches
            // lblStatus_SizeChanged and resizing labels can raise it while the dictionary is still
            // empty.
            this._controlsBindMapper = new Dictionary<Control, Control>();

            // Runs before InitializeComponent so that whatever culture setup it performs is in
            // place on this thread before the controls and resources are built.
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();

            // Starts with empty title and description; the Set*DetailsMessage methods fill it
            // before the details link shows it.
            this._hostServicesErrorDescriptionForm = new FormErrorDescription("", "");

            // Each pair is a caption label and its value label; a SizeChanged on the caption moves
            // the value label using MINOR_LABELS_OFFSET. Any caption wired to
            // lblStatus_SizeChanged but missing here makes the lookup throw, and that handler
            // swallows it.
            this._controlsBindMapper.Add(this.lblLastMonitoration, this.lblLastMonitorationValue);
            this._controlsBindMapper.Add(this.lblHostServerAuthenticationStatus, this.lblHostServerAuthenticationStatusValue);
            this._controlsBindMapper.Add(this.lblHostServerPoliciesStatus, this.lblHostServerPoliciesStatusValue);
            this._controlsBindMapper.Add(this.lblHostServerServicesStatus, this.lblHostServerServicesStatusValue);
            this._controlsBindMapper.Add(this.lblMpsServerConnectionMode, this.lblMpsServerConnectionModeValue);
            this._controlsBindMapper.Add(this.lblMpsServerConnectionStatus, this.lblMpsServerConnectionStatusValue);
            this._controlsBindMapper.Add(this.lblMpsServerLastCommunication, this.lblMpsServerLastCommunicationValue);
            this._controlsBindMapper.Add(this.lbl360ServerConnectionMode, this.lbl360ServerConnectionModeValue);
            this._controlsBindMapper.Add(this.lbl360ServerConnectionStatus, this.lbl360ServerConnectionStatusValue);
            this._controlsBindMapper.Add(this.lbl360ServerLastCommunication, this.lbl360ServerLastCommunicationValue);
            this._controlsBindMapper.Add(this.lblQuotasType, this.lblQuotasTypeValue);
            this._controlsBindMapper.Add(this.lblQuotasBehavior, this.lblQuotasBehaviorValue);
            this._controlsBindMapper.Add(this.lblQuotasControlUnit, this.lblQuotasControlUnitValue);
            this._controlsBindMapper.Add(this.lblPoliciesEnabled, this.lblPoliciesEnabledValue);
            this._controlsBindMapper.Add(this.lblPoliciesLastSync, this.lblPoliciesLastSyncValue);

            // Nulling the authentication exception here gives the details message a known start;
            // only TestIntegratedDomains assigns it later.
            this._integratedDomainsAuthenticationExceptions = new List<IntegratedDomainConnectionException>();
            this._hostAuthenticationException = null;

            // Turns off the WinForms cross-thread check for the whole process, so worker threads
            // in this control can also read control properties directly, as the enterprise name
            // length checks do.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Order matters: captions and placeholders must be set and the error panels hidden before
        /// RefreshAllInfo starts writing values from background tasks.
        /// </summary>
        private void OverviewControl_Load(object sender, EventArgs e)
        {
            LoadResourceHelper();

            EnableHostServerErrorPanel(false);
            EnableMpsServerErrorPanel(false);
            Enable360ServerErrorPanel(false);

            RefreshAllInfo();
        }

        /// <summary>
        /// Fills every caption, placeholder and tooltip from askResource; caption texts end in a
        /// colon, which the details methods later strip with Substring(0, Length - 1).
        /// </summary>
        private void LoadResourceHelper()
        {
            //Toolstrip controls

            toolTip.SetToolTip(this.pbxRefreshOverview, askResource.GetString("Refresh"));

            //Header controls
            this.lblProductVersion.Text = $"v{Business.Settings.Version}";
            // The product name tooltip shows the host key setting rather than a localized string.
            toolTip.SetToolTip(this.lblProductName, Business.Settings.MPSHostKey);

            //Monitored printers info control

            this.lblLastMonitoration.Text = $"{askResource.GetString("LastMonitoration")}:";
            // Date labels start with the dashed placeholder until a refresh supplies a real
            // timestamp.
            this.lblLastMonitorationValue.Text = GetDateTimePlaceholder();
            toolTip.SetToolTip(this.lblMonitoredPrintersValue, askResource.GetString("OnlinePrintersSinceLastMonitoration"));
            toolTip.SetToolTip(this.lblRegisteredPrintersValue, askResource.GetString("RegisteredPrinters"));

            toolTip.SetToolTip(this.pbxMonitorationInfoPrintersList, askResource.GetString("GoToPrintersView"));
            toolTip.SetToolTip(this.pbxMonitorationInfoRefresh, askResource.GetString("Refresh"));

            //Mps server control
            this.lblMpsServer.Text = askResource.GetString("tormeTroMPSServer");
            this.lblMpsServerConnectionStatus.Text = $"{askResource.GetString("Connection")}:";
            this.lblMpsServerConnectionStatusValue.Text = askResource.GetString("NotConfigured");
            this.lblMpsServerConnectionMode.Text = $"{askResource.GetString("ConfigurationMode")}:";
            this.lblMpsServerConnectionModeValue.Text = askResource.GetString("NotConfigured");
            this.lblMpsServerLastCommunication.Text = $"{askResource.GetString("HostLastCommunication")}:";
            // Chained assignment: the placeholder also goes into lblLastMonitorationValue again,
            // which the monitoring refresh overwrites later.
            this.lblMpsServerLastCommunicationValue.Text = this.lblLastMonitorationValue.Text = GetDateTimePlaceholder();
            this.lblMpsServerErrorDetails.Text = askResource.GetString("Details");
            this.lblMpsServerErrorResume.Text = askResource.GetString("OK");
            this.lblMpsServerErrorTitle.Text = $"{askResource.GetString("tormeTroMPSServer")} - {askResource.GetString("Error")}";

            toolTip.SetToolTip(this.pbxMpsServerRefresh, askResource.GetString("Refresh"));

            //360 server control    
            this.lbl360Server.Text = askResource.GetString("tormeTro360Server");
            this.lbl360ServerConnectionStatus.Text = $"{askResource.GetString("Connection")}:";
            this.lbl360ServerConnectionStatusValue.Text = askResource.GetString("NotConfigured");
            this.lbl360ServerConnectionMode.Text = $"{askResource.GetString("ConfigurationMode")}:";
            this.lbl360ServerConnectionModeValue.Text = askResource.GetString("NotConfigured");
            this.lbl360ServerLastCommunication.Text = $"{askResource.GetString("HostLastCommunication")}:";
            // Same chained assignment as the MPS block; it writes the placeholder into
            // lblLastMonitorationValue once more.
            this.lbl360ServerLastCommunicationValue.Text = this.lblLastMonitorationValue.Text = GetDateTimePlaceholder();
            this.lbl360ServerErrorDetails.Text = askResource.GetString("Details");
            this.lbl360ServerErrorResume.Text = askResource.GetString("OK");
            this.lbl360ServerErrorTitle.Text = $"{askResource.GetString("tormeTro360Server")} - {askResource.GetString("Error")}";

            toolTip.SetToolTip(this.pbx360ServerRefresh, askResource.GetString("Refresh"));

            //Host server control   
            this.lblHostServerTitle.Text = askResource.GetString("tormeTroHostServer");
            // The value texts start as not configured; the host refresh replaces them with OK or
            // Error through SetLabelErrorStatus.
            this.lblHostServerAuthenticationStatus.Text = $"{askResource.GetString("Autentication")}:";
            this.lblHostServerAuthenticationStatusValue.Text = askResource.GetString("NotConfigured");
            this.lblHostServerPoliciesStatus.Text = $"{askResource.GetString("Policies")}:";
            this.lblHostServerPoliciesStatusValue.Text = askResource.GetString("NotConfigured");
            this.lblHostServerServicesStatus.Text = $"{askResource.GetString("Services")}:";
            this.lblHostServerServicesStatusValue.Text = askResource.GetString("NotConfigured");
            this.lblHostServerErrorDetails.Text = askResource.GetString("Details");
            this.lblHostServerErrorResumeLink.Text = askResource.GetString("OK");

            toolTip.SetToolTip(this.pbxHostServerRefresh, askResource.GetString("Refresh"));

            //Quotas control

            this.lblQuotas.Text = askResource.GetString("QuotaConfiguration");
            this.lblQuotasBehavior.Text = $"{askResource.GetString("QuotaBehavior")}:";
            this.lblQuotasControlUnit.Text = $"{askResource.GetString("QuotaControlUnit")}:";
            this.lblQuotasType.Text = $"{askResource.GetString("Type")}:";

            //Policies control

            this.lblPolicies.Text = askResource.GetString("PolicyConfiguration");
            this.lblPoliciesEnabled.Text = $"{askResource.GetString("EnabledPolicies")}:";
            this.lblPoliciesLastSync.Text = $"{askResource.GetString("LastPoliciesSync")}:";
        }

        #region Monitoration info control

        /// <summary>
        /// Reads the registered count, the online count since the last complete monitoring pass and
        /// that pass's time, then writes them to the monitoring panel. A failure in the data calls
        /// is logged to the event viewer instead of thrown.
        /// </summary>
        private void RefreshMonitorationInfo(CancellationToken token)
        {
            // Runs again here because the method executes on a pool thread, not the UI thread
            // where the constructor ran it.
            GlobalizationSettings.InitializeCulture();

            // The static refresh icon is hidden and the spinner shown for the duration; both are
            // swapped back at the end even when the token is cancelled.
            this.pbxMonitorationInfoRefresh.SafeInvoke(() => this.pbxMonitorationInfoRefresh.Visible = false);
            this.pbxMonitorationInfoRefreshAnimation.SafeInvoke(() => this.pbxMonitorationInfoRefreshAnimation.Visible = true);

            if (!token.IsCancellationRequested)
            {
                // Seeded from the current label texts so that a failure before a value is read
                // leaves the label showing what it had before.
                var totalPrintersCount = this.lblRegisteredPrintersValue.Text;
                var onlinePrintersCount = this.lblMonitoredPrintersValue.Text;
                var formattedDateTime = this.lblLastMonitorationValue.Text;

                try
                {
                    // Registered count is read first; if it throws, the online count and date
                    // calls are skipped and keep their seeded values.
                    totalPrintersCount = PrinterDevice.GetCount().ToString();

                    // The same timestamp drives both the online count query and the date shown, so
                    // both describe the same monitoring pass.
                    var lastCompleteMonitorationTime = Business.AdvancedSettings.MonitorationSettings.LastCompleteMonitorationTime;
                    onlinePrintersCount = PrinterDevice.GetOnlinePrintersCount(lastCompleteMonitorationTime).ToString();

                    // DateTime.MinValue means no complete pass has been recorded and is shown as
                    // the dashed placeholder; otherwise the short date and time "g" pattern is
                    // used.
                    formattedDateTime =
                        lastCompleteMonitorationTime == DateTime.MinValue
                        ? GetDateTimePlaceholder()
                        : lastCompleteMonitorationTime.ToString("g");
                }
                catch (Exception e)
                {
                    TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {e.ToString()}", EventLogEntryType.Error);
                }

                // The total is shown with a leading slash next to the large online count, e.g. 12
                // registered printers appears as "/12".
                this.lblRegisteredPrintersValue.SafeInvoke(() => this.lblRegisteredPrintersValue.Text = $"/{totalPrintersCount}");
                this.lblMonitoredPrintersValue.SafeInvoke(() => this.lblMonitoredPrintersValue.Text = onlinePrintersCount);
                this.lblLastMonitorationValue.SafeInvoke(() => this.lblLastMonitorationValue.Text = formattedDateTime);
            }

            this.pbxMonitorationInfoRefresh.SafeInvoke(() => this.pbxMonitorationInfoRefresh.Visible = true);
            this.pbxMonitorationInfoRefreshAnimation.SafeInvoke(() => this.pbxMonitorationInfoRefreshAnimation.Visible = false);
        }

        /// <summary>
        /// Assumes the control sits exactly four parents below a FormAdmistration; with a different
        /// nesting the as-cast yields null and the call throws.
        /// </summary>
        private void pnlMonitorationInfo_MouseClick(object sender, MouseEventArgs e)
        {
            (this.Parent.Parent.Parent.Parent as FormAdmistration).ChangeTabToPrinters();
        }

        /// <summary>
        /// A fresh CancellationToken can never be cancelled, so a single-panel refresh always runs
        /// to the end.
        /// </summary>
        private void pbxMonitorationInfoRefresh_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => RefreshMonitorationInfo(new CancellationToken()));
        }

        /// <summary>
        /// Keeps the "/total" label right after the large online count as its width changes.
        /// Example: count at X 86 with width 74 and offset 20 puts the total at X 140.
        /// </summary>
        private void lblMonitoredPrintersValue_SizeChanged(object sender, EventArgs e)
        {
            // Larger than MINOR_LABELS_OFFSET because the big count label carries more padding on
            // its right.
            int controlsOffset = 20;
            ReallocateControl(lblMonitoredPrintersValue, lblRegisteredPrintersValue, controlsOffset);
        }

        #endregion Monitoration info control

        #region 360 Server control

        /// <summary>
        /// Tests the 360 server connection, turns the outcome into a localized error message, then
        /// fills enterprise name, last communication, connection mode and OK/Error status. The
        /// test's exception is kept for the details dialog; anything thrown while updating the
        /// panel is logged instead.
        /// </summary>
        private void Refresh360ServerInfo(CancellationToken token)
        {
            GlobalizationSettings.InitializeCulture();

            // The error panel is closed first so a stale error view does not stay on screen while
            // a new result is being fetched.
            Enable360ServerErrorPanel(false);
            
            Enable360ServerRefreshAnimation(true);

            var errorMessage = string.Empty;
            // Cancellation is only checked at fixed points; once the connection test has started
            // it runs to completion.
            if (token.IsCancellationRequested)
            {
                Enable360ServerRefreshAnimation(false);
                return;
            }

            try
            {
                // The inner try only classifies the test failure; it does not stop the panel
                // update, so even a failed test still fills name, date and mode below.
                try
                {
                    OverviewUtils.DataCenterConnectionTester.Test360ServerConnection();
                }
                catch (RouteNotFoundException e)
                {
                    // Each specific exception type maps to its own resource key; the last catch
                    // covers all other failures with a generic test-failed message.
                    this._360ServerException = e;
                    errorMessage = askResource.GetString("RouteNotFound");
                }
                catch (WebServiceCommunicationException e)
                {
                    this._360ServerException = e;
                    errorMessage = askResource.GetString("ServerCommunicationFailed");
                }
                catch (AttachmentSendingException e)
                {
                    this._360ServerException = e;
                    errorMessage = askResource.GetString("FailToSendFilesToServer");
                }
                catch (InvalidEnterpriseKeyException e)
                {
                    this._360ServerException = e;
                    errorMessage = askResource.GetString("EnterpriseKeyNotFoundIn360");
                }
                catch (Exception e)
                {
                    this._360ServerException = e;
                    errorMessage = askResource.GetString("ServerCommunicationTestFailed");
                }

                if (token.IsCancellationRequested)
                {
                    Enable360ServerRefreshAnimation(false);
                    return;
                }

                // Upper-cased for display; Get360EnterpriseName returns an empty string for server
                // types other than Cloud and Hybrid.
                var enterpriseName = Get360EnterpriseName().ToUpper();
                var lastCommunication = Business.Settings.LastCommunication360;
                var serverType = GetServerType360();
                // The error flag comes only from whether a message was produced, so a successful
                // test leaves it false.
                this._360serverHasError = !string.IsNullOrWhiteSpace(errorMessage);
                var formattedDate = lastCommunication == DateTime.MinValue ? GetDateTimePlaceholder() : lastCommunication.ToString("g");

                this.lbl360ServerEnterpriseNameValue.SafeInvoke(() => this.lbl360ServerEnterpriseNameValue.Text = enterpriseName);
                // The tooltip keeps the full name, since the label text may be cut down just
                // below.
                this.lbl360ServerEnterpriseNameValue.SafeInvoke(() => this.toolTip.SetToolTip(this.lbl360ServerEnterpriseNameValue, this.lbl360ServerEnterpriseNameValue.Text));

                // Names longer than 15 characters are cut to 14 plus "...", e.g. a 20-character
                // name becomes 17 characters.
                if (lbl360ServerEnterpriseNameValue.Text.Length > 15)
                {
                    this.lbl360ServerEnterpriseNameValue.SafeInvoke(() => this.lbl360ServerEnterpriseNameValue.Text = $"{this.lbl360ServerEnterpriseNameValue.Text.Substring(0, 14)}...");
                }

                this.lbl360ServerLastCommunicationValue.SafeInvoke(() => this.lbl360ServerLastCommunicationValue.Text = formattedDate);
                this.lbl360ServerConnectionModeValue.SafeInvoke(() => this.lbl360ServerConnectionModeValue.Text = serverType);
                // Writes OK or Error text and the clickable or plain style; the click handler
                // relies on the same flag.
                SetLabelErrorStatus(this.lbl360ServerConnectionStatusValue, this._360serverHasError);
                // The short message is stored in the hidden error text box so it is ready when the
                // status label is clicked.
                this.txt360ServerErrorDescription.SafeInvoke(() => this.txt360ServerErrorDescription.Text = errorMessage);
            }
            catch (Exception e)
            {
                TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {e.ToString()}", EventLogEntryType.Error);
            }
            Enable360ServerRefreshAnimation(false);
        }

        /// <summary>
        /// Passing true shows the spinner and hides the refresh icon; false does the reverse.
        /// </summary>
        private void Enable360ServerRefreshAnimation(bool enable)
        {
            this.pbx360ServerRefresh.SafeInvoke(() => this.pbx360ServerRefresh.Visible = !enable);
            this.pbx360ServerRefreshAnimation.SafeInvoke(() => this.pbx360ServerRefreshAnimation.Visible = enable);
        }

        /// <summary>
        /// Swaps the panel between its error view and its normal view: true shows title, message,
        /// OK and details links and hides every normal control; false does the opposite.
        /// </summary>
        private void Enable360ServerErrorPanel(bool enable)
        {
            this.lbl360ServerErrorTitle.SafeInvoke(() => this.lbl360ServerErrorTitle.Visible = enable);
            this.txt360ServerErrorDescription.SafeInvoke(() => this.txt360ServerErrorDescription.Visible = enable);
            this.lbl360ServerErrorResume.SafeInvoke(() => this.lbl360ServerErrorResume.Visible = enable);
            this.lbl360ServerErrorDetails.SafeInvoke(() => this.lbl360ServerErrorDetails.Visible = enable);

            this.lbl360Server.SafeInvoke(() => this.lbl360Server.Visible = !enable);
            this.lbl360ServerConnectionMode.SafeInvoke(() => this.lbl360ServerConnectionMode.Visible = !enable);
            this.lbl360ServerConnectionModeValue.SafeInvoke(() => this.lbl360ServerConnectionModeValue.Visible = !enable);
            this.lbl360ServerConnectionStatus.SafeInvoke(() => this.lbl360ServerConnectionStatus.Visible = !enable);
            this.lbl360ServerConnectionStatusValue.SafeInvoke(() => this.lbl360ServerConnectionStatusValue.Visible = !enable);
            this.lbl360ServerEnterpriseNameValue.SafeInvoke(() => this.lbl360ServerEnterpriseNameValue.Visible = !enable);
            this.lbl360ServerLastCommunication.SafeInvoke(() => this.lbl360ServerLastCommunication.Visible = !enable);
            this.lbl360ServerLastCommunicationValue.SafeInvoke(() => this.lbl360ServerLastCommunicationValue.Visible = !enable);
            this.pbx360ServerRefresh.SafeInvoke(() => this.pbx360ServerRefresh.Visible = !enable);
            this.pbx360ServerIcon.SafeInvoke(() => this.pbx360ServerIcon.Visible = !enable);
        }

        /// <summary>
        /// Picks the enterprise name field for the configured server type; Cloud and Hybrid read
        /// different settings, every other type yields an empty string.
        /// </summary>
        private string Get360EnterpriseName()
        {
            switch (Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    return ServerSettings.CloudTormetro.EnterpriseNameCloud;
                case ServerSettings.ServerType.Hybrid:
                    return ServerSettings.HybridTormetro.EnterpriseName360;
                default:
                    return string.Empty;
            }
        }

        private void pbx360ServerRefresh_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => Refresh360ServerInfo(new CancellationToken()));
        }

        private void lbl360ServerErrorResume_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Enable360ServerErrorPanel(false);
        }

        /// <summary>
        /// Clicking the status does something only after a refresh flagged an error, which is also
        /// when SetLabelErrorStatus gave the label a hand cursor.
        /// </summary>
        private void lbl360ServerConnectionStatusValue_Click(object sender, EventArgs e)
        {
            if (this._360serverHasError)
            {
                Enable360ServerErrorPanel(true);
            }
        }

        private void lbl360ServerErrorDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog title is the connection caption without its trailing colon, e.g.
            // "Conexão:" becomes "Conexão".
            FormErrorDescription form = new FormErrorDescription(this.lbl360ServerConnectionStatus.Text.Substring(0, this.lbl360ServerConnectionStatus.Text.Length - 1), this._360ServerException);
            form.ShowDialog();
        }

        #endregion 360 Server control

        #region Mps server control

        /// <summary>
        /// Same flow as the 360 refresh, but when the server type maps to not configured the
        /// connection test is skipped and the panel is reset to not-configured values.
        /// </summary>
        private void RefreshMpsServerInfo(CancellationToken token)
        {
            GlobalizationSettings.InitializeCulture();

            this.EnableMpsServerErrorPanel(false);
            this.EnableMpsServerRefreshAnimation(true);
            try
            {
                // GetServerTypeMPS returns the not-configured text for Local and unknown types, so
                // comparing the localized strings, case-insensitively, decides whether an MPS
                // server exists.
                if (GetServerTypeMPS().Equals(askResource.GetString("NotConfigured"), StringComparison.InvariantCultureIgnoreCase))
                {
                    // The assignment inside the argument clears the error flag and passes false,
                    // so the label gets the plain style; the next lines then replace its "OK" text
                    // with not configured.
                    SetLabelErrorStatus(this.lblMpsServerConnectionStatusValue, this._mpsServerHasError = false);
                    this.lblMpsServerEnterpriseNameValue.SafeInvoke(() => this.lblMpsServerEnterpriseNameValue.Text = string.Empty);
                    this.lblMpsServerConnectionStatusValue.SafeInvoke(() => this.lblMpsServerConnectionStatusValue.Text = askResource.GetString("NotConfigured"));
                    this.lblMpsServerConnectionModeValue.SafeInvoke(() => this.lblMpsServerConnectionModeValue.Text = askResource.GetString("NotConfigured"));
                    this.lblMpsServerLastCommunicationValue.SafeInvoke(() => this.lblMpsServerLastCommunicationValue.Text = GetDateTimePlaceholder());
                }
                else
                {
                    var errorMessage = string.Empty;

                    if (token.IsCancellationRequested)
                    {
                        EnableMpsServerRefreshAnimation(false);
                        return;
                    }

                    try
                    {
                        // Any exception from the test is caught below and classified; none escapes
                        // to the outer catch.
                        OverviewUtils.DataCenterConnectionTester.TestMPSServerConnection();
                    }
                    catch (RouteNotFoundException e)
                    {
                        this._mpsServerException = e;
                        errorMessage = askResource.GetString("RouteNotFound");
                    }
                    catch (WebServiceCommunicationException e)
                    {
                        this._mpsServerException = e;
                        errorMessage = askResource.GetString("ServerCommunicationFailed");
                    }
                    catch (AttachmentSendingException e)
                    {
                        this._mpsServerException = e;
                        errorMessage = askResource.GetString("FailToSendFilesToServer");
                    }
                    catch (InvalidEnterpriseKeyException e)
                    {
                        this._mpsServerException = e;
                        // Same mapping as the 360 panel except that the invalid key case uses the
                        // MPS-specific resource key.
                        errorMessage = askResource.GetString("ENterpriseKeuNotFoundInMPS");
                    }
                    catch (Exception e)
                    {
                        this._mpsServerException = e;
                        errorMessage = askResource.GetString("ServerCommunicationTestFailed");
                    }

                    if (token.IsCancellationRequested)
                    {
                        EnableMpsServerRefreshAnimation(false);
                        return;
                    }

                    // Hybrid reads the MPS enterprise name field, unlike the 360 panel, which
                    // reads the 360 field.
                    var enterpriseName = GetMpsEnterpriseName().ToUpper();
                    var lastCommunication = Business.Settings.LastCommunicationMPS;
                    var serverType = GetServerTypeMPS();
                    this._mpsServerHasError = !string.IsNullOrWhiteSpace(errorMessage);
                    var formattedDate = lastCommunication == DateTime.MinValue ? GetDateTimePlaceholder() : lastCommunication.ToString("g");

                    this.lblMpsServerEnterpriseNameValue.SafeInvoke(() => this.lblMpsServerEnterpriseNameValue.Text = enterpriseName);
                    this.lblMpsServerEnterpriseNameValue.SafeInvoke(() => this.toolTip.SetToolTip(this.lblMpsServerEnterpriseNameValue, this.lblMpsServerEnterpriseNameValue.Text));

                    // Same 15-character limit as the 360 panel: longer names become 14 characters
                    // plus "...".
                    if (lblMpsServerEnterpriseNameValue.Text.Length > 15)
                    {
                        this.lblMpsServerEnterpriseNameValue.SafeInvoke(() => this.lblMpsServerEnterpriseNameValue.Text = $"{this.lblMpsServerEnterpriseNameValue.Text.Substring(0, 14)}...");
                    }

                    this.lblMpsServerLastCommunicationValue.SafeInvoke(() => this.lblMpsServerLastCommunicationValue.Text = formattedDate);
                    this.lblMpsServerConnectionModeValue.SafeInvoke(() => this.lblMpsServerConnectionModeValue.Text = serverType);
                    SetLabelErrorStatus(this.lblMpsServerConnectionStatusValue, this._mpsServerHasError);
                    this.txtMpsServerErrorDescription.SafeInvoke(() => this.txtMpsServerErrorDescription.Text = errorMessage);
                }
            }
            catch (Exception e)
            {
                TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {e.ToString()}", EventLogEntryType.Error);
            }
            EnableMpsServerRefreshAnimation(false);
        }

        /// <summary>
        /// Mirrors the 360 version for the MPS panel's icon and spinner.
        /// </summary>
        private void EnableMpsServerRefreshAnimation(bool enable)
        {
            this.pbxMpsServerRefresh.SafeInvoke(() => this.pbxMpsServerRefresh.Visible = !enable);
            this.pbxMpsServerRefreshAnimation.SafeInvoke(() => this.pbxMpsServerRefreshAnimation.Visible = enable);
        }

        /// <summary>
        /// Cloud shares one name field with the 360 panel; Hybrid has a separate MPS field; other
        /// types return an empty string.
        /// </summary>
        private string GetMpsEnterpriseName()
        {
            switch (Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    return ServerSettings.CloudTormetro.EnterpriseNameCloud;
                case ServerSettings.ServerType.Hybrid:
                    return ServerSettings.HybridTormetro.EnterpriseNameMPS;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same swap of error view and normal view as Enable360ServerErrorPanel, applied to the MPS
        /// panel's controls.
        /// </summary>
        private void EnableMpsServerErrorPanel(bool enable)
        {
            this.lblMpsServerErrorTitle.SafeInvoke(() => this.lblMpsServerErrorTitle.Visible = enable);
            this.txtMpsServerErrorDescription.SafeInvoke(() => this.txtMpsServerErrorDescription.Visible = enable);
            this.lblMpsServerErrorResume.SafeInvoke(() => this.lblMpsServerErrorResume.Visible = enable);
            this.lblMpsServerErrorDetails.SafeInvoke(() => this.lblMpsServerErrorDetails.Visible = enable);

            this.lblMpsServer.SafeInvoke(() => this.lblMpsServer.Visible = !enable);
            this.lblMpsServerConnectionMode.SafeInvoke(() => this.lblMpsServerConnectionMode.Visible = !enable);
            this.lblMpsServerConnectionModeValue.SafeInvoke(() => this.lblMpsServerConnectionModeValue.Visible = !enable);
            this.lblMpsServerConnectionStatus.SafeInvoke(() => this.lblMpsServerConnectionStatus.Visible = !enable);
            this.lblMpsServerConnectionStatusValue.SafeInvoke(() => this.lblMpsServerConnectionStatusValue.Visible = !enable);
            this.lblMpsServerEnterpriseNameValue.SafeInvoke(() => this.lblMpsServerEnterpriseNameValue.Visible = !enable);
            this.lblMpsServerLastCommunication.SafeInvoke(() => this.lblMpsServerLastCommunication.Visible = !enable);
            this.lblMpsServerLastCommunicationValue.SafeInvoke(() => this.lblMpsServerLastCommunicationValue.Visible = !enable);
            this.pbxMpsServerRefresh.SafeInvoke(() => this.pbxMpsServerRefresh.Visible = !enable);
            this.pbxMpsServerIcon.SafeInvoke(() => this.pbxMpsServerIcon.Visible = !enable);
        }

        private void lblMpsServerErrorResume_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EnableMpsServerErrorPanel(false);
        }

        private void pbxMpsServerRefresh_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => RefreshMpsServerInfo(new CancellationToken()));
        }

        private void lblMpsServerConnectionStatusValue_Click(object sender, EventArgs e)
        {
            if (this._mpsServerHasError)
            {
                EnableMpsServerErrorPanel(true);
            }
        }

        private void lblMpsServerErrorDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Title is the connection caption without its trailing colon; the body comes from the
            // exception stored by the last failed test.
            FormErrorDescription form = new FormErrorDescription(this.lblMpsServerConnectionStatus.Text.Substring(0, this.lblMpsServerConnectionStatus.Text.Length - 1), this._mpsServerException);
            form.ShowDialog();
        }

        #endregion Mps server control

        #region Host server control

        /// <summary>
        /// Runs three host checks in order, authentication, policies, then services, and stores a
        /// flag per check that the status label clicks read. The token is checked between checks,
        /// so a cancelled run leaves later labels as they were.
        /// </summary>
        private void RefreshHostServerInfo(CancellationToken token)
        {
            GlobalizationSettings.InitializeCulture();

            EnableHostServerErrorPanel(false);
            EnableHostServerRefreshAnimation(true);

            if (token.IsCancellationRequested)
            {
                EnableHostServerRefreshAnimation(false);
                return;
            }

            try
            {
                // Authentication is tested only when at least one of the four access control modes
                // is on; otherwise it is shown as not configured.
                var accessControl = Business.AdvancedSettings.AccessControlSettings.AccessControl;
                if (accessControl.EnablePIN
                    || accessControl.EnableUserPass
                    || accessControl.EnablePhysicalAccess
                    || accessControl.UserPassAndPinEnable)
                {
                    // TestIntegratedDomains returns true only when no exception escaped and no
                    // domain failed, so the flag is its negation.
                    this._hostAuthenticationHasError = !TestIntegratedDomains();
                    SetLabelErrorStatus(this.lblHostServerAuthenticationStatusValue, this._hostAuthenticationHasError);
                }
                else
                {
                    this._hostAuthenticationHasError = false;
                    // As in the MPS reset, SetLabelErrorStatus writes "OK" first and the following
                    // line replaces it with the not-configured text.
                    SetLabelErrorStatus(this.lblHostServerAuthenticationStatusValue, this._hostAuthenticationHasError);
                    this.lblHostServerAuthenticationStatusValue.SafeInvoke(() => this.lblHostServerAuthenticationStatusValue.Text = askResource.GetString("NotConfigured"));
                }

                if (token.IsCancellationRequested)
                {
                    EnableHostServerRefreshAnimation(false);
                    return;
                }
                
                // Checks the policies service and its local ports; failure details go to
                // _hostPoliciesException.
                this._hostPoliciesHasError = !TestHostPolicies();
                SetLabelErrorStatus(this.lblHostServerPoliciesStatusValue, this._hostPoliciesHasError);

                if (token.IsCancellationRequested)
                {
                    EnableHostServerRefreshAnimation(false);
                    return;
                }

                // Checks the whole list of host services; the first one not running stops the
                // check.
                this._hostServicesHasError = !TestHostServices();
                SetLabelErrorStatus(this.lblHostServerServicesStatusValue, this._hostServicesHasError);
            }
            catch (Exception e)
            {
                TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {e.ToString()}", EventLogEntryType.Error);
            }
            EnableHostServerRefreshAnimation(false);
        }

        private void EnableHostServerRefreshAnimation(bool enable)
        {
            this.pbxHostServerRefresh.SafeInvoke(() => this.pbxHostServerRefresh.Visible = !enable);
            this.pbxHostServerRefreshAnimation.SafeInvoke(() => this.pbxHostServerRefreshAnimation.Visible = enable);
        }

        /// <summary>
        /// Returns false and keeps the exception when any listed service is missing or not running;
        /// true clears the stored exception.
        /// </summary>
        private bool TestHostServices()
        {
            try
            {
                List<string> serviceNameList = new List<string>();
                serviceNameList.Add("tormeTro.Host.Cache.Polices.NancyService");
                serviceNameList.Add("tormeTro.Host.Cache.Policies");
                serviceNameList.Add("tormeTro.Host.AuthenticatorHelper");
                serviceNameList.Add("tormeTro.Host.Cache.Sync");
                serviceNameList.Add("tormeTro.Host.ApiService");
                serviceNameList.Add("tormeTro.Host.PrintersMonitor");
                serviceNameList.Add("tormeTro.Host");

                // Services are checked in list order and the first failure throws, so the message
                // names only that service.
                foreach (var serviceName in serviceNameList)
                    VerifyServiceIsRunning(serviceName);
            }
            catch (Exception e)
            {
                this._hostServicesException = e;
                return false;
            }

            this._hostServicesException = null;
            return true;
        }

        /// <summary>
        /// Any status other than Running, such as Stopped, StartPending or Paused, counts as a
        /// failure; a service name that is not installed makes ServiceController throw when Status
        /// is read.
        /// </summary>
        private static void VerifyServiceIsRunning(string serviceName)
        {
            var service = new ServiceController(serviceName);
            if (!service.Status.Equals(ServiceControllerStatus.Running))
            {
                throw new ServiceNotRunningException(string.Format(askResource.GetString("ServiceNotRunning"), serviceName));
            }
        }

        /// <summary>
        /// Passes only when the policies service is running and local TCP connections to ports 5656
        /// and 56562 both succeed, checked in that order.
        /// </summary>
        private bool TestHostPolicies()
        {
            try
            {
                VerifyServiceIsRunning("tormeTro.Host.Cache.Policies");

                TestPort(5656);
                TestPort(56562);
            }
            catch (Exception e)
            {
                this._hostPoliciesException = e;
                return false;
            }

            this._hostPoliciesException = null;
            return true;
        }

        /// <summary>
        /// Opens and closes a TCP connection to the loopback address; Connect throws
        /// SocketException when nothing accepts on the port, which TestHostPolicies catches.
        /// </summary>
        private void TestPort(int port)
        {
            using (var client = new TcpClient())
            {
                client.Connect("127.0.0.1", port);
            }
        }

        /// <summary>
        /// Chooses the new or old domain check from settings. Per-domain failures go into the list
        /// and do not throw; only a failure that ends the whole check lands in the catch.
        /// </summary>
        private bool TestIntegratedDomains()
        {
            try
            {
                // Cleared before each run so failures from an earlier refresh do not count toward
                // this result.
                this._integratedDomainsAuthenticationExceptions.Clear();

                if (Business.Settings.NewAuthentication)
                {
                    CheckWithNewAutentication();
                }
                else
                {
                    CheckWithtOldAuthetication();
                }
            }
            catch (Exception e)
            {
                this._hostAuthenticationException = e;
                return false;
            }

            return this._integratedDomainsAuthenticationExceptions.Count == 0;
        }

        /// <summary>
        /// Tests only domain settings with integrated authentication enabled; each failure is
        /// wrapped with the domain name and collected, so later domains are still tested.
        /// </summary>
        private void CheckWithNewAutentication()
        {
            // Resolved from the framework IoC container each call; an exception here ends the
            // check through TestIntegratedDomains' catch.
            var configs = Infra.Framework.IoC.IoC.GetInstance().Get<IDomainConnectionSettingsService>().RetrieveAll();

            foreach (var config in configs)
            {
                if (config.IntegratedAuthenticationEnabled)
                {
                    try
                    {
                        new Cache.Policies.Business.LdapAuthentication(config).AuthenticateConfiguredDomainUser();
                    }
                    catch (Exception e)
                    {
                        this._integratedDomainsAuthenticationExceptions.Add(
                            new IntegratedDomainConnectionException(e.Message, e, config.DomainName));
                    }
                }
            }
        }

        /// <summary>
        /// The old path first needs the AuthenticatorHelper service running; if it is not, the
        /// exception ends the whole check, before any domain is tested.
        /// </summary>
        private void CheckWithtOldAuthetication()
        {
            var manager = new DomainManager();

            VerifyServiceIsRunning("tormeTro.Host.AuthenticatorHelper");

            var domains = manager.GetDomains();
            foreach (var domain in domains)
            {
                try
                {
                    // The search user read from the manager supplies the credentials for that
                    // domain's bind test.
                    var searchUser = manager.GetDomainUserSerch(domain);
                    this.AuthenticateUser(domain, searchUser);
                }
                catch (IntegratedDomainConnectionException e)
                {
                    // Exceptions already tagged with a domain are kept as they are; any other
                    // exception is wrapped with the current domain name.
                    this._integratedDomainsAuthenticationExceptions.Add(e);
                }
                catch (Exception e)
                {
                    this._integratedDomainsAuthenticationExceptions.Add(
                        new IntegratedDomainConnectionException(e.Message, e, domain.Name));
                }
            }
        }

        /// <summary>
        /// Builds the directory protocol from the domain's flags, decrypts the stored search user
        /// password and asks the shared authentication helper to bind; a false result becomes an
        /// exception carrying the domain name.
        /// </summary>
        private void AuthenticateUser(Cache.Business.Domain domain, UserSearch searchUser)
        {
            Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols protocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.LDAP;
            // Only the OpenLDAP-with-SSL case sets this to true; it is passed separately from the
            // domain's own LdapCheckCertificate setting.
            var verifyCertificate = false;

            // Protocol precedence: SSL wins over WinNT. OpenLDAP then overrides both, and only
            // OpenLDAP with SSL turns on certificate verification. Example: LdapUseSSL and
            // UseWinNT gives LDAPS; UseOpenLDAP and LdapUseSSL gives OpenLDAP with
            // verifyCertificate = true.
            if (domain.LdapUseSSL)
            {
                protocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.LDAPS;
            }
            else if (domain.UseWinNT)
            {
                protocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.WinNT;
            }

            if (domain.UseOpenLDAP)
            {
                protocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.OpenLDAP;
                if (domain.LdapUseSSL)
                {
                    verifyCertificate = true;
                }
            }

            // The password is decrypted here, just before the call, and not kept in any field.
            if (!Cache.Policies.Business.Authentications.Authenticate(domain.Name, domain.AddressName,
                                                             searchUser.UserSearchLogon,
                                                             Cache.Business.DataAccess.CryptoRijndaelManaged.CryptoRijndaelManagedHelper.Decrypt(searchUser.UserSearchPassWord), domain.LdapPort,
                                                             domain.LdapUseSSL, domain.LdapCheckCertificate, protocol, verifyCertificate, searchUser.UserSearchBaseDN))
            {
                // The replace turns two consecutive backslashes in the resource text into one
                // before the message is shown.
                throw new IntegratedDomainConnectionException(
                    askResource.GetString("UserOrPassInvalid").Replace("\\\\", "\\"),
                    domain.Name);
            }
        }


        /// <summary>
        /// Same visibility swap as the server panels; true hides the three status rows and shows
        /// the error title, description and links.
        /// </summary>
        private void EnableHostServerErrorPanel(bool enable)
        {
            this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Visible = enable);
            this.lblHostServerErrorTitle.SafeInvoke(() => this.lblHostServerErrorTitle.Visible = enable);
            this.lblHostServerErrorResumeLink.SafeInvoke(() => this.lblHostServerErrorResumeLink.Visible = enable);
            this.lblHostServerErrorDetails.SafeInvoke(() => this.lblHostServerErrorDetails.Visible = enable);

            this.lblHostServerTitle.SafeInvoke(() => this.lblHostServerTitle.Visible = !enable);
            this.lblHostServerPoliciesStatus.SafeInvoke(() => this.lblHostServerPoliciesStatus.Visible = !enable);
            this.lblHostServerServicesStatus.SafeInvoke(() => this.lblHostServerServicesStatus.Visible = !enable);
            this.lblHostServerAuthenticationStatus.SafeInvoke(() => this.lblHostServerAuthenticationStatus.Visible = !enable);
            this.pbxHostServerIcon.SafeInvoke(() => this.pbxHostServerIcon.Visible = !enable);
            this.pbxHostServerRefresh.SafeInvoke(() => this.pbxHostServerRefresh.Visible = !enable);
            this.lblHostServerPoliciesStatusValue.SafeInvoke(() => this.lblHostServerPoliciesStatusValue.Visible = !enable);
            this.lblHostServerServicesStatusValue.SafeInvoke(() => this.lblHostServerServicesStatusValue.Visible = !enable);
            this.lblHostServerAuthenticationStatusValue.SafeInvoke(() => this.lblHostServerAuthenticationStatusValue.Visible = !enable);
        }

        /// <summary>
        /// Builds the authentication details: the text box message is replaced by the full
        /// exception text when one is stored, then each domain exception is appended on its own
        /// line. It must run after the click handler has set the text box.
        /// </summary>
        private void SetHostServerAuthenticationDetailsMessage()
        {
            var originalErrorMessage = this.txtHostServerErrorDescription.Text;
            if (this._hostAuthenticationException != null)
            {
                originalErrorMessage = this._hostAuthenticationException.ToString();
            }
            foreach (var exception in this._integratedDomainsAuthenticationExceptions)
            {
                originalErrorMessage = $"{originalErrorMessage}\r\n{exception.ToString()}";
            }
            // The dialog title is the authentication caption without its trailing colon.
            this._hostServicesErrorDescriptionForm.SetErrorTitle(this.lblHostServerAuthenticationStatus.Text.Substring(0, this.lblHostServerAuthenticationStatus.Text.Length - 1));
            this._hostServicesErrorDescriptionForm.SetErrorDescription(originalErrorMessage);
        }

        /// <summary>
        /// Appends the full policies exception, when there is one, after the short message already
        /// in the text box.
        /// </summary>
        private void SetHostServerPoliciesDetailsMessage()
        {
            var originalErrorMessage = this.txtHostServerErrorDescription.Text;
            if (this._hostPoliciesException != null)
            {
                originalErrorMessage = $"{originalErrorMessage}\r\n{this._hostPoliciesException.ToString()}";
            }
            this._hostServicesErrorDescriptionForm.SetErrorTitle(this.lblHostServerPoliciesStatus.Text.Substring(0, this.lblHostServerPoliciesStatus.Text.Length - 1));
            this._hostServicesErrorDescriptionForm.SetErrorDescription(originalErrorMessage);
        }

        /// <summary>
        /// Same as the policies version, using the stored services exception.
        /// </summary>
        private void SetHostServerServicesDetailsMessage()
        {
            var originalErrorMessage = this.txtHostServerErrorDescription.Text;
            if (this._hostServicesException != null)
            {
                originalErrorMessage = $"{originalErrorMessage}\r\n{this._hostServicesException.ToString()}";
            }
            this._hostServicesErrorDescriptionForm.SetErrorTitle(this.lblHostServerServicesStatus.Text.Substring(0, this.lblHostServerServicesStatus.Text.Length - 1));
            this._hostServicesErrorDescriptionForm.SetErrorDescription(originalErrorMessage);
        }

        private void lblHostServerErrorResumeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EnableHostServerErrorPanel(false);
        }

        /// <summary>
        /// Shows the shared dialog with whatever title and description the last status click
        /// prepared.
        /// </summary>
        private void lblHostServerErrorDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this._hostServicesErrorDescriptionForm.ShowDialog();
        }

        /// <summary>
        /// Opens the error panel only when the last host refresh flagged the policies check; the
        /// short message is the exception's Message, or a fixed not-running text when no exception
        /// is stored.
        /// </summary>
        private void lblHostServerPoliciesStatusValue_Click(object sender, EventArgs e)
        {
            if (this._hostPoliciesHasError)
            {
                this.lblHostServerErrorTitle.SafeInvoke(() => this.lblHostServerErrorTitle.Text = $"{askResource.GetString("Policies")} - {askResource.GetString("Error")}");
                if (this._hostPoliciesException == null)
                {
                    // The fixed service name is only inserted into the localized not-running
                    // message.
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = string.Format(askResource.GetString("ServiceNotRunning"), "JalvaTec tormeTro Host Cache Policies"));
                }
                else
                {
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = this._hostPoliciesException.Message);
                }
                // The details message reads the text box just set, so it must be called after it.
                SetHostServerPoliciesDetailsMessage();
                EnableHostServerErrorPanel(true);
            }
        }

        /// <summary>
        /// When domains failed, lists one "domain: message" line per domain under a header; with
        /// two failures the text is the header, a blank line and two lines. Otherwise the stored
        /// exception's Message is used.
        /// </summary>
        private void lblHostServerAuthenticationStatusValue_Click(object sender, EventArgs e)
        {
            if (this._hostAuthenticationHasError)
            {
                this.lblHostServerErrorTitle.SafeInvoke(() => this.lblHostServerErrorTitle.Text = $"{askResource.GetString("Autentication")} - {askResource.GetString("Error")}");
                if (this._integratedDomainsAuthenticationExceptions.Count > 0)
                {
                    var message = new StringBuilder();
                    message.Append($"{askResource.GetString("AuthenticationFailedOneOrMoreDomains")}\n\n");
                    foreach (var exception in this._integratedDomainsAuthenticationExceptions)
                    {
                        message.AppendFormat("{0}: {1}\n", exception.DomainName, exception.Message);
                    }
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = message.ToString());
                }
                else if (this._hostAuthenticationException != null)
                {
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = this._hostAuthenticationException.Message);
                }
                SetHostServerAuthenticationDetailsMessage();
                EnableHostServerErrorPanel(true);
            }
        }

        /// <summary>
        /// Same flow as the policies click, using the services flag and exception.
        /// </summary>
        private void lblHostServerServicesStatusValue_Click(object sender, EventArgs e)
        {
            if (this._hostServicesHasError)
            {
                this.lblHostServerErrorTitle.SafeInvoke(() => this.lblHostServerErrorTitle.Text = $"{askResource.GetString("Services")} - {askResource.GetString("Error")}");
                if (this._hostServicesException == null)
                {
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = string.Format(askResource.GetString("ServiceNotRunning"), "JalvaTec tormeTro Host Cache Policies"));
                }
                else
                {
                    this.txtHostServerErrorDescription.SafeInvoke(() => this.txtHostServerErrorDescription.Text = this._hostServicesException.Message);
                }
                SetHostServerServicesDetailsMessage();
                EnableHostServerErrorPanel(true);
            }
        }

        private void pbxHostServicesRefresh_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => RefreshHostServerInfo(new CancellationToken()));
        }

        #endregion Host server control

        #region Quotas Contol

        /// <summary>
        /// Reads the default quota configuration and turns state, type and control unit into three
        /// localized texts. A missing configuration or state 0 shows all three as not configured.
        /// </summary>
        private void RefreshQuotasInfo(CancellationToken token)
        {
            GlobalizationSettings.InitializeCulture();

            this.pbxQuotasRefreshAnimation.SafeInvoke(() => this.pbxQuotasRefreshAnimation.Visible = true);
            this.pbxQuotasRefresh.SafeInvoke(() => this.pbxQuotasRefresh.Visible = false);

            try
            {
                // The repository read happens before the cancellation check, so a cancelled run
                // still performs the query but writes nothing.
                var quotaInfo = GetDefaultQuotaConfiguration();


                if (token.IsCancellationRequested)
                {
                    this.pbxQuotasRefreshAnimation.SafeInvoke(() => this.pbxQuotasRefreshAnimation.Visible = false);
                    this.pbxQuotasRefresh.SafeInvoke(() => this.pbxQuotasRefresh.Visible = true);
                    return;
                }

                if (quotaInfo == null || quotaInfo.QuotasState == QUOTA_BEHAVIOR_DISABLED)
                {
                    this.lblQuotasTypeValue.SafeInvoke(() => this.lblQuotasTypeValue.Text = askResource.GetString("NotConfigured"));
                    this.lblQuotasBehaviorValue.SafeInvoke(() => this.lblQuotasBehaviorValue.Text = askResource.GetString("NotConfigured"));
                    this.lblQuotasControlUnitValue.SafeInvoke(() => this.lblQuotasControlUnitValue.Text = askResource.GetString("NotConfigured"));
                }
                else
                {
                    // Shared quotas take precedence over the object type; only unshared quotas are
                    // split into per-printer and per-user.
                    if (quotaInfo.SharedQuotas)
                    {
                        this.lblQuotasTypeValue.SafeInvoke(() => this.lblQuotasTypeValue.Text = askResource.GetString("SharedQuotas"));
                    }
                    else if (quotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                    {
                        this.lblQuotasTypeValue.SafeInvoke(() => this.lblQuotasTypeValue.Text = askResource.GetString("QuotasPerPrinter"));
                    }
                    else
                    {
                        this.lblQuotasTypeValue.SafeInvoke(() => this.lblQuotasTypeValue.Text = askResource.GetString("UserQuotas"));
                    }

                    // Any state other than 1 that reaches this branch is shown as informative.
                    this.lblQuotasBehaviorValue.SafeInvoke(() => this.lblQuotasBehaviorValue.Text = quotaInfo.QuotasState == QUOTA_BEHAVIOR_BLOCK
                        ? askResource.GetString("BlockQuotas")
                        : askResource.GetString("InformativeQuotas"));

                    this.lblQuotasControlUnitValue.SafeInvoke(() => this.lblQuotasControlUnitValue.Text = GetQuotasControlUnit(quotaInfo));
                }
            }
            catch (Exception e)
            {
                TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {e.ToString()}", EventLogEntryType.Error);
            }

            this.pbxQuotasRefreshAnimation.SafeInvoke(() => this.pbxQuotasRefreshAnimation.Visible = false);
            this.pbxQuotasRefresh.SafeInvoke(() => this.pbxQuotasRefresh.Visible = true);
        }

        /// <summary>
        /// Example: QuotasType 3 gives the cost text, 2 the color text, and 1 or any unknown value
        /// the per-page text.
        /// </summary>
        private string GetQuotasControlUnit(QuotaInfo quotaInfo)
        {
            switch (quotaInfo.QuotasType)
            {
                case QUOTA_CONTROL_UNIT_COLOR:
                    return askResource.GetString("Color");
                case QUOTA_CONTROL_UNIT_COST:
                    return askResource.GetString("QuotasByCost");
                case QUOTA_CONTROL_UNIT_PAGE:
                default:
                    return askResource.GetString("QuotasByPage");
            }
        }

        /// <summary>
        /// Creates the repository on first use; Retrieve may return null, which RefreshQuotasInfo
        /// treats as not configured.
        /// </summary>
        private QuotaInfo GetDefaultQuotaConfiguration()
        {
            if (this._quotaInfoRepository == null)
            {
                this._quotaInfoRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>();
            }
            return this._quotaInfoRepository.Retrieve();
        }

        private void pbxQuotasRefresh_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => RefreshQuotasInfo(new CancellationToken()));
        }

        #endregion

        #region Policies Control

        /// <summary>
        /// Counts enabled policies and shows the last successful policy sync time, which comes from
        /// the 360 sync history when that is enabled and from the cache setting otherwise.
        /// </summary>
        private void RefreshPoliciesInfo(CancellationToken token)
        {
            GlobalizationSettings.InitializeCulture();

            this.pbxPoliciesRefreshAnimation.SafeInvoke(() => this.pbxPoliciesRefreshAnimation.Visible = true);
            this.pbxPoliciesRefresh.SafeInvoke(() => this.pbxPoliciesRefresh.Visible = false);

            try
            {
                if (token.IsCancellationRequested)
                {
                    this.pbxPoliciesRefreshAnimation.SafeInvoke(() => this.pbxPoliciesRefreshAnimation.Visible = false);
                    this.pbxPoliciesRefresh.SafeInvoke(() => this.pbxPoliciesRefresh.Visible = true);
                    return;
                }

                // Created on first use and shared with pbxPoliciesView_MouseClick, which can run
                // on the UI thread while this runs on a worker.
                if (this._policyRepository == null)
                {
                    this._policyRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>();
                }

                var policies = _policyRepository.RetrieveAll();
                // FindAll keeps only policies with Enabled set, so disabled ones are not counted.
                var enabledPoliciesCount = policies.FindAll(p => p.Enabled).Count.ToString();
                this.lblPoliciesEnabledValue.SafeInvoke(() => this.lblPoliciesEnabledValue.Text = enabledPoliciesCount);

                var lastSuccessfulPolicySyncDate = DateTime.MinValue;
                // The unit of work is disposed by using once the last successful sync has been
                // read.
                if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
                {
                    using (IHost360UnitOfWork uow = Infra.Framework.IoC.IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create())
                    {
                        _360SyncExecutionInfo successfulPolicySync = uow._360SyncExecutionsInfo.GetLastSuccessfulSyncExecutionInfo();
                        if (successfulPolicySync != null)
                        {
                            lastSuccessfulPolicySyncDate = successfulPolicySync.FinalDateTime;
                        }
                    }
                }
                // MinValue here means either 360 sync is off or no successful sync was found, and
                // in both cases the cache's own last sync setting is used.
                if (lastSuccessfulPolicySyncDate == DateTime.MinValue)
                {
                    lastSuccessfulPolicySyncDate = Cache.Business.Settings.LastPolicySync;
                }
                // If both sources are MinValue the dashed placeholder is shown.
                var formattedLastSyncDate = lastSuccessfulPolicySyncDate == DateTime.MinValue
                        ? GetDateTimePlaceholder() : lastSuccessfulPolicySyncDate.ToString("g");
                this.lblPoliciesLastSyncValue.SafeInvoke(() => this.lblPoliciesLastSyncValue.Text = formattedLastSyncDate);
            }
            catch (Exception ex)
            {
                TraceHelper.WriteInEventVwr($"Erro ao atualizar informações no overview: {ex.ToString()}", EventLogEntryType.Error);
            }

            this.pbxPoliciesRefreshAnimation.SafeInvoke(() => this.pbxPoliciesRefreshAnimation.Visible = false);
            this.pbxPoliciesRefresh.SafeInvoke(() => this.pbxPoliciesRefresh.Visible = true);
        }

        private void pbxPoliciesRefresh_Click(object sender, EventArgs e)
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => RefreshPoliciesInfo(new CancellationToken()));
        }

        #endregion
     
        /// <summary>
        /// Runs on a worker so the UI thread stays free: it starts one task per panel with a shared
        /// token, waits up to REFRESH_ALL_INFO_TIMEOUT, and keeps the overview spinner visible
        /// until the wait ends.
        /// </summary>
        private void RefreshAllInfo()
        {
            Task.Factory.StartNew(() =>
            {
                this.pbxRefreshOverview.SafeInvoke(() => this.pbxRefreshOverview.Visible = false);
                this.pbxRefreshOverviewAnimation.SafeInvoke(() => this.pbxRefreshOverviewAnimation.Visible = true);

                // One source for all six tasks, so cancelling it stops each of them at its next
                // token check.
                var refreshCancelationTokenSource = new CancellationTokenSource();
                try
                {

                    Task monitorationTask = Task.Factory.StartNew(() => RefreshMonitorationInfo(refreshCancelationTokenSource.Token));
                    Task mpsTask = Task.Factory.StartNew(() => RefreshMpsServerInfo(refreshCancelationTokenSource.Token));
                    Task _360Task = Task.Factory.StartNew(() => Refresh360ServerInfo(refreshCancelationTokenSource.Token));
                    Task hostTask = Task.Factory.StartNew(() => RefreshHostServerInfo(refreshCancelationTokenSource.Token));
                    Task quotasTask = Task.Factory.StartNew(() => RefreshQuotasInfo(refreshCancelationTokenSource.Token));
                    Task policiesTask = Task.Factory.StartNew(() => RefreshPoliciesInfo(refreshCancelationTokenSource.Token));

                    // On timeout WaitAll returns false without throwing, so the catch does not run
                    // and the spinner is simply restored. An exception from a task arrives as an
                    // AggregateException and goes to the catch.
                    Task.WaitAll(new Task[] { monitorationTask, mpsTask, _360Task, hostTask, quotasTask, policiesTask }, REFRESH_ALL_INFO_TIMEOUT, refreshCancelationTokenSource.Token);
                }
                catch (Exception e)
                {
                    // Cancelling lets the tasks still running stop at their next check before the
                    // error is shown in a message box.
                    refreshCancelationTokenSource.Cancel();
                    MessageBox.Show(e.Message, askResource.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                this.pbxRefreshOverview.SafeInvoke(() => this.pbxRefreshOverview.Visible = true);
                this.pbxRefreshOverviewAnimation.SafeInvoke(() => this.pbxRefreshOverviewAnimation.Visible = false);
            });
        }

        #endregion

        /// <summary>
        /// Error status gets an underlined font and a hand cursor to show it can be clicked; OK
        /// status gets regular font and the arrow cursor. Both build the new Font from
        /// lblMpsServerConnectionModeValue's font.
        /// </summary>
        private void SetLabelErrorStatus(Label statusLabel, bool hasError)
        {
            if (hasError)
            {
                statusLabel.SafeInvoke(() => statusLabel.Text = askResource.GetString("Error"));
                statusLabel.SafeInvoke(() => statusLabel.Font = new Font(this.lblMpsServerConnectionModeValue.Font, FontStyle.Underline));
                statusLabel.SafeInvoke(() => statusLabel.Cursor = Cursors.Hand);
            }
            else
            {
                statusLabel.SafeInvoke(() => statusLabel.Text = askResource.GetString("OK"));
                statusLabel.SafeInvoke(() => statusLabel.Font = new Font(this.lblMpsServerConnectionModeValue.Font, FontStyle.Regular));
                statusLabel.SafeInvoke(() => statusLabel.Cursor = Cursors.Arrow);
            }
        }

        /// <summary>
        /// Only Cloud and Hybrid count as having an MPS server; Local and any unknown type return
        /// the not-configured text that RefreshMpsServerInfo checks for.
        /// </summary>
        private string GetServerTypeMPS()
        {
            switch (Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    return askResource.GetString("GPVCloud");
                case ServerSettings.ServerType.Hybrid:
                    return askResource.GetString("Hybrid");
                case ServerSettings.ServerType.Local:
                    return askResource.GetString("NotConfigured");
                default:
                    return askResource.GetString("NotConfigured");
            }
        }

        /// <summary>
        /// Unlike the MPS mapping, Local is shown as local, and Hybrid is shown as hybrid only when
        /// the enterprise key is used for 360; otherwise it also shows local.
        /// </summary>
        private string GetServerType360()
        {
            switch (Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Local:
                    return askResource.GetString("Local");
                case ServerSettings.ServerType.Cloud:
                    return askResource.GetString("GPVCloud");
                case ServerSettings.ServerType.Hybrid:
                    if (!ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                    {
                        return askResource.GetString("Local");
                    }
                    else
                    {
                        return askResource.GetString("Hybrid");
                    }
                default:
                    return askResource.GetString("NotConfigured");
            }
        }

        private void pbxRefreshOverview_Click(object sender, EventArgs e)
        {
            RefreshAllInfo();
        }

        /// <summary>
        /// Formats DateTime.MinValue with the current culture's "g" pattern and swaps every digit
        /// for a dash, keeping the separators. With en-US, "1/1/0001 12:00 AM" becomes "-/-/----
        /// --:-- AM".
        /// </summary>
        private string GetDateTimePlaceholder()
        {
            var placeholderDateTime = DateTime.MinValue;
            return Regex.Replace(placeholderDateTime.ToString("g"), "[0-9]", "-");
        }

        #region Common functions

        /// <summary>
        /// Recoloca o campo dinâmico da direita para que ele não cubra o label da esquerda
        /// Exemplo: em campos como Gerenciador: Online na right-side do tormeTro, caso o valor da string seja grande, o "Online"
        /// iria cobrir o texto "Gerenciador:".
        /// </summary>
        private void lblStatus_SizeChanged(object sender, EventArgs e)
        {
            // The lookup throws when the sender has no entry, which is the case for SizeChanged
            // raised during InitializeComponent, before the constructor adds the pairs.
            try
            {
                var anchorControl = (Control)sender;
                ReallocateControl(anchorControl, this._controlsBindMapper[anchorControl], MINOR_LABELS_OFFSET);
            }
            catch
            {
                //Não faz nada, apenas ignora o evento de SizeChanged pois geralmente acontece apenas uma vez no construtor do usercontrol.
            }
        }

        /// <summary>
        /// Moves only along X: new X = anchor X + anchor width - offset, and Y is kept. Example: a
        /// caption at X 12, 158 wide, with offset 5 puts the value at X 165.
        /// </summary>
        private void ReallocateControl(Control anchorControl, Control controlToReallocate, int controlsOffset)
        {
            controlToReallocate.SafeInvoke(() => controlToReallocate.Location = new Point(anchorControl.Location.X + anchorControl.Size.Width - controlsOffset, controlToReallocate.Location.Y));
        }

        #endregion

        /// <summary>
        /// Reads all policies on the UI thread each click and shows them in a modal PoliciesView.
        /// </summary>
        private void pbxPoliciesView_MouseClick(object sender, MouseEventArgs e)
        {
            if (this._policyRepository == null)
            {
                this._policyRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioPolicy>();
            }
            var policies = _policyRepository.RetrieveAll();
            PoliciesView policiesView = new PoliciesView(policies);
            policiesView.ShowDialog();
        }

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip, before the base class
        /// disposes the child controls.
        /// </summary>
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
        /// Designer-built layout: creates the panels inside a flow layout panel, sets their fixed
        /// positions and default texts, and wires the Click, LinkClicked, SizeChanged and Load
        /// handlers that the rest of the class relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverviewControl));
            this.lblHostServerErrorTitle = new System.Windows.Forms.Label();
            this.lblHostServerErrorResumeLink = new System.Windows.Forms.LinkLabel();
            this.lblHostServerTitle = new System.Windows.Forms.Label();
            this.lblHostServerPoliciesStatus = new System.Windows.Forms.Label();
            this.lblHostServerServicesStatus = new System.Windows.Forms.Label();
            this.lblHostServerAuthenticationStatus = new System.Windows.Forms.Label();
            this.txtHostServerErrorDescription = new System.Windows.Forms.TextBox();
            this.lblProductVersion = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.pnlMonitorationInfo = new System.Windows.Forms.Panel();
            this.pbxMonitorationInfoRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lblLastMonitorationValue = new System.Windows.Forms.Label();
            this.pbxMonitorationInfoRefresh = new System.Windows.Forms.PictureBox();
            this.pbxMonitorationInfoPrintersList = new System.Windows.Forms.PictureBox();
            this.lblRegisteredPrintersValue = new System.Windows.Forms.Label();
            this.lblLastMonitoration = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblMonitoredPrintersValue = new System.Windows.Forms.Label();
            this.pnlHostServer = new System.Windows.Forms.Panel();
            this.pbxHostServerRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lblHostServerPoliciesStatusValue = new System.Windows.Forms.Label();
            this.lblHostServerAuthenticationStatusValue = new System.Windows.Forms.Label();
            this.lblHostServerServicesStatusValue = new System.Windows.Forms.Label();
            this.pbxHostServerRefresh = new System.Windows.Forms.PictureBox();
            this.pbxHostServerIcon = new System.Windows.Forms.PictureBox();
            this.lblHostServerErrorDetails = new System.Windows.Forms.LinkLabel();
            this.pnl360Server = new System.Windows.Forms.Panel();
            this.pbx360ServerRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lbl360ServerLastCommunicationValue = new System.Windows.Forms.Label();
            this.lbl360ServerConnectionModeValue = new System.Windows.Forms.Label();
            this.lbl360ServerConnectionStatusValue = new System.Windows.Forms.Label();
            this.pbx360ServerRefresh = new System.Windows.Forms.PictureBox();
            this.lbl360ServerEnterpriseNameValue = new System.Windows.Forms.Label();
            this.pbx360ServerIcon = new System.Windows.Forms.PictureBox();
            this.lbl360ServerConnectionMode = new System.Windows.Forms.Label();
            this.lbl360ServerLastCommunication = new System.Windows.Forms.Label();
            this.lbl360ServerConnectionStatus = new System.Windows.Forms.Label();
            this.lbl360ServerErrorResume = new System.Windows.Forms.LinkLabel();
            this.txt360ServerErrorDescription = new System.Windows.Forms.TextBox();
            this.lbl360ServerErrorDetails = new System.Windows.Forms.LinkLabel();
            this.lbl360Server = new System.Windows.Forms.Label();
            this.lbl360ServerErrorTitle = new System.Windows.Forms.Label();
            this.pnlMpsServer = new System.Windows.Forms.Panel();
            this.pbxMpsServerRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lblMpsServerLastCommunicationValue = new System.Windows.Forms.Label();
            this.lblMpsServerConnectionModeValue = new System.Windows.Forms.Label();
            this.lblMpsServerConnectionStatusValue = new System.Windows.Forms.Label();
            this.pbxMpsServerRefresh = new System.Windows.Forms.PictureBox();
            this.lblMpsServerEnterpriseNameValue = new System.Windows.Forms.Label();
            this.pbxMpsServerIcon = new System.Windows.Forms.PictureBox();
            this.lblMpsServerConnectionMode = new System.Windows.Forms.Label();
            this.lblMpsServerLastCommunication = new System.Windows.Forms.Label();
            this.lblMpsServerConnectionStatus = new System.Windows.Forms.Label();
            this.lblMpsServerErrorResume = new System.Windows.Forms.LinkLabel();
            this.txtMpsServerErrorDescription = new System.Windows.Forms.TextBox();
            this.lblMpsServerErrorDetails = new System.Windows.Forms.LinkLabel();
            this.lblMpsServer = new System.Windows.Forms.Label();
            this.lblMpsServerErrorTitle = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbxRefreshOverview = new System.Windows.Forms.PictureBox();
            this.pbxRefreshOverviewAnimation = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlQuotas = new System.Windows.Forms.Panel();
            this.pbxQuotasRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lblQuotasControlUnitValue = new System.Windows.Forms.Label();
            this.lblQuotasBehaviorValue = new System.Windows.Forms.Label();
            this.lblQuotasTypeValue = new System.Windows.Forms.Label();
            this.pbxQuotasRefresh = new System.Windows.Forms.PictureBox();
            this.pbxQuotasIcon = new System.Windows.Forms.PictureBox();
            this.lblQuotasBehavior = new System.Windows.Forms.Label();
            this.lblQuotasControlUnit = new System.Windows.Forms.Label();
            this.lblQuotasType = new System.Windows.Forms.Label();
            this.lblQuotas = new System.Windows.Forms.Label();
            this.pnlPolicies = new System.Windows.Forms.Panel();
            this.pbxPoliciesView = new System.Windows.Forms.PictureBox();
            this.pbxPoliciesRefreshAnimation = new System.Windows.Forms.PictureBox();
            this.lblPoliciesLastSyncValue = new System.Windows.Forms.Label();
            this.lblPoliciesEnabledValue = new System.Windows.Forms.Label();
            this.pbxPoliciesRefresh = new System.Windows.Forms.PictureBox();
            this.pbxPoliciesIcon = new System.Windows.Forms.PictureBox();
            this.lblPoliciesLastSync = new System.Windows.Forms.Label();
            this.lblPoliciesEnabled = new System.Windows.Forms.Label();
            this.lblPolicies = new System.Windows.Forms.Label();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.pnlMonitorationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoPrintersList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlHostServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerIcon)).BeginInit();
            this.pnl360Server.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerIcon)).BeginInit();
            this.pnlMpsServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerIcon)).BeginInit();
            this.pnlFlowLayout.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshOverviewAnimation)).BeginInit();
            this.pnlQuotas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasIcon)).BeginInit();
            this.pnlPolicies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesRefreshAnimation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHostServerErrorTitle
            // 
            this.lblHostServerErrorTitle.AutoSize = true;
            this.lblHostServerErrorTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerErrorTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerErrorTitle.Location = new System.Drawing.Point(12, 11);
            this.lblHostServerErrorTitle.Name = "lblHostServerErrorTitle";
            this.lblHostServerErrorTitle.Size = new System.Drawing.Size(119, 21);
            this.lblHostServerErrorTitle.TabIndex = 10;
            this.lblHostServerErrorTitle.Text = "Políticas - Falha";
            // 
            // lblHostServerErrorResumeLink
            // 
            this.lblHostServerErrorResumeLink.AutoSize = true;
            this.lblHostServerErrorResumeLink.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerErrorResumeLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerErrorResumeLink.Location = new System.Drawing.Point(408, 129);
            this.lblHostServerErrorResumeLink.Name = "lblHostServerErrorResumeLink";
            this.lblHostServerErrorResumeLink.Size = new System.Drawing.Size(32, 21);
            this.lblHostServerErrorResumeLink.TabIndex = 9;
            this.lblHostServerErrorResumeLink.TabStop = true;
            this.lblHostServerErrorResumeLink.Text = "OK";
            this.lblHostServerErrorResumeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHostServerErrorResumeLink_LinkClicked);
            // 
            // lblHostServerTitle
            // 
            this.lblHostServerTitle.AutoSize = true;
            this.lblHostServerTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerTitle.Location = new System.Drawing.Point(59, 14);
            this.lblHostServerTitle.Name = "lblHostServerTitle";
            this.lblHostServerTitle.Size = new System.Drawing.Size(208, 25);
            this.lblHostServerTitle.TabIndex = 4;
            this.lblHostServerTitle.Text = "Servidor tormeTro Host";
            // 
            // lblHostServerPoliciesStatus
            // 
            this.lblHostServerPoliciesStatus.AutoSize = true;
            this.lblHostServerPoliciesStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerPoliciesStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerPoliciesStatus.Location = new System.Drawing.Point(12, 89);
            this.lblHostServerPoliciesStatus.Name = "lblHostServerPoliciesStatus";
            this.lblHostServerPoliciesStatus.Size = new System.Drawing.Size(73, 21);
            this.lblHostServerPoliciesStatus.TabIndex = 2;
            this.lblHostServerPoliciesStatus.Text = "Políticas:";
            this.lblHostServerPoliciesStatus.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblHostServerServicesStatus
            // 
            this.lblHostServerServicesStatus.AutoSize = true;
            this.lblHostServerServicesStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerServicesStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerServicesStatus.Location = new System.Drawing.Point(12, 119);
            this.lblHostServerServicesStatus.Name = "lblHostServerServicesStatus";
            this.lblHostServerServicesStatus.Size = new System.Drawing.Size(76, 21);
            this.lblHostServerServicesStatus.TabIndex = 1;
            this.lblHostServerServicesStatus.Text = "Serviços:";
            this.lblHostServerServicesStatus.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblHostServerAuthenticationStatus
            // 
            this.lblHostServerAuthenticationStatus.AutoSize = true;
            this.lblHostServerAuthenticationStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerAuthenticationStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerAuthenticationStatus.Location = new System.Drawing.Point(12, 59);
            this.lblHostServerAuthenticationStatus.Name = "lblHostServerAuthenticationStatus";
            this.lblHostServerAuthenticationStatus.Size = new System.Drawing.Size(110, 21);
            this.lblHostServerAuthenticationStatus.TabIndex = 0;
            this.lblHostServerAuthenticationStatus.Text = "Autenticação:";
            this.lblHostServerAuthenticationStatus.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // txtHostServerErrorDescription
            // 
            this.txtHostServerErrorDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.txtHostServerErrorDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHostServerErrorDescription.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostServerErrorDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtHostServerErrorDescription.Location = new System.Drawing.Point(13, 35);
            this.txtHostServerErrorDescription.Multiline = true;
            this.txtHostServerErrorDescription.Name = "txtHostServerErrorDescription";
            this.txtHostServerErrorDescription.ReadOnly = true;
            this.txtHostServerErrorDescription.Size = new System.Drawing.Size(422, 91);
            this.txtHostServerErrorDescription.TabIndex = 11;
            // 
            // lblProductVersion
            // 
            this.lblProductVersion.AutoSize = true;
            this.lblProductVersion.Font = new System.Drawing.Font("Segoe UI Light", 9F);
            this.lblProductVersion.Location = new System.Drawing.Point(143, 15);
            this.lblProductVersion.Name = "lblProductVersion";
            this.lblProductVersion.Size = new System.Drawing.Size(40, 15);
            this.lblProductVersion.TabIndex = 33;
            this.lblProductVersion.Text = "v5.19.0";
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(3, 0);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(141, 30);
            this.lblProductName.TabIndex = 32;
            this.lblProductName.Text = "tormeTro Host";
            // 
            // pnlMonitorationInfo
            // 
            this.pnlMonitorationInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnlMonitorationInfo.Controls.Add(this.pbxMonitorationInfoRefreshAnimation);
            this.pnlMonitorationInfo.Controls.Add(this.lblLastMonitorationValue);
            this.pnlMonitorationInfo.Controls.Add(this.pbxMonitorationInfoRefresh);
            this.pnlMonitorationInfo.Controls.Add(this.pbxMonitorationInfoPrintersList);
            this.pnlMonitorationInfo.Controls.Add(this.lblRegisteredPrintersValue);
            this.pnlMonitorationInfo.Controls.Add(this.lblLastMonitoration);
            this.pnlMonitorationInfo.Controls.Add(this.pictureBox1);
            this.pnlMonitorationInfo.Controls.Add(this.lblMonitoredPrintersValue);
            this.pnlMonitorationInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlMonitorationInfo.Location = new System.Drawing.Point(65, 42);
            this.pnlMonitorationInfo.Name = "pnlMonitorationInfo";
            this.pnlMonitorationInfo.Size = new System.Drawing.Size(450, 155);
            this.pnlMonitorationInfo.TabIndex = 37;
            // 
            // pbxMonitorationInfoRefreshAnimation
            // 
            this.pbxMonitorationInfoRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxMonitorationInfoRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxMonitorationInfoRefreshAnimation.Location = new System.Drawing.Point(416, 122);
            this.pbxMonitorationInfoRefreshAnimation.Name = "pbxMonitorationInfoRefreshAnimation";
            this.pbxMonitorationInfoRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbxMonitorationInfoRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMonitorationInfoRefreshAnimation.TabIndex = 36;
            this.pbxMonitorationInfoRefreshAnimation.TabStop = false;
            // 
            // lblLastMonitorationValue
            // 
            this.lblLastMonitorationValue.AutoSize = true;
            this.lblLastMonitorationValue.BackColor = System.Drawing.Color.Transparent;
            this.lblLastMonitorationValue.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLastMonitorationValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastMonitorationValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblLastMonitorationValue.Location = new System.Drawing.Point(166, 119);
            this.lblLastMonitorationValue.Name = "lblLastMonitorationValue";
            this.lblLastMonitorationValue.Size = new System.Drawing.Size(124, 21);
            this.lblLastMonitorationValue.TabIndex = 24;
            this.lblLastMonitorationValue.Text = " --/--/---- --:--:--";
            // 
            // pbxMonitorationInfoRefresh
            // 
            this.pbxMonitorationInfoRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxMonitorationInfoRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxMonitorationInfoRefresh.Location = new System.Drawing.Point(416, 122);
            this.pbxMonitorationInfoRefresh.Name = "pbxMonitorationInfoRefresh";
            this.pbxMonitorationInfoRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbxMonitorationInfoRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMonitorationInfoRefresh.TabIndex = 23;
            this.pbxMonitorationInfoRefresh.TabStop = false;
            this.pbxMonitorationInfoRefresh.Click += new System.EventHandler(this.pbxMonitorationInfoRefresh_Click);
            // 
            // pbxMonitorationInfoPrintersList
            // 
            this.pbxMonitorationInfoPrintersList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxMonitorationInfoPrintersList.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_list_black_48dp_1x;
            this.pbxMonitorationInfoPrintersList.Location = new System.Drawing.Point(408, 3);
            this.pbxMonitorationInfoPrintersList.Name = "pbxMonitorationInfoPrintersList";
            this.pbxMonitorationInfoPrintersList.Size = new System.Drawing.Size(36, 36);
            this.pbxMonitorationInfoPrintersList.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMonitorationInfoPrintersList.TabIndex = 22;
            this.pbxMonitorationInfoPrintersList.TabStop = false;
            this.pbxMonitorationInfoPrintersList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlMonitorationInfo_MouseClick);
            // 
            // lblRegisteredPrintersValue
            // 
            this.lblRegisteredPrintersValue.AutoSize = true;
            this.lblRegisteredPrintersValue.BackColor = System.Drawing.Color.Transparent;
            this.lblRegisteredPrintersValue.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRegisteredPrintersValue.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRegisteredPrintersValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblRegisteredPrintersValue.Location = new System.Drawing.Point(140, 25);
            this.lblRegisteredPrintersValue.Name = "lblRegisteredPrintersValue";
            this.lblRegisteredPrintersValue.Size = new System.Drawing.Size(37, 32);
            this.lblRegisteredPrintersValue.TabIndex = 13;
            this.lblRegisteredPrintersValue.Text = "/0";
            // 
            // lblLastMonitoration
            // 
            this.lblLastMonitoration.AutoSize = true;
            this.lblLastMonitoration.BackColor = System.Drawing.Color.Transparent;
            this.lblLastMonitoration.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLastMonitoration.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastMonitoration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblLastMonitoration.Location = new System.Drawing.Point(12, 119);
            this.lblLastMonitoration.Name = "lblLastMonitoration";
            this.lblLastMonitoration.Size = new System.Drawing.Size(158, 21);
            this.lblLastMonitoration.TabIndex = 11;
            this.lblLastMonitoration.Text = "Última monitoração:";
            this.lblLastMonitoration.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_print_black_48dp_1x;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(17, 25);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(72, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // lblMonitoredPrintersValue
            // 
            this.lblMonitoredPrintersValue.AutoSize = true;
            this.lblMonitoredPrintersValue.BackColor = System.Drawing.Color.Transparent;
            this.lblMonitoredPrintersValue.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMonitoredPrintersValue.Font = new System.Drawing.Font("Segoe UI", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMonitoredPrintersValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMonitoredPrintersValue.Location = new System.Drawing.Point(86, 10);
            this.lblMonitoredPrintersValue.Name = "lblMonitoredPrintersValue";
            this.lblMonitoredPrintersValue.Size = new System.Drawing.Size(74, 89);
            this.lblMonitoredPrintersValue.TabIndex = 19;
            this.lblMonitoredPrintersValue.Text = "0";
            this.lblMonitoredPrintersValue.SizeChanged += new System.EventHandler(this.lblMonitoredPrintersValue_SizeChanged);
            // 
            // pnlHostServer
            // 
            this.pnlHostServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnlHostServer.Controls.Add(this.pbxHostServerRefreshAnimation);
            this.pnlHostServer.Controls.Add(this.lblHostServerPoliciesStatusValue);
            this.pnlHostServer.Controls.Add(this.lblHostServerAuthenticationStatusValue);
            this.pnlHostServer.Controls.Add(this.lblHostServerServicesStatusValue);
            this.pnlHostServer.Controls.Add(this.pbxHostServerRefresh);
            this.pnlHostServer.Controls.Add(this.lblHostServerErrorResumeLink);
            this.pnlHostServer.Controls.Add(this.pbxHostServerIcon);
            this.pnlHostServer.Controls.Add(this.lblHostServerPoliciesStatus);
            this.pnlHostServer.Controls.Add(this.lblHostServerServicesStatus);
            this.pnlHostServer.Controls.Add(this.lblHostServerAuthenticationStatus);
            this.pnlHostServer.Controls.Add(this.txtHostServerErrorDescription);
            this.pnlHostServer.Controls.Add(this.lblHostServerErrorDetails);
            this.pnlHostServer.Controls.Add(this.lblHostServerTitle);
            this.pnlHostServer.Controls.Add(this.lblHostServerErrorTitle);
            this.pnlHostServer.Location = new System.Drawing.Point(521, 42);
            this.pnlHostServer.Name = "pnlHostServer";
            this.pnlHostServer.Size = new System.Drawing.Size(450, 155);
            this.pnlHostServer.TabIndex = 36;
            // 
            // pbxHostServerRefreshAnimation
            // 
            this.pbxHostServerRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxHostServerRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxHostServerRefreshAnimation.Location = new System.Drawing.Point(412, 122);
            this.pbxHostServerRefreshAnimation.Name = "pbxHostServerRefreshAnimation";
            this.pbxHostServerRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbxHostServerRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxHostServerRefreshAnimation.TabIndex = 36;
            this.pbxHostServerRefreshAnimation.TabStop = false;
            // 
            // lblHostServerPoliciesStatusValue
            // 
            this.lblHostServerPoliciesStatusValue.AutoSize = true;
            this.lblHostServerPoliciesStatusValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerPoliciesStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerPoliciesStatusValue.Location = new System.Drawing.Point(81, 89);
            this.lblHostServerPoliciesStatusValue.Name = "lblHostServerPoliciesStatusValue";
            this.lblHostServerPoliciesStatusValue.Size = new System.Drawing.Size(136, 21);
            this.lblHostServerPoliciesStatusValue.TabIndex = 28;
            this.lblHostServerPoliciesStatusValue.Text = "Não Configurado";
            this.lblHostServerPoliciesStatusValue.Click += new System.EventHandler(this.lblHostServerPoliciesStatusValue_Click);
            // 
            // lblHostServerAuthenticationStatusValue
            // 
            this.lblHostServerAuthenticationStatusValue.AutoSize = true;
            this.lblHostServerAuthenticationStatusValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerAuthenticationStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerAuthenticationStatusValue.Location = new System.Drawing.Point(118, 59);
            this.lblHostServerAuthenticationStatusValue.Name = "lblHostServerAuthenticationStatusValue";
            this.lblHostServerAuthenticationStatusValue.Size = new System.Drawing.Size(136, 21);
            this.lblHostServerAuthenticationStatusValue.TabIndex = 27;
            this.lblHostServerAuthenticationStatusValue.Text = "Não Configurado";
            this.lblHostServerAuthenticationStatusValue.Click += new System.EventHandler(this.lblHostServerAuthenticationStatusValue_Click);
            // 
            // lblHostServerServicesStatusValue
            // 
            this.lblHostServerServicesStatusValue.AutoSize = true;
            this.lblHostServerServicesStatusValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerServicesStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerServicesStatusValue.Location = new System.Drawing.Point(84, 119);
            this.lblHostServerServicesStatusValue.Name = "lblHostServerServicesStatusValue";
            this.lblHostServerServicesStatusValue.Size = new System.Drawing.Size(136, 21);
            this.lblHostServerServicesStatusValue.TabIndex = 26;
            this.lblHostServerServicesStatusValue.Text = "Não Configurado";
            this.lblHostServerServicesStatusValue.Click += new System.EventHandler(this.lblHostServerServicesStatusValue_Click);
            // 
            // pbxHostServerRefresh
            // 
            this.pbxHostServerRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxHostServerRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxHostServerRefresh.Location = new System.Drawing.Point(412, 122);
            this.pbxHostServerRefresh.Name = "pbxHostServerRefresh";
            this.pbxHostServerRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbxHostServerRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxHostServerRefresh.TabIndex = 25;
            this.pbxHostServerRefresh.TabStop = false;
            this.pbxHostServerRefresh.Click += new System.EventHandler(this.pbxHostServicesRefresh_Click);
            // 
            // pbxHostServerIcon
            // 
            this.pbxHostServerIcon.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_config_bk;
            this.pbxHostServerIcon.Location = new System.Drawing.Point(13, 9);
            this.pbxHostServerIcon.Name = "pbxHostServerIcon";
            this.pbxHostServerIcon.Size = new System.Drawing.Size(40, 40);
            this.pbxHostServerIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxHostServerIcon.TabIndex = 8;
            this.pbxHostServerIcon.TabStop = false;
            // 
            // lblHostServerErrorDetails
            // 
            this.lblHostServerErrorDetails.AutoSize = true;
            this.lblHostServerErrorDetails.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHostServerErrorDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerErrorDetails.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHostServerErrorDetails.Location = new System.Drawing.Point(13, 129);
            this.lblHostServerErrorDetails.Name = "lblHostServerErrorDetails";
            this.lblHostServerErrorDetails.Size = new System.Drawing.Size(73, 21);
            this.lblHostServerErrorDetails.TabIndex = 33;
            this.lblHostServerErrorDetails.TabStop = true;
            this.lblHostServerErrorDetails.Text = "Detalhes";
            this.lblHostServerErrorDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHostServerErrorDetails_LinkClicked);
            // 
            // pnl360Server
            // 
            this.pnl360Server.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnl360Server.Controls.Add(this.pbx360ServerRefreshAnimation);
            this.pnl360Server.Controls.Add(this.lbl360ServerLastCommunicationValue);
            this.pnl360Server.Controls.Add(this.lbl360ServerConnectionModeValue);
            this.pnl360Server.Controls.Add(this.lbl360ServerConnectionStatusValue);
            this.pnl360Server.Controls.Add(this.pbx360ServerRefresh);
            this.pnl360Server.Controls.Add(this.lbl360ServerEnterpriseNameValue);
            this.pnl360Server.Controls.Add(this.pbx360ServerIcon);
            this.pnl360Server.Controls.Add(this.lbl360ServerConnectionMode);
            this.pnl360Server.Controls.Add(this.lbl360ServerLastCommunication);
            this.pnl360Server.Controls.Add(this.lbl360ServerConnectionStatus);
            this.pnl360Server.Controls.Add(this.lbl360ServerErrorResume);
            this.pnl360Server.Controls.Add(this.txt360ServerErrorDescription);
            this.pnl360Server.Controls.Add(this.lbl360ServerErrorDetails);
            this.pnl360Server.Controls.Add(this.lbl360Server);
            this.pnl360Server.Controls.Add(this.lbl360ServerErrorTitle);
            this.pnl360Server.Location = new System.Drawing.Point(521, 203);
            this.pnl360Server.Name = "pnl360Server";
            this.pnl360Server.Size = new System.Drawing.Size(450, 155);
            this.pnl360Server.TabIndex = 35;
            // 
            // pbx360ServerRefreshAnimation
            // 
            this.pbx360ServerRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbx360ServerRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbx360ServerRefreshAnimation.Location = new System.Drawing.Point(412, 123);
            this.pbx360ServerRefreshAnimation.Name = "pbx360ServerRefreshAnimation";
            this.pbx360ServerRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbx360ServerRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbx360ServerRefreshAnimation.TabIndex = 35;
            this.pbx360ServerRefreshAnimation.TabStop = false;
            // 
            // lbl360ServerLastCommunicationValue
            // 
            this.lbl360ServerLastCommunicationValue.AutoSize = true;
            this.lbl360ServerLastCommunicationValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerLastCommunicationValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerLastCommunicationValue.Location = new System.Drawing.Point(171, 119);
            this.lbl360ServerLastCommunicationValue.Name = "lbl360ServerLastCommunicationValue";
            this.lbl360ServerLastCommunicationValue.Size = new System.Drawing.Size(124, 21);
            this.lbl360ServerLastCommunicationValue.TabIndex = 27;
            this.lbl360ServerLastCommunicationValue.Text = " --/--/---- --:--:--";
            // 
            // lbl360ServerConnectionModeValue
            // 
            this.lbl360ServerConnectionModeValue.AutoSize = true;
            this.lbl360ServerConnectionModeValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerConnectionModeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerConnectionModeValue.Location = new System.Drawing.Point(156, 89);
            this.lbl360ServerConnectionModeValue.Name = "lbl360ServerConnectionModeValue";
            this.lbl360ServerConnectionModeValue.Size = new System.Drawing.Size(136, 21);
            this.lbl360ServerConnectionModeValue.TabIndex = 26;
            this.lbl360ServerConnectionModeValue.Text = "Não Configurado";
            // 
            // lbl360ServerConnectionStatusValue
            // 
            this.lbl360ServerConnectionStatusValue.AutoSize = true;
            this.lbl360ServerConnectionStatusValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerConnectionStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerConnectionStatusValue.Location = new System.Drawing.Point(86, 59);
            this.lbl360ServerConnectionStatusValue.Name = "lbl360ServerConnectionStatusValue";
            this.lbl360ServerConnectionStatusValue.Size = new System.Drawing.Size(136, 21);
            this.lbl360ServerConnectionStatusValue.TabIndex = 25;
            this.lbl360ServerConnectionStatusValue.Text = "Não Configurado";
            this.lbl360ServerConnectionStatusValue.Click += new System.EventHandler(this.lbl360ServerConnectionStatusValue_Click);
            // 
            // pbx360ServerRefresh
            // 
            this.pbx360ServerRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbx360ServerRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbx360ServerRefresh.Location = new System.Drawing.Point(412, 123);
            this.pbx360ServerRefresh.Name = "pbx360ServerRefresh";
            this.pbx360ServerRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbx360ServerRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbx360ServerRefresh.TabIndex = 24;
            this.pbx360ServerRefresh.TabStop = false;
            this.pbx360ServerRefresh.Click += new System.EventHandler(this.pbx360ServerRefresh_Click);
            // 
            // lbl360ServerEnterpriseNameValue
            // 
            this.lbl360ServerEnterpriseNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl360ServerEnterpriseNameValue.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerEnterpriseNameValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerEnterpriseNameValue.Location = new System.Drawing.Point(264, 12);
            this.lbl360ServerEnterpriseNameValue.Name = "lbl360ServerEnterpriseNameValue";
            this.lbl360ServerEnterpriseNameValue.Size = new System.Drawing.Size(181, 21);
            this.lbl360ServerEnterpriseNameValue.TabIndex = 10;
            this.lbl360ServerEnterpriseNameValue.Text = "ENTERPRISENAME";
            this.lbl360ServerEnterpriseNameValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbx360ServerIcon
            // 
            this.pbx360ServerIcon.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_dns_black_48dp_1x;
            this.pbx360ServerIcon.Location = new System.Drawing.Point(13, 9);
            this.pbx360ServerIcon.Name = "pbx360ServerIcon";
            this.pbx360ServerIcon.Size = new System.Drawing.Size(36, 36);
            this.pbx360ServerIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbx360ServerIcon.TabIndex = 3;
            this.pbx360ServerIcon.TabStop = false;
            // 
            // lbl360ServerConnectionMode
            // 
            this.lbl360ServerConnectionMode.AutoSize = true;
            this.lbl360ServerConnectionMode.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerConnectionMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerConnectionMode.Location = new System.Drawing.Point(12, 89);
            this.lbl360ServerConnectionMode.Name = "lbl360ServerConnectionMode";
            this.lbl360ServerConnectionMode.Size = new System.Drawing.Size(148, 21);
            this.lbl360ServerConnectionMode.TabIndex = 2;
            this.lbl360ServerConnectionMode.Text = "Modo de conexão:";
            this.lbl360ServerConnectionMode.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lbl360ServerLastCommunication
            // 
            this.lbl360ServerLastCommunication.AutoSize = true;
            this.lbl360ServerLastCommunication.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerLastCommunication.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerLastCommunication.Location = new System.Drawing.Point(12, 119);
            this.lbl360ServerLastCommunication.Name = "lbl360ServerLastCommunication";
            this.lbl360ServerLastCommunication.Size = new System.Drawing.Size(163, 21);
            this.lbl360ServerLastCommunication.TabIndex = 1;
            this.lbl360ServerLastCommunication.Text = "Última sincronização:";
            this.lbl360ServerLastCommunication.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lbl360ServerConnectionStatus
            // 
            this.lbl360ServerConnectionStatus.AutoSize = true;
            this.lbl360ServerConnectionStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerConnectionStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerConnectionStatus.Location = new System.Drawing.Point(12, 59);
            this.lbl360ServerConnectionStatus.Name = "lbl360ServerConnectionStatus";
            this.lbl360ServerConnectionStatus.Size = new System.Drawing.Size(78, 21);
            this.lbl360ServerConnectionStatus.TabIndex = 0;
            this.lbl360ServerConnectionStatus.Text = "Conexão:";
            this.lbl360ServerConnectionStatus.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lbl360ServerErrorResume
            // 
            this.lbl360ServerErrorResume.AutoSize = true;
            this.lbl360ServerErrorResume.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerErrorResume.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerErrorResume.Location = new System.Drawing.Point(408, 130);
            this.lbl360ServerErrorResume.Name = "lbl360ServerErrorResume";
            this.lbl360ServerErrorResume.Size = new System.Drawing.Size(32, 21);
            this.lbl360ServerErrorResume.TabIndex = 28;
            this.lbl360ServerErrorResume.TabStop = true;
            this.lbl360ServerErrorResume.Text = "OK";
            this.lbl360ServerErrorResume.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl360ServerErrorResume_LinkClicked);
            // 
            // txt360ServerErrorDescription
            // 
            this.txt360ServerErrorDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.txt360ServerErrorDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt360ServerErrorDescription.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt360ServerErrorDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txt360ServerErrorDescription.Location = new System.Drawing.Point(13, 36);
            this.txt360ServerErrorDescription.Multiline = true;
            this.txt360ServerErrorDescription.Name = "txt360ServerErrorDescription";
            this.txt360ServerErrorDescription.ReadOnly = true;
            this.txt360ServerErrorDescription.Size = new System.Drawing.Size(422, 91);
            this.txt360ServerErrorDescription.TabIndex = 30;
            this.txt360ServerErrorDescription.Text = resources.GetString("txt360ServerErrorDescription.Text");
            // 
            // lbl360ServerErrorDetails
            // 
            this.lbl360ServerErrorDetails.AutoSize = true;
            this.lbl360ServerErrorDetails.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360ServerErrorDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerErrorDetails.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerErrorDetails.Location = new System.Drawing.Point(13, 130);
            this.lbl360ServerErrorDetails.Name = "lbl360ServerErrorDetails";
            this.lbl360ServerErrorDetails.Size = new System.Drawing.Size(73, 21);
            this.lbl360ServerErrorDetails.TabIndex = 32;
            this.lbl360ServerErrorDetails.TabStop = true;
            this.lbl360ServerErrorDetails.Text = "Detalhes";
            this.lbl360ServerErrorDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl360ServerErrorDetails_LinkClicked);
            // 
            // lbl360Server
            // 
            this.lbl360Server.AutoSize = true;
            this.lbl360Server.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl360Server.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360Server.Location = new System.Drawing.Point(55, 13);
            this.lbl360Server.Name = "lbl360Server";
            this.lbl360Server.Size = new System.Drawing.Size(201, 25);
            this.lbl360Server.TabIndex = 4;
            this.lbl360Server.Text = "Servidor tormeTro 360";
            // 
            // lbl360ServerErrorTitle
            // 
            this.lbl360ServerErrorTitle.AutoSize = true;
            this.lbl360ServerErrorTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.lbl360ServerErrorTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbl360ServerErrorTitle.Location = new System.Drawing.Point(12, 12);
            this.lbl360ServerErrorTitle.Name = "lbl360ServerErrorTitle";
            this.lbl360ServerErrorTitle.Size = new System.Drawing.Size(119, 21);
            this.lbl360ServerErrorTitle.TabIndex = 29;
            this.lbl360ServerErrorTitle.Text = "Políticas - Falha";
            // 
            // pnlMpsServer
            // 
            this.pnlMpsServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnlMpsServer.Controls.Add(this.pbxMpsServerRefreshAnimation);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerLastCommunicationValue);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerConnectionModeValue);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerConnectionStatusValue);
            this.pnlMpsServer.Controls.Add(this.pbxMpsServerRefresh);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerEnterpriseNameValue);
            this.pnlMpsServer.Controls.Add(this.pbxMpsServerIcon);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerConnectionMode);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerLastCommunication);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerConnectionStatus);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerErrorResume);
            this.pnlMpsServer.Controls.Add(this.txtMpsServerErrorDescription);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerErrorDetails);
            this.pnlMpsServer.Controls.Add(this.lblMpsServer);
            this.pnlMpsServer.Controls.Add(this.lblMpsServerErrorTitle);
            this.pnlMpsServer.Location = new System.Drawing.Point(65, 203);
            this.pnlMpsServer.Name = "pnlMpsServer";
            this.pnlMpsServer.Size = new System.Drawing.Size(450, 155);
            this.pnlMpsServer.TabIndex = 34;
            // 
            // pbxMpsServerRefreshAnimation
            // 
            this.pbxMpsServerRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxMpsServerRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxMpsServerRefreshAnimation.Location = new System.Drawing.Point(416, 126);
            this.pbxMpsServerRefreshAnimation.Name = "pbxMpsServerRefreshAnimation";
            this.pbxMpsServerRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbxMpsServerRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMpsServerRefreshAnimation.TabIndex = 36;
            this.pbxMpsServerRefreshAnimation.TabStop = false;
            // 
            // lblMpsServerLastCommunicationValue
            // 
            this.lblMpsServerLastCommunicationValue.AutoSize = true;
            this.lblMpsServerLastCommunicationValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerLastCommunicationValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerLastCommunicationValue.Location = new System.Drawing.Point(169, 119);
            this.lblMpsServerLastCommunicationValue.Name = "lblMpsServerLastCommunicationValue";
            this.lblMpsServerLastCommunicationValue.Size = new System.Drawing.Size(124, 21);
            this.lblMpsServerLastCommunicationValue.TabIndex = 27;
            this.lblMpsServerLastCommunicationValue.Text = " --/--/---- --:--:--";
            // 
            // lblMpsServerConnectionModeValue
            // 
            this.lblMpsServerConnectionModeValue.AutoSize = true;
            this.lblMpsServerConnectionModeValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerConnectionModeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerConnectionModeValue.Location = new System.Drawing.Point(155, 89);
            this.lblMpsServerConnectionModeValue.Name = "lblMpsServerConnectionModeValue";
            this.lblMpsServerConnectionModeValue.Size = new System.Drawing.Size(136, 21);
            this.lblMpsServerConnectionModeValue.TabIndex = 26;
            this.lblMpsServerConnectionModeValue.Text = "Não Configurado";
            // 
            // lblMpsServerConnectionStatusValue
            // 
            this.lblMpsServerConnectionStatusValue.AutoSize = true;
            this.lblMpsServerConnectionStatusValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerConnectionStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerConnectionStatusValue.Location = new System.Drawing.Point(85, 59);
            this.lblMpsServerConnectionStatusValue.Name = "lblMpsServerConnectionStatusValue";
            this.lblMpsServerConnectionStatusValue.Size = new System.Drawing.Size(136, 21);
            this.lblMpsServerConnectionStatusValue.TabIndex = 25;
            this.lblMpsServerConnectionStatusValue.Text = "Não Configurado";
            this.lblMpsServerConnectionStatusValue.Click += new System.EventHandler(this.lblMpsServerConnectionStatusValue_Click);
            // 
            // pbxMpsServerRefresh
            // 
            this.pbxMpsServerRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxMpsServerRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxMpsServerRefresh.Location = new System.Drawing.Point(416, 123);
            this.pbxMpsServerRefresh.Name = "pbxMpsServerRefresh";
            this.pbxMpsServerRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbxMpsServerRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMpsServerRefresh.TabIndex = 24;
            this.pbxMpsServerRefresh.TabStop = false;
            this.pbxMpsServerRefresh.Click += new System.EventHandler(this.pbxMpsServerRefresh_Click);
            // 
            // lblMpsServerEnterpriseNameValue
            // 
            this.lblMpsServerEnterpriseNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMpsServerEnterpriseNameValue.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerEnterpriseNameValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerEnterpriseNameValue.Location = new System.Drawing.Point(278, 12);
            this.lblMpsServerEnterpriseNameValue.Name = "lblMpsServerEnterpriseNameValue";
            this.lblMpsServerEnterpriseNameValue.Size = new System.Drawing.Size(166, 21);
            this.lblMpsServerEnterpriseNameValue.TabIndex = 10;
            this.lblMpsServerEnterpriseNameValue.Text = "ENTERPRISENAME";
            this.lblMpsServerEnterpriseNameValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbxMpsServerIcon
            // 
            this.pbxMpsServerIcon.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_dns_black_48dp_1x;
            this.pbxMpsServerIcon.Location = new System.Drawing.Point(13, 9);
            this.pbxMpsServerIcon.Name = "pbxMpsServerIcon";
            this.pbxMpsServerIcon.Size = new System.Drawing.Size(36, 36);
            this.pbxMpsServerIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxMpsServerIcon.TabIndex = 3;
            this.pbxMpsServerIcon.TabStop = false;
            // 
            // lblMpsServerConnectionMode
            // 
            this.lblMpsServerConnectionMode.AutoSize = true;
            this.lblMpsServerConnectionMode.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerConnectionMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerConnectionMode.Location = new System.Drawing.Point(12, 89);
            this.lblMpsServerConnectionMode.Name = "lblMpsServerConnectionMode";
            this.lblMpsServerConnectionMode.Size = new System.Drawing.Size(148, 21);
            this.lblMpsServerConnectionMode.TabIndex = 2;
            this.lblMpsServerConnectionMode.Text = "Modo de conexão:";
            this.lblMpsServerConnectionMode.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblMpsServerLastCommunication
            // 
            this.lblMpsServerLastCommunication.AutoSize = true;
            this.lblMpsServerLastCommunication.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerLastCommunication.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerLastCommunication.Location = new System.Drawing.Point(12, 119);
            this.lblMpsServerLastCommunication.Name = "lblMpsServerLastCommunication";
            this.lblMpsServerLastCommunication.Size = new System.Drawing.Size(161, 21);
            this.lblMpsServerLastCommunication.TabIndex = 1;
            this.lblMpsServerLastCommunication.Text = "Última comunicação:";
            this.lblMpsServerLastCommunication.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblMpsServerConnectionStatus
            // 
            this.lblMpsServerConnectionStatus.AutoSize = true;
            this.lblMpsServerConnectionStatus.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerConnectionStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerConnectionStatus.Location = new System.Drawing.Point(12, 59);
            this.lblMpsServerConnectionStatus.Name = "lblMpsServerConnectionStatus";
            this.lblMpsServerConnectionStatus.Size = new System.Drawing.Size(78, 21);
            this.lblMpsServerConnectionStatus.TabIndex = 0;
            this.lblMpsServerConnectionStatus.Text = "Conexão:";
            this.lblMpsServerConnectionStatus.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblMpsServerErrorResume
            // 
            this.lblMpsServerErrorResume.AutoSize = true;
            this.lblMpsServerErrorResume.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerErrorResume.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerErrorResume.Location = new System.Drawing.Point(408, 130);
            this.lblMpsServerErrorResume.Name = "lblMpsServerErrorResume";
            this.lblMpsServerErrorResume.Size = new System.Drawing.Size(32, 21);
            this.lblMpsServerErrorResume.TabIndex = 28;
            this.lblMpsServerErrorResume.TabStop = true;
            this.lblMpsServerErrorResume.Text = "OK";
            this.lblMpsServerErrorResume.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMpsServerErrorResume_LinkClicked);
            // 
            // txtMpsServerErrorDescription
            // 
            this.txtMpsServerErrorDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.txtMpsServerErrorDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMpsServerErrorDescription.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMpsServerErrorDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.txtMpsServerErrorDescription.Location = new System.Drawing.Point(13, 36);
            this.txtMpsServerErrorDescription.Multiline = true;
            this.txtMpsServerErrorDescription.Name = "txtMpsServerErrorDescription";
            this.txtMpsServerErrorDescription.ReadOnly = true;
            this.txtMpsServerErrorDescription.Size = new System.Drawing.Size(422, 91);
            this.txtMpsServerErrorDescription.TabIndex = 30;
            this.txtMpsServerErrorDescription.Text = resources.GetString("txtMpsServerErrorDescription.Text");
            // 
            // lblMpsServerErrorDetails
            // 
            this.lblMpsServerErrorDetails.AutoSize = true;
            this.lblMpsServerErrorDetails.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServerErrorDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerErrorDetails.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerErrorDetails.Location = new System.Drawing.Point(13, 130);
            this.lblMpsServerErrorDetails.Name = "lblMpsServerErrorDetails";
            this.lblMpsServerErrorDetails.Size = new System.Drawing.Size(73, 21);
            this.lblMpsServerErrorDetails.TabIndex = 31;
            this.lblMpsServerErrorDetails.TabStop = true;
            this.lblMpsServerErrorDetails.Text = "Detalhes";
            this.lblMpsServerErrorDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMpsServerErrorDetails_LinkClicked);
            // 
            // lblMpsServer
            // 
            this.lblMpsServer.AutoSize = true;
            this.lblMpsServer.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMpsServer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServer.Location = new System.Drawing.Point(55, 13);
            this.lblMpsServer.Name = "lblMpsServer";
            this.lblMpsServer.Size = new System.Drawing.Size(207, 25);
            this.lblMpsServer.TabIndex = 4;
            this.lblMpsServer.Text = "Servidor tormeTro MPS";
            // 
            // lblMpsServerErrorTitle
            // 
            this.lblMpsServerErrorTitle.AutoSize = true;
            this.lblMpsServerErrorTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.lblMpsServerErrorTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblMpsServerErrorTitle.Location = new System.Drawing.Point(12, 12);
            this.lblMpsServerErrorTitle.Name = "lblMpsServerErrorTitle";
            this.lblMpsServerErrorTitle.Size = new System.Drawing.Size(119, 21);
            this.lblMpsServerErrorTitle.TabIndex = 29;
            this.lblMpsServerErrorTitle.Text = "Políticas - Falha";
            // 
            // pnlFlowLayout
            // 
            this.pnlFlowLayout.AutoScroll = true;
            this.pnlFlowLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlFlowLayout.Controls.Add(this.pnlHeader);
            this.pnlFlowLayout.Controls.Add(this.pnlMonitorationInfo);
            this.pnlFlowLayout.Controls.Add(this.pnlHostServer);
            this.pnlFlowLayout.Controls.Add(this.pnlMpsServer);
            this.pnlFlowLayout.Controls.Add(this.pnl360Server);
            this.pnlFlowLayout.Controls.Add(this.pnlQuotas);
            this.pnlFlowLayout.Controls.Add(this.pnlPolicies);
            this.pnlFlowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFlowLayout.Location = new System.Drawing.Point(0, 0);
            this.pnlFlowLayout.Name = "pnlFlowLayout";
            this.pnlFlowLayout.Padding = new System.Windows.Forms.Padding(62, 0, 62, 0);
            this.pnlFlowLayout.Size = new System.Drawing.Size(1050, 525);
            this.pnlFlowLayout.TabIndex = 39;
            // 
            // pnlHeader
            // 
            this.pnlHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlHeader.Controls.Add(this.panel1);
            this.pnlHeader.Controls.Add(this.lblProductVersion);
            this.pnlHeader.Controls.Add(this.lblProductName);
            this.pnlHeader.Controls.Add(this.panel2);
            this.pnlHeader.Controls.Add(this.panel3);
            this.pnlHeader.Location = new System.Drawing.Point(65, 3);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(0, 20, 0, 20);
            this.pnlHeader.Size = new System.Drawing.Size(906, 33);
            this.pnlHeader.TabIndex = 38;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.pbxRefreshOverview);
            this.panel1.Controls.Add(this.pbxRefreshOverviewAnimation);
            this.panel1.Location = new System.Drawing.Point(779, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(127, 32);
            this.panel1.TabIndex = 41;
            // 
            // pbxRefreshOverview
            // 
            this.pbxRefreshOverview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxRefreshOverview.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxRefreshOverview.Location = new System.Drawing.Point(92, 0);
            this.pbxRefreshOverview.Name = "pbxRefreshOverview";
            this.pbxRefreshOverview.Size = new System.Drawing.Size(32, 32);
            this.pbxRefreshOverview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxRefreshOverview.TabIndex = 31;
            this.pbxRefreshOverview.TabStop = false;
            this.pbxRefreshOverview.Click += new System.EventHandler(this.pbxRefreshOverview_Click);
            // 
            // pbxRefreshOverviewAnimation
            // 
            this.pbxRefreshOverviewAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxRefreshOverviewAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxRefreshOverviewAnimation.Location = new System.Drawing.Point(96, 0);
            this.pbxRefreshOverviewAnimation.Name = "pbxRefreshOverviewAnimation";
            this.pbxRefreshOverviewAnimation.Size = new System.Drawing.Size(28, 28);
            this.pbxRefreshOverviewAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxRefreshOverviewAnimation.TabIndex = 38;
            this.pbxRefreshOverviewAnimation.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(906, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(0, 0);
            this.panel2.TabIndex = 39;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 20);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(0, 0);
            this.panel3.TabIndex = 40;
            // 
            // pnlQuotas
            // 
            this.pnlQuotas.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnlQuotas.Controls.Add(this.pbxQuotasRefreshAnimation);
            this.pnlQuotas.Controls.Add(this.lblQuotasControlUnitValue);
            this.pnlQuotas.Controls.Add(this.lblQuotasBehaviorValue);
            this.pnlQuotas.Controls.Add(this.lblQuotasTypeValue);
            this.pnlQuotas.Controls.Add(this.pbxQuotasRefresh);
            this.pnlQuotas.Controls.Add(this.pbxQuotasIcon);
            this.pnlQuotas.Controls.Add(this.lblQuotasBehavior);
            this.pnlQuotas.Controls.Add(this.lblQuotasControlUnit);
            this.pnlQuotas.Controls.Add(this.lblQuotasType);
            this.pnlQuotas.Controls.Add(this.lblQuotas);
            this.pnlQuotas.Location = new System.Drawing.Point(65, 364);
            this.pnlQuotas.Name = "pnlQuotas";
            this.pnlQuotas.Size = new System.Drawing.Size(450, 155);
            this.pnlQuotas.TabIndex = 39;
            // 
            // pbxQuotasRefreshAnimation
            // 
            this.pbxQuotasRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxQuotasRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxQuotasRefreshAnimation.Location = new System.Drawing.Point(416, 122);
            this.pbxQuotasRefreshAnimation.Name = "pbxQuotasRefreshAnimation";
            this.pbxQuotasRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbxQuotasRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxQuotasRefreshAnimation.TabIndex = 35;
            this.pbxQuotasRefreshAnimation.TabStop = false;
            // 
            // lblQuotasControlUnitValue
            // 
            this.lblQuotasControlUnitValue.AutoSize = true;
            this.lblQuotasControlUnitValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasControlUnitValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasControlUnitValue.Location = new System.Drawing.Point(173, 119);
            this.lblQuotasControlUnitValue.Name = "lblQuotasControlUnitValue";
            this.lblQuotasControlUnitValue.Size = new System.Drawing.Size(136, 21);
            this.lblQuotasControlUnitValue.TabIndex = 27;
            this.lblQuotasControlUnitValue.Text = "Não Configurado";
            // 
            // lblQuotasBehaviorValue
            // 
            this.lblQuotasBehaviorValue.AutoSize = true;
            this.lblQuotasBehaviorValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasBehaviorValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasBehaviorValue.Location = new System.Drawing.Point(145, 89);
            this.lblQuotasBehaviorValue.Name = "lblQuotasBehaviorValue";
            this.lblQuotasBehaviorValue.Size = new System.Drawing.Size(136, 21);
            this.lblQuotasBehaviorValue.TabIndex = 26;
            this.lblQuotasBehaviorValue.Text = "Não Configurado";
            // 
            // lblQuotasTypeValue
            // 
            this.lblQuotasTypeValue.AutoSize = true;
            this.lblQuotasTypeValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasTypeValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasTypeValue.Location = new System.Drawing.Point(57, 59);
            this.lblQuotasTypeValue.Name = "lblQuotasTypeValue";
            this.lblQuotasTypeValue.Size = new System.Drawing.Size(136, 21);
            this.lblQuotasTypeValue.TabIndex = 25;
            this.lblQuotasTypeValue.Text = "Não Configurado";
            // 
            // pbxQuotasRefresh
            // 
            this.pbxQuotasRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxQuotasRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxQuotasRefresh.Location = new System.Drawing.Point(416, 119);
            this.pbxQuotasRefresh.Name = "pbxQuotasRefresh";
            this.pbxQuotasRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbxQuotasRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxQuotasRefresh.TabIndex = 24;
            this.pbxQuotasRefresh.TabStop = false;
            this.pbxQuotasRefresh.Click += new System.EventHandler(this.pbxQuotasRefresh_Click);
            // 
            // pbxQuotasIcon
            // 
            this.pbxQuotasIcon.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.quota;
            this.pbxQuotasIcon.Location = new System.Drawing.Point(13, 9);
            this.pbxQuotasIcon.Name = "pbxQuotasIcon";
            this.pbxQuotasIcon.Size = new System.Drawing.Size(36, 36);
            this.pbxQuotasIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxQuotasIcon.TabIndex = 3;
            this.pbxQuotasIcon.TabStop = false;
            // 
            // lblQuotasBehavior
            // 
            this.lblQuotasBehavior.AutoSize = true;
            this.lblQuotasBehavior.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasBehavior.Location = new System.Drawing.Point(12, 89);
            this.lblQuotasBehavior.Name = "lblQuotasBehavior";
            this.lblQuotasBehavior.Size = new System.Drawing.Size(136, 21);
            this.lblQuotasBehavior.TabIndex = 2;
            this.lblQuotasBehavior.Text = "Comportamento:";
            this.lblQuotasBehavior.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblQuotasControlUnit
            // 
            this.lblQuotasControlUnit.AutoSize = true;
            this.lblQuotasControlUnit.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasControlUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasControlUnit.Location = new System.Drawing.Point(12, 119);
            this.lblQuotasControlUnit.Name = "lblQuotasControlUnit";
            this.lblQuotasControlUnit.Size = new System.Drawing.Size(164, 21);
            this.lblQuotasControlUnit.TabIndex = 1;
            this.lblQuotasControlUnit.Text = "Unidade de controle:";
            this.lblQuotasControlUnit.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblQuotasType
            // 
            this.lblQuotasType.AutoSize = true;
            this.lblQuotasType.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotasType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotasType.Location = new System.Drawing.Point(12, 59);
            this.lblQuotasType.Name = "lblQuotasType";
            this.lblQuotasType.Size = new System.Drawing.Size(47, 21);
            this.lblQuotasType.TabIndex = 0;
            this.lblQuotasType.Text = "Tipo:";
            this.lblQuotasType.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblQuotas
            // 
            this.lblQuotas.AutoSize = true;
            this.lblQuotas.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQuotas.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblQuotas.Location = new System.Drawing.Point(55, 13);
            this.lblQuotas.Name = "lblQuotas";
            this.lblQuotas.Size = new System.Drawing.Size(211, 25);
            this.lblQuotas.TabIndex = 4;
            this.lblQuotas.Text = "Configurações de cotas";
            // 
            // pnlPolicies
            // 
            this.pnlPolicies.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.pnlPolicies.Controls.Add(this.pbxPoliciesView);
            this.pnlPolicies.Controls.Add(this.pbxPoliciesRefreshAnimation);
            this.pnlPolicies.Controls.Add(this.lblPoliciesLastSyncValue);
            this.pnlPolicies.Controls.Add(this.lblPoliciesEnabledValue);
            this.pnlPolicies.Controls.Add(this.pbxPoliciesRefresh);
            this.pnlPolicies.Controls.Add(this.pbxPoliciesIcon);
            this.pnlPolicies.Controls.Add(this.lblPoliciesLastSync);
            this.pnlPolicies.Controls.Add(this.lblPoliciesEnabled);
            this.pnlPolicies.Controls.Add(this.lblPolicies);
            this.pnlPolicies.Location = new System.Drawing.Point(521, 364);
            this.pnlPolicies.Name = "pnlPolicies";
            this.pnlPolicies.Size = new System.Drawing.Size(450, 155);
            this.pnlPolicies.TabIndex = 40;
            // 
            // pbxPoliciesView
            // 
            this.pbxPoliciesView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxPoliciesView.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_list_black_48dp_1x;
            this.pbxPoliciesView.Location = new System.Drawing.Point(408, 3);
            this.pbxPoliciesView.Name = "pbxPoliciesView";
            this.pbxPoliciesView.Size = new System.Drawing.Size(36, 36);
            this.pbxPoliciesView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPoliciesView.TabIndex = 36;
            this.pbxPoliciesView.TabStop = false;
            this.pbxPoliciesView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbxPoliciesView_MouseClick);
            // 
            // pbxPoliciesRefreshAnimation
            // 
            this.pbxPoliciesRefreshAnimation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbxPoliciesRefreshAnimation.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Rolling_bk;
            this.pbxPoliciesRefreshAnimation.Location = new System.Drawing.Point(412, 122);
            this.pbxPoliciesRefreshAnimation.Name = "pbxPoliciesRefreshAnimation";
            this.pbxPoliciesRefreshAnimation.Size = new System.Drawing.Size(25, 25);
            this.pbxPoliciesRefreshAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPoliciesRefreshAnimation.TabIndex = 35;
            this.pbxPoliciesRefreshAnimation.TabStop = false;
            // 
            // lblPoliciesLastSyncValue
            // 
            this.lblPoliciesLastSyncValue.AutoSize = true;
            this.lblPoliciesLastSyncValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPoliciesLastSyncValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblPoliciesLastSyncValue.Location = new System.Drawing.Point(173, 89);
            this.lblPoliciesLastSyncValue.Name = "lblPoliciesLastSyncValue";
            this.lblPoliciesLastSyncValue.Size = new System.Drawing.Size(124, 21);
            this.lblPoliciesLastSyncValue.TabIndex = 26;
            this.lblPoliciesLastSyncValue.Text = " --/--/---- --:--:--";
            // 
            // lblPoliciesEnabledValue
            // 
            this.lblPoliciesEnabledValue.AutoSize = true;
            this.lblPoliciesEnabledValue.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPoliciesEnabledValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblPoliciesEnabledValue.Location = new System.Drawing.Point(145, 59);
            this.lblPoliciesEnabledValue.Name = "lblPoliciesEnabledValue";
            this.lblPoliciesEnabledValue.Size = new System.Drawing.Size(19, 21);
            this.lblPoliciesEnabledValue.TabIndex = 25;
            this.lblPoliciesEnabledValue.Text = "0";
            // 
            // pbxPoliciesRefresh
            // 
            this.pbxPoliciesRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbxPoliciesRefresh.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.ic_refresh_black_36dp_2x;
            this.pbxPoliciesRefresh.Location = new System.Drawing.Point(410, 119);
            this.pbxPoliciesRefresh.Name = "pbxPoliciesRefresh";
            this.pbxPoliciesRefresh.Size = new System.Drawing.Size(28, 28);
            this.pbxPoliciesRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPoliciesRefresh.TabIndex = 24;
            this.pbxPoliciesRefresh.TabStop = false;
            this.pbxPoliciesRefresh.Click += new System.EventHandler(this.pbxPoliciesRefresh_Click);
            // 
            // pbxPoliciesIcon
            // 
            this.pbxPoliciesIcon.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.policy;
            this.pbxPoliciesIcon.Location = new System.Drawing.Point(13, 9);
            this.pbxPoliciesIcon.Name = "pbxPoliciesIcon";
            this.pbxPoliciesIcon.Size = new System.Drawing.Size(36, 36);
            this.pbxPoliciesIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxPoliciesIcon.TabIndex = 3;
            this.pbxPoliciesIcon.TabStop = false;
            // 
            // lblPoliciesLastSync
            // 
            this.lblPoliciesLastSync.AutoSize = true;
            this.lblPoliciesLastSync.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPoliciesLastSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblPoliciesLastSync.Location = new System.Drawing.Point(12, 89);
            this.lblPoliciesLastSync.Name = "lblPoliciesLastSync";
            this.lblPoliciesLastSync.Size = new System.Drawing.Size(163, 21);
            this.lblPoliciesLastSync.TabIndex = 2;
            this.lblPoliciesLastSync.Text = "Última sincronização:";
            this.lblPoliciesLastSync.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblPoliciesEnabled
            // 
            this.lblPoliciesEnabled.AutoSize = true;
            this.lblPoliciesEnabled.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPoliciesEnabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblPoliciesEnabled.Location = new System.Drawing.Point(12, 59);
            this.lblPoliciesEnabled.Name = "lblPoliciesEnabled";
            this.lblPoliciesEnabled.Size = new System.Drawing.Size(136, 21);
            this.lblPoliciesEnabled.TabIndex = 0;
            this.lblPoliciesEnabled.Text = "Políticas ativadas:";
            this.lblPoliciesEnabled.SizeChanged += new System.EventHandler(this.lblStatus_SizeChanged);
            // 
            // lblPolicies
            // 
            this.lblPolicies.AutoSize = true;
            this.lblPolicies.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPolicies.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblPolicies.Location = new System.Drawing.Point(55, 13);
            this.lblPolicies.Name = "lblPolicies";
            this.lblPolicies.Size = new System.Drawing.Size(237, 25);
            this.lblPolicies.TabIndex = 4;
            this.lblPolicies.Text = "Configurações de políticas";
            // 
            // OverviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlFlowLayout);
            this.Name = "OverviewControl";
            this.Size = new System.Drawing.Size(1050, 525);
            this.Load += new System.EventHandler(this.OverviewControl_Load);
            this.pnlMonitorationInfo.ResumeLayout(false);
            this.pnlMonitorationInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMonitorationInfoPrintersList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlHostServer.ResumeLayout(false);
            this.pnlHostServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHostServerIcon)).EndInit();
            this.pnl360Server.ResumeLayout(false);
            this.pnl360Server.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbx360ServerIcon)).EndInit();
            this.pnlMpsServer.ResumeLayout(false);
            this.pnlMpsServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxMpsServerIcon)).EndInit();
            this.pnlFlowLayout.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRefreshOverviewAnimation)).EndInit();
            this.pnlQuotas.ResumeLayout(false);
            this.pnlQuotas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxQuotasIcon)).EndInit();
            this.pnlPolicies.ResumeLayout(false);
            this.pnlPolicies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesRefreshAnimation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxPoliciesIcon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
