/*
 * A settings page that lets the user turn domain sync on or off for accounts, groups and users,
 * working directly on the DomainConnectionSettings passed in. Load copies the stored flags into
 * the check boxes, locks the accounts option when no account name attribute is mapped, registers
 * the boxes with the hosting form and then applies localized texts. Leave writes the box states
 * back into the same settings object.
 */
using System;
using System.Windows.Forms;

using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;


namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    /// <summary>
    /// Sync Settings User Control.
    /// </summary>
    public partial class SyncSettings : UserControl
    {
        #region Fields

        /// <summary>
        /// Settings object read by Load and written by Leave; changes land on the instance given to
        /// the constructor.
        /// </summary>
        private DomainConnectionSettings _domainConnectionSettings;
        #endregion

        #region C'tor

        public SyncSettings(DomainConnectionSettings domainConnectionSettings)
        {
            InitializeComponent();
            _domainConnectionSettings = domainConnectionSettings;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Wired to both the users and groups boxes, so the warning panel is shown only while both
        /// are checked; because Load sets Checked on these boxes, this handler also runs then
        /// whenever a value changes.
        /// </summary>
        private void ckbUsersEnableSync_CheckedChanged(object sender, EventArgs e)
        {
            pnlWarning.Visible = ckbEnableUsersSync.Checked && ckbEnableGroupsSync.Checked;
        }

        /// <summary>
        /// Requires the control to sit inside a DomainSyncConfigurationForm: the cast throws for
        /// any other host form, and a null ParentForm fails on the call.
        /// </summary>
        private void SyncSettings_Load(object sender, EventArgs e)
        {
            // Accounts stay unchecked whenever the account name parameter is null or empty, even
            // if stored as enabled; e.g. Enabled true with an empty name shows unchecked, and
            // Leave then saves false.
            ckbEnableAccountsSync.Checked =(_domainConnectionSettings.SyncSettings.AccountsSettings.Enabled &&
                !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountName])) ;
            ckbEnableGroupsSync.Checked = _domainConnectionSettings.SyncSettings.GroupsSettings.Enabled;
            ckbEnableUsersSync.Checked = _domainConnectionSettings.SyncSettings.UsersSettings.Enabled;

            // With no account name mapped, the box is locked and the red not-mapped link is shown
            // instead.
            ckbEnableAccountsSync.Enabled = !string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountName]);
            lblAccountNameNotMapped.Visible = string.IsNullOrEmpty(_domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountName]);

            ((DomainSyncConfigurationForm)ParentForm).RegisterControllers(new[]
            {
                ckbEnableAccountsSync,
                ckbEnableGroupsSync,
                ckbEnableUsersSync
            });
            // Runs last and replaces every designer-time text with the localized one.
            SetResources();
        }

        private void SetResources()
        {
            lblTitle.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SynchronizationSettings");
            lblDescription.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("LdapHostSynchronizationSettingsDesciption");
            lblWarning.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("LdapHostSynchronizationSettingsWarning");

            ckbEnableAccountsSync.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncAccounts");
            ckbEnableUsersSync.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncUsers");
            ckbEnableGroupsSync.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SyncGroups");
            // The attribute name is lowercased before being inserted into the shared not-mapped
            // format.
            lblAccountNameNotMapped.Text = string.Format(JalvaTec.Core.Globalization.ResourceHelper.GetString("AttributeNotMapped"),
                JalvaTec.Core.Globalization.ResourceHelper.GetString("TablePropertyUserAccountName").ToLower());
        }

        /// <summary>
        /// Changes made on this page reach the settings object when the control loses focus.
        /// </summary>
        private void SyncSettings_Leave(object sender, EventArgs e)
        {
            _domainConnectionSettings.SyncSettings.AccountsSettings.Enabled = ckbEnableAccountsSync.Checked;
            _domainConnectionSettings.SyncSettings.GroupsSettings.Enabled = ckbEnableGroupsSync.Checked;
            _domainConnectionSettings.SyncSettings.UsersSettings.Enabled = ckbEnableUsersSync.Checked;
        }



        #endregion
    }
}
