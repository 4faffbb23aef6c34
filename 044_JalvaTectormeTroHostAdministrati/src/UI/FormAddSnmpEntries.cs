/*
 * Shows a dialog that creates a new SNMP entry or edits an existing one and saves it. Both
 * constructors build the controls and then apply localized captions; the editing constructor keeps
 * the given entry, while the default one creates an empty SnmpEntry. On Load the combo boxes are
 * filled first and the entry's values copied in afterwards, so that setting SelectedItem finds the
 * enum values. Every edit runs EnableApply, which uses the exceptions from ValidateFields to
 * enable or disable the add button. btnApply_Click validates again, checks that the name is unique
 * and that the timeout is in range, copies the fields for the chosen version into the entry and
 * calls Save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public sealed partial class FormAddSnmpEntries : Form
    {
        #region Private Properties

        /// <summary>
        /// True only when the constructor that takes an entry was used. On Load it makes LoadEntry
        /// run, and after a save it sets DialogResult without calling Close.
        /// </summary>
        private bool _isEdit;
        /// <summary>
        /// The entry that the fields are read from and written into. An Id of 0 marks one that has
        /// never been saved: Load checks Id != 0 to show "Apply", and btnApply_Click checks Id &gt;
        /// 0 to leave the entry out of the duplicate-name check.
        /// </summary>
        private SnmpEntry _snmp;

        #endregion Private Properties

        #region Constructors

        public FormAddSnmpEntries(SnmpEntry snmp)
        {
            InitializeComponent();

            LoadResourcesHelper();

            _isEdit = true;

            _snmp = snmp;

            // These lines run after LoadResourcesHelper, so they replace its add-mode title and
            // info text.
            this.Text = "tormeTro Host - " + ResourceHelper.GetString("SnmpEntryProperties");
            lblInfo.Text = ResourceHelper.GetString("VerifyEntrySnmpInformations");

            btnAdd.Text = ResourceHelper.GetString("Ok");
            btnOK.Visible = false;
        }

        public FormAddSnmpEntries()
        {
            InitializeComponent();

            LoadResourcesHelper();

            btnAdd.Text = ResourceHelper.GetString("Add");
            btnOK.Visible = false;
            _isEdit = false;
            _snmp = new SnmpEntry();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Clears both lists before adding, so a second Load does not duplicate the items. The
        /// items are the enum values themselves, so btnApply_Click can cast SelectedItem straight
        /// back. AuthenticationDigests.None is added first, at index 0, and
        /// cmbAuthetication_SelectedValueChanged depends on that.
        /// </summary>
        private void LoadCmbs()
        {
            cmbPrivacy.Items.Clear();
            cmbAuthetication.Items.Clear();

            cmbPrivacy.Items.Add(PrivacyProtocols.DES);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES128);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES192);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES256);
            cmbPrivacy.Items.Add(PrivacyProtocols.AES256C);
            cmbPrivacy.Items.Add(PrivacyProtocols.None);

            cmbAuthetication.Items.Add(AuthenticationDigests.None);
            cmbAuthetication.Items.Add(AuthenticationDigests.MD5);
            cmbAuthetication.Items.Add(AuthenticationDigests.SHA1);
        }

        private void LoadEntry()
        {
            txtEntryName.Text = _snmp.Name;
            txtTimeOut.Text = _snmp.Timeout.ToString();
            // The NumericUpDown accepts only values from 2 to 6, so a stored Retries value outside
            // that range throws here.
            nudRetriesNumber.Value = Convert.ToInt32(_snmp.Retries);

            if (_snmp.Version == SnmpVersion.Version3)
            {
                // Setting Checked fires rbV3_CheckedChanged, which enables the v3 controls before
                // they are filled.
                rbV3.Checked = true;
                txtUser.Text = _snmp.UserReadV3;
                txtAuthenticationPass.Text = _snmp.PassUserReadV3;
                txtPrivacyPass.Text = _snmp.PrivacyPassword;
                // Setting SelectedItem fires the SelectedValueChanged handlers, which enable or
                // disable the matching password box.
                cmbAuthetication.SelectedItem = _snmp.AuthenticationHashV3;
                cmbPrivacy.SelectedItem = _snmp.AuthenticationLevelV3;
                txtContextName.Text = _snmp.ContextNameV3;
            }
            else
            {
                rbV1eV2.Checked = true;
                txtCommunityRead.Text = _snmp.CommunityRead;
                txtCommunityWrite.Text = _snmp.CommunityWrite;
            }
        }

        private void FormAddSnmpEntries_Load(object sender, EventArgs e)
        {
            LoadCmbs();

            if (_isEdit)
            {
                LoadEntry();
                // In edit mode the button starts disabled even when the loaded entry is valid. A
                // passing ValidateFields below does not enable it; only a later change through
                // EnableApply does.
                btnAdd.Enabled = false;
            }

            try
            {
                ValidateFields();
            }
            catch (Exception)
            {
                btnAdd.Enabled = false;
            }

            txtAuthenticationPass.PasswordChar = '*';
            txtPrivacyPass.PasswordChar = '*';

            if (_snmp.Id != 0)
            {
                btnAdd.Text = ResourceHelper.GetString("Apply");
            }
        }

        private void LoadResourcesHelper()
        {
            this.Text = ResourceHelper.GetString("AddSnmpEntry");
            this.lblInfo.Text = ResourceHelper.GetString("EnterInformationCorrectlySnmp");
            this.lblSnmpName.Text = ResourceHelper.GetString("SnmpEntryName");
            this.rbV1eV2.Text = ResourceHelper.GetString("Version1/2");
            this.lblCommunityRead.Text = ResourceHelper.GetString("ReadCommunitySnmp");
            this.lblCommunityWrite.Text = ResourceHelper.GetString("WriteCommunitySnmp");
            this.rbV3.Text = ResourceHelper.GetString("Version3") + ":";
            this.lblUser.Text = ResourceHelper.GetString("User") + ":";
            this.lblAlthenticationPass.Text = ResourceHelper.GetString("Pass") + ":";
            this.lblContexName.Text = ResourceHelper.GetString("Context") + ":";
            this.lblPrivacyPass.Text = ResourceHelper.GetString("Pass") + ":";
            this.lblEncryption.Text = ResourceHelper.GetString("Encryption") + ":";
            this.lblAuthentication.Text = ResourceHelper.GetString("AuthenticationAlgorithm") + ":";
            this.btnOK.Text = ResourceHelper.GetString("OK");
            this.btnAdd.Text = ResourceHelper.GetString("Add");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");
            this.lbSnmpTimeOut.Text = ResourceHelper.GetString("SnmpTimeOut") + ":";
            this.lbRetriesNumber.Text = ResourceHelper.GetString("SnmpRetriesNumber") + ":";
        }

        /// <summary>
        /// Both radio buttons use this handler, so it runs for the one being unchecked and for the
        /// one being checked. For that reason it reads the current state of both buttons rather
        /// than the sender. It ends by calling EnableApply because the required fields depend on
        /// the version.
        /// </summary>
        private void rbV3_CheckedChanged(object sender, EventArgs e)
        {
            txtCommunityRead.Enabled = rbV1eV2.Checked;
            txtCommunityWrite.Enabled = rbV1eV2.Checked;
            lblCommunityRead.Enabled = rbV1eV2.Checked;
            lblCommunityWrite.Enabled = rbV1eV2.Checked;

            txtUser.Enabled = rbV3.Checked;
            cmbPrivacy.Enabled = rbV3.Checked;
            cmbAuthetication.Enabled = rbV3.Checked;
            lblUser.Enabled = rbV3.Checked;
            lblEncryption.Enabled = rbV3.Checked;
            lblAuthentication.Enabled = rbV3.Checked;
            lblContexName.Enabled = rbV3.Checked;
            txtContextName.Enabled = rbV3.Checked;

            EnableApply(null, null);
        }

        /// <summary>
        /// Any exception, from validation, Convert or Save, ends in the catch block. That block
        /// shows the localized prefix followed by the exception message.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateFields();
                // Name, timeout and retries are written into _snmp before the duplicate and range
                // checks. A rejected attempt therefore leaves those new values in the object.
                _snmp.Name = txtEntryName.Text;
                // The KeyPress filter allows only digits, but a value too large for int, such as
                // 99999999999, throws OverflowException and reaches the catch block.
                _snmp.Timeout = Convert.ToInt32(txtTimeOut.Text);
                _snmp.Retries = Convert.ToInt32(nudRetriesNumber.Value);

                List<SnmpEntry> entries = SnmpEntry.GetAllEntries();

                if (_snmp.Id > 0)
                {
                    // Removes the entry's own stored record, so an entry can keep or re-case its
                    // own name. For example, renaming "Core" to "core" passes the check.
                    entries.Remove(entries.Find(s => s.Id == _snmp.Id));
                }

                // The ToLower comparison makes the name check case-insensitive.
                if (entries.Exists(x => x.Name.ToLower() == _snmp.Name.ToLower()))
                {
                    MessageBox.Show(ResourceHelper.GetString("SNMPAlreadyExists"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Accepts 300 to 10000 ms inclusive. The default 3000 passes, while 200 or 10001
                // shows a warning and saves nothing.
                if (_snmp.Timeout > 10000 || _snmp.Timeout < 300)
                {
                    MessageBox.Show(ResourceHelper.GetString("SNMPInvalidTimeOut"), ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rbV1eV2.Checked)
                {
                    // Both v1 and v2 are stored as Version2.
                    _snmp.Version = SnmpVersion.Version2;
                    _snmp.CommunityRead = txtCommunityRead.Text;
                    _snmp.CommunityWrite = txtCommunityWrite.Text;
                }
                else
                {
                    _snmp.Version = SnmpVersion.Version3;
                    _snmp.UserReadV3 = txtUser.Text;
                    _snmp.ContextNameV3 = txtContextName.Text;
                    // The same user is stored for both read and write.
                    _snmp.UserWriteV3 = txtUser.Text;
                    _snmp.PassUserReadV3 = txtAuthenticationPass.Text;
                    _snmp.PrivacyPassword = txtPrivacyPass.Text;
                    _snmp.ContextNameV3 = txtContextName.Text;
                    _snmp.AuthenticationLevelV3 = (PrivacyProtocols)cmbPrivacy.SelectedItem;
                    // The privacy cast relies on ValidateFields having required a selection.
                    // Authentication falls back to None when nothing is selected.
                    _snmp.AuthenticationHashV3 = cmbAuthetication.SelectedItem != null ? (AuthenticationDigests)cmbAuthetication.SelectedItem : AuthenticationDigests.None;
                }

                _snmp.Save();

                if (_isEdit)
                {
                    btnAdd.Enabled = false;
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(ResourceHelper.GetString("CanNotSaveSnmpEntry") + exc.Message, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reports failure by throwing, not by returning a result. An empty timeout throws an
        /// exception with no message. Only the name is trimmed, so a community made only of spaces
        /// passes.
        /// </summary>
        private void ValidateFields()
        {
            if (string.IsNullOrEmpty(txtEntryName.Text.Trim()))
            {
                throw new Exception(ResourceHelper.GetString("PleaseInputANameSNMP"));
            }

            if (string.IsNullOrEmpty(txtTimeOut.Text))
            {
                throw new Exception();
            }

            if (rbV1eV2.Checked && string.IsNullOrEmpty(txtCommunityRead.Text))
            {
                throw new Exception(ResourceHelper.GetString("PleaseInputACommunityReadSNMP"));
            }

            if (rbV3.Checked)
            {
                if (string.IsNullOrEmpty(txtUser.Text))
                {
                    throw new Exception(ResourceHelper.GetString("PleaseInputAUserSNMP"));
                }

                if (cmbPrivacy.SelectedIndex == -1)
                {
                    throw new Exception(ResourceHelper.GetString("PleaseSelectACrip"));
                }

                if (cmbPrivacy.SelectedIndex == -1)
                {
                    throw new Exception(ResourceHelper.GetString("PleaseSelectASecurityLevel"));
                }
            }
        }

        /// <summary>
        /// All field change events share this handler. It ignores its arguments, so it can be
        /// called with nulls.
        /// </summary>
        private void EnableApply(object sender, EventArgs e)
        {
            try
            {
                ValidateFields();
                btnAdd.Enabled = true;
            }
            catch (Exception)
            {
                btnAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Forwards to btnApply_Click only when the inputs are currently valid.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (btnAdd.Enabled)
            {
                this.btnApply_Click(null, null);
            }
        }

        /// <summary>
        /// Lets through digits and backspace ('\b'); marking any other key as handled discards it.
        /// </summary>
        private void txtTimeOut_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar.Equals('\b'))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        #endregion Private Methods

        private void lblPass_Click(object sender, EventArgs e)
        {
        }

        private void cmbPrivacy_SelectedValueChanged(object sender, EventArgs e)
        {
            // The static Equals compares the boxed SelectedItem with the enum value. With no
            // selection (null) the result is false, so the password box is enabled.
            if (Equals(cmbPrivacy.SelectedItem, PrivacyProtocols.None))
            {
                lblPrivacyPass.Enabled = false;
                txtPrivacyPass.Enabled = false;
            }
            else
            {
                lblPrivacyPass.Enabled = true;
                txtPrivacyPass.Enabled = true;
            }
        }

        private void cmbAuthetication_SelectedValueChanged(object sender, EventArgs e)
        {
            // Index 0 is None because of the order in LoadCmbs. With no selection the index is -1,
            // so the password box is enabled.
            if (cmbAuthetication.SelectedIndex == 0)
            {
                lblAlthenticationPass.Enabled = false;
                txtAuthenticationPass.Enabled = false;
            }
            else
            {
                lblAlthenticationPass.Enabled = true;
                txtAuthenticationPass.Enabled = true;
            }
        }
    }
}
