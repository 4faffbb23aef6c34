/*
 * Drives a three-tab diagnostic window. The host tab builds a call helper for the chosen
 * connection type, sends an authentication request and shows fields parsed from the JSON reply.
 * The releaser tab opens a session for a domain user and shows document and printer counts. The
 * ports tab pings a server, then tests TCP and/or UDP ports on a worker thread. Raw server replies
 * are kept in fields for the copy buttons, each action button is enabled only by its tab's
 * Validate method on every input change, and visible texts come from ResourceHelper once at
 * construction.
 */
namespace tormeTro.Host.Tools.TroubleshootTool.UI
{
    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
    using tormeTro.Host.Tools.TroubleshootTool.HostModule;
    using tormeTro.Host.Tools.TroubleshootTool.HostModule.Models;
    using tormeTro.Host.Tools.TroubleshootTool.Language;
    using tormeTro.Host.Tools.TroubleshootTool.PortsModule;
    using tormeTro.Host.Tools.TroubleshootTool.ReleaserModule;
    using tormeTro.TroubleshootTool.Presentation.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        #region Consts

        /// <summary>
        /// Default ports written into the port box whenever a connection type is picked: index 0
        /// (DCS) gets 5656 on both tabs, and any other index gets that tab's Nancy port. Because
        /// the handlers overwrite the box, a port typed earlier is lost when the connection type
        /// changes.
        /// </summary>
        private const string DCS_DEFAULT_PORT = "5656";
        private const string HOST_NANCY_DEFAULT_PORT = "56562";
        private const string RELEASER_NANCY_DEFAULT_PORT = "56563";

        #endregion

        #region Private fields

        /// <summary>
        /// Raw text returned by the last host call, filled through the out parameter of
        /// AuthenticateUserToSession and handed unchanged to the clipboard by
        /// btnHostCopyServerResponse_Click.
        /// </summary>
        private string _hostServerResponse;
        /// <summary>
        /// Raw releaser reply filled by GetNewSession; this text, not the parsed ReleaserSession,
        /// is what btnReleaserCopyServerResponse_Click copies.
        /// </summary>
        private string _releaserServerResponse;
        /// <summary>
        /// Culture name loaded at startup; it sets up globalization and is passed to
        /// FormConfigurations when the language dialog opens.
        /// </summary>
        private string _culture;
        /// <summary>
        /// Protocol flags written by cmbProtocol_SelectedIndexChanged and read by Execute on the
        /// worker thread. Both start false, so until a protocol is selected Execute adds no result
        /// rows.
        /// </summary>
        private bool _useTCP;
        private bool _useUDP;


        #endregion

        #region Construtor

        /// <summary>
        /// InitializeComponent must run first because LoadResourceHelper writes into the controls
        /// it creates. The culture is set up before LoadResourceHelper, so the label texts and
        /// combo lists that replace the designer's defaults are built after it is in place.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            _culture = LanguageSetting.LoadCulture();
            GlobalizationSettings.InitializeCulture(new CultureInfo(_culture) , new CultureInfo(_culture));

