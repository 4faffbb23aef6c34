namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.HostPrintersMonitorTab = new System.Windows.Forms.TabPage();
            this.btnAplic1 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.gbSQLServerConfig = new System.Windows.Forms.GroupBox();
            this.btnCreateHostDB = new System.Windows.Forms.Button();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.txtDBName = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.BtnAtt = new System.Windows.Forms.Button();
            this.btnHostSqlCePass = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.rbOLEDBCE = new System.Windows.Forms.RadioButton();
            this.rbOLEDB = new System.Windows.Forms.RadioButton();
            this.rbSQLServer = new System.Windows.Forms.RadioButton();
            this.rbSQLCE = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnAplic2 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbSQLServerConfig2 = new System.Windows.Forms.GroupBox();
            this.btnCreateHostCacheDB = new System.Windows.Forms.Button();
            this.btnTestConnectionCache = new System.Windows.Forms.Button();
            this.txtDBName2 = new System.Windows.Forms.TextBox();
            this.txtPass2 = new System.Windows.Forms.TextBox();
            this.txtUser2 = new System.Windows.Forms.TextBox();
            this.txtServer2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnHostCacheVersion = new System.Windows.Forms.Button();
            this.lblHostCacheVersion = new System.Windows.Forms.Label();
            this.btnHostCacheSqlCePass = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.rbOLEDBCE2 = new System.Windows.Forms.RadioButton();
            this.rbOLEDB2 = new System.Windows.Forms.RadioButton();
            this.rbSQLServer2 = new System.Windows.Forms.RadioButton();
            this.rbSQLCE2 = new System.Windows.Forms.RadioButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnHost360Apply = new System.Windows.Forms.Button();
            this.btnHost360Cancel = new System.Windows.Forms.Button();
            this.btnHost360OK = new System.Windows.Forms.Button();
            this.grpHost360 = new System.Windows.Forms.GroupBox();
            this.gbHost360Configurations = new System.Windows.Forms.GroupBox();
            this.btnHost360DbCreate = new System.Windows.Forms.Button();
            this.btnHost360DbConnectionTest = new System.Windows.Forms.Button();
            this.txtHost360DbName = new System.Windows.Forms.TextBox();
            this.txtHost360SqlPass = new System.Windows.Forms.TextBox();
            this.txtHost360SqlUser = new System.Windows.Forms.TextBox();
            this.txtHost360SqlInstance = new System.Windows.Forms.TextBox();
            this.lblHost360DbName = new System.Windows.Forms.Label();
            this.lblHost360SqlPass = new System.Windows.Forms.Label();
            this.lblHost360SqlUser = new System.Windows.Forms.Label();
            this.lblHost360SqlInstance = new System.Windows.Forms.Label();
            this.btnHost360DbUpdate = new System.Windows.Forms.Button();
            this.lblHost360Version = new System.Windows.Forms.Label();
            this.btnHost360SqlCePass = new System.Windows.Forms.Button();
            this.lblHost360SqlCePass = new System.Windows.Forms.Label();
            this.rbHost360SqlCeOLEDB = new System.Windows.Forms.RadioButton();
            this.rbHost360SqlServerOLEDB = new System.Windows.Forms.RadioButton();
            this.rbHost360SqlServer = new System.Windows.Forms.RadioButton();
            this.rbHost360SqlCe = new System.Windows.Forms.RadioButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btnHostLdapSyncApply = new System.Windows.Forms.Button();
            this.btnHostLdapSyncCancel = new System.Windows.Forms.Button();
            this.btnHostLdapSyncOK = new System.Windows.Forms.Button();
            this.grpHostLdap = new System.Windows.Forms.GroupBox();
            this.gbHosLdapSyncConfigurations = new System.Windows.Forms.GroupBox();
            this.btnHostLdapSyncDbCreate = new System.Windows.Forms.Button();
            this.btnHostLdapSyncDbConnectionTest = new System.Windows.Forms.Button();
            this.txtLdapDbName = new System.Windows.Forms.TextBox();
            this.txtLdapUserPass = new System.Windows.Forms.TextBox();
            this.txtLdapSyncUser = new System.Windows.Forms.TextBox();
            this.txtLdapServer = new System.Windows.Forms.TextBox();
            this.lblHostLdapSyncDbName = new System.Windows.Forms.Label();
            this.lblHostLdapSyncSqlPass = new System.Windows.Forms.Label();
            this.lblHostLdapSqlUser = new System.Windows.Forms.Label();
            this.lblHostLdapSyncSqlInstance = new System.Windows.Forms.Label();
            this.btnHostLdapSyncqlCePass = new System.Windows.Forms.Button();
            this.lblHostldapSyncSqlCePass = new System.Windows.Forms.Label();
            this.lblHostLdapSyncVersion = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.btnHostLdapSyncDbUpdate = new System.Windows.Forms.Button();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.rbHostLdapSyncSqlServer = new System.Windows.Forms.RadioButton();
            this.rbLdapSyncCe = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.HostPrintersMonitorTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbSQLServerConfig.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbSQLServerConfig2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.grpHost360.SuspendLayout();
            this.gbHost360Configurations.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.grpHostLdap.SuspendLayout();
            this.gbHosLdapSyncConfigurations.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.HostPrintersMonitorTab);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(636, 320);
            this.tabControl1.TabIndex = 0;
            // 
            // HostPrintersMonitorTab
            // 
            this.HostPrintersMonitorTab.BackColor = System.Drawing.SystemColors.Control;
            this.HostPrintersMonitorTab.Controls.Add(this.btnAplic1);
            this.HostPrintersMonitorTab.Controls.Add(this.button6);
            this.HostPrintersMonitorTab.Controls.Add(this.button5);
            this.HostPrintersMonitorTab.Controls.Add(this.groupBox2);
            this.HostPrintersMonitorTab.Location = new System.Drawing.Point(4, 22);
            this.HostPrintersMonitorTab.Name = "HostPrintersMonitorTab";
            this.HostPrintersMonitorTab.Padding = new System.Windows.Forms.Padding(3);
            this.HostPrintersMonitorTab.Size = new System.Drawing.Size(628, 294);
            this.HostPrintersMonitorTab.TabIndex = 0;
            this.HostPrintersMonitorTab.Text = "tormetro HostPrintersMonitor";
            // 
            // btnAplic1
            // 
            this.btnAplic1.Enabled = false;
            this.btnAplic1.Location = new System.Drawing.Point(555, 263);
            this.btnAplic1.Name = "btnAplic1";
            this.btnAplic1.Size = new System.Drawing.Size(70, 23);
            this.btnAplic1.TabIndex = 4;
            this.btnAplic1.Text = "Aplicar";
            this.btnAplic1.UseVisualStyleBackColor = true;
            this.btnAplic1.Click += new System.EventHandler(this.button7_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(479, 263);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(70, 23);
            this.button6.TabIndex = 3;
            this.button6.Text = "Cancelar";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(403, 263);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(70, 23);
            this.button5.TabIndex = 2;
            this.button5.Text = "OK";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblVersion);
            this.groupBox2.Controls.Add(this.gbSQLServerConfig);
            this.groupBox2.Controls.Add(this.BtnAtt);
            this.groupBox2.Controls.Add(this.btnHostSqlCePass);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.rbOLEDBCE);
            this.groupBox2.Controls.Add(this.rbOLEDB);
            this.groupBox2.Controls.Add(this.rbSQLServer);
            this.groupBox2.Controls.Add(this.rbSQLCE);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(622, 242);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Provedor de acesso a dados";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(460, 122);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(141, 13);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "Versão do banco de dados: ";
            // 
            // gbSQLServerConfig
            // 
            this.gbSQLServerConfig.Controls.Add(this.btnCreateHostDB);
            this.gbSQLServerConfig.Controls.Add(this.btnTestConnection);
            this.gbSQLServerConfig.Controls.Add(this.txtDBName);
            this.gbSQLServerConfig.Controls.Add(this.txtPass);
            this.gbSQLServerConfig.Controls.Add(this.txtUser);
            this.gbSQLServerConfig.Controls.Add(this.txtServer);
            this.gbSQLServerConfig.Controls.Add(this.label5);
            this.gbSQLServerConfig.Controls.Add(this.label4);
            this.gbSQLServerConfig.Controls.Add(this.label3);
            this.gbSQLServerConfig.Controls.Add(this.label2);
            this.gbSQLServerConfig.Location = new System.Drawing.Point(7, 106);
            this.gbSQLServerConfig.Name = "gbSQLServerConfig";
            this.gbSQLServerConfig.Size = new System.Drawing.Size(447, 130);
            this.gbSQLServerConfig.TabIndex = 6;
            this.gbSQLServerConfig.TabStop = false;
            this.gbSQLServerConfig.Text = "Configuração";
            // 
            // btnCreateHostDB
            // 
            this.btnCreateHostDB.Location = new System.Drawing.Point(295, 106);
            this.btnCreateHostDB.Name = "btnCreateHostDB";
            this.btnCreateHostDB.Size = new System.Drawing.Size(150, 22);
            this.btnCreateHostDB.TabIndex = 25;
            this.btnCreateHostDB.Text = "Criar banco de dados";
            this.btnCreateHostDB.UseVisualStyleBackColor = true;
            this.btnCreateHostDB.Click += new System.EventHandler(this.BtnCreateDB_Click);
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(295, 76);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(150, 22);
            this.btnTestConnection.TabIndex = 24;
            this.btnTestConnection.Text = "Testar Conexão";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.BtnTestConnection_Click_1);
            // 
            // txtDBName
            // 
            this.txtDBName.Location = new System.Drawing.Point(119, 106);
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Size = new System.Drawing.Size(170, 20);
            this.txtDBName.TabIndex = 23;
            this.txtDBName.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(119, 76);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(170, 20);
            this.txtPass.TabIndex = 22;
            this.txtPass.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(119, 46);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(170, 20);
            this.txtUser.TabIndex = 21;
            this.txtUser.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(119, 16);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(170, 20);
            this.txtServer.TabIndex = 20;
            this.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Banco de dados:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Senha:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Usuário:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Instância:";
            // 
            // BtnAtt
            // 
            this.BtnAtt.Enabled = false;
            this.BtnAtt.Location = new System.Drawing.Point(476, 156);
            this.BtnAtt.Name = "BtnAtt";
            this.BtnAtt.Size = new System.Drawing.Size(135, 25);
            this.BtnAtt.TabIndex = 1;
            this.BtnAtt.Text = "Atualizar";
            this.BtnAtt.UseVisualStyleBackColor = true;
            this.BtnAtt.Click += new System.EventHandler(this.BtnAtt_Click);
            // 
            // btnHostSqlCePass
            // 
            this.btnHostSqlCePass.Location = new System.Drawing.Point(302, 48);
            this.btnHostSqlCePass.Name = "btnHostSqlCePass";
            this.btnHostSqlCePass.Size = new System.Drawing.Size(150, 22);
            this.btnHostSqlCePass.TabIndex = 5;
            this.btnHostSqlCePass.Text = "Configurar Senha";
            this.btnHostSqlCePass.UseVisualStyleBackColor = true;
            this.btnHostSqlCePass.Click += new System.EventHandler(this.BtnConfigPassword_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Para definir senha de acesso clique em:";
            // 
            // rbOLEDBCE
            // 
            this.rbOLEDBCE.AutoSize = true;
            this.rbOLEDBCE.Location = new System.Drawing.Point(196, 25);
            this.rbOLEDBCE.Name = "rbOLEDBCE";
            this.rbOLEDBCE.Size = new System.Drawing.Size(165, 17);
            this.rbOLEDBCE.TabIndex = 3;
            this.rbOLEDBCE.TabStop = true;
            this.rbOLEDBCE.Text = "OLEDB SQL Compact Edition";
            this.rbOLEDBCE.UseVisualStyleBackColor = true;
            this.rbOLEDBCE.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbOLEDB
            // 
            this.rbOLEDB.AutoSize = true;
            this.rbOLEDB.Location = new System.Drawing.Point(196, 82);
            this.rbOLEDB.Name = "rbOLEDB";
            this.rbOLEDB.Size = new System.Drawing.Size(119, 17);
            this.rbOLEDB.TabIndex = 2;
            this.rbOLEDB.TabStop = true;
            this.rbOLEDB.Text = "OLEDB SQL Server";
            this.rbOLEDB.UseVisualStyleBackColor = true;
            this.rbOLEDB.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbSQLServer
            // 
            this.rbSQLServer.AutoSize = true;
            this.rbSQLServer.Location = new System.Drawing.Point(3, 82);
            this.rbSQLServer.Name = "rbSQLServer";
            this.rbSQLServer.Size = new System.Drawing.Size(126, 17);
            this.rbSQLServer.TabIndex = 1;
            this.rbSQLServer.TabStop = true;
            this.rbSQLServer.Text = "Microsoft SQL Server";
            this.rbSQLServer.UseVisualStyleBackColor = true;
            this.rbSQLServer.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbSQLCE
            // 
            this.rbSQLCE.AutoSize = true;
            this.rbSQLCE.Location = new System.Drawing.Point(3, 27);
            this.rbSQLCE.Name = "rbSQLCE";
            this.rbSQLCE.Size = new System.Drawing.Size(172, 17);
            this.rbSQLCE.TabIndex = 0;
            this.rbSQLCE.TabStop = true;
            this.rbSQLCE.Text = "Microsoft SQL Compact Edition";
            this.rbSQLCE.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.btnAplic2);
            this.tabPage2.Controls.Add(this.btnCancel);
            this.tabPage2.Controls.Add(this.btnOK);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(628, 294);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tormetro Host AccountsCache";
            // 
            // btnAplic2
            // 
            this.btnAplic2.Enabled = false;
            this.btnAplic2.Location = new System.Drawing.Point(555, 263);
            this.btnAplic2.Name = "btnAplic2";
            this.btnAplic2.Size = new System.Drawing.Size(70, 23);
            this.btnAplic2.TabIndex = 4;
            this.btnAplic2.Text = "Aplicar";
            this.btnAplic2.UseVisualStyleBackColor = true;
            this.btnAplic2.Click += new System.EventHandler(this.button7_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(479, 263);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(403, 263);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(70, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.button5_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbSQLServerConfig2);
            this.groupBox1.Controls.Add(this.btnHostCacheVersion);
            this.groupBox1.Controls.Add(this.lblHostCacheVersion);
            this.groupBox1.Controls.Add(this.btnHostCacheSqlCePass);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.rbOLEDBCE2);
            this.groupBox1.Controls.Add(this.rbOLEDB2);
            this.groupBox1.Controls.Add(this.rbSQLServer2);
            this.groupBox1.Controls.Add(this.rbSQLCE2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(622, 242);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Provedor de acesso a dados";
            // 
            // gbSQLServerConfig2
            // 
            this.gbSQLServerConfig2.Controls.Add(this.btnCreateHostCacheDB);
            this.gbSQLServerConfig2.Controls.Add(this.btnTestConnectionCache);
            this.gbSQLServerConfig2.Controls.Add(this.txtDBName2);
            this.gbSQLServerConfig2.Controls.Add(this.txtPass2);
            this.gbSQLServerConfig2.Controls.Add(this.txtUser2);
            this.gbSQLServerConfig2.Controls.Add(this.txtServer2);
            this.gbSQLServerConfig2.Controls.Add(this.label7);
            this.gbSQLServerConfig2.Controls.Add(this.label8);
            this.gbSQLServerConfig2.Controls.Add(this.label9);
            this.gbSQLServerConfig2.Controls.Add(this.label10);
            this.gbSQLServerConfig2.Location = new System.Drawing.Point(7, 106);
            this.gbSQLServerConfig2.Name = "gbSQLServerConfig2";
            this.gbSQLServerConfig2.Size = new System.Drawing.Size(447, 130);
            this.gbSQLServerConfig2.TabIndex = 22;
            this.gbSQLServerConfig2.TabStop = false;
            this.gbSQLServerConfig2.Text = "Configuração";
            // 
            // btnCreateHostCacheDB
            // 
            this.btnCreateHostCacheDB.Location = new System.Drawing.Point(295, 106);
            this.btnCreateHostCacheDB.Name = "btnCreateHostCacheDB";
            this.btnCreateHostCacheDB.Size = new System.Drawing.Size(150, 22);
            this.btnCreateHostCacheDB.TabIndex = 41;
            this.btnCreateHostCacheDB.Text = "Criar banco de dados";
            this.btnCreateHostCacheDB.UseVisualStyleBackColor = true;
            this.btnCreateHostCacheDB.Click += new System.EventHandler(this.BtnCreateHostCacheDB_Click);
            // 
            // btnTestConnectionCache
            // 
            this.btnTestConnectionCache.Location = new System.Drawing.Point(295, 76);
            this.btnTestConnectionCache.Name = "btnTestConnectionCache";
            this.btnTestConnectionCache.Size = new System.Drawing.Size(150, 22);
            this.btnTestConnectionCache.TabIndex = 40;
            this.btnTestConnectionCache.Text = "Testar Conexão";
            this.btnTestConnectionCache.UseVisualStyleBackColor = true;
            this.btnTestConnectionCache.Click += new System.EventHandler(this.BtnTestConnectionCache_Click);
            // 
            // txtDBName2
            // 
            this.txtDBName2.Location = new System.Drawing.Point(119, 106);
            this.txtDBName2.Name = "txtDBName2";
            this.txtDBName2.Size = new System.Drawing.Size(170, 20);
            this.txtDBName2.TabIndex = 39;
            this.txtDBName2.TextChanged += new System.EventHandler(this.txtServer2_TextChanged);
            // 
            // txtPass2
            // 
            this.txtPass2.Location = new System.Drawing.Point(119, 76);
            this.txtPass2.Name = "txtPass2";
            this.txtPass2.PasswordChar = '*';
            this.txtPass2.Size = new System.Drawing.Size(170, 20);
            this.txtPass2.TabIndex = 38;
            this.txtPass2.TextChanged += new System.EventHandler(this.txtServer2_TextChanged);
            // 
            // txtUser2
            // 
            this.txtUser2.Location = new System.Drawing.Point(119, 46);
            this.txtUser2.Name = "txtUser2";
            this.txtUser2.Size = new System.Drawing.Size(170, 20);
            this.txtUser2.TabIndex = 37;
            this.txtUser2.TextChanged += new System.EventHandler(this.txtServer2_TextChanged);
            // 
            // txtServer2
            // 
            this.txtServer2.Location = new System.Drawing.Point(119, 16);
            this.txtServer2.Name = "txtServer2";
            this.txtServer2.Size = new System.Drawing.Size(170, 20);
            this.txtServer2.TabIndex = 36;
            this.txtServer2.TextChanged += new System.EventHandler(this.txtServer2_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 110);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "Banco de dados:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "Senha:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(46, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "Usuário:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 13);
            this.label10.TabIndex = 32;
            this.label10.Text = "Instância:";
            // 
            // btnHostCacheVersion
            // 
            this.btnHostCacheVersion.Enabled = false;
            this.btnHostCacheVersion.Location = new System.Drawing.Point(476, 156);
            this.btnHostCacheVersion.Name = "btnHostCacheVersion";
            this.btnHostCacheVersion.Size = new System.Drawing.Size(135, 25);
            this.btnHostCacheVersion.TabIndex = 7;
            this.btnHostCacheVersion.Text = "Atualizar";
            this.btnHostCacheVersion.UseVisualStyleBackColor = true;
            this.btnHostCacheVersion.Click += new System.EventHandler(this.BtnAtt2_Click);
            // 
            // lblHostCacheVersion
            // 
            this.lblHostCacheVersion.AutoSize = true;
            this.lblHostCacheVersion.Location = new System.Drawing.Point(460, 122);
            this.lblHostCacheVersion.Name = "lblHostCacheVersion";
            this.lblHostCacheVersion.Size = new System.Drawing.Size(150, 13);
            this.lblHostCacheVersion.TabIndex = 8;
            this.lblHostCacheVersion.Text = "Versão do banco de dados:  1";
            // 
            // btnHostCacheSqlCePass
            // 
            this.btnHostCacheSqlCePass.Location = new System.Drawing.Point(302, 48);
            this.btnHostCacheSqlCePass.Name = "btnHostCacheSqlCePass";
            this.btnHostCacheSqlCePass.Size = new System.Drawing.Size(150, 22);
            this.btnHostCacheSqlCePass.TabIndex = 21;
            this.btnHostCacheSqlCePass.Text = "Configurar Senha";
            this.btnHostCacheSqlCePass.UseVisualStyleBackColor = true;
            this.btnHostCacheSqlCePass.Click += new System.EventHandler(this.BtnHostCacheSqlCePass_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 53);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(195, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Para definir senha de acesso clique em:";
            // 
            // rbOLEDBCE2
            // 
            this.rbOLEDBCE2.AutoSize = true;
            this.rbOLEDBCE2.Location = new System.Drawing.Point(196, 25);
            this.rbOLEDBCE2.Name = "rbOLEDBCE2";
            this.rbOLEDBCE2.Size = new System.Drawing.Size(165, 17);
            this.rbOLEDBCE2.TabIndex = 19;
            this.rbOLEDBCE2.TabStop = true;
            this.rbOLEDBCE2.Text = "OLEDB SQL Compact Edition";
            this.rbOLEDBCE2.UseVisualStyleBackColor = true;
            this.rbOLEDBCE2.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbOLEDB2
            // 
            this.rbOLEDB2.AutoSize = true;
            this.rbOLEDB2.Location = new System.Drawing.Point(196, 82);
            this.rbOLEDB2.Name = "rbOLEDB2";
            this.rbOLEDB2.Size = new System.Drawing.Size(119, 17);
            this.rbOLEDB2.TabIndex = 18;
            this.rbOLEDB2.TabStop = true;
            this.rbOLEDB2.Text = "OLEDB SQL Server";
            this.rbOLEDB2.UseVisualStyleBackColor = true;
            this.rbOLEDB2.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbSQLServer2
            // 
            this.rbSQLServer2.AutoSize = true;
            this.rbSQLServer2.Location = new System.Drawing.Point(3, 82);
            this.rbSQLServer2.Name = "rbSQLServer2";
            this.rbSQLServer2.Size = new System.Drawing.Size(126, 17);
            this.rbSQLServer2.TabIndex = 17;
            this.rbSQLServer2.TabStop = true;
            this.rbSQLServer2.Text = "Microsoft SQL Server";
            this.rbSQLServer2.UseVisualStyleBackColor = true;
            this.rbSQLServer2.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // rbSQLCE2
            // 
            this.rbSQLCE2.AutoSize = true;
            this.rbSQLCE2.Location = new System.Drawing.Point(3, 27);
            this.rbSQLCE2.Name = "rbSQLCE2";
            this.rbSQLCE2.Size = new System.Drawing.Size(172, 17);
            this.rbSQLCE2.TabIndex = 16;
            this.rbSQLCE2.TabStop = true;
            this.rbSQLCE2.Text = "Microsoft SQL Compact Edition";
            this.rbSQLCE2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.btnHost360Apply);
            this.tabPage3.Controls.Add(this.btnHost360Cancel);
            this.tabPage3.Controls.Add(this.btnHost360OK);
            this.tabPage3.Controls.Add(this.grpHost360);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(628, 294);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "tormeTro Host 360";
            // 
            // btnHost360Apply
            // 
            this.btnHost360Apply.Enabled = false;
            this.btnHost360Apply.Location = new System.Drawing.Point(555, 263);
            this.btnHost360Apply.Name = "btnHost360Apply";
            this.btnHost360Apply.Size = new System.Drawing.Size(70, 23);
            this.btnHost360Apply.TabIndex = 4;
            this.btnHost360Apply.Text = "Aplicar";
            this.btnHost360Apply.UseVisualStyleBackColor = true;
            this.btnHost360Apply.Click += new System.EventHandler(this.btnHost360Apply_Click);
            // 
            // btnHost360Cancel
            // 
            this.btnHost360Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnHost360Cancel.Location = new System.Drawing.Point(479, 263);
            this.btnHost360Cancel.Name = "btnHost360Cancel";
            this.btnHost360Cancel.Size = new System.Drawing.Size(70, 23);
            this.btnHost360Cancel.TabIndex = 3;
            this.btnHost360Cancel.Text = "Cancelar";
            this.btnHost360Cancel.UseVisualStyleBackColor = true;
            this.btnHost360Cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHost360OK
            // 
            this.btnHost360OK.Location = new System.Drawing.Point(403, 263);
            this.btnHost360OK.Name = "btnHost360OK";
            this.btnHost360OK.Size = new System.Drawing.Size(70, 23);
            this.btnHost360OK.TabIndex = 2;
            this.btnHost360OK.Text = "OK";
            this.btnHost360OK.UseVisualStyleBackColor = true;
            this.btnHost360OK.Click += new System.EventHandler(this.btnHost360OK_Click);
            // 
            // grpHost360
            // 
            this.grpHost360.Controls.Add(this.gbHost360Configurations);
            this.grpHost360.Controls.Add(this.btnHost360DbUpdate);
            this.grpHost360.Controls.Add(this.lblHost360Version);
            this.grpHost360.Controls.Add(this.btnHost360SqlCePass);
            this.grpHost360.Controls.Add(this.lblHost360SqlCePass);
            this.grpHost360.Controls.Add(this.rbHost360SqlCeOLEDB);
            this.grpHost360.Controls.Add(this.rbHost360SqlServerOLEDB);
            this.grpHost360.Controls.Add(this.rbHost360SqlServer);
            this.grpHost360.Controls.Add(this.rbHost360SqlCe);
            this.grpHost360.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHost360.Location = new System.Drawing.Point(3, 3);
            this.grpHost360.Name = "grpHost360";
            this.grpHost360.Size = new System.Drawing.Size(622, 242);
            this.grpHost360.TabIndex = 11;
            this.grpHost360.TabStop = false;
            this.grpHost360.Text = "Provedor de acesso a dados";
            // 
            // gbHost360Configurations
            // 
            this.gbHost360Configurations.Controls.Add(this.btnHost360DbCreate);
            this.gbHost360Configurations.Controls.Add(this.btnHost360DbConnectionTest);
            this.gbHost360Configurations.Controls.Add(this.txtHost360DbName);
            this.gbHost360Configurations.Controls.Add(this.txtHost360SqlPass);
            this.gbHost360Configurations.Controls.Add(this.txtHost360SqlUser);
            this.gbHost360Configurations.Controls.Add(this.txtHost360SqlInstance);
            this.gbHost360Configurations.Controls.Add(this.lblHost360DbName);
            this.gbHost360Configurations.Controls.Add(this.lblHost360SqlPass);
            this.gbHost360Configurations.Controls.Add(this.lblHost360SqlUser);
            this.gbHost360Configurations.Controls.Add(this.lblHost360SqlInstance);
            this.gbHost360Configurations.Location = new System.Drawing.Point(7, 106);
            this.gbHost360Configurations.Name = "gbHost360Configurations";
            this.gbHost360Configurations.Size = new System.Drawing.Size(447, 130);
            this.gbHost360Configurations.TabIndex = 22;
            this.gbHost360Configurations.TabStop = false;
            this.gbHost360Configurations.Text = "Configuração";
            // 
            // btnHost360DbCreate
            // 
            this.btnHost360DbCreate.Location = new System.Drawing.Point(295, 106);
            this.btnHost360DbCreate.Name = "btnHost360DbCreate";
            this.btnHost360DbCreate.Size = new System.Drawing.Size(150, 22);
            this.btnHost360DbCreate.TabIndex = 41;
            this.btnHost360DbCreate.Text = "Criar banco de dados";
            this.btnHost360DbCreate.UseVisualStyleBackColor = true;
            this.btnHost360DbCreate.Click += new System.EventHandler(this.btnHost360DbCreate_Click);
            // 
            // btnHost360DbConnectionTest
            // 
            this.btnHost360DbConnectionTest.Location = new System.Drawing.Point(295, 76);
            this.btnHost360DbConnectionTest.Name = "btnHost360DbConnectionTest";
            this.btnHost360DbConnectionTest.Size = new System.Drawing.Size(150, 22);
            this.btnHost360DbConnectionTest.TabIndex = 40;
            this.btnHost360DbConnectionTest.Text = "Testar Conexão";
            this.btnHost360DbConnectionTest.UseVisualStyleBackColor = true;
            this.btnHost360DbConnectionTest.Click += new System.EventHandler(this.btnHost360DbConnectionTest_Click);
            // 
            // txtHost360DbName
            // 
            this.txtHost360DbName.Location = new System.Drawing.Point(119, 106);
            this.txtHost360DbName.Name = "txtHost360DbName";
            this.txtHost360DbName.Size = new System.Drawing.Size(170, 20);
            this.txtHost360DbName.TabIndex = 39;
            this.txtHost360DbName.TextChanged += new System.EventHandler(this.txtHost360SqlInstance_TextChanged);
            // 
            // txtHost360SqlPass
            // 
            this.txtHost360SqlPass.Location = new System.Drawing.Point(119, 76);
            this.txtHost360SqlPass.Name = "txtHost360SqlPass";
            this.txtHost360SqlPass.PasswordChar = '*';
            this.txtHost360SqlPass.Size = new System.Drawing.Size(170, 20);
            this.txtHost360SqlPass.TabIndex = 38;
            this.txtHost360SqlPass.TextChanged += new System.EventHandler(this.txtHost360SqlInstance_TextChanged);
            // 
            // txtHost360SqlUser
            // 
            this.txtHost360SqlUser.Location = new System.Drawing.Point(119, 46);
            this.txtHost360SqlUser.Name = "txtHost360SqlUser";
            this.txtHost360SqlUser.Size = new System.Drawing.Size(170, 20);
            this.txtHost360SqlUser.TabIndex = 37;
            this.txtHost360SqlUser.TextChanged += new System.EventHandler(this.txtHost360SqlInstance_TextChanged);
            // 
            // txtHost360SqlInstance
            // 
            this.txtHost360SqlInstance.Location = new System.Drawing.Point(119, 16);
            this.txtHost360SqlInstance.Name = "txtHost360SqlInstance";
            this.txtHost360SqlInstance.Size = new System.Drawing.Size(170, 20);
            this.txtHost360SqlInstance.TabIndex = 36;
            this.txtHost360SqlInstance.TextChanged += new System.EventHandler(this.txtHost360SqlInstance_TextChanged);
            // 
            // lblHost360DbName
            // 
            this.lblHost360DbName.AutoSize = true;
            this.lblHost360DbName.Location = new System.Drawing.Point(6, 110);
            this.lblHost360DbName.Name = "lblHost360DbName";
            this.lblHost360DbName.Size = new System.Drawing.Size(88, 13);
            this.lblHost360DbName.TabIndex = 35;
            this.lblHost360DbName.Text = "Banco de dados:";
            // 
            // lblHost360SqlPass
            // 
            this.lblHost360SqlPass.AutoSize = true;
            this.lblHost360SqlPass.Location = new System.Drawing.Point(6, 80);
            this.lblHost360SqlPass.Name = "lblHost360SqlPass";
            this.lblHost360SqlPass.Size = new System.Drawing.Size(41, 13);
            this.lblHost360SqlPass.TabIndex = 34;
            this.lblHost360SqlPass.Text = "Senha:";
            // 
            // lblHost360SqlUser
            // 
            this.lblHost360SqlUser.AutoSize = true;
            this.lblHost360SqlUser.Location = new System.Drawing.Point(6, 50);
            this.lblHost360SqlUser.Name = "lblHost360SqlUser";
            this.lblHost360SqlUser.Size = new System.Drawing.Size(46, 13);
            this.lblHost360SqlUser.TabIndex = 33;
            this.lblHost360SqlUser.Text = "Usuário:";
            // 
            // lblHost360SqlInstance
            // 
            this.lblHost360SqlInstance.AutoSize = true;
            this.lblHost360SqlInstance.Location = new System.Drawing.Point(6, 20);
            this.lblHost360SqlInstance.Name = "lblHost360SqlInstance";
            this.lblHost360SqlInstance.Size = new System.Drawing.Size(53, 13);
            this.lblHost360SqlInstance.TabIndex = 32;
            this.lblHost360SqlInstance.Text = "Instância:";
            // 
            // btnHost360DbUpdate
            // 
            this.btnHost360DbUpdate.Enabled = false;
            this.btnHost360DbUpdate.Location = new System.Drawing.Point(476, 156);
            this.btnHost360DbUpdate.Name = "btnHost360DbUpdate";
            this.btnHost360DbUpdate.Size = new System.Drawing.Size(135, 25);
            this.btnHost360DbUpdate.TabIndex = 12;
            this.btnHost360DbUpdate.Text = "Atualizar";
            this.btnHost360DbUpdate.UseVisualStyleBackColor = true;
            this.btnHost360DbUpdate.Click += new System.EventHandler(this.btnHost360DbUpdate_Click);
            // 
            // lblHost360Version
            // 
            this.lblHost360Version.AutoSize = true;
            this.lblHost360Version.Location = new System.Drawing.Point(460, 122);
            this.lblHost360Version.Name = "lblHost360Version";
            this.lblHost360Version.Size = new System.Drawing.Size(150, 13);
            this.lblHost360Version.TabIndex = 13;
            this.lblHost360Version.Text = "Versão do banco de dados:  1";
            // 
            // btnHost360SqlCePass
            // 
            this.btnHost360SqlCePass.Location = new System.Drawing.Point(302, 48);
            this.btnHost360SqlCePass.Name = "btnHost360SqlCePass";
            this.btnHost360SqlCePass.Size = new System.Drawing.Size(150, 22);
            this.btnHost360SqlCePass.TabIndex = 21;
            this.btnHost360SqlCePass.Text = "Configurar Senha";
            this.btnHost360SqlCePass.UseVisualStyleBackColor = true;
            this.btnHost360SqlCePass.Click += new System.EventHandler(this.btnHost360SqlCePass_Click);
            // 
            // lblHost360SqlCePass
            // 
            this.lblHost360SqlCePass.AutoSize = true;
            this.lblHost360SqlCePass.Location = new System.Drawing.Point(24, 53);
            this.lblHost360SqlCePass.Name = "lblHost360SqlCePass";
            this.lblHost360SqlCePass.Size = new System.Drawing.Size(195, 13);
            this.lblHost360SqlCePass.TabIndex = 20;
            this.lblHost360SqlCePass.Text = "Para definir senha de acesso clique em:";
            // 
            // rbHost360SqlCeOLEDB
            // 
            this.rbHost360SqlCeOLEDB.AutoSize = true;
            this.rbHost360SqlCeOLEDB.Enabled = false;
            this.rbHost360SqlCeOLEDB.Location = new System.Drawing.Point(196, 25);
            this.rbHost360SqlCeOLEDB.Name = "rbHost360SqlCeOLEDB";
            this.rbHost360SqlCeOLEDB.Size = new System.Drawing.Size(165, 17);
            this.rbHost360SqlCeOLEDB.TabIndex = 19;
            this.rbHost360SqlCeOLEDB.TabStop = true;
            this.rbHost360SqlCeOLEDB.Text = "OLEDB SQL Compact Edition";
            this.rbHost360SqlCeOLEDB.UseVisualStyleBackColor = true;
            this.rbHost360SqlCeOLEDB.Visible = false;
            this.rbHost360SqlCeOLEDB.CheckedChanged += new System.EventHandler(this.rbHost360SqlCe_CheckedChanged);
            // 
            // rbHost360SqlServerOLEDB
            // 
            this.rbHost360SqlServerOLEDB.AutoSize = true;
            this.rbHost360SqlServerOLEDB.Enabled = false;
            this.rbHost360SqlServerOLEDB.Location = new System.Drawing.Point(196, 82);
            this.rbHost360SqlServerOLEDB.Name = "rbHost360SqlServerOLEDB";
            this.rbHost360SqlServerOLEDB.Size = new System.Drawing.Size(119, 17);
            this.rbHost360SqlServerOLEDB.TabIndex = 18;
            this.rbHost360SqlServerOLEDB.TabStop = true;
            this.rbHost360SqlServerOLEDB.Text = "OLEDB SQL Server";
            this.rbHost360SqlServerOLEDB.UseVisualStyleBackColor = true;
            this.rbHost360SqlServerOLEDB.Visible = false;
            this.rbHost360SqlServerOLEDB.CheckedChanged += new System.EventHandler(this.rbHost360SqlCe_CheckedChanged);
            // 
            // rbHost360SqlServer
            // 
            this.rbHost360SqlServer.AutoSize = true;
            this.rbHost360SqlServer.Location = new System.Drawing.Point(3, 82);
            this.rbHost360SqlServer.Name = "rbHost360SqlServer";
            this.rbHost360SqlServer.Size = new System.Drawing.Size(126, 17);
            this.rbHost360SqlServer.TabIndex = 17;
            this.rbHost360SqlServer.TabStop = true;
            this.rbHost360SqlServer.Text = "Microsoft SQL Server";
            this.rbHost360SqlServer.UseVisualStyleBackColor = true;
            this.rbHost360SqlServer.CheckedChanged += new System.EventHandler(this.rbHost360SqlCe_CheckedChanged);
            // 
            // rbHost360SqlCe
            // 
            this.rbHost360SqlCe.AutoSize = true;
            this.rbHost360SqlCe.Location = new System.Drawing.Point(3, 27);
            this.rbHost360SqlCe.Name = "rbHost360SqlCe";
            this.rbHost360SqlCe.Size = new System.Drawing.Size(172, 17);
            this.rbHost360SqlCe.TabIndex = 16;
            this.rbHost360SqlCe.TabStop = true;
            this.rbHost360SqlCe.Text = "Microsoft SQL Compact Edition";
            this.rbHost360SqlCe.UseVisualStyleBackColor = true;
            this.rbHost360SqlCe.CheckedChanged += new System.EventHandler(this.rbHost360SqlCe_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage4.Controls.Add(this.btnHostLdapSyncApply);
            this.tabPage4.Controls.Add(this.btnHostLdapSyncCancel);
            this.tabPage4.Controls.Add(this.btnHostLdapSyncOK);
            this.tabPage4.Controls.Add(this.grpHostLdap);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(628, 294);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "tormetro Host LdapSyncCache";
            // 
            // btnHostLdapSyncApply
            // 
            this.btnHostLdapSyncApply.Enabled = false;
            this.btnHostLdapSyncApply.Location = new System.Drawing.Point(555, 263);
            this.btnHostLdapSyncApply.Name = "btnHostLdapSyncApply";
            this.btnHostLdapSyncApply.Size = new System.Drawing.Size(70, 23);
            this.btnHostLdapSyncApply.TabIndex = 4;
            this.btnHostLdapSyncApply.Text = "Aplicar";
            this.btnHostLdapSyncApply.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncApply.Click += new System.EventHandler(this.btnHostLdapSyncApply_Click);
            // 
            // btnHostLdapSyncCancel
            // 
            this.btnHostLdapSyncCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnHostLdapSyncCancel.Location = new System.Drawing.Point(479, 263);
            this.btnHostLdapSyncCancel.Name = "btnHostLdapSyncCancel";
            this.btnHostLdapSyncCancel.Size = new System.Drawing.Size(70, 23);
            this.btnHostLdapSyncCancel.TabIndex = 3;
            this.btnHostLdapSyncCancel.Text = "Cancelar";
            this.btnHostLdapSyncCancel.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncCancel.Click += new System.EventHandler(this.btnHostLdapSyncCancel_Click);
            // 
            // btnHostLdapSyncOK
            // 
            this.btnHostLdapSyncOK.Location = new System.Drawing.Point(403, 263);
            this.btnHostLdapSyncOK.Name = "btnHostLdapSyncOK";
            this.btnHostLdapSyncOK.Size = new System.Drawing.Size(70, 23);
            this.btnHostLdapSyncOK.TabIndex = 2;
            this.btnHostLdapSyncOK.Text = "OK";
            this.btnHostLdapSyncOK.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncOK.Click += new System.EventHandler(this.btnHostLdapSyncOK_Click);
            // 
            // grpHostLdap
            // 
            this.grpHostLdap.Controls.Add(this.gbHosLdapSyncConfigurations);
            this.grpHostLdap.Controls.Add(this.btnHostLdapSyncqlCePass);
            this.grpHostLdap.Controls.Add(this.lblHostldapSyncSqlCePass);
            this.grpHostLdap.Controls.Add(this.lblHostLdapSyncVersion);
            this.grpHostLdap.Controls.Add(this.radioButton1);
            this.grpHostLdap.Controls.Add(this.btnHostLdapSyncDbUpdate);
            this.grpHostLdap.Controls.Add(this.radioButton2);
            this.grpHostLdap.Controls.Add(this.rbHostLdapSyncSqlServer);
            this.grpHostLdap.Controls.Add(this.rbLdapSyncCe);
            this.grpHostLdap.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHostLdap.Location = new System.Drawing.Point(3, 3);
            this.grpHostLdap.Name = "grpHostLdap";
            this.grpHostLdap.Size = new System.Drawing.Size(622, 242);
            this.grpHostLdap.TabIndex = 12;
            this.grpHostLdap.TabStop = false;
            this.grpHostLdap.Text = "Provedor de acesso a dados";
            // 
            // gbHosLdapSyncConfigurations
            // 
            this.gbHosLdapSyncConfigurations.Controls.Add(this.btnHostLdapSyncDbCreate);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.btnHostLdapSyncDbConnectionTest);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.txtLdapDbName);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.txtLdapUserPass);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.txtLdapSyncUser);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.txtLdapServer);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.lblHostLdapSyncDbName);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.lblHostLdapSyncSqlPass);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.lblHostLdapSqlUser);
            this.gbHosLdapSyncConfigurations.Controls.Add(this.lblHostLdapSyncSqlInstance);
            this.gbHosLdapSyncConfigurations.Location = new System.Drawing.Point(7, 106);
            this.gbHosLdapSyncConfigurations.Name = "gbHosLdapSyncConfigurations";
            this.gbHosLdapSyncConfigurations.Size = new System.Drawing.Size(447, 130);
            this.gbHosLdapSyncConfigurations.TabIndex = 22;
            this.gbHosLdapSyncConfigurations.TabStop = false;
            this.gbHosLdapSyncConfigurations.Text = "Configuração";
            // 
            // btnHostLdapSyncDbCreate
            // 
            this.btnHostLdapSyncDbCreate.Location = new System.Drawing.Point(295, 106);
            this.btnHostLdapSyncDbCreate.Name = "btnHostLdapSyncDbCreate";
            this.btnHostLdapSyncDbCreate.Size = new System.Drawing.Size(150, 22);
            this.btnHostLdapSyncDbCreate.TabIndex = 41;
            this.btnHostLdapSyncDbCreate.Text = "Criar banco de dados";
            this.btnHostLdapSyncDbCreate.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncDbCreate.Click += new System.EventHandler(this.btnHostLdapSyncDbCreate_Click);
            // 
            // btnHostLdapSyncDbConnectionTest
            // 
            this.btnHostLdapSyncDbConnectionTest.Location = new System.Drawing.Point(295, 76);
            this.btnHostLdapSyncDbConnectionTest.Name = "btnHostLdapSyncDbConnectionTest";
            this.btnHostLdapSyncDbConnectionTest.Size = new System.Drawing.Size(150, 22);
            this.btnHostLdapSyncDbConnectionTest.TabIndex = 40;
            this.btnHostLdapSyncDbConnectionTest.Text = "Testar Conexão";
            this.btnHostLdapSyncDbConnectionTest.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncDbConnectionTest.Click += new System.EventHandler(this.btnHostLdapSyncDbConnectionTest_Click);
            // 
            // txtLdapDbName
            // 
            this.txtLdapDbName.Location = new System.Drawing.Point(119, 106);
            this.txtLdapDbName.Name = "txtLdapDbName";
            this.txtLdapDbName.Size = new System.Drawing.Size(170, 20);
            this.txtLdapDbName.TabIndex = 39;
            // 
            // txtLdapUserPass
            // 
            this.txtLdapUserPass.Location = new System.Drawing.Point(119, 76);
            this.txtLdapUserPass.Name = "txtLdapUserPass";
            this.txtLdapUserPass.PasswordChar = '*';
            this.txtLdapUserPass.Size = new System.Drawing.Size(170, 20);
            this.txtLdapUserPass.TabIndex = 38;
            // 
            // txtLdapSyncUser
            // 
            this.txtLdapSyncUser.Location = new System.Drawing.Point(119, 46);
            this.txtLdapSyncUser.Name = "txtLdapSyncUser";
            this.txtLdapSyncUser.Size = new System.Drawing.Size(170, 20);
            this.txtLdapSyncUser.TabIndex = 37;
            // 
            // txtLdapServer
            // 
            this.txtLdapServer.Location = new System.Drawing.Point(119, 16);
            this.txtLdapServer.Name = "txtLdapServer";
            this.txtLdapServer.Size = new System.Drawing.Size(170, 20);
            this.txtLdapServer.TabIndex = 36;
            // 
            // lblHostLdapSyncDbName
            // 
            this.lblHostLdapSyncDbName.AutoSize = true;
            this.lblHostLdapSyncDbName.Location = new System.Drawing.Point(6, 110);
            this.lblHostLdapSyncDbName.Name = "lblHostLdapSyncDbName";
            this.lblHostLdapSyncDbName.Size = new System.Drawing.Size(88, 13);
            this.lblHostLdapSyncDbName.TabIndex = 35;
            this.lblHostLdapSyncDbName.Text = "Banco de dados:";
            // 
            // lblHostLdapSyncSqlPass
            // 
            this.lblHostLdapSyncSqlPass.AutoSize = true;
            this.lblHostLdapSyncSqlPass.Location = new System.Drawing.Point(6, 80);
            this.lblHostLdapSyncSqlPass.Name = "lblHostLdapSyncSqlPass";
            this.lblHostLdapSyncSqlPass.Size = new System.Drawing.Size(41, 13);
            this.lblHostLdapSyncSqlPass.TabIndex = 34;
            this.lblHostLdapSyncSqlPass.Text = "Senha:";
            // 
            // lblHostLdapSqlUser
            // 
            this.lblHostLdapSqlUser.AutoSize = true;
            this.lblHostLdapSqlUser.Location = new System.Drawing.Point(6, 50);
            this.lblHostLdapSqlUser.Name = "lblHostLdapSqlUser";
            this.lblHostLdapSqlUser.Size = new System.Drawing.Size(46, 13);
            this.lblHostLdapSqlUser.TabIndex = 33;
            this.lblHostLdapSqlUser.Text = "Usuário:";
            // 
            // lblHostLdapSyncSqlInstance
            // 
            this.lblHostLdapSyncSqlInstance.AutoSize = true;
            this.lblHostLdapSyncSqlInstance.Location = new System.Drawing.Point(6, 20);
            this.lblHostLdapSyncSqlInstance.Name = "lblHostLdapSyncSqlInstance";
            this.lblHostLdapSyncSqlInstance.Size = new System.Drawing.Size(53, 13);
            this.lblHostLdapSyncSqlInstance.TabIndex = 32;
            this.lblHostLdapSyncSqlInstance.Text = "Instância:";
            // 
            // btnHostLdapSyncqlCePass
            // 
            this.btnHostLdapSyncqlCePass.Location = new System.Drawing.Point(302, 48);
            this.btnHostLdapSyncqlCePass.Name = "btnHostLdapSyncqlCePass";
            this.btnHostLdapSyncqlCePass.Size = new System.Drawing.Size(150, 22);
            this.btnHostLdapSyncqlCePass.TabIndex = 21;
            this.btnHostLdapSyncqlCePass.Text = "Configurar Senha";
            this.btnHostLdapSyncqlCePass.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncqlCePass.Click += new System.EventHandler(this.btnHostLdapSyncqlCePass_Click);
            // 
            // lblHostldapSyncSqlCePass
            // 
            this.lblHostldapSyncSqlCePass.AutoSize = true;
            this.lblHostldapSyncSqlCePass.Location = new System.Drawing.Point(24, 53);
            this.lblHostldapSyncSqlCePass.Name = "lblHostldapSyncSqlCePass";
            this.lblHostldapSyncSqlCePass.Size = new System.Drawing.Size(195, 13);
            this.lblHostldapSyncSqlCePass.TabIndex = 20;
            this.lblHostldapSyncSqlCePass.Text = "Para definir senha de acesso clique em:";
            // 
            // lblHostLdapSyncVersion
            // 
            this.lblHostLdapSyncVersion.AutoSize = true;
            this.lblHostLdapSyncVersion.Location = new System.Drawing.Point(460, 122);
            this.lblHostLdapSyncVersion.Name = "lblHostLdapSyncVersion";
            this.lblHostLdapSyncVersion.Size = new System.Drawing.Size(150, 13);
            this.lblHostLdapSyncVersion.TabIndex = 16;
            this.lblHostLdapSyncVersion.Text = "Versão do banco de dados:  1";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(196, 25);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(165, 17);
            this.radioButton1.TabIndex = 19;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "OLEDB SQL Compact Edition";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Visible = false;
            // 
            // btnHostLdapSyncDbUpdate
            // 
            this.btnHostLdapSyncDbUpdate.Enabled = false;
            this.btnHostLdapSyncDbUpdate.Location = new System.Drawing.Point(476, 156);
            this.btnHostLdapSyncDbUpdate.Name = "btnHostLdapSyncDbUpdate";
            this.btnHostLdapSyncDbUpdate.Size = new System.Drawing.Size(135, 25);
            this.btnHostLdapSyncDbUpdate.TabIndex = 15;
            this.btnHostLdapSyncDbUpdate.Text = "Atualizar";
            this.btnHostLdapSyncDbUpdate.UseVisualStyleBackColor = true;
            this.btnHostLdapSyncDbUpdate.Click += new System.EventHandler(this.btnHostLdapSyncDbUpdate_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new System.Drawing.Point(196, 82);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(119, 17);
            this.radioButton2.TabIndex = 18;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "OLEDB SQL Server";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Visible = false;
            // 
            // rbHostLdapSyncSqlServer
            // 
            this.rbHostLdapSyncSqlServer.AutoSize = true;
            this.rbHostLdapSyncSqlServer.Location = new System.Drawing.Point(3, 82);
            this.rbHostLdapSyncSqlServer.Name = "rbHostLdapSyncSqlServer";
            this.rbHostLdapSyncSqlServer.Size = new System.Drawing.Size(126, 17);
            this.rbHostLdapSyncSqlServer.TabIndex = 17;
            this.rbHostLdapSyncSqlServer.TabStop = true;
            this.rbHostLdapSyncSqlServer.Text = "Microsoft SQL Server";
            this.rbHostLdapSyncSqlServer.UseVisualStyleBackColor = true;
            this.rbHostLdapSyncSqlServer.CheckedChanged += new System.EventHandler(this.rbHostLdapSyncSqlServer_CheckedChanged);
            // 
            // rbLdapSyncCe
            // 
            this.rbLdapSyncCe.AutoSize = true;
            this.rbLdapSyncCe.Location = new System.Drawing.Point(3, 27);
            this.rbLdapSyncCe.Name = "rbLdapSyncCe";
            this.rbLdapSyncCe.Size = new System.Drawing.Size(172, 17);
            this.rbLdapSyncCe.TabIndex = 16;
            this.rbLdapSyncCe.TabStop = true;
            this.rbLdapSyncCe.Text = "Microsoft SQL Compact Edition";
            this.rbLdapSyncCe.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 320);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "tormetro Host - Data Base Manager";
            this.tabControl1.ResumeLayout(false);
            this.HostPrintersMonitorTab.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbSQLServerConfig.ResumeLayout(false);
            this.gbSQLServerConfig.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbSQLServerConfig2.ResumeLayout(false);
            this.gbSQLServerConfig2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.grpHost360.ResumeLayout(false);
            this.grpHost360.PerformLayout();
            this.gbHost360Configurations.ResumeLayout(false);
            this.gbHost360Configurations.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.grpHostLdap.ResumeLayout(false);
            this.grpHostLdap.PerformLayout();
            this.gbHosLdapSyncConfigurations.ResumeLayout(false);
            this.gbHosLdapSyncConfigurations.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage HostPrintersMonitorTab;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnAplic1;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button BtnAtt;
        private System.Windows.Forms.Button btnHostSqlCePass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbOLEDBCE;
        private System.Windows.Forms.RadioButton rbOLEDB;
        private System.Windows.Forms.RadioButton rbSQLServer;
        private System.Windows.Forms.RadioButton rbSQLCE;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblHostCacheVersion;
        private System.Windows.Forms.Button btnHostCacheVersion;
        private System.Windows.Forms.Button btnHostCacheSqlCePass;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rbOLEDBCE2;
        private System.Windows.Forms.RadioButton rbOLEDB2;
        private System.Windows.Forms.RadioButton rbSQLServer2;
        private System.Windows.Forms.RadioButton rbSQLCE2;
        private System.Windows.Forms.Button btnAplic2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox gbSQLServerConfig;
        private System.Windows.Forms.Button btnCreateHostDB;
        private System.Windows.Forms.Button btnTestConnection;
        private System.Windows.Forms.TextBox txtDBName;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbSQLServerConfig2;
        private System.Windows.Forms.Button btnCreateHostCacheDB;
        private System.Windows.Forms.Button btnTestConnectionCache;
        private System.Windows.Forms.TextBox txtDBName2;
        private System.Windows.Forms.TextBox txtPass2;
        private System.Windows.Forms.TextBox txtUser2;
        private System.Windows.Forms.TextBox txtServer2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnHost360Apply;
        private System.Windows.Forms.Button btnHost360Cancel;
        private System.Windows.Forms.Button btnHost360OK;
        private System.Windows.Forms.Label lblHost360Version;
        private System.Windows.Forms.Button btnHost360DbUpdate;
        private System.Windows.Forms.GroupBox grpHost360;
        private System.Windows.Forms.GroupBox gbHost360Configurations;
        private System.Windows.Forms.Button btnHost360DbCreate;
        private System.Windows.Forms.Button btnHost360DbConnectionTest;
        private System.Windows.Forms.TextBox txtHost360DbName;
        private System.Windows.Forms.TextBox txtHost360SqlPass;
        private System.Windows.Forms.TextBox txtHost360SqlUser;
        private System.Windows.Forms.TextBox txtHost360SqlInstance;
        private System.Windows.Forms.Label lblHost360DbName;
        private System.Windows.Forms.Label lblHost360SqlPass;
        private System.Windows.Forms.Label lblHost360SqlUser;
        private System.Windows.Forms.Label lblHost360SqlInstance;
        private System.Windows.Forms.Button btnHost360SqlCePass;
        private System.Windows.Forms.Label lblHost360SqlCePass;
        private System.Windows.Forms.RadioButton rbHost360SqlCeOLEDB;
        private System.Windows.Forms.RadioButton rbHost360SqlServerOLEDB;
        private System.Windows.Forms.RadioButton rbHost360SqlServer;
        private System.Windows.Forms.RadioButton rbHost360SqlCe;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnHostLdapSyncApply;
        private System.Windows.Forms.Button btnHostLdapSyncCancel;
        private System.Windows.Forms.Button btnHostLdapSyncOK;
        private System.Windows.Forms.Label lblHostLdapSyncVersion;
        private System.Windows.Forms.Button btnHostLdapSyncDbUpdate;
        private System.Windows.Forms.GroupBox grpHostLdap;
        private System.Windows.Forms.GroupBox gbHosLdapSyncConfigurations;
        private System.Windows.Forms.Button btnHostLdapSyncDbCreate;
        private System.Windows.Forms.Button btnHostLdapSyncDbConnectionTest;
        private System.Windows.Forms.TextBox txtLdapDbName;
        private System.Windows.Forms.TextBox txtLdapUserPass;
        private System.Windows.Forms.TextBox txtLdapSyncUser;
        private System.Windows.Forms.TextBox txtLdapServer;
        private System.Windows.Forms.Label lblHostLdapSyncDbName;
        private System.Windows.Forms.Label lblHostLdapSyncSqlPass;
        private System.Windows.Forms.Label lblHostLdapSqlUser;
        private System.Windows.Forms.Label lblHostLdapSyncSqlInstance;
        private System.Windows.Forms.Button btnHostLdapSyncqlCePass;
        private System.Windows.Forms.Label lblHostldapSyncSqlCePass;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton rbHostLdapSyncSqlServer;
        private System.Windows.Forms.RadioButton rbLdapSyncCe;
    }
}
