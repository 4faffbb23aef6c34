/*
 * Lets an operator edit one domain connection (plain LDAP, Google Cloud Directory or Azure ADDS)
 * on a single DomainConnectionSettings object that the caller passes in and that is changed in
 * place. The constructor fills the combo boxes and the Load handler copies the stored settings
 * into two panels that sit on top of each other, of which the connection-type combo shows one.
 * Whenever the settings are needed (leaving the control, testing the connection, fetching DNs),
 * LoadFields copies the visible panel back into the object. Port and timeout boxes are kept in
 * range by key, text and focus handlers shared by both panels, and Google certificates are
 * installed through the certificate services.
 */
using tormeTro.Host.Domain;
using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Application.Interfaces;
    using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
    using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
    using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
    using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using _360LdapSync = JalvaTec.tormeTro.Host._360.LdapSync;
    using tormeTro.Host.Domain.ResultModule;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public partial class DomainIntegrationAdd : UserControl
    {
        /// <summary>
        /// Floor for the LDAP timeout box: txtTimeout_Leave replaces any value at or below this
        /// with 30.
        /// </summary>
        private const int TIMEOUT_MIN_VALUE = 30;
        /// <summary>
        /// Port written for Azure ADDS and used as the SSL default when the port box is left empty.
        /// </summary>
        private const int DEFAULT_SSL_PORT = 636;

        /// <summary>
        /// The object being edited; the builders write into it directly, so the caller that passed
        /// it in sees every change without a return value.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;
        private readonly _360LdapSync.Domain.Interfaces.ApiHelpers.ILdapSyncCacheApiService _ldapSyncCacheApiService;
        private readonly tormeTro.Host.Domain.Interfaces.Repositories.IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        /// <summary>
        /// A non-empty DomainName means an existing connection is being edited, so the domain name
        /// box is locked. LoadComboBoxes runs before the settings field is assigned, so the
        /// SelectedIndexChanged events it raises see a null field and do not write the LDAP version
        /// into the settings.
        /// </summary>
        public DomainIntegrationAdd(DomainConnectionSettings domainConnectionSettings)
        {
            InitializeComponent();
            LoadComboBoxes();
            _domainConnectionSettings = domainConnectionSettings;
            _ldapSyncCacheApiService = IoC.GetInstance().Get<_360LdapSync.Domain.Interfaces.ApiHelpers.ILdapSyncCacheApiService>();
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<tormeTro.Host.Domain.Interfaces.Repositories.IHostUnitOfWorkFactory>();
            if (!string.IsNullOrEmpty(_domainConnectionSettings.DomainName))
            {
                txtDomainName.Enabled = false;
            }
            SetResources();
        }

        /// <summary>
        /// Copies the stored settings into both panels and hands the editable controls to the
        /// parent form. The SSL checkbox is set before the port box, because its CheckedChanged
        /// handler overwrites the port with 636 or 389; setting the port afterwards keeps the
        /// stored value.
        /// </summary>
        private void DomainIntegrationAdd_Load(object sender, EventArgs e)
        {
            txtDomainName.Text = _domainConnectionSettings.DomainName;
            txtServerAddress.Text = _domainConnectionSettings.ServerAddress;
            txtUser.Text = _domainConnectionSettings.Logon;
            txtPassword.Text = _domainConnectionSettings.GetDecryptedPassword();
            ckbIgnoreDomain.Checked = _domainConnectionSettings.IgnoreDomain;
            ckbEnableSSL.Checked = _domainConnectionSettings.EnableSSL;
            ckbValidCertificate.Checked = _domainConnectionSettings.ValidateCertificate;
            txtPort.Text = _domainConnectionSettings.Port.ToString();
            cbxLdapVersion.SelectedItem = _domainConnectionSettings.LdapVersion;
            // External is only produced by the Google builder and has no entry in the auth combo,
            // so it is shown as Basic. The enum's numeric value is used as the index, which lines
            // up only if that value matches the position in the two-item list built by
            // LoadComboBoxes.
            cbxAuthType.SelectedIndex = Convert.ToInt32(_domainConnectionSettings.AuthenticationType == AuthType.External ? AuthType.Basic : _domainConnectionSettings.AuthenticationType);
            txtTimeout.Text = _domainConnectionSettings.Timeout.ToString();
            txtBaseDn.Text = _domainConnectionSettings.BaseDN;
            // Certificate validation can only be changed while SSL is on;
            // ckbEnableSSL_CheckedChanged keeps this in step afterwards.
            ckbValidCertificate.Enabled = ckbEnableSSL.Checked;

            // When a Google Cloud Identity connection already exists, the selector is pinned to
            // index 0 (LDAP, the first dictionary entry) and locked, so a second Google connection
            // cannot be created here.
            if (_hostUnitOfWorkFactory.Create().DomainsConnectionSettings.ExistConnectionType(LdapConnectionType.GoogleCloudIdentity))
            {
                cbxConnectionType.SelectedIndex = 0;
                cbxConnectionType.Enabled = false;
            }
            else
            {
                // The enum value is used as an index, so it relies on the dictionary in
                // LoadComboBoxes listing LDAP, Google, Azure in the same order as the enum.
                cbxConnectionType.SelectedIndex = (int)_domainConnectionSettings.LdapConnectionType;
            }

            cbxBaseDN.Visible = false;

            //Load controls for Google Cloud Directory
            txtGoogleDomainName.Text = _domainConnectionSettings.DomainName;
            txtGoogleDomainServerAddress.Text = _domainConnectionSettings.ServerAddress;
            txtGooglePort.Text = _domainConnectionSettings.Port.ToString();
            ckbGoogleUseSSL.Checked = true;
            txtGoogleTimeout.Text = _domainConnectionSettings.Timeout.ToString();
            txtGoogleBaseDN.Text = _domainConnectionSettings.BaseDN;
            lblGoogleCertificateInfo.Text = CertificateDetails();
         
            // Runs after the Google check on purpose: an existing connection is always shown with
            // its own type and can't change type, even when a Google connection exists.
            if (!string.IsNullOrEmpty(_domainConnectionSettings.DomainName))
            {
                cbxConnectionType.Enabled = false;
                cbxConnectionType.SelectedIndex = (int)_domainConnectionSettings.LdapConnectionType;
            }

            ((DomainSyncConfigurationForm)ParentForm).RegisterControllers(new Control[] {  txtDomainName, txtServerAddress, txtUser,
                                                                                    txtPassword, cbxAuthType, cbxLdapVersion,
                                                                                    txtTimeout, txtBaseDn, cbxBaseDN,
                                                                                    ckbIgnoreDomain, ckbEnableSSL,
                                                                                    ckbValidCertificate, txtPort, btnSearchSettings, cbxConnectionType,
                                                                                    txtGoogleDomainName,
                                                                                    txtGoogleDomainServerAddress,
                                                                                    ckbGoogleUseSSL,
                                                                                    txtGooglePort,
                                                                                    txtGoogleTimeout,
                                                                                    txtGoogleBaseDN,
                                                                                    btnGoogleCertificate });
        }

        /// <summary>
        /// Builds the certificate text for the Google panel. With a stored thumbprint, the
        /// certificate is looked up and its expiry date shown as dd/MM/yyyy, or a not-found message
        /// is joined to the import prompt when the lookup returns null; with no thumbprint only the
        /// import prompt is returned.
        /// </summary>
        private string CertificateDetails()
        {
            if(!string.IsNullOrWhiteSpace(_domainConnectionSettings.CertificateThumbPrint))
            {
                var certificate = IoC.GetInstance().Get<ICertificateService>().GetCertificate(_domainConnectionSettings.CertificateThumbPrint);

                if (certificate != null)
                    return $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("CertificationExpiration")}: {certificate.NotAfter.ToString("dd/MM/yyyy")}";
                else
                    return JalvaTec.Core.Globalization.ResourceHelper.GetString("CertificateNotFound") + JalvaTec.Core.Globalization.ResourceHelper.GetString("NecessaryImportCertificate");
            }
            else
                return JalvaTec.Core.Globalization.ResourceHelper.GetString("NecessaryImportCertificate");
        }

        #region Resources

        /// <summary>
        /// Replaces the designer's Portuguese texts with localized resource strings. A leading "*"
        /// marks required fields, matching the required-fields legend set below.
        /// </summary>
        private void SetResources()
        {
            lblTitle.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ConnectionTabTitle");
            lblDescription.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ConnectionTabDescription");

            lblDomainName.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("DomainName") + ":";
            lblDomainServerAddress.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("lblDomainServerAddress");
            lblPort.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Port") + ":";
            lblLdapVersion.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Version") + ":";
            lblAuthType.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("AuthType") + ":";
            lblTimeout.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("TimeoutSeconds") + ":";
            lblUser.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("UserToSearch");
            lblPassword.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("Pass") + ":";

            ckbEnableSSL.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ckbEnableSSL");
            ckbIgnoreDomain.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("UseFullDN");
            ckbValidCertificate.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ValidateCertificate");

            btnValidateUser.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ValidateUser");

            lblRequiredFields.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("ObrigatoryValue");

            btnSearchSettings.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("SearchSettings");

            btnFetchDNs.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("FetchDNs");

            //Set resources for Google Cloud Directory
            lblGoogleDomainName.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("DomainName") + ":";
            lblGoogleDomainServerAddress.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("lblDomainServerAddress");
            lblGooglePort.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("Port") + ":";
            lblGoogleTimeout.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("TimeoutSeconds") + ":";
            lblGoogleRequiredFields.Text = "*" + JalvaTec.Core.Globalization.ResourceHelper.GetString("ObrigatoryValue");
            ckbGoogleUseSSL.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ckbEnableSSL");
            btnGoogleTestConnection.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("ConnectionTest");
            btnGoogleCertificate.Text = JalvaTec.Core.Globalization.ResourceHelper.GetString("CertificateImport");
        }

        #endregion Resources

        /// <summary>
        /// Called from the constructor before the settings are known. Setting these selections
        /// raises SelectedIndexChanged, so cbxConnectionType_SelectedIndexChanged already shows the
        /// LDAP panel at this point.
        /// </summary>
        private void LoadComboBoxes()
        {
            // Only Basic and Negotiate are offered; BuildLdapDomainConnectionSettings parses the
            // selected string back into AuthType with Enum.Parse.
            cbxAuthType.DataSource = new string[] { AuthType.Basic.ToString(), AuthType.Negotiate.ToString() };

            cbxLdapVersion.DataSource = new int[] { 2, 3 };
            cbxLdapVersion.SelectedIndex = 1;  // Default LDAP V3

            var ldapConnectionTypeDataSource = new Dictionary<LdapConnectionType, string>();
            ldapConnectionTypeDataSource.Add(LdapConnectionType.LDAP, "LDAP");
            ldapConnectionTypeDataSource.Add(LdapConnectionType.GoogleCloudIdentity, "Google Cloud Directory");
            ldapConnectionTypeDataSource.Add(LdapConnectionType.AzureADDS, "Microsoft Azure ADDS");

            // A BindingSource over the dictionary makes every item a KeyValuePair, which
            // GetConnectionTypeSelected unboxes; Value is shown and Key is the enum.
            cbxConnectionType.DataSource = new BindingSource(ldapConnectionTypeDataSource, null);
            cbxConnectionType.DisplayMember = "Value";
            cbxConnectionType.ValueMember = "Key";
            cbxConnectionType.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the panel for the selected connection type into the shared settings object and
        /// does nothing when that object is null. Empty or non-numeric port or timeout text makes
        /// Convert.ToInt32 throw FormatException, which callers catch and show.
        /// </summary>
        private void LoadFields()
        {
            if (_domainConnectionSettings != null)
            {
                switch (GetConnectionTypeSelected())
                {
                    case LdapConnectionType.LDAP:
                        BuildLdapDomainConnectionSettings();
                        break;
                    case LdapConnectionType.GoogleCloudIdentity:
                        BuildGoogleDomainConnectionSettings();
                        break;
                    case LdapConnectionType.AzureADDS:
                        BuildAzureDomainConnectionSettings();
                        break;
                }
            }
        }

        /// <summary>
        /// Google connections use no logon or password and fixed External auth, LDAP v3,
        /// IgnoreDomain and no certificate validation; only name, address, timeout, base DN, SSL
        /// flag and port come from the Google panel.
        /// </summary>
        private void BuildGoogleDomainConnectionSettings()
        {
            _domainConnectionSettings.DomainName = this.txtGoogleDomainName.Text;
            _domainConnectionSettings.ServerAddress = this.txtGoogleDomainServerAddress.Text;
            _domainConnectionSettings.Logon = string.Empty;
            _domainConnectionSettings.SetPassword(string.Empty);
            _domainConnectionSettings.AuthenticationType = AuthType.External;
            _domainConnectionSettings.LdapVersion = 3;
            _domainConnectionSettings.Timeout = Convert.ToInt32(this.txtGoogleTimeout.Text);
            _domainConnectionSettings.BaseDN = this.txtGoogleBaseDN.Text;
            _domainConnectionSettings.EnableSSL = this.ckbGoogleUseSSL.Checked;
            _domainConnectionSettings.ValidateCertificate = false;
            _domainConnectionSettings.Port = Convert.ToInt32(this.txtGooglePort.Text);
            _domainConnectionSettings.IgnoreDomain = true; // always true
            _domainConnectionSettings.LdapConnectionType = LdapConnectionType.GoogleCloudIdentity;
        }

        /// <summary>
        /// Every value comes from the LDAP panel. The base DN is read from whichever of the text
        /// box or the combo is visible, since btnFetchDNs_Click swaps one for the other.
        /// </summary>
        private void BuildLdapDomainConnectionSettings()
        {
            _domainConnectionSettings.DomainName = this.txtDomainName.Text;
            _domainConnectionSettings.ServerAddress = this.txtServerAddress.Text;
            _domainConnectionSettings.Logon = this.txtUser.Text;
            _domainConnectionSettings.SetPassword(this.txtPassword.Text);
            _domainConnectionSettings.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), this.cbxAuthType.SelectedValue.ToString());
            _domainConnectionSettings.LdapVersion = Convert.ToInt32(this.cbxLdapVersion.SelectedValue);
            _domainConnectionSettings.Timeout = Convert.ToInt32(this.txtTimeout.Text);
            _domainConnectionSettings.BaseDN = this.txtBaseDn.Visible ? this.txtBaseDn.Text : this.cbxBaseDN.Text;
            _domainConnectionSettings.EnableSSL = this.ckbEnableSSL.Checked;
            _domainConnectionSettings.ValidateCertificate = this.ckbValidCertificate.Checked;
            _domainConnectionSettings.Port = Convert.ToInt32(this.txtPort.Text);
            _domainConnectionSettings.IgnoreDomain = this.ckbIgnoreDomain.Checked;
            _domainConnectionSettings.LdapConnectionType = LdapConnectionType.LDAP;
        }

        /// <summary>
        /// Reuses the LDAP panel's controls but forces SSL, port 636 and IgnoreDomain regardless of
        /// what the checkboxes or port box show.
        /// </summary>
        private void BuildAzureDomainConnectionSettings()
        {
            _domainConnectionSettings.DomainName = this.txtDomainName.Text;
            _domainConnectionSettings.ServerAddress = this.txtServerAddress.Text;
            _domainConnectionSettings.Logon = this.txtUser.Text;
            _domainConnectionSettings.SetPassword(this.txtPassword.Text);
            _domainConnectionSettings.AuthenticationType = (AuthType)Enum.Parse(typeof(AuthType), this.cbxAuthType.SelectedValue.ToString());
            _domainConnectionSettings.LdapVersion = Convert.ToInt32(this.cbxLdapVersion.SelectedValue);
            _domainConnectionSettings.Timeout = Convert.ToInt32(this.txtTimeout.Text);
            _domainConnectionSettings.BaseDN = this.txtBaseDn.Visible ? this.txtBaseDn.Text : this.cbxBaseDN.Text;
            _domainConnectionSettings.EnableSSL = true; // always true for Azure
            _domainConnectionSettings.ValidateCertificate = this.ckbValidCertificate.Checked;
            _domainConnectionSettings.Port = DEFAULT_SSL_PORT; // always 636 for azure
            _domainConnectionSettings.IgnoreDomain = true; // always true for Azure
            _domainConnectionSettings.LdapConnectionType = LdapConnectionType.AzureADDS;
        }

        /// <summary>
        /// Shared by the LDAP "validate user" button and the Google "test connection" button. The
        /// resource text has its doubled backslashes turned into single ones before it is shown.
        /// Any failure, already prefixed by DoConnectionTest, is shown as an error box.
        /// </summary>
        private void btnValidateUser_Click(object sender, EventArgs e)
        {
            try
            {
                DoConnectionTest();
                MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("ConnectionTestSucess").Replace("\\\\", "\\"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Public so other code can run the same test; it returns normally on success and throws on
        /// any failure. Fields are copied and validated before the service call, so a format error
        /// in a box or a Validate failure is reported the same way as a refused connection.
        /// </summary>
        public void DoConnectionTest()
        {
            try
            {
                LoadFields();

                Cursor.Current = Cursors.WaitCursor;
                _domainConnectionSettings.Validate();

                var response = _ldapSyncCacheApiService.TestConnection(_domainConnectionSettings);
                if (response.IsFailure)
                {
                    // The service reports failure as a Result instead of throwing, so the failure
                    // is rethrown here to reach the single wrapping catch below.
                    throw response.Failure;
                }
            }
            catch (Exception ex)
            {
                // Every error, of any type, is rethrown as a plain Exception whose message is the
                // localized prefix followed by the original message; literal \n and \r sequences
                // in the resource become real line breaks.
                throw new Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("FaelAtRegisterCredentials").Replace(@"\n", "\n").Replace(@"\r", "\r") + ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves the screen into the settings whenever focus leaves this control, so another tab or
        /// the parent form sees current values. Only FormatException (an empty or non-numeric
        /// number box) is shown here; any other exception from the builders is not caught.
        /// </summary>
        private void DomainIntegrationAdd_Leave(object sender, EventArgs e)
        {
            try
            {
                LoadFields();
            }
            catch (FormatException ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clamps values above the port range: typing 70000 turns the text into 65535. Five digits
        /// always fit an int, so the conversion here doesn't overflow for typed digits.
        /// </summary>
        private void txtPort_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtPort.Text) && Convert.ToInt32(txtPort.Text) > 65535)
            {
                txtPort.Text = ((ushort)65535).ToString();
            }
        }

        /// <summary>
        /// Shared by the LDAP and Google timeout boxes. A value of 30 or less, for example 10, is
        /// raised to 30. Text that can't be converted (such as digits too many for an int) ends up
        /// as int.MaxValue.
        /// </summary>
        private void txtTimeout_Leave(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(txtTimeout.Text) <= TIMEOUT_MIN_VALUE)
                {
                    txtTimeout.Text = "30";
                }
            }
            catch (Exception)
            {
                txtTimeout.Text = int.MaxValue.ToString();
            }
        }

        /// <summary>
        /// Blocks every key except digits and control characters, so Backspace and clipboard
        /// shortcuts still work while letters are rejected.
        /// </summary>
        private void intOnly_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        /// <summary>
        /// Unboxes the selected dictionary entry; this requires an item to be selected, which
        /// LoadComboBoxes ensures by selecting index 0.
        /// </summary>
        private LdapConnectionType GetConnectionTypeSelected()
        {
            return ((KeyValuePair<LdapConnectionType, string>)cbxConnectionType.SelectedItem).Key;
        }

        /// <summary>
        /// Switching SSL resets the port to the usual default, 636 for SSL and 389 without,
        /// overwriting a custom port; certificate validation is enabled only together with SSL.
        /// </summary>
        private void ckbEnableSSL_CheckedChanged(object sender, EventArgs e)
        {
            txtPort.Text = (ckbEnableSSL.Checked ? "636" : "389");
            ckbValidCertificate.Enabled = ckbEnableSSL.Checked;
        }

        /// <summary>
        /// The LDAP version is written first so the search settings dialog sees the version
        /// currently chosen on screen. On OK each value is copied into the existing SearchSettings
        /// object instead of replacing it; Cancel leaves it unchanged.
        /// </summary>
        private void btnSearchSettings_Click(object sender, EventArgs e)
        {
            if(_domainConnectionSettings != null)
            {
                _domainConnectionSettings.LdapVersion = Convert.ToInt32(cbxLdapVersion.SelectedValue);
            }
            var form = new SearchSettingsForm(_domainConnectionSettings.SearchSettings);
            if (form.ShowDialog() == DialogResult.OK)
            {
                _domainConnectionSettings.SearchSettings.PageSize = form.UpdatedSearchSettings.PageSize;
                _domainConnectionSettings.SearchSettings.Timeout = form.UpdatedSearchSettings.Timeout;
                _domainConnectionSettings.SearchSettings.SizeLimit = form.UpdatedSearchSettings.SizeLimit;
                _domainConnectionSettings.SearchSettings.PageControlServerSide = form.UpdatedSearchSettings.PageControlServerSide;
                _domainConnectionSettings.SearchSettings.PageControlIsCritical = form.UpdatedSearchSettings.PageControlIsCritical;
                _domainConnectionSettings.SearchSettings.SearchOptionsControlIsCritical = form.UpdatedSearchSettings.SearchOptionsControlIsCritical;
                _domainConnectionSettings.SearchSettings.SearchOptionsControlServerSide = form.UpdatedSearchSettings.SearchOptionsControlServerSide;
            }
        }

        /// <summary>
        /// Keeps the settings' LDAP version in step as soon as the combo changes. The null check
        /// matters because LoadComboBoxes selects a version before the settings field is assigned.
        /// </summary>
        private void cbxLdapVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_domainConnectionSettings != null)
            {
                _domainConnectionSettings.LdapVersion = Convert.ToInt32(cbxLdapVersion.SelectedValue);
            }
        }

        /// <summary>
        /// Fetches the DNs available with the current screen values and switches the base DN entry
        /// from the text box to a drop-down filled with them. On any failure a message is shown and
        /// the return leaves the combo and text box as they were.
        /// </summary>
        private void btnFetchDNs_Click(object sender, EventArgs e)
        {
            List<string> fetchDnsResult = new List<string>();
            try
            {
                LoadFields();
               
                // Like TestConnection, failure comes back inside the Result and is rethrown to the
                // catch below.
                Result<Exception,List<string>> result = _ldapSyncCacheApiService.FetchDomainDNs(_domainConnectionSettings);
                if (result.IsFailure)
                {
                    throw result.Failure;
                }
                fetchDnsResult = result.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ResourceHelper.GetString("FetchDNsFailed")}: {ex.Message}", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //put dns on combobox
            if (string.IsNullOrWhiteSpace(cbxBaseDN.Text))
            {
                cbxBaseDN.Text = txtBaseDn.Text;
            }

            cbxBaseDN.Items.Clear();
            foreach (var dn in fetchDnsResult)
            {
                cbxBaseDN.Items.Add(dn);
            }

            // From here the builders and cbxBaseDN_Leave read the base DN from the combo, because
            // txtBaseDn is no longer visible.
            cbxBaseDN.Visible = true;
            txtBaseDn.Visible = false;
            cbxBaseDN.Focus();
            cbxBaseDN.DroppedDown = true;
        }

        /// <summary>
        /// Shared by the base DN text box, the base DN combo and the Google base DN box. When the
        /// base DN on screen differs from the one stored in the settings, the saved sync search
        /// bases are cleared. For example, changing DC=a,DC=com to DC=b,DC=com empties
        /// BasesOfSearch; leaving with the same text keeps them.
        /// </summary>
        private void cbxBaseDN_Leave(object sender, EventArgs e)
        {
            var baseOfSearch = txtBaseDn.Visible ? txtBaseDn.Text : cbxBaseDN.Text;

            if (_domainConnectionSettings != null && !string.Equals(_domainConnectionSettings.BaseDN, baseOfSearch))
            {
                _domainConnectionSettings.SyncSettings.BasesOfSearch.Clear();
            }
        }

        /// <summary>
        /// An empty port box falls back to 636 or 389 depending on the SSL checkbox.
        /// Convert.ToUInt16 throws for values above 65535, so for example 70000 becomes 65535, and
        /// 0 is raised to 1.
        /// </summary>
        private void txtPort_Leave(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtPort.Text))
                    txtPort.Text = ckbEnableSSL.Checked ? DEFAULT_SSL_PORT.ToString() : "389";

                if (Convert.ToUInt16(txtPort.Text) <= 0)
                    txtPort.Text = "1";
            }
            catch (Exception)
            {
                txtPort.Text = "65535";
            }
        }

        /// <summary>
        /// Both panels share the same location and size, so exactly one is made visible for each
        /// known type.
        /// </summary>
        private void cbxConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            LdapConnectionType selectedItem = GetConnectionTypeSelected();
            switch (selectedItem)
            {
                case tormeTro.Host.Domain.DomainConnectionSettingsModule.LdapConnectionType.LDAP:
                    pnlLdapSettings.Visible = true;
                    pnlGoogleCloudSettings.Visible = false;
                    // Re-enables the checkboxes that the Azure branch disables, so going from
                    // Azure back to LDAP makes them editable again.
                    ckbEnableSSL.Enabled = ckbIgnoreDomain.Enabled = true;

                    break;
                case tormeTro.Host.Domain.DomainConnectionSettingsModule.LdapConnectionType.GoogleCloudIdentity:
                    pnlLdapSettings.Visible = false;
                    pnlGoogleCloudSettings.Visible = true;
                    break;
                case tormeTro.Host.Domain.DomainConnectionSettingsModule.LdapConnectionType.AzureADDS:
                    pnlLdapSettings.Visible = true;
                    pnlGoogleCloudSettings.Visible = false;
                    // Azure is shown in the LDAP panel with SSL and full-DN logon forced on and
                    // locked; checking SSL also runs ckbEnableSSL_CheckedChanged, which sets port
                    // 636 and enables certificate validation.
                    ckbEnableSSL.Enabled = ckbIgnoreDomain.Enabled = false;
                    ckbEnableSSL.Checked = ckbIgnoreDomain.Checked = true;
                    txtPort.Text = DEFAULT_SSL_PORT.ToString();                        
                    break;
                default:
                    break;
            }
        }

        private async void btnGoogleCertificate_Click(object sender, EventArgs e)
        {
            // An installed certificate is removed only after the operator confirms, and only once
            // the new one is installed. Answering No leaves everything as it is.
            string previousThumbPrint = null;
            if (!string.IsNullOrWhiteSpace(_domainConnectionSettings.CertificateThumbPrint))
            {
                if (MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("ReplaceInstalledCertificate"), JalvaTec.Core.Globalization.ResourceHelper.GetString("Certificate"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    previousThumbPrint = _domainConnectionSettings.CertificateThumbPrint;
                else
                    return;
            }

            // Only a single zip file can be chosen; closing the dialog without OK changes nothing.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Multiselect = false,
                Filter = "Zip Files|*.zip"
            };


            try
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The Install call is awaited, so the UI stays responsive; a failed Result is
                    // rethrown to reach the generic catch below.
                    var result = await IoC.GetInstance().Get<ICertificateApiService>().Install(openFileDialog.FileName);
                    if (result.IsFailure)
                        throw result.Failure;

                    var certificate = IoC.GetInstance().Get<ICertificateService>().GetCertificate(result.Success);

                    // The previous certificate is removed only when it differs from the newly
                    // installed one, compared ignoring case, so reinstalling the same certificate
                    // doesn't delete it.
                    if (!string.IsNullOrWhiteSpace(previousThumbPrint) && !string.Equals(previousThumbPrint, certificate.Thumbprint, StringComparison.OrdinalIgnoreCase))
                        IoC.GetInstance().Get<ICertificateService>().RemoveCertificate(previousThumbPrint);

                    // The new thumbprint lives only in the in-memory settings until the caller
                    // saves them.
                    _domainConnectionSettings.CertificateThumbPrint = certificate.Thumbprint;

                    MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("SuccessOnInstallCertificate"), JalvaTec.Core.Globalization.ResourceHelper.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
           
                    lblGoogleCertificateInfo.Text = $"{JalvaTec.Core.Globalization.ResourceHelper.GetString("CertificationExpiration")}: {certificate.NotAfter:dd/MM/yyyy}";
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("FileNotFound") + ": " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(JalvaTec.Core.Globalization.ResourceHelper.GetString("FailToInstallCertificate") + ": " + ex.Message, JalvaTec.Core.Globalization.ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The Google SSL checkbox is disabled in the designer and set to checked on Load, so this
        /// mainly puts 636 into the Google port box at that point.
        /// </summary>
        private void ckbGoogleUseSSL_CheckedChanged(object sender, EventArgs e)
        {
            txtGooglePort.Text = (ckbGoogleUseSSL.Checked ? DEFAULT_SSL_PORT.ToString() : "389");
        }
    }
}
