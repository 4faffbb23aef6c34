/*
 * Shows the account-synchronization options of one DomainConnectionSettings object and copies them
 * back when focus leaves the control. Localized texts are set once in the constructor. Load first
 * switches account sync off in the settings when the AccountName mapping is missing. It then fills
 * and enables the controls from the stored values and registers them with the parent
 * DomainSyncConfigurationForm, which the cast requires the parent to be. Edits reach the settings
 * only in the Leave handler, not as each control changes.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public class SyncAccounts : UserControl
    {
        /// <summary>
        /// Read in Load and written in Leave. Load may also turn off AccountsSettings.Enabled on
        /// this same object.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;

        public SyncAccounts(DomainConnectionSettings domainConnectionSettings)
        {
            _domainConnectionSettings = domainConnectionSettings;
            InitializeComponent();
            // Runs after InitializeComponent, so the localized strings replace the designer's
            // default texts.
            SetResources();
        }

        private void SyncAccounts_Load(object sender, EventArgs e)
        {
            // Without an AccountName mapping, the settings object itself is switched off, not just the
            // screen. Null and empty count as missing; whitespace does not.
            if (string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountName]))
            {
                _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled = false;
            }

            // When enabled, the not-enabled notice is hidden. The settings panel then moves up
            // from its designer position at y=116 to y=83, taking the place of the notice at y=89.
            if (_domainConnectionSettings.SyncSettings.AccountsSettings.Enabled)
            {
                lblAccountsSyncNotEnabled.Visible = false;
                pnlAccountSettings.Location = new System.Drawing.Point(0, 83);
            }

            // Setting Checked can raise rbUseUserAttribute_CheckedChanged, which may clear
            // ckbIncludeUsersWithoutAccount. That box is then set again from the settings two
            // lines down, and its Enabled state is recomputed further on.
            rbUseUserAttribute.Checked = _domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute;
            // Both radio buttons sit in pnlAccountSettings, so checking this one unchecks the
            // other. If both stored flags are false, neither ends up selected.
            rbUseOuLikeAccounts.Checked = _domainConnectionSettings.SyncSettings.AccountsSettings.IsFromOrganizationalUnit;
            ckbIncludeUsersWithoutAccount.Checked = _domainConnectionSettings.SyncSettings.AccountsSettings.IncludeUsersWithoutAccount;
            ckbImportAccountCode.Checked = _domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode;
            ckbKeepAccountIstoric.Checked = _domainConnectionSettings.SyncSettings.AccountsSettings.KeepHistoric;

            pnlWarning.Visible = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled;
            rbUseUserAttribute.Enabled = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled;
            rbUseOuLikeAccounts.Enabled = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled;
            // Importing account codes also needs the AccountCode mapping. The red notice
            // below appears in exactly the case where that parameter is missing.
            ckbImportAccountCode.Enabled = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled
                                           && !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountCode]);
            ckbKeepAccountIstoric.Enabled = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled;
            lblHistoryDescription.Enabled = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled;
            // All three conditions must hold: user attribute chosen, account sync on and user sync
            // on. Example: with account sync on and the attribute chosen but UsersSettings.Enabled
            // false, the box stays disabled.
            ckbIncludeUsersWithoutAccount.Enabled = rbUseUserAttribute.Checked
                                                    && _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled
                                                    && _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;
            lblAccountCodeNotMapped.Visible = _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled &&
                                              string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountCode]);

            ((DomainSyncConfigurationForm)ParentForm).RegisterControllers(new Control[] { rbUseUserAttribute,
                                                                                          rbUseOuLikeAccounts,
                                                                                          ckbIncludeUsersWithoutAccount,
                                                                                          ckbImportAccountCode,
                                                                                          ckbKeepAccountIstoric});
        }

        /// <summary>
        /// Called once, from the constructor. The not-mapped notice fills the AttributeNotMapped
        /// template with the lower-cased account-code property name, and the warning joins two
        /// messages with a blank line between them.
        /// </summary>
        private void SetResources()
        {
            lblTitle.Text = ResourceHelper.GetString("AccountSyncTabTitle");
            lblDescription.Text = ResourceHelper.GetString("AccountSyncTabDescription");
            rbUseUserAttribute.Text = ResourceHelper.GetString("RadioUserUserAttribute");
            rbUseOuLikeAccounts.Text = ResourceHelper.GetString("RadioUseOuAsAccount");
            ckbImportAccountCode.Text = ResourceHelper.GetString("SynchronizeAccountCodesCheckbox");
            ckbIncludeUsersWithoutAccount.Text = ResourceHelper.GetString("AddUsersWithoutAccountCheckbox");
            ckbKeepAccountIstoric.Text = ResourceHelper.GetString("KeepAccountHistoryCheckbox");
            lblHistoryDescription.Text = ResourceHelper.GetString("KeepAccountHistoryDescription");
            lblAccountCodeNotMapped.Text = string.Format(ResourceHelper.GetString("AttributeNotMapped"),
                                                         ResourceHelper.GetString("TablePropertyUserAccountCode").ToLower());
            lblWarning.Text = ResourceHelper.GetString("AccountSyncWarning") + "\r\n\r\n" + ResourceHelper.GetString("KeepAccountsHistoryAlert");
            lblAccountsSyncNotEnabled.Text = ResourceHelper.GetString("AccountSyncNotEnabled");
        }

        /// <summary>
        /// Fires whenever this radio changes, including when selecting the other radio unchecks it.
        /// It ignores AccountsSettings.Enabled, since the radios are enabled only when that is on.
        /// Disabling the box also clears it, so switching to organizational units drops
        /// IncludeUsersWithoutAccount.
        /// </summary>
        private void rbUseUserAttribute_CheckedChanged(object sender, EventArgs e)
        {
            ckbIncludeUsersWithoutAccount.Enabled = rbUseUserAttribute.Checked && _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;
            ckbIncludeUsersWithoutAccount.Checked = ckbIncludeUsersWithoutAccount.Enabled && ckbIncludeUsersWithoutAccount.Checked;
        }

        /// <summary>
        /// The only place edits are written back. Enabled is not written here, so an off state set
        /// in Load stays. Each value is saved whether or not its control is enabled.
        /// </summary>
        private void SyncAccounts_Leave(object sender, EventArgs e)
        {
            _domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute = rbUseUserAttribute.Checked;
            _domainConnectionSettings.SyncSettings.AccountsSettings.IsFromOrganizationalUnit = rbUseOuLikeAccounts.Checked;
            _domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode = ckbImportAccountCode.Checked;
            _domainConnectionSettings.SyncSettings.AccountsSettings.KeepHistoric = ckbKeepAccountIstoric.Checked;
            _domainConnectionSettings.SyncSettings.AccountsSettings.IncludeUsersWithoutAccount = ckbIncludeUsersWithoutAccount.Checked;
        }
        #region Activity
        /// <summary>
        /// Designer layout. The option controls start disabled with the user-attribute radio
        /// checked, the warning panel starts hidden and the not-enabled notice starts shown; Load
        /// adjusts all of these from the settings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncAccounts));
            this.Printer = new System.Windows.Forms.GroupBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.rbUseUserAttribute = new System.Windows.Forms.RadioButton();
            this.rbUseOuLikeAccounts = new System.Windows.Forms.RadioButton();
            this.ckbImportAccountCode = new System.Windows.Forms.CheckBox();
            this.ckbIncludeUsersWithoutAccount = new System.Windows.Forms.CheckBox();
            this.ckbKeepAccountIstoric = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblHistoryDescription = new System.Windows.Forms.Label();
            this.lblAccountCodeNotMapped = new System.Windows.Forms.LinkLabel();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.pnlAccountSettings = new System.Windows.Forms.Panel();
            this.lblAccountsSyncNotEnabled = new System.Windows.Forms.LinkLabel();
            this.pnlWarning.SuspendLayout();
            this.pnlAccountSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(16, 64);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(467, 10);
            this.Printer.TabIndex = 90;
            this.Printer.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 39);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(310, 13);
            this.lblDescription.TabIndex = 89;
            this.lblDescription.Text = "Defina as configurações para a sincronia de contas de usuários.";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(121, 13);
            this.lblTitle.TabIndex = 88;
            this.lblTitle.Text = "Sincronia de Contas";
            // 
            // rbUseUserAttribute
            // 
            this.rbUseUserAttribute.AutoSize = true;
            this.rbUseUserAttribute.Checked = true;
            this.rbUseUserAttribute.Enabled = false;
            this.rbUseUserAttribute.Location = new System.Drawing.Point(26, 3);
            this.rbUseUserAttribute.Name = "rbUseUserAttribute";
            this.rbUseUserAttribute.Size = new System.Drawing.Size(163, 17);
            this.rbUseUserAttribute.TabIndex = 92;
            this.rbUseUserAttribute.TabStop = true;
            this.rbUseUserAttribute.Text = "Utilizar um atributo do usuário";
            this.rbUseUserAttribute.UseVisualStyleBackColor = true;
            this.rbUseUserAttribute.CheckedChanged += new System.EventHandler(this.rbUseUserAttribute_CheckedChanged);
            // 
            // rbUseOuLikeAccounts
            // 
            this.rbUseOuLikeAccounts.AutoSize = true;
            this.rbUseOuLikeAccounts.Enabled = false;
            this.rbUseOuLikeAccounts.Location = new System.Drawing.Point(26, 49);
            this.rbUseOuLikeAccounts.Name = "rbUseOuLikeAccounts";
            this.rbUseOuLikeAccounts.Size = new System.Drawing.Size(256, 17);
            this.rbUseOuLikeAccounts.TabIndex = 93;
            this.rbUseOuLikeAccounts.Text = "Utilizar as unidades organizacionais como contas";
            this.rbUseOuLikeAccounts.UseVisualStyleBackColor = true;
            // 
            // ckbImportAccountCode
            // 
            this.ckbImportAccountCode.AutoSize = true;
            this.ckbImportAccountCode.Enabled = false;
            this.ckbImportAccountCode.Location = new System.Drawing.Point(23, 86);
            this.ckbImportAccountCode.Name = "ckbImportAccountCode";
            this.ckbImportAccountCode.Size = new System.Drawing.Size(144, 17);
            this.ckbImportAccountCode.TabIndex = 94;
            this.ckbImportAccountCode.Text = "Importar código da conta";
            this.ckbImportAccountCode.UseVisualStyleBackColor = true;
            // 
            // ckbIncludeUsersWithoutAccount
            // 
            this.ckbIncludeUsersWithoutAccount.AutoSize = true;
            this.ckbIncludeUsersWithoutAccount.Enabled = false;
            this.ckbIncludeUsersWithoutAccount.Location = new System.Drawing.Point(37, 26);
            this.ckbIncludeUsersWithoutAccount.Name = "ckbIncludeUsersWithoutAccount";
            this.ckbIncludeUsersWithoutAccount.Size = new System.Drawing.Size(148, 17);
            this.ckbIncludeUsersWithoutAccount.TabIndex = 95;
            this.ckbIncludeUsersWithoutAccount.Text = "Incluir usuários sem conta";
            this.ckbIncludeUsersWithoutAccount.UseVisualStyleBackColor = true;
            // 
            // ckbKeepAccountIstoric
            // 
            this.ckbKeepAccountIstoric.AutoSize = true;
            this.ckbKeepAccountIstoric.Enabled = false;
            this.ckbKeepAccountIstoric.Location = new System.Drawing.Point(22, 129);
            this.ckbKeepAccountIstoric.Name = "ckbKeepAccountIstoric";
            this.ckbKeepAccountIstoric.Size = new System.Drawing.Size(151, 17);
            this.ckbKeepAccountIstoric.TabIndex = 96;
            this.ckbKeepAccountIstoric.Text = "Manter histórico de contas";
            this.ckbKeepAccountIstoric.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 292);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 97;
            // 
            // lblHistoryDescription
            // 
            this.lblHistoryDescription.Enabled = false;
            this.lblHistoryDescription.Location = new System.Drawing.Point(30, 151);
            this.lblHistoryDescription.Name = "lblHistoryDescription";
            this.lblHistoryDescription.Size = new System.Drawing.Size(413, 36);
            this.lblHistoryDescription.TabIndex = 98;
            this.lblHistoryDescription.Text = "Ao manter um histórico de contas, apenas os documentos contabilizados após a sinc" +
    "ronia serão atribuidas a nova conta.";
            // 
            // lblAccountCodeNotMapped
            // 
            this.lblAccountCodeNotMapped.AutoSize = true;
            this.lblAccountCodeNotMapped.LinkColor = System.Drawing.Color.Red;
            this.lblAccountCodeNotMapped.Location = new System.Drawing.Point(40, 106);
            this.lblAccountCodeNotMapped.Name = "lblAccountCodeNotMapped";
            this.lblAccountCodeNotMapped.Size = new System.Drawing.Size(177, 13);
            this.lblAccountCodeNotMapped.TabIndex = 114;
            this.lblAccountCodeNotMapped.TabStop = true;
            this.lblAccountCodeNotMapped.Text = "The full name attribute isn\'t mapped.";
            this.lblAccountCodeNotMapped.Visible = false;
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.SystemColors.Info;
            this.pnlWarning.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWarning.Controls.Add(this.lblWarning);
            this.pnlWarning.Location = new System.Drawing.Point(16, 338);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(467, 92);
            this.pnlWarning.TabIndex = 115;
            this.pnlWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.Location = new System.Drawing.Point(13, 4);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(439, 81);
            this.lblWarning.TabIndex = 116;
            this.lblWarning.Text = resources.GetString("lblWarning.Text");
            // 
            // pnlAccountSettings
            // 
            this.pnlAccountSettings.Controls.Add(this.rbUseUserAttribute);
            this.pnlAccountSettings.Controls.Add(this.rbUseOuLikeAccounts);
            this.pnlAccountSettings.Controls.Add(this.lblAccountCodeNotMapped);
            this.pnlAccountSettings.Controls.Add(this.ckbImportAccountCode);
            this.pnlAccountSettings.Controls.Add(this.lblHistoryDescription);
            this.pnlAccountSettings.Controls.Add(this.ckbIncludeUsersWithoutAccount);
            this.pnlAccountSettings.Controls.Add(this.ckbKeepAccountIstoric);
            this.pnlAccountSettings.Location = new System.Drawing.Point(0, 116);
            this.pnlAccountSettings.Name = "pnlAccountSettings";
            this.pnlAccountSettings.Size = new System.Drawing.Size(500, 216);
            this.pnlAccountSettings.TabIndex = 116;
            // 
            // lblAccountsSyncNotEnabled
            // 
            this.lblAccountsSyncNotEnabled.AutoSize = true;
            this.lblAccountsSyncNotEnabled.LinkColor = System.Drawing.Color.Red;
            this.lblAccountsSyncNotEnabled.Location = new System.Drawing.Point(13, 89);
            this.lblAccountsSyncNotEnabled.Name = "lblAccountsSyncNotEnabled";
            this.lblAccountsSyncNotEnabled.Size = new System.Drawing.Size(193, 13);
            this.lblAccountsSyncNotEnabled.TabIndex = 125;
            this.lblAccountsSyncNotEnabled.TabStop = true;
            this.lblAccountsSyncNotEnabled.Text = "Sincronia de contas não está habilitada";
            // 
            // SyncAccounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAccountsSyncNotEnabled);
            this.Controls.Add(this.pnlAccountSettings);
            this.Controls.Add(this.pnlWarning);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Name = "SyncAccounts";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.SyncAccounts_Load);
            this.Leave += new System.EventHandler(this.SyncAccounts_Leave);
            this.pnlWarning.ResumeLayout(false);
            this.pnlAccountSettings.ResumeLayout(false);
            this.pnlAccountSettings.PerformLayout();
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

        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.RadioButton rbUseUserAttribute;
        private System.Windows.Forms.RadioButton rbUseOuLikeAccounts;
        private System.Windows.Forms.CheckBox ckbImportAccountCode;
        private System.Windows.Forms.CheckBox ckbIncludeUsersWithoutAccount;
        private System.Windows.Forms.CheckBox ckbKeepAccountIstoric;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblHistoryDescription;
        public System.Windows.Forms.LinkLabel lblAccountCodeNotMapped;
        private System.Windows.Forms.Panel pnlWarning;
        private System.Windows.Forms.Label lblWarning;
        private Panel pnlAccountSettings;
        public System.Windows.Forms.LinkLabel lblAccountsSyncNotEnabled;
    }
}
