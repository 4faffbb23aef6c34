/*
 * Dialog that collects one SNMP entry, a name plus either version 1/2 community strings or a
 * version 3 user, password and privacy/authentication choices, and stores it through SnmpEntry.
 * The constructor builds and localizes the controls and starts with a new entry; Load fills the
 * combo boxes, copies an existing entry into the fields when _isEdit is set, and decides whether
 * the Add button starts enabled. Every text or selection change goes through EnableApply, which
 * reruns ValidateFields and turns the button on or off. ValidateFields reports a problem by
 * throwing, so every caller treats any exception as invalid input. btnApply_Click validates again,
 * rejects duplicate names, copies the fields into _snmp and saves it.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using JalvaTec.Core.Globalization;

    /// <summary>
    ///     Represents the visual controls. 
    /// </summary>
    public class FormAddSnmpEntries : Form
    {
        /// <summary>
        /// Informs if the form iss edit mode
        /// </summary>
        private bool _isEdit;

        /// <summary>
        /// Snmp object
        /// </summary>
        private SnmpEntry _snmp;

        /// <summary>
        /// The shown InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private Button btnCancel;
        private Button btnAdd;
        private Label lblEncryption;
        private Label lblAuthentication;
        private TextBox txtPass;
        private Label lblPass;
        private TextBox txtConfirmPass;
        private Label lblConfirmPass;
        private TextBox txtUser;
        private Label lblUser;
        private RadioButton rbV3;
        private RadioButton rbV1eV2;
        private TextBox txtCommunityWrite;
        private Label lblCommunityWrite;
        private TextBox txtCommunityRead;
        private Label lblCommunityRead;
        private TextBox txtEntryName;
        private Label lblSnmpName;
        private PictureBox pictureBox1;
        private Label lblInfo;
        private GroupBox groupBox1;
        private ComboBox cmbPrivacy;
        private ComboBox cmbAuthetication;
        private Button btnOK;

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public FormAddSnmpEntries()
        {
            // Must run before LoadResourcesHelper, which writes text into controls that do not
            // exist until InitializeComponent creates them.
            this.InitializeComponent();
            this.LoadResourcesHelper();

            this.btnAdd.Text = ResourceHelper.GetString("Add");
            // Only btnAdd is shown; btnOK_Click still forwards to btnApply_Click when Add is
            // enabled.
            this.btnOK.Visible = false;

            this._isEdit = false;
            // A fresh entry is what Save writes; its Id decides the Apply label in Load and the
            // self-exclusion in the duplicate-name check.
            this._snmp = new SnmpEntry();
        }

        /// <summary>
        /// Loads the combo boxes
        /// </summary>
        private void LoadCmbs()
        {
            // Clearing first stops repeated calls from doubling the lists. The items are enum
            // values, so SelectedItem can later be cast straight back to the enum.
            this.cmbPrivacy.Items.Clear();
            this.cmbAuthetication.Items.Clear();
            this.cmbPrivacy.Items.Add(PrivacyProtocols.None);
            this.cmbPrivacy.Items.Add(PrivacyProtocols.DES);
            this.cmbPrivacy.Items.Add(PrivacyProtocols.TripleDES);
            this.cmbPrivacy.Items.Add(PrivacyProtocols.AES128);
            this.cmbPrivacy.Items.Add(PrivacyProtocols.AES192);
            this.cmbPrivacy.Items.Add(PrivacyProtocols.AES256);
            this.cmbAuthetication.Items.Add(AuthenticationDigests.None);
            this.cmbAuthetication.Items.Add(AuthenticationDigests.MD5);
            this.cmbAuthetication.Items.Add(AuthenticationDigests.SHA1);
        }

        /// <summary>
        /// Loads the entry to edit.
        /// </summary>
        private void LoadEntry()
        {
            this.txtEntryName.Text = this._snmp.Name;

            if (this._snmp.Version == SnmpVersion.Version3)
            {
                // Setting Checked raises rbV3_CheckedChanged, which enables the version 3 controls
                // and disables the community fields.
                this.rbV3.Checked = true;
                this.txtUser.Text = this._snmp.UserReadV3;
                this.txtPass.Text = this._snmp.PassUserReadV3;
                // The confirmation box gets the same password, so the match check in
                // ValidateFields passes until the user edits one of them.
                this.txtConfirmPass.Text = this._snmp.PassUserReadV3;
                this.cmbAuthetication.SelectedItem = this._snmp.AuthenticationHashV3;
                // The privacy combo shows AuthenticationLevelV3, the same field btnApply_Click
                // fills from cmbPrivacy, so a load and save round trip keeps the value.
                this.cmbPrivacy.SelectedItem = this._snmp.AuthenticationLevelV3;
            }
            else
            {
                this.rbV1eV2.Checked = true;
                this.txtCommunityRead.Text = this._snmp.CommunityRead;
                this.txtCommunityWrite.Text = this._snmp.CommunityWrite;
            }
        }

        private void FormAddSnmpEntries_Load(object sender, EventArgs e)
        {
            // The combos must be filled before LoadEntry, or the SelectedItem assignments there
            // would have no items to match.
            this.LoadCmbs();

            if (this._isEdit)
            {
                this.LoadEntry();
                // LoadEntry's assignments fire TextChanged and so EnableApply first; disabling
                // afterwards leaves Add off until the user changes a field.
                this.btnAdd.Enabled = false;
            }

            // A passing check does not enable the button, it only leaves it as it was. For a new
            // entry with an empty name, the name check throws and Add starts disabled.
            try
            {
                this.ValidateFields();
            }
            catch (Exception)
            {
                this.btnAdd.Enabled = false;
            }

            this.txtPass.PasswordChar = '*';
            this.txtConfirmPass.PasswordChar = '*';

            // A nonzero Id marks an already saved entry, so the button label becomes Apply instead
            // of Add.
            if (this._snmp.Id != 0)
            {
                this.btnAdd.Text = ResourceHelper.GetString("Apply");
            }
        }

        /// <summary>
        /// Loads the resource helper.
        /// </summary>
        private void LoadResourcesHelper()
        {
            // Appends to the designer title "tormeTro Host - ".
            this.Text += ResourceHelper.GetString("AddSnmpEntry");
            this.lblInfo.Text = ResourceHelper.GetString("EnterInformationCorrectlySnmp");
            this.lblSnmpName.Text = ResourceHelper.GetString("SnmpEntryName");
            this.rbV1eV2.Text = ResourceHelper.GetString("Version1/2");
            this.lblCommunityRead.Text = ResourceHelper.GetString("ReadCommunitySnmp");
            this.lblCommunityWrite.Text = ResourceHelper.GetString("WriteCommunitySnmp");
            this.rbV3.Text = ResourceHelper.GetString("Version3") + ":";
            this.lblUser.Text = ResourceHelper.GetString("User") + ":";
            this.lblPass.Text = ResourceHelper.GetString("Pass") + ":";
            this.lblConfirmPass.Text = ResourceHelper.GetString("ConfirmPass");
            this.lblEncryption.Text = ResourceHelper.GetString("Encryption") + ":";
            this.lblAuthentication.Text = ResourceHelper.GetString("AuthenticationAlgorithm") + ":";

            this.btnOK.Text = ResourceHelper.GetString("OK");
            this.btnAdd.Text = ResourceHelper.GetString("Add");
            this.btnCancel.Text = ResourceHelper.GetString("Cancel");
        }

        /// <summary>
        /// Shared by both radio buttons. Because it reads both Checked values, it gives the same
        /// result whichever button raises it. It then revalidates, since each version requires
        /// different fields.
        /// </summary>
        private void rbV3_CheckedChanged(object sender, EventArgs e)
        {
            this.txtCommunityRead.Enabled = this.rbV1eV2.Checked;
            this.txtCommunityWrite.Enabled = this.rbV1eV2.Checked;
            this.lblCommunityRead.Enabled = this.rbV1eV2.Checked;
            this.lblCommunityWrite.Enabled = this.rbV1eV2.Checked;

            this.txtUser.Enabled = this.rbV3.Checked;
            this.txtPass.Enabled = this.rbV3.Checked;
            this.txtConfirmPass.Enabled = this.rbV3.Checked;
            this.cmbPrivacy.Enabled = this.rbV3.Checked;
            this.cmbAuthetication.Enabled = this.rbV3.Checked;
            this.lblUser.Enabled = this.rbV3.Checked;
            this.lblPass.Enabled = this.rbV3.Checked;
            this.lblConfirmPass.Enabled = this.rbV3.Checked;
            this.lblEncryption.Enabled = this.rbV3.Checked;
            this.lblAuthentication.Enabled = this.rbV3.Checked;

            this.EnableApply(null, null);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // Throws on the first failing rule; the catch below shows that message after the
                // save-failure prefix.
                this.ValidateFields();

                this._snmp.Name = this.txtEntryName.Text;

                var entries = SnmpEntry.GetAllEntries();
                // An entry that already has an Id is removed from the list, so saving it under its
                // own unchanged name does not count as a duplicate.
                if (this._snmp.Id > 0)
                {
                    entries.Remove(entries.Find(s => s.Id == this._snmp.Id));
                }

                // Comparison lowercases both sides, so "Office" and "office" collide. The early
                // return leaves the dialog open and saves nothing.
                if (entries.Exists(x => x.Name.ToLower() == this._snmp.Name.ToLower()))
                {
                    MessageBox.Show(
                        ResourceHelper.GetString("SNMPAlreadyExists"),
                        ResourceHelper.GetString("Attention"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                if (this.rbV1eV2.Checked)
                {
                    // The version 1/2 option is always stored as Version2.
                    this._snmp.Version = SnmpVersion.Version2;

                    this._snmp.CommunityRead = this.txtCommunityRead.Text;
                    this._snmp.CommunityWrite = this.txtCommunityWrite.Text;
                }
                else
                {
                    this._snmp.Version = SnmpVersion.Version3;

                    this._snmp.UserReadV3 = this.txtUser.Text;
                    // One user name serves as both the read and the write user. The write password
                    // comes from the confirmation box, which validation has already required to
                    // equal txtPass.
                    this._snmp.UserWriteV3 = this.txtUser.Text;

                    this._snmp.PassUserReadV3 = this.txtPass.Text;
                    this._snmp.PassUserWriteV3 = this.txtConfirmPass.Text;

                    // The direct cast relies on ValidateFields having rejected an empty privacy
                    // selection; authentication falls back to None when nothing is selected.
                    this._snmp.AuthenticationLevelV3 = (PrivacyProtocols)this.cmbPrivacy.SelectedItem;
                    this._snmp.AuthenticationHashV3 = this.cmbAuthetication.SelectedItem != null ? (AuthenticationDigests)this.cmbAuthetication.SelectedItem : AuthenticationDigests.None;
                }

                this._snmp.Save();

                // In edit mode the dialog stays open and Add is disabled until the next change. A
                // new entry closes the dialog with OK.
                if (this._isEdit)
                {
                    this.btnAdd.Enabled = false;
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Covers both validation errors and failures from GetAllEntries or Save; the
                // exception text is appended to the localized prefix.
                MessageBox.Show(
                    ResourceHelper.GetString("CanNotSaveSnmpEntry") + ex.Message,
                    ResourceHelper.GetString("Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks run in order and throw on the first failure. Only the name is trimmed, so a name
        /// of spaces fails, while a community or user of spaces passes. The write community is
        /// optional, and two empty password boxes count as matching.
        /// </summary>
        private void ValidateFields()
        {
            if (string.IsNullOrEmpty(this.txtEntryName.Text.Trim()))
            {
                throw new Exception(ResourceHelper.GetString("PleaseInputANameSNMP"));
            }

            if (this.rbV1eV2.Checked && string.IsNullOrEmpty(this.txtCommunityRead.Text))
            {
                throw new Exception(ResourceHelper.GetString("PleaseInputACommunityReadSNMP"));
            }

            if (this.rbV3.Checked)
            {
                if (string.IsNullOrEmpty(this.txtUser.Text))
                {
                    throw new Exception(ResourceHelper.GetString("PleaseInputAUserSNMP"));
                }

                if (!this.txtPass.Text.Equals(this.txtConfirmPass.Text))
                {
                    throw new Exception(ResourceHelper.GetString("PasswordConfirmationDoesNotMatch"));
                }

                // SelectedIndex -1 means no privacy protocol is selected.
                if (this.cmbPrivacy.SelectedIndex == -1)
                {
                    throw new Exception(ResourceHelper.GetString("PleaseSelectACrip"));
                }

                if (this.cmbPrivacy.SelectedIndex == -1)
                {
                    throw new Exception(ResourceHelper.GetString("PleaseSelectASecurityLevel"));
                }
            }
        }

        /// <summary>
        /// Wired to every text box and combo box change; it turns the result of ValidateFields into
        /// btnAdd.Enabled.
        /// </summary>
        private void EnableApply(object sender, EventArgs e)
        {
            try
            {
                this.ValidateFields();
                this.btnAdd.Enabled = true;
            }
            catch (Exception)
            {
                this.btnAdd.Enabled = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Saves only when the current input has already passed validation.
            if (this.btnAdd.Enabled)
            {
                this.btnApply_Click(null, null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard Dispose pattern: managed components are released only when called from
            // Dispose(), not from a finalizer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The version 3 controls start disabled and rbV1eV2 starts checked, matching the state
        /// rbV3_CheckedChanged would set. Both radio buttons share one handler, every input is
        /// wired to EnableApply, and btnCancel closes the dialog through its Cancel DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormAddSnmpEntries));
            this.btnCancel = new Button();
            this.btnAdd = new Button();
            this.lblEncryption = new Label();
            this.lblAuthentication = new Label();
            this.txtPass = new TextBox();
            this.lblPass = new Label();
            this.txtConfirmPass = new TextBox();
            this.lblConfirmPass = new Label();
            this.txtUser = new TextBox();
            this.lblUser = new Label();
            this.rbV3 = new RadioButton();
            this.rbV1eV2 = new RadioButton();
            this.txtCommunityWrite = new TextBox();
            this.lblCommunityWrite = new Label();
            this.txtCommunityRead = new TextBox();
            this.lblCommunityRead = new Label();
            this.txtEntryName = new TextBox();
            this.lblSnmpName = new Label();
            this.lblInfo = new Label();
            this.groupBox1 = new GroupBox();
            this.cmbPrivacy = new ComboBox();
            this.cmbAuthetication = new ComboBox();
            this.btnOK = new Button();
            this.pictureBox1 = new PictureBox();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();

            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(292, 371);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // btnAdd
            this.btnAdd.Location = new Point(211, 371);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 13;
            this.btnAdd.Text = "Adicionar";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnApply_Click);

            // lblEncryption
            this.lblEncryption.AutoSize = true;
            this.lblEncryption.BackColor = Color.Transparent;
            this.lblEncryption.Enabled = false;
            this.lblEncryption.Location = new Point(20, 309);
            this.lblEncryption.Name = "lblEncryption";
            this.lblEncryption.Size = new Size(60, 13);
            this.lblEncryption.TabIndex = 42;
            this.lblEncryption.Text = "Encryption:";

            // lblAuthentication
            this.lblAuthentication.AutoSize = true;
            this.lblAuthentication.BackColor = Color.Transparent;
            this.lblAuthentication.Enabled = false;
            this.lblAuthentication.Location = new Point(193, 309);
            this.lblAuthentication.Name = "lblAuthentication";
            this.lblAuthentication.Size = new Size(124, 13);
            this.lblAuthentication.TabIndex = 41;
            this.lblAuthentication.Text = "Authentication Algorithm:";

            // txtPass
            this.txtPass.Enabled = false;
            this.txtPass.Location = new Point(22, 282);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new Size(162, 20);
            this.txtPass.TabIndex = 7;
            this.txtPass.TextChanged += new EventHandler(this.EnableApply);

            // lblPass
            this.lblPass.AutoSize = true;
            this.lblPass.BackColor = Color.Transparent;
            this.lblPass.Enabled = false;
            this.lblPass.Location = new Point(20, 266);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new Size(41, 13);
            this.lblPass.TabIndex = 39;
            this.lblPass.Text = "Senha:";

            // txtConfirmPass
            this.txtConfirmPass.Enabled = false;
            this.txtConfirmPass.Location = new Point(195, 282);
            this.txtConfirmPass.Name = "txtConfirmPass";
            this.txtConfirmPass.Size = new Size(172, 20);
            this.txtConfirmPass.TabIndex = 8;
            this.txtConfirmPass.TextChanged += new EventHandler(this.EnableApply);

            // lblConfirmPass
            this.lblConfirmPass.AutoSize = true;
            this.lblConfirmPass.BackColor = Color.Transparent;
            this.lblConfirmPass.Enabled = false;
            this.lblConfirmPass.Location = new Point(193, 266);
            this.lblConfirmPass.Name = "lblConfirmPass";
            this.lblConfirmPass.Size = new Size(92, 13);
            this.lblConfirmPass.TabIndex = 37;
            this.lblConfirmPass.Text = "Confirme a senha:";

            // txtUser
            this.txtUser.Enabled = false;
            this.txtUser.Location = new Point(22, 242);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(162, 20);
            this.txtUser.TabIndex = 6;
            this.txtUser.TextChanged += new EventHandler(this.EnableApply);

            // lblUser
            this.lblUser.AutoSize = true;
            this.lblUser.BackColor = Color.Transparent;
            this.lblUser.Enabled = false;
            this.lblUser.Location = new Point(19, 226);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(46, 13);
            this.lblUser.TabIndex = 35;
            this.lblUser.Text = "Usuario:";

            // rbV3
            this.rbV3.AutoSize = true;
            this.rbV3.Location = new Point(22, 207);
            this.rbV3.Name = "rbV3";
            this.rbV3.Size = new Size(67, 17);
            this.rbV3.TabIndex = 5;
            this.rbV3.Text = "Versão 3";
            this.rbV3.UseVisualStyleBackColor = true;
            this.rbV3.CheckedChanged += new EventHandler(this.rbV3_CheckedChanged);

            // rbV1eV2
            this.rbV1eV2.AutoSize = true;
            this.rbV1eV2.Checked = true;
            this.rbV1eV2.Location = new Point(23, 142);
            this.rbV1eV2.Name = "rbV1eV2";
            this.rbV1eV2.Size = new Size(78, 17);
            this.rbV1eV2.TabIndex = 2;
            this.rbV1eV2.TabStop = true;
            this.rbV1eV2.Text = "Versão 1/2";
            this.rbV1eV2.UseVisualStyleBackColor = true;
            this.rbV1eV2.CheckedChanged += new EventHandler(this.rbV3_CheckedChanged);

            // txtCommunityWrite
            this.txtCommunityWrite.Location = new Point(195, 178);
            this.txtCommunityWrite.Name = "txtCommunityWrite";
            this.txtCommunityWrite.Size = new Size(172, 20);
            this.txtCommunityWrite.TabIndex = 4;
            this.txtCommunityWrite.TextChanged += new EventHandler(this.EnableApply);

            // lblCommunityWrite
            this.lblCommunityWrite.AutoSize = true;
            this.lblCommunityWrite.Location = new Point(192, 162);
            this.lblCommunityWrite.Name = "lblCommunityWrite";
            this.lblCommunityWrite.Size = new Size(115, 13);
            this.lblCommunityWrite.TabIndex = 31;
            this.lblCommunityWrite.Text = "Comunidade de leitura:";

            // txtCommunityRead
            this.txtCommunityRead.Location = new Point(22, 178);
            this.txtCommunityRead.Name = "txtCommunityRead";
            this.txtCommunityRead.Size = new Size(162, 20);
            this.txtCommunityRead.TabIndex = 3;
            this.txtCommunityRead.TextChanged += new EventHandler(this.EnableApply);

            // lblCommunityRead
            this.lblCommunityRead.AutoSize = true;
            this.lblCommunityRead.Location = new Point(20, 162);
            this.lblCommunityRead.Name = "lblCommunityRead";
            this.lblCommunityRead.Size = new Size(115, 13);
            this.lblCommunityRead.TabIndex = 29;
            this.lblCommunityRead.Text = "Comunidade de leitura:";

            // txtEntryName
            this.txtEntryName.Location = new Point(22, 113);
            this.txtEntryName.Name = "txtEntryName";
            this.txtEntryName.Size = new Size(345, 20);
            this.txtEntryName.TabIndex = 1;
            this.txtEntryName.TextChanged += new EventHandler(this.EnableApply);

            // lblSnmpName
            this.lblSnmpName.AutoSize = true;
            this.lblSnmpName.Location = new Point(20, 97);
            this.lblSnmpName.Name = "lblSnmpName";
            this.lblSnmpName.Size = new Size(126, 13);
            this.lblSnmpName.TabIndex = 27;
            this.lblSnmpName.Text = "Nome de entrada SNMP:";

            // lblInfo
            this.lblInfo.Location = new Point(82, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(300, 64);
            this.lblInfo.TabIndex = 25;
            this.lblInfo.Text = "Digite corretamente as informações do protocolo SNMP e clique em adicionar. Atenção, o nome da entrada não pode ser vazio e deve ser único em todo o sistema.";

            // groupBox1
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Underline, GraphicsUnit.Point, (byte)0);
            this.groupBox1.Location = new Point(12, 355);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(370, 10);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;

            // cmbPrivacy
            this.cmbPrivacy.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPrivacy.Enabled = false;
            this.cmbPrivacy.FormattingEnabled = true;
            this.cmbPrivacy.Location = new Point(22, 325);
            this.cmbPrivacy.Name = "cmbPrivacy";
            this.cmbPrivacy.Size = new Size(162, 21);
            this.cmbPrivacy.TabIndex = 9;
            this.cmbPrivacy.SelectedIndexChanged += new EventHandler(this.EnableApply);

            // cmbAuthetication
            this.cmbAuthetication.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAuthetication.Enabled = false;
            this.cmbAuthetication.FormattingEnabled = true;
            this.cmbAuthetication.Location = new Point(195, 325);
            this.cmbAuthetication.Name = "cmbAuthetication";
            this.cmbAuthetication.Size = new Size(172, 21);
            this.cmbAuthetication.TabIndex = 10;
            this.cmbAuthetication.SelectedIndexChanged += new EventHandler(this.EnableApply);

            // btnOK
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(130, 371);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            // pictureBox1
            this.pictureBox1.BackColor = SystemColors.Control;
            this.pictureBox1.Image = JalvaTec.tormeTro.Host.Business.WizardsImporter.Properties.Resources.SNMP;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(64, 64);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;

            // FormAddSnmpEntries
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(391, 407);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbAuthetication);
            this.Controls.Add(this.cmbPrivacy);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblEncryption);
            this.Controls.Add(this.lblAuthentication);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtConfirmPass);
            this.Controls.Add(this.lblConfirmPass);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.rbV3);
            this.Controls.Add(this.rbV1eV2);
            this.Controls.Add(this.txtCommunityWrite);
            this.Controls.Add(this.lblCommunityWrite);
            this.Controls.Add(this.txtCommunityRead);
            this.Controls.Add(this.lblCommunityRead);
            this.Controls.Add(this.txtEntryName);
            this.Controls.Add(this.lblSnmpName);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "FormAddSnmpEntries";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.Load += new EventHandler(this.FormAddSnmpEntries_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
