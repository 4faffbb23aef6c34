/*
 * Edits three host parameters for ScanFlow: the shared-folder settings object stored as JSON, the
 * interval for sending committed files, and the mail-notification flag. The constructor resolves a
 * unit-of-work factory from the IoC container. Load reads the three parameters through one unit of
 * work and fills the controls; OK builds new parameter objects from the controls, saves all three
 * in one unit of work and commits. The credential boxes are enabled only while the authentication
 * check box is ticked. A load or save failure is shown in a message box, and a failed save keeps
 * the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Administration.ScanFlow
{
    /// <summary>
    /// ScanFlow settings kept in the host parameters: the shared folder scans are read from and
    /// its credentials (ScanFlowSettings, as JSON with the password encrypted), how often
    /// committed files are sent (ScanFlowSendCommittedFilesInterval) and whether failures are
    /// mailed (ScanFlowMailNotificationEnabled).
    /// </summary>
    public class ScanFlowSetupForm : Form
    {
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        private Label lblSharedFolder;
        private TextBox txtSharedFolder;
        private CheckBox ckbUseAuthentication;
        private Label lblUser;
        private TextBox txtUser;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblSendInterval;
        private NumericUpDown numSendInterval;
        private CheckBox ckbMailNotification;
        private Button btnOK;
        private Button btnCancel;

        public ScanFlowSetupForm()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            Text = ResourceHelper.GetString("SetupScanFlow");
            lblUser.Text = ResourceHelper.GetString("User") + ":";
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
        }

        private void ScanFlowSetupForm_Load(object sender, EventArgs e)
        {
            try
            {
                using (var unitOfWork = _hostUnitOfWorkFactory.Create())
                {
                    var settingsValue = unitOfWork.Parameters.Retrieve(ParameterType.ScanFlowSettings).ParameterValue;
                    // A blank stored value leaves settings null, so the folder box stays empty and
                    // the authentication box stays unticked.
                    var settings = string.IsNullOrWhiteSpace(settingsValue) ? null : JsonHelper.Deserialize<ScanFlowSettings>(settingsValue);
                    if (settings != null)
                    {
                        txtSharedFolder.Text = settings.SharedFolder;
                        ckbUseAuthentication.Checked = settings.UseAuthentication;
                        txtUser.Text = settings.AuthenticationUser;
                        // The password box is filled only when the settings hold an encrypted
                        // password; otherwise it is emptied.
                        txtPassword.Text = settings.GetEncryptedPassword() == null ? string.Empty : settings.AuthenticationPassword;
                    }

                    int interval;
                    if (int.TryParse(unitOfWork.Parameters.Retrieve(ParameterType.ScanFlowSendCommittedFilesInterval).ParameterValue, out interval))
                        numSendInterval.Value = Math.Min(numSendInterval.Maximum, Math.Max(numSendInterval.Minimum, interval));

                    bool mailNotification;
                    // Any value that does not parse as a bool, including an empty one, counts as
                    // enabled; only a stored false, in any letter case, unticks the box.
                    ckbMailNotification.Checked = !bool.TryParse(unitOfWork.Parameters.Retrieve(ParameterType.ScanFlowMailNotificationEnabled).ParameterValue, out mailNotification) || mailNotification;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // CheckedChanged fires only when Checked actually changes, so when the box stays
            // unticked this call is what disables the credential boxes; it sits outside the try so
            // it also runs after a failed load.
            ckbUseAuthentication_CheckedChanged(this, EventArgs.Empty);
        }

        private void ckbUseAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            txtUser.Enabled = txtPassword.Enabled = ckbUseAuthentication.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty folder is left to the service, which falls back to the work folder.
            var settings = ScanFlowSettings.CreateDefaultSettings(txtSharedFolder.Text.Trim());
            settings.UseAuthentication = ckbUseAuthentication.Checked;
            // With authentication off, the user and password are stored empty whatever the boxes
            // hold.
            settings.AuthenticationUser = ckbUseAuthentication.Checked ? txtUser.Text : string.Empty;
            settings.AuthenticationPassword = ckbUseAuthentication.Checked ? txtPassword.Text : string.Empty;

            // New parameter objects from ParameterFactory are filled and saved; the ones read in
            // Load are not reused.
            var settingsParameter = ParameterFactory.GetParameter(ParameterType.ScanFlowSettings);
            settingsParameter.ParameterValue = JsonHelper.Serialize(settings);
            var intervalParameter = ParameterFactory.GetParameter(ParameterType.ScanFlowSendCommittedFilesInterval);
            intervalParameter.ParameterValue = numSendInterval.Value.ToString();
            var mailParameter = ParameterFactory.GetParameter(ParameterType.ScanFlowMailNotificationEnabled);
            // bool.ToString gives True or False, which Load reads back with bool.TryParse.
            mailParameter.ParameterValue = ckbMailNotification.Checked.ToString();

            try
            {
                using (var unitOfWork = _hostUnitOfWorkFactory.Create())
                {
                    unitOfWork.Parameters.Save(settingsParameter);
                    unitOfWork.Parameters.Save(intervalParameter);
                    unitOfWork.Parameters.Save(mailParameter);
                    // The three saves are committed together once; an exception before this point
                    // shows the error and leaves the form open.
                    unitOfWork.Commit();
                }
                // The caller sees OK only after a successful commit; the Cancel button closes the
                // form with Cancel through its own DialogResult.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            lblSharedFolder = new Label { AutoSize = true, Location = new Point(15, 15), Text = "Shared folder:" };
            txtSharedFolder = new TextBox { Location = new Point(15, 33), Size = new Size(380, 20) };
            ckbUseAuthentication = new CheckBox { AutoSize = true, Location = new Point(15, 63), Text = "The folder needs credentials" };
            lblUser = new Label { AutoSize = true, Location = new Point(35, 93) };
            txtUser = new TextBox { Location = new Point(150, 90), Size = new Size(245, 20) };
            lblPassword = new Label { AutoSize = true, Location = new Point(35, 119), Text = "Password:" };
            txtPassword = new TextBox { Location = new Point(150, 116), Size = new Size(245, 20), UseSystemPasswordChar = true };
            lblSendInterval = new Label { AutoSize = true, Location = new Point(15, 155), Text = "Send committed files every (minutes):" };
            numSendInterval = new NumericUpDown { Location = new Point(250, 152), Size = new Size(70, 20), Minimum = 1, Maximum = 1440, Value = 1 };
            ckbMailNotification = new CheckBox { AutoSize = true, Location = new Point(15, 185), Text = "Mail the failures", Checked = true };
            btnOK = new Button { Text = "OK", Location = new Point(239, 220), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(320, 220), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            ckbUseAuthentication.CheckedChanged += ckbUseAuthentication_CheckedChanged;
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblSharedFolder, txtSharedFolder, ckbUseAuthentication, lblUser, txtUser, lblPassword, txtPassword,
                                              lblSendInterval, numSendInterval, ckbMailNotification, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(410, 255);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "ScanFlowSetupForm";
            Load += ScanFlowSetupForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