            this.LoadResourceHelper();
        }

        #endregion

        #region Host Tab

        #region Authentication

        /// <summary>
        /// Authenticates against the host with the values on screen. Both text boxes are always
        /// sent; in PIN and physical-identifier modes the second is the empty string left by
        /// cbxHostAuthenticationType_SelectedIndexChanged. A reply whose objectName is
        /// Access_error, in any letter case, becomes an InvalidLoginException carrying the server's
        /// errorDescription. Any other exception, including a reply that fails to deserialize, is
        /// reported as a communication failure. In both cases the response panel is hidden so it
        /// does not keep showing an earlier success.
        /// </summary>
        private void btnHostAuthenticate_Click(object sender, EventArgs e)
        {
            string[] authenticationParameters = new string[2] { this.txtHostAuthenticationParam1.Text, this.txtHostAuthenticationParam2.Text };
            try
            {
                HostCallHelper hostCallHelper;
                // Index 0 is the DCS entry of the connection list; every other index, including -1
                // when nothing is selected, falls through to Nancy. ValidateHostParameters keeps
                // the button disabled while there is no selection.
                switch (cbxHostConnectionType.SelectedIndex)
                {
                    case 0:
                        hostCallHelper = HostCallHelper.GetCallHelper(CallProviderType.DCS, txtHostServerAddress.Text, txtHostPort.Text);
                        break;
                    default:
                        hostCallHelper = HostCallHelper.GetCallHelper(CallProviderType.Nancy, txtHostServerAddress.Text, txtHostPort.Text);
                        break;
                }
                // The selected index is cast straight to AuthenticationType, so the order of the
                // list filled in LoadResourceHelper has to match the enum's values.
                hostCallHelper.AuthenticateUserToSession(authenticationParameters, (AuthenticationType)cbxHostAuthenticationType.SelectedIndex, out _hostServerResponse);
                // The reply is first read as a success result only to inspect objectName; on an
                // error it is deserialized a second time as AccessError to reach errorDescription.
                var accessAuthenticateResultToSession = JsonHelper.Deserialize<AccessAuthenticateResultToSession>(_hostServerResponse);
                if (accessAuthenticateResultToSession.objectName.Equals("Access_error", StringComparison.InvariantCultureIgnoreCase))
                {
                    var accessErrorToSession = JsonHelper.Deserialize<AccessError>(_hostServerResponse);
                    throw new InvalidLoginException(ResourceHelper.GetString("FailedToAuthenticate") + ": " + accessErrorToSession.errorDescription);
                }
                else
                    this.UpdateHostUserInfo(accessAuthenticateResultToSession);
            }
            catch (InvalidLoginException ex)
            {
                this.pnlHostServerResponse.Visible = false;
                MessageBox.Show(this, ex.Message, ResourceHelper.GetString("Error"));
            }
            catch (Exception ex)
            {
                this.pnlHostServerResponse.Visible = false;
                // The resource text may hold the two characters backslash and n; Replace turns
                // them into real line breaks before the exception message is appended.
                var message = ResourceHelper.GetString("FailedToComunicateWithServer").Replace("\\n", "\n") + " " + ex.Message;
                MessageBox.Show(this, message, ResourceHelper.GetString("Error"));
            }
        }

        /// <summary>
        /// Shows the parsed host result. Quota, private quota, print policies and MFD policies
        /// become the localized Active or Inactive text from their flags. Accounts shows the number
        /// of entries in allowedAccounts, so three allowed accounts give "3".
        /// </summary>
        private void UpdateHostUserInfo(AccessAuthenticateResultToSession accessAuthenticateResultToSession)
        {
            this.pnlHostServerResponse.Visible = true;
            this.lblUserFullName.Text = accessAuthenticateResultToSession.userInfo.properties.fullName;
            this.lblUserLogon.Text = $@"{accessAuthenticateResultToSession.userInfo.domain}\{accessAuthenticateResultToSession.userInfo.logon}";
            this.lblQuotaValue.Text = accessAuthenticateResultToSession.corporateActualQuota.enabled ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            this.lblPrivateQuotaValue.Text = accessAuthenticateResultToSession.privateActualQuota.enabled ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            this.lblPrintPoliciesValue.Text = accessAuthenticateResultToSession.hasPrintPolicies ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            this.lblMFDPoliciesValue.Text = accessAuthenticateResultToSession.hasMFDPolicies ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            this.lblAccountsValue.Text = accessAuthenticateResultToSession.allowedAccounts.Count.ToString();
        }

        /// <summary>
        /// The button sits inside pnlHostServerResponse, which becomes visible only through
        /// UpdateHostUserInfo, so it copies the reply that filled the panel.
        /// </summary>
        private void btnHostCopyServerResponse_Click(object sender, EventArgs e) => Clipboard.SetText(_hostServerResponse);
        #endregion

        #region On user parameter changed

        /// <summary>
        /// Resets the port to the default for the chosen connection and revalidates; the validator
        /// ignores sender and args, so passing null is enough.
        /// </summary>
        private void cbxHostConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtHostPort.Text = (this.cbxHostConnectionType.SelectedIndex == 0 ? DCS_DEFAULT_PORT : HOST_NANCY_DEFAULT_PORT);
            this.ValidateHostParameters(null, null);
        }
        /// <summary>
        /// Clears both inputs so a value entered for one mode is never sent under another, then
        /// sets labels, visibility and password masking for the new mode. Single-field modes (PIN,
        /// physical identifier) hide the second field and move the button up to 315; two-field
        /// modes place it at 379. The default branch also takes any value with no case of its own,
        /// such as -1.
        /// </summary>
        private void cbxHostAuthenticationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtHostAuthenticationParam1.Text = string.Empty;
            this.txtHostAuthenticationParam2.Text = string.Empty;
            btnHostAuthenticate.Visible = true;

            switch ((Host.Tools.TroubleshootTool.HostModule.Models.AuthenticationType)this.cbxHostAuthenticationType.SelectedIndex)
            {
                case HostModule.Models.AuthenticationType.UserPassword:
                    lblHostAuthenticationParam2.Visible = lblHostAuthenticationParam1.Visible = true;
                    txtHostAuthenticationParam2.Visible = txtHostAuthenticationParam1.Visible = true;
                    lblHostAuthenticationParam1.Text = ResourceHelper.GetString("User") + ":";
                    lblHostAuthenticationParam2.Text = ResourceHelper.GetString("Pass") + ":";
                    txtHostAuthenticationParam2.UseSystemPasswordChar = true;
   
                    btnHostAuthenticate.Location = new Point(211, 379);
                    break;
                case HostModule.Models.AuthenticationType.PIN:
                    lblHostAuthenticationParam1.Visible = true;
                    txtHostAuthenticationParam1.Visible = true;
                    lblHostAuthenticationParam2.Visible = false;
                    txtHostAuthenticationParam2.Visible = false;
                    lblHostAuthenticationParam1.Text = "PIN:";

                    btnHostAuthenticate.Location = new Point(211, 315);
                    break;
                case HostModule.Models.AuthenticationType.SecurePIN:
                    lblHostAuthenticationParam2.Visible = lblHostAuthenticationParam1.Visible = true;
                    txtHostAuthenticationParam2.Visible = txtHostAuthenticationParam1.Visible = true;
                    lblHostAuthenticationParam1.Text = "PIN:";
                    lblHostAuthenticationParam2.Text = ResourceHelper.GetString("TablePropertySecurePin") + ":";
                    txtHostAuthenticationParam2.UseSystemPasswordChar = true;

                    btnHostAuthenticate.Location = new Point(211, 379);
                    break;
                case HostModule.Models.AuthenticationType.ProximityCard:
                    lblHostAuthenticationParam1.Visible = true;
                    txtHostAuthenticationParam1.Visible = true;
                    lblHostAuthenticationParam2.Visible = false;
                    txtHostAuthenticationParam2.Visible = false;
                    lblHostAuthenticationParam1.Text = ResourceHelper.GetString("TablePropertyPhysicalIdentifier") + ":";

                    btnHostAuthenticate.Location = new Point(211, 315);
                    break;
                case HostModule.Models.AuthenticationType.SecureProximityCard:
                default:
                    lblHostAuthenticationParam2.Visible = lblHostAuthenticationParam1.Visible = true;
                    txtHostAuthenticationParam2.Visible = txtHostAuthenticationParam1.Visible = true;
                    lblHostAuthenticationParam1.Text = ResourceHelper.GetString("TablePropertyPhysicalIdentifier") + ":";
                    lblHostAuthenticationParam2.Text = ResourceHelper.GetString("TablePropertySecurePin") + ":";
                    txtHostAuthenticationParam2.UseSystemPasswordChar = true;

                    btnHostAuthenticate.Location = new Point(211, 379);
                    break;
            }
            this.ValidateHostParameters(null, null);
        }

        /// <summary>
        /// Enables the authenticate button only when both combos have a selection and server, port
        /// and first parameter hold non-blank text. The second parameter is required only while its
        /// box is visible. In PIN mode a PIN alone enables the button; in user and password mode
        /// both fields must be filled.
        /// </summary>
        private void ValidateHostParameters(object sender, EventArgs e) =>
            btnHostAuthenticate.Enabled = (cbxHostConnectionType.SelectedItem != null)
                && (cbxHostAuthenticationType.SelectedItem != null)
                && !string.IsNullOrWhiteSpace(txtHostServerAddress.Text)
                && !string.IsNullOrWhiteSpace(txtHostPort.Text)
                && !string.IsNullOrWhiteSpace(txtHostAuthenticationParam1.Text)
                && (!this.txtHostAuthenticationParam2.Visible
                    || (this.txtHostAuthenticationParam2.Visible && !string.IsNullOrWhiteSpace(this.txtHostAuthenticationParam2.Text)));

        #endregion

        #endregion

        #region Releaser Tab

        #region Authentication

        /// <summary>
        /// Opens a releaser session for the domain and user typed in, then shows counts from the
        /// parsed reply. Unlike the host tab there is no separate login-error branch. Any failure
        /// in the call or in ReleaserSessionBuilder is reported as a communication failure and
        /// hides the result panel.
        /// </summary>
        private void btnReleaserGetDocuments_Click(object sender, EventArgs e)
        {
            try
            {
                CallHelper callHelper;
                // Same mapping as the host tab: 0 is DCS, anything else is Nancy.
                switch (this.cbxReleaserConnectionType.SelectedIndex)
                {
                    case 0:
                        callHelper = CallHelper.GetCallHelper(CallProviderType.DCS, this.txtReleaserServerAddress.Text, this.txtReleaserPort.Text);
                        break;
                    default:
                        callHelper = CallHelper.GetCallHelper(CallProviderType.Nancy, this.txtReleaserServerAddress.Text, this.txtReleaserPort.Text);
                        break;
                }
                callHelper.GetNewSession(this.txtReleaserUser.Text, this.txtReleaserDomain.Text, out this._releaserServerResponse);
                var releaserSession = ReleaserSessionBuilder.BuildReleaserSession(this._releaserServerResponse);
                this.UpdateReleaserInfo(releaserSession);
            }
            catch (Exception ex)
            {
                this.pnlReleaserServerResponse.Visible = false;
                var message = ResourceHelper.GetString("FailedToComunicateWithServer").Replace("\\n", "\n") + " " + ex.Message;
                MessageBox.Show(this, message, ResourceHelper.GetString("Error"));
            }
        }

        /// <summary>
        /// The logon line is built from the text boxes, not from the server reply. Saved documents
        /// show the private count only when private documents are enabled, otherwise Inactive.
        /// Public, shared and delegated show only on or off, while pending documents and printers
        /// are plain counts.
        /// </summary>
        private void UpdateReleaserInfo(ReleaserSession releaserSession)
        {
            this.pnlReleaserServerResponse.Visible = true;
            lblReleaserUserLogon.Text = $@"{this.txtReleaserDomain.Text}\{this.txtReleaserUser.Text}";
            lblPendingDocumentsValue.Text = releaserSession.PendingDocumentsCount.ToString();
            lblSavedDocumentsValue.Text = releaserSession.PrivateDocumentsEnabled ? releaserSession.PrivateDocumentsCount.ToString() : ResourceHelper.GetString("Inactive");
            lblPublicDocumentsValue.Text = releaserSession.PublicDocumentsEnabled ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            lblSharedDocumentsValue.Text = releaserSession.SharedDocumentsEnabled ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            lblDelegatedDocumentsValue.Text = releaserSession.DelegatedDocumentsEnabled ? ResourceHelper.GetString("Active") : ResourceHelper.GetString("Inactive");
            lblPrintersValue.Text = releaserSession.PrintersCount.ToString();
        }
        private void btnReleaserCopyServerResponse_Click(object sender, EventArgs e) => Clipboard.SetText(_releaserServerResponse);
        #endregion

        #region On user parameter changed

        private void cbxReleaserConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtReleaserPort.Text = (cbxReleaserConnectionType.SelectedIndex == 0 ? DCS_DEFAULT_PORT : RELEASER_NANCY_DEFAULT_PORT);
            ValidateReleaserParameters(null, null);
        }

        /// <summary>
        /// Unlike the host check there is no optional field: connection, address, port, domain and
        /// user must all be non-blank.
        /// </summary>
        private void ValidateReleaserParameters(object sender, EventArgs e) =>
            btnReleaserGetDocuments.Enabled = (this.cbxReleaserConnectionType.SelectedItem != null)
                && !string.IsNullOrWhiteSpace(this.txtReleaserServerAddress.Text)
                && !string.IsNullOrWhiteSpace(this.txtReleaserPort.Text)
                && !string.IsNullOrWhiteSpace(this.txtReleaserDomain.Text)
                && !string.IsNullOrWhiteSpace(this.txtReleaserUser.Text);

        #endregion

        #endregion

        #region Ports Tab

        /// <summary>
        /// Shows and enables the custom-port box only for index 1 (specific port). Index 0 hides
        /// and disables it, and any other index leaves it as it was.
        /// </summary>
        private void cbxPortstestType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.cbxPortstestType.SelectedIndex)
            {
                case 0:
                    lblPortcustom.Visible = txtPortCustom.Visible = false;
                    txtPortCustom.Enabled = false;
                    break;
                case 1:
                    lblPortcustom.Visible = txtPortCustom.Visible = true;
                    txtPortCustom.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// The ping runs on the UI thread and blocks it until PingCheck returns. Only a successful
        /// ping starts the worker thread that tests ports; otherwise a message asks the user to
        /// check the connection and the result list is left untouched.
        /// </summary>
        private void btnCheckPorts_Click(object sender, EventArgs e)
        {
            if (doPing(this.txtServerAddressPorts.Text))
            {
                Thread thread = new Thread(Execute);
                thread.Start();
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("ServerNotFoundVerifyInternetConection"));
            }
        }

        /// <summary>
        /// Runs on the worker thread. Every change to controls is posted with BeginInvoke, and
        /// posts to the same window run in the order they were queued. So the list is cleared,
        /// switched to details view and given its three columns before any result row arrives. The
        /// button is disabled at the start and re-enabled at the end, including when the custom
        /// port is rejected.
        /// </summary>
        private void Execute()
        {
            PortsCheck ports = new PortsCheck();
            List<int> portList = Ports.GetPortList();

            this.btnCheckPorts.BeginInvoke(new MethodInvoker(() => { this.btnCheckPorts.Enabled = false; }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.Items.Clear(); }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.Columns.Clear(); }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.View = View.Details; }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.Columns.Add(ResourceHelper.GetString("Port"), 80, HorizontalAlignment.Center); }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.Columns.Add(ResourceHelper.GetString("Protocol"), 80, HorizontalAlignment.Center); }));
            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() => { this.lvlPortsResult.Columns.Add(ResourceHelper.GetString("Results"), 172, HorizontalAlignment.Center); }));

            int index = 0;
            string serverName = this.txtServerAddressPorts.Text;
            // The test mode is read with Invoke, which waits for the UI thread, so index holds the
            // current selection before the switch runs.
            this.Invoke(new MethodInvoker(() => { index = this.cbxPortstestType.SelectedIndex; }));
            switch (index)
            {
                case 0:
                    // For each default port a TCP row and then a UDP row are added, as the
                    // protocol flags allow. Each test blocks only this thread; the row is built
                    // here and handed to the UI thread once its result text is known.
                    foreach (int port in portList)
                    {
                        if (_useTCP)
                        {
                            // item is declared inside the block, so each posted lambda captures
                            // its own row.
                            ListViewItem item = new ListViewItem();
                            item.SubItems[0].Text = port.ToString();
                            item.SubItems.Add("TCP");
                            item.SubItems.Add(ports.TestTCP(serverName, port));
                            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.lvlPortsResult.Items.Add(item);
                            }));
                        }
                        if (_useUDP)
                        {
                            ListViewItem item = new ListViewItem();
                            item.SubItems[0].Text = port.ToString();
                            item.SubItems.Add("UDP");
                            item.SubItems.Add(ports.TestUDP(serverName, port));
                            this.lvlPortsResult.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.lvlPortsResult.Items.Add(item);
                            }));
                        }
                    }
                    break;
                case 1:
                    // The accepted range is IPEndPoint.MinPort to MaxPort, 0 to 65535. For
                    // example, "8080" is tested, while "70000" or "abc" leaves the list with
                    // headers only.
                    int customPort;
                    if (!int.TryParse(this.txtPortCustom.Text, out customPort) || customPort < System.Net.IPEndPoint.MinPort || customPort > System.Net.IPEndPoint.MaxPort)
                        break;
                    if (_useTCP)
                    {
                        ListViewItem itemResult = new ListViewItem();
                        // The first column shows the text as typed, while the test uses the parsed
                        // number. int.TryParse accepts surrounding spaces, so " 80 " is shown with
                        // them but tested as 80.
                        itemResult.SubItems[0].Text = this.txtPortCustom.Text.ToString();
                        itemResult.SubItems.Add("TCP");
                        // Empty, non-numeric or out-of-range text skips the test above.
                        itemResult.SubItems.Add(ports.TestTCP(serverName, customPort));
                        this.lvlPortsResult.BeginInvoke(new MethodInvoker(() =>
                        {
                            this.lvlPortsResult.Items.Add(itemResult);
                        }));
                    }
                    if (_useUDP)
                    {
                        ListViewItem itemResult = new ListViewItem();
                        itemResult.SubItems[0].Text = this.txtPortCustom.Text.ToString();
                        itemResult.SubItems.Add("UDP");
                        itemResult.SubItems.Add(ports.TestUDP(serverName, customPort));
                        this.lvlPortsResult.BeginInvoke(new MethodInvoker(() =>
                        {
                            this.lvlPortsResult.Items.Add(itemResult);
                        }));
                    }
                    break;
            }
            this.btnCheckPorts.BeginInvoke(new MethodInvoker(() => { this.btnCheckPorts.Enabled = true; }));
        }

        /// <summary>
        /// Returns PingCheck's result and writes the matching success or failure text into lblPing,
        /// where it stays until the next check.
        /// </summary>
        private bool doPing(string text)
        {
            PingCheck ping = new PingCheck();
            if (ping.Doping(text))
            {
                lblPing.Text = ResourceHelper.GetString("PingSucess");
                return true;
            }
            else
            {
                lblPing.Text = ResourceHelper.GetString("PingFailed");
                return false;
            }
        }

        #endregion

        #region Languague
        /// <summary>
        /// Opens the language dialog modally with the current culture. Nothing here reloads this
        /// form's texts after the dialog closes, so the labels keep the culture read at startup.
        /// </summary>
        private void languagueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormConfigurations formConfigurations = new FormConfigurations(_culture);
            formConfigurations.ShowDialog();
        }

        /// <summary>
        /// Fills every text and combo list from ResourceHelper. The position of each list entry
        /// matters. The authentication list is cast to AuthenticationType, the protocol list is
        /// read by index in cmbProtocol_SelectedIndexChanged, and the test-type list is read by
        /// index in Execute and cbxPortstestType_SelectedIndexChanged.
        /// </summary>
        private void LoadResourceHelper()
        {
            #region Host Tab
            // Authentication
            cbxHostAuthenticationType.DataSource = new List<string> {
                ResourceHelper.GetString("UserAndPassword"),
                "PIN",
                "PIN + " + ResourceHelper.GetString("SecurePin"),
                ResourceHelper.GetString("TablePropertyPhysicalIdentifier") ,
                ResourceHelper.GetString("TablePropertyPhysicalIdentifier") + " + " + ResourceHelper.GetString("SecurePin")};

            lblHostConnection.Text = ResourceHelper.GetString("Connection") + ":";
            lblHostServerAddress.Text = ResourceHelper.GetString("ServerAddress") + ":";
            lblAutenticationType.Text = ResourceHelper.GetString("AuthType") + ":";
            lblHostPort.Text = ResourceHelper.GetString("Port") + ":";

            btnHostAuthenticate.Text = ResourceHelper.GetString("Autenticate");
            lblUserFullName.Text = ResourceHelper.GetString("360UserFullName");
            lblQuota.Text = ResourceHelper.GetString("Quota") + ":";
            lblPrivateQuota.Text = ResourceHelper.GetString("PrivateQuotas") + ":";
            lblPrintPolicies.Text = ResourceHelper.GetString("PrintPolicies") + ":";
            lblMFDPolicies.Text = ResourceHelper.GetString("MFDPolicies") + ":";
            lblAccounts.Text = ResourceHelper.GetString("Accounts") + ":";
            btnHostCopyServerResponse.Text = ResourceHelper.GetString("CopyServerResponse");

            #endregion

            #region Releaser Tab
            lblReleaserConnection.Text = ResourceHelper.GetString("Connection") + ":";
            lblReleaserServerAddress.Text = ResourceHelper.GetString("ServerAddress") + ":";
            lblReleaserDomain.Text = ResourceHelper.GetString("AuthType") + ":";
            lblReleaserPort.Text = ResourceHelper.GetString("Port") + ":";
            lblReleaserDomain.Text = ResourceHelper.GetString("Domain") + ":";
            lblReleaserUser.Text = ResourceHelper.GetString("User") + ":";

            btnReleaserGetDocuments.Text = ResourceHelper.GetString("GetDocuments");
            lblPendingDocuments.Text = ResourceHelper.GetString("PendentsDocuments") + ":";
            lblSavedDocuments.Text = ResourceHelper.GetString("rlsSavedDocuments") + ":";
            lblPublicDocuments.Text = ResourceHelper.GetString("PublicDocuments") + ":";
            lblSharedDocuments.Text = ResourceHelper.GetString("SharedDocuments") + ":";
            lblDelegatedDocuments.Text = ResourceHelper.GetString("DelegatedDocuments") + ":";
            lblPrinters.Text = ResourceHelper.GetString("Printers") + ":";
            btnReleaserCopyServerResponse.Text = ResourceHelper.GetString("CopyServerResponse");
            #endregion

            #region Options
            this.optionsToolStripMenuItem.Text = ResourceHelper.GetString("Options");
            this.languagueToolStripMenuItem.Text = ResourceHelper.GetString("Language");

            #endregion 

            #region Ports
            lblProtocol.Text = ResourceHelper.GetString("protocol");

            // Entry 2 is the localized word for both protocols; its index, not its text, sets the
            // flags.
            cmbProtocol.DataSource = new List<string>
            {
                "TCP",
                "UDP",
                ResourceHelper.GetString("Both")
            };
            this.cbxPortstestType.DataSource = new List<string>
            {
                ResourceHelper.GetString("DefaultPorts"),
                ResourceHelper.GetString("SpecificPort")
            };
            this.lblPortsTestType.Text = ResourceHelper.GetString("TestType") + ":";
            this.lblPortsServerAddress.Text = ResourceHelper.GetString("ServerAddress") + ":";
            this.lblPortcustom.Text = ResourceHelper.GetString("Port") + ":";
            this.btnCheckPorts.Text = ResourceHelper.GetString("TestNow");
            #endregion
        }

        /// <summary>
        /// Maps the protocol choice to the two flags Execute reads: 0 sets TCP only, 1 sets UDP
        /// only, and 2 sets both. Any other value leaves the flags unchanged.
        /// </summary>
        private void cmbProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbProtocol.SelectedIndex)
            {
                case 0:
                    _useTCP = true;
                    _useUDP = false;
                    break;
                case 1:
                    _useUDP = true;
                    _useTCP = false;
                    break;
                case 2:
                    _useTCP = true;
                    _useUDP = true;
                    break;
            }
        }
        #endregion
    }
}
