namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormDomainIntegrationProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDomainIntegrationProperties));
            this.lblDomainServerAddress = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.txtDomainServerAddress = new System.Windows.Forms.TextBox();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ckbValidCertificate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbPortNumber = new System.Windows.Forms.TextBox();
            this.ckbEnableSSL = new System.Windows.Forms.CheckBox();
            this.lblAtetion = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.ckUseWinNT = new System.Windows.Forms.CheckBox();
            this.ckUseLDAP = new System.Windows.Forms.CheckBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnValidateUser = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLoginFilter = new System.Windows.Forms.TextBox();
            this.lblLoginFilter = new System.Windows.Forms.Label();
            this.lblBaseDn = new System.Windows.Forms.Label();
            this.txtBaseDn = new System.Windows.Forms.TextBox();
            this.ckUseOpenLDAP = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblDomainServerAddress
            // 
            this.lblDomainServerAddress.AutoSize = true;
            this.lblDomainServerAddress.Location = new System.Drawing.Point(6, 46);
            this.lblDomainServerAddress.Name = "lblDomainServerAddress";
            this.lblDomainServerAddress.Size = new System.Drawing.Size(236, 13);
            this.lblDomainServerAddress.TabIndex = 65;
            this.lblDomainServerAddress.Text = "Endereço IP do servidor controlador de domínio:";
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(6, 7);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(96, 13);
            this.lblDomainName.TabIndex = 64;
            this.lblDomainName.Text = "Nome do Domínio:";
            // 
            // txtDomainServerAddress
            // 
            this.txtDomainServerAddress.Location = new System.Drawing.Point(9, 62);
            this.txtDomainServerAddress.Name = "txtDomainServerAddress";
            this.txtDomainServerAddress.Size = new System.Drawing.Size(377, 20);
            this.txtDomainServerAddress.TabIndex = 55;
            this.txtDomainServerAddress.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // txtDomainName
            // 
            this.txtDomainName.Location = new System.Drawing.Point(9, 23);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.ReadOnly = true;
            this.txtDomainName.Size = new System.Drawing.Size(377, 20);
            this.txtDomainName.TabIndex = 54;
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(9, 359);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(379, 10);
            this.Printer.TabIndex = 63;
            this.Printer.TabStop = false;
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(313, 379);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 61;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(151, 379);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 69;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(232, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 62;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ckbValidCertificate
            // 
            this.ckbValidCertificate.AutoSize = true;
            this.ckbValidCertificate.Enabled = false;
            this.ckbValidCertificate.Location = new System.Drawing.Point(211, 115);
            this.ckbValidCertificate.Name = "ckbValidCertificate";
            this.ckbValidCertificate.Size = new System.Drawing.Size(110, 17);
            this.ckbValidCertificate.TabIndex = 81;
            this.ckbValidCertificate.Text = "Validar certificado";
            this.ckbValidCertificate.UseVisualStyleBackColor = true;
            this.ckbValidCertificate.CheckedChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(110, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 80;
            this.label1.Text = "Porta:";
            // 
            // txbPortNumber
            // 
            this.txbPortNumber.Enabled = false;
            this.txbPortNumber.Location = new System.Drawing.Point(151, 113);
            this.txbPortNumber.Name = "txbPortNumber";
            this.txbPortNumber.Size = new System.Drawing.Size(51, 20);
            this.txbPortNumber.TabIndex = 79;
            this.txbPortNumber.Text = "389";
            this.txbPortNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbPortNumber.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // ckbEnableSSL
            // 
            this.ckbEnableSSL.AutoSize = true;
            this.ckbEnableSSL.Location = new System.Drawing.Point(10, 115);
            this.ckbEnableSSL.Name = "ckbEnableSSL";
            this.ckbEnableSSL.Size = new System.Drawing.Size(87, 17);
            this.ckbEnableSSL.TabIndex = 78;
            this.ckbEnableSSL.Text = "Habilitar SSL";
            this.ckbEnableSSL.UseVisualStyleBackColor = true;
            this.ckbEnableSSL.CheckedChanged += new System.EventHandler(this.ckbEnableSSL_CheckedChanged);
            this.ckbEnableSSL.EnabledChanged += new System.EventHandler(this.ckbEnableSSL_EnabledChanged);
            this.ckbEnableSSL.CheckedChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // lblAtetion
            // 
            this.lblAtetion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAtetion.Location = new System.Drawing.Point(7, 296);
            this.lblAtetion.Name = "lblAtetion";
            this.lblAtetion.Size = new System.Drawing.Size(376, 60);
            this.lblAtetion.TabIndex = 77;
            this.lblAtetion.Text = "Atenção: O usuário e senha serão salvos de forma segura pela aplicação para validação de usuários e pesquisas no controlador de domínio. Recomenda-se que a senha não expire.";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(198, 140);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(41, 13);
            this.lblPassword.TabIndex = 76;
            this.lblPassword.Text = "Senha:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(7, 141);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(115, 13);
            this.lblUser.TabIndex = 75;
            this.lblUser.Text = "Usuário para pesquisa:";
            // 
            // ckUseWinNT
            // 
            this.ckUseWinNT.AutoSize = true;
            this.ckUseWinNT.Location = new System.Drawing.Point(127, 91);
            this.ckUseWinNT.Name = "ckUseWinNT";
            this.ckUseWinNT.Size = new System.Drawing.Size(94, 17);
            this.ckUseWinNT.TabIndex = 71;
            this.ckUseWinNT.Text = "Utilizar WinNT";
            this.ckUseWinNT.UseVisualStyleBackColor = true;
            this.ckUseWinNT.CheckedChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // ckUseLDAP
            // 
            this.ckUseLDAP.AutoSize = true;
            this.ckUseLDAP.Location = new System.Drawing.Point(10, 90);
            this.ckUseLDAP.Name = "ckUseLDAP";
            this.ckUseLDAP.Size = new System.Drawing.Size(88, 17);
            this.ckUseLDAP.TabIndex = 70;
            this.ckUseLDAP.Text = "Utilizar LDAP";
            this.ckUseLDAP.UseVisualStyleBackColor = true;
            this.ckUseLDAP.CheckedChanged += new System.EventHandler(this.ckLDAP_CheckedChanged);
            this.ckUseLDAP.CheckedChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(10, 157);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(185, 20);
            this.txtUser.TabIndex = 72;
            this.txtUser.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(207, 157);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(179, 20);
            this.txtPassword.TabIndex = 73;
            this.txtPassword.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // btnValidateUser
            // 
            this.btnValidateUser.Location = new System.Drawing.Point(272, 266);
            this.btnValidateUser.Name = "btnValidateUser";
            this.btnValidateUser.Size = new System.Drawing.Size(117, 23);
            this.btnValidateUser.TabIndex = 74;
            this.btnValidateUser.Text = "Validar usuário";
            this.btnValidateUser.UseVisualStyleBackColor = true;
            this.btnValidateUser.Click += new System.EventHandler(this.btnValidateUser_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(205, 244);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(46, 12);
            this.label6.TabIndex = 89;
            this.label6.Text = "Ex: uid,cn";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(10, 244);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 12);
            this.label5.TabIndex = 88;
            this.label5.Text = "Ex: DC=Mycompany,DC=com";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 180);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(178, 12);
            this.label4.TabIndex = 87;
            this.label4.Text = "Ex: CN=Administrator,CN=User,DC=dom";
            // 
            // txtLoginFilter
            // 
            this.txtLoginFilter.Enabled = false;
            this.txtLoginFilter.Location = new System.Drawing.Point(207, 221);
            this.txtLoginFilter.Name = "txtLoginFilter";
            this.txtLoginFilter.Size = new System.Drawing.Size(179, 20);
            this.txtLoginFilter.TabIndex = 86;
            this.txtLoginFilter.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // lblLoginFilter
            // 
            this.lblLoginFilter.AutoSize = true;
            this.lblLoginFilter.Enabled = false;
            this.lblLoginFilter.Location = new System.Drawing.Point(204, 203);
            this.lblLoginFilter.Name = "lblLoginFilter";
            this.lblLoginFilter.Size = new System.Drawing.Size(132, 13);
            this.lblLoginFilter.TabIndex = 85;
            this.lblLoginFilter.Text = "Filtro de pesquisa de login:";
            // 
            // lblBaseDn
            // 
            this.lblBaseDn.AutoSize = true;
            this.lblBaseDn.Enabled = false;
            this.lblBaseDn.Location = new System.Drawing.Point(9, 203);
            this.lblBaseDn.Name = "lblBaseDn";
            this.lblBaseDn.Size = new System.Drawing.Size(53, 13);
            this.lblBaseDn.TabIndex = 84;
            this.lblBaseDn.Text = "Base DN:";
            // 
            // txtBaseDn
            // 
            this.txtBaseDn.Enabled = false;
            this.txtBaseDn.Location = new System.Drawing.Point(12, 221);
            this.txtBaseDn.Name = "txtBaseDn";
            this.txtBaseDn.Size = new System.Drawing.Size(185, 20);
            this.txtBaseDn.TabIndex = 83;
            this.txtBaseDn.TextChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // ckUseOpenLDAP
            // 
            this.ckUseOpenLDAP.AutoSize = true;
            this.ckUseOpenLDAP.Location = new System.Drawing.Point(246, 91);
            this.ckUseOpenLDAP.Name = "ckUseOpenLDAP";
            this.ckUseOpenLDAP.Size = new System.Drawing.Size(114, 17);
            this.ckUseOpenLDAP.TabIndex = 82;
            this.ckUseOpenLDAP.Text = "Utilizar OpenLDAP";
            this.ckUseOpenLDAP.UseVisualStyleBackColor = true;
            this.ckUseOpenLDAP.CheckedChanged += new System.EventHandler(this.ckLDAP_CheckedChanged);
            this.ckUseOpenLDAP.CheckedChanged += new System.EventHandler(this.BtnApply_Enable);
            // 
            // FormDomainIntegrationProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 412);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtLoginFilter);
            this.Controls.Add(this.lblLoginFilter);
            this.Controls.Add(this.lblBaseDn);
            this.Controls.Add(this.txtBaseDn);
            this.Controls.Add(this.ckUseOpenLDAP);
            this.Controls.Add(this.ckbValidCertificate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txbPortNumber);
            this.Controls.Add(this.ckbEnableSSL);
            this.Controls.Add(this.lblAtetion);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.ckUseWinNT);
            this.Controls.Add(this.ckUseLDAP);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnValidateUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDomainServerAddress);
            this.Controls.Add(this.lblDomainName);
            this.Controls.Add(this.txtDomainServerAddress);
            this.Controls.Add(this.txtDomainName);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.Printer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDomainIntegrationProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - Propriedades do Domínio";
            this.Load += new System.EventHandler(this.FormDomainIntegrationProperties_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDomainServerAddress;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.TextBox txtDomainServerAddress;
        private System.Windows.Forms.TextBox txtDomainName;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox ckbValidCertificate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txbPortNumber;
        private System.Windows.Forms.CheckBox ckbEnableSSL;
        private System.Windows.Forms.Label lblAtetion;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.CheckBox ckUseWinNT;
        private System.Windows.Forms.CheckBox ckUseLDAP;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnValidateUser;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtLoginFilter;
        private System.Windows.Forms.Label lblLoginFilter;
        private System.Windows.Forms.Label lblBaseDn;
        private System.Windows.Forms.TextBox txtBaseDn;
        private System.Windows.Forms.CheckBox ckUseOpenLDAP;
    }
}
