namespace tormeTro.Host.Tools.TroubleshootTool.UI
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabTormeTroHost = new System.Windows.Forms.TabPage();
            this.lblAutenticationType = new System.Windows.Forms.Label();
            this.pnlHostServerResponse = new System.Windows.Forms.Panel();
            this.btnHostCopyServerResponse = new System.Windows.Forms.Button();
            this.lblAccountsValue = new System.Windows.Forms.Label();
            this.lblAccounts = new System.Windows.Forms.Label();
            this.lblMFDPoliciesValue = new System.Windows.Forms.Label();
            this.lblMFDPolicies = new System.Windows.Forms.Label();
            this.lblPrintPoliciesValue = new System.Windows.Forms.Label();
            this.lblPrintPolicies = new System.Windows.Forms.Label();
            this.lblPrivateQuotaValue = new System.Windows.Forms.Label();
            this.lblPrivateQuota = new System.Windows.Forms.Label();
            this.lblQuotaValue = new System.Windows.Forms.Label();
            this.lblQuota = new System.Windows.Forms.Label();
            this.lblUserLogon = new System.Windows.Forms.Label();
            this.lblUserFullName = new System.Windows.Forms.Label();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.btnHostAuthenticate = new System.Windows.Forms.Button();
            this.lblHostAuthenticationParam2 = new System.Windows.Forms.Label();
            this.txtHostAuthenticationParam2 = new System.Windows.Forms.TextBox();
            this.lblHostAuthenticationParam1 = new System.Windows.Forms.Label();
            this.txtHostAuthenticationParam1 = new System.Windows.Forms.TextBox();
            this.cbxHostAuthenticationType = new System.Windows.Forms.ComboBox();
            this.lblHostPort = new System.Windows.Forms.Label();
            this.txtHostPort = new System.Windows.Forms.TextBox();
            this.lblHostServerAddress = new System.Windows.Forms.Label();
            this.txtHostServerAddress = new System.Windows.Forms.TextBox();
            this.cbxHostConnectionType = new System.Windows.Forms.ComboBox();
            this.lblHostConnection = new System.Windows.Forms.Label();
            this.tabTormeTroReleaser = new System.Windows.Forms.TabPage();
            this.pnlReleaserServerResponse = new System.Windows.Forms.Panel();
            this.lblPrintersValue = new System.Windows.Forms.Label();
            this.lblPrinters = new System.Windows.Forms.Label();
            this.btnReleaserCopyServerResponse = new System.Windows.Forms.Button();
            this.lblDelegatedDocumentsValue = new System.Windows.Forms.Label();
            this.lblDelegatedDocuments = new System.Windows.Forms.Label();
            this.lblSharedDocumentsValue = new System.Windows.Forms.Label();
            this.lblSharedDocuments = new System.Windows.Forms.Label();
            this.lblPublicDocumentsValue = new System.Windows.Forms.Label();
            this.lblPublicDocuments = new System.Windows.Forms.Label();
            this.lblSavedDocumentsValue = new System.Windows.Forms.Label();
            this.lblSavedDocuments = new System.Windows.Forms.Label();
            this.lblPendingDocumentsValue = new System.Windows.Forms.Label();
            this.lblPendingDocuments = new System.Windows.Forms.Label();
            this.lblReleaserUserLogon = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReleaserGetDocuments = new System.Windows.Forms.Button();
            this.lblReleaserUser = new System.Windows.Forms.Label();
            this.txtReleaserUser = new System.Windows.Forms.TextBox();
            this.lblReleaserDomain = new System.Windows.Forms.Label();
            this.txtReleaserDomain = new System.Windows.Forms.TextBox();
            this.lblReleaserPort = new System.Windows.Forms.Label();
            this.txtReleaserPort = new System.Windows.Forms.TextBox();
            this.lblReleaserServerAddress = new System.Windows.Forms.Label();
            this.txtReleaserServerAddress = new System.Windows.Forms.TextBox();
            this.cbxReleaserConnectionType = new System.Windows.Forms.ComboBox();
            this.lblReleaserConnection = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.txtPortCustom = new System.Windows.Forms.TextBox();
            this.lblPortcustom = new System.Windows.Forms.Label();
            this.cbxPortstestType = new System.Windows.Forms.ComboBox();
            this.lblPortsTestType = new System.Windows.Forms.Label();
            this.txtServerAddressPorts = new System.Windows.Forms.TextBox();
            this.lblPortsServerAddress = new System.Windows.Forms.Label();
            this.btnCheckPorts = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblPing = new System.Windows.Forms.Label();
            this.lvlPortsResult = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languagueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl.SuspendLayout();
            this.tabTormeTroHost.SuspendLayout();
            this.pnlHostServerResponse.SuspendLayout();
            this.tabTormeTroReleaser.SuspendLayout();
            this.pnlReleaserServerResponse.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabTormeTroHost);
            this.tabControl.Controls.Add(this.tabTormeTroReleaser);
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.Location = new System.Drawing.Point(16, 92);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(20, 6);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(824, 493);
            this.tabControl.TabIndex = 0;
            // 
            // tabTormeTroHost
            // 
            this.tabTormeTroHost.Controls.Add(this.lblAutenticationType);
            this.tabTormeTroHost.Controls.Add(this.pnlHostServerResponse);
            this.tabTormeTroHost.Controls.Add(this.Printer);
            this.tabTormeTroHost.Controls.Add(this.btnHostAuthenticate);
            this.tabTormeTroHost.Controls.Add(this.lblHostAuthenticationParam2);
            this.tabTormeTroHost.Controls.Add(this.txtHostAuthenticationParam2);
            this.tabTormeTroHost.Controls.Add(this.lblHostAuthenticationParam1);
            this.tabTormeTroHost.Controls.Add(this.txtHostAuthenticationParam1);
            this.tabTormeTroHost.Controls.Add(this.cbxHostAuthenticationType);
            this.tabTormeTroHost.Controls.Add(this.lblHostPort);
            this.tabTormeTroHost.Controls.Add(this.txtHostPort);
            this.tabTormeTroHost.Controls.Add(this.lblHostServerAddress);
            this.tabTormeTroHost.Controls.Add(this.txtHostServerAddress);
            this.tabTormeTroHost.Controls.Add(this.cbxHostConnectionType);
            this.tabTormeTroHost.Controls.Add(this.lblHostConnection);
            this.tabTormeTroHost.Location = new System.Drawing.Point(4, 32);
            this.tabTormeTroHost.Name = "tabTormeTroHost";
            this.tabTormeTroHost.Padding = new System.Windows.Forms.Padding(3);
            this.tabTormeTroHost.Size = new System.Drawing.Size(816, 457);
            this.tabTormeTroHost.TabIndex = 0;
            this.tabTormeTroHost.Text = "tormeTro Host";
            this.tabTormeTroHost.UseVisualStyleBackColor = true;
            // 
            // lblAutenticationType
            // 
            this.lblAutenticationType.AutoSize = true;
            this.lblAutenticationType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblAutenticationType.Location = new System.Drawing.Point(33, 178);
            this.lblAutenticationType.Name = "lblAutenticationType";
            this.lblAutenticationType.Size = new System.Drawing.Size(138, 19);
            this.lblAutenticationType.TabIndex = 93;
            this.lblAutenticationType.Text = "Tipo de autenticação:";
            // 
            // pnlHostServerResponse
            // 
            this.pnlHostServerResponse.Controls.Add(this.btnHostCopyServerResponse);
            this.pnlHostServerResponse.Controls.Add(this.lblAccountsValue);
            this.pnlHostServerResponse.Controls.Add(this.lblAccounts);
            this.pnlHostServerResponse.Controls.Add(this.lblMFDPoliciesValue);
            this.pnlHostServerResponse.Controls.Add(this.lblMFDPolicies);
            this.pnlHostServerResponse.Controls.Add(this.lblPrintPoliciesValue);
            this.pnlHostServerResponse.Controls.Add(this.lblPrintPolicies);
            this.pnlHostServerResponse.Controls.Add(this.lblPrivateQuotaValue);
            this.pnlHostServerResponse.Controls.Add(this.lblPrivateQuota);
            this.pnlHostServerResponse.Controls.Add(this.lblQuotaValue);
            this.pnlHostServerResponse.Controls.Add(this.lblQuota);
            this.pnlHostServerResponse.Controls.Add(this.lblUserLogon);
            this.pnlHostServerResponse.Controls.Add(this.lblUserFullName);
            this.pnlHostServerResponse.Location = new System.Drawing.Point(397, 42);
            this.pnlHostServerResponse.Name = "pnlHostServerResponse";
            this.pnlHostServerResponse.Size = new System.Drawing.Size(380, 385);
            this.pnlHostServerResponse.TabIndex = 92;
            this.pnlHostServerResponse.Visible = false;
            // 
            // btnHostCopyServerResponse
            // 
            this.btnHostCopyServerResponse.Location = new System.Drawing.Point(3, 286);
            this.btnHostCopyServerResponse.Name = "btnHostCopyServerResponse";
            this.btnHostCopyServerResponse.Size = new System.Drawing.Size(205, 30);
            this.btnHostCopyServerResponse.TabIndex = 104;
            this.btnHostCopyServerResponse.Text = "Copiar retorno do servidor";
            this.btnHostCopyServerResponse.UseVisualStyleBackColor = true;
            this.btnHostCopyServerResponse.Click += new System.EventHandler(this.btnHostCopyServerResponse_Click);
            // 
            // lblAccountsValue
            // 
            this.lblAccountsValue.AutoSize = true;
            this.lblAccountsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblAccountsValue.Location = new System.Drawing.Point(189, 240);
            this.lblAccountsValue.Name = "lblAccountsValue";
            this.lblAccountsValue.Size = new System.Drawing.Size(40, 19);
            this.lblAccountsValue.TabIndex = 103;
            this.lblAccountsValue.Text = "Ativa";
            // 
            // lblAccounts
            // 
            this.lblAccounts.AutoSize = true;
            this.lblAccounts.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblAccounts.Location = new System.Drawing.Point(4, 240);
            this.lblAccounts.Name = "lblAccounts";
            this.lblAccounts.Size = new System.Drawing.Size(55, 19);
            this.lblAccounts.TabIndex = 102;
            this.lblAccounts.Text = "Contas:";
            // 
            // lblMFDPoliciesValue
            // 
            this.lblMFDPoliciesValue.AutoSize = true;
            this.lblMFDPoliciesValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMFDPoliciesValue.Location = new System.Drawing.Point(189, 204);
            this.lblMFDPoliciesValue.Name = "lblMFDPoliciesValue";
            this.lblMFDPoliciesValue.Size = new System.Drawing.Size(40, 19);
            this.lblMFDPoliciesValue.TabIndex = 101;
            this.lblMFDPoliciesValue.Text = "Ativa";
            // 
            // lblMFDPolicies
            // 
            this.lblMFDPolicies.AutoSize = true;
            this.lblMFDPolicies.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMFDPolicies.Location = new System.Drawing.Point(4, 204);
            this.lblMFDPolicies.Name = "lblMFDPolicies";
            this.lblMFDPolicies.Size = new System.Drawing.Size(113, 19);
            this.lblMFDPolicies.TabIndex = 100;
            this.lblMFDPolicies.Text = "Políticas de MFD:";
            // 
            // lblPrintPoliciesValue
            // 
            this.lblPrintPoliciesValue.AutoSize = true;
            this.lblPrintPoliciesValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrintPoliciesValue.Location = new System.Drawing.Point(189, 167);
            this.lblPrintPoliciesValue.Name = "lblPrintPoliciesValue";
            this.lblPrintPoliciesValue.Size = new System.Drawing.Size(40, 19);
            this.lblPrintPoliciesValue.TabIndex = 99;
            this.lblPrintPoliciesValue.Text = "Ativa";
            // 
            // lblPrintPolicies
            // 
            this.lblPrintPolicies.AutoSize = true;
            this.lblPrintPolicies.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrintPolicies.Location = new System.Drawing.Point(4, 168);
            this.lblPrintPolicies.Name = "lblPrintPolicies";
            this.lblPrintPolicies.Size = new System.Drawing.Size(145, 19);
            this.lblPrintPolicies.TabIndex = 98;
            this.lblPrintPolicies.Text = "Políticas de impressão:";
            // 
            // lblPrivateQuotaValue
            // 
            this.lblPrivateQuotaValue.AutoSize = true;
            this.lblPrivateQuotaValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrivateQuotaValue.Location = new System.Drawing.Point(189, 131);
            this.lblPrivateQuotaValue.Name = "lblPrivateQuotaValue";
            this.lblPrivateQuotaValue.Size = new System.Drawing.Size(40, 19);
            this.lblPrivateQuotaValue.TabIndex = 97;
            this.lblPrivateQuotaValue.Text = "Ativa";
            // 
            // lblPrivateQuota
            // 
            this.lblPrivateQuota.AutoSize = true;
            this.lblPrivateQuota.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrivateQuota.Location = new System.Drawing.Point(4, 131);
            this.lblPrivateQuota.Name = "lblPrivateQuota";
            this.lblPrivateQuota.Size = new System.Drawing.Size(90, 19);
            this.lblPrivateQuota.TabIndex = 96;
            this.lblPrivateQuota.Text = "Cota privada:";
            // 
            // lblQuotaValue
            // 
            this.lblQuotaValue.AutoSize = true;
            this.lblQuotaValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblQuotaValue.Location = new System.Drawing.Point(189, 96);
            this.lblQuotaValue.Name = "lblQuotaValue";
            this.lblQuotaValue.Size = new System.Drawing.Size(40, 19);
            this.lblQuotaValue.TabIndex = 95;
            this.lblQuotaValue.Text = "Ativa";
            // 
            // lblQuota
            // 
            this.lblQuota.AutoSize = true;
            this.lblQuota.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblQuota.Location = new System.Drawing.Point(4, 96);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(41, 19);
            this.lblQuota.TabIndex = 94;
            this.lblQuota.Text = "Cota:";
            // 
            // lblUserLogon
            // 
            this.lblUserLogon.AutoSize = true;
            this.lblUserLogon.Font = new System.Drawing.Font("Segoe UI", 13F);
            this.lblUserLogon.ForeColor = System.Drawing.Color.Black;
            this.lblUserLogon.Location = new System.Drawing.Point(3, 41);
            this.lblUserLogon.Name = "lblUserLogon";
            this.lblUserLogon.Size = new System.Drawing.Size(164, 25);
            this.lblUserLogon.TabIndex = 93;
            this.lblUserLogon.Text = "domain\\user.logon";
            // 
            // lblUserFullName
            // 
            this.lblUserFullName.AutoSize = true;
            this.lblUserFullName.Font = new System.Drawing.Font("Segoe UI Semilight", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserFullName.ForeColor = System.Drawing.Color.Black;
            this.lblUserFullName.Location = new System.Drawing.Point(3, 11);
            this.lblUserFullName.Name = "lblUserFullName";
            this.lblUserFullName.Size = new System.Drawing.Size(140, 30);
            this.lblUserFullName.TabIndex = 92;
            this.lblUserFullName.Text = "User fullname";
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(353, 22);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(5, 406);
            this.Printer.TabIndex = 91;
            this.Printer.TabStop = false;
            // 
            // btnHostAuthenticate
            // 
            this.btnHostAuthenticate.Enabled = false;
            this.btnHostAuthenticate.Location = new System.Drawing.Point(211, 379);
            this.btnHostAuthenticate.Name = "btnHostAuthenticate";
            this.btnHostAuthenticate.Size = new System.Drawing.Size(105, 30);
            this.btnHostAuthenticate.TabIndex = 11;
            this.btnHostAuthenticate.Text = "Autenticar";
            this.btnHostAuthenticate.UseVisualStyleBackColor = true;
            this.btnHostAuthenticate.Visible = false;
            this.btnHostAuthenticate.Click += new System.EventHandler(this.btnHostAuthenticate_Click);
            // 
            // lblHostAuthenticationParam2
            // 
            this.lblHostAuthenticationParam2.AutoSize = true;
            this.lblHostAuthenticationParam2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHostAuthenticationParam2.Location = new System.Drawing.Point(33, 304);
            this.lblHostAuthenticationParam2.Name = "lblHostAuthenticationParam2";
            this.lblHostAuthenticationParam2.Size = new System.Drawing.Size(49, 19);
            this.lblHostAuthenticationParam2.TabIndex = 10;
            this.lblHostAuthenticationParam2.Text = "Senha:";
            this.lblHostAuthenticationParam2.Visible = false;
            // 
            // txtHostAuthenticationParam2
            // 
            this.txtHostAuthenticationParam2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostAuthenticationParam2.Location = new System.Drawing.Point(37, 333);
            this.txtHostAuthenticationParam2.Name = "txtHostAuthenticationParam2";
            this.txtHostAuthenticationParam2.Size = new System.Drawing.Size(279, 25);
            this.txtHostAuthenticationParam2.TabIndex = 9;
            this.txtHostAuthenticationParam2.UseSystemPasswordChar = true;
            this.txtHostAuthenticationParam2.Visible = false;
            this.txtHostAuthenticationParam2.TextChanged += new System.EventHandler(this.ValidateHostParameters);
            // 
            // lblHostAuthenticationParam1
            // 
            this.lblHostAuthenticationParam1.AutoSize = true;
            this.lblHostAuthenticationParam1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHostAuthenticationParam1.Location = new System.Drawing.Point(33, 240);
            this.lblHostAuthenticationParam1.Name = "lblHostAuthenticationParam1";
            this.lblHostAuthenticationParam1.Size = new System.Drawing.Size(59, 19);
            this.lblHostAuthenticationParam1.TabIndex = 8;
            this.lblHostAuthenticationParam1.Text = "Usuário:";
            this.lblHostAuthenticationParam1.Visible = false;
            // 
            // txtHostAuthenticationParam1
            // 
            this.txtHostAuthenticationParam1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostAuthenticationParam1.Location = new System.Drawing.Point(37, 269);
            this.txtHostAuthenticationParam1.Name = "txtHostAuthenticationParam1";
            this.txtHostAuthenticationParam1.Size = new System.Drawing.Size(279, 25);
            this.txtHostAuthenticationParam1.TabIndex = 7;
            this.txtHostAuthenticationParam1.Visible = false;
            this.txtHostAuthenticationParam1.TextChanged += new System.EventHandler(this.ValidateHostParameters);
            // 
            // cbxHostAuthenticationType
            // 
            this.cbxHostAuthenticationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHostAuthenticationType.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxHostAuthenticationType.FormattingEnabled = true;
            this.cbxHostAuthenticationType.Items.AddRange(new object[] {
            "Usuário e senha",
            "PIN",
            "PIN + PIN Seguro",
            "Identificador físico",
            "Identificador físico + PIN Seguro"});
            this.cbxHostAuthenticationType.Location = new System.Drawing.Point(37, 206);
            this.cbxHostAuthenticationType.Name = "cbxHostAuthenticationType";
            this.cbxHostAuthenticationType.Size = new System.Drawing.Size(279, 25);
            this.cbxHostAuthenticationType.TabIndex = 6;
            this.cbxHostAuthenticationType.SelectedIndexChanged += new System.EventHandler(this.cbxHostAuthenticationType_SelectedIndexChanged);
            // 
            // lblHostPort
            // 
            this.lblHostPort.AutoSize = true;
            this.lblHostPort.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHostPort.Location = new System.Drawing.Point(235, 110);
            this.lblHostPort.Name = "lblHostPort";
            this.lblHostPort.Size = new System.Drawing.Size(44, 19);
            this.lblHostPort.TabIndex = 5;
            this.lblHostPort.Text = "Porta:";
            // 
            // txtHostPort
            // 
            this.txtHostPort.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostPort.Location = new System.Drawing.Point(239, 139);
            this.txtHostPort.Name = "txtHostPort";
            this.txtHostPort.Size = new System.Drawing.Size(77, 25);
            this.txtHostPort.TabIndex = 4;
            this.txtHostPort.TextChanged += new System.EventHandler(this.ValidateHostParameters);
            // 
            // lblHostServerAddress
            // 
            this.lblHostServerAddress.AutoSize = true;
            this.lblHostServerAddress.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHostServerAddress.Location = new System.Drawing.Point(33, 110);
            this.lblHostServerAddress.Name = "lblHostServerAddress";
            this.lblHostServerAddress.Size = new System.Drawing.Size(141, 19);
            this.lblHostServerAddress.TabIndex = 3;
            this.lblHostServerAddress.Text = "Endereço do servidor:";
            // 
            // txtHostServerAddress
            // 
            this.txtHostServerAddress.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHostServerAddress.Location = new System.Drawing.Point(37, 139);
            this.txtHostServerAddress.Name = "txtHostServerAddress";
            this.txtHostServerAddress.Size = new System.Drawing.Size(196, 25);
            this.txtHostServerAddress.TabIndex = 2;
            this.txtHostServerAddress.TextChanged += new System.EventHandler(this.ValidateHostParameters);
            // 
            // cbxHostConnectionType
            // 
            this.cbxHostConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHostConnectionType.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxHostConnectionType.FormattingEnabled = true;
            this.cbxHostConnectionType.Items.AddRange(new object[] {
            "DCS",
            "HTTP (Nancy)"});
            this.cbxHostConnectionType.Location = new System.Drawing.Point(37, 70);
            this.cbxHostConnectionType.Name = "cbxHostConnectionType";
            this.cbxHostConnectionType.Size = new System.Drawing.Size(279, 25);
            this.cbxHostConnectionType.TabIndex = 1;
            this.cbxHostConnectionType.SelectedIndexChanged += new System.EventHandler(this.cbxHostConnectionType_SelectedIndexChanged);
            // 
            // lblHostConnection
            // 
            this.lblHostConnection.AutoSize = true;
            this.lblHostConnection.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblHostConnection.Location = new System.Drawing.Point(33, 42);
            this.lblHostConnection.Name = "lblHostConnection";
            this.lblHostConnection.Size = new System.Drawing.Size(65, 19);
            this.lblHostConnection.TabIndex = 0;
            this.lblHostConnection.Text = "Conexão:";
            // 
            // tabTormeTroReleaser
            // 
            this.tabTormeTroReleaser.Controls.Add(this.pnlReleaserServerResponse);
            this.tabTormeTroReleaser.Controls.Add(this.groupBox1);
            this.tabTormeTroReleaser.Controls.Add(this.btnReleaserGetDocuments);
            this.tabTormeTroReleaser.Controls.Add(this.lblReleaserUser);
            this.tabTormeTroReleaser.Controls.Add(this.txtReleaserUser);
            this.tabTormeTroReleaser.Controls.Add(this.lblReleaserDomain);
            this.tabTormeTroReleaser.Controls.Add(this.txtReleaserDomain);
            this.tabTormeTroReleaser.Controls.Add(this.lblReleaserPort);
            this.tabTormeTroReleaser.Controls.Add(this.txtReleaserPort);
            this.tabTormeTroReleaser.Controls.Add(this.lblReleaserServerAddress);
            this.tabTormeTroReleaser.Controls.Add(this.txtReleaserServerAddress);
            this.tabTormeTroReleaser.Controls.Add(this.cbxReleaserConnectionType);
            this.tabTormeTroReleaser.Controls.Add(this.lblReleaserConnection);
            this.tabTormeTroReleaser.Location = new System.Drawing.Point(4, 32);
            this.tabTormeTroReleaser.Name = "tabTormeTroReleaser";
            this.tabTormeTroReleaser.Padding = new System.Windows.Forms.Padding(3);
            this.tabTormeTroReleaser.Size = new System.Drawing.Size(816, 457);
            this.tabTormeTroReleaser.TabIndex = 1;
            this.tabTormeTroReleaser.Text = "tormeTro Releaser";
            this.tabTormeTroReleaser.UseVisualStyleBackColor = true;
            // 
            // pnlReleaserServerResponse
            // 
            this.pnlReleaserServerResponse.Controls.Add(this.lblPrintersValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblPrinters);
            this.pnlReleaserServerResponse.Controls.Add(this.btnReleaserCopyServerResponse);
            this.pnlReleaserServerResponse.Controls.Add(this.lblDelegatedDocumentsValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblDelegatedDocuments);
            this.pnlReleaserServerResponse.Controls.Add(this.lblSharedDocumentsValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblSharedDocuments);
            this.pnlReleaserServerResponse.Controls.Add(this.lblPublicDocumentsValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblPublicDocuments);
            this.pnlReleaserServerResponse.Controls.Add(this.lblSavedDocumentsValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblSavedDocuments);
            this.pnlReleaserServerResponse.Controls.Add(this.lblPendingDocumentsValue);
            this.pnlReleaserServerResponse.Controls.Add(this.lblPendingDocuments);
            this.pnlReleaserServerResponse.Controls.Add(this.lblReleaserUserLogon);
            this.pnlReleaserServerResponse.Location = new System.Drawing.Point(397, 42);
            this.pnlReleaserServerResponse.Name = "pnlReleaserServerResponse";
            this.pnlReleaserServerResponse.Size = new System.Drawing.Size(380, 385);
            this.pnlReleaserServerResponse.TabIndex = 106;
            this.pnlReleaserServerResponse.Visible = false;
            // 
            // lblPrintersValue
            // 
            this.lblPrintersValue.AutoSize = true;
            this.lblPrintersValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrintersValue.Location = new System.Drawing.Point(87, 253);
            this.lblPrintersValue.Name = "lblPrintersValue";
            this.lblPrintersValue.Size = new System.Drawing.Size(17, 19);
            this.lblPrintersValue.TabIndex = 106;
            this.lblPrintersValue.Text = "0";
            // 
            // lblPrinters
            // 
            this.lblPrinters.AutoSize = true;
            this.lblPrinters.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPrinters.Location = new System.Drawing.Point(4, 253);
            this.lblPrinters.Name = "lblPrinters";
            this.lblPrinters.Size = new System.Drawing.Size(86, 19);
            this.lblPrinters.TabIndex = 105;
            this.lblPrinters.Text = "Impressoras:";
            // 
            // btnReleaserCopyServerResponse
            // 
            this.btnReleaserCopyServerResponse.Location = new System.Drawing.Point(3, 299);
            this.btnReleaserCopyServerResponse.Name = "btnReleaserCopyServerResponse";
            this.btnReleaserCopyServerResponse.Size = new System.Drawing.Size(205, 30);
            this.btnReleaserCopyServerResponse.TabIndex = 104;
            this.btnReleaserCopyServerResponse.Text = "Copiar retorno do servidor";
            this.btnReleaserCopyServerResponse.UseVisualStyleBackColor = true;
            this.btnReleaserCopyServerResponse.Click += new System.EventHandler(this.btnReleaserCopyServerResponse_Click);
            // 
            // lblDelegatedDocumentsValue
            // 
            this.lblDelegatedDocumentsValue.AutoSize = true;
            this.lblDelegatedDocumentsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDelegatedDocumentsValue.Location = new System.Drawing.Point(157, 217);
            this.lblDelegatedDocumentsValue.Name = "lblDelegatedDocumentsValue";
            this.lblDelegatedDocumentsValue.Size = new System.Drawing.Size(41, 19);
            this.lblDelegatedDocumentsValue.TabIndex = 103;
            this.lblDelegatedDocumentsValue.Text = "Ativo";
            // 
            // lblDelegatedDocuments
            // 
            this.lblDelegatedDocuments.AutoSize = true;
            this.lblDelegatedDocuments.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDelegatedDocuments.Location = new System.Drawing.Point(4, 217);
            this.lblDelegatedDocuments.Name = "lblDelegatedDocuments";
            this.lblDelegatedDocuments.Size = new System.Drawing.Size(156, 19);
            this.lblDelegatedDocuments.TabIndex = 102;
            this.lblDelegatedDocuments.Text = "Documentos delegados:";
            // 
            // lblSharedDocumentsValue
            // 
            this.lblSharedDocumentsValue.AutoSize = true;
            this.lblSharedDocumentsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSharedDocumentsValue.Location = new System.Drawing.Point(189, 181);
            this.lblSharedDocumentsValue.Name = "lblSharedDocumentsValue";
            this.lblSharedDocumentsValue.Size = new System.Drawing.Size(41, 19);
            this.lblSharedDocumentsValue.TabIndex = 101;
            this.lblSharedDocumentsValue.Text = "Ativo";
            // 
            // lblSharedDocuments
            // 
            this.lblSharedDocuments.AutoSize = true;
            this.lblSharedDocuments.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSharedDocuments.Location = new System.Drawing.Point(4, 181);
            this.lblSharedDocuments.Name = "lblSharedDocuments";
            this.lblSharedDocuments.Size = new System.Drawing.Size(188, 19);
            this.lblSharedDocuments.TabIndex = 100;
            this.lblSharedDocuments.Text = "Documentos compartilhados:";
            // 
            // lblPublicDocumentsValue
            // 
            this.lblPublicDocumentsValue.AutoSize = true;
            this.lblPublicDocumentsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPublicDocumentsValue.Location = new System.Drawing.Point(145, 144);
            this.lblPublicDocumentsValue.Name = "lblPublicDocumentsValue";
            this.lblPublicDocumentsValue.Size = new System.Drawing.Size(41, 19);
            this.lblPublicDocumentsValue.TabIndex = 99;
            this.lblPublicDocumentsValue.Text = "Ativo";
            // 
            // lblPublicDocuments
            // 
            this.lblPublicDocuments.AutoSize = true;
            this.lblPublicDocuments.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPublicDocuments.Location = new System.Drawing.Point(4, 144);
            this.lblPublicDocuments.Name = "lblPublicDocuments";
            this.lblPublicDocuments.Size = new System.Drawing.Size(144, 19);
            this.lblPublicDocuments.TabIndex = 98;
            this.lblPublicDocuments.Text = "Documentos públicos:";
            // 
            // lblSavedDocumentsValue
            // 
            this.lblSavedDocumentsValue.AutoSize = true;
            this.lblSavedDocumentsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSavedDocumentsValue.Location = new System.Drawing.Point(133, 107);
            this.lblSavedDocumentsValue.Name = "lblSavedDocumentsValue";
            this.lblSavedDocumentsValue.Size = new System.Drawing.Size(17, 19);
            this.lblSavedDocumentsValue.TabIndex = 97;
            this.lblSavedDocumentsValue.Text = "0";
            // 
            // lblSavedDocuments
            // 
            this.lblSavedDocuments.AutoSize = true;
            this.lblSavedDocuments.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSavedDocuments.Location = new System.Drawing.Point(4, 107);
            this.lblSavedDocuments.Name = "lblSavedDocuments";
            this.lblSavedDocuments.Size = new System.Drawing.Size(131, 19);
            this.lblSavedDocuments.TabIndex = 96;
            this.lblSavedDocuments.Text = "Documentos salvos:";
            // 
            // lblPendingDocumentsValue
            // 
            this.lblPendingDocumentsValue.AutoSize = true;
            this.lblPendingDocumentsValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPendingDocumentsValue.Location = new System.Drawing.Point(160, 72);
            this.lblPendingDocumentsValue.Name = "lblPendingDocumentsValue";
            this.lblPendingDocumentsValue.Size = new System.Drawing.Size(17, 19);
            this.lblPendingDocumentsValue.TabIndex = 95;
            this.lblPendingDocumentsValue.Text = "0";
            // 
            // lblPendingDocuments
            // 
            this.lblPendingDocuments.AutoSize = true;
            this.lblPendingDocuments.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPendingDocuments.Location = new System.Drawing.Point(4, 72);
            this.lblPendingDocuments.Name = "lblPendingDocuments";
            this.lblPendingDocuments.Size = new System.Drawing.Size(158, 19);
            this.lblPendingDocuments.TabIndex = 94;
            this.lblPendingDocuments.Text = "Documentos pendentes:";
            // 
            // lblReleaserUserLogon
            // 
            this.lblReleaserUserLogon.AutoSize = true;
            this.lblReleaserUserLogon.Font = new System.Drawing.Font("Segoe UI Semilight", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReleaserUserLogon.ForeColor = System.Drawing.Color.Black;
            this.lblReleaserUserLogon.Location = new System.Drawing.Point(3, 11);
            this.lblReleaserUserLogon.Name = "lblReleaserUserLogon";
            this.lblReleaserUserLogon.Size = new System.Drawing.Size(186, 30);
            this.lblReleaserUserLogon.TabIndex = 92;
            this.lblReleaserUserLogon.Text = "domain\\user.logon";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(353, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(5, 406);
            this.groupBox1.TabIndex = 105;
            this.groupBox1.TabStop = false;
            // 
            // btnReleaserGetDocuments
            // 
            this.btnReleaserGetDocuments.Enabled = false;
            this.btnReleaserGetDocuments.Location = new System.Drawing.Point(153, 314);
            this.btnReleaserGetDocuments.Name = "btnReleaserGetDocuments";
            this.btnReleaserGetDocuments.Size = new System.Drawing.Size(163, 30);
            this.btnReleaserGetDocuments.TabIndex = 104;
            this.btnReleaserGetDocuments.Text = "Buscar documentos";
            this.btnReleaserGetDocuments.UseVisualStyleBackColor = true;
            this.btnReleaserGetDocuments.Click += new System.EventHandler(this.btnReleaserGetDocuments_Click);
            // 
            // lblReleaserUser
            // 
            this.lblReleaserUser.AutoSize = true;
            this.lblReleaserUser.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblReleaserUser.Location = new System.Drawing.Point(33, 238);
            this.lblReleaserUser.Name = "lblReleaserUser";
            this.lblReleaserUser.Size = new System.Drawing.Size(59, 19);
            this.lblReleaserUser.TabIndex = 103;
            this.lblReleaserUser.Text = "Usuário:";
            // 
            // txtReleaserUser
            // 
            this.txtReleaserUser.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReleaserUser.Location = new System.Drawing.Point(37, 267);
            this.txtReleaserUser.Name = "txtReleaserUser";
            this.txtReleaserUser.Size = new System.Drawing.Size(279, 25);
            this.txtReleaserUser.TabIndex = 102;
            this.txtReleaserUser.TextChanged += new System.EventHandler(this.ValidateReleaserParameters);
            // 
            // lblReleaserDomain
            // 
            this.lblReleaserDomain.AutoSize = true;
            this.lblReleaserDomain.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblReleaserDomain.Location = new System.Drawing.Point(33, 174);
            this.lblReleaserDomain.Name = "lblReleaserDomain";
            this.lblReleaserDomain.Size = new System.Drawing.Size(64, 19);
            this.lblReleaserDomain.TabIndex = 101;
            this.lblReleaserDomain.Text = "Domínio:";
            // 
            // txtReleaserDomain
            // 
            this.txtReleaserDomain.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReleaserDomain.Location = new System.Drawing.Point(37, 203);
            this.txtReleaserDomain.Name = "txtReleaserDomain";
            this.txtReleaserDomain.Size = new System.Drawing.Size(279, 25);
            this.txtReleaserDomain.TabIndex = 100;
            this.txtReleaserDomain.TextChanged += new System.EventHandler(this.ValidateReleaserParameters);
            // 
            // lblReleaserPort
            // 
            this.lblReleaserPort.AutoSize = true;
            this.lblReleaserPort.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblReleaserPort.Location = new System.Drawing.Point(235, 110);
            this.lblReleaserPort.Name = "lblReleaserPort";
            this.lblReleaserPort.Size = new System.Drawing.Size(44, 19);
            this.lblReleaserPort.TabIndex = 98;
            this.lblReleaserPort.Text = "Porta:";
            // 
            // txtReleaserPort
            // 
            this.txtReleaserPort.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReleaserPort.Location = new System.Drawing.Point(239, 139);
            this.txtReleaserPort.Name = "txtReleaserPort";
            this.txtReleaserPort.Size = new System.Drawing.Size(77, 25);
            this.txtReleaserPort.TabIndex = 97;
            this.txtReleaserPort.TextChanged += new System.EventHandler(this.ValidateReleaserParameters);
            // 
            // lblReleaserServerAddress
            // 
            this.lblReleaserServerAddress.AutoSize = true;
            this.lblReleaserServerAddress.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblReleaserServerAddress.Location = new System.Drawing.Point(33, 110);
            this.lblReleaserServerAddress.Name = "lblReleaserServerAddress";
            this.lblReleaserServerAddress.Size = new System.Drawing.Size(141, 19);
            this.lblReleaserServerAddress.TabIndex = 96;
            this.lblReleaserServerAddress.Text = "Endereço do servidor:";
            // 
            // txtReleaserServerAddress
            // 
            this.txtReleaserServerAddress.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtReleaserServerAddress.Location = new System.Drawing.Point(37, 139);
            this.txtReleaserServerAddress.Name = "txtReleaserServerAddress";
            this.txtReleaserServerAddress.Size = new System.Drawing.Size(196, 25);
            this.txtReleaserServerAddress.TabIndex = 95;
            this.txtReleaserServerAddress.TextChanged += new System.EventHandler(this.ValidateReleaserParameters);
            // 
            // cbxReleaserConnectionType
            // 
            this.cbxReleaserConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReleaserConnectionType.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxReleaserConnectionType.FormattingEnabled = true;
            this.cbxReleaserConnectionType.Items.AddRange(new object[] {
            "DCS",
            "HTTP (Nancy)"});
            this.cbxReleaserConnectionType.Location = new System.Drawing.Point(37, 70);
            this.cbxReleaserConnectionType.Name = "cbxReleaserConnectionType";
            this.cbxReleaserConnectionType.Size = new System.Drawing.Size(279, 25);
            this.cbxReleaserConnectionType.TabIndex = 94;
            this.cbxReleaserConnectionType.SelectedIndexChanged += new System.EventHandler(this.cbxReleaserConnectionType_SelectedIndexChanged);
            // 
            // lblReleaserConnection
            // 
            this.lblReleaserConnection.AutoSize = true;
            this.lblReleaserConnection.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblReleaserConnection.Location = new System.Drawing.Point(33, 42);
            this.lblReleaserConnection.Name = "lblReleaserConnection";
            this.lblReleaserConnection.Size = new System.Drawing.Size(65, 19);
            this.lblReleaserConnection.TabIndex = 93;
            this.lblReleaserConnection.Text = "Conexão:";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cmbProtocol);
            this.tabPage1.Controls.Add(this.lblProtocol);
            this.tabPage1.Controls.Add(this.txtPortCustom);
            this.tabPage1.Controls.Add(this.lblPortcustom);
            this.tabPage1.Controls.Add(this.cbxPortstestType);
            this.tabPage1.Controls.Add(this.lblPortsTestType);
            this.tabPage1.Controls.Add(this.txtServerAddressPorts);
            this.tabPage1.Controls.Add(this.lblPortsServerAddress);
            this.tabPage1.Controls.Add(this.btnCheckPorts);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 32);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(816, 457);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "tormeTro Ports";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbProtocol.FormattingEnabled = true;
            this.cmbProtocol.Location = new System.Drawing.Point(195, 186);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.Size = new System.Drawing.Size(121, 25);
            this.cmbProtocol.TabIndex = 122;
            this.cmbProtocol.SelectedIndexChanged += new System.EventHandler(this.cmbProtocol_SelectedIndexChanged);
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblProtocol.Location = new System.Drawing.Point(38, 189);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(71, 19);
            this.lblProtocol.TabIndex = 121;
            this.lblProtocol.Text = "Protocolo:";
            // 
            // txtPortCustom
            // 
            this.txtPortCustom.Location = new System.Drawing.Point(237, 240);
            this.txtPortCustom.Name = "txtPortCustom";
            this.txtPortCustom.Size = new System.Drawing.Size(77, 25);
            this.txtPortCustom.TabIndex = 120;
            this.txtPortCustom.Visible = false;
            // 
            // lblPortcustom
            // 
            this.lblPortcustom.AutoSize = true;
            this.lblPortcustom.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPortcustom.Location = new System.Drawing.Point(33, 248);
            this.lblPortcustom.Name = "lblPortcustom";
            this.lblPortcustom.Size = new System.Drawing.Size(105, 19);
            this.lblPortcustom.TabIndex = 119;
            this.lblPortcustom.Text = "Porta específica:";
            this.lblPortcustom.Visible = false;
            // 
            // cbxPortstestType
            // 
            this.cbxPortstestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPortstestType.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cbxPortstestType.FormattingEnabled = true;
            this.cbxPortstestType.Items.AddRange(new object[] {
            "Portas padrão",
            "Porta Específica"});
            this.cbxPortstestType.Location = new System.Drawing.Point(37, 70);
            this.cbxPortstestType.Name = "cbxPortstestType";
            this.cbxPortstestType.Size = new System.Drawing.Size(279, 25);
            this.cbxPortstestType.TabIndex = 112;
            this.cbxPortstestType.SelectedIndexChanged += new System.EventHandler(this.cbxPortstestType_SelectedIndexChanged);
            // 
            // lblPortsTestType
            // 
            this.lblPortsTestType.AutoSize = true;
            this.lblPortsTestType.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPortsTestType.Location = new System.Drawing.Point(34, 42);
            this.lblPortsTestType.Name = "lblPortsTestType";
            this.lblPortsTestType.Size = new System.Drawing.Size(104, 19);
            this.lblPortsTestType.TabIndex = 111;
            this.lblPortsTestType.Text = "Forma de teste:";
            // 
            // txtServerAddressPorts
            // 
            this.txtServerAddressPorts.Location = new System.Drawing.Point(37, 139);
            this.txtServerAddressPorts.Name = "txtServerAddressPorts";
            this.txtServerAddressPorts.Size = new System.Drawing.Size(279, 25);
            this.txtServerAddressPorts.TabIndex = 110;
            // 
            // lblPortsServerAddress
            // 
            this.lblPortsServerAddress.AutoSize = true;
            this.lblPortsServerAddress.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPortsServerAddress.Location = new System.Drawing.Point(33, 110);
            this.lblPortsServerAddress.Name = "lblPortsServerAddress";
            this.lblPortsServerAddress.Size = new System.Drawing.Size(141, 19);
            this.lblPortsServerAddress.TabIndex = 109;
            this.lblPortsServerAddress.Text = "Endereço do servidor:";
            // 
            // btnCheckPorts
            // 
            this.btnCheckPorts.Location = new System.Drawing.Point(182, 303);
            this.btnCheckPorts.Name = "btnCheckPorts";
            this.btnCheckPorts.Size = new System.Drawing.Size(132, 30);
            this.btnCheckPorts.TabIndex = 108;
            this.btnCheckPorts.Text = "Verifcar";
            this.btnCheckPorts.UseVisualStyleBackColor = true;
            this.btnCheckPorts.Click += new System.EventHandler(this.btnCheckPorts_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblPing);
            this.panel1.Controls.Add(this.lvlPortsResult);
            this.panel1.Location = new System.Drawing.Point(397, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 385);
            this.panel1.TabIndex = 107;
            // 
            // lblPing
            // 
            this.lblPing.AutoSize = true;
            this.lblPing.Font = new System.Drawing.Font("Segoe UI Semilight", 15.75F);
            this.lblPing.Location = new System.Drawing.Point(3, 11);
            this.lblPing.Name = "lblPing";
            this.lblPing.Size = new System.Drawing.Size(54, 30);
            this.lblPing.TabIndex = 1;
            this.lblPing.Text = "Ping";
            // 
            // lvlPortsResult
            // 
            this.lvlPortsResult.FullRowSelect = true;
            this.lvlPortsResult.Location = new System.Drawing.Point(14, 66);
            this.lvlPortsResult.Name = "lvlPortsResult";
            this.lvlPortsResult.ShowItemToolTips = true;
            this.lvlPortsResult.Size = new System.Drawing.Size(351, 301);
            this.lvlPortsResult.TabIndex = 0;
            this.lvlPortsResult.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(353, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(5, 406);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semilight", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(243, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(291, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "tormeTro Troubleshooting Tool";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(856, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languagueToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // languagueToolStripMenuItem
            // 
            this.languagueToolStripMenuItem.Name = "languagueToolStripMenuItem";
            this.languagueToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.languagueToolStripMenuItem.Text = "Language";
            this.languagueToolStripMenuItem.Click += new System.EventHandler(this.languagueToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(856, 603);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "tormeTro Troubleshooting Tool";
            this.tabControl.ResumeLayout(false);
            this.tabTormeTroHost.ResumeLayout(false);
            this.tabTormeTroHost.PerformLayout();
            this.pnlHostServerResponse.ResumeLayout(false);
            this.pnlHostServerResponse.PerformLayout();
            this.tabTormeTroReleaser.ResumeLayout(false);
            this.tabTormeTroReleaser.PerformLayout();
            this.pnlReleaserServerResponse.ResumeLayout(false);
            this.pnlReleaserServerResponse.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabTormeTroHost;
        private System.Windows.Forms.Button btnHostAuthenticate;
        private System.Windows.Forms.Label lblHostAuthenticationParam2;
        private System.Windows.Forms.TextBox txtHostAuthenticationParam2;
        private System.Windows.Forms.Label lblHostAuthenticationParam1;
        private System.Windows.Forms.TextBox txtHostAuthenticationParam1;
        private System.Windows.Forms.ComboBox cbxHostAuthenticationType;
        private System.Windows.Forms.Label lblHostPort;
        private System.Windows.Forms.TextBox txtHostPort;
        private System.Windows.Forms.Label lblHostServerAddress;
        private System.Windows.Forms.TextBox txtHostServerAddress;
        private System.Windows.Forms.ComboBox cbxHostConnectionType;
        private System.Windows.Forms.Label lblHostConnection;
        private System.Windows.Forms.TabPage tabTormeTroReleaser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Panel pnlHostServerResponse;
        private System.Windows.Forms.Button btnHostCopyServerResponse;
        private System.Windows.Forms.Label lblAccountsValue;
        private System.Windows.Forms.Label lblAccounts;
        private System.Windows.Forms.Label lblMFDPoliciesValue;
        private System.Windows.Forms.Label lblMFDPolicies;
        private System.Windows.Forms.Label lblPrintPoliciesValue;
        private System.Windows.Forms.Label lblPrintPolicies;
        private System.Windows.Forms.Label lblPrivateQuotaValue;
        private System.Windows.Forms.Label lblPrivateQuota;
        private System.Windows.Forms.Label lblQuotaValue;
        private System.Windows.Forms.Label lblQuota;
        private System.Windows.Forms.Label lblUserLogon;
        private System.Windows.Forms.Label lblUserFullName;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.Panel pnlReleaserServerResponse;
        private System.Windows.Forms.Label lblPrintersValue;
        private System.Windows.Forms.Label lblPrinters;
        private System.Windows.Forms.Button btnReleaserCopyServerResponse;
        private System.Windows.Forms.Label lblDelegatedDocumentsValue;
        private System.Windows.Forms.Label lblDelegatedDocuments;
        private System.Windows.Forms.Label lblSharedDocumentsValue;
        private System.Windows.Forms.Label lblSharedDocuments;
        private System.Windows.Forms.Label lblPublicDocumentsValue;
        private System.Windows.Forms.Label lblPublicDocuments;
        private System.Windows.Forms.Label lblSavedDocumentsValue;
        private System.Windows.Forms.Label lblSavedDocuments;
        private System.Windows.Forms.Label lblPendingDocumentsValue;
        private System.Windows.Forms.Label lblPendingDocuments;
        private System.Windows.Forms.Label lblReleaserUserLogon;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnReleaserGetDocuments;
        private System.Windows.Forms.Label lblReleaserUser;
        private System.Windows.Forms.TextBox txtReleaserUser;
        private System.Windows.Forms.Label lblReleaserDomain;
        private System.Windows.Forms.TextBox txtReleaserDomain;
        private System.Windows.Forms.Label lblReleaserPort;
        private System.Windows.Forms.TextBox txtReleaserPort;
        private System.Windows.Forms.Label lblReleaserServerAddress;
        private System.Windows.Forms.TextBox txtReleaserServerAddress;
        private System.Windows.Forms.ComboBox cbxReleaserConnectionType;
        private System.Windows.Forms.Label lblReleaserConnection;
        private System.Windows.Forms.Label lblAutenticationType;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtServerAddressPorts;
        private System.Windows.Forms.Label lblPortsServerAddress;
        private System.Windows.Forms.Button btnCheckPorts;
        private System.Windows.Forms.ComboBox cbxPortstestType;
        private System.Windows.Forms.Label lblPortsTestType;
        private System.Windows.Forms.TextBox txtPortCustom;
        private System.Windows.Forms.Label lblPortcustom;
        private System.Windows.Forms.ListView lvlPortsResult;
        private System.Windows.Forms.Label lblPing;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languagueToolStripMenuItem;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Label lblProtocol;
    }
}
