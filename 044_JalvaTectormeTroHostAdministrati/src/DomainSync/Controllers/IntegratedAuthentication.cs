/*
 * Shows and edits the integrated-authentication options of one DomainConnectionSettings object,
 * and writes each checkbox change straight into that object. The constructor records the global
 * new-authentication switch and whether this domain is the default domain. The Load handler then
 * fills the boxes according to the connection type, and for LDAP it hands them to the parent
 * DomainSyncConfigurationForm; the cast there requires the parent to be that form. For Google
 * Cloud Identity and Azure AD DS the options are locked off, and the warning line shows a message
 * specific to that type.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public class IntegratedAuthentication : UserControl
    {
        private DomainConnectionSettings _domainConnectionSettings;
        /// <summary>
        /// True only when DomainName is non-blank and matches the cached default domain, ignoring
        /// case, so a blank name never counts as the default. Integrated authentication cannot be
        /// switched off for the default domain.
        /// </summary>
        private bool _isDefaultDomain;
        private bool _newAuthenticationEnabled;

        public IntegratedAuthentication(DomainConnectionSettings domainConnectionSettings)
        {
            InitializeComponent();
            _domainConnectionSettings = domainConnectionSettings;

            // Read once here, so later changes to the global switch are not seen. When it is
            // false, the integrated checkbox stays disabled and the change handler never enables
            // the DN controls.
            _newAuthenticationEnabled = JalvaTec.tormeTro.Host.Business.Settings.NewAuthentication;
            _isDefaultDomain = !string.IsNullOrWhiteSpace(_domainConnectionSettings.DomainName)
                && string.Equals(_domainConnectionSettings.DomainName, JalvaTec.tormeTro.Host.Cache.Business.Settings.DefaultDomain, StringComparison.InvariantCultureIgnoreCase);
        }

        private void IntegratedAuthentication_Load(object sender, EventArgs e)
        {
            lblTitle.Text = ResourceHelper.GetString("integratedAuthentication");
            lblDescription.Text = ResourceHelper.GetString("descriptionIntegrateAdd");
            ckbIsIntegratedDomain.Text = ResourceHelper.GetString("enable");
            lblDnAuthInfo.Text = ResourceHelper.GetString("UseDnOnAuthenticationDescription");
            ckbUseDnToAuthenticate.Text = ResourceHelper.GetString("UseDnOnAuthentication");
            lblWarningDnAuth.Text = "- " + ResourceHelper.GetString("UseDnOnAuthenticationWarning");

            switch (_domainConnectionSettings.LdapConnectionType)
            {
                case LdapConnectionType.LDAP:
                    // The designer starts this box unchecked, so CheckedChanged fires here only
                    // when the stored value is true. That run is what enables the DN checkbox and
                    // its text when new authentication is on.
                    ckbIsIntegratedDomain.Checked = _domainConnectionSettings.IntegratedAuthenticationEnabled;
                    ckbIsIntegratedDomain.Enabled = _newAuthenticationEnabled;

                    ckbUseDnToAuthenticate.Checked = _domainConnectionSettings.UseDnOnAuthentication;

                    ((DomainSyncConfigurationForm)ParentForm).RegisterControllers(new Control[] { ckbIsIntegratedDomain,
                                                                                                          ckbUseDnToAuthenticate });
                    break;
                case LdapConnectionType.GoogleCloudIdentity:
                    DisableFields("GoogleCloudIdentityAuthenticationDisabled");
                    break;
                case LdapConnectionType.AzureADDS:
                    DisableFields("AzureADDSAuthenticationDisabled");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Changes only the screen. Both boxes start unchecked, so setting them to false raises no
        /// CheckedChanged, and the settings object keeps its stored flags.
        /// </summary>
        private void DisableFields(string warningResource)
        {
            lblWarningDnAuth.Text = "- " + ResourceHelper.GetString(warningResource);
            ckbIsIntegratedDomain.Checked = false;
            ckbIsIntegratedDomain.Enabled = false;
            ckbUseDnToAuthenticate.Checked = false;
        }

        /// <summary>
        /// Writes the new state first, then applies the default-domain rule. Example: unchecking on
        /// the default domain with new authentication on shows the message and sets Checked back to
        /// true. That re-enters this handler with true, which restores the setting and enables the
        /// DN controls.
        /// </summary>
        private void ckbIsIntegrateDomain_CheckedChanged(object sender, EventArgs e)
        {
            _domainConnectionSettings.IntegratedAuthenticationEnabled = ckbIsIntegratedDomain.Checked;

            if (_newAuthenticationEnabled)
            {
                if (_isDefaultDomain && !_domainConnectionSettings.IntegratedAuthenticationEnabled)
                {
                    MessageBox.Show(ResourceHelper.GetString("FailedUnchecktormeTroDefaultDomain"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ckbIsIntegratedDomain.Checked = true;
                }
                else
                {
                    ckbUseDnToAuthenticate.Enabled = _domainConnectionSettings.IntegratedAuthenticationEnabled;
                    lblDnAuthInfo.Enabled = _domainConnectionSettings.IntegratedAuthenticationEnabled;
                }
            }
        }

        private void ckbUseDnToAuthenticate_CheckedChanged(object sender, EventArgs e)
        {
            _domainConnectionSettings.UseDnOnAuthentication = ckbUseDnToAuthenticate.Checked;
        }
        #region Activity
        /// <summary>
        /// Designer layout. Both checkboxes and the DN text start disabled and unchecked, and the
        /// Load and change handlers rely on that starting state.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ckbIsIntegratedDomain = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.ckbUseDnToAuthenticate = new System.Windows.Forms.CheckBox();
            this.lblDnAuthInfo = new System.Windows.Forms.Label();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.lblWarningDnAuth = new System.Windows.Forms.Label();
            this.pnlWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(13, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(454, 41);
            this.lblDescription.TabIndex = 94;
            this.lblDescription.Text = "Defina as configurações de autenticação através do domínio integrado";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(139, 13);
            this.lblTitle.TabIndex = 93;
            this.lblTitle.Text = "Autenticação integrada";
            // 
            // ckbIsIntegratedDomain
            // 
            this.ckbIsIntegratedDomain.AutoSize = true;
            this.ckbIsIntegratedDomain.Enabled = false;
            this.ckbIsIntegratedDomain.Location = new System.Drawing.Point(16, 97);
            this.ckbIsIntegratedDomain.Name = "ckbIsIntegratedDomain";
            this.ckbIsIntegratedDomain.Size = new System.Drawing.Size(64, 17);
            this.ckbIsIntegratedDomain.TabIndex = 95;
            this.ckbIsIntegratedDomain.Text = "Habilitar";
            this.ckbIsIntegratedDomain.UseVisualStyleBackColor = true;
            this.ckbIsIntegratedDomain.CheckedChanged += new System.EventHandler(this.ckbIsIntegrateDomain_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(126, 132);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 97;
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(16, 73);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(467, 10);
            this.Printer.TabIndex = 100;
            this.Printer.TabStop = false;
            // 
            // ckbUseDnToAuthenticate
            // 
            this.ckbUseDnToAuthenticate.AutoSize = true;
            this.ckbUseDnToAuthenticate.Enabled = false;
            this.ckbUseDnToAuthenticate.Location = new System.Drawing.Point(28, 135);
            this.ckbUseDnToAuthenticate.Name = "ckbUseDnToAuthenticate";
            this.ckbUseDnToAuthenticate.Size = new System.Drawing.Size(165, 17);
            this.ckbUseDnToAuthenticate.TabIndex = 101;
            this.ckbUseDnToAuthenticate.Text = "Utilizar DN para autenticação";
            this.ckbUseDnToAuthenticate.UseVisualStyleBackColor = true;
            this.ckbUseDnToAuthenticate.CheckedChanged += new System.EventHandler(this.ckbUseDnToAuthenticate_CheckedChanged);
            // 
            // lblDnAuthInfo
            // 
            this.lblDnAuthInfo.Enabled = false;
            this.lblDnAuthInfo.Location = new System.Drawing.Point(43, 155);
            this.lblDnAuthInfo.Name = "lblDnAuthInfo";
            this.lblDnAuthInfo.Size = new System.Drawing.Size(408, 41);
            this.lblDnAuthInfo.TabIndex = 102;
            this.lblDnAuthInfo.Text = "Em ambientes onde o DN (Distinguished Name) é exigido para a autenticação, será r" +
    "ealizada a busca do DN no domínio a partir do nome de usuário informado.";
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.SystemColors.Info;
            this.pnlWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWarning.Controls.Add(this.lblWarningDnAuth);
            this.pnlWarning.Location = new System.Drawing.Point(16, 377);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(467, 47);
            this.pnlWarning.TabIndex = 116;
            // 
            // lblWarningDnAuth
            // 
            this.lblWarningDnAuth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarningDnAuth.Location = new System.Drawing.Point(13, 9);
            this.lblWarningDnAuth.Name = "lblWarningDnAuth";
            this.lblWarningDnAuth.Size = new System.Drawing.Size(439, 29);
            this.lblWarningDnAuth.TabIndex = 117;
            this.lblWarningDnAuth.Text = "- Para utilizar o DN para autenticação é necessário o mapeamento correto dos atri" +
    "butos \"Logon\" e \"UserObjectClass\".";
            // 
            // IntegratedAuthentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.lblDnAuthInfo);
            this.Controls.Add(this.ckbUseDnToAuthenticate);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ckbIsIntegratedDomain);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Name = "IntegratedAuthentication";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.IntegratedAuthentication_Load);
            this.pnlWarning.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckBox ckbIsIntegratedDomain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.CheckBox ckbUseDnToAuthenticate;
        private Label lblDnAuthInfo;
        private Panel pnlWarning;
        private Label lblWarningDnAuth;
    }
}
