namespace JalvaTec.tormeTro.Common.DirectoryHelper.Administration
{
    partial class FormMain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dgvUsersColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvUsersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvUsersRowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsUsersColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsUsersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsUsersRowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvGroupsRowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsUsersColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsUsersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsUsersRowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsColumnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dgvAccountsRowHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();

            this.tabsConnection = new System.Windows.Forms.TabControl();
            this.tabDefaultConnection = new System.Windows.Forms.TabPage();
            this.btnConnect = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabAdvancedDefaultConnection = new System.Windows.Forms.TabPage();
            this.numProtocolVersion = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnAdvancedConnect = new System.Windows.Forms.Button();
            this.cbxAdvancedAuthType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtAdvancedTimeout = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.chkAdvancedUseOpenLDAP = new System.Windows.Forms.CheckBox();
            this.chkAdvancedUseSSL = new System.Windows.Forms.CheckBox();
            this.txtAdvancedPort = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtAdvancedPassword = new System.Windows.Forms.TextBox();
            this.txtAdvancedUsername = new System.Windows.Forms.TextBox();
            this.txtAdvancedDomain = new System.Windows.Forms.TextBox();
            this.txtAdvancedServerAddress = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gbxSearchOptions = new System.Windows.Forms.GroupBox();
            this.cbxBaseDN = new System.Windows.Forms.ComboBox();
            this.btnFetchDNs = new System.Windows.Forms.Button();
            this.chkDomainScopeServerSide = new System.Windows.Forms.CheckBox();
            this.chkPageServerSide = new System.Windows.Forms.CheckBox();
            this.chkDomainScopeIsCritical = new System.Windows.Forms.CheckBox();
            this.chkPageIsCritical = new System.Windows.Forms.CheckBox();
            this.txtSizeLimit = new System.Windows.Forms.TextBox();
            this.lblSizeLimit = new System.Windows.Forms.Label();
            this.btnCustomParams = new System.Windows.Forms.Button();
            this.txtSearchTimeout = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtPageSize = new System.Windows.Forms.TextBox();
            this.cbxSearchScope = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblObjectsFoundCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabIsMemberOf = new System.Windows.Forms.TabPage();
            this.label19 = new System.Windows.Forms.Label();
            this.lblResultIsMemberOf = new System.Windows.Forms.Label();
            this.btnSearchIsMemberOf = new System.Windows.Forms.Button();
            this.tabGroups = new System.Windows.Forms.TabPage();
            this.dgvGroupsUsers = new System.Windows.Forms.DataGridView();
            this.dgvGroups = new System.Windows.Forms.DataGridView();
            this.label22 = new System.Windows.Forms.Label();
            this.chkIncludeUsersInGroups = new System.Windows.Forms.CheckBox();
            this.btnSearchGroups = new System.Windows.Forms.Button();
            this.tabAccounts = new System.Windows.Forms.TabPage();
            this.dgvAccountsUsers = new System.Windows.Forms.DataGridView();
            this.dgvAccounts = new System.Windows.Forms.DataGridView();
            this.label21 = new System.Windows.Forms.Label();
            this.chkIncludeUsersInAccounts = new System.Windows.Forms.CheckBox();
            this.btnSearchAccounts = new System.Windows.Forms.Button();
            this.tabUsers = new System.Windows.Forms.TabPage();
            this.dgvUsers = new System.Windows.Forms.DataGridView();
            this.label20 = new System.Windows.Forms.Label();
            this.chkIncludePhysicalIdentifier = new System.Windows.Forms.CheckBox();
            this.chkIncludeSafePIN = new System.Windows.Forms.CheckBox();
            this.chkIncludePIN = new System.Windows.Forms.CheckBox();
            this.chkIncludeAccounts = new System.Windows.Forms.CheckBox();
            this.btnSearchUsers = new System.Windows.Forms.Button();
            this.tabsSearch = new System.Windows.Forms.TabControl();
            this.dsUsers = new System.Data.DataSet();
            this.Users = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dsAccounts = new System.Data.DataSet();
            this.Accounts = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.AccountUsers = new System.Data.DataTable();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dsGroups = new System.Data.DataSet();
            this.Groups = new System.Data.DataTable();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.GroupsUsers = new System.Data.DataTable();
            this.dataColumn35 = new System.Data.DataColumn();
            this.txtThumbPrint = new System.Windows.Forms.TextBox();
            this.lblThumbPrint = new System.Windows.Forms.Label();
            this.chkIncludeMail = new System.Windows.Forms.CheckBox();
            this.tabsConnection.SuspendLayout();
            this.tabDefaultConnection.SuspendLayout();
            this.tabAdvancedDefaultConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProtocolVersion)).BeginInit();
            this.gbxSearchOptions.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tabIsMemberOf.SuspendLayout();
            this.tabGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupsUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).BeginInit();
            this.tabAccounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccountsUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccounts)).BeginInit();
            this.tabUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).BeginInit();
            this.tabsSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Users)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAccounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Accounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Groups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupsUsers)).BeginInit();
            this.SuspendLayout();

            // tabsConnection
            this.tabsConnection.Controls.Add(this.tabDefaultConnection);
            this.tabsConnection.Controls.Add(this.tabAdvancedDefaultConnection);
            this.tabsConnection.Location = new System.Drawing.Point(12, 12);
            this.tabsConnection.Name = "tabsConnection";
            this.tabsConnection.SelectedIndex = 0;
            this.tabsConnection.Size = new System.Drawing.Size(252, 366);
            this.tabsConnection.TabIndex = 0;

            // tabDefaultConnection
            this.tabDefaultConnection.Controls.Add(this.btnConnect);
            this.tabDefaultConnection.Controls.Add(this.txtPassword);
            this.tabDefaultConnection.Controls.Add(this.txtUsername);
            this.tabDefaultConnection.Controls.Add(this.txtDomain);
            this.tabDefaultConnection.Controls.Add(this.txtServerAddress);
            this.tabDefaultConnection.Controls.Add(this.label3);
            this.tabDefaultConnection.Controls.Add(this.label4);
            this.tabDefaultConnection.Controls.Add(this.label2);
            this.tabDefaultConnection.Controls.Add(this.label1);
            this.tabDefaultConnection.Location = new System.Drawing.Point(4, 22);
            this.tabDefaultConnection.Name = "tabDefaultConnection";
            this.tabDefaultConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tabDefaultConnection.Size = new System.Drawing.Size(244, 314);
            this.tabDefaultConnection.TabIndex = 0;
            this.tabDefaultConnection.Text = "Default";
            this.tabDefaultConnection.UseVisualStyleBackColor = true;

            // btnConnect
            this.btnConnect.Location = new System.Drawing.Point(163, 285);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 12;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);

            // txtPassword
            this.txtPassword.Location = new System.Drawing.Point(94, 93);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(144, 20);
            this.txtPassword.TabIndex = 11;
            this.txtPassword.UseSystemPasswordChar = true;

            // txtUsername
            this.txtUsername.Location = new System.Drawing.Point(94, 68);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(144, 20);
            this.txtUsername.TabIndex = 9;

            // txtDomain
            this.txtDomain.Location = new System.Drawing.Point(94, 39);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(144, 20);
            this.txtDomain.TabIndex = 7;

            // txtServerAddress
            this.txtServerAddress.Location = new System.Drawing.Point(94, 14);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.Size = new System.Drawing.Size(144, 20);
            this.txtServerAddress.TabIndex = 5;

            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Password:";

            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Username:";

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Domain:";

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Server Address:";

            // tabAdvancedDefaultConnection
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtThumbPrint);
            this.tabAdvancedDefaultConnection.Controls.Add(this.lblThumbPrint);
            this.tabAdvancedDefaultConnection.Controls.Add(this.numProtocolVersion);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label13);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label10);
            this.tabAdvancedDefaultConnection.Controls.Add(this.btnAdvancedConnect);
            this.tabAdvancedDefaultConnection.Controls.Add(this.cbxAdvancedAuthType);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label12);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedTimeout);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label11);
            this.tabAdvancedDefaultConnection.Controls.Add(this.chkAdvancedUseOpenLDAP);
            this.tabAdvancedDefaultConnection.Controls.Add(this.chkAdvancedUseSSL);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedPort);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label9);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedPassword);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedUsername);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedDomain);
            this.tabAdvancedDefaultConnection.Controls.Add(this.txtAdvancedServerAddress);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label5);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label6);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label7);
            this.tabAdvancedDefaultConnection.Controls.Add(this.label8);
            this.tabAdvancedDefaultConnection.Location = new System.Drawing.Point(4, 22);
            this.tabAdvancedDefaultConnection.Name = "tabAdvancedDefaultConnection";
            this.tabAdvancedDefaultConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdvancedDefaultConnection.Size = new System.Drawing.Size(244, 340);
            this.tabAdvancedDefaultConnection.TabIndex = 1;
            this.tabAdvancedDefaultConnection.Text = "Advanced";
            this.tabAdvancedDefaultConnection.UseVisualStyleBackColor = true;

            // numProtocolVersion
            this.numProtocolVersion.Location = new System.Drawing.Point(101, 200);
            this.numProtocolVersion.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numProtocolVersion.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numProtocolVersion.Name = "numProtocolVersion";
            this.numProtocolVersion.Size = new System.Drawing.Size(137, 20);
            this.numProtocolVersion.TabIndex = 1;
            this.numProtocolVersion.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});

            // label13
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 202);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "Protocol Version:";

            // label10
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(6, 293);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(101, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "* Required fields";

            // btnAdvancedConnect
            this.btnAdvancedConnect.Location = new System.Drawing.Point(163, 311);
            this.btnAdvancedConnect.Name = "btnAdvancedConnect";
            this.btnAdvancedConnect.Size = new System.Drawing.Size(75, 23);
            this.btnAdvancedConnect.TabIndex = 1;
            this.btnAdvancedConnect.Text = "Connect";
            this.btnAdvancedConnect.UseVisualStyleBackColor = true;
            this.btnAdvancedConnect.Click += new System.EventHandler(this.btnAdvancedConnect_Click);

            // cbxAdvancedAuthType
            this.cbxAdvancedAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAdvancedAuthType.FormattingEnabled = true;
            this.cbxAdvancedAuthType.Location = new System.Drawing.Point(101, 251);
            this.cbxAdvancedAuthType.Name = "cbxAdvancedAuthType";
            this.cbxAdvancedAuthType.Size = new System.Drawing.Size(137, 21);
            this.cbxAdvancedAuthType.TabIndex = 1;
            this.cbxAdvancedAuthType.SelectedIndexChanged += new System.EventHandler(this.cbxAdvancedAuthType_SelectedIndexChanged);

            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 254);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "Auth Type:";

            // txtAdvancedTimeout
            this.txtAdvancedTimeout.Location = new System.Drawing.Point(101, 225);
            this.txtAdvancedTimeout.Name = "txtAdvancedTimeout";
            this.txtAdvancedTimeout.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedTimeout.TabIndex = 21;

            // label11
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 228);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Timeout:";

            // chkAdvancedUseOpenLDAP
            this.chkAdvancedUseOpenLDAP.AutoSize = true;
            this.chkAdvancedUseOpenLDAP.Location = new System.Drawing.Point(9, 176);
            this.chkAdvancedUseOpenLDAP.Name = "chkAdvancedUseOpenLDAP";
            this.chkAdvancedUseOpenLDAP.Size = new System.Drawing.Size(93, 17);
            this.chkAdvancedUseOpenLDAP.TabIndex = 1;
            this.chkAdvancedUseOpenLDAP.Text = "Ignore domain";
            this.chkAdvancedUseOpenLDAP.UseVisualStyleBackColor = true;

            // chkAdvancedUseSSL
            this.chkAdvancedUseSSL.AutoSize = true;
            this.chkAdvancedUseSSL.Location = new System.Drawing.Point(145, 176);
            this.chkAdvancedUseSSL.Name = "chkAdvancedUseSSL";
            this.chkAdvancedUseSSL.Size = new System.Drawing.Size(68, 17);
            this.chkAdvancedUseSSL.TabIndex = 1;
            this.chkAdvancedUseSSL.Text = "Use SSL";
            this.chkAdvancedUseSSL.UseVisualStyleBackColor = true;

            // txtAdvancedPort
            this.txtAdvancedPort.Location = new System.Drawing.Point(101, 41);
            this.txtAdvancedPort.Name = "txtAdvancedPort";
            this.txtAdvancedPort.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedPort.TabIndex = 19;

            // label9
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Port:";

            // txtAdvancedPassword
            this.txtAdvancedPassword.Location = new System.Drawing.Point(101, 121);
            this.txtAdvancedPassword.Name = "txtAdvancedPassword";
            this.txtAdvancedPassword.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedPassword.TabIndex = 15;
            this.txtAdvancedPassword.UseSystemPasswordChar = true;

            // txtAdvancedUsername
            this.txtAdvancedUsername.Location = new System.Drawing.Point(101, 96);
            this.txtAdvancedUsername.Name = "txtAdvancedUsername";
            this.txtAdvancedUsername.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedUsername.TabIndex = 14;

            // txtAdvancedDomain
            this.txtAdvancedDomain.Location = new System.Drawing.Point(101, 67);
            this.txtAdvancedDomain.Name = "txtAdvancedDomain";
            this.txtAdvancedDomain.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedDomain.TabIndex = 13;

            // txtAdvancedServerAddress
            this.txtAdvancedServerAddress.Location = new System.Drawing.Point(101, 15);
            this.txtAdvancedServerAddress.Name = "txtAdvancedServerAddress";
            this.txtAdvancedServerAddress.Size = new System.Drawing.Size(137, 20);
            this.txtAdvancedServerAddress.TabIndex = 12;

            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 122);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "* Password:";

            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 97);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "* Username:";

            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "* Domain:";

            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "* Server Address:";

            // contextMenuStrip1
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);

            // gbxSearchOptions
            this.gbxSearchOptions.Controls.Add(this.cbxBaseDN);
            this.gbxSearchOptions.Controls.Add(this.btnFetchDNs);
            this.gbxSearchOptions.Controls.Add(this.chkDomainScopeServerSide);
            this.gbxSearchOptions.Controls.Add(this.chkPageServerSide);
            this.gbxSearchOptions.Controls.Add(this.chkDomainScopeIsCritical);
            this.gbxSearchOptions.Controls.Add(this.chkPageIsCritical);
            this.gbxSearchOptions.Controls.Add(this.txtSizeLimit);
            this.gbxSearchOptions.Controls.Add(this.lblSizeLimit);
            this.gbxSearchOptions.Controls.Add(this.btnCustomParams);
            this.gbxSearchOptions.Controls.Add(this.txtSearchTimeout);
            this.gbxSearchOptions.Controls.Add(this.label18);
            this.gbxSearchOptions.Controls.Add(this.txtPageSize);
            this.gbxSearchOptions.Controls.Add(this.cbxSearchScope);
            this.gbxSearchOptions.Controls.Add(this.label17);
            this.gbxSearchOptions.Controls.Add(this.label16);
            this.gbxSearchOptions.Controls.Add(this.txtFilter);
            this.gbxSearchOptions.Controls.Add(this.label15);
            this.gbxSearchOptions.Controls.Add(this.label14);
            this.gbxSearchOptions.Location = new System.Drawing.Point(270, 12);
            this.gbxSearchOptions.Name = "gbxSearchOptions";
            this.gbxSearchOptions.Size = new System.Drawing.Size(941, 112);
            this.gbxSearchOptions.TabIndex = 2;
            this.gbxSearchOptions.TabStop = false;
            this.gbxSearchOptions.Text = "Search Options";

            // cbxBaseDN
            this.cbxBaseDN.FormattingEnabled = true;
            this.cbxBaseDN.Location = new System.Drawing.Point(68, 16);
            this.cbxBaseDN.MaxDropDownItems = 10;
            this.cbxBaseDN.Name = "cbxBaseDN";
            this.cbxBaseDN.Size = new System.Drawing.Size(357, 21);
            this.cbxBaseDN.TabIndex = 20;

            // btnFetchDNs
            this.btnFetchDNs.Location = new System.Drawing.Point(431, 14);
            this.btnFetchDNs.Name = "btnFetchDNs";
            this.btnFetchDNs.Size = new System.Drawing.Size(91, 23);
            this.btnFetchDNs.TabIndex = 19;
            this.btnFetchDNs.Text = "Fetch DNs";
            this.btnFetchDNs.UseVisualStyleBackColor = true;
            this.btnFetchDNs.Click += new System.EventHandler(this.btnFetchDNs_Click);

            // chkDomainScopeServerSide
            this.chkDomainScopeServerSide.AutoSize = true;
            this.chkDomainScopeServerSide.Checked = true;
            this.chkDomainScopeServerSide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDomainScopeServerSide.Location = new System.Drawing.Point(158, 69);
            this.chkDomainScopeServerSide.Name = "chkDomainScopeServerSide";
            this.chkDomainScopeServerSide.Size = new System.Drawing.Size(148, 17);
            this.chkDomainScopeServerSide.TabIndex = 18;
            this.chkDomainScopeServerSide.Text = "DomainScope ServerSide";
            this.chkDomainScopeServerSide.UseVisualStyleBackColor = true;

            // chkPageServerSide
            this.chkPageServerSide.AutoSize = true;
            this.chkPageServerSide.Checked = true;
            this.chkPageServerSide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPageServerSide.Location = new System.Drawing.Point(829, 68);
            this.chkPageServerSide.Name = "chkPageServerSide";
            this.chkPageServerSide.Size = new System.Drawing.Size(106, 17);
            this.chkPageServerSide.TabIndex = 17;
            this.chkPageServerSide.Text = "Page ServerSide";
            this.chkPageServerSide.UseVisualStyleBackColor = true;

            // chkDomainScopeIsCritical
            this.chkDomainScopeIsCritical.AutoSize = true;
            this.chkDomainScopeIsCritical.Checked = true;
            this.chkDomainScopeIsCritical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDomainScopeIsCritical.Location = new System.Drawing.Point(9, 69);
            this.chkDomainScopeIsCritical.Name = "chkDomainScopeIsCritical";
            this.chkDomainScopeIsCritical.Size = new System.Drawing.Size(138, 17);
            this.chkDomainScopeIsCritical.TabIndex = 16;
            this.chkDomainScopeIsCritical.Text = "DomainScope Is Critical";
            this.chkDomainScopeIsCritical.UseVisualStyleBackColor = true;

            // chkPageIsCritical
            this.chkPageIsCritical.AutoSize = true;
            this.chkPageIsCritical.Checked = true;
            this.chkPageIsCritical.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPageIsCritical.Location = new System.Drawing.Point(686, 69);
            this.chkPageIsCritical.Name = "chkPageIsCritical";
            this.chkPageIsCritical.Size = new System.Drawing.Size(96, 17);
            this.chkPageIsCritical.TabIndex = 15;
            this.chkPageIsCritical.Text = "Page Is Critical";
            this.chkPageIsCritical.UseVisualStyleBackColor = true;

            // txtSizeLimit
            this.txtSizeLimit.Location = new System.Drawing.Point(596, 69);
            this.txtSizeLimit.Name = "txtSizeLimit";
            this.txtSizeLimit.Size = new System.Drawing.Size(64, 20);
            this.txtSizeLimit.TabIndex = 13;

            // lblSizeLimit
            this.lblSizeLimit.AutoSize = true;
            this.lblSizeLimit.Location = new System.Drawing.Point(532, 72);
            this.lblSizeLimit.Name = "lblSizeLimit";
            this.lblSizeLimit.Size = new System.Drawing.Size(54, 13);
            this.lblSizeLimit.TabIndex = 12;
            this.lblSizeLimit.Text = "Size Limit:";

            // btnCustomParams
            this.btnCustomParams.Location = new System.Drawing.Point(841, 16);
            this.btnCustomParams.Name = "btnCustomParams";
            this.btnCustomParams.Size = new System.Drawing.Size(94, 43);
            this.btnCustomParams.TabIndex = 11;
            this.btnCustomParams.Text = "Set custom parameters";
            this.btnCustomParams.UseVisualStyleBackColor = true;
            this.btnCustomParams.Click += new System.EventHandler(this.btnCustomParams_Click);

            // txtSearchTimeout
            this.txtSearchTimeout.Location = new System.Drawing.Point(737, 43);
            this.txtSearchTimeout.Name = "txtSearchTimeout";
            this.txtSearchTimeout.Size = new System.Drawing.Size(64, 20);
            this.txtSearchTimeout.TabIndex = 10;

            // label18
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(683, 46);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "Timeout:";

            // txtPageSize
            this.txtPageSize.Location = new System.Drawing.Point(596, 43);
            this.txtPageSize.Name = "txtPageSize";
            this.txtPageSize.Size = new System.Drawing.Size(64, 20);
            this.txtPageSize.TabIndex = 8;

            // cbxSearchScope
            this.cbxSearchScope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSearchScope.FormattingEnabled = true;
            this.cbxSearchScope.Location = new System.Drawing.Point(616, 17);
            this.cbxSearchScope.Name = "cbxSearchScope";
            this.cbxSearchScope.Size = new System.Drawing.Size(185, 21);
            this.cbxSearchScope.TabIndex = 7;

            // label17
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(532, 46);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(58, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "Page Size:";

            // label16
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(532, 20);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(78, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Search Scope:";

            // txtFilter
            this.txtFilter.Location = new System.Drawing.Point(68, 43);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(454, 20);
            this.txtFilter.TabIndex = 4;

            // label15
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 46);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 13);
            this.label15.TabIndex = 1;
            this.label15.Text = "Filter:";

            // label14
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 20);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Base DN:";

            // statusStrip
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblObjectsFoundCount});
            this.statusStrip.Location = new System.Drawing.Point(0, 711);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1236, 22);
            this.statusStrip.TabIndex = 10;
            this.statusStrip.Text = "statusStrip1";

            // lblObjectsFoundCount
            this.lblObjectsFoundCount.Name = "lblObjectsFoundCount";
            this.lblObjectsFoundCount.Size = new System.Drawing.Size(118, 17);
            this.lblObjectsFoundCount.Text = "toolStripStatusLabel1";

            // tabIsMemberOf
            this.tabIsMemberOf.Controls.Add(this.label19);
            this.tabIsMemberOf.Controls.Add(this.lblResultIsMemberOf);
            this.tabIsMemberOf.Controls.Add(this.btnSearchIsMemberOf);
            this.tabIsMemberOf.Location = new System.Drawing.Point(4, 22);
            this.tabIsMemberOf.Name = "tabIsMemberOf";
            this.tabIsMemberOf.Padding = new System.Windows.Forms.Padding(3);
            this.tabIsMemberOf.Size = new System.Drawing.Size(948, 549);
            this.tabIsMemberOf.TabIndex = 2;
            this.tabIsMemberOf.Text = "IsMemberOf";
            this.tabIsMemberOf.UseVisualStyleBackColor = true;

            // label19
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(114, 29);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(40, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Result:";

            // lblResultIsMemberOf
            this.lblResultIsMemberOf.AutoSize = true;
            this.lblResultIsMemberOf.Location = new System.Drawing.Point(155, 29);
            this.lblResultIsMemberOf.Name = "lblResultIsMemberOf";
            this.lblResultIsMemberOf.Size = new System.Drawing.Size(0, 13);
            this.lblResultIsMemberOf.TabIndex = 1;

            // btnSearchIsMemberOf
            this.btnSearchIsMemberOf.Location = new System.Drawing.Point(9, 24);
            this.btnSearchIsMemberOf.Name = "btnSearchIsMemberOf";
            this.btnSearchIsMemberOf.Size = new System.Drawing.Size(75, 23);
            this.btnSearchIsMemberOf.TabIndex = 0;
            this.btnSearchIsMemberOf.Text = "Search";
            this.btnSearchIsMemberOf.UseVisualStyleBackColor = true;
            this.btnSearchIsMemberOf.Click += new System.EventHandler(this.btnSearchIsMemberOf_Click);

            // tabGroups
            this.tabGroups.Controls.Add(this.dgvGroupsUsers);
            this.tabGroups.Controls.Add(this.dgvGroups);
            this.tabGroups.Controls.Add(this.label22);
            this.tabGroups.Controls.Add(this.chkIncludeUsersInGroups);
            this.tabGroups.Controls.Add(this.btnSearchGroups);
            this.tabGroups.Location = new System.Drawing.Point(4, 22);
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Padding = new System.Windows.Forms.Padding(3);
            this.tabGroups.Size = new System.Drawing.Size(948, 549);
            this.tabGroups.TabIndex = 3;
            this.tabGroups.Text = "Groups";
            this.tabGroups.UseVisualStyleBackColor = true;

            // dgvGroupsUsers data grid style
            dgvGroupsUsersColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsUsersColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvGroupsUsersColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsUsersColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvGroupsUsersColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsUsersColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsUsersColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroupsUsers.ColumnHeadersDefaultCellStyle = dgvGroupsUsersColumnHeadersDefaultCellStyle;
            this.dgvGroupsUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvGroupsUsersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsUsersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvGroupsUsersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsUsersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvGroupsUsersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsUsersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsUsersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvGroupsUsers.DefaultCellStyle = dgvGroupsUsersDefaultCellStyle;
            this.dgvGroupsUsers.Location = new System.Drawing.Point(476, 53);
            this.dgvGroupsUsers.Name = "dgvGroupsUsers";
            this.dgvGroupsUsers.ReadOnly = true;
            this.dgvGroupsUsers.AllowUserToAddRows = false;
            dgvGroupsUsersRowHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsUsersRowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvGroupsUsersRowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsUsersRowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvGroupsUsersRowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsUsersRowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsUsersRowHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroupsUsers.RowHeadersDefaultCellStyle = dgvGroupsUsersRowHeadersDefaultCellStyle;
            this.dgvGroupsUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGroupsUsers.Size = new System.Drawing.Size(465, 524);
            this.dgvGroupsUsers.TabIndex = 16;

            // dgvGroups data grid style
            dgvGroupsColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvGroupsColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvGroupsColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroups.ColumnHeadersDefaultCellStyle = dgvGroupsColumnHeadersDefaultCellStyle;
            this.dgvGroups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvGroupsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvGroupsDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvGroupsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvGroups.DefaultCellStyle = dgvGroupsDefaultCellStyle;
            this.dgvGroups.Location = new System.Drawing.Point(10, 53);
            this.dgvGroups.Name = "dgvGroups";
            this.dgvGroups.ReadOnly = true;
            this.dgvGroups.AllowUserToAddRows = false;
            dgvGroupsRowHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvGroupsRowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvGroupsRowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvGroupsRowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvGroupsRowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvGroupsRowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvGroupsRowHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvGroups.RowHeadersDefaultCellStyle = dgvGroupsRowHeadersDefaultCellStyle;
            this.dgvGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGroups.Size = new System.Drawing.Size(460, 524);
            this.dgvGroups.TabIndex = 14;
            this.dgvGroups.SelectionChanged += new System.EventHandler(this.dgvGroups_SelectionChanged);

            // label22
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(114, 29);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(45, 13);
            this.label22.TabIndex = 12;
            this.label22.Text = "Include:";

            // chkIncludeUsersInGroups
            this.chkIncludeUsersInGroups.AutoSize = true;
            this.chkIncludeUsersInGroups.Location = new System.Drawing.Point(175, 28);
            this.chkIncludeUsersInGroups.Name = "chkIncludeUsersInGroups";
            this.chkIncludeUsersInGroups.Size = new System.Drawing.Size(53, 17);
            this.chkIncludeUsersInGroups.TabIndex = 11;
            this.chkIncludeUsersInGroups.Text = "Users";
            this.chkIncludeUsersInGroups.UseVisualStyleBackColor = true;

            // btnSearchGroups
            this.btnSearchGroups.Location = new System.Drawing.Point(9, 24);
            this.btnSearchGroups.Name = "btnSearchGroups";
            this.btnSearchGroups.Size = new System.Drawing.Size(75, 23);
            this.btnSearchGroups.TabIndex = 0;
            this.btnSearchGroups.Text = "Search";
            this.btnSearchGroups.UseVisualStyleBackColor = true;
            this.btnSearchGroups.Click += new System.EventHandler(this.btnSearchGroups_Click);

            // tabAccounts
            this.tabAccounts.Controls.Add(this.dgvAccountsUsers);
            this.tabAccounts.Controls.Add(this.dgvAccounts);
            this.tabAccounts.Controls.Add(this.label21);
            this.tabAccounts.Controls.Add(this.chkIncludeUsersInAccounts);
            this.tabAccounts.Controls.Add(this.btnSearchAccounts);
            this.tabAccounts.Location = new System.Drawing.Point(4, 22);
            this.tabAccounts.Name = "tabAccounts";
            this.tabAccounts.Padding = new System.Windows.Forms.Padding(3);
            this.tabAccounts.Size = new System.Drawing.Size(948, 549);
            this.tabAccounts.TabIndex = 1;
            this.tabAccounts.Text = "Accounts";
            this.tabAccounts.UseVisualStyleBackColor = true;

            // dgvAccountsUsers data grid style
            dgvAccountsUsersColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsUsersColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvAccountsUsersColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsUsersColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvAccountsUsersColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsUsersColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsUsersColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccountsUsers.ColumnHeadersDefaultCellStyle = dgvAccountsUsersColumnHeadersDefaultCellStyle;
            this.dgvAccountsUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAccountsUsersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsUsersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvAccountsUsersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsUsersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvAccountsUsersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsUsersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsUsersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAccountsUsers.DefaultCellStyle = dgvAccountsUsersDefaultCellStyle;
            this.dgvAccountsUsers.Location = new System.Drawing.Point(477, 53);
            this.dgvAccountsUsers.Name = "dgvAccountsUsers";
            this.dgvAccountsUsers.ReadOnly = true;
            this.dgvAccountsUsers.AllowUserToAddRows = false;
            dgvAccountsUsersRowHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsUsersRowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvAccountsUsersRowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsUsersRowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvAccountsUsersRowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsUsersRowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsUsersRowHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccountsUsers.RowHeadersDefaultCellStyle = dgvAccountsUsersRowHeadersDefaultCellStyle;
            this.dgvAccountsUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAccountsUsers.Size = new System.Drawing.Size(465, 524);
            this.dgvAccountsUsers.TabIndex = 15;

            // dgvAccounts data grid style
            dgvAccountsColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvAccountsColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvAccountsColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccounts.ColumnHeadersDefaultCellStyle = dgvAccountsColumnHeadersDefaultCellStyle;
            this.dgvAccounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAccountsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvAccountsDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvAccountsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAccounts.DefaultCellStyle = dgvAccountsDefaultCellStyle;
            this.dgvAccounts.Location = new System.Drawing.Point(10, 53);
            this.dgvAccounts.Name = "dgvAccounts";
            this.dgvAccounts.ReadOnly = true;
            this.dgvAccounts.AllowUserToAddRows = false;
            dgvAccountsRowHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvAccountsRowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvAccountsRowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvAccountsRowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvAccountsRowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvAccountsRowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvAccountsRowHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAccounts.RowHeadersDefaultCellStyle = dgvAccountsRowHeadersDefaultCellStyle;
            this.dgvAccounts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAccounts.Size = new System.Drawing.Size(461, 524);
            this.dgvAccounts.TabIndex = 14;
            this.dgvAccounts.SelectionChanged += new System.EventHandler(this.dgvAccounts_SelectionChanged);

            // label21
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(114, 29);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(45, 13);
            this.label21.TabIndex = 10;
            this.label21.Text = "Include:";

            // chkIncludeUsersInAccounts
            this.chkIncludeUsersInAccounts.AutoSize = true;
            this.chkIncludeUsersInAccounts.Location = new System.Drawing.Point(175, 28);
            this.chkIncludeUsersInAccounts.Name = "chkIncludeUsersInAccounts";
            this.chkIncludeUsersInAccounts.Size = new System.Drawing.Size(53, 17);
            this.chkIncludeUsersInAccounts.TabIndex = 9;
            this.chkIncludeUsersInAccounts.Text = "Users";
            this.chkIncludeUsersInAccounts.UseVisualStyleBackColor = true;

            // btnSearchAccounts
            this.btnSearchAccounts.Location = new System.Drawing.Point(9, 24);
            this.btnSearchAccounts.Name = "btnSearchAccounts";
            this.btnSearchAccounts.Size = new System.Drawing.Size(75, 23);
            this.btnSearchAccounts.TabIndex = 7;
            this.btnSearchAccounts.Text = "Search";
            this.btnSearchAccounts.UseVisualStyleBackColor = true;
            this.btnSearchAccounts.Click += new System.EventHandler(this.btnSearchAccounts_Click);

            // tabUsers
            this.tabUsers.Controls.Add(this.chkIncludeMail);
            this.tabUsers.Controls.Add(this.dgvUsers);
            this.tabUsers.Controls.Add(this.label20);
            this.tabUsers.Controls.Add(this.chkIncludePhysicalIdentifier);
            this.tabUsers.Controls.Add(this.chkIncludeSafePIN);
            this.tabUsers.Controls.Add(this.chkIncludePIN);
            this.tabUsers.Controls.Add(this.chkIncludeAccounts);
            this.tabUsers.Controls.Add(this.btnSearchUsers);
            this.tabUsers.Location = new System.Drawing.Point(4, 22);
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabUsers.Size = new System.Drawing.Size(948, 549);
            this.tabUsers.TabIndex = 0;
            this.tabUsers.Text = "Users";
            this.tabUsers.UseVisualStyleBackColor = true;

            // dgvUsers data grid style
            dgvUsersColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvUsersColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvUsersColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvUsersColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvUsersColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvUsersColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvUsersColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUsers.ColumnHeadersDefaultCellStyle = dgvUsersColumnHeadersDefaultCellStyle;
            this.dgvUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvUsersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvUsersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dgvUsersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvUsersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dgvUsersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvUsersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvUsersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvUsers.DefaultCellStyle = dgvUsersDefaultCellStyle;
            this.dgvUsers.Location = new System.Drawing.Point(10, 53);
            this.dgvUsers.Name = "dgvUsers";
            this.dgvUsers.ReadOnly = true;
            this.dgvUsers.AllowUserToAddRows = false;
            dgvUsersRowHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dgvUsersRowHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dgvUsersRowHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dgvUsersRowHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dgvUsersRowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dgvUsersRowHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dgvUsersRowHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvUsers.RowHeadersDefaultCellStyle = dgvUsersRowHeadersDefaultCellStyle;
            this.dgvUsers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUsers.Size = new System.Drawing.Size(926, 490);
            this.dgvUsers.TabIndex = 13;

            // label20
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(114, 29);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(45, 13);
            this.label20.TabIndex = 6;
            this.label20.Text = "Include:";

            // chkIncludePhysicalIdentifier
            this.chkIncludePhysicalIdentifier.AutoSize = true;
            this.chkIncludePhysicalIdentifier.Location = new System.Drawing.Point(407, 28);
            this.chkIncludePhysicalIdentifier.Name = "chkIncludePhysicalIdentifier";
            this.chkIncludePhysicalIdentifier.Size = new System.Drawing.Size(108, 17);
            this.chkIncludePhysicalIdentifier.TabIndex = 5;
            this.chkIncludePhysicalIdentifier.Text = "Physical Identifier";
            this.chkIncludePhysicalIdentifier.UseVisualStyleBackColor = true;

            // chkIncludeSafePIN
            this.chkIncludeSafePIN.AutoSize = true;
            this.chkIncludeSafePIN.Location = new System.Drawing.Point(322, 28);
            this.chkIncludeSafePIN.Name = "chkIncludeSafePIN";
            this.chkIncludeSafePIN.Size = new System.Drawing.Size(69, 17);
            this.chkIncludeSafePIN.TabIndex = 4;
            this.chkIncludeSafePIN.Text = "Safe PIN";
            this.chkIncludeSafePIN.UseVisualStyleBackColor = true;

            // chkIncludePIN
            this.chkIncludePIN.AutoSize = true;
            this.chkIncludePIN.Location = new System.Drawing.Point(262, 28);
            this.chkIncludePIN.Name = "chkIncludePIN";
            this.chkIncludePIN.Size = new System.Drawing.Size(44, 17);
            this.chkIncludePIN.TabIndex = 3;
            this.chkIncludePIN.Text = "PIN";
            this.chkIncludePIN.UseVisualStyleBackColor = true;

            // chkIncludeAccounts
            this.chkIncludeAccounts.AutoSize = true;
            this.chkIncludeAccounts.Location = new System.Drawing.Point(175, 28);
            this.chkIncludeAccounts.Name = "chkIncludeAccounts";
            this.chkIncludeAccounts.Size = new System.Drawing.Size(71, 17);
            this.chkIncludeAccounts.TabIndex = 2;
            this.chkIncludeAccounts.Text = "Accounts";
            this.chkIncludeAccounts.UseVisualStyleBackColor = true;

            // btnSearchUsers
            this.btnSearchUsers.Location = new System.Drawing.Point(9, 24);
            this.btnSearchUsers.Name = "btnSearchUsers";
            this.btnSearchUsers.Size = new System.Drawing.Size(75, 23);
            this.btnSearchUsers.TabIndex = 0;
            this.btnSearchUsers.Text = "Search";
            this.btnSearchUsers.UseVisualStyleBackColor = true;
            this.btnSearchUsers.Click += new System.EventHandler(this.btnSearchUsers_Click);

            // tabsSearch
            this.tabsSearch.Controls.Add(this.tabUsers);
            this.tabsSearch.Controls.Add(this.tabAccounts);
            this.tabsSearch.Controls.Add(this.tabGroups);
            this.tabsSearch.Controls.Add(this.tabIsMemberOf);
            this.tabsSearch.Location = new System.Drawing.Point(266, 130);
            this.tabsSearch.Name = "tabsSearch";
            this.tabsSearch.SelectedIndex = 0;
            this.tabsSearch.Size = new System.Drawing.Size(956, 575);
            this.tabsSearch.TabIndex = 1;
            this.tabsSearch.SelectedIndexChanged += new System.EventHandler(this.tabsSearch_SelectedIndexChanged);

            // dsUsers dataset and tables
            this.dsUsers.DataSetName = "NewDataSet";
            this.dsUsers.Tables.AddRange(new System.Data.DataTable[] { this.Users });
            this.Users.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn2, this.dataColumn3, this.dataColumn4, this.dataColumn5, this.dataColumn6, this.dataColumn7, this.dataColumn8, this.dataColumn9, this.dataColumn10, this.dataColumn11, this.dataColumn12, this.dataColumn13 });
            this.Users.TableName = "Users";
            this.dataColumn2.Caption = "Logon";
            this.dataColumn2.ColumnName = "Logon";
            this.dataColumn3.Caption = "FullName";
            this.dataColumn3.ColumnName = "FullName";
            this.dataColumn4.ColumnName = "Email";
            this.dataColumn5.ColumnName = "DistinguishedName";
            this.dataColumn6.ColumnName = "Pin";
            this.dataColumn7.ColumnName = "SafePin";
            this.dataColumn8.ColumnName = "AccountID";
            this.dataColumn9.ColumnName = "AccountName";
            this.dataColumn10.ColumnName = "AccountCode";
            this.dataColumn11.ColumnName = "DomainID";
            this.dataColumn12.ColumnName = "DomainName";
            this.dataColumn13.ColumnName = "PhysicalIdentifier";

            // dsAccounts dataset and tables
            this.dsAccounts.DataSetName = "NewDataSet";
            this.dsAccounts.Tables.AddRange(new System.Data.DataTable[] { this.Accounts, this.AccountUsers });
            this.Accounts.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn14, this.dataColumn16, this.dataColumn18, this.dataColumn19, this.dataColumn24, this.dataColumn25, this.dataColumn26, this.dataColumn15, this.dataColumn17 });
            this.Accounts.TableName = "Accounts";
            this.dataColumn14.ColumnName = "ID";
            this.dataColumn16.Caption = "Name";
            this.dataColumn16.ColumnName = "Name";
            this.dataColumn18.ColumnName = "Code";
            this.dataColumn19.ColumnName = "DistinguishedName";
            this.dataColumn24.ColumnName = "DomainID";
            this.dataColumn25.ColumnName = "DomainName";
            this.dataColumn26.ColumnName = "ParentAccountID";
            this.dataColumn15.ColumnName = "ParentAccountName";
            this.dataColumn17.ColumnName = "ParentAccountCode";
            this.AccountUsers.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn21 });
            this.AccountUsers.TableName = "Users";
            this.dataColumn21.ColumnName = "DistinguishedName";

            // dsGroups dataset and tables
            this.dsGroups.DataSetName = "NewDataSet";
            this.dsGroups.Tables.AddRange(new System.Data.DataTable[] { this.Groups, this.GroupsUsers });
            this.Groups.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn22, this.dataColumn23, this.dataColumn28, this.dataColumn29, this.dataColumn30 });
            this.Groups.TableName = "Groups";
            this.dataColumn22.ColumnName = "ID";
            this.dataColumn23.Caption = "Name";
            this.dataColumn23.ColumnName = "Name";
            this.dataColumn28.ColumnName = "DistinguishedName";
            this.dataColumn29.ColumnName = "DomainID";
            this.dataColumn30.ColumnName = "DomainName";
            this.GroupsUsers.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn35 });
            this.GroupsUsers.TableName = "Users";
            this.dataColumn35.ColumnName = "DistinguishedName";

            // txtThumbPrint
            this.txtThumbPrint.Enabled = false;
            this.txtThumbPrint.Location = new System.Drawing.Point(101, 147);
            this.txtThumbPrint.Name = "txtThumbPrint";
            this.txtThumbPrint.Size = new System.Drawing.Size(137, 20);
            this.txtThumbPrint.TabIndex = 24;

            // lblThumbPrint
            this.lblThumbPrint.AutoSize = true;
            this.lblThumbPrint.Location = new System.Drawing.Point(6, 148);
            this.lblThumbPrint.Name = "lblThumbPrint";
            this.lblThumbPrint.Size = new System.Drawing.Size(71, 13);
            this.lblThumbPrint.TabIndex = 23;
            this.lblThumbPrint.Text = "* ThumbPrint:";

            // chkIncludeMail
            this.chkIncludeMail.AutoSize = true;
            this.chkIncludeMail.Location = new System.Drawing.Point(521, 28);
            this.chkIncludeMail.Name = "chkIncludeMail";
            this.chkIncludeMail.Size = new System.Drawing.Size(54, 17);
            this.chkIncludeMail.TabIndex = 14;
            this.chkIncludeMail.Text = "e-Mail";
            this.chkIncludeMail.UseVisualStyleBackColor = true;

            // FormMain
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1236, 733);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.gbxSearchOptions);
            this.Controls.Add(this.tabsSearch);
            this.Controls.Add(this.tabsConnection);
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Directory Helper";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabsConnection.ResumeLayout(false);
            this.tabDefaultConnection.ResumeLayout(false);
            this.tabDefaultConnection.PerformLayout();
            this.tabAdvancedDefaultConnection.ResumeLayout(false);
            this.tabAdvancedDefaultConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProtocolVersion)).EndInit();
            this.gbxSearchOptions.ResumeLayout(false);
            this.gbxSearchOptions.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tabIsMemberOf.ResumeLayout(false);
            this.tabIsMemberOf.PerformLayout();
            this.tabGroups.ResumeLayout(false);
            this.tabGroups.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroupsUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroups)).EndInit();
            this.tabAccounts.ResumeLayout(false);
            this.tabAccounts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccountsUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccounts)).EndInit();
            this.tabUsers.ResumeLayout(false);
            this.tabUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsers)).EndInit();
            this.tabsSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Users)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAccounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Accounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Groups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupsUsers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabsConnection;
        private System.Windows.Forms.TabPage tabDefaultConnection;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.TextBox txtServerAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabAdvancedDefaultConnection;
        private System.Windows.Forms.CheckBox chkAdvancedUseOpenLDAP;
        private System.Windows.Forms.CheckBox chkAdvancedUseSSL;
        private System.Windows.Forms.TextBox txtAdvancedPort;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtAdvancedPassword;
        private System.Windows.Forms.TextBox txtAdvancedUsername;
        private System.Windows.Forms.TextBox txtAdvancedDomain;
        private System.Windows.Forms.TextBox txtAdvancedServerAddress;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtAdvancedTimeout;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbxAdvancedAuthType;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnAdvancedConnect;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numProtocolVersion;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox gbxSearchOptions;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtSearchTimeout;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtPageSize;
        private System.Windows.Forms.ComboBox cbxSearchScope;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnCustomParams;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblObjectsFoundCount;
        private System.Windows.Forms.TabPage tabIsMemberOf;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lblResultIsMemberOf;
        private System.Windows.Forms.Button btnSearchIsMemberOf;
        private System.Windows.Forms.TabPage tabGroups;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox chkIncludeUsersInGroups;
        private System.Windows.Forms.Button btnSearchGroups;
        private System.Windows.Forms.TabPage tabAccounts;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox chkIncludeUsersInAccounts;
        private System.Windows.Forms.Button btnSearchAccounts;
        private System.Windows.Forms.TabPage tabUsers;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox chkIncludePhysicalIdentifier;
        private System.Windows.Forms.CheckBox chkIncludeSafePIN;
        private System.Windows.Forms.CheckBox chkIncludePIN;
        private System.Windows.Forms.CheckBox chkIncludeAccounts;
        private System.Windows.Forms.Button btnSearchUsers;
        private System.Windows.Forms.TabControl tabsSearch;
        private System.Data.DataSet dsUsers;
        private System.Data.DataTable Users;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataSet dsAccounts;
        private System.Data.DataTable Accounts;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn24;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn26;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataTable AccountUsers;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataSet dsGroups;
        private System.Data.DataTable Groups;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn23;
        private System.Data.DataColumn dataColumn28;
        private System.Data.DataColumn dataColumn29;
        private System.Data.DataColumn dataColumn30;
        private System.Data.DataTable GroupsUsers;
        private System.Data.DataColumn dataColumn35;
        private System.Windows.Forms.DataGridView dgvUsers;
        private System.Windows.Forms.DataGridView dgvGroups;
        private System.Windows.Forms.DataGridView dgvAccounts;
        private System.Windows.Forms.DataGridView dgvGroupsUsers;
        private System.Windows.Forms.DataGridView dgvAccountsUsers;
        private System.Windows.Forms.CheckBox chkDomainScopeServerSide;
        private System.Windows.Forms.CheckBox chkPageServerSide;
        private System.Windows.Forms.CheckBox chkDomainScopeIsCritical;
        private System.Windows.Forms.CheckBox chkPageIsCritical;
        private System.Windows.Forms.TextBox txtSizeLimit;
        private System.Windows.Forms.Label lblSizeLimit;
        private System.Windows.Forms.Button btnFetchDNs;
        private System.Windows.Forms.ComboBox cbxBaseDN;
        private System.Windows.Forms.TextBox txtThumbPrint;
        private System.Windows.Forms.Label lblThumbPrint;
        private System.Windows.Forms.CheckBox chkIncludeMail;
    }
}
