/*
 * Edits one directory domain's connection settings and its search user, tests them against the
 * directory server, and saves them. The constructor localizes the labels and keeps the Domain and
 * UserSearch objects. Load copies their values into the controls, and the protocol and SSL
 * handlers keep the checkboxes, port and OpenLDAP fields consistent with each other. Edits to the
 * wired fields enable the Apply button, which also serves as the unsaved-changes flag. Apply
 * validates, authenticates through TestConnection, writes the controls back into the two objects,
 * stores them through DomainManager and then disables itself; OK reuses Apply and closes only once
 * that flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Cache.Business;
using System.Globalization;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Service.AuthenticatorHelper.AccessObjects;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.Manager;
using JalvaTec.Core.Globalization;


namespace JalvaTec.tormeTro.Host.Administration.UI
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public partial class FormDomainIntegrationProperties : Form
    {
        /// <summary>
        /// Caption for every message box this form shows; LoadResourceHelper replaces this default.
        /// </summary>
        private string _formTitle = "tormeTro Host - Propriedades do Domínio";
        /// <summary>
        /// Filled into the controls on Load and overwritten from them by Apply before being passed
        /// to DomainManager.ChangeDomain.
        /// </summary>
        private Domain _domain;
        /// <summary>
        /// The search account saved together with _domain; its password is held encrypted and is
        /// decrypted only for display.
        /// </summary>
        private UserSearch _user;

        public FormDomainIntegrationProperties(Domain domain, UserSearch user)
        {
            // Must run before LoadResourceHelper, because that method assigns text to the controls
            // this call creates.
            InitializeComponent();
            GlobalizationSettings.InitializeCulture();
            LoadResourceHelper();
            // The objects are only read later, in the Load handler, so assigning them after the
            // control setup is enough.
            _domain = domain;
            _user = user;
        }

        #region LoadResourceHelper
        private void LoadResourceHelper()
        {
            _formTitle = ResourceHelper.GetString("tormeTroDomainProperties");
            lblDomainName.Text = ResourceHelper.GetString("DomainName") + ":";
            lblDomainServerAddress.Text = ResourceHelper.GetString("lblDomainServerAddress");
            ckUseLDAP.Text = ResourceHelper.GetString("ckUseLDAP");
            ckUseWinNT.Text = ResourceHelper.GetString("ckUseWinNT");
            lblPassword.Text = ResourceHelper.GetString("Pass") + ":";
            btnValidateUser.Text = ResourceHelper.GetString("ValidateUser");
            lblAtetion.Text = ResourceHelper.GetString("lblAttentionAddDomain");
            lblUser.Text = ResourceHelper.GetString("UserToSearch");
            // This overwrites the title set above, so messages use the "tormeTroHostAddDomain" text
            // as their caption.
            this.Text = _formTitle = ResourceHelper.GetString("tormeTroHostAddDomain");
            ckbEnableSSL.Text = ResourceHelper.GetString("ckbEnableSSL");
            btnApply.Text = ResourceHelper.GetString("Apply");
            label1.Text = ResourceHelper.GetString("Port");
            ckbValidCertificate.Text = ResourceHelper.GetString("ValidateCertificate");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            lblLoginFilter.Text = ResourceHelper.GetString("lblLoginFilter");
            ckUseOpenLDAP.Text = ResourceHelper.GetString("UseOpenLDAP");
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Apply still enabled means there are unsaved edits, so they are saved first; Apply
            // ignores its sender and arguments, so nulls are passed.
            if (btnApply.Enabled)
            {
                btnApply_Click(null, null);
            }

            // If validation, the connection test or the save failed, Apply stays enabled, so the
            // dialog stays open with the user's input.
            if (btnApply.Enabled == false)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateFields())
                {
                    // Credentials are checked against the server before anything is written into
                    // _domain or _user, so a failed login leaves both untouched.
                    if (TestConnection() == false)
                    {
                        throw new Exception(ResourceHelper.GetString("FailAtToValidateCredentials"));
                    }

                    #region Set the values at the obj and save in data base
                    _domain.Name = txtDomainName.Text;
                    _domain.AddressName = txtDomainServerAddress.Text;
                    _domain.UseLDAP = ckUseLDAP.Checked;
                    _domain.UseWinNT = ckUseWinNT.Checked;
                    _domain.IsLocal = false;
                    _domain.LdapUseSSL = ckbEnableSSL.Checked;
                    _domain.UseOpenLDAP = ckUseOpenLDAP.Checked;
                    // Non-numeric port text throws FormatException, which the catch below reports.
                    // TestConnection parses the same text first, so it would already have failed
                    // there.
                    _domain.LdapPort = Convert.ToInt32(txbPortNumber.Text);
                    _domain.LdapCheckCertificate = ckbValidCertificate.Checked;

                    _user.UserSearchLogon = txtUser.Text;
                    // Only the encrypted form is stored; Load reverses this with Decrypt.
                    _user.UserSearchPassWord = CryptoRijndaelManagedHelper.Encrypt(txtPassword.Text);
                    _user.Domain = _domain;
                    _user.UserSearchBaseDN = txtBaseDn.Text;
                    _user.UserSearchLoginFilter = txtLoginFilter.Text;

                    DomainManager domainManager = new DomainManager();

                    List<Domain> listDomain = domainManager.GetDomains();

                    // Names are compared case-insensitively, and the domain being edited is
                    // excluded by ID. Example: an existing "Corp" with ID 2 blocks renaming ID 5
                    // to "corp". _domain and _user already hold the new values in memory when this
                    // check throws.
                    if (listDomain.Exists(delegate(Domain d) { return d.DomainID != _domain.DomainID && d.Name.ToLower().Equals(_domain.Name.ToLower()); }))
                    {
                        throw new Exception(String.Format(ResourceHelper.GetString("DomainAlreadyRegistered"), _domain.Name));
                    }

                    domainManager.ChangeDomain(_domain, _user);
                    // Cleared only after a successful save; btnOK_Click reads this state to decide
                    // whether to close.
                    btnApply.Enabled = false;
                    #endregion
                }
            }
            catch (Exception err)
            {

                // The localized prefix is concatenated directly with the exception text, so a
                // network, parse or duplicate-name failure all appear in the same error box.
                MessageBox.Show(ResourceHelper.GetString("FailedAtSavePropertiesOfDomain") + err.Message, _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnValidateUser_Click(object sender, EventArgs e)
        {
            try
            {
                // Authentication can block the UI thread; the finally block restores the cursor
                // even when it throws.
                Cursor.Current = Cursors.WaitCursor;

                if (ValidateFields())
                {
                    if (TestConnection())
                    {
                        MessageBox.Show(ResourceHelper.GetString("ConnectionTestSucess"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.GetString("FailAtToValidateCredentials"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception err)
            {

                MessageBox.Show(ResourceHelper.GetString("FailAtToValidateCredentials") + err.Message, _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its own message and returns
        /// false, so the user sees one problem at a time. Base DN and login filter are required
        /// only when OpenLDAP is selected.
        /// </summary>
        private Boolean ValidateFields()
        {
            if (String.IsNullOrEmpty(txtDomainName.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseInputTheControl"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (String.IsNullOrEmpty(txtDomainServerAddress.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleasePutAddressOfDomainControler"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (String.IsNullOrEmpty(txtUser.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseInputUserLogonToSearch"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (String.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleasePutAPassOfUser"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // At least one of the three protocol boxes must be checked; the handlers keep LDAP and
            // OpenLDAP from being checked together.
            if (ckUseLDAP.Checked == false && ckUseWinNT.Checked == false && ckUseOpenLDAP.Checked == false)
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseSelectProtocol"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (!ValidateIpAddress())
            {
                MessageBox.Show(ResourceHelper.GetString("InvalidAdress"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ckUseOpenLDAP.Checked == true && String.IsNullOrEmpty(txtBaseDn.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseBaseDN"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (ckUseOpenLDAP.Checked == true && String.IsNullOrEmpty(txtLoginFilter.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseLoginFilter"), _formTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for any non-empty text; the address format itself is not examined.
        /// </summary>
        private Boolean ValidateIpAddress()
        {
            if (txtDomainServerAddress.Text != "")
                return true;
            return false;
        }

        private Boolean TestConnection()
        {
            // Protocol precedence: SSL beats WinNT, and OpenLDAP beats both. Plain LDAP without
            // SSL keeps LDAP. useDomainType is true only for OpenLDAP with SSL.
            DirectoryProtocols protocol = DirectoryProtocols.LDAP;
            bool useDomainType = false;

            if (ckbEnableSSL.Checked)
                protocol = DirectoryProtocols.LDAPS;
            else
                if (ckUseWinNT.Checked)
                    protocol = DirectoryProtocols.WinNT;

            if (ckUseOpenLDAP.Checked)
            {
                protocol = DirectoryProtocols.OpenLDAP;
                if (ckbEnableSSL.Checked)
                {
                    useDomainType = true;
                }
            }
            // The port text is parsed here, so non-numeric text throws FormatException into the
            // caller's catch. Example: OpenLDAP and SSL both checked gives protocol OpenLDAP,
            // useDomainType true, with the SSL flag also passed separately.
            return Authentications.Authenticate(txtDomainName.Text, txtDomainServerAddress.Text, txtUser.Text, txtPassword.Text, Convert.ToInt32(txbPortNumber.Text), ckbEnableSSL.Checked, ckbValidCertificate.Checked, protocol, useDomainType, txtBaseDn.Text);
        }

        private void FormDomainIntegrationProperties_Load(object sender, EventArgs e)
        {
            // The name box is read-only, so this stored name is what ValidateFields and Apply
            // later use.
            txtDomainName.Text = _domain.Name;
            txtDomainServerAddress.Text = _domain.AddressName;
            txtUser.Text = _user.UserSearchLogon;
            ckUseLDAP.Checked = _domain.UseLDAP;
            // Setting LDAP just before this, and SSL here, can fire ckbEnableSSL_CheckedChanged,
            // which rewrites the port to 636 or 389. The port is therefore assigned afterwards so
            // the stored value wins.
            ckbEnableSSL.Checked = _domain.LdapUseSSL;
            // Shows the decrypted password in the masked box so the user can test or resave
            // without retyping it.
            txtPassword.Text = CryptoRijndaelManagedHelper.Decrypt(_user.UserSearchPassWord);
            txbPortNumber.Text = _domain.LdapPort.ToString(CultureInfo.InvariantCulture);
            ckbValidCertificate.Checked = _domain.LdapCheckCertificate;
            ckUseWinNT.Checked = _domain.UseWinNT;
            ckUseOpenLDAP.Checked = _domain.UseOpenLDAP;
            txtBaseDn.Text = _user.UserSearchBaseDN;
            txtLoginFilter.Text = _user.UserSearchLoginFilter;
        }

        /// <summary>
        /// Wired to the changes of the editable fields and boxes. Values assigned in Load
        /// raise it as well.
        /// </summary>
        private void BtnApply_Enable(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Same steps as the ckUseLDAP branch of ckLDAP_CheckedChanged, but it does not touch the
        /// OpenLDAP box.
        /// </summary>
        private void ckUseLDAP_CheckedChanged(object sender, EventArgs e)
        {
            if (!ckUseLDAP.Checked)
            {
                ckbEnableSSL.Checked = false;
                ckbEnableSSL.Enabled = false;
            }
            else
            {
                ckbEnableSSL.Enabled = true;
                ckbEnableSSL.Checked = !_domain.LdapUseSSL;
                ckbEnableSSL.Checked = _domain.LdapUseSSL;
            }
            label1.Enabled = txbPortNumber.Enabled = ((CheckBox)sender).Checked;

        }

        private void ckbEnableSSL_CheckedChanged(object sender, EventArgs e)
        {
            // The certificate option is offered only while SSL is both checked and enabled.
            ckbValidCertificate.Enabled = ((CheckBox)sender).Checked && ((CheckBox)sender).Enabled;
            if (((CheckBox)sender).Checked)
            {
                // Any custom port is replaced by the standard default on each SSL toggle: 636 with
                // SSL, 389 without.
                txbPortNumber.Text = 636.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                txbPortNumber.Text = 389.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void ckbEnableSSL_EnabledChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by the LDAP and OpenLDAP boxes and told apart by control Name. Checking one
        /// unchecks the other, which re-enters this handler for that box before the current call
        /// continues.
        /// </summary>
        private void ckLDAP_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Name == "ckUseLDAP")
            {
                if (!ckUseLDAP.Checked)
                {
                    ckbEnableSSL.Checked = false;
                    ckbEnableSSL.Enabled = false;
                }
                else
                {
                    ckbEnableSSL.Enabled = true;
                    // Assigning the opposite value first makes CheckedChanged fire even when the
                    // stored flag equals the current state. Example: with LdapUseSSL true, the
                    // port goes to 389 and then to 636, and the certificate box is refreshed.
                    ckbEnableSSL.Checked = !_domain.LdapUseSSL;
                    ckbEnableSSL.Checked = _domain.LdapUseSSL;
                }
                if (ckUseOpenLDAP.Checked)
                {
                    // Runs only when OpenLDAP is checked; when LDAP has just been checked this
                    // clears OpenLDAP, and that nested call disables the OpenLDAP-only fields.
                    ckUseOpenLDAP.Checked = !((CheckBox)sender).Checked;
                }
                label1.Enabled = txbPortNumber.Enabled = ((CheckBox)sender).Checked;
                ckbEnableSSL.Enabled = ((CheckBox)sender).Checked;
            }
            if (((CheckBox)sender).Name == "ckUseOpenLDAP")
            {
                if (ckUseLDAP.Checked)
                {
                    ckUseLDAP.Checked = !((CheckBox)sender).Checked;
                }
                // With neither LDAP flavour selected, SSL is switched off, which also resets the
                // port to 389 through the SSL handler.
                if (!((CheckBox)sender).Checked && !ckUseLDAP.Checked)
                {
                    ckbEnableSSL.Checked = false;
                }
                // Checking OpenLDAP while LDAP was on first runs the LDAP branch, which disables
                // the port box; only SSL and the OpenLDAP fields are re-enabled here.
                txtBaseDn.Enabled = txtLoginFilter.Enabled = lblBaseDn.Enabled = lblLoginFilter.Enabled = ckbEnableSSL.Enabled = ((CheckBox)sender).Checked;
            }
        }
    }
}
