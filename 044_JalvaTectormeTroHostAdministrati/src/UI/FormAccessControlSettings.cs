/*
 * Windows Forms dialog that loads the authentication options, builds the default-domain choice and
 * writes everything back when Apply or OK is pressed. Load reads the access control object, the
 * contingency settings, the cached default domain and three physical-identifier parameters from a
 * host unit of work, then sets the controls. Setting a control fires its change handler. The
 * handlers keep dependent controls enabled or cleared, copy contingency choices straight into the
 * contingency object, and switch Apply on. Apply validates the contingency choices, copies control
 * state into the access control object and settings, commits the parameters in one unit of work
 * and then saves the access control object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.AccessControlConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public class FormAccessControlSettings : Form
    {
        /// <summary>
        /// Taken from AdvancedSettings in Load, changed field by field in btnApply_Click and
        /// persisted through its own Save call after the parameters are committed.
        /// </summary>
        AccessControl _accessControl;
        
        //Local domain of tormeTro system, used to communication with authentication 
        const string LOCAL_DOMAIN_TORMETRO  = "tormeTro";
        
        /// <summary>
        /// Filled by RetrieveAll in LoadDefaultDomainList and RefreshDefaultDomainList;
        /// btnApply_Click searches it to map the combo text back to a domain. It stays null in the
        /// older authentication mode, where btnApply_Click never reads it.
        /// </summary>
        List<DomainConnectionSettings> _domainsConnectionSettings;
        readonly IDomainConnectionSettingsService _domainConnectionSettingsService;
        readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        /// <summary>
        /// Read once in the constructor. In Load it decides whether the combo lists domains or
        /// shows only the cached default. In Apply it decides whether the domain choice and the
        /// system-domain flag are saved.
        /// </summary>
        readonly bool _newAuthenticationEnabled;
        /// <summary>
        /// Holds the object from Settings.AuthenticationContingency; the contingency check box
        /// handlers write into it as the boxes change, and Apply assigns it back to the setting.
        /// </summary>
        private AuthenticationContingency _authenticationContingency;

        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private Button btnApply;
        private TabControl tcAccessControl;
        private TabPage tbGeneral;
        private Label lblThePhysicalIdentifiersMostlyConsist;
        private CheckBox chkAllowRegisterPhysical;
        private CheckBox chkPhysicalAccess;
        private RadioButton rbPinSecureRequired;
        private RadioButton rbOnlyPhysicalAccess;
        private CheckBox chkEnablePinCode;
        private CheckBox chkEnableUserPass;
        private Label lblProfAndDatacenter;
        private Label lblDetermineTheVersionOftormeTroServer;
        private PictureBox pictureBox3;
        private RadioButton rbPinAndPinSecure;
        private RadioButton rbOnlyPin;
        private Label label3;
        private Panel pnlPinCode;
        private Panel pnlPhysicalAccess;
        private RadioButton rbPinCode;
        private RadioButton rbUserPass;
        private Label lblWhenAuthenticationByUsername;
        private Label lblAllowedAuthSystemDomain;
        private CheckBox ckbAllowedAuthSystemDomain;
        private Label lblDefaultDomains;
        private ComboBox cmbDefaultDomains;
        private TabPage tabAuthenticationContingency;
        private CheckBox ckbUseContingency;
        private PictureBox pictureBox1;
        private Label lblContingencyTitle;
        private Label lblContingencyDescription;
        private Label lblContingencyInfo;
        private CheckBox ckbUseCard;
        private CheckBox ckbUsePin;
        private CheckBox ckbUseUserPass;
        private TabPage tabAdvanced;
        private NumericUpDown numPhysicalIdentifierCharacterValue;
        private CheckBox ckbFixPhysicalIdentifierSize;
        private Label lblAdcvancedDescription;
        private PictureBox pictureAdvanced;
        private Label lblCharacters;
        private RadioButton rbConvertToDec;
        private RadioButton rbConvertToHex;
        private CheckBox chkConvertPhysicalAccessEnable;

        public FormAccessControlSettings()
        {
            InitializeComponent();
            // Both services are resolved after InitializeComponent and used only from Load, the
            // domain handlers and Apply.
            _domainConnectionSettingsService = IoC.GetInstance().Get<IDomainConnectionSettingsService>();
            _hostUnitOfWorkFactory = IoC.GetInstance().Get<IHostUnitOfWorkFactory>();
            _newAuthenticationEnabled = (Business.Settings.NewAuthentication);
        }

        /// <summary>
        /// Fills the controls from stored settings in a fixed order. Setting a control value fires
        /// its handler, so each step relies on the objects and controls set before it.
        /// </summary>
        private void FormAccessControlSettings_Load(object sender, EventArgs e)
        {
            if (_newAuthenticationEnabled)
            {
                //Get list of Domains
                LoadDefaultDomainList();
            }
            else
            {
                // Older mode: the cached default domain becomes the single entry, selected and
                // locked, and the system-domain check box is disabled, because Apply saves neither
                // in this mode.
                cmbDefaultDomains.Items.Add(Cache.Business.Settings.DefaultDomain);
                cmbDefaultDomains.SelectedIndex = 0;
                cmbDefaultDomains.Enabled = false;
                lblDefaultDomains.Enabled = false;

                ckbAllowedAuthSystemDomain.Enabled = false;
                lblAllowedAuthSystemDomain.Enabled = false;
            }

            // Only the tab page is removed; its check boxes are still loaded below and Apply still
            // writes the contingency object back.
            if (!Convert.ToBoolean(Settings.UseAuthenticationContingency))
            {
                tcAccessControl.TabPages.Remove(tabAuthenticationContingency);
            }
            LoadResourceHelper();
            _accessControl = AdvancedSettings.AccessControlSettings.AccessControl;
            // A change in Checked fires the CheckedChanged handlers, which rerun the enabling
            // rules and switch Apply on; they read controls not yet loaded, so later assignments
            // re-evaluate them.
            chkEnableUserPass.Checked = _accessControl.EnableUserPass;
            
            // Must be assigned before the four check boxes below, because their handlers write
            // into this object and would fail on null.
            _authenticationContingency = Settings.AuthenticationContingency;
            ckbUseContingency.Checked = _authenticationContingency.EnableContingency;
            ckbUseUserPass.Checked = _authenticationContingency.UseUserPass;
            ckbUsePin.Checked = _authenticationContingency.UsePin;
            ckbUseCard.Checked = _authenticationContingency.UseCard;

            chkEnablePinCode.Checked = _accessControl.EnablePIN;
            AccessControl.AuthenticationPinCodeType pinType = _accessControl.PinCodeType;
            // A value matching no case leaves the designer default, rbOnlyPin, checked. The two
            // switches below do the same with rbOnlyPhysicalAccess and rbUserPass.
            switch (pinType)
            {
                case AccessControl.AuthenticationPinCodeType.OnlyPinCode:
                    rbOnlyPin.Checked = true;
                    break;
                case AccessControl.AuthenticationPinCodeType.PinCodeAndPinSecure:
                    rbPinAndPinSecure.Checked = true;
                    break;
            }

            chkPhysicalAccess.Checked = _accessControl.EnablePhysicalAccess;
            AccessControl.AuthenticationPhysicalAccessType physicalType = _accessControl.PhysicalAccessType;
            switch (physicalType)
            {
                case AccessControl.AuthenticationPhysicalAccessType.OnlyPhysicalAccess:
                    rbOnlyPhysicalAccess.Checked = true;
                    break;
                case AccessControl.AuthenticationPhysicalAccessType.PhysicalAccessAndPinSecure:
                    rbPinSecureRequired.Checked = true;
                    break;
            }

            // Set after chkPhysicalAccess so pnlPhysicalAccess is already enabled. The EnableApply
            // handler may then clear it again, for example when rbPinSecureRequired is checked.
            chkAllowRegisterPhysical.Checked = _accessControl.AllowAddPhysicalAccess;
            AccessControl.FisrtAuthenticationShow firstAuthentication = _accessControl.FisrtAuthentication;
            switch (firstAuthentication)
            {
                case AccessControl.FisrtAuthenticationShow.UserAndPass:
                    rbUserPass.Checked = true;
                    break;
                case AccessControl.FisrtAuthenticationShow.PinCode:
                    rbPinCode.Checked = true;
                    break;
            }

            // Runs after the domain list is built, so a change here fires
            // ckbAllowedAuthSystemDomain_CheckedChanged, which may add or remove the local entry
            // to match the stored flag.
            ckbAllowedAuthSystemDomain.Checked = Settings.AllowAuhtFromSystemDomain;

            //advanced parameters
            PhysicalIdentifierConverterType physicalIdentifierConverterType;

            // Used only for reads, so there is no Commit. Values come back as text: the size flag
            // is stored as bool text such as "True", which Convert.ToBoolean reads back. The size
            // must lie in the numeric box range of 1 to 255, or assigning Value throws.
            using (IHostUnitOfWork unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                ckbFixPhysicalIdentifierSize.Checked = Convert.ToBoolean(unitOfWork.Parameters.Retrieve(ParameterType.PhysicalIdentifierSetSizeEnabled).ParameterValue);
                numPhysicalIdentifierCharacterValue.Value = Convert.ToInt32(unitOfWork.Parameters.Retrieve(ParameterType.PhysicalIdentifierSetSizeValue).ParameterValue);
                physicalIdentifierConverterType = (PhysicalIdentifierConverterType)Convert.ToInt32(unitOfWork.Parameters.Retrieve(ParameterType.PhysicalIdentifierConverterType).ParameterValue);
            }

            numPhysicalIdentifierCharacterValue.Enabled = ckbFixPhysicalIdentifierSize.Checked;

            // Any stored type other than NotConvert checks the box; if that changes its state, the
            // handler checks rbConvertToHex, and the switch below then moves the choice to decimal
            // when decimal was stored. Enabled is set directly because no event fires when the box
            // stays unchecked.
            chkConvertPhysicalAccessEnable.Checked = !physicalIdentifierConverterType.Equals(PhysicalIdentifierConverterType.NotConvert);
            rbConvertToDec.Enabled = chkConvertPhysicalAccessEnable.Checked;
            rbConvertToHex.Enabled = chkConvertPhysicalAccessEnable.Checked;
            switch (physicalIdentifierConverterType)
            {
                case PhysicalIdentifierConverterType.ConvertToHexadecimal:
                    rbConvertToHex.Checked = true;
                    break;
                case PhysicalIdentifierConverterType.ConvertToDecimal:
                    rbConvertToDec.Checked = true;
                    break;
            }

            // The programmatic Checked changes above switched Apply on through their handlers, so
            // it is reset here and comes back only with user edits.
            btnApply.Enabled = false;
        }

        private void LoadResourceHelper()
        {
            // Appends to the designer title "tormeTro Host - ", so this must run only once per form
            // instance.
            Text += ResourceHelper.GetString("AccesControl");
            tbGeneral.Text = ResourceHelper.GetString("360General");
            lblDetermineTheVersionOftormeTroServer.Text = ResourceHelper.GetString("DetermineMethodsAuthentication");
            chkEnableUserPass.Text = ResourceHelper.GetString("EnableUserPass");
            lblProfAndDatacenter.Text = ResourceHelper.GetString("ProfAndDatacenter");
            chkEnablePinCode.Text = ResourceHelper.GetString("EnablePinCode");
            rbOnlyPin.Text = ResourceHelper.GetString("OnlyPin");
            rbPinAndPinSecure.Text = ResourceHelper.GetString("PinAndPinSecure");
            chkPhysicalAccess.Text = ResourceHelper.GetString("PhysicalAccess");
            lblThePhysicalIdentifiersMostlyConsist.Text = ResourceHelper.GetString("ThePhysicalIdentifiersMostlyConsist");
            rbOnlyPhysicalAccess.Text = ResourceHelper.GetString("OnlyPhysicalAccess");
            rbPinSecureRequired.Text = ResourceHelper.GetString("PinSecureRequired");
            chkAllowRegisterPhysical.Text = ResourceHelper.GetString("chkAllowRegisterPhysical");
            lblWhenAuthenticationByUsername.Text = ResourceHelper.GetString("WhenAuthenticationByUsername");
            rbUserPass.Text = ResourceHelper.GetString("UserPass");
            rbPinCode.Text = ResourceHelper.GetString("PinCode");
            btnOk.Text = ResourceHelper.GetString("OK");
            btnApply.Text = ResourceHelper.GetString("Apply");
            btnCancel.Text = ResourceHelper.GetString("Cancel");
            // The colon is added in code, so the resource string holds only the words.
            lblDefaultDomains.Text = string.Concat(ResourceHelper.GetString("DomainDefault"), ":");
            ckbAllowedAuthSystemDomain.Text = ResourceHelper.GetString("UseSystemDomains");
            lblAllowedAuthSystemDomain.Text = ResourceHelper.GetString("UsersAndPassword");
            
            //contingência de autenticação
            tabAuthenticationContingency.Text = ResourceHelper.GetString("AuthenticationContingency");
            lblContingencyTitle.Text = ResourceHelper.GetString("ContingencyTitle");
            lblContingencyDescription.Text = ResourceHelper.GetString("ContingencyDescription");
            lblContingencyInfo.Text = ResourceHelper.GetString("ContingencyInfo");
            ckbUseContingency.Text = ResourceHelper.GetString("UseContingency");
            ckbUseUserPass.Text = ResourceHelper.GetString("UserPass");
            ckbUsePin.Text = ResourceHelper.GetString("PinCode");
            ckbUseCard.Text = ResourceHelper.GetString("PhysicalIdentifiers");

            //Advanced
            tabAdvanced.Text = ResourceHelper.GetString("Advanced");
            lblAdcvancedDescription.Text = ResourceHelper.GetString("AuthenticationAdvancedConfigurationsDescription");
            ckbFixPhysicalIdentifierSize.Text = ResourceHelper.GetString("FixPhysicalIdentifiresCharactersNumber");
            lblCharacters.Text = ResourceHelper.GetString("Chars");
            chkConvertPhysicalAccessEnable.Text = ResourceHelper.GetString("AwaysConvertPhysicalIdentifier");
            rbConvertToHex.Text = ResourceHelper.GetString("ConvertToHexadecimal");
            rbConvertToDec.Text = ResourceHelper.GetString("ConvertToDecimal");
        }

        private void chkEnableUserPass_CheckedChanged(object sender, EventArgs e)
        {
            EnableChoseFirstAuthentication();
            VerifyEnableAddPhysicalAccess();
            btnApply.Enabled = true;
        }

        /// <summary>
        /// The choice of which method is asked first matters only when user/password and PIN are
        /// both allowed, so the label and both radio buttons are enabled just then; the current
        /// choice is still saved while they are disabled.
        /// </summary>
        private void EnableChoseFirstAuthentication()
        {
            var enableChoiceFirstAuthentication = chkEnableUserPass.Checked && chkEnablePinCode.Checked;

            lblWhenAuthenticationByUsername.Enabled = enableChoiceFirstAuthentication;
            rbUserPass.Enabled = enableChoiceFirstAuthentication;
            rbPinCode.Enabled = enableChoiceFirstAuthentication;
            btnApply.Enabled = true;
        }

        private void chkEnablePinCode_CheckedChanged(object sender, EventArgs e)
        {
            EnableChoseFirstAuthentication();
            pnlPinCode.Enabled = chkEnablePinCode.Checked;
            VerifyEnableAddPhysicalAccess();
            btnApply.Enabled = true;
        }

        private void chkPhysicalAccess_CheckedChanged(object sender, EventArgs e)
        {
            // The panel is enabled first because VerifyEnableAddPhysicalAccess reads
            // pnlPhysicalAccess.Enabled rather than the check box.
            pnlPhysicalAccess.Enabled = chkPhysicalAccess.Checked;
            VerifyEnableAddPhysicalAccess();
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Self-registration of a physical identifier is offered only when physical access is on
        /// and user/password or PIN is allowed, and never when the identifier requires the secure
        /// PIN. Example: user/password on, PIN off, physical on with rbPinSecureRequired; the first
        /// rule enables the box, then the second unchecks and disables it.
        /// </summary>
        private void VerifyEnableAddPhysicalAccess()
        {
            var canDisableAddAuthenticate = rbPinSecureRequired.Checked && chkPhysicalAccess.Checked;
            var enableAddPhysicalAccess = (chkEnableUserPass.Checked || chkEnablePinCode.Checked) && pnlPhysicalAccess.Enabled;
            chkAllowRegisterPhysical.Enabled = enableAddPhysicalAccess;
            label3.Enabled = enableAddPhysicalAccess;
            if (chkAllowRegisterPhysical.Checked && !enableAddPhysicalAccess)
            {
                // Unchecking fires EnableApply, which calls this method again; the recursion stops
                // because the box is already unchecked.
                chkAllowRegisterPhysical.Checked = false;
            }

            if (canDisableAddAuthenticate)
            {
                // Overrides the Enabled value set just above; each call recomputes Enabled from
                // scratch, so choosing rbOnlyPhysicalAccess later re-enables the box.
                chkAllowRegisterPhysical.Checked = chkAllowRegisterPhysical.Enabled = false;
            }
            btnApply.Enabled = true;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // On invalid contingency choices nothing is saved, and the return skips the final
                // line, so Apply stays enabled.
                if (!ValidateContingencyTypeFields())
                {
                    {
                        MessageBox.Show(ResourceHelper.GetString("InvalidContingencyFields"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                _accessControl.EnableUserPass = chkEnableUserPass.Checked;
                _accessControl.EnablePIN = chkEnablePinCode.Checked;
                // Each radio pair is read through one button only: when that button is not
                // checked, the other value is stored.
                if (rbOnlyPin.Checked)
                    _accessControl.PinCodeType = AccessControl.AuthenticationPinCodeType.OnlyPinCode;
                else
                    _accessControl.PinCodeType = AccessControl.AuthenticationPinCodeType.PinCodeAndPinSecure;

                _accessControl.EnablePhysicalAccess = chkPhysicalAccess.Checked;
                _accessControl.AllowAddPhysicalAccess = chkAllowRegisterPhysical.Checked;
                if (rbOnlyPhysicalAccess.Checked)
                    _accessControl.PhysicalAccessType = AccessControl.AuthenticationPhysicalAccessType.OnlyPhysicalAccess;
                else
                    _accessControl.PhysicalAccessType = AccessControl.AuthenticationPhysicalAccessType.PhysicalAccessAndPinSecure;

                if (rbUserPass.Checked)
                    _accessControl.FisrtAuthentication = AccessControl.FisrtAuthenticationShow.UserAndPass;
                else
                    _accessControl.FisrtAuthentication = AccessControl.FisrtAuthenticationShow.PinCode;
                
                // The check box handlers already edited the contingency object; this assignment
                // hands it back to the setting.
                Settings.AuthenticationContingency = _authenticationContingency;
                
                if (_newAuthenticationEnabled)
                {
                    Settings.AllowAuhtFromSystemDomain = ckbAllowedAuthSystemDomain.Checked;
                    string domainName = String.Empty;
                    // Exact, case-sensitive match on the shown name. The local entry has no
                    // connection settings, so picking it, or any name not found, falls back to
                    // LOCAL_DOMAIN_TORMETRO. With no selection, ToString throws and the catch below
                    // reports a save failure.
                    var selectedDomain = _domainsConnectionSettings.Find(domain => domain.DomainName == cmbDefaultDomains.SelectedItem.ToString());

                    if (selectedDomain != null)
                        domainName = selectedDomain.DomainName;
                    else
                        domainName = LOCAL_DOMAIN_TORMETRO;

                    Cache.Business.Settings.DefaultDomain = domainName;
                }

                // New parameter objects from the factory get text values: the flag as "True" or
                // "False", the size as a number such as "8", and the converter as the enum's
                // integer value. This matches how Load parses them.
                var parameter1 = ParameterFactory.GetParameter(ParameterType.PhysicalIdentifierSetSizeEnabled);
                parameter1.ParameterValue = ckbFixPhysicalIdentifierSize.Checked.ToString();
            
                var parameter2 = ParameterFactory.GetParameter(ParameterType.PhysicalIdentifierSetSizeValue);
                parameter2.ParameterValue = numPhysicalIdentifierCharacterValue.Value.ToString();

                var parameter3 = ParameterFactory.GetParameter(ParameterType.PhysicalIdentifierConverterType);
                parameter3.ParameterValue = Convert.ToInt32(GetPhysicalIdentifierConverterType()).ToString();

                // The three parameters share one unit of work and one Commit. _accessControl.Save
                // runs only after that commit, so if it throws, the parameters are already stored
                // and the catch reports the error.
                using (IHostUnitOfWork unitOfWork = _hostUnitOfWorkFactory.Create())
                {
                    unitOfWork.Parameters.Save(parameter1);
                    unitOfWork.Parameters.Save(parameter2);
                    unitOfWork.Parameters.Save(parameter3);
                    unitOfWork.Commit();
                }

                _accessControl.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailedToSaveSettingsInDatabase") + " " + ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after success and after a caught failure alike, so a failed save also leaves
            // Apply disabled.
            btnApply.Enabled = false;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Saves only when there are unsaved edits; Close runs whether that save succeeded,
            // failed or was refused by validation.
            if (btnApply.Enabled)
                btnApply_Click(null, null);

            Close();
        }

        /// <summary>
        /// Shared handler for the radio buttons and chkAllowRegisterPhysical. The rule is rerun
        /// because the physical access radio buttons change whether self-registration is allowed.
        /// </summary>
        private void EnableApply(object sender, EventArgs e)
        {
            VerifyEnableAddPhysicalAccess();
            btnApply.Enabled = true;
        }

        private void ckbAllowedAuthSystemDomain_CheckedChanged(object sender, EventArgs e)
        {
            // The local domain cannot lose its permission while it is the default: unchecking is
            // refused and the box is checked again, which re-enters this handler on the other
            // branch. Equals returns false when nothing is selected.
            if (!ckbAllowedAuthSystemDomain.Checked && LOCAL_DOMAIN_TORMETRO.Equals(cmbDefaultDomains.SelectedItem))
            {
                MessageBox.Show(ResourceHelper.GetString("FailedUnchecktormeTroDefaultDomain"), "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                ckbAllowedAuthSystemDomain.Checked = true;

            }
            else
            {
                RefreshDefaultDomainList();
                // If the localized placeholder entry in angle brackets is selected, the local
                // entry takes its place and the placeholder is removed.
                if (cmbDefaultDomains.SelectedItem != null && cmbDefaultDomains.SelectedItem.Equals("<" + ResourceHelper.GetString("SelectDomain") + ">"))
                {
                    cmbDefaultDomains.SelectedItem = LOCAL_DOMAIN_TORMETRO;
                    cmbDefaultDomains.Items.Remove("<" + ResourceHelper.GetString("SelectDomain") + ">");
                }
            }
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Unlike LoadDefaultDomainList, this does not clear the combo. It re-queries the domains,
        /// adds or removes only the local entry to match the check box, and appends integrated
        /// domains not yet listed; entries already present are kept.
        /// </summary>
        private void RefreshDefaultDomainList()
        {
            _domainsConnectionSettings = _domainConnectionSettingsService.RetrieveAll();

            if (cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO) && !ckbAllowedAuthSystemDomain.Checked)
            {
                cmbDefaultDomains.Items.Remove(LOCAL_DOMAIN_TORMETRO);
            }
            else if (!cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO) && ckbAllowedAuthSystemDomain.Checked)
            {
                cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);
            }

            if (_domainsConnectionSettings != null)
            {
                foreach (DomainConnectionSettings domainConnection in _domainsConnectionSettings)
                {
                    if (domainConnection.IntegratedAuthenticationEnabled &&
                        !cmbDefaultDomains.Items.Contains(domainConnection.DomainName))
                    {
                        cmbDefaultDomains.Items.Add(domainConnection.DomainName);
                    }
                }
            }
        }

        private void LoadDefaultDomainList()
        {
            // Rebuilds the combo from scratch. The local entry goes first only if the
            // system-domain box is already checked. With no domains at all, or no integrated
            // domain matching the stored default, SetLocalDomainAsDefault takes over.
            cmbDefaultDomains.Items.Clear();
            _domainsConnectionSettings = _domainConnectionSettingsService.RetrieveAll();

            if (_domainsConnectionSettings.Count > 0)
            {
                if (ckbAllowedAuthSystemDomain.Checked)
                    cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);

                foreach (DomainConnectionSettings domainConnection in _domainsConnectionSettings)
                {
                    if (domainConnection.IntegratedAuthenticationEnabled)
                    {
                        cmbDefaultDomains.Items.Add(domainConnection.DomainName);
                    }
                }

                string defaultDomainName = Cache.Business.Settings.DefaultDomain;
                // Case-insensitive, unlike the match in Apply; the combo then shows the stored
                // spelling of the domain. A cached "tormeTro" matches no connection setting and
                // goes to SetLocalDomainAsDefault.
                var domainSelected = _domainsConnectionSettings.Find(d => d.IntegratedAuthenticationEnabled && d.DomainName.Equals(defaultDomainName, StringComparison.InvariantCultureIgnoreCase));

                if (domainSelected != null)
                {
                    cmbDefaultDomains.SelectedItem = domainSelected.DomainName;
                }
                else
                {
                    SetLocalDomainAsDefault();
                }
            }
            else
            {
                SetLocalDomainAsDefault();
            }
        }

        private void SetLocalDomainAsDefault()
        {
            // Checking the box may fire ckbAllowedAuthSystemDomain_CheckedChanged, which refreshes
            // the list and adds the local entry; the Contains test keeps it from being added
            // twice.
            ckbAllowedAuthSystemDomain.Checked = true;
            if (!cmbDefaultDomains.Items.Contains(LOCAL_DOMAIN_TORMETRO))
            {
                cmbDefaultDomains.Items.Add(LOCAL_DOMAIN_TORMETRO);
            }

            cmbDefaultDomains.SelectedItem = LOCAL_DOMAIN_TORMETRO;
        }

        private void cmbDefaultDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            btnApply.Enabled = true;
        }

        /// <summary>
        /// The three contingency handlers copy their box into the contingency object at once, so
        /// the object follows the boxes as they change, including during Load.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
                
            _authenticationContingency.UseCard = ckbUseCard.Checked;
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;

            _authenticationContingency.UsePin = ckbUsePin.Checked;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;

            _authenticationContingency.UseUserPass = ckbUseUserPass.Checked;
        }

        /// <summary>
        /// Turning contingency off disables the three method boxes but keeps their checked state,
        /// and that state is still saved.
        /// </summary>
        private void ckbUseContingency_CheckedChanged(object sender, EventArgs e)
        {
            ckbUsePin.Enabled = ckbUseContingency.Checked;
            ckbUseUserPass.Enabled = ckbUseContingency.Checked;
            ckbUseCard.Enabled = ckbUseContingency.Checked;
            
            _authenticationContingency.EnableContingency = ckbUseContingency.Checked;
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Only an enabled contingency needs a method: on with none checked returns false, while
        /// off returns true whatever the boxes show.
        /// </summary>
        private bool ValidateContingencyTypeFields()
        {
            if (ckbUseContingency.Checked && !(ckbUseUserPass.Checked || ckbUsePin.Checked || ckbUseCard.Checked))
                return false;
            return true;
        }

        /// <summary>
        /// Apply saves the number even while this box is unchecked and the number is disabled.
        /// </summary>
        private void ckbFixPhysicalIdentifierSize_CheckedChanged(object sender, EventArgs e)
        {
            numPhysicalIdentifierCharacterValue.Enabled = ckbFixPhysicalIdentifierSize.Checked;
            btnApply.Enabled = true;
        }

        private void numPhysicalIdentifierCharacterValue_ValueChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        /// <summary>
        /// With conversion on and neither radio button checked, this returns hexadecimal, the same
        /// default the check box handler selects.
        /// </summary>
        private PhysicalIdentifierConverterType GetPhysicalIdentifierConverterType()
        {
            if (!chkConvertPhysicalAccessEnable.Checked) return PhysicalIdentifierConverterType.NotConvert;
            return rbConvertToDec.Checked ? PhysicalIdentifierConverterType.ConvertToDecimal : PhysicalIdentifierConverterType.ConvertToHexadecimal;
        }

        private void chkConvertPhysicalAccessEnable_CheckedChanged(object sender, EventArgs e)
        {
            rbConvertToDec.Enabled = chkConvertPhysicalAccessEnable.Checked;
            rbConvertToHex.Enabled = chkConvertPhysicalAccessEnable.Checked;
            // Turning conversion on starts from hexadecimal. Turning it off clears both radio
            // buttons, and GetPhysicalIdentifierConverterType then returns NotConvert from the
            // check box alone.
            if (chkConvertPhysicalAccessEnable.Checked)
            {
                rbConvertToHex.Checked = true;
            }
            else
            {
                rbConvertToHex.Checked = false;
                rbConvertToDec.Checked = false;
            }
            
            btnApply.Enabled = true;
        }

        private void rbConvertToHex_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void rbConvertToDec_CheckedChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        /// <summary>
        /// Releases the component container when present, then lets the base class dispose the form
        /// and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control and wires the event handlers. Its defaults matter:
        /// rbOnlyPin, rbOnlyPhysicalAccess and rbUserPass start checked as fallbacks for unmatched
        /// stored values, both option panels and the first-authentication controls start disabled,
        /// and the size box accepts 1 to 255.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAccessControlSettings));
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.btnApply = new Button();
            this.tcAccessControl = new TabControl();
            this.tbGeneral = new TabPage();
            this.cmbDefaultDomains = new ComboBox();
            this.lblDefaultDomains = new Label();
            this.lblAllowedAuthSystemDomain = new Label();
            this.ckbAllowedAuthSystemDomain = new CheckBox();
            this.rbPinCode = new RadioButton();
            this.rbUserPass = new RadioButton();
            this.lblWhenAuthenticationByUsername = new Label();
            this.pnlPhysicalAccess = new Panel();
            this.rbOnlyPhysicalAccess = new RadioButton();
            this.rbPinSecureRequired = new RadioButton();
            this.chkAllowRegisterPhysical = new CheckBox();
            this.label3 = new Label();
            this.pnlPinCode = new Panel();
            this.rbOnlyPin = new RadioButton();
            this.rbPinAndPinSecure = new RadioButton();
            this.lblThePhysicalIdentifiersMostlyConsist = new Label();
            this.chkPhysicalAccess = new CheckBox();
            this.chkEnablePinCode = new CheckBox();
            this.chkEnableUserPass = new CheckBox();
            this.lblProfAndDatacenter = new Label();
            this.lblDetermineTheVersionOftormeTroServer = new Label();
            this.pictureBox3 = new PictureBox();
            this.tabAuthenticationContingency = new TabPage();
            this.ckbUseCard = new CheckBox();
            this.ckbUsePin = new CheckBox();
            this.ckbUseUserPass = new CheckBox();
            this.lblContingencyInfo = new Label();
            this.lblContingencyDescription = new Label();
            this.ckbUseContingency = new CheckBox();
            this.pictureBox1 = new PictureBox();
            this.lblContingencyTitle = new Label();
            this.tabAdvanced = new TabPage();
            this.lblCharacters = new Label();
            this.numPhysicalIdentifierCharacterValue = new NumericUpDown();
            this.ckbFixPhysicalIdentifierSize = new CheckBox();
            this.lblAdcvancedDescription = new Label();
            this.pictureAdvanced = new PictureBox();
            this.chkConvertPhysicalAccessEnable = new CheckBox();
            this.rbConvertToHex = new RadioButton();
            this.rbConvertToDec = new RadioButton();
            this.tcAccessControl.SuspendLayout();
            this.tbGeneral.SuspendLayout();
            this.pnlPhysicalAccess.SuspendLayout();
            this.pnlPinCode.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabAuthenticationContingency.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            ((ISupportInitialize)(this.numPhysicalIdentifierCharacterValue)).BeginInit();
            ((ISupportInitialize)(this.pictureAdvanced)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(213, 570);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(292, 570);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(370, 570);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 23;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // tcAccessControl
            // 
            this.tcAccessControl.Controls.Add(this.tbGeneral);
            this.tcAccessControl.Controls.Add(this.tabAuthenticationContingency);
            this.tcAccessControl.Controls.Add(this.tabAdvanced);
            this.tcAccessControl.Location = new Point(6, 12);
            this.tcAccessControl.Name = "tcAccessControl";
            this.tcAccessControl.SelectedIndex = 0;
            this.tcAccessControl.Size = new Size(443, 552);
            this.tcAccessControl.TabIndex = 20;
            // 
            // tbGeneral
            // 
            this.tbGeneral.BackColor = SystemColors.Control;
            this.tbGeneral.Controls.Add(this.cmbDefaultDomains);
            this.tbGeneral.Controls.Add(this.lblDefaultDomains);
            this.tbGeneral.Controls.Add(this.lblAllowedAuthSystemDomain);
            this.tbGeneral.Controls.Add(this.ckbAllowedAuthSystemDomain);
            this.tbGeneral.Controls.Add(this.rbPinCode);
            this.tbGeneral.Controls.Add(this.rbUserPass);
            this.tbGeneral.Controls.Add(this.lblWhenAuthenticationByUsername);
            this.tbGeneral.Controls.Add(this.pnlPhysicalAccess);
            this.tbGeneral.Controls.Add(this.pnlPinCode);
            this.tbGeneral.Controls.Add(this.lblThePhysicalIdentifiersMostlyConsist);
            this.tbGeneral.Controls.Add(this.chkPhysicalAccess);
            this.tbGeneral.Controls.Add(this.chkEnablePinCode);
            this.tbGeneral.Controls.Add(this.chkEnableUserPass);
            this.tbGeneral.Controls.Add(this.lblProfAndDatacenter);
            this.tbGeneral.Controls.Add(this.lblDetermineTheVersionOftormeTroServer);
            this.tbGeneral.Controls.Add(this.pictureBox3);
            this.tbGeneral.Location = new Point(4, 22);
            this.tbGeneral.Name = "tbGeneral";
            this.tbGeneral.Padding = new Padding(3);
            this.tbGeneral.Size = new Size(435, 526);
            this.tbGeneral.TabIndex = 2;
            this.tbGeneral.Text = "Geral";
            // 
            // cmbDefaultDomains
            // 
            this.cmbDefaultDomains.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDefaultDomains.FormattingEnabled = true;
            this.cmbDefaultDomains.Location = new Point(111, 203);
            this.cmbDefaultDomains.Name = "cmbDefaultDomains";
            this.cmbDefaultDomains.Size = new Size(180, 21);
            this.cmbDefaultDomains.TabIndex = 46;
            this.cmbDefaultDomains.SelectedIndexChanged += new EventHandler(this.cmbDefaultDomains_SelectedIndexChanged);
            // 
            // lblDefaultDomains
            // 
            this.lblDefaultDomains.AutoSize = true;
            this.lblDefaultDomains.Location = new Point(19, 206);
            this.lblDefaultDomains.Name = "lblDefaultDomains";
            this.lblDefaultDomains.Size = new Size(86, 13);
            this.lblDefaultDomains.TabIndex = 45;
            this.lblDefaultDomains.Text = "Domínio padrão:";
            // 
            // lblAllowedAuthSystemDomain
            // 
            this.lblAllowedAuthSystemDomain.Location = new Point(38, 152);
            this.lblAllowedAuthSystemDomain.Name = "lblAllowedAuthSystemDomain";
            this.lblAllowedAuthSystemDomain.Size = new Size(335, 48);
            this.lblAllowedAuthSystemDomain.TabIndex = 44;
            this.lblAllowedAuthSystemDomain.Text = "Usuários e senhas cadastrados internamente (sistema) na interface tormeTro Server, permitindo assim clientes utilizarem estas credenciais para autenticação.";
            // 
            // ckbAllowedAuthSystemDomain
            // 
            this.ckbAllowedAuthSystemDomain.Location = new Point(22, 124);
            this.ckbAllowedAuthSystemDomain.Name = "ckbAllowedAuthSystemDomain";
            this.ckbAllowedAuthSystemDomain.Size = new Size(354, 32);
            this.ckbAllowedAuthSystemDomain.TabIndex = 43;
            this.ckbAllowedAuthSystemDomain.Text = "Utilizar domínio de sistema (tormeTro) para autenticação de usuários.";
            this.ckbAllowedAuthSystemDomain.UseVisualStyleBackColor = true;
            this.ckbAllowedAuthSystemDomain.CheckedChanged += new EventHandler(this.ckbAllowedAuthSystemDomain_CheckedChanged);
            // 
            // rbPinCode
            // 
            this.rbPinCode.AutoSize = true;
            this.rbPinCode.Enabled = false;
            this.rbPinCode.Location = new Point(198, 501);
            this.rbPinCode.Name = "rbPinCode";
            this.rbPinCode.Size = new Size(79, 17);
            this.rbPinCode.TabIndex = 25;
            this.rbPinCode.Text = "Código PIN";
            this.rbPinCode.UseVisualStyleBackColor = true;
            this.rbPinCode.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // rbUserPass
            // 
            this.rbUserPass.AutoSize = true;
            this.rbUserPass.Checked = true;
            this.rbUserPass.Enabled = false;
            this.rbUserPass.Location = new Point(45, 501);
            this.rbUserPass.Name = "rbUserPass";
            this.rbUserPass.Size = new Size(102, 17);
            this.rbUserPass.TabIndex = 24;
            this.rbUserPass.TabStop = true;
            this.rbUserPass.Text = "Usuário e senha";
            this.rbUserPass.UseVisualStyleBackColor = true;
            this.rbUserPass.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // lblWhenAuthenticationByUsername
            // 
            this.lblWhenAuthenticationByUsername.Enabled = false;
            this.lblWhenAuthenticationByUsername.Location = new Point(19, 468);
            this.lblWhenAuthenticationByUsername.Name = "lblWhenAuthenticationByUsername";
            this.lblWhenAuthenticationByUsername.Size = new Size(403, 30);
            this.lblWhenAuthenticationByUsername.TabIndex = 23;
            this.lblWhenAuthenticationByUsername.Text = "Quando autenticações por usuário e senha e por código PIN estiverem ambas habilitadas, defina qual autenticação será exigida primeiro:";
            // 
            // pnlPhysicalAccess
            // 
            this.pnlPhysicalAccess.Controls.Add(this.rbOnlyPhysicalAccess);
            this.pnlPhysicalAccess.Controls.Add(this.rbPinSecureRequired);
            this.pnlPhysicalAccess.Controls.Add(this.chkAllowRegisterPhysical);
            this.pnlPhysicalAccess.Controls.Add(this.label3);
            this.pnlPhysicalAccess.Enabled = false;
            this.pnlPhysicalAccess.Location = new Point(41, 369);
            this.pnlPhysicalAccess.Name = "pnlPhysicalAccess";
            this.pnlPhysicalAccess.Size = new Size(389, 91);
            this.pnlPhysicalAccess.TabIndex = 22;
            // 
            // rbOnlyPhysicalAccess
            // 
            this.rbOnlyPhysicalAccess.AutoSize = true;
            this.rbOnlyPhysicalAccess.Checked = true;
            this.rbOnlyPhysicalAccess.Location = new Point(3, 3);
            this.rbOnlyPhysicalAccess.Name = "rbOnlyPhysicalAccess";
            this.rbOnlyPhysicalAccess.Size = new Size(185, 17);
            this.rbOnlyPhysicalAccess.TabIndex = 11;
            this.rbOnlyPhysicalAccess.TabStop = true;
            this.rbOnlyPhysicalAccess.Text = "Exigir somente identificador físico.";
            this.rbOnlyPhysicalAccess.UseVisualStyleBackColor = true;
            this.rbOnlyPhysicalAccess.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // rbPinSecureRequired
            // 
            this.rbPinSecureRequired.AutoSize = true;
            this.rbPinSecureRequired.Location = new Point(3, 26);
            this.rbPinSecureRequired.Name = "rbPinSecureRequired";
            this.rbPinSecureRequired.Size = new Size(209, 17);
            this.rbPinSecureRequired.TabIndex = 12;
            this.rbPinSecureRequired.Text = "Exigir identificador físico e PIN Seguro.";
            this.rbPinSecureRequired.UseVisualStyleBackColor = true;
            this.rbPinSecureRequired.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // chkAllowRegisterPhysical
            // 
            this.chkAllowRegisterPhysical.AutoSize = true;
            this.chkAllowRegisterPhysical.Location = new Point(4, 49);
            this.chkAllowRegisterPhysical.Name = "chkAllowRegisterPhysical";
            this.chkAllowRegisterPhysical.Size = new Size(265, 17);
            this.chkAllowRegisterPhysical.TabIndex = 14;
            this.chkAllowRegisterPhysical.Text = "Permitir o usuário cadastrar seu identificador físico.";
            this.chkAllowRegisterPhysical.UseVisualStyleBackColor = true;
            this.chkAllowRegisterPhysical.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // label3
            // 
            this.label3.Location = new Point(7, 69);
            this.label3.Name = "label3";
            this.label3.Size = new Size(369, 11);
            this.label3.TabIndex = 19;
            // 
            // pnlPinCode
            // 
            this.pnlPinCode.Controls.Add(this.rbOnlyPin);
            this.pnlPinCode.Controls.Add(this.rbPinAndPinSecure);
            this.pnlPinCode.Enabled = false;
            this.pnlPinCode.Location = new Point(41, 258);
            this.pnlPinCode.Name = "pnlPinCode";
            this.pnlPinCode.Size = new Size(249, 50);
            this.pnlPinCode.TabIndex = 21;
            // 
            // rbOnlyPin
            // 
            this.rbOnlyPin.AutoSize = true;
            this.rbOnlyPin.Checked = true;
            this.rbOnlyPin.Location = new Point(3, 3);
            this.rbOnlyPin.Name = "rbOnlyPin";
            this.rbOnlyPin.Size = new Size(91, 17);
            this.rbOnlyPin.TabIndex = 0;
            this.rbOnlyPin.TabStop = true;
            this.rbOnlyPin.Text = "Somente PIN.";
            this.rbOnlyPin.UseVisualStyleBackColor = true;
            this.rbOnlyPin.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // rbPinAndPinSecure
            // 
            this.rbPinAndPinSecure.AutoSize = true;
            this.rbPinAndPinSecure.Location = new Point(3, 26);
            this.rbPinAndPinSecure.Name = "rbPinAndPinSecure";
            this.rbPinAndPinSecure.Size = new Size(139, 17);
            this.rbPinAndPinSecure.TabIndex = 1;
            this.rbPinAndPinSecure.Text = "Exigir PIN e PIN seguro.";
            this.rbPinAndPinSecure.UseVisualStyleBackColor = true;
            this.rbPinAndPinSecure.CheckedChanged += new EventHandler(this.EnableApply);
            // 
            // lblThePhysicalIdentifiersMostlyConsist
            // 
            this.lblThePhysicalIdentifiersMostlyConsist.Location = new Point(33, 339);
            this.lblThePhysicalIdentifiersMostlyConsist.Name = "lblThePhysicalIdentifiersMostlyConsist";
            this.lblThePhysicalIdentifiersMostlyConsist.Size = new Size(384, 30);
            this.lblThePhysicalIdentifiersMostlyConsist.TabIndex = 15;
            this.lblThePhysicalIdentifiersMostlyConsist.Text = "Os identificadores físicos, em sua maioria, são compostos de leitores de cartões RFID que são integrados as aplicações tormeTro.";
            // 
            // chkPhysicalAccess
            // 
            this.chkPhysicalAccess.AutoSize = true;
            this.chkPhysicalAccess.Location = new Point(22, 316);
            this.chkPhysicalAccess.Name = "chkPhysicalAccess";
            this.chkPhysicalAccess.Size = new Size(241, 17);
            this.chkPhysicalAccess.TabIndex = 13;
            this.chkPhysicalAccess.Text = "Permitir autenticação por indentificador físico.";
            this.chkPhysicalAccess.UseVisualStyleBackColor = true;
            this.chkPhysicalAccess.CheckedChanged += new EventHandler(this.chkPhysicalAccess_CheckedChanged);
            // 
            // chkEnablePinCode
            // 
            this.chkEnablePinCode.AutoSize = true;
            this.chkEnablePinCode.ForeColor = SystemColors.ControlText;
            this.chkEnablePinCode.Location = new Point(22, 237);
            this.chkEnablePinCode.Name = "chkEnablePinCode";
            this.chkEnablePinCode.Size = new Size(167, 17);
            this.chkEnablePinCode.TabIndex = 10;
            this.chkEnablePinCode.Text = "Permitir autenticação por PIN.";
            this.chkEnablePinCode.UseVisualStyleBackColor = true;
            this.chkEnablePinCode.CheckedChanged += new EventHandler(this.chkEnablePinCode_CheckedChanged);
            // 
            // chkEnableUserPass
            // 
            this.chkEnableUserPass.AutoSize = true;
            this.chkEnableUserPass.Location = new Point(22, 71);
            this.chkEnableUserPass.Name = "chkEnableUserPass";
            this.chkEnableUserPass.Size = new Size(224, 17);
            this.chkEnableUserPass.TabIndex = 9;
            this.chkEnableUserPass.Text = "Permitir autenticação por usuário e senha.";
            this.chkEnableUserPass.UseVisualStyleBackColor = true;
            this.chkEnableUserPass.CheckedChanged += new EventHandler(this.chkEnableUserPass_CheckedChanged);
            // 
            // lblProfAndDatacenter
            // 
            this.lblProfAndDatacenter.Location = new Point(38, 91);
            this.lblProfAndDatacenter.Name = "lblProfAndDatacenter";
            this.lblProfAndDatacenter.Size = new Size(384, 30);
            this.lblProfAndDatacenter.TabIndex = 7;
            this.lblProfAndDatacenter.Text = "Autentica usuários cadastrados em sistema ou domínios integrados. Configure quais domínios serão permitidos autenticar.";
            // 
            // lblDetermineTheVersionOftormeTroServer
            // 
            this.lblDetermineTheVersionOftormeTroServer.Location = new Point(60, 12);
            this.lblDetermineTheVersionOftormeTroServer.Name = "lblDetermineTheVersionOftormeTroServer";
            this.lblDetermineTheVersionOftormeTroServer.Size = new Size(374, 34);
            this.lblDetermineTheVersionOftormeTroServer.TabIndex = 4;
            this.lblDetermineTheVersionOftormeTroServer.Text = "Determine quais os métodos de autenticação serão exigidos nas aplicações do tormeTro.";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Properties.Resources.insert_hyperlink__1_;
            this.pictureBox3.Location = new Point(6, 12);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(48, 48);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 3;
            this.pictureBox3.TabStop = false;
            // 
            // tabAuthenticationContingency
            // 
            this.tabAuthenticationContingency.BackColor = SystemColors.Control;
            this.tabAuthenticationContingency.Controls.Add(this.ckbUseCard);
            this.tabAuthenticationContingency.Controls.Add(this.ckbUsePin);
            this.tabAuthenticationContingency.Controls.Add(this.ckbUseUserPass);
            this.tabAuthenticationContingency.Controls.Add(this.lblContingencyInfo);
            this.tabAuthenticationContingency.Controls.Add(this.lblContingencyDescription);
            this.tabAuthenticationContingency.Controls.Add(this.ckbUseContingency);
            this.tabAuthenticationContingency.Controls.Add(this.pictureBox1);
            this.tabAuthenticationContingency.Controls.Add(this.lblContingencyTitle);
            this.tabAuthenticationContingency.Location = new Point(4, 22);
            this.tabAuthenticationContingency.Name = "tabAuthenticationContingency";
            this.tabAuthenticationContingency.Padding = new Padding(3);
            this.tabAuthenticationContingency.Size = new Size(435, 526);
            this.tabAuthenticationContingency.TabIndex = 3;
            this.tabAuthenticationContingency.Text = "Contingência de autenticação";
            // 
            // ckbUseCard
            // 
            this.ckbUseCard.AutoSize = true;
            this.ckbUseCard.Enabled = false;
            this.ckbUseCard.Location = new Point(40, 174);
            this.ckbUseCard.Name = "ckbUseCard";
            this.ckbUseCard.Size = new Size(113, 17);
            this.ckbUseCard.TabIndex = 18;
            this.ckbUseCard.Text = "Identificador físico";
            this.ckbUseCard.UseVisualStyleBackColor = true;
            this.ckbUseCard.CheckedChanged += new EventHandler(this.checkBox4_CheckedChanged);
            // 
            // ckbUsePin
            // 
            this.ckbUsePin.AutoSize = true;
            this.ckbUsePin.Enabled = false;
            this.ckbUsePin.Location = new Point(40, 141);
            this.ckbUsePin.Name = "ckbUsePin";
            this.ckbUsePin.Size = new Size(44, 17);
            this.ckbUsePin.TabIndex = 17;
            this.ckbUsePin.Text = "PIN";
            this.ckbUsePin.UseVisualStyleBackColor = true;
            this.ckbUsePin.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
            // 
            // ckbUseUserPass
            // 
            this.ckbUseUserPass.AutoSize = true;
            this.ckbUseUserPass.Enabled = false;
            this.ckbUseUserPass.Location = new Point(40, 109);
            this.ckbUseUserPass.Name = "ckbUseUserPass";
            this.ckbUseUserPass.Size = new Size(103, 17);
            this.ckbUseUserPass.TabIndex = 16;
            this.ckbUseUserPass.Text = "Usuario e senha";
            this.ckbUseUserPass.UseVisualStyleBackColor = true;
            this.ckbUseUserPass.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            // 
            // lblContingencyInfo
            // 
            this.lblContingencyInfo.AutoSize = true;
            this.lblContingencyInfo.Location = new Point(19, 497);
            this.lblContingencyInfo.Name = "lblContingencyInfo";
            this.lblContingencyInfo.Size = new Size(271, 13);
            this.lblContingencyInfo.TabIndex = 15;
            this.lblContingencyInfo.Text = "* Consulte a lista de fabricantes compatíveis no manual.";
            // 
            // lblContingencyDescription
            // 
            this.lblContingencyDescription.Location = new Point(19, 220);
            this.lblContingencyDescription.Name = "lblContingencyDescription";
            this.lblContingencyDescription.Size = new Size(388, 81);
            this.lblContingencyDescription.TabIndex = 14;
            this.lblContingencyDescription.Text = resources.GetString("lblContingencyDescription.Text");
            // 
            // ckbUseContingency
            // 
            this.ckbUseContingency.AutoSize = true;
            this.ckbUseContingency.Location = new Point(22, 71);
            this.ckbUseContingency.Name = "ckbUseContingency";
            this.ckbUseContingency.Size = new Size(201, 17);
            this.ckbUseContingency.TabIndex = 10;
            this.ckbUseContingency.Text = "Utilizar contingência de autenticação";
            this.ckbUseContingency.UseVisualStyleBackColor = true;
            this.ckbUseContingency.CheckedChanged += new EventHandler(this.ckbUseContingency_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = Properties.Resources.credenciais_http;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new Point(6, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(48, 48);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // lblContingencyTitle
            // 
            this.lblContingencyTitle.Location = new Point(60, 12);
            this.lblContingencyTitle.Name = "lblContingencyTitle";
            this.lblContingencyTitle.Size = new Size(374, 34);
            this.lblContingencyTitle.TabIndex = 5;
            this.lblContingencyTitle.Text = "Determine quais os métodos de autenticação serão utilizados para contingência nas aplicações do tormeTro.";
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.BackColor = SystemColors.Control;
            this.tabAdvanced.Controls.Add(this.rbConvertToDec);
            this.tabAdvanced.Controls.Add(this.rbConvertToHex);
            this.tabAdvanced.Controls.Add(this.chkConvertPhysicalAccessEnable);
            this.tabAdvanced.Controls.Add(this.lblCharacters);
            this.tabAdvanced.Controls.Add(this.numPhysicalIdentifierCharacterValue);
            this.tabAdvanced.Controls.Add(this.ckbFixPhysicalIdentifierSize);
            this.tabAdvanced.Controls.Add(this.lblAdcvancedDescription);
            this.tabAdvanced.Controls.Add(this.pictureAdvanced);
            this.tabAdvanced.Location = new Point(4, 22);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Padding = new Padding(3);
            this.tabAdvanced.Size = new Size(435, 526);
            this.tabAdvanced.TabIndex = 4;
            this.tabAdvanced.Text = "Avançado";
            // 
            // lblCharacters
            // 
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.Location = new Point(87, 104);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new Size(60, 13);
            this.lblCharacters.TabIndex = 4;
            this.lblCharacters.Text = "caracteres.";
            // 
            // numPhysicalIdentifierCharacterValue
            // 
            this.numPhysicalIdentifierCharacterValue.Location = new Point(34, 102);
            this.numPhysicalIdentifierCharacterValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numPhysicalIdentifierCharacterValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPhysicalIdentifierCharacterValue.Name = "numPhysicalIdentifierCharacterValue";
            this.numPhysicalIdentifierCharacterValue.RightToLeft = RightToLeft.No;
            this.numPhysicalIdentifierCharacterValue.Size = new Size(47, 20);
            this.numPhysicalIdentifierCharacterValue.TabIndex = 3;
            this.numPhysicalIdentifierCharacterValue.TextAlign = HorizontalAlignment.Right;
            this.numPhysicalIdentifierCharacterValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numPhysicalIdentifierCharacterValue.ValueChanged += new EventHandler(this.numPhysicalIdentifierCharacterValue_ValueChanged);
            // 
            // ckbFixPhysicalIdentifierSize
            // 
            this.ckbFixPhysicalIdentifierSize.AutoSize = true;
            this.ckbFixPhysicalIdentifierSize.Location = new Point(18, 79);
            this.ckbFixPhysicalIdentifierSize.Name = "ckbFixPhysicalIdentifierSize";
            this.ckbFixPhysicalIdentifierSize.Size = new Size(390, 17);
            this.ckbFixPhysicalIdentifierSize.TabIndex = 2;
            this.ckbFixPhysicalIdentifierSize.Text = "Fixar quantidade de caracteres esperados na leitura de identificadores físicos";
            this.ckbFixPhysicalIdentifierSize.UseVisualStyleBackColor = true;
            this.ckbFixPhysicalIdentifierSize.CheckedChanged += new EventHandler(this.ckbFixPhysicalIdentifierSize_CheckedChanged);
            // 
            // lblAdcvancedDescription
            // 
            this.lblAdcvancedDescription.Location = new Point(60, 12);
            this.lblAdcvancedDescription.Name = "lblAdcvancedDescription";
            this.lblAdcvancedDescription.Size = new Size(369, 48);
            this.lblAdcvancedDescription.TabIndex = 1;
            this.lblAdcvancedDescription.Text = "Defina as configurações avançadas dos métodos de autenticação tormeTro para melhor adequar-se ao seu ambiente.";
            this.lblAdcvancedDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureAdvanced
            // 
            this.pictureAdvanced.Image = Properties.Resources.identificadores;
            this.pictureAdvanced.Location = new Point(6, 12);
            this.pictureAdvanced.Name = "pictureAdvanced";
            this.pictureAdvanced.Size = new Size(48, 48);
            this.pictureAdvanced.TabIndex = 0;
            this.pictureAdvanced.TabStop = false;
            // 
            // chkConvertPhysicalAccessEnable
            // 
            this.chkConvertPhysicalAccessEnable.AutoSize = true;
            this.chkConvertPhysicalAccessEnable.Location = new Point(18, 143);
            this.chkConvertPhysicalAccessEnable.Name = "chkConvertPhysicalAccessEnable";
            this.chkConvertPhysicalAccessEnable.Size = new Size(223, 17);
            this.chkConvertPhysicalAccessEnable.TabIndex = 5;
            this.chkConvertPhysicalAccessEnable.Text = "Converter leitura de identificadores físicos";
            this.chkConvertPhysicalAccessEnable.UseVisualStyleBackColor = true;
            this.chkConvertPhysicalAccessEnable.CheckedChanged += new EventHandler(this.chkConvertPhysicalAccessEnable_CheckedChanged);
            // 
            // rbConvertToHex
            // 
            this.rbConvertToHex.AutoSize = true;
            this.rbConvertToHex.Location = new Point(34, 166);
            this.rbConvertToHex.Name = "rbConvertToHex";
            this.rbConvertToHex.Size = new Size(157, 17);
            this.rbConvertToHex.TabIndex = 6;
            this.rbConvertToHex.TabStop = true;
            this.rbConvertToHex.Text = "Converter para hexadecimal";
            this.rbConvertToHex.UseVisualStyleBackColor = true;
            this.rbConvertToHex.CheckedChanged += new EventHandler(this.rbConvertToHex_CheckedChanged);
            // 
            // rbConvertToDec
            // 
            this.rbConvertToDec.AutoSize = true;
            this.rbConvertToDec.Location = new Point(34, 189);
            this.rbConvertToDec.Name = "rbConvertToDec";
            this.rbConvertToDec.Size = new Size(134, 17);
            this.rbConvertToDec.TabIndex = 7;
            this.rbConvertToDec.TabStop = true;
            this.rbConvertToDec.Text = "Converter para decimal";
            this.rbConvertToDec.UseVisualStyleBackColor = true;
            this.rbConvertToDec.CheckedChanged += new EventHandler(this.rbConvertToDec_CheckedChanged);
            // 
            // FormAccessControlSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(453, 605);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tcAccessControl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormAccessControlSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.Load += new EventHandler(this.FormAccessControlSettings_Load);
            this.tcAccessControl.ResumeLayout(false);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.pnlPhysicalAccess.ResumeLayout(false);
            this.pnlPhysicalAccess.PerformLayout();
            this.pnlPinCode.ResumeLayout(false);
            this.pnlPinCode.PerformLayout();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabAuthenticationContingency.ResumeLayout(false);
            this.tabAuthenticationContingency.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            ((ISupportInitialize)(this.numPhysicalIdentifierCharacterValue)).EndInit();
            ((ISupportInitialize)(this.pictureAdvanced)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
