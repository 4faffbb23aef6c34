namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormAddSnmpEntries
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddSnmpEntries));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblEncryption = new System.Windows.Forms.Label();
            this.lblAuthentication = new System.Windows.Forms.Label();
            this.txtAuthenticationPass = new System.Windows.Forms.TextBox();
            this.lblAlthenticationPass = new System.Windows.Forms.Label();
            this.txtPrivacyPass = new System.Windows.Forms.TextBox();
            this.lblPrivacyPass = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.rbV3 = new System.Windows.Forms.RadioButton();
            this.rbV1eV2 = new System.Windows.Forms.RadioButton();
            this.txtCommunityWrite = new System.Windows.Forms.TextBox();
            this.lblCommunityWrite = new System.Windows.Forms.Label();
            this.txtCommunityRead = new System.Windows.Forms.TextBox();
            this.lblCommunityRead = new System.Windows.Forms.Label();
            this.txtEntryName = new System.Windows.Forms.TextBox();
            this.lblSnmpName = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmbPrivacy = new System.Windows.Forms.ComboBox();
            this.cmbAuthetication = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblContexName = new System.Windows.Forms.Label();
            this.txtContextName = new System.Windows.Forms.TextBox();
            this.lbSnmpTimeOut = new System.Windows.Forms.Label();
            this.txtTimeOut = new System.Windows.Forms.TextBox();
            this.lbRetriesNumber = new System.Windows.Forms.Label();
            this.nudRetriesNumber = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetriesNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(292, 438);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(211, 438);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "Adicionar";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblEncryption
            // 
            this.lblEncryption.AutoSize = true;
            this.lblEncryption.BackColor = System.Drawing.Color.Transparent;
            this.lblEncryption.Enabled = false;
            this.lblEncryption.Location = new System.Drawing.Point(23, 375);
            this.lblEncryption.Name = "lblEncryption";
            this.lblEncryption.Size = new System.Drawing.Size(60, 13);
            this.lblEncryption.TabIndex = 42;
            this.lblEncryption.Text = "Encryption:";
            // 
            // lblAuthentication
            // 
            this.lblAuthentication.AutoSize = true;
            this.lblAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.lblAuthentication.Enabled = false;
            this.lblAuthentication.Location = new System.Drawing.Point(22, 322);
            this.lblAuthentication.Name = "lblAuthentication";
            this.lblAuthentication.Size = new System.Drawing.Size(124, 13);
            this.lblAuthentication.TabIndex = 41;
            this.lblAuthentication.Text = "Authentication Algorithm:";
            // 
            // txtAuthenticationPass
            // 
            this.txtAuthenticationPass.Enabled = false;
            this.txtAuthenticationPass.Location = new System.Drawing.Point(195, 339);
            this.txtAuthenticationPass.Name = "txtAuthenticationPass";
            this.txtAuthenticationPass.Size = new System.Drawing.Size(172, 20);
            this.txtAuthenticationPass.TabIndex = 8;
            this.txtAuthenticationPass.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblAlthenticationPass
            // 
            this.lblAlthenticationPass.AutoSize = true;
            this.lblAlthenticationPass.BackColor = System.Drawing.Color.Transparent;
            this.lblAlthenticationPass.Enabled = false;
            this.lblAlthenticationPass.Location = new System.Drawing.Point(195, 323);
            this.lblAlthenticationPass.Name = "lblAlthenticationPass";
            this.lblAlthenticationPass.Size = new System.Drawing.Size(41, 13);
            this.lblAlthenticationPass.TabIndex = 39;
            this.lblAlthenticationPass.Text = "Senha:";
            this.lblAlthenticationPass.Click += new System.EventHandler(this.lblPass_Click);
            // 
            // txtPrivacyPass
            // 
            this.txtPrivacyPass.Enabled = false;
            this.txtPrivacyPass.Location = new System.Drawing.Point(195, 392);
            this.txtPrivacyPass.Name = "txtPrivacyPass";
            this.txtPrivacyPass.Size = new System.Drawing.Size(172, 20);
            this.txtPrivacyPass.TabIndex = 9;
            this.txtPrivacyPass.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblPrivacyPass
            // 
            this.lblPrivacyPass.AutoSize = true;
            this.lblPrivacyPass.BackColor = System.Drawing.Color.Transparent;
            this.lblPrivacyPass.Enabled = false;
            this.lblPrivacyPass.Location = new System.Drawing.Point(196, 375);
            this.lblPrivacyPass.Name = "lblPrivacyPass";
            this.lblPrivacyPass.Size = new System.Drawing.Size(41, 13);
            this.lblPrivacyPass.TabIndex = 37;
            this.lblPrivacyPass.Text = "Senha:";
            // 
            // txtUser
            // 
            this.txtUser.Enabled = false;
            this.txtUser.Location = new System.Drawing.Point(22, 281);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(162, 20);
            this.txtUser.TabIndex = 6;
            this.txtUser.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Enabled = false;
            this.lblUser.Location = new System.Drawing.Point(19, 265);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(46, 13);
            this.lblUser.TabIndex = 35;
            this.lblUser.Text = "Usuario:";
            // 
            // rbV3
            // 
            this.rbV3.AutoSize = true;
            this.rbV3.Location = new System.Drawing.Point(22, 246);
            this.rbV3.Name = "rbV3";
            this.rbV3.Size = new System.Drawing.Size(67, 17);
            this.rbV3.TabIndex = 5;
            this.rbV3.Text = "Versão 3";
            this.rbV3.UseVisualStyleBackColor = true;
            this.rbV3.CheckedChanged += new System.EventHandler(this.rbV3_CheckedChanged);
            // 
            // rbV1eV2
            // 
            this.rbV1eV2.AutoSize = true;
            this.rbV1eV2.Checked = true;
            this.rbV1eV2.Location = new System.Drawing.Point(23, 181);
            this.rbV1eV2.Name = "rbV1eV2";
            this.rbV1eV2.Size = new System.Drawing.Size(78, 17);
            this.rbV1eV2.TabIndex = 2;
            this.rbV1eV2.TabStop = true;
            this.rbV1eV2.Text = "Versão 1/2";
            this.rbV1eV2.UseVisualStyleBackColor = true;
            this.rbV1eV2.CheckedChanged += new System.EventHandler(this.rbV3_CheckedChanged);
            // 
            // txtCommunityWrite
            // 
            this.txtCommunityWrite.Location = new System.Drawing.Point(195, 217);
            this.txtCommunityWrite.Name = "txtCommunityWrite";
            this.txtCommunityWrite.Size = new System.Drawing.Size(172, 20);
            this.txtCommunityWrite.TabIndex = 4;
            this.txtCommunityWrite.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblCommunityWrite
            // 
            this.lblCommunityWrite.AutoSize = true;
            this.lblCommunityWrite.Location = new System.Drawing.Point(192, 201);
            this.lblCommunityWrite.Name = "lblCommunityWrite";
            this.lblCommunityWrite.Size = new System.Drawing.Size(115, 13);
            this.lblCommunityWrite.TabIndex = 31;
            this.lblCommunityWrite.Text = "Comunidade de leitura:";
            // 
            // txtCommunityRead
            // 
            this.txtCommunityRead.Location = new System.Drawing.Point(22, 217);
            this.txtCommunityRead.Name = "txtCommunityRead";
            this.txtCommunityRead.Size = new System.Drawing.Size(162, 20);
            this.txtCommunityRead.TabIndex = 3;
            this.txtCommunityRead.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblCommunityRead
            // 
            this.lblCommunityRead.AutoSize = true;
            this.lblCommunityRead.Location = new System.Drawing.Point(20, 201);
            this.lblCommunityRead.Name = "lblCommunityRead";
            this.lblCommunityRead.Size = new System.Drawing.Size(115, 13);
            this.lblCommunityRead.TabIndex = 29;
            this.lblCommunityRead.Text = "Comunidade de leitura:";
            // 
            // txtEntryName
            // 
            this.txtEntryName.Location = new System.Drawing.Point(22, 113);
            this.txtEntryName.Name = "txtEntryName";
            this.txtEntryName.Size = new System.Drawing.Size(345, 20);
            this.txtEntryName.TabIndex = 1;
            this.txtEntryName.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lblSnmpName
            // 
            this.lblSnmpName.AutoSize = true;
            this.lblSnmpName.Location = new System.Drawing.Point(20, 97);
            this.lblSnmpName.Name = "lblSnmpName";
            this.lblSnmpName.Size = new System.Drawing.Size(126, 13);
            this.lblSnmpName.TabIndex = 27;
            this.lblSnmpName.Text = "Nome de entrada SNMP:";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(82, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(300, 64);
            this.lblInfo.TabIndex = 25;
            this.lblInfo.Text = "Digite corretamente as informações do protocolo SNMP e clique em adicionar. Atenção, o nome da entrada não pode ser vazio e deve ser único em todo o sistema.";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 422);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 10);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.SNMP;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            // 
            // cmbPrivacy
            // 
            this.cmbPrivacy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrivacy.Enabled = false;
            this.cmbPrivacy.FormattingEnabled = true;
            this.cmbPrivacy.Location = new System.Drawing.Point(25, 391);
            this.cmbPrivacy.Name = "cmbPrivacy";
            this.cmbPrivacy.Size = new System.Drawing.Size(159, 21);
            this.cmbPrivacy.TabIndex = 10;
            this.cmbPrivacy.SelectedIndexChanged += new System.EventHandler(this.EnableApply);
            this.cmbPrivacy.SelectedValueChanged += new System.EventHandler(this.cmbPrivacy_SelectedValueChanged);
            // 
            // cmbAuthetication
            // 
            this.cmbAuthetication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthetication.Enabled = false;
            this.cmbAuthetication.FormattingEnabled = true;
            this.cmbAuthetication.Location = new System.Drawing.Point(24, 338);
            this.cmbAuthetication.Name = "cmbAuthetication";
            this.cmbAuthetication.Size = new System.Drawing.Size(160, 21);
            this.cmbAuthetication.TabIndex = 11;
            this.cmbAuthetication.SelectedIndexChanged += new System.EventHandler(this.EnableApply);
            this.cmbAuthetication.SelectedValueChanged += new System.EventHandler(this.cmbAuthetication_SelectedValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(130, 438);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblContexName
            // 
            this.lblContexName.AutoSize = true;
            this.lblContexName.Enabled = false;
            this.lblContexName.Location = new System.Drawing.Point(195, 264);
            this.lblContexName.Name = "lblContexName";
            this.lblContexName.Size = new System.Drawing.Size(52, 13);
            this.lblContexName.TabIndex = 46;
            this.lblContexName.Text = "Contexto:";
            // 
            // txtContextName
            // 
            this.txtContextName.Enabled = false;
            this.txtContextName.Location = new System.Drawing.Point(195, 281);
            this.txtContextName.Name = "txtContextName";
            this.txtContextName.Size = new System.Drawing.Size(172, 20);
            this.txtContextName.TabIndex = 7;
            this.txtContextName.TextChanged += new System.EventHandler(this.EnableApply);
            // 
            // lbSnmpTimeOut
            // 
            this.lbSnmpTimeOut.AutoSize = true;
            this.lbSnmpTimeOut.Location = new System.Drawing.Point(20, 140);
            this.lbSnmpTimeOut.Name = "lbSnmpTimeOut";
            this.lbSnmpTimeOut.Size = new System.Drawing.Size(120, 13);
            this.lbSnmpTimeOut.TabIndex = 47;
            this.lbSnmpTimeOut.Text = "Tempo de resposta(ms):";
            // 
            // txtTimeOut
            // 
            this.txtTimeOut.Location = new System.Drawing.Point(23, 156);
            this.txtTimeOut.Name = "txtTimeOut";
            this.txtTimeOut.Size = new System.Drawing.Size(161, 20);
            this.txtTimeOut.TabIndex = 48;
            this.txtTimeOut.Text = "3000";
            this.txtTimeOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTimeOut.TextChanged += new System.EventHandler(this.EnableApply);
            this.txtTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTimeOut_KeyPress);
            // 
            // lbRetriesNumber
            // 
            this.lbRetriesNumber.AutoSize = true;
            this.lbRetriesNumber.Location = new System.Drawing.Point(196, 140);
            this.lbRetriesNumber.Name = "lbRetriesNumber";
            this.lbRetriesNumber.Size = new System.Drawing.Size(111, 13);
            this.lbRetriesNumber.TabIndex = 49;
            this.lbRetriesNumber.Text = "Número de tentativas:";
            // 
            // nudRetriesNumber
            // 
            this.nudRetriesNumber.Location = new System.Drawing.Point(199, 155);
            this.nudRetriesNumber.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudRetriesNumber.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudRetriesNumber.Name = "nudRetriesNumber";
            this.nudRetriesNumber.Size = new System.Drawing.Size(168, 20);
            this.nudRetriesNumber.TabIndex = 50;
            this.nudRetriesNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudRetriesNumber.Value = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudRetriesNumber.ValueChanged += new System.EventHandler(this.EnableApply);
            // 
            // FormAddSnmpEntries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(391, 474);
            this.Controls.Add(this.nudRetriesNumber);
            this.Controls.Add(this.lbRetriesNumber);
            this.Controls.Add(this.txtTimeOut);
            this.Controls.Add(this.lbSnmpTimeOut);
            this.Controls.Add(this.txtContextName);
            this.Controls.Add(this.lblContexName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbAuthetication);
            this.Controls.Add(this.cmbPrivacy);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblEncryption);
            this.Controls.Add(this.lblAuthentication);
            this.Controls.Add(this.txtAuthenticationPass);
            this.Controls.Add(this.lblAlthenticationPass);
            this.Controls.Add(this.txtPrivacyPass);
            this.Controls.Add(this.lblPrivacyPass);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormAddSnmpEntries";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "l";
            this.Load += new System.EventHandler(this.FormAddSnmpEntries_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetriesNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblEncryption;
        private System.Windows.Forms.Label lblAuthentication;
        private System.Windows.Forms.TextBox txtAuthenticationPass;
        private System.Windows.Forms.Label lblAlthenticationPass;
        private System.Windows.Forms.TextBox txtPrivacyPass;
        private System.Windows.Forms.Label lblPrivacyPass;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.RadioButton rbV3;
        private System.Windows.Forms.RadioButton rbV1eV2;
        private System.Windows.Forms.TextBox txtCommunityWrite;
        private System.Windows.Forms.Label lblCommunityWrite;
        private System.Windows.Forms.TextBox txtCommunityRead;
        private System.Windows.Forms.Label lblCommunityRead;
        private System.Windows.Forms.TextBox txtEntryName;
        private System.Windows.Forms.Label lblSnmpName;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbPrivacy;
        private System.Windows.Forms.ComboBox cmbAuthetication;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblContexName;
        private System.Windows.Forms.TextBox txtContextName;
        private System.Windows.Forms.Label lbSnmpTimeOut;
        private System.Windows.Forms.TextBox txtTimeOut;
        private System.Windows.Forms.Label lbRetriesNumber;
        private System.Windows.Forms.NumericUpDown nudRetriesNumber;
    }
}
