/*
 * Collects the settings for a new directory domain and its search account, tests a live
 * authentication with them, and then stores them. Both buttons first run ValidateFields and then
 * TestConnection. Only Add copies the inputs into _domain and _user, encrypts the password,
 * rejects a name already registered, and calls DomainManager.AddDomain. The checkbox handlers keep
 * LDAP and OpenLDAP from both being checked, and enable the SSL, port, certificate, base DN and
 * login filter controls to match.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public partial class FormDomainIntegrationAdd : Form
    {
        /// <summary>
        /// Created once in the constructor and filled only in btnAdd_Click, so a later failed step
        /// in an add leaves the values copied during that attempt in place.
        /// </summary>
        private Domain _domain;
        private UserSearch _user;
        /// <summary>
        /// Used as the caption of every message box; LoadResourceHelper replaces it with the
        /// localized title.
        /// </summary>
        private string _formTitle = "tormeTro Host - Adicionar Domínio";

        public FormDomainIntegrationAdd()
        {
            InitializeComponent();
            // Must run after InitializeComponent because it overwrites the designer texts with
            // localized ones.
            LoadResourceHelper();
            this._domain = new Domain();
            this._user = new UserSearch();
        }

        /// <summary>
        /// lblBaseDn and the three example labels are not set here and keep their designer text.
        /// </summary>
        private void LoadResourceHelper()
        {
            lblDomainName.Text = ResourceHelper.GetString("DomainName") + ":";
            lblDomainServerAddress.Text = ResourceHelper.GetString("lblDomainServerAddress");
            ckUseLDAP.Text = ResourceHelper.GetString("ckUseLDAP");
            ckUseWinNT.Text = ResourceHelper.GetString("ckUseWinNT");
            lblPassword.Text = ResourceHelper.GetString("Pass") + ":";
            btnValidateUser.Text = ResourceHelper.GetString("ValidateUser");
            lblAtetion.Text = ResourceHelper.GetString("lblAttentionAddDomain");
            lblUser.Text = ResourceHelper.GetString("UserToSearch");
            // The chained assignment gives the window caption and the message box caption the same
            // localized value.
            this.Text = this._formTitle = ResourceHelper.GetString("tormeTroHostAddDomain");
            ckbEnableSSL.Text = ResourceHelper.GetString("ckbEnableSSL");
            btnAdd.Text = ResourceHelper.GetString("Add");
            label1.Text = ResourceHelper.GetString("Port");
            ckbValidCertificate.Text = ResourceHelper.GetString("ValidateCertificate");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            lblLoginFilter.Text = ResourceHelper.GetString("lblLoginFilter");
            ckUseOpenLDAP.Text = ResourceHelper.GetString("UseOpenLDAP");
        }

        #region Methods

        /// <summary>
        /// Runs the same checks and connection test as Add but stores nothing; exceptions from
        /// TestConnection, such as the FormatException Convert.ToInt32 raises for a non-numeric
        /// port, are reported by the inner catch.
        /// </summary>
        private void btnValidateUser_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (this.ValidateFields())
                {
                    try
                    {
                        // Both results replace doubled backslashes in the resource text with
                        // single ones before it is shown.
                        if (this.TestConnection())
                            MessageBox.Show(ResourceHelper.GetString("ConnectionTestSucess").Replace("\\\\", "\\"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                            MessageBox.Show(ResourceHelper.GetString("UserOrPassInvalid").Replace("\\\\", "\\"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    catch (Exception ex)
                    {
                        // Literal \n and \r sequences in the resource text become real line
                        // breaks, and the exception message is appended after them.
                        MessageBox.Show(ResourceHelper.GetString("FaelAtRegisterCredentials").Replace("\\n", "\n").Replace("\\r", "\r") + ex.Message, this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            finally
            {
                // Restores the cursor even when validation fails or an exception is shown.
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidateFields())
                {
                    // The connection is tested before anything is copied, so rejected credentials
                    // leave _domain and _user unchanged.
                    if (!this.TestConnection())
                    {
                        MessageBox.Show(ResourceHelper.GetString("UserOrPassInvalid").Replace("\\\\", "\\"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    this._domain.Name = this.txtDomainName.Text;
                    this._domain.AddressName = this.txtDomainServerAddress.Text;
                    this._domain.UseLDAP = this.ckUseLDAP.Checked;
                    this._domain.UseWinNT = this.ckUseWinNT.Checked;
                    this._domain.UseOpenLDAP = this.ckUseOpenLDAP.Checked;
                    this._domain.IsLocal = false;
                    this._domain.LdapUseSSL = this.ckbEnableSSL.Checked;
                    // TestConnection has already parsed the same text, so a non-numeric port
                    // throws there first and reaches the catch below.
                    this._domain.LdapPort = Convert.ToInt32(this.txbPortNumber.Text);
                    this._domain.LdapCheckCertificate = ckbValidCertificate.Checked;

                    this._user.UserSearchLogon = this.txtUser.Text;
                    // Only the stored password is encrypted; TestConnection authenticates with the
                    // plain text from the box.
                    this._user.UserSearchPassWord = CryptoRijndaelManagedHelper.Encrypt(this.txtPassword.Text);
                    this._user.Domain = this._domain;
                    this._user.UserSearchBaseDN = this.txtBaseDn.Text;
                    this._user.UserSearchLoginFilter = this.txtLoginFilter.Text;

                    DomainManager domainManager = new DomainManager();
                    // Both names are lowercased, so entering "Corp" matches an existing "corp".
                    // The thrown exception is caught below and shown after the
                    // FailureToAddNewDomain text.
                    if (domainManager.GetDomains().Exists(d => d.Name.ToLower().Equals(this._domain.Name.ToLower())))
                    {
                        throw new Exception(string.Format(ResourceHelper.GetString("DomainAlreadyRegistered"), this._domain.Name));
                    }
                    domainManager.AddDomain(this._domain, this._user);

                    // Lets the caller see that a domain was added; btnCancel returns Cancel
                    // through its designer DialogResult.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailureToAddNewDomain").Replace("\\n", "\n").Replace("\\r", "\r") + ex.Message, this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure shows its message and returns false,
        /// so each click shows at most one message. Text is not trimmed, so a value of only spaces
        /// passes the empty checks.
        /// </summary>
        private Boolean ValidateFields()
        {
            if (string.IsNullOrEmpty(txtDomainName.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseInputTheControl"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (string.IsNullOrEmpty(txtDomainServerAddress.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseInputTheIP"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (string.IsNullOrEmpty(txtUser.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleasePutLogon"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleasePutPass"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // At least one of the three protocol boxes must be checked; WinNT may be combined with
            // either LDAP option.
            if (!ckUseLDAP.Checked && !ckUseWinNT.Checked && !ckUseOpenLDAP.Checked)
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseSelectProtocol"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // ValidateIpAddress only tests for an empty string; no address format is parsed.
            if (!ValidateIpAddress())
            {
                MessageBox.Show(ResourceHelper.GetString("InvalidAdress"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Base DN and login filter are required only when OpenLDAP is checked.
            if (ckUseOpenLDAP.Checked && string.IsNullOrEmpty(txtBaseDn.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseBaseDN"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (ckUseOpenLDAP.Checked && string.IsNullOrEmpty(txtLoginFilter.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseLoginFilter"), this._formTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            return true;
        }

        private Boolean ValidateIpAddress()
        {
            if (this.txtDomainServerAddress.Text == "")
                return false;

            return true;
        }

        /// <summary>
        /// Picks the protocol in steps. SSL gives LDAPS; otherwise WinNT gives WinNT; otherwise it
        /// stays LDAP. OpenLDAP then overrides that choice, and with SSL also sets useGC. For
        /// example, with LDAP, WinNT and SSL checked the result is LDAPS; with only LDAP and WinNT
        /// checked it is WinNT.
        /// </summary>
        private Boolean TestConnection()
        {
            Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols directoryProtocol =
                Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.LDAP;
            Boolean useGC = false;

            if (ckbEnableSSL.Checked)
            {
                directoryProtocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.LDAPS;
            }
            else if (ckUseWinNT.Checked)
            {
                directoryProtocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.WinNT;
            }

            if (ckUseOpenLDAP.Checked)
            {
                directoryProtocol = Service.AuthenticatorHelper.AccessObjects.DirectoryProtocols.OpenLDAP;
                if (ckbEnableSSL.Checked)
                {
                    useGC = true;
                }
            }
            
            return Cache.Policies.Business.Authentications.Authenticate(this.txtDomainName.Text, this.txtDomainServerAddress.Text, this.txtUser.Text, this.txtPassword.Text,
                Convert.ToInt32(this.txbPortNumber.Text), this.ckbEnableSSL.Checked, this.ckbValidCertificate.Checked, directoryProtocol, useGC, this.txtBaseDn.Text);
        }              

        /// <summary>
        /// Enables the port label, port box and certificate option with SSL, and resets the port to
        /// 636 when SSL is checked or 389 when it is unchecked, discarding any typed port.
        /// </summary>
        private void ckbEnableSSL_CheckedChanged(object sender, EventArgs e)
        {
            this.label1.Enabled = this.txbPortNumber.Enabled = this.ckbValidCertificate.Enabled = ((CheckBox)sender).Checked;
            this.txbPortNumber.Text = ((CheckBox)sender).Checked ? 636.ToString(CultureInfo.InvariantCulture) : 389.ToString(CultureInfo.InvariantCulture);            
        }

        private void ckUseLDAP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbEnableSSL.Checked)
            {
                this.ckbEnableSSL.Checked = false;
            }

            this.ckbEnableSSL.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Shared by ckUseLDAP and ckUseOpenLDAP and branches on the control's Name. Setting the
        /// other box's Checked raises this handler again for that box, so one click can run both
        /// branches.
        /// </summary>
        private void ckLDAP_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing SSL here raises ckbEnableSSL_CheckedChanged, which puts the port back to
            // 389. For example, checking LDAP while OpenLDAP is on clears SSL and unchecks
            // OpenLDAP. That nested call disables the base DN and filter fields. Control then
            // returns here, and SSL is enabled again because LDAP is checked.
            if (((CheckBox)sender).Name == "ckUseLDAP")
            {
                if (this.ckbEnableSSL.Checked)
                {
                    this.ckbEnableSSL.Checked = false;
                }

                if (ckUseOpenLDAP.Checked)
                {
                    ckUseOpenLDAP.Checked = !((CheckBox)sender).Checked;
                }
                
                this.ckbEnableSSL.Enabled = ((CheckBox)sender).Checked;
            }

            if (((CheckBox)sender).Name == "ckUseOpenLDAP")
            {
                if (ckUseLDAP.Checked)
                {
                    ckUseLDAP.Checked = !((CheckBox)sender).Checked;
                }

                // SSL is cleared only when neither LDAP option remains checked.
                if (!((CheckBox)sender).Checked && !ckUseLDAP.Checked)
                {
                    this.ckbEnableSSL.Checked = false;
                }

                // The example labels under these fields are not toggled and stay disabled.
                this.ckbEnableSSL.Enabled = lblBaseDn.Enabled = lblLoginFilter.Enabled = txtBaseDn.Enabled =
                    txtLoginFilter.Enabled = ((CheckBox)sender).Checked;
            }
        }

        #endregion
    }
}
