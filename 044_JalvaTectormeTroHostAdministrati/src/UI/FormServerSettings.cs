/*
 * On Load the local and cloud groups are filled from their stored settings, whatever the current
 * type, and the radio button for Settings.ServerType is checked; EnablePanels then leaves only the
 * chosen group enabled. On OK the chosen branch validates, writes its own settings and sets the
 * server type last. Validation failures are thrown as ArgumentException and shown as a warning by
 * the same catch as other errors, leaving the dialog open. The hybrid branch hands over to
 * FormConfigHybridServer and closes only once the type is Hybrid.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Which server the host sends its data to (Settings.ServerType): a local tormeTro server
    /// (LocalTormetro), the cloud (CloudTormetro: enterprise name and key, the JalvaTec data
    /// center or an own address) or the hybrid mode, whose 360 and MPS servers are set in
    /// FormConfigHybridServer. A cloud enterprise key must match its enterprise name and be known
    /// to the server before it is saved.
    /// </summary>
    public class FormServerSettings : Form
    {
        private RadioButton rbLocal;
        private RadioButton rbCloud;
        private RadioButton rbHybrid;
        private GroupBox gbLocal;
        private Label lblLocalServerAddress;
        private TextBox txtLocalServerAddress;
        private CheckBox ckbLocalUseHttps;
        private GroupBox gbCloud;
        private Label lblEnterpriseName;
        private TextBox txtEnterpriseName;
        private Label lblEnterpriseKey;
        private TextBox txtEnterpriseKey;
        private RadioButton rbJalvaTecDatacenter;
        private RadioButton rbOtherServer;
        private TextBox txtOtherServerAddress;
        private CheckBox ckbCloudUseHttps;
        private GroupBox gbHybrid;
        private Button btnConfigureHybrid;
        private Button btnOK;
        private Button btnCancel;

        public FormServerSettings()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            // Runs after InitializeComponent and replaces some of its English texts. rbCloud,
            // rbHybrid, the group titles and OK keep theirs.
            SetResources();
        }

        private void SetResources()
        {
            Text = ResourceHelper.GetString("Settings");
            rbLocal.Text = ResourceHelper.GetString("Local");
            lblLocalServerAddress.Text = ResourceHelper.GetString("ServerAddress") + ":";
            ckbLocalUseHttps.Text = ckbCloudUseHttps.Text = ResourceHelper.GetString("UseHttps");
            lblEnterpriseName.Text = ResourceHelper.GetString("GPVEnterpriseName") + ":";
            lblEnterpriseKey.Text = ResourceHelper.GetString("EnterpriseKey") + ":";
            rbJalvaTecDatacenter.Text = ResourceHelper.GetString("UsingTormeTroServer");
            rbOtherServer.Text = ResourceHelper.GetString("UsingServerTormeTroOwn");
            btnConfigureHybrid.Text = ResourceHelper.GetString("tormeTroHostServerHynriodConfigs");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void FormServerSettings_Load(object sender, EventArgs e)
        {
            try
            {
                txtLocalServerAddress.Text = ServerSettings.LocalTormetro.ServerAddress;
                ckbLocalUseHttps.Checked = ServerSettings.LocalTormetro.UseHTTPS;
                txtEnterpriseName.Text = ServerSettings.CloudTormetro.EnterpriseNameCloud;
                txtEnterpriseKey.Text = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                rbJalvaTecDatacenter.Checked = ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud;
                // Set explicitly because both buttons share the cloud group; assigning false to
                // one alone would leave neither checked.
                rbOtherServer.Checked = !rbJalvaTecDatacenter.Checked;
                txtOtherServerAddress.Text = ServerSettings.CloudTormetro.OtherAddressCloud;
                ckbCloudUseHttps.Checked = ServerSettings.CloudTormetro.IsUseHTTPSCloud;

                // Any stored type other than Cloud or Hybrid shows as Local.
                switch (Settings.ServerType)
                {
                    case ServerSettings.ServerType.Cloud:
                        rbCloud.Checked = true;
                        break;
                    case ServerSettings.ServerType.Hybrid:
                        rbHybrid.Checked = true;
                        break;
                    default:
                        rbLocal.Checked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Called after the try so the enabled groups match the radio buttons even when loading
            // failed.
            EnablePanels(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired to all four radio buttons. One switch raises it for the button losing the check
        /// and the one gaining it, and each run recomputes all four states. The other-server box
        /// sits inside the cloud group, so it is usable only when both the cloud and other-server
        /// buttons are checked.
        /// </summary>
        private void EnablePanels(object sender, EventArgs e)
        {
            gbLocal.Enabled = rbLocal.Checked;
            gbCloud.Enabled = rbCloud.Checked;
            gbHybrid.Enabled = rbHybrid.Checked;
            txtOtherServerAddress.Enabled = rbOtherServer.Checked;
        }

        private void btnConfigureHybrid_Click(object sender, EventArgs e)
        {
            // The hybrid dialog checks and saves its keys and sets the hybrid server type itself.
            using (var formHybrid = new FormConfigHybridServer())
            {
                formHybrid.ShowDialog(this);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbLocal.Checked)
                {
                    if (string.IsNullOrWhiteSpace(txtLocalServerAddress.Text))
                        throw new ArgumentException(string.Format(ResourceHelper.GetString("RequiredFieldError"), lblLocalServerAddress.Text));

                    ServerSettings.LocalTormetro.ServerAddress = txtLocalServerAddress.Text.Trim();
                    ServerSettings.LocalTormetro.UseHTTPS = ckbLocalUseHttps.Checked;
                    Settings.ServerType = ServerSettings.ServerType.Local;
                }
                else if (rbCloud.Checked)
                {
                    // The key must equal the hash of the enterprise name as typed, ignoring case.
                    // This local check runs first, so the network call below runs only for a key
                    // that matches its name.
                    if (!Core.Security.Hash.CreateHash(txtEnterpriseName.Text).Equals(txtEnterpriseKey.Text, StringComparison.InvariantCultureIgnoreCase))
                        throw new ArgumentException(ResourceHelper.GetString("EnterpriseKeyInvalidForThisCompanyName"));

                    if (!ExistsEnterprise())
                        throw new ArgumentException(ResourceHelper.GetString("InvalidEnterpriseKeyForThisCompany"));

                    // Single quotes in the name are stored as double quotes; the hash check above
                    // ran on the name before this replacement.
                    ServerSettings.CloudTormetro.EnterpriseNameCloud = txtEnterpriseName.Text.Replace('\'', '"');
                    ServerSettings.CloudTormetro.EnterpriseKeyCloud = txtEnterpriseKey.Text;
                    ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud = rbJalvaTecDatacenter.Checked;
                    ServerSettings.CloudTormetro.OtherAddressCloud = txtOtherServerAddress.Text.Trim();
                    ServerSettings.CloudTormetro.IsUseHTTPSCloud = ckbCloudUseHttps.Checked;
                    // The type is set last, so a throw in an earlier assignment keeps the previous
                    // type, though the fields already written stay stored.
                    Settings.ServerType = ServerSettings.ServerType.Cloud;
                }
                else if (Settings.ServerType != ServerSettings.ServerType.Hybrid)
                {
                    // Hybrid is set only by a completed hybrid configuration.
                    btnConfigureHybrid_Click(sender, e);
                    // If the type is still not Hybrid, the hybrid dialog did not complete, and
                    // this dialog stays open without a message. When the type was already Hybrid,
                    // OK closes at once.
                    if (Settings.ServerType != ServerSettings.ServerType.Hybrid)
                        return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Asks the server's file service whether it knows the enterprise key, through the proxy
        /// and Windows credentials the host is set to use.
        /// </summary>
        private bool ExistsEnterprise()
        {
            // The proxy and credentials are set only when the host is configured for them;
            // otherwise the client keeps its defaults.
            var filesTransfer = new Business.SendFile.WsNsl.FilesTransfer();
            if (SendFileSettings.UseProxy)
                filesTransfer.Proxy = OverviewUtils.DataCenterConnectionTester.GetProxy();
            if (WindowsAuthentication.IsUseWindowsAuthentication)
            {
                filesTransfer.Credentials = WindowsAuthentication.NetworkCredentials;
            }

            // The server comes from the form's current choices, not the stored settings, so the
            // check targets what is about to be saved. The URL is the scheme from the HTTPS box,
            // then the server, then a fixed service path. A connection or service failure throws
            // into btnOK's catch.
            var server = rbJalvaTecDatacenter.Checked ? ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server : txtOtherServerAddress.Text.Trim();
            filesTransfer.Url = (ckbCloudUseHttps.Checked ? "https://" : "http://") + server + "/nHWS_5/FilesTransfer.asmx";
            return filesTransfer.ExistsEnterprise(txtEnterpriseKey.Text);
        }

        /// <summary>
        /// The two address radio buttons sit inside gbCloud, so WinForms groups them apart from the
        /// three server-type buttons on the form itself.
        /// </summary>
        private void InitializeComponent()
        {
            rbLocal = new RadioButton { AutoSize = true, Location = new Point(15, 12), Text = "Local" };
            rbCloud = new RadioButton { AutoSize = true, Location = new Point(140, 12), Text = "Cloud" };
            rbHybrid = new RadioButton { AutoSize = true, Location = new Point(265, 12), Text = "Hybrid" };

            gbLocal = new GroupBox { Location = new Point(12, 40), Size = new Size(420, 75), Text = "Local" };
            lblLocalServerAddress = new Label { AutoSize = true, Location = new Point(10, 22) };
            txtLocalServerAddress = new TextBox { Location = new Point(150, 19), Size = new Size(255, 20) };
            ckbLocalUseHttps = new CheckBox { AutoSize = true, Location = new Point(150, 45) };
            gbLocal.Controls.AddRange(new Control[] { lblLocalServerAddress, txtLocalServerAddress, ckbLocalUseHttps });

            gbCloud = new GroupBox { Location = new Point(12, 122), Size = new Size(420, 165), Text = "Cloud" };
            lblEnterpriseName = new Label { AutoSize = true, Location = new Point(10, 22) };
            txtEnterpriseName = new TextBox { Location = new Point(150, 19), Size = new Size(255, 20) };
            lblEnterpriseKey = new Label { AutoSize = true, Location = new Point(10, 48) };
            txtEnterpriseKey = new TextBox { Location = new Point(150, 45), Size = new Size(255, 20) };
            rbJalvaTecDatacenter = new RadioButton { AutoSize = true, Location = new Point(10, 75) };
            rbOtherServer = new RadioButton { AutoSize = true, Location = new Point(10, 100) };
            txtOtherServerAddress = new TextBox { Location = new Point(150, 98), Size = new Size(255, 20) };
            ckbCloudUseHttps = new CheckBox { AutoSize = true, Location = new Point(150, 130) };
            gbCloud.Controls.AddRange(new Control[] { lblEnterpriseName, txtEnterpriseName, lblEnterpriseKey, txtEnterpriseKey, rbJalvaTecDatacenter, rbOtherServer, txtOtherServerAddress, ckbCloudUseHttps });

            gbHybrid = new GroupBox { Location = new Point(12, 294), Size = new Size(420, 55), Text = "Hybrid" };
            btnConfigureHybrid = new Button { Location = new Point(10, 20), Size = new Size(395, 23) };
            gbHybrid.Controls.Add(btnConfigureHybrid);

            btnOK = new Button { Text = "OK", Location = new Point(276, 360), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(357, 360), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            rbLocal.CheckedChanged += EnablePanels;
            rbCloud.CheckedChanged += EnablePanels;
            rbHybrid.CheckedChanged += EnablePanels;
            rbOtherServer.CheckedChanged += EnablePanels;
            btnConfigureHybrid.Click += btnConfigureHybrid_Click;
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { rbLocal, rbCloud, rbHybrid, gbLocal, gbCloud, gbHybrid, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 395);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormServerSettings";
            Load += FormServerSettings_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
