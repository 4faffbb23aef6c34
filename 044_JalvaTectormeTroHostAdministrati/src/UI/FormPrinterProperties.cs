/*
 * Shows one printer device's stored properties across three tabs and lets the user change its
 * name, SNMP entry and HTTP credential, then persist them. The Load handler fills the SNMP,
 * privacy, authentication and HTTP combo boxes before LoadProperties selects values in them, then
 * localizes the captions. Edits enable the Apply button; Apply copies the control values onto the
 * shared printer object and saves it, and OK runs Apply first when changes are pending. The
 * location, contact and device-name buttons are separate: each writes its value to the device over
 * SNMP and saves the printer at once, without going through Apply.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Administration.Properties;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public partial class FormPrinterProperties : System.Windows.Forms.Form
    {

        #region Variaveis de Escopo

        /// <summary>
        /// The device being edited; every handler reads and writes this one object, and Save
        /// persists it.
        /// </summary>
        private readonly PrinterDevice _printer;
        /// <summary>
        /// Built once in the constructor and passed only to the device-name write in
        /// btnEditMibPrinterDeviceName_Click; the location and contact writes pass null instead.
        /// </summary>
        private PrinterCustomFeatures _printerCustomFeatures;
        /// <summary>
        /// When true, the Load handler disables the three tabs, but OK, Cancel and Apply sit
        /// outside the tab control and stay enabled.
        /// </summary>
        private bool _disableEdit;

        #endregion


        #region Construtor

        public FormPrinterProperties(PrinterDevice pd, bool disableEdit)
        {
            _printer = pd;

            InitializeComponent();

            // The alternative-OID flag is copied from the global advanced settings here, so a
            // change to that setting after the form opens is not picked up.
            _printerCustomFeatures = new PrinterCustomFeatures
                                     {
                                         IsRicohAlternativeOid = AdvancedSettings.MonitorationSettings.UseRicohAlternativeOid
                                     };

            _disableEdit = disableEdit;
        }

        #endregion


        #region Carregamento


        /// <summary>
        /// Copies the printer's values into the controls. Several assignments here raise change
        /// events that enable Apply, which is why Apply is disabled again as the last step.
        /// </summary>
        private void LoadProperties()
        {
            ckColor.Checked = _printer.IsColor;
            ckDuplex.Checked = _printer.IsDuplex;
            ckFax.Checked = _printer.IsFax;
            ckScan.Checked = _printer.IsScan;

            txtManufacturer.Text = _printer.Manufacturer;
            txtModel.Text = _printer.Model;

            // The name box shows the device-reported name or the locally assigned one, depending
            // on which source the printer uses.
            if (_printer.IsUseMibPrinterDeviceName)
            {
                txtPrinterName.Text = _printer.MibPrinterDeviceName;
            }
            else
            {
                txtPrinterName.Text = _printer.PrinterDeviceNamed;
            }
            
            txtAddressName.Text = _printer.AddressName;
            txtMacAddress.Text = _printer.MacAddress;
            txtSerialNumber.Text = _printer.SerialNumber;
            txtContacName.Text = _printer.Contact;
            txtLocation.Text = _printer.Location;
            chkCopy.Checked = _printer.IsCopier;
            // Setting Checked can raise CheckedChanged, which rewrites the name box and enables
            // Apply.
            ckbIsUseMibPrinterDeviceName.Checked = _printer.IsUseMibPrinterDeviceName;
            btnEditMibPrinterDeviceName.Enabled = _printer.IsUseMibPrinterDeviceName;
            txtPrinterName.Enabled = !_printer.IsUseMibPrinterDeviceName;

            // The combo finds the item by equality, so this selects only when the printer's entry
            // is among those loaded by LoadSnmpEntries. A successful change raises
            // SelectedIndexChanged, which also calls LoadSnmpProperties.
            cmbSnmpEntries.SelectedItem = _printer.SnmpEntry;

            // A printer without a credential gets index 0, the "<None>" placeholder added by
            // LoadHttpCredentials.
            if (_printer.HttpCredential != null)
            {
                cmbHttp.SelectedItem = _printer.HttpCredential;
                txtHttpUser.Text = _printer.HttpCredential.UserName;
            }
            else
            {
                cmbHttp.SelectedIndex = 0;
            }
            LoadSnmpProperties();

            // Cancels the Apply enabling caused by the selection and text events fired above, so a
            // freshly opened form has no pending changes.
            btnApply.Enabled = false;
        }

        /// <summary>
        /// Clearing the items also clears the selection, so callers must select an entry again
        /// afterwards.
        /// </summary>
        private void LoadSnmpEntries()
        {
            cmbSnmpEntries.Items.Clear();

            SnmpEntry.GetAllEntries().ForEach(x => cmbSnmpEntries.Items.Add(x));
        }

        /// <summary>
        /// Resets the SNMP details group, then fills it from the selected entry. An entry must be
        /// selected, because its Version is read without a null check.
        /// </summary>
        private void LoadSnmpProperties()
        {
            rbSnmpV1eV2.Checked = false;
            rbSnmpV3.Checked = false;

            txtWriteCommunity.Enabled = false;
            txtReadCommunity.Enabled = false;
            txtSnmpUser.Enabled = false;
            txtReadCommunity.Text = string.Empty;
            txtWriteCommunity.Text = string.Empty;
            txtSnmpUser.Text = string.Empty;

            cmbPrivacy.Enabled = false;
            cmbAuthentication.Enabled = false;

            var entry = (SnmpEntry)cmbSnmpEntries.SelectedItem;

            // Version 3 entries show a user, privacy and authentication; every other version is
            // treated as 1/2 and shows the two community strings.
            if (entry.Version == SnmpVersion.Version3)
            {
                // Refills both lists so that the SelectedItem assignments below can match the
                // entry's stored values.
                LoadPrivacy();
                LoadAutehntication();

                rbSnmpV3.Checked = true;

                cmbPrivacy.Enabled = true;
                cmbAuthentication.Enabled = true;

                txtSnmpUser.Enabled = false;
                txtSnmpUser.Text = entry.UserReadV3;

                cmbAuthentication.SelectedItem = entry.AuthenticationHashV3;
                cmbPrivacy.SelectedItem = entry.AuthenticationLevelV3;

                // The combos end disabled either way; the group only displays the entry, and the
                // selection made above stays visible.
                cmbAuthentication.Enabled = false;
                cmbPrivacy.Enabled = false;
            }
            else
            {
                rbSnmpV1eV2.Checked = true;

                txtReadCommunity.Text = entry.CommunityRead;
                txtWriteCommunity.Text = entry.CommunityWrite;
            }
        }

        /// <summary>
        /// The order matters: every combo must be filled before LoadProperties selects items in it.
        /// Captions are localized last.
        /// </summary>
        private void FormPrinterProperties_Load(object sender, EventArgs e)
        {
            LoadSnmpEntries();
            LoadPrivacy();
            LoadAutehntication();
            LoadHttpCredentials();
            LoadProperties();
            LoadResourcesHelper();

            // Disables whole tabs for read-only use; the child controls keep their own Enabled
            // values.
            TabProperties.Enabled = !_disableEdit;
            tabPage3.Enabled = !_disableEdit;
            TabSNMP.Enabled = !_disableEdit;
        }

        /// <summary>
        /// Replaces the designer captions with localized strings looked up by key.
        /// </summary>
        private void LoadResourcesHelper()
        {
            TabProperties.Text = ResourceHelper.GetString("Properties");
            lblInfoProperties.Text = ResourceHelper.GetString("IsPossibleSeeTheInformations");
            lblManufacture.Text = ResourceHelper.GetString("Manufacturer") + ":";
            lblModel.Text = ResourceHelper.GetString("Model") + ":";
            lblPrinterName.Text = ResourceHelper.GetString("PrinterName") + ":";
            lblAddressName.Text = ResourceHelper.GetString("NetworkAdd") + ":";
            lblPhysicsAddress.Text = ResourceHelper.GetString("PhysicalAddress") + ":";
            lblSerialNumber.Text = ResourceHelper.GetString("SerialNumber") + ":";
            lblLocation.Text = ResourceHelper.GetString("Location") + ":";
            ckDuplex.Text = ResourceHelper.GetString("Duplex");
            ckFax.Text = ResourceHelper.GetString("Fax");
            chkCopy.Text = ResourceHelper.GetString("Copy");
            ckScan.Text = ResourceHelper.GetString("Scan");
            ckColor.Text = ResourceHelper.GetString("Colored");
            lblContactName.Text = ResourceHelper.GetString("GPVContactName") + ":";
            ckbIsUseMibPrinterDeviceName.Text = ResourceHelper.GetString("GetNameFromPrinterDeviceMib");

            lblInfoSNMP.Text = ResourceHelper.GetString("DetermineWhichInputSNMP");
            lblSnmpSelected.Text = ResourceHelper.GetString("SnmpEntrySelected");
            lblReadCommunity.Text = ResourceHelper.GetString("ReadCommunitySnmp");
            lblWriteCommunity.Text = ResourceHelper.GetString("WriteCommunitySnmp");
            rbSnmpV3.Text = ResourceHelper.GetString("Version3");
            lblUser.Text = ResourceHelper.GetString("User") + ":";
            lblEncryption.Text = ResourceHelper.GetString("Encryption") + ":";
            lblAuth.Text = ResourceHelper.GetString("AuthenticationAlgorithm") + ":";
            lklAddNewSmnp.Text = ResourceHelper.GetString("AddNewSNMPentry");
            rbSnmpV1eV2.Text = ResourceHelper.GetString("SNMPversion12");
            // rbSnmpV3.Text is set twice in this method, and this later assignment is the one that
            // remains.
            rbSnmpV3.Text = ResourceHelper.GetString("SNMPVersion3");

            lblHttpCredentialsSelected.Text = ResourceHelper.GetString("HttpCredentialsSelected");
            tabPage3.Text = ResourceHelper.GetString("HttpCredential");
            lblInfoHttp.Text = ResourceHelper.GetString("DetermineIfTheApplicationUsesHTTP");
            groupBoxDetails.Text = groupBoxDetails1.Text = ResourceHelper.GetString("Details");
            lblUser1.Text = ResourceHelper.GetString("User") + ":";
            lklblAddANewHttp.Text = ResourceHelper.GetString("AddANewHttpCredential");

            btnOK.Text = ResourceHelper.GetString("OK");
            btnApply.Text = ResourceHelper.GetString("Apply");
            btnCancel.Text = ResourceHelper.GetString("Cancel");

            // Appends to the designer title "tormeTro Host - ", so calling this method more than
            // once would append the text again.
            Text += ResourceHelper.GetString("PrintersProperties2");
        }

        /// <summary>
        /// A fixed list of privacy protocols; LoadSnmpProperties selects from it by the entry's
        /// stored value.
        /// </summary>
        private void LoadPrivacy()
        {
            cmbPrivacy.Items.Clear();
            cmbPrivacy.Items.Add(PrivacyProtocols.None);
            cmbPrivacy.Items.Add(PrivacyProtocols.DES);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES128);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES192);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES256);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES256C);
        }

        /// <summary>
        /// A fixed list of authentication digests, matched by LoadSnmpProperties against the
        /// entry's hash setting.
        /// </summary>
        private void LoadAutehntication()
        {
            cmbAuthentication.Items.Clear();
            cmbAuthentication.Items.Add(AuthenticationDigests.None);
            cmbAuthentication.Items.Add(AuthenticationDigests.MD5);
            cmbAuthentication.Items.Add(AuthenticationDigests.SHA1);
        }

        /// <summary>
        /// Index 0 is always the localized "&lt;None&gt;" string. Apply and
        /// cmbHttp_SelectedIndexChanged treat index 0 as "no credential" and cast any other item to
        /// HttpCredential.
        /// </summary>
        private void LoadHttpCredentials()
        {
            var entries = HttpCredential.GetAllHttpCredential();

            cmbHttp.Items.Clear();
            cmbHttp.Items.Add("<" + ResourceHelper.GetString("None") + ">");

            foreach (var c in entries)
            {
                cmbHttp.Items.Add(c);
            }
        }

        #endregion

        /// <summary>
        /// Opens the add-SNMP dialog; on any result other than Cancel it reloads the list and
        /// selects the last entry returned by GetAllEntries.
        /// </summary>
        private void linkLabel1_Click(object sender, EventArgs e)
        {
            FormAddSnmpEntries f = new FormAddSnmpEntries();
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            LoadSnmpEntries();

            if (SnmpEntry.GetAllEntries() != null && SnmpEntry.GetAllEntries().Count > 0)
            {
                // Selecting the entry raises SelectedIndexChanged, which refreshes the details
                // group and enables Apply.
                cmbSnmpEntries.SelectedItem = SnmpEntry.GetAllEntries().Last();
            }
            
        }

        /// <summary>
        /// Mirrors linkLabel1_Click for HTTP credentials: after a non-Cancel result it reloads the
        /// list, which resets the selection, and then selects the last stored credential.
        /// </summary>
        private void linkLabel2_Click(object sender, EventArgs e)
        {
            FormAddNewHttp f = new FormAddNewHttp();
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            LoadHttpCredentials();
            if (HttpCredential.GetAllHttpCredential().Count > 0)
            {
                cmbHttp.SelectedItem = HttpCredential.GetAllHttpCredential().Last();
            }
        }

        /// <summary>
        /// Handles OK: when changes are pending it runs the Apply logic first, then closes.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (btnApply.Enabled)
            {
                this.button6_Click(null, null);
            }

            // Close runs whether or not the Apply call above returned early or showed an error.
            this.Close();
        }

        /// <summary>
        /// Closing on Cancel comes from the DialogResult.Cancel that the designer sets on the
        /// button.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles Apply: copies the edited values onto _printer and saves it. Apply is disabled
        /// again only after Save returns without an exception.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                // In device-name mode only the in-memory device name is updated here; writing it
                // to the device is done by btnEditMibPrinterDeviceName_Click.
                if (ckbIsUseMibPrinterDeviceName.Checked)
                {
                    _printer.MibPrinterDeviceName = txtPrinterName.Text;
                }
                else
                {
                    // An empty name skips the duplicate check. Example: with the name "Lab1"
                    // already used by the device with Id 7 while editing Id 3, the warning is
                    // shown and nothing is saved.
                    if (!string.IsNullOrEmpty(txtPrinterName.Text))
                    {
                        PrinterDevice dup = PrinterDevice.GetPrinterDeviceByPrinterName(txtPrinterName.Text);
                        if (dup != null && dup.Id != _printer.Id)
                        {
                            MessageBox.Show(ResourceHelper.GetString("ItIsNotPossibleToRegisterTwoDevices"),
                                ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    // UpdatePrinterDeviceNamed runs before Save, so the name update is already
                    // issued even if a later step throws.
                    _printer.PrinterDeviceNamed = txtPrinterName.Text;
                    _printer.UpdatePrinterDeviceNamed();
                }

                _printer.SnmpEntry = (SnmpEntry)cmbSnmpEntries.SelectedItem;
                
                _printer.IsUseMibPrinterDeviceName = ckbIsUseMibPrinterDeviceName.Checked;

                // Index 0 is the "<None>" placeholder, which maps to a null credential.
                if (cmbHttp.SelectedIndex != 0)
                {
                    _printer.HttpCredential = (HttpCredential)cmbHttp.SelectedItem;
                }
                else
                {
                    _printer.HttpCredential = null;
                }

                _printer.Save();
                // A failed Save jumps to the catch block and leaves Apply enabled, so the user can
                // retry.
                btnApply.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorChangingPropertiesOfTheEquipment") + ": " + ex.Message,
                    ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any change of SNMP entry marks the form dirty and redraws the details for the new entry.
        /// </summary>
        private void cmbSnmpEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;

            LoadSnmpProperties();
        }

        /// <summary>
        /// This also fires when LoadProperties or the checkbox handler sets the text from code.
        /// </summary>
        private void txtPrinterName_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void cmbHttp_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
            // Index 0 clears the user box; any other index is cast to HttpCredential to read its
            // user name.
            txtHttpUser.Text = cmbHttp.SelectedIndex == 0 ? string.Empty : ((HttpCredential)cmbHttp.SelectedItem).UserName;
        }

        /// <summary>
        /// The index follows the designer's tab order: Properties 0, SNMP 1, HTTP 2.
        /// </summary>
        public void SelectTabHttp()
        {
            TabHttpCredentials.SelectedIndex = 2; //este eh o index da tela de HTTP
        }

        public void SelectTabSnmp()
        {
            TabHttpCredentials.SelectedIndex = 1; //este eh o index da tela de SNMP
        }

        /// <summary>
        /// Writes a new location to the device and stores it, without going through Apply.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // A write is attempted only when the printer's saved SNMP entry can write: it has
                // a write community or uses version 3. The saved entry is checked, not the one
                // selected in the combo.
                if (_printer.SnmpEntry.CommunityWrite != string.Empty || _printer.SnmpEntry.Version == SnmpVersion.Version3)
                {
                    FormSetLocation fsl = new FormSetLocation(txtLocation.Text);
                    fsl.ShowDialog();

                    if (fsl.DialogResult == DialogResult.OK)
                    {
                        // The wait cursor covers the SNMP write below; the finally block restores
                        // the default cursor.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        txtLocation.Text = fsl.SetMibValue;
                        // Writing to the device comes before the local update, so when it throws,
                        // _printer is not changed and the catch block clears the box.
                        Statistic.GetInstance(_printer, null, true).SetLocation(fsl.SetMibValue);
                        _printer.Location = fsl.SetMibValue;
                        _printer.Save();
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("EntrySNMPInformation"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("CanNotWriteToTheMIBValueOfTheEquipment") + ex.Message + ".", ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The box is left empty rather than restored to the stored location.
                txtLocation.Text = string.Empty;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private void lblInfoHttp_Click(object sender, EventArgs e)
        {

        }

        private void lblInfoProperties_Click(object sender, EventArgs e)
        {

        }

        private void groupBoxDetails_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switches the name box between the device-reported name and the local name and enables
        /// only the editor that matches.
        /// </summary>
        private void ckbIsUseMibPrinterDeviceName_CheckedChanged(object sender, EventArgs e)
        {
            txtPrinterName.Enabled = !ckbIsUseMibPrinterDeviceName.Checked;
            btnEditMibPrinterDeviceName.Enabled = ckbIsUseMibPrinterDeviceName.Checked;

            // Setting the text raises TextChanged as well; Apply is enabled here in either case.
            if (ckbIsUseMibPrinterDeviceName.Checked)
            {
                txtPrinterName.Text = _printer.MibPrinterDeviceName;
            }
            else
            {
                txtPrinterName.Text = _printer.PrinterDeviceNamed;
            }

            btnApply.Enabled = true;
        }

        /// <summary>
        /// Writes a new device name to the printer over SNMP, then stores it and switches the
        /// printer to device-name mode, saving at once.
        /// </summary>
        private void btnEditMibPrinterDeviceName_Click(object sender, EventArgs e)
        {
            try
            {
                if (_printer.SnmpEntry.CommunityWrite != string.Empty || _printer.SnmpEntry.Version == SnmpVersion.Version3)
                {
                    FormSetMibPrinterDeviceName fsmpdn = new FormSetMibPrinterDeviceName(txtPrinterName.Text);
                    fsmpdn.ShowDialog();

                    if (fsmpdn.DialogResult == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // Only this write passes _printerCustomFeatures, which carries the
                        // alternative-OID flag, to Statistic.GetInstance.
                        Statistic.GetInstance(_printer, _printerCustomFeatures, true).SetPrinterDeviceNamed(fsmpdn.MibPrinterDeviceName);
                        txtPrinterName.Text = fsmpdn.MibPrinterDeviceName;
                        _printer.MibPrinterDeviceName = fsmpdn.MibPrinterDeviceName;
                        // Saving turns on device-name mode even if the checkbox is unchecked, so
                        // the checkbox and the stored flag can differ until Apply runs or the form
                        // reopens.
                        _printer.IsUseMibPrinterDeviceName = true;
                        _printer.Save();
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("EntrySNMPInformation"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("CanNotWriteToTheMIBValueOfTheEquipment") + ex.Message + ".", ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On failure, the box shows the stored name of the active name source.
                txtPrinterName.Text = ckbIsUseMibPrinterDeviceName.Checked ? _printer.MibPrinterDeviceName : _printer.PrinterDeviceNamed;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Same flow as the location button, for the contact value: check that the entry can write,
        /// show the dialog, write to the device, then save.
        /// </summary>
        private void btnContatcMore_Click(object sender, EventArgs e)
        {
            try
            {
                if (_printer.SnmpEntry.CommunityWrite != string.Empty || _printer.SnmpEntry.Version == SnmpVersion.Version3)
                {
                    FormSetContactName fscn = new FormSetContactName(txtContacName.Text);
                    fscn.ShowDialog();

                    if (fscn.DialogResult == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        txtContacName.Text = fscn.SetMibValue;
                        // A failed device write skips the local update and save below; the box has
                        // already taken the new text and is cleared by the catch block.
                        Statistic.GetInstance(_printer, null, true).SetContact(fscn.SetMibValue);
                        _printer.Contact = fscn.SetMibValue;
                        _printer.Save();
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("EntrySNMPInformation"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("CanNotWriteToTheMIBValueOfTheEquipment") + ex.Message + ".", ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtContacName.Text = string.Empty;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }




    }
}
