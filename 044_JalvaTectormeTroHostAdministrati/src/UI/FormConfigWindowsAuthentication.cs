/*
 * A dialog for turning Windows authentication on or off and entering the login, domain and
 * password, which are checked against the configured server before being saved. The Load handler
 * copies AdvancedSettings.WindowsAuthentication into the controls. Any edit enables Apply, and
 * Apply is the only path that writes the values back. Apply and the test button share the same
 * steps: ValidateFields first, then TesteServerConnection, which builds a FilesTransfer client
 * from the SendFileSettings proxy and the ServerType-specific URL. OK reuses Apply and reads the
 * Apply button's Enabled state afterwards to decide whether to close.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Dime;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.SendFile.WsNsl;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using System.ComponentModel;
using JalvaTec.tormeTro.Common.Metadata.General;


namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public class FormConfigWindowsAuthentication : Form
    {
        private IContainer components;
        private CheckBox ckUseWindowsAuthentication;
        private GroupBox grpCredentials;
        private Label lblPassConfirm;
        private TextBox txtDomain;
        private TextBox txtConfirmPass;
        private TextBox txtLogin;
        private Label lblPass;
        private Label lblLogin;
        private TextBox txtPass;
        private Label lblDomain;
        private Button btnConnectionTestWindowsAuthentication;
        private GroupBox groupBox1;
        private Button btnOk;
        private Button btnCancel;
        private Button btnApply;

        private PictureBox pictureBox2;
        private Label lblInfoWindowsSecurity;

        public FormConfigWindowsAuthentication()
        {
            GlobalizationSettings.InitializeCulture();
            // The designer sets placeholder captions inside InitializeComponent, so the
            // ResourceHelper assignments below must come after it, or they would be overwritten.
            this.InitializeComponent();
            this.Text = "tormeTro Host - " + ResourceHelper.GetString("WindowsAuthentication");
            this.lblInfoWindowsSecurity.Text = ResourceHelper.GetString("WindowsAuthenticationDescription");
            ckUseWindowsAuthentication.Text = ResourceHelper.GetString("SetWindowsAuthentication");
            grpCredentials.Text = ResourceHelper.GetString("Autentication");            
            lblPass.Text = ResourceHelper.GetString("Pass") + ":";
            lblLogin.Text = ResourceHelper.GetString("Login") + ":";
            lblPassConfirm.Text = ResourceHelper.GetString("ConfirmPass");
            lblDomain.Text = ResourceHelper.GetString("Domain(optional)");
            btnConnectionTestWindowsAuthentication.Text = ResourceHelper.GetString("ConnectionTest") + "...";
            btnOk.Text = ResourceHelper.GetString("OK");
            btnApply.Text = ResourceHelper.GetString("Apply");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        /// <summary>
        /// Both password boxes get the stored password, so saving an unchanged dialog passes the
        /// confirm check. Setting Checked fires CheckedChanged, and non-empty text fires
        /// TextChanged. As a result, Apply is usually already enabled once loading finishes.
        /// </summary>
        private void FormConfigWindowsAuthentication_Load(object sender, EventArgs e)
        {
            ckUseWindowsAuthentication.Checked = AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication;
            txtLogin.Text = AdvancedSettings.WindowsAuthentication.LoginWindowsAuthentication;
            txtDomain.Text = AdvancedSettings.WindowsAuthentication.DomainWindowsAuthentication;
            txtPass.Text = AdvancedSettings.WindowsAuthentication.PasswordWindowsAuthentication;
            txtConfirmPass.Text = AdvancedSettings.WindowsAuthentication.PasswordWindowsAuthentication;            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Apply disables itself only when saving succeeds. Checking Enabled again after calling it
        /// tells whether the save worked. On failure the warning has already been shown and the
        /// dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (btnApply.Enabled)
            {
                btnApply_Click(null, null);
            }

            if (!btnApply.Enabled)
            {
                Close();
            }
        }

        /// <summary>
        /// Validation and the server test run before any setting is written. If either throws,
        /// nothing is saved and Apply stays enabled. The test runs even when the check box is
        /// cleared; in that case no credentials are attached.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateFields();
                this.TesteServerConnection();
                AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication = ckUseWindowsAuthentication.Checked;
                AdvancedSettings.WindowsAuthentication.LoginWindowsAuthentication = txtLogin.Text;
                AdvancedSettings.WindowsAuthentication.DomainWindowsAuthentication = txtDomain.Text;
                AdvancedSettings.WindowsAuthentication.PasswordWindowsAuthentication = txtPass.Text;  
                btnApply.Enabled = false;
            }
            catch (Exception excp)
            {
                // The resource prefix is joined directly to the exception text. That text already
                // carries TesteServerConnection's own prefixes.
                MessageBox.Show(ResourceHelper.GetString("FailAtSaveData") + excp.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Wired to TextChanged on all four text boxes and also called by the check box handler, so
        /// any change marks the form as having unsaved edits.
        /// </summary>
        private void EnableApplyChanges(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void ckUseWindowsAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts grpCredentials disabled; from then on its enabled state follows
            // this check box.
            grpCredentials.Enabled = ckUseWindowsAuthentication.Checked;
            EnableApplyChanges(null, null);
        }

        /// <summary>
        /// Runs the same validation and test as Apply but saves nothing. A false result is turned
        /// into an exception, so every failure reaches the user through the single warning box
        /// below.
        /// </summary>
        private void btnConnectionTestWindowsAuthentication_Click(object sender, EventArgs e)
        {
            try
            {
                this.ValidateFields();
                if (!this.TesteServerConnection())
                {
                    throw new Exception(ResourceHelper.GetString("FailedToPerformTestServerConnection"));
                }
                MessageBox.Show(ResourceHelper.GetString("ConnectionSucess"), 
                    ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ValidateFields()
        {
            // Credentials are checked only while Windows authentication is selected. The login is
            // trimmed only for this emptiness test; "  " fails, but " user " is saved with its
            // spaces. An empty password passes as long as both boxes are empty.
            if (ckUseWindowsAuthentication.Checked)
            {
                if (string.IsNullOrEmpty(txtLogin.Text.Trim()))
                {
                    throw new Exception("Por favor digite um valor válido para o campo login.");
                }
                else if (this.txtPass.Text != this.txtConfirmPass.Text)
                {
                    throw new Exception("Por favor confirme a senha corretamente.");
                }
            }
        }
               
        /// <summary>
        /// Without UseProxy, a WebProxy with no address is returned. Credentials are attached only
        /// when UseCredentials is also set.
        /// </summary>
        private WebProxy GetProxy()
        {
            WebProxy wProxy = new WebProxy();

            if (SendFileSettings.UseProxy)
            {
                wProxy = new WebProxy(SendFileSettings.ProxyServer);
                if (SendFileSettings.UseCredentials)
                {
                    wProxy.Credentials = new NetworkCredential(SendFileSettings.ProxyUser, SendFileSettings.ProxyPassword, SendFileSettings.ProxyDomain);
                }
            }
            return wProxy;
        }

        /// <summary>
        /// Returns true when no enterprise key applies or the server reports that the key exists.
        /// Every failure is rethrown with the FailedToPerformTestServerConnection prefix. For an
        /// attachment error the text becomes that prefix, a space, then "Details:
        /// &lt;message&gt;.".
        /// </summary>
        private bool TesteServerConnection()
        {
            try
            {
                FilesTransfer FilesTransfer = new FilesTransfer();
                FilesTransfer.Proxy = this.GetProxy();
                // The credentials are built from the current, unsaved text boxes, so the test
                // reflects what the user typed rather than the stored settings.
                if (this.ckUseWindowsAuthentication.Checked)
                {
                    FilesTransfer.Credentials = new NetworkCredential(this.txtLogin.Text, this.txtPass.Text, this.txtDomain.Text);
                }

                string enterpriseKey = "";
                string url = "";
                switch (Settings.ServerType)
                {
                    case ServerSettings.ServerType.Cloud:
                        enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                        url = (ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://") +
                            (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud ?
                                ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server + @"/nHWS_5/FilesTransfer.asmx"
                                : ServerSettings.CloudTormetro.OtherAddressCloud + @"/nHWS_5/FilesTransfer.asmx");
                        break;

                    case ServerSettings.ServerType.Hybrid:
                        // In hybrid mode a key is sent only when IsUseEnterpriseKeyFor360 is set;
                        // otherwise the later enterprise check is skipped.
                        enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                        url = (ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://") +
                            ServerSettings.HybridTormetro.OtherAddress360 + @"/nHWS_5/FilesTransfer.asmx";
                        break;

                    case ServerSettings.ServerType.Local:
                        enterpriseKey = string.Empty;
                        url = (ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://") +
                            ServerSettings.LocalTormetro.ServerAddress + @"/nHWS_5/FilesTransfer.asmx";
                        break;
                }
                FilesTransfer.Url = url;

                try
                {
                    // The request payload is packed by Manager.SetDataFile with compression and
                    // cryptography both off.
                    string json = JalvaTec.tormeTro.Common.Metadata.General.Manager.SetDataFile("{\"ObjectName\": \"IsItWorkingAttach\", \"Version\": \"5.1.1\"}", JalvaTec.tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, JalvaTec.tormeTro.Common.Metadata.General.CryptographyMethod.crtNone);
                    // Code page 28591 is ISO-8859-1, which maps each character up to U+00FF to one
                    // byte.
                    Stream StreamUploadToTest = new MemoryStream(Encoding.GetEncoding(28591).GetBytes(json));
                    DimeAttachment attachment = new DimeAttachment("text/plain", Microsoft.Web.Services2.Dime.TypeFormat.MediaType, StreamUploadToTest);
                    // The attachment must be on RequestSoapContext before the call so that it
                    // travels with the IsItWorkingAttach request.
                    FilesTransfer.RequestSoapContext.Attachments.Add(attachment);

                    // Any SOAP or network error thrown here is caught below and gets the Details
                    // prefix in addition to the outer one.
                    FilesTransfer.IsItWorkingAttach();
                    if (FilesTransfer.ResponseSoapContext.Attachments.Count >= 1)
                    {
                        Stream StreamDownloadFromTest = FilesTransfer.ResponseSoapContext.Attachments[0].Stream;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ResourceHelper.GetString("Details") + ": " + ex.Message + ".");
                }
                // The enterprise check runs only after the attachment call succeeds, and its
                // errors get only the outer prefix. With no key sent (on-premise, or hybrid
                // without a 360 key) there is no key to check, as in DataCenterConnectionTester.
                return string.IsNullOrEmpty(enterpriseKey) || FilesTransfer.ExistsEnterprise(enterpriseKey);
            }
            catch (Exception excp)
            {
                throw new Exception(ResourceHelper.GetString("FailedToPerformTestServerConnection") + " " + excp.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, when one exists, before the base Form disposes its
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigWindowsAuthentication));
            this.ckUseWindowsAuthentication = new System.Windows.Forms.CheckBox();
            this.grpCredentials = new System.Windows.Forms.GroupBox();
            this.lblPassConfirm = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.txtConfirmPass = new System.Windows.Forms.TextBox();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.btnConnectionTestWindowsAuthentication = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblInfoWindowsSecurity = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // ckUseWindowsAuthentication
            // 
            this.ckUseWindowsAuthentication.AutoSize = true;
            this.ckUseWindowsAuthentication.Location = new System.Drawing.Point(12, 104);
            this.ckUseWindowsAuthentication.Name = "ckUseWindowsAuthentication";
            this.ckUseWindowsAuthentication.Size = new System.Drawing.Size(186, 17);
            this.ckUseWindowsAuthentication.TabIndex = 38;
            this.ckUseWindowsAuthentication.Text = "Configurar autenticação Windows";
            this.ckUseWindowsAuthentication.UseVisualStyleBackColor = true;
            this.ckUseWindowsAuthentication.CheckedChanged += new System.EventHandler(this.ckUseWindowsAuthentication_CheckedChanged);
            // 
            // grpCredentials
            // 
            this.grpCredentials.Controls.Add(this.lblPassConfirm);
            this.grpCredentials.Controls.Add(this.txtDomain);
            this.grpCredentials.Controls.Add(this.txtConfirmPass);
            this.grpCredentials.Controls.Add(this.txtLogin);
            this.grpCredentials.Controls.Add(this.lblPass);
            this.grpCredentials.Controls.Add(this.lblLogin);
            this.grpCredentials.Controls.Add(this.txtPass);
            this.grpCredentials.Controls.Add(this.lblDomain);
            this.grpCredentials.Enabled = false;
            this.grpCredentials.Location = new System.Drawing.Point(20, 127);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(367, 111);
            this.grpCredentials.TabIndex = 39;
            this.grpCredentials.TabStop = false;
            this.grpCredentials.Text = "Credenciais";
            // 
            // lblPassConfirm
            // 
            this.lblPassConfirm.Location = new System.Drawing.Point(185, 69);
            this.lblPassConfirm.Name = "lblPassConfirm";
            this.lblPassConfirm.Size = new System.Drawing.Size(133, 13);
            this.lblPassConfirm.TabIndex = 42;
            this.lblPassConfirm.Text = "Confimar senha:";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(187, 40);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(174, 20);
            this.txtDomain.TabIndex = 13;
            this.txtDomain.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // txtConfirmPass
            // 
            this.txtConfirmPass.Location = new System.Drawing.Point(187, 85);
            this.txtConfirmPass.Name = "txtConfirmPass";
            this.txtConfirmPass.PasswordChar = '*';
            this.txtConfirmPass.Size = new System.Drawing.Size(174, 20);
            this.txtConfirmPass.TabIndex = 15;
            this.txtConfirmPass.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(6, 40);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(172, 20);
            this.txtLogin.TabIndex = 12;
            this.txtLogin.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // lblPass
            // 
            this.lblPass.Location = new System.Drawing.Point(6, 69);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(93, 13);
            this.lblPass.TabIndex = 40;
            this.lblPass.Text = "Senha";
            // 
            // lblLogin
            // 
            this.lblLogin.Location = new System.Drawing.Point(6, 24);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(93, 13);
            this.lblLogin.TabIndex = 36;
            this.lblLogin.Text = "Login:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(6, 85);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(172, 20);
            this.txtPass.TabIndex = 14;
            this.txtPass.TextChanged += new System.EventHandler(this.EnableApplyChanges);
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(184, 24);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(110, 13);
            this.lblDomain.TabIndex = 38;
            this.lblDomain.Text = "Domínio (opcional):";
            // 
            // btnConnectionTestWindowsAuthentication
            // 
            this.btnConnectionTestWindowsAuthentication.Location = new System.Drawing.Point(237, 244);
            this.btnConnectionTestWindowsAuthentication.Name = "btnConnectionTestWindowsAuthentication";
            this.btnConnectionTestWindowsAuthentication.Size = new System.Drawing.Size(153, 23);
            this.btnConnectionTestWindowsAuthentication.TabIndex = 40;
            this.btnConnectionTestWindowsAuthentication.Text = "Testar conexão...";
            this.btnConnectionTestWindowsAuthentication.UseVisualStyleBackColor = true;
            this.btnConnectionTestWindowsAuthentication.Click += new System.EventHandler(this.btnConnectionTestWindowsAuthentication_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 273);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(397, 10);
            this.groupBox1.TabIndex = 64;
            this.groupBox1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(167, 292);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 61;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(246, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(327, 292);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 63;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblInfoWindowsSecurity
            // 
            this.lblInfoWindowsSecurity.Location = new System.Drawing.Point(66, 12);
            this.lblInfoWindowsSecurity.Name = "lblInfoWindowsSecurity";
            this.lblInfoWindowsSecurity.Size = new System.Drawing.Size(336, 89);
            this.lblInfoWindowsSecurity.TabIndex = 65;
            this.lblInfoWindowsSecurity.Text = resources.GetString("lblInfoWindowsSecurity.Text");
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Security_Configuration;
            this.pictureBox2.Location = new System.Drawing.Point(12, 21);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 48);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 66;
            this.pictureBox2.TabStop = false;
            // 
            // FormConfigWindowsAuthentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 324);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.lblInfoWindowsSecurity);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.ckUseWindowsAuthentication);
            this.Controls.Add(this.grpCredentials);
            this.Controls.Add(this.btnConnectionTestWindowsAuthentication);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormConfigWindowsAuthentication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "tormeTro Host - Windows Authentication";
            this.Load += new System.EventHandler(this.FormConfigWindowsAuthentication_Load);
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
