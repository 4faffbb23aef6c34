namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    partial class DomainIntegrationAdd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Printer = new System.Windows.Forms.GroupBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlLdapSettings = new System.Windows.Forms.Panel();
            this.cbxBaseDN = new System.Windows.Forms.ComboBox();
            this.btnFetchDNs = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearchSettings = new System.Windows.Forms.Button();
            this.lblRequiredFields = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblAuthType = new System.Windows.Forms.Label();
            this.lblBaseDn = new System.Windows.Forms.Label();
            this.txtBaseDn = new System.Windows.Forms.TextBox();
            this.lblLdapVersion = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.btnValidateUser = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.ckbIgnoreDomain = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.cbxLdapVersion = new System.Windows.Forms.ComboBox();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.cbxAuthType = new System.Windows.Forms.ComboBox();
            this.ckbValidCertificate = new System.Windows.Forms.CheckBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.ckbEnableSSL = new System.Windows.Forms.CheckBox();
            this.lblDomainServerAddress = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.txtDomainName = new System.Windows.Forms.TextBox();
            this.pnlGoogleCloudSettings = new System.Windows.Forms.Panel();
            this.lblGoogleCertificateInfo = new System.Windows.Forms.Label();
            this.btnGoogleTestConnection = new System.Windows.Forms.Button();
            this.lblGoogleTimeout = new System.Windows.Forms.Label();
            this.txtGoogleTimeout = new System.Windows.Forms.TextBox();
            this.ckbGoogleUseSSL = new System.Windows.Forms.CheckBox();
            this.lblGoogleRequiredFields = new System.Windows.Forms.Label();
            this.lblGoogleBaseDNExample = new System.Windows.Forms.Label();
            this.lblGoogleBaseDN = new System.Windows.Forms.Label();
            this.txtGoogleBaseDN = new System.Windows.Forms.TextBox();
            this.btnGoogleCertificate = new System.Windows.Forms.Button();
            this.lblGooglePort = new System.Windows.Forms.Label();
            this.txtGooglePort = new System.Windows.Forms.TextBox();
            this.lblGoogleDomainServerAddress = new System.Windows.Forms.Label();
            this.lblGoogleDomainName = new System.Windows.Forms.Label();
            this.txtGoogleDomainServerAddress = new System.Windows.Forms.TextBox();
            this.txtGoogleDomainName = new System.Windows.Forms.TextBox();
            this.cbxConnectionType = new System.Windows.Forms.ComboBox();
            this.lblConnectionType = new System.Windows.Forms.Label();
            this.pnlLdapSettings.SuspendLayout();
            this.pnlGoogleCloudSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(16, 48);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(467, 10);
            this.Printer.TabIndex = 85;
            this.Printer.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(13, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(248, 13);
            this.lblTitle.TabIndex = 108;
            this.lblTitle.Text = "Configurações de Conexão com o Domínio";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(23, 30);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(344, 13);
            this.lblDescription.TabIndex = 109;
            this.lblDescription.Text = "Defina os parâmetros de conexão LDAP com o controlador de domínos";
            // 
            // pnlLdapSettings
            // 
            this.pnlLdapSettings.Controls.Add(this.cbxBaseDN);
            this.pnlLdapSettings.Controls.Add(this.btnFetchDNs);
            this.pnlLdapSettings.Controls.Add(this.label1);
            this.pnlLdapSettings.Controls.Add(this.btnSearchSettings);
            this.pnlLdapSettings.Controls.Add(this.lblRequiredFields);
            this.pnlLdapSettings.Controls.Add(this.label5);
            this.pnlLdapSettings.Controls.Add(this.lblAuthType);
            this.pnlLdapSettings.Controls.Add(this.lblBaseDn);
            this.pnlLdapSettings.Controls.Add(this.txtBaseDn);
            this.pnlLdapSettings.Controls.Add(this.lblLdapVersion);
            this.pnlLdapSettings.Controls.Add(this.txtUser);
            this.pnlLdapSettings.Controls.Add(this.btnValidateUser);
            this.pnlLdapSettings.Controls.Add(this.txtPassword);
            this.pnlLdapSettings.Controls.Add(this.lblUser);
            this.pnlLdapSettings.Controls.Add(this.lblPassword);
            this.pnlLdapSettings.Controls.Add(this.ckbIgnoreDomain);
            this.pnlLdapSettings.Controls.Add(this.label4);
            this.pnlLdapSettings.Controls.Add(this.lblTimeout);
            this.pnlLdapSettings.Controls.Add(this.cbxLdapVersion);
            this.pnlLdapSettings.Controls.Add(this.txtTimeout);
            this.pnlLdapSettings.Controls.Add(this.cbxAuthType);
            this.pnlLdapSettings.Controls.Add(this.ckbValidCertificate);
            this.pnlLdapSettings.Controls.Add(this.lblPort);
            this.pnlLdapSettings.Controls.Add(this.txtPort);
            this.pnlLdapSettings.Controls.Add(this.ckbEnableSSL);
            this.pnlLdapSettings.Controls.Add(this.lblDomainServerAddress);
            this.pnlLdapSettings.Controls.Add(this.lblDomainName);
            this.pnlLdapSettings.Controls.Add(this.txtServerAddress);
            this.pnlLdapSettings.Controls.Add(this.txtDomainName);
            this.pnlLdapSettings.Location = new System.Drawing.Point(11, 91);
            this.pnlLdapSettings.Name = "pnlLdapSettings";
            this.pnlLdapSettings.Size = new System.Drawing.Size(475, 347);
            this.pnlLdapSettings.TabIndex = 115;
            // 
            // cbxBaseDN
            // 
            this.cbxBaseDN.FormattingEnabled = true;
            this.cbxBaseDN.Location = new System.Drawing.Point(17, 254);
            this.cbxBaseDN.Name = "cbxBaseDN";
            this.cbxBaseDN.Size = new System.Drawing.Size(281, 21);
            this.cbxBaseDN.TabIndex = 143;
            this.cbxBaseDN.Visible = false;
            this.cbxBaseDN.Leave += new System.EventHandler(this.cbxBaseDN_Leave);
            // 
            // btnFetchDNs
            // 
            this.btnFetchDNs.Location = new System.Drawing.Point(317, 252);
            this.btnFetchDNs.Name = "btnFetchDNs";
            this.btnFetchDNs.Size = new System.Drawing.Size(144, 23);
            this.btnFetchDNs.TabIndex = 142;
            this.btnFetchDNs.Text = "Buscar DNs";
            this.btnFetchDNs.UseVisualStyleBackColor = true;
            this.btnFetchDNs.Click += new System.EventHandler(this.btnFetchDNs_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.label1.Location = new System.Drawing.Point(315, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 12);
            this.label1.TabIndex = 141;
            this.label1.Text = "DN= Distinguished Name";
            // 
            // btnSearchSettings
            // 
            this.btnSearchSettings.Location = new System.Drawing.Point(317, 289);
            this.btnSearchSettings.Name = "btnSearchSettings";
            this.btnSearchSettings.Size = new System.Drawing.Size(144, 23);
            this.btnSearchSettings.TabIndex = 140;
            this.btnSearchSettings.Text = "Opções de Busca";
            this.btnSearchSettings.UseVisualStyleBackColor = true;
            this.btnSearchSettings.Click += new System.EventHandler(this.btnSearchSettings_Click);
            // 
            // lblRequiredFields
            // 
            this.lblRequiredFields.AutoSize = true;
            this.lblRequiredFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequiredFields.Location = new System.Drawing.Point(16, 294);
            this.lblRequiredFields.Name = "lblRequiredFields";
            this.lblRequiredFields.Size = new System.Drawing.Size(100, 13);
            this.lblRequiredFields.TabIndex = 139;
            this.lblRequiredFields.Text = "*Required Fields";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(169, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 12);
            this.label5.TabIndex = 129;
            this.label5.Text = "Ex: DC=Mycompany,DC=com";
            // 
            // lblAuthType
            // 
            this.lblAuthType.AutoSize = true;
            this.lblAuthType.Location = new System.Drawing.Point(86, 100);
            this.lblAuthType.Name = "lblAuthType";
            this.lblAuthType.Size = new System.Drawing.Size(112, 13);
            this.lblAuthType.TabIndex = 138;
            this.lblAuthType.Text = "Tipo de Autenticação:";
            // 
            // lblBaseDn
            // 
            this.lblBaseDn.AutoSize = true;
            this.lblBaseDn.Location = new System.Drawing.Point(14, 237);
            this.lblBaseDn.Name = "lblBaseDn";
            this.lblBaseDn.Size = new System.Drawing.Size(57, 13);
            this.lblBaseDn.TabIndex = 128;
            this.lblBaseDn.Text = "*Base DN:";
            // 
            // txtBaseDn
            // 
            this.txtBaseDn.Location = new System.Drawing.Point(17, 253);
            this.txtBaseDn.Name = "txtBaseDn";
            this.txtBaseDn.Size = new System.Drawing.Size(281, 20);
            this.txtBaseDn.TabIndex = 127;
            this.txtBaseDn.Leave += new System.EventHandler(this.cbxBaseDN_Leave);
            // 
            // lblLdapVersion
            // 
            this.lblLdapVersion.AutoSize = true;
            this.lblLdapVersion.Location = new System.Drawing.Point(14, 100);
            this.lblLdapVersion.Name = "lblLdapVersion";
            this.lblLdapVersion.Size = new System.Drawing.Size(43, 13);
            this.lblLdapVersion.TabIndex = 137;
            this.lblLdapVersion.Text = "Versão:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(17, 163);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(281, 20);
            this.txtUser.TabIndex = 123;
            // 
            // btnValidateUser
            // 
            this.btnValidateUser.Location = new System.Drawing.Point(317, 206);
            this.btnValidateUser.Name = "btnValidateUser";
            this.btnValidateUser.Size = new System.Drawing.Size(144, 23);
            this.btnValidateUser.TabIndex = 126;
            this.btnValidateUser.Text = "Validar usuário";
            this.btnValidateUser.UseVisualStyleBackColor = true;
            this.btnValidateUser.Click += new System.EventHandler(this.btnValidateUser_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(17, 208);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(281, 20);
            this.txtPassword.TabIndex = 124;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(14, 146);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(50, 13);
            this.lblUser.TabIndex = 133;
            this.lblUser.Text = "*Usuário:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(14, 191);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(45, 13);
            this.lblPassword.TabIndex = 134;
            this.lblPassword.Text = "*Senha:";
            // 
            // ckbIgnoreDomain
            // 
            this.ckbIgnoreDomain.AutoSize = true;
            this.ckbIgnoreDomain.Location = new System.Drawing.Point(315, 165);
            this.ckbIgnoreDomain.Name = "ckbIgnoreDomain";
            this.ckbIgnoreDomain.Size = new System.Drawing.Size(144, 17);
            this.ckbIgnoreDomain.TabIndex = 125;
            this.ckbIgnoreDomain.Text = "Utilizar DN para conexão";
            this.ckbIgnoreDomain.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(123, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(178, 12);
            this.label4.TabIndex = 135;
            this.label4.Text = "Ex: CN=Administrator,OU=User,DC=dom";
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(312, 100);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(74, 13);
            this.lblTimeout.TabIndex = 136;
            this.lblTimeout.Text = "Timeout (sec):";
            // 
            // cbxLdapVersion
            // 
            this.cbxLdapVersion.FormattingEnabled = true;
            this.cbxLdapVersion.Location = new System.Drawing.Point(17, 117);
            this.cbxLdapVersion.Name = "cbxLdapVersion";
            this.cbxLdapVersion.Size = new System.Drawing.Size(53, 21);
            this.cbxLdapVersion.TabIndex = 120;
            this.cbxLdapVersion.SelectedIndexChanged += new System.EventHandler(this.cbxLdapVersion_SelectedIndexChanged);
            // 
            // txtTimeout
            // 
            this.txtTimeout.Location = new System.Drawing.Point(315, 117);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(98, 20);
            this.txtTimeout.TabIndex = 122;
            this.txtTimeout.Text = "60";
            this.txtTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.intOnly_KeyPress);
            this.txtTimeout.Leave += new System.EventHandler(this.txtTimeout_Leave);
            // 
            // cbxAuthType
            // 
            this.cbxAuthType.FormattingEnabled = true;
            this.cbxAuthType.Location = new System.Drawing.Point(89, 117);
            this.cbxAuthType.Name = "cbxAuthType";
            this.cbxAuthType.Size = new System.Drawing.Size(209, 21);
            this.cbxAuthType.TabIndex = 121;
            // 
            // ckbValidCertificate
            // 
            this.ckbValidCertificate.AutoSize = true;
            this.ckbValidCertificate.Location = new System.Drawing.Point(314, 73);
            this.ckbValidCertificate.Name = "ckbValidCertificate";
            this.ckbValidCertificate.Size = new System.Drawing.Size(110, 17);
            this.ckbValidCertificate.TabIndex = 119;
            this.ckbValidCertificate.Text = "Validar certificado";
            this.ckbValidCertificate.UseVisualStyleBackColor = true;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(240, 54);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(35, 13);
            this.lblPort.TabIndex = 132;
            this.lblPort.Text = "Porta:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(243, 71);
            this.txtPort.MaxLength = 5;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(54, 20);
            this.txtPort.TabIndex = 117;
            this.txtPort.Text = "389";
            this.txtPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.intOnly_KeyPress);
            this.txtPort.Leave += new System.EventHandler(this.txtPort_Leave);
            // 
            // ckbEnableSSL
            // 
            this.ckbEnableSSL.AutoSize = true;
            this.ckbEnableSSL.Location = new System.Drawing.Point(314, 27);
            this.ckbEnableSSL.Name = "ckbEnableSSL";
            this.ckbEnableSSL.Size = new System.Drawing.Size(80, 17);
            this.ckbEnableSSL.TabIndex = 118;
            this.ckbEnableSSL.Text = "Utilizar SSL";
            this.ckbEnableSSL.UseVisualStyleBackColor = true;
            this.ckbEnableSSL.CheckedChanged += new System.EventHandler(this.ckbEnableSSL_CheckedChanged);
            // 
            // lblDomainServerAddress
            // 
            this.lblDomainServerAddress.AutoSize = true;
            this.lblDomainServerAddress.Location = new System.Drawing.Point(13, 54);
            this.lblDomainServerAddress.Name = "lblDomainServerAddress";
            this.lblDomainServerAddress.Size = new System.Drawing.Size(73, 13);
            this.lblDomainServerAddress.TabIndex = 131;
            this.lblDomainServerAddress.Text = "*Endereço IP:";
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Location = new System.Drawing.Point(13, 8);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(100, 13);
            this.lblDomainName.TabIndex = 130;
            this.lblDomainName.Text = "*Nome do Domínio:";
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(16, 71);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.Size = new System.Drawing.Size(220, 20);
            this.txtServerAddress.TabIndex = 116;
            // 
            // txtDomainName
            // 
            this.txtDomainName.Location = new System.Drawing.Point(16, 25);
            this.txtDomainName.Name = "txtDomainName";
            this.txtDomainName.Size = new System.Drawing.Size(281, 20);
            this.txtDomainName.TabIndex = 115;
            // 
            // pnlGoogleCloudSettings
            // 
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleCertificateInfo);
            this.pnlGoogleCloudSettings.Controls.Add(this.btnGoogleTestConnection);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleTimeout);
            this.pnlGoogleCloudSettings.Controls.Add(this.txtGoogleTimeout);
            this.pnlGoogleCloudSettings.Controls.Add(this.ckbGoogleUseSSL);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleRequiredFields);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleBaseDNExample);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleBaseDN);
            this.pnlGoogleCloudSettings.Controls.Add(this.txtGoogleBaseDN);
            this.pnlGoogleCloudSettings.Controls.Add(this.btnGoogleCertificate);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGooglePort);
            this.pnlGoogleCloudSettings.Controls.Add(this.txtGooglePort);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleDomainServerAddress);
            this.pnlGoogleCloudSettings.Controls.Add(this.lblGoogleDomainName);
            this.pnlGoogleCloudSettings.Controls.Add(this.txtGoogleDomainServerAddress);
            this.pnlGoogleCloudSettings.Controls.Add(this.txtGoogleDomainName);
            this.pnlGoogleCloudSettings.Location = new System.Drawing.Point(11, 91);
            this.pnlGoogleCloudSettings.Name = "pnlGoogleCloudSettings";
            this.pnlGoogleCloudSettings.Size = new System.Drawing.Size(475, 347);
            this.pnlGoogleCloudSettings.TabIndex = 144;
            this.pnlGoogleCloudSettings.Visible = false;
            // 
            // lblGoogleCertificateInfo
            // 
            this.lblGoogleCertificateInfo.Location = new System.Drawing.Point(15, 185);
            this.lblGoogleCertificateInfo.Name = "lblGoogleCertificateInfo";
            this.lblGoogleCertificateInfo.Size = new System.Drawing.Size(446, 89);
            this.lblGoogleCertificateInfo.TabIndex = 140;
            this.lblGoogleCertificateInfo.Text = "Informações do certificado instalado.";
            // 
            // btnGoogleTestConnection
            // 
            this.btnGoogleTestConnection.Location = new System.Drawing.Point(317, 115);
            this.btnGoogleTestConnection.Name = "btnGoogleTestConnection";
            this.btnGoogleTestConnection.Size = new System.Drawing.Size(144, 23);
            this.btnGoogleTestConnection.TabIndex = 121;
            this.btnGoogleTestConnection.Text = "Testar conexão";
            this.btnGoogleTestConnection.UseVisualStyleBackColor = true;
            this.btnGoogleTestConnection.Click += new System.EventHandler(this.btnValidateUser_Click);
            // 
            // lblGoogleTimeout
            // 
            this.lblGoogleTimeout.AutoSize = true;
            this.lblGoogleTimeout.Location = new System.Drawing.Point(311, 54);
            this.lblGoogleTimeout.Name = "lblGoogleTimeout";
            this.lblGoogleTimeout.Size = new System.Drawing.Size(74, 13);
            this.lblGoogleTimeout.TabIndex = 144;
            this.lblGoogleTimeout.Text = "Timeout (sec):";
            // 
            // txtGoogleTimeout
            // 
            this.txtGoogleTimeout.Location = new System.Drawing.Point(315, 71);
            this.txtGoogleTimeout.Name = "txtGoogleTimeout";
            this.txtGoogleTimeout.Size = new System.Drawing.Size(98, 20);
            this.txtGoogleTimeout.TabIndex = 118;
            this.txtGoogleTimeout.Text = "60";
            this.txtGoogleTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtGoogleTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.intOnly_KeyPress);
            this.txtGoogleTimeout.Leave += new System.EventHandler(this.txtTimeout_Leave);
            // 
            // ckbGoogleUseSSL
            // 
            this.ckbGoogleUseSSL.AutoSize = true;
            this.ckbGoogleUseSSL.Enabled = false;
            this.ckbGoogleUseSSL.Location = new System.Drawing.Point(314, 27);
            this.ckbGoogleUseSSL.Name = "ckbGoogleUseSSL";
            this.ckbGoogleUseSSL.Size = new System.Drawing.Size(80, 17);
            this.ckbGoogleUseSSL.TabIndex = 141;
            this.ckbGoogleUseSSL.Text = "Utilizar SSL";
            this.ckbGoogleUseSSL.UseVisualStyleBackColor = true;
            this.ckbGoogleUseSSL.CheckedChanged += new System.EventHandler(this.ckbGoogleUseSSL_CheckedChanged);
            // 
            // lblGoogleRequiredFields
            // 
            this.lblGoogleRequiredFields.AutoSize = true;
            this.lblGoogleRequiredFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGoogleRequiredFields.Location = new System.Drawing.Point(16, 294);
            this.lblGoogleRequiredFields.Name = "lblGoogleRequiredFields";
            this.lblGoogleRequiredFields.Size = new System.Drawing.Size(100, 13);
            this.lblGoogleRequiredFields.TabIndex = 139;
            this.lblGoogleRequiredFields.Text = "*Required Fields";
            // 
            // lblGoogleBaseDNExample
            // 
            this.lblGoogleBaseDNExample.AutoSize = true;
            this.lblGoogleBaseDNExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGoogleBaseDNExample.Location = new System.Drawing.Point(166, 100);
            this.lblGoogleBaseDNExample.Name = "lblGoogleBaseDNExample";
            this.lblGoogleBaseDNExample.Size = new System.Drawing.Size(132, 12);
            this.lblGoogleBaseDNExample.TabIndex = 129;
            this.lblGoogleBaseDNExample.Text = "Ex: DC=Mycompany,DC=com";
            // 
            // lblGoogleBaseDN
            // 
            this.lblGoogleBaseDN.AutoSize = true;
            this.lblGoogleBaseDN.Location = new System.Drawing.Point(14, 100);
            this.lblGoogleBaseDN.Name = "lblGoogleBaseDN";
            this.lblGoogleBaseDN.Size = new System.Drawing.Size(57, 13);
            this.lblGoogleBaseDN.TabIndex = 128;
            this.lblGoogleBaseDN.Text = "*Base DN:";
            // 
            // txtGoogleBaseDN
            // 
            this.txtGoogleBaseDN.Location = new System.Drawing.Point(17, 117);
            this.txtGoogleBaseDN.Name = "txtGoogleBaseDN";
            this.txtGoogleBaseDN.Size = new System.Drawing.Size(281, 20);
            this.txtGoogleBaseDN.TabIndex = 119;
            this.txtGoogleBaseDN.Leave += new System.EventHandler(this.cbxBaseDN_Leave);
            // 
            // btnGoogleCertificate
            // 
            this.btnGoogleCertificate.Location = new System.Drawing.Point(17, 147);
            this.btnGoogleCertificate.Name = "btnGoogleCertificate";
            this.btnGoogleCertificate.Size = new System.Drawing.Size(144, 23);
            this.btnGoogleCertificate.TabIndex = 120;
            this.btnGoogleCertificate.Text = "Importar certificado";
            this.btnGoogleCertificate.UseVisualStyleBackColor = true;
            this.btnGoogleCertificate.Click += new System.EventHandler(this.btnGoogleCertificate_Click);
            // 
            // lblGooglePort
            // 
            this.lblGooglePort.AutoSize = true;
            this.lblGooglePort.Location = new System.Drawing.Point(240, 54);
            this.lblGooglePort.Name = "lblGooglePort";
            this.lblGooglePort.Size = new System.Drawing.Size(35, 13);
            this.lblGooglePort.TabIndex = 132;
            this.lblGooglePort.Text = "Porta:";
            // 
            // txtGooglePort
            // 
            this.txtGooglePort.Location = new System.Drawing.Point(243, 71);
            this.txtGooglePort.MaxLength = 5;
            this.txtGooglePort.Name = "txtGooglePort";
            this.txtGooglePort.Size = new System.Drawing.Size(54, 20);
            this.txtGooglePort.TabIndex = 117;
            this.txtGooglePort.Text = "636";
            this.txtGooglePort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtGooglePort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            this.txtGooglePort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.intOnly_KeyPress);
            this.txtGooglePort.Leave += new System.EventHandler(this.txtPort_Leave);
            // 
            // lblGoogleDomainServerAddress
            // 
            this.lblGoogleDomainServerAddress.AutoSize = true;
            this.lblGoogleDomainServerAddress.Location = new System.Drawing.Point(13, 54);
            this.lblGoogleDomainServerAddress.Name = "lblGoogleDomainServerAddress";
            this.lblGoogleDomainServerAddress.Size = new System.Drawing.Size(73, 13);
            this.lblGoogleDomainServerAddress.TabIndex = 131;
            this.lblGoogleDomainServerAddress.Text = "*Endereço IP:";
            // 
            // lblGoogleDomainName
            // 
            this.lblGoogleDomainName.AutoSize = true;
            this.lblGoogleDomainName.Location = new System.Drawing.Point(13, 8);
            this.lblGoogleDomainName.Name = "lblGoogleDomainName";
            this.lblGoogleDomainName.Size = new System.Drawing.Size(100, 13);
            this.lblGoogleDomainName.TabIndex = 130;
            this.lblGoogleDomainName.Text = "*Nome do Domínio:";
            // 
            // txtGoogleDomainServerAddress
            // 
            this.txtGoogleDomainServerAddress.Location = new System.Drawing.Point(16, 71);
            this.txtGoogleDomainServerAddress.Name = "txtGoogleDomainServerAddress";
            this.txtGoogleDomainServerAddress.Size = new System.Drawing.Size(220, 20);
            this.txtGoogleDomainServerAddress.TabIndex = 116;
            // 
            // txtGoogleDomainName
            // 
            this.txtGoogleDomainName.Location = new System.Drawing.Point(16, 25);
            this.txtGoogleDomainName.Name = "txtGoogleDomainName";
            this.txtGoogleDomainName.Size = new System.Drawing.Size(281, 20);
            this.txtGoogleDomainName.TabIndex = 115;
            // 
            // cbxConnectionType
            // 
            this.cbxConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxConnectionType.FormattingEnabled = true;
            this.cbxConnectionType.Location = new System.Drawing.Point(119, 64);
            this.cbxConnectionType.Name = "cbxConnectionType";
            this.cbxConnectionType.Size = new System.Drawing.Size(188, 21);
            this.cbxConnectionType.TabIndex = 145;
            this.cbxConnectionType.SelectedIndexChanged += new System.EventHandler(this.cbxConnectionType_SelectedIndexChanged);
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.AutoSize = true;
            this.lblConnectionType.Location = new System.Drawing.Point(23, 67);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Size = new System.Drawing.Size(90, 13);
            this.lblConnectionType.TabIndex = 144;
            this.lblConnectionType.Text = "Tipo de conexão:";
            // 
            // DomainIntegrationAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblConnectionType);
            this.Controls.Add(this.cbxConnectionType);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.pnlGoogleCloudSettings);
            this.Controls.Add(this.pnlLdapSettings);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DomainIntegrationAdd";
            this.Size = new System.Drawing.Size(500, 445);
            this.Load += new System.EventHandler(this.DomainIntegrationAdd_Load);
            this.Leave += new System.EventHandler(this.DomainIntegrationAdd_Leave);
            this.pnlLdapSettings.ResumeLayout(false);
            this.pnlLdapSettings.PerformLayout();
            this.pnlGoogleCloudSettings.ResumeLayout(false);
            this.pnlGoogleCloudSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel pnlLdapSettings;
        private System.Windows.Forms.Label lblRequiredFields;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblAuthType;
        private System.Windows.Forms.Label lblBaseDn;
        private System.Windows.Forms.TextBox txtBaseDn;
        private System.Windows.Forms.Label lblLdapVersion;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Button btnValidateUser;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.CheckBox ckbIgnoreDomain;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.ComboBox cbxLdapVersion;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.ComboBox cbxAuthType;
        private System.Windows.Forms.CheckBox ckbValidCertificate;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.CheckBox ckbEnableSSL;
        private System.Windows.Forms.Label lblDomainServerAddress;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.TextBox txtServerAddress;
        private System.Windows.Forms.TextBox txtDomainName;
        private System.Windows.Forms.Panel pnlGoogleCloudSettings;
        private System.Windows.Forms.Label lblGoogleCertificateInfo;
        private System.Windows.Forms.Label lblGoogleRequiredFields;
        private System.Windows.Forms.Label lblGoogleBaseDNExample;
        private System.Windows.Forms.Label lblGoogleBaseDN;
        private System.Windows.Forms.TextBox txtGoogleBaseDN;
        private System.Windows.Forms.Button btnGoogleCertificate;
        private System.Windows.Forms.Label lblGooglePort;
        private System.Windows.Forms.TextBox txtGooglePort;
        private System.Windows.Forms.Label lblGoogleDomainServerAddress;
        private System.Windows.Forms.Label lblGoogleDomainName;
        private System.Windows.Forms.TextBox txtGoogleDomainServerAddress;
        private System.Windows.Forms.TextBox txtGoogleDomainName;
        private System.Windows.Forms.ComboBox cbxConnectionType;
        private System.Windows.Forms.Label lblConnectionType;
        private System.Windows.Forms.Button btnGoogleTestConnection;
        private System.Windows.Forms.Label lblGoogleTimeout;
        private System.Windows.Forms.TextBox txtGoogleTimeout;
        private System.Windows.Forms.CheckBox ckbGoogleUseSSL;
        private System.Windows.Forms.ComboBox cbxBaseDN;
        private System.Windows.Forms.Button btnFetchDNs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSearchSettings;
    }
}
