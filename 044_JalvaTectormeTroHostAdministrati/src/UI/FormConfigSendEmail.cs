/*
 * Loads the host's mail-server settings from HostEmailSettings into the form on Load, writes them
 * back on OK, and can send a test message built from the unsaved values on screen. Test and OK
 * both run ValidateFields first. Both trim the server, port, sender and copy fields in the same
 * way, so a passing test uses exactly what OK would save. User and password are passed and stored
 * untrimmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// The mail server the host sends its notifications through (HostEmailSettings): address,
    /// port, sender, copy address, credentials and SSL. "Test" sends a message with the values on
    /// screen to an address the user gives, before anything is saved.
    /// </summary>
    public class FormConfigSendEmail : Form
    {
        private Label lblServerAddress;
        private TextBox txtServerAddress;
        private Label lblServerPort;
        private TextBox txtServerPort;
        private Label lblOrigin;
        private TextBox txtOrigin;
        private Label lblCopyTo;
        private TextBox txtCopyTo;
        private Label lblUser;
        private TextBox txtUser;
        private Label lblPassword;
        private TextBox txtPassword;
        private CheckBox ckbUseSSL;
        private Label lblTestTo;
        private TextBox txtTestTo;
        private Button btnTest;
        private Button btnOK;
        private Button btnCancel;

        public FormConfigSendEmail()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            // Only the title, the server, port and user labels and Cancel get resource strings.
            // The other labels and the OK and Test buttons keep the English text from
            // InitializeComponent.
            Text = ResourceHelper.GetString("EmailServerNotification");
            lblServerAddress.Text = ResourceHelper.GetString("Server") + ":";
            lblServerPort.Text = ResourceHelper.GetString("Port") + ":";
            lblUser.Text = ResourceHelper.GetString("User") + ":";
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        private void FormConfigSendEmail_Load(object sender, EventArgs e)
        {
            // Settings are copied in order. If reading one throws, the rest are skipped and keep
            // their empty text, the error is shown, and the form still opens.
            try
            {
                txtServerAddress.Text = HostEmailSettings.EmailServerAddress;
                txtServerPort.Text = HostEmailSettings.EmailServerPort;
                txtOrigin.Text = HostEmailSettings.EmailOrigin;
                txtCopyTo.Text = HostEmailSettings.EmailCopyTo;
                txtUser.Text = HostEmailSettings.EmailAuthenticationUser;
                txtPassword.Text = HostEmailSettings.EmailAuthenticationPass;
                ckbUseSSL.Checked = HostEmailSettings.EmailAuthenticationWithSSL;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Server, sender and a numeric port are required.
        /// </summary>
        private bool ValidateFields()
        {
            int port;
            // The port must parse as an integer from 1 to 65535: "587" passes, while "0", "70000"
            // and "25a" fail. MaxLength 5 still lets "99999" through to the range check. Copy,
            // user and password may be empty.
            if (string.IsNullOrWhiteSpace(txtServerAddress.Text) || string.IsNullOrWhiteSpace(txtOrigin.Text) || !int.TryParse(txtServerPort.Text, out port) || port <= 0 || port > 65535)
            {
                // The message names all three fields, whichever one failed.
                MessageBox.Show(string.Format(ResourceHelper.GetString("RequiredFieldError"), lblServerAddress.Text + " " + lblServerPort.Text + " " + lblOrigin.Text),
                                ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // An empty test address returns without a message, while a failed validation has
            // already shown its warning.
            if (!ValidateFields() || string.IsNullOrWhiteSpace(txtTestTo.Text))
                return;

            // A send error is caught below and its message shown, and the finally restores the
            // cursor in both cases.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var sendEmail = new HostSendEmail(txtOrigin.Text.Trim(), txtServerAddress.Text.Trim(), txtServerPort.Text.Trim(), txtUser.Text, txtPassword.Text, ckbUseSSL.Checked);
                sendEmail.SendEmail(txtTestTo.Text.Trim(), txtCopyTo.Text.Trim(), Text, Text, null);
                MessageBox.Show(ResourceHelper.GetString("EmailNotifycationTitle"), ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidateFields())
                return;

            try
            {
                // Each setting is stored as it is assigned. If one throws, those before it stay
                // written, the error is shown and the dialog stays open.
                HostEmailSettings.EmailServerAddress = txtServerAddress.Text.Trim();
                HostEmailSettings.EmailServerPort = txtServerPort.Text.Trim();
                HostEmailSettings.EmailOrigin = txtOrigin.Text.Trim();
                HostEmailSettings.EmailCopyTo = txtCopyTo.Text.Trim();
                HostEmailSettings.EmailAuthenticationUser = txtUser.Text;
                HostEmailSettings.EmailAuthenticationPass = txtPassword.Text;
                HostEmailSettings.EmailAuthenticationWithSSL = ckbUseSSL.Checked;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rows are laid out from y = 15, and for each row NewLabel must run before NewTextBox,
        /// since NewTextBox advances y by 28. Rows land at 15, 43, 71, 99, 127 and 155, SSL at 183,
        /// the test row at 218 and the buttons at 258, so the client height is 293. The test box is
        /// 169 wide and ends at 319, left of Test at 325.
        /// </summary>
        private void InitializeComponent()
        {
            int y = 15;
            Label NewLabel(string text) { return new Label { AutoSize = true, Location = new Point(15, y + 3), Text = text }; }
            TextBox NewTextBox() { var t = new TextBox { Location = new Point(150, y), Size = new Size(250, 20) }; y += 28; return t; }

            lblServerAddress = NewLabel("Server:"); txtServerAddress = NewTextBox();
            lblServerPort = NewLabel("Port:"); txtServerPort = NewTextBox(); txtServerPort.MaxLength = 5;
            lblOrigin = NewLabel("Sender (From):"); txtOrigin = NewTextBox();
            lblCopyTo = NewLabel("Copy to (CC):"); txtCopyTo = NewTextBox();
            lblUser = NewLabel("User:"); txtUser = NewTextBox();
            lblPassword = NewLabel("Password:"); txtPassword = NewTextBox(); txtPassword.UseSystemPasswordChar = true;
            ckbUseSSL = new CheckBox { AutoSize = true, Location = new Point(150, y), Text = "SSL" }; y += 35;
            lblTestTo = NewLabel("Send a test to:"); txtTestTo = new TextBox { Location = new Point(150, y), Size = new Size(169, 20) };
            btnTest = new Button { Text = "Test", Location = new Point(325, y - 2), Size = new Size(75, 23) }; y += 40;
            btnOK = new Button { Text = "OK", Location = new Point(244, y), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(325, y), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            btnTest.Click += btnTest_Click;
            btnOK.Click += btnOK_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblServerAddress, txtServerAddress, lblServerPort, txtServerPort, lblOrigin, txtOrigin, lblCopyTo, txtCopyTo,
                                              lblUser, txtUser, lblPassword, txtPassword, ckbUseSSL, lblTestTo, txtTestTo, btnTest, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(415, y + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormConfigSendEmail";
            Load += FormConfigSendEmail_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
