namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    partial class Form1
    {
        /// <summary>
        /// Builds the test bench: the printer and HTTP settings on the left, the reading (identification,
        /// counters, supplies, alerts), the tools and the replay files in the upper tabs, and one button per
        /// maker engine in the lower tabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPrinterIP = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCommunity = new System.Windows.Forms.TextBox();
            this.ckbPingTest = new System.Windows.Forms.CheckBox();
            this.ckbEnableTrace = new System.Windows.Forms.CheckBox();
            this.ckbRicohOid = new System.Windows.Forms.CheckBox();
            this.ckbPreLoadInfos = new System.Windows.Forms.CheckBox();
            this.ckbSNMPV3 = new System.Windows.Forms.CheckBox();
            this.lblUserSNMPv3 = new System.Windows.Forms.Label();
            this.txtUserSNMPv3 = new System.Windows.Forms.TextBox();
            this.lblPasswordSNMPv3 = new System.Windows.Forms.Label();
            this.txtPasswordSNMPv3 = new System.Windows.Forms.TextBox();
            this.lblContexV3 = new System.Windows.Forms.Label();
            this.txtContextV3 = new System.Windows.Forms.TextBox();
            this.ckbAuthentication = new System.Windows.Forms.CheckBox();
            this.cbAuthLevel = new System.Windows.Forms.ComboBox();
            this.ckbUsePrivacy = new System.Windows.Forms.CheckBox();
            this.cbPrivacyLevel = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtPrivacyPassword = new System.Windows.Forms.TextBox();
            this.btnGetInfos = new System.Windows.Forms.Button();
            this.btnsearch = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtmonitorHttpPort = new System.Windows.Forms.TextBox();
            this.ckbUseAuthenticationHttp = new System.Windows.Forms.CheckBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUserAuthentication = new System.Windows.Forms.TextBox();
            this.lblPassWord = new System.Windows.Forms.Label();
            this.txtPasswordAuthentication = new System.Windows.Forms.TextBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMnufacturer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtModel = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtFirmwareVersion = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtPrinterMibName = new System.Windows.Forms.TextBox();
            this.btnSetLocation = new System.Windows.Forms.Button();
            this.btnSetContact = new System.Windows.Forms.Button();
            this.btnExpandFirmewarList = new System.Windows.Forms.Button();
            this.btnFirmWareVersions = new System.Windows.Forms.Button();
            this.btnSetPrinterMibName = new System.Windows.Forms.Button();
            this.ckbIsColor = new System.Windows.Forms.CheckBox();
            this.ckbFax = new System.Windows.Forms.CheckBox();
            this.ckbIsDuplex = new System.Windows.Forms.CheckBox();
            this.ckbIsCopier = new System.Windows.Forms.CheckBox();
            this.ckbIsScan = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lvCountersList = new System.Windows.Forms.ListView();
            this.label16 = new System.Windows.Forms.Label();
            this.txtCounterTotal = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtCounterColorido = new System.Windows.Forms.TextBox();
            this.btnCopyToClipBoard = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.lvSupplies = new System.Windows.Forms.ListView();
            this.label8 = new System.Windows.Forms.Label();
            this.lvAlerts = new System.Windows.Forms.ListView();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnPingSyncTest = new System.Windows.Forms.Button();
            this.btnNsl = new System.Windows.Forms.Button();
            this.btnNPAPTest = new System.Windows.Forms.Button();
            this.btnNpapSuppliesStatus = new System.Windows.Forms.Button();
            this.bntHpXml = new System.Windows.Forms.Button();
            this.btnhpxmlSecure = new System.Windows.Forms.Button();
            this.btnSaveExpectedResult = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.ckbRunAsTest = new System.Windows.Forms.CheckBox();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.button12 = new System.Windows.Forms.Button();
            this.btnRemoveTestFile = new System.Windows.Forms.Button();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnSharpNewEngine = new System.Windows.Forms.Button();
            this.btn_KonicaNewEngine = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.btnEpsonEcotank = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.btnSamsungEngine = new System.Windows.Forms.Button();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.btnHpNewEngine = new System.Windows.Forms.Button();
            this.btnHpFutureSmart = new System.Windows.Forms.Button();
            this.btnAccentHP = new System.Windows.Forms.Button();
            this.btnOtherAccentHP = new System.Windows.Forms.Button();
            this.btnThirdLevel = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.btnHpa4Units = new System.Windows.Forms.Button();
            this.btnHpPapers = new System.Windows.Forms.Button();
            this.btnHpScan = new System.Windows.Forms.Button();
            this.btnHpScanXml = new System.Windows.Forms.Button();
            this.btnPlotterEngine = new System.Windows.Forms.Button();
            this.btnHpPlotter = new System.Windows.Forms.Button();
            this.HpDuplexMonoColor = new System.Windows.Forms.Button();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.btnLexmarkCounters = new System.Windows.Forms.Button();
            this.btnlexSupplies = new System.Windows.Forms.Button();
            this.btnLexmarkScan = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.btnRicohCounters = new System.Windows.Forms.Button();
            this.btnRicohCountersMono = new System.Windows.Forms.Button();
            this.btnRicohNewEngineColorLevel = new System.Windows.Forms.Button();
            this.btnRicohA3FullColor = new System.Windows.Forms.Button();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.btncanonNewEngine2 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.btnCanonLBPNewEngine = new System.Windows.Forms.Button();
            this.btnMaxifyEngine = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.btnVersalinkEngine = new System.Windows.Forms.Button();
            this.btnAltaLink = new System.Windows.Forms.Button();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.button13 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtPrinterIP);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.txtCommunity);
            this.groupBox1.Controls.Add(this.ckbPingTest);
            this.groupBox1.Controls.Add(this.ckbEnableTrace);
            this.groupBox1.Controls.Add(this.ckbRicohOid);
            this.groupBox1.Controls.Add(this.ckbPreLoadInfos);
            this.groupBox1.Controls.Add(this.ckbSNMPV3);
            this.groupBox1.Controls.Add(this.lblUserSNMPv3);
            this.groupBox1.Controls.Add(this.txtUserSNMPv3);
            this.groupBox1.Controls.Add(this.lblPasswordSNMPv3);
            this.groupBox1.Controls.Add(this.txtPasswordSNMPv3);
            this.groupBox1.Controls.Add(this.lblContexV3);
            this.groupBox1.Controls.Add(this.txtContextV3);
            this.groupBox1.Controls.Add(this.ckbAuthentication);
            this.groupBox1.Controls.Add(this.cbAuthLevel);
            this.groupBox1.Controls.Add(this.ckbUsePrivacy);
            this.groupBox1.Controls.Add(this.cbPrivacyLevel);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.txtPrivacyPassword);
            this.groupBox1.Controls.Add(this.btnGetInfos);
            this.groupBox1.Controls.Add(this.btnsearch);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Size = new System.Drawing.Size(330, 336);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = "Printer";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 24);
            this.label1.Size = new System.Drawing.Size(95, 18);
            this.label1.Name = "label1";
            this.label1.Text = "IP / Host:";
            // 
            // txtPrinterIP
            // 
            this.txtPrinterIP.Location = new System.Drawing.Point(110, 21);
            this.txtPrinterIP.Size = new System.Drawing.Size(205, 20);
            this.txtPrinterIP.Name = "txtPrinterIP";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 50);
            this.label12.Size = new System.Drawing.Size(95, 18);
            this.label12.Name = "label12";
            this.label12.Text = "Community:";
            // 
            // txtCommunity
            // 
            this.txtCommunity.Location = new System.Drawing.Point(110, 47);
            this.txtCommunity.Size = new System.Drawing.Size(205, 20);
            this.txtCommunity.Name = "txtCommunity";
            this.txtCommunity.Text = "public";
            // 
            // ckbPingTest
            // 
            this.ckbPingTest.Location = new System.Drawing.Point(10, 74);
            this.ckbPingTest.Size = new System.Drawing.Size(100, 20);
            this.ckbPingTest.Name = "ckbPingTest";
            this.ckbPingTest.Text = "Ping test";
            this.ckbPingTest.UseVisualStyleBackColor = true;
            this.ckbPingTest.Checked = true;
            // 
            // ckbEnableTrace
            // 
            this.ckbEnableTrace.Location = new System.Drawing.Point(115, 74);
            this.ckbEnableTrace.Size = new System.Drawing.Size(80, 20);
            this.ckbEnableTrace.Name = "ckbEnableTrace";
            this.ckbEnableTrace.Text = "Trace";
            this.ckbEnableTrace.UseVisualStyleBackColor = true;
            // 
            // ckbRicohOid
            // 
            this.ckbRicohOid.Location = new System.Drawing.Point(200, 74);
            this.ckbRicohOid.Size = new System.Drawing.Size(120, 20);
            this.ckbRicohOid.Name = "ckbRicohOid";
            this.ckbRicohOid.Text = "Ricoh alt. OID";
            this.ckbRicohOid.UseVisualStyleBackColor = true;
            // 
            // ckbPreLoadInfos
            // 
            this.ckbPreLoadInfos.Location = new System.Drawing.Point(10, 96);
            this.ckbPreLoadInfos.Size = new System.Drawing.Size(200, 20);
            this.ckbPreLoadInfos.Name = "ckbPreLoadInfos";
            this.ckbPreLoadInfos.Text = "Pre-load infos in dialogs";
            this.ckbPreLoadInfos.UseVisualStyleBackColor = true;
            // 
            // ckbSNMPV3
            // 
            this.ckbSNMPV3.Location = new System.Drawing.Point(10, 120);
            this.ckbSNMPV3.Size = new System.Drawing.Size(100, 20);
            this.ckbSNMPV3.Name = "ckbSNMPV3";
            this.ckbSNMPV3.Text = "SNMP v3";
            this.ckbSNMPV3.UseVisualStyleBackColor = true;
            this.ckbSNMPV3.CheckedChanged += new System.EventHandler(this.ckbSNMPV3_CheckedChanged);
            // 
            // lblUserSNMPv3
            // 
            this.lblUserSNMPv3.Location = new System.Drawing.Point(10, 148);
            this.lblUserSNMPv3.Size = new System.Drawing.Size(95, 18);
            this.lblUserSNMPv3.Name = "lblUserSNMPv3";
            this.lblUserSNMPv3.Text = "User:";
            this.lblUserSNMPv3.Enabled = false;
            // 
            // txtUserSNMPv3
            // 
            this.txtUserSNMPv3.Location = new System.Drawing.Point(110, 145);
            this.txtUserSNMPv3.Size = new System.Drawing.Size(205, 20);
            this.txtUserSNMPv3.Name = "txtUserSNMPv3";
            this.txtUserSNMPv3.Enabled = false;
            // 
            // lblPasswordSNMPv3
            // 
            this.lblPasswordSNMPv3.Location = new System.Drawing.Point(10, 174);
            this.lblPasswordSNMPv3.Size = new System.Drawing.Size(95, 18);
            this.lblPasswordSNMPv3.Name = "lblPasswordSNMPv3";
            this.lblPasswordSNMPv3.Text = "Password:";
            this.lblPasswordSNMPv3.Enabled = false;
            // 
            // txtPasswordSNMPv3
            // 
            this.txtPasswordSNMPv3.Location = new System.Drawing.Point(110, 171);
            this.txtPasswordSNMPv3.Size = new System.Drawing.Size(205, 20);
            this.txtPasswordSNMPv3.Name = "txtPasswordSNMPv3";
            this.txtPasswordSNMPv3.Enabled = false;
            this.txtPasswordSNMPv3.UseSystemPasswordChar = true;
            // 
            // lblContexV3
            // 
            this.lblContexV3.Location = new System.Drawing.Point(10, 200);
            this.lblContexV3.Size = new System.Drawing.Size(95, 18);
            this.lblContexV3.Name = "lblContexV3";
            this.lblContexV3.Text = "Context:";
            this.lblContexV3.Enabled = false;
            // 
            // txtContextV3
            // 
            this.txtContextV3.Location = new System.Drawing.Point(110, 197);
            this.txtContextV3.Size = new System.Drawing.Size(205, 20);
            this.txtContextV3.Name = "txtContextV3";
            this.txtContextV3.Enabled = false;
            // 
            // ckbAuthentication
            // 
            this.ckbAuthentication.Location = new System.Drawing.Point(10, 224);
            this.ckbAuthentication.Size = new System.Drawing.Size(110, 20);
            this.ckbAuthentication.Name = "ckbAuthentication";
            this.ckbAuthentication.Text = "Authentication";
            this.ckbAuthentication.UseVisualStyleBackColor = true;
            this.ckbAuthentication.Enabled = false;
            // 
            // cbAuthLevel
            // 
            this.cbAuthLevel.Location = new System.Drawing.Point(130, 223);
            this.cbAuthLevel.Size = new System.Drawing.Size(185, 21);
            this.cbAuthLevel.Name = "cbAuthLevel";
            this.cbAuthLevel.Enabled = false;
            this.cbAuthLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuthLevel.Items.AddRange(new object[] { "MD5", "SHA" });
            // 
            // ckbUsePrivacy
            // 
            this.ckbUsePrivacy.Location = new System.Drawing.Point(10, 250);
            this.ckbUsePrivacy.Size = new System.Drawing.Size(110, 20);
            this.ckbUsePrivacy.Name = "ckbUsePrivacy";
            this.ckbUsePrivacy.Text = "Privacy";
            this.ckbUsePrivacy.UseVisualStyleBackColor = true;
            this.ckbUsePrivacy.Enabled = false;
            // 
            // cbPrivacyLevel
            // 
            this.cbPrivacyLevel.Location = new System.Drawing.Point(130, 249);
            this.cbPrivacyLevel.Size = new System.Drawing.Size(185, 21);
            this.cbPrivacyLevel.Name = "cbPrivacyLevel";
            this.cbPrivacyLevel.Enabled = false;
            this.cbPrivacyLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrivacyLevel.Items.AddRange(new object[] { "DES", "AES128", "AES192", "AES256", "AES192C" });
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(10, 278);
            this.label19.Size = new System.Drawing.Size(95, 18);
            this.label19.Name = "label19";
            this.label19.Text = "Privacy pass.:";
            this.label19.Enabled = false;
            // 
            // txtPrivacyPassword
            // 
            this.txtPrivacyPassword.Location = new System.Drawing.Point(110, 275);
            this.txtPrivacyPassword.Size = new System.Drawing.Size(205, 20);
            this.txtPrivacyPassword.Name = "txtPrivacyPassword";
            this.txtPrivacyPassword.Enabled = false;
            this.txtPrivacyPassword.UseSystemPasswordChar = true;
            // 
            // btnGetInfos
            // 
            this.btnGetInfos.Location = new System.Drawing.Point(10, 302);
            this.btnGetInfos.Size = new System.Drawing.Size(150, 26);
            this.btnGetInfos.Name = "btnGetInfos";
            this.btnGetInfos.Text = "Read";
            this.btnGetInfos.UseVisualStyleBackColor = true;
            this.btnGetInfos.Click += new System.EventHandler(this.btnGetInfos_Click);
            // 
            // btnsearch
            // 
            this.btnsearch.Location = new System.Drawing.Point(165, 302);
            this.btnsearch.Size = new System.Drawing.Size(150, 26);
            this.btnsearch.Name = "btnsearch";
            this.btnsearch.Text = "Search printers...";
            this.btnsearch.UseVisualStyleBackColor = true;
            this.btnsearch.Click += new System.EventHandler(this.btnsearch_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.txtmonitorHttpPort);
            this.groupBox2.Controls.Add(this.ckbUseAuthenticationHttp);
            this.groupBox2.Controls.Add(this.lblUser);
            this.groupBox2.Controls.Add(this.txtUserAuthentication);
            this.groupBox2.Controls.Add(this.lblPassWord);
            this.groupBox2.Controls.Add(this.txtPasswordAuthentication);
            this.groupBox2.Location = new System.Drawing.Point(8, 350);
            this.groupBox2.Size = new System.Drawing.Size(330, 126);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "HTTP";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(10, 24);
            this.label20.Size = new System.Drawing.Size(95, 18);
            this.label20.Name = "label20";
            this.label20.Text = "HTTP port:";
            // 
            // txtmonitorHttpPort
            // 
            this.txtmonitorHttpPort.Location = new System.Drawing.Point(110, 21);
            this.txtmonitorHttpPort.Size = new System.Drawing.Size(60, 20);
            this.txtmonitorHttpPort.Name = "txtmonitorHttpPort";
            this.txtmonitorHttpPort.Text = "80";
            // 
            // ckbUseAuthenticationHttp
            // 
            this.ckbUseAuthenticationHttp.Location = new System.Drawing.Point(10, 46);
            this.ckbUseAuthenticationHttp.Size = new System.Drawing.Size(200, 20);
            this.ckbUseAuthenticationHttp.Name = "ckbUseAuthenticationHttp";
            this.ckbUseAuthenticationHttp.Text = "Use authentication";
            this.ckbUseAuthenticationHttp.UseVisualStyleBackColor = true;
            this.ckbUseAuthenticationHttp.CheckedChanged += new System.EventHandler(this.ckbUseAuthenticationHttp_CheckedChanged);
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(10, 72);
            this.lblUser.Size = new System.Drawing.Size(95, 18);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User:";
            this.lblUser.Enabled = false;
            // 
            // txtUserAuthentication
            // 
            this.txtUserAuthentication.Location = new System.Drawing.Point(110, 69);
            this.txtUserAuthentication.Size = new System.Drawing.Size(205, 20);
            this.txtUserAuthentication.Name = "txtUserAuthentication";
            this.txtUserAuthentication.Enabled = false;
            // 
            // lblPassWord
            // 
            this.lblPassWord.Location = new System.Drawing.Point(10, 98);
            this.lblPassWord.Size = new System.Drawing.Size(95, 18);
            this.lblPassWord.Name = "lblPassWord";
            this.lblPassWord.Text = "Password:";
            this.lblPassWord.Enabled = false;
            // 
            // txtPasswordAuthentication
            // 
            this.txtPasswordAuthentication.Location = new System.Drawing.Point(110, 95);
            this.txtPasswordAuthentication.Size = new System.Drawing.Size(205, 20);
            this.txtPasswordAuthentication.Name = "txtPasswordAuthentication";
            this.txtPasswordAuthentication.Enabled = false;
            this.txtPasswordAuthentication.UseSystemPasswordChar = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(12, 484);
            this.linkLabel1.Size = new System.Drawing.Size(320, 18);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Text = "Results of the last reading...";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage13);
            this.tabControl1.Location = new System.Drawing.Point(346, 8);
            this.tabControl1.Size = new System.Drawing.Size(986, 448);
            this.tabControl1.Name = "tabControl1";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tabControl2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Printer";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Tools";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabPage13
            // 
            this.tabPage13.Controls.Add(this.label10);
            this.tabPage13.Controls.Add(this.ckbRunAsTest);
            this.tabPage13.Controls.Add(this.lvFiles);
            this.tabPage13.Controls.Add(this.button12);
            this.tabPage13.Controls.Add(this.btnRemoveTestFile);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Text = "Replay (test files)";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Controls.Add(this.tabPage6);
            this.tabControl2.Controls.Add(this.tabPage7);
            this.tabControl2.Location = new System.Drawing.Point(3, 3);
            this.tabControl2.Size = new System.Drawing.Size(972, 414);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.txtMnufacturer);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.txtModel);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Controls.Add(this.txtMacAddress);
            this.tabPage4.Controls.Add(this.label5);
            this.tabPage4.Controls.Add(this.txtSerialNumber);
            this.tabPage4.Controls.Add(this.label9);
            this.tabPage4.Controls.Add(this.txtLocation);
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.txtContact);
            this.tabPage4.Controls.Add(this.label14);
            this.tabPage4.Controls.Add(this.txtFirmwareVersion);
            this.tabPage4.Controls.Add(this.label15);
            this.tabPage4.Controls.Add(this.txtPrinterMibName);
            this.tabPage4.Controls.Add(this.btnSetLocation);
            this.tabPage4.Controls.Add(this.btnSetContact);
            this.tabPage4.Controls.Add(this.btnExpandFirmewarList);
            this.tabPage4.Controls.Add(this.btnFirmWareVersions);
            this.tabPage4.Controls.Add(this.btnSetPrinterMibName);
            this.tabPage4.Controls.Add(this.ckbIsColor);
            this.tabPage4.Controls.Add(this.ckbFax);
            this.tabPage4.Controls.Add(this.ckbIsDuplex);
            this.tabPage4.Controls.Add(this.ckbIsCopier);
            this.tabPage4.Controls.Add(this.ckbIsScan);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Identification";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label7);
            this.tabPage5.Controls.Add(this.lvCountersList);
            this.tabPage5.Controls.Add(this.label16);
            this.tabPage5.Controls.Add(this.txtCounterTotal);
            this.tabPage5.Controls.Add(this.label17);
            this.tabPage5.Controls.Add(this.txtCounterColorido);
            this.tabPage5.Controls.Add(this.btnCopyToClipBoard);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Counters";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.label6);
            this.tabPage6.Controls.Add(this.lvSupplies);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "Supplies";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.label8);
            this.tabPage7.Controls.Add(this.lvAlerts);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Text = "Alerts";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 17);
            this.label2.Size = new System.Drawing.Size(100, 18);
            this.label2.Name = "label2";
            this.label2.Text = "Manufacturer:";
            // 
            // txtMnufacturer
            // 
            this.txtMnufacturer.Location = new System.Drawing.Point(115, 14);
            this.txtMnufacturer.Size = new System.Drawing.Size(330, 20);
            this.txtMnufacturer.Name = "txtMnufacturer";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 45);
            this.label3.Size = new System.Drawing.Size(100, 18);
            this.label3.Name = "label3";
            this.label3.Text = "Model:";
            // 
            // txtModel
            // 
            this.txtModel.Location = new System.Drawing.Point(115, 42);
            this.txtModel.Size = new System.Drawing.Size(330, 20);
            this.txtModel.Name = "txtModel";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 73);
            this.label4.Size = new System.Drawing.Size(100, 18);
            this.label4.Name = "label4";
            this.label4.Text = "MAC address:";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.Location = new System.Drawing.Point(115, 70);
            this.txtMacAddress.Size = new System.Drawing.Size(330, 20);
            this.txtMacAddress.Name = "txtMacAddress";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 101);
            this.label5.Size = new System.Drawing.Size(100, 18);
            this.label5.Name = "label5";
            this.label5.Text = "Serial number:";
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new System.Drawing.Point(115, 98);
            this.txtSerialNumber.Size = new System.Drawing.Size(330, 20);
            this.txtSerialNumber.Name = "txtSerialNumber";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 129);
            this.label9.Size = new System.Drawing.Size(100, 18);
            this.label9.Name = "label9";
            this.label9.Text = "Location:";
            // 
            // txtLocation
            // 
            this.txtLocation.Location = new System.Drawing.Point(115, 126);
            this.txtLocation.Size = new System.Drawing.Size(330, 20);
            this.txtLocation.Name = "txtLocation";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(10, 157);
            this.label13.Size = new System.Drawing.Size(100, 18);
            this.label13.Name = "label13";
            this.label13.Text = "Contact:";
            // 
            // txtContact
            // 
            this.txtContact.Location = new System.Drawing.Point(115, 154);
            this.txtContact.Size = new System.Drawing.Size(330, 20);
            this.txtContact.Name = "txtContact";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(10, 185);
            this.label14.Size = new System.Drawing.Size(100, 18);
            this.label14.Name = "label14";
            this.label14.Text = "Firmware:";
            // 
            // txtFirmwareVersion
            // 
            this.txtFirmwareVersion.Location = new System.Drawing.Point(115, 182);
            this.txtFirmwareVersion.Size = new System.Drawing.Size(330, 20);
            this.txtFirmwareVersion.Name = "txtFirmwareVersion";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 213);
            this.label15.Size = new System.Drawing.Size(100, 18);
            this.label15.Name = "label15";
            this.label15.Text = "MIB name:";
            // 
            // txtPrinterMibName
            // 
            this.txtPrinterMibName.Location = new System.Drawing.Point(115, 210);
            this.txtPrinterMibName.Size = new System.Drawing.Size(330, 20);
            this.txtPrinterMibName.Name = "txtPrinterMibName";
            // 
            // btnSetLocation
            // 
            this.btnSetLocation.Location = new System.Drawing.Point(452, 125);
            this.btnSetLocation.Size = new System.Drawing.Size(90, 23);
            this.btnSetLocation.Name = "btnSetLocation";
            this.btnSetLocation.Text = "Set";
            this.btnSetLocation.UseVisualStyleBackColor = true;
            this.btnSetLocation.Click += new System.EventHandler(this.btnSetLocation_Click);
            // 
            // btnSetContact
            // 
            this.btnSetContact.Location = new System.Drawing.Point(452, 153);
            this.btnSetContact.Size = new System.Drawing.Size(90, 23);
            this.btnSetContact.Name = "btnSetContact";
            this.btnSetContact.Text = "Set";
            this.btnSetContact.UseVisualStyleBackColor = true;
            this.btnSetContact.Click += new System.EventHandler(this.btnSetContact_Click);
            // 
            // btnExpandFirmewarList
            // 
            this.btnExpandFirmewarList.Location = new System.Drawing.Point(452, 181);
            this.btnExpandFirmewarList.Size = new System.Drawing.Size(30, 23);
            this.btnExpandFirmewarList.Name = "btnExpandFirmewarList";
            this.btnExpandFirmewarList.Text = "...";
            this.btnExpandFirmewarList.UseVisualStyleBackColor = true;
            this.btnExpandFirmewarList.Click += new System.EventHandler(this.btnExpandFirmewarList_Click);
            // 
            // btnFirmWareVersions
            // 
            this.btnFirmWareVersions.Location = new System.Drawing.Point(487, 181);
            this.btnFirmWareVersions.Size = new System.Drawing.Size(120, 23);
            this.btnFirmWareVersions.Name = "btnFirmWareVersions";
            this.btnFirmWareVersions.Text = "Firmware versions";
            this.btnFirmWareVersions.UseVisualStyleBackColor = true;
            this.btnFirmWareVersions.Click += new System.EventHandler(this.btnFirmWareVersions_Click);
            // 
            // btnSetPrinterMibName
            // 
            this.btnSetPrinterMibName.Location = new System.Drawing.Point(452, 209);
            this.btnSetPrinterMibName.Size = new System.Drawing.Size(90, 23);
            this.btnSetPrinterMibName.Name = "btnSetPrinterMibName";
            this.btnSetPrinterMibName.Text = "Set";
            this.btnSetPrinterMibName.UseVisualStyleBackColor = true;
            this.btnSetPrinterMibName.Click += new System.EventHandler(this.button1_Click);
            // 
            // ckbIsColor
            // 
            this.ckbIsColor.Location = new System.Drawing.Point(115, 238);
            this.ckbIsColor.Size = new System.Drawing.Size(85, 20);
            this.ckbIsColor.Name = "ckbIsColor";
            this.ckbIsColor.Text = "Color";
            this.ckbIsColor.UseVisualStyleBackColor = true;
            // 
            // ckbFax
            // 
            this.ckbFax.Location = new System.Drawing.Point(205, 238);
            this.ckbFax.Size = new System.Drawing.Size(85, 20);
            this.ckbFax.Name = "ckbFax";
            this.ckbFax.Text = "Fax";
            this.ckbFax.UseVisualStyleBackColor = true;
            // 
            // ckbIsDuplex
            // 
            this.ckbIsDuplex.Location = new System.Drawing.Point(295, 238);
            this.ckbIsDuplex.Size = new System.Drawing.Size(85, 20);
            this.ckbIsDuplex.Name = "ckbIsDuplex";
            this.ckbIsDuplex.Text = "Duplex";
            this.ckbIsDuplex.UseVisualStyleBackColor = true;
            // 
            // ckbIsCopier
            // 
            this.ckbIsCopier.Location = new System.Drawing.Point(385, 238);
            this.ckbIsCopier.Size = new System.Drawing.Size(85, 20);
            this.ckbIsCopier.Name = "ckbIsCopier";
            this.ckbIsCopier.Text = "Copier";
            this.ckbIsCopier.UseVisualStyleBackColor = true;
            // 
            // ckbIsScan
            // 
            this.ckbIsScan.Location = new System.Drawing.Point(475, 238);
            this.ckbIsScan.Size = new System.Drawing.Size(85, 20);
            this.ckbIsScan.Name = "ckbIsScan";
            this.ckbIsScan.Text = "Scan";
            this.ckbIsScan.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 8);
            this.label7.Size = new System.Drawing.Size(300, 18);
            this.label7.Name = "label7";
            this.label7.Text = "Counters read from the printer:";
            // 
            // lvCountersList
            // 
            this.lvCountersList.Location = new System.Drawing.Point(8, 28);
            this.lvCountersList.Size = new System.Drawing.Size(948, 320);
            this.lvCountersList.Name = "lvCountersList";
            this.lvCountersList.View = System.Windows.Forms.View.Details;
            this.lvCountersList.FullRowSelect = true;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 356);
            this.label16.Size = new System.Drawing.Size(50, 18);
            this.label16.Name = "label16";
            this.label16.Text = "Total:";
            // 
            // txtCounterTotal
            // 
            this.txtCounterTotal.Location = new System.Drawing.Point(60, 353);
            this.txtCounterTotal.Size = new System.Drawing.Size(100, 20);
            this.txtCounterTotal.Name = "txtCounterTotal";
            this.txtCounterTotal.ReadOnly = true;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(170, 356);
            this.label17.Size = new System.Drawing.Size(50, 18);
            this.label17.Name = "label17";
            this.label17.Text = "Color:";
            // 
            // txtCounterColorido
            // 
            this.txtCounterColorido.Location = new System.Drawing.Point(222, 353);
            this.txtCounterColorido.Size = new System.Drawing.Size(100, 20);
            this.txtCounterColorido.Name = "txtCounterColorido";
            this.txtCounterColorido.ReadOnly = true;
            // 
            // btnCopyToClipBoard
            // 
            this.btnCopyToClipBoard.Location = new System.Drawing.Point(836, 351);
            this.btnCopyToClipBoard.Size = new System.Drawing.Size(120, 24);
            this.btnCopyToClipBoard.Name = "btnCopyToClipBoard";
            this.btnCopyToClipBoard.Text = "Copy to clipboard";
            this.btnCopyToClipBoard.UseVisualStyleBackColor = true;
            this.btnCopyToClipBoard.Click += new System.EventHandler(this.btnCopyToClipBoard_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Size = new System.Drawing.Size(300, 18);
            this.label6.Name = "label6";
            this.label6.Text = "Supplies read from the printer:";
            // 
            // lvSupplies
            // 
            this.lvSupplies.Location = new System.Drawing.Point(8, 28);
            this.lvSupplies.Size = new System.Drawing.Size(948, 350);
            this.lvSupplies.Name = "lvSupplies";
            this.lvSupplies.View = System.Windows.Forms.View.Details;
            this.lvSupplies.FullRowSelect = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 8);
            this.label8.Size = new System.Drawing.Size(300, 18);
            this.label8.Name = "label8";
            this.label8.Text = "Alerts (events) read from the printer:";
            // 
            // lvAlerts
            // 
            this.lvAlerts.Location = new System.Drawing.Point(8, 28);
            this.lvAlerts.Size = new System.Drawing.Size(948, 350);
            this.lvAlerts.Name = "lvAlerts";
            this.lvAlerts.View = System.Windows.Forms.View.Details;
            this.lvAlerts.FullRowSelect = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnPingSyncTest);
            this.groupBox3.Controls.Add(this.btnNsl);
            this.groupBox3.Controls.Add(this.btnNPAPTest);
            this.groupBox3.Controls.Add(this.btnNpapSuppliesStatus);
            this.groupBox3.Controls.Add(this.bntHpXml);
            this.groupBox3.Controls.Add(this.btnhpxmlSecure);
            this.groupBox3.Controls.Add(this.btnSaveExpectedResult);
            this.groupBox3.Location = new System.Drawing.Point(8, 8);
            this.groupBox3.Size = new System.Drawing.Size(520, 150);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "Tools";
            // 
            // btnPingSyncTest
            // 
            this.btnPingSyncTest.Location = new System.Drawing.Point(10, 22);
            this.btnPingSyncTest.Size = new System.Drawing.Size(160, 26);
            this.btnPingSyncTest.Name = "btnPingSyncTest";
            this.btnPingSyncTest.Text = "Ping";
            this.btnPingSyncTest.UseVisualStyleBackColor = true;
            this.btnPingSyncTest.Click += new System.EventHandler(this.btnPingSyncTest_Click);
            // 
            // btnNsl
            // 
            this.btnNsl.Location = new System.Drawing.Point(178, 22);
            this.btnNsl.Size = new System.Drawing.Size(160, 26);
            this.btnNsl.Name = "btnNsl";
            this.btnNsl.Text = "Write NSL file...";
            this.btnNsl.UseVisualStyleBackColor = true;
            this.btnNsl.Click += new System.EventHandler(this.btnNsl_Click);
            // 
            // btnNPAPTest
            // 
            this.btnNPAPTest.Location = new System.Drawing.Point(346, 22);
            this.btnNPAPTest.Size = new System.Drawing.Size(160, 26);
            this.btnNPAPTest.Name = "btnNPAPTest";
            this.btnNPAPTest.Text = "NPAP identity";
            this.btnNPAPTest.UseVisualStyleBackColor = true;
            this.btnNPAPTest.Click += new System.EventHandler(this.btnNPAPTest_Click);
            // 
            // btnNpapSuppliesStatus
            // 
            this.btnNpapSuppliesStatus.Location = new System.Drawing.Point(10, 54);
            this.btnNpapSuppliesStatus.Size = new System.Drawing.Size(160, 26);
            this.btnNpapSuppliesStatus.Name = "btnNpapSuppliesStatus";
            this.btnNpapSuppliesStatus.Text = "NPAP supplies packet";
            this.btnNpapSuppliesStatus.UseVisualStyleBackColor = true;
            this.btnNpapSuppliesStatus.Click += new System.EventHandler(this.btnNpapSuppliesStatus_Click);
            // 
            // bntHpXml
            // 
            this.bntHpXml.Location = new System.Drawing.Point(178, 54);
            this.bntHpXml.Size = new System.Drawing.Size(160, 26);
            this.bntHpXml.Name = "bntHpXml";
            this.bntHpXml.Text = "HP DevMgmt XML";
            this.bntHpXml.UseVisualStyleBackColor = true;
            this.bntHpXml.Click += new System.EventHandler(this.bntHpXml_Click);
            // 
            // btnhpxmlSecure
            // 
            this.btnhpxmlSecure.Location = new System.Drawing.Point(346, 54);
            this.btnhpxmlSecure.Size = new System.Drawing.Size(160, 26);
            this.btnhpxmlSecure.Name = "btnhpxmlSecure";
            this.btnhpxmlSecure.Text = "HP DevMgmt XML (HTTPS)";
            this.btnhpxmlSecure.UseVisualStyleBackColor = true;
            this.btnhpxmlSecure.Click += new System.EventHandler(this.btnhpxmlSecure_Click);
            // 
            // btnSaveExpectedResult
            // 
            this.btnSaveExpectedResult.Location = new System.Drawing.Point(10, 86);
            this.btnSaveExpectedResult.Size = new System.Drawing.Size(160, 26);
            this.btnSaveExpectedResult.Name = "btnSaveExpectedResult";
            this.btnSaveExpectedResult.Text = "Save expected result";
            this.btnSaveExpectedResult.UseVisualStyleBackColor = true;
            this.btnSaveExpectedResult.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 10);
            this.label10.Size = new System.Drawing.Size(600, 18);
            this.label10.Name = "label10";
            this.label10.Text = "Recorded files answer the printer calls when replay is on (SNMP walks, web pages, XML, NPAP packets).";
            // 
            // ckbRunAsTest
            // 
            this.ckbRunAsTest.Location = new System.Drawing.Point(8, 32);
            this.ckbRunAsTest.Size = new System.Drawing.Size(300, 20);
            this.ckbRunAsTest.Name = "ckbRunAsTest";
            this.ckbRunAsTest.Text = "Replay recorded files (no printer needed)";
            this.ckbRunAsTest.UseVisualStyleBackColor = true;
            this.ckbRunAsTest.CheckedChanged += new System.EventHandler(this.ckbRunAsTest_CheckedChanged);
            // 
            // lvFiles
            // 
            this.lvFiles.Location = new System.Drawing.Point(8, 58);
            this.lvFiles.Size = new System.Drawing.Size(600, 300);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.FullRowSelect = true;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(616, 58);
            this.button12.Size = new System.Drawing.Size(140, 26);
            this.button12.Name = "button12";
            this.button12.Text = "Add file...";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // btnRemoveTestFile
            // 
            this.btnRemoveTestFile.Location = new System.Drawing.Point(616, 90);
            this.btnRemoveTestFile.Size = new System.Drawing.Size(140, 26);
            this.btnRemoveTestFile.Name = "btnRemoveTestFile";
            this.btnRemoveTestFile.Text = "Remove file";
            this.btnRemoveTestFile.UseVisualStyleBackColor = true;
            this.btnRemoveTestFile.Click += new System.EventHandler(this.btnRemoveTestFile_Click);
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage2);
            this.tabControl3.Controls.Add(this.tabPage9);
            this.tabControl3.Controls.Add(this.tabPage10);
            this.tabControl3.Controls.Add(this.tabPage11);
            this.tabControl3.Controls.Add(this.tabPage12);
            this.tabControl3.Controls.Add(this.tabPage8);
            this.tabControl3.Controls.Add(this.tabPage14);
            this.tabControl3.Location = new System.Drawing.Point(346, 462);
            this.tabControl3.Size = new System.Drawing.Size(986, 230);
            this.tabControl3.Name = "tabControl3";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnSharpNewEngine);
            this.tabPage2.Controls.Add(this.btn_KonicaNewEngine);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.button7);
            this.tabPage2.Controls.Add(this.btnEpsonEcotank);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.button9);
            this.tabPage2.Controls.Add(this.btnSamsungEngine);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "General";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnSharpNewEngine
            // 
            this.btnSharpNewEngine.Location = new System.Drawing.Point(8, 10);
            this.btnSharpNewEngine.Size = new System.Drawing.Size(184, 28);
            this.btnSharpNewEngine.Name = "btnSharpNewEngine";
            this.btnSharpNewEngine.Text = "Sharp engine";
            this.btnSharpNewEngine.UseVisualStyleBackColor = true;
            this.btnSharpNewEngine.Click += new System.EventHandler(this.btnSharpNewEngine_Click);
            // 
            // btn_KonicaNewEngine
            // 
            this.btn_KonicaNewEngine.Location = new System.Drawing.Point(200, 10);
            this.btn_KonicaNewEngine.Size = new System.Drawing.Size(184, 28);
            this.btn_KonicaNewEngine.Name = "btn_KonicaNewEngine";
            this.btn_KonicaNewEngine.Text = "Konica engine";
            this.btn_KonicaNewEngine.UseVisualStyleBackColor = true;
            this.btn_KonicaNewEngine.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(392, 10);
            this.button4.Size = new System.Drawing.Size(184, 28);
            this.button4.Name = "button4";
            this.button4.Text = "Develop engine";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(584, 10);
            this.button5.Size = new System.Drawing.Size(184, 28);
            this.button5.Name = "button5";
            this.button5.Text = "Oce engine";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click_1);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(776, 10);
            this.button3.Size = new System.Drawing.Size(184, 28);
            this.button3.Name = "button3";
            this.button3.Text = "Epson engine";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(8, 44);
            this.button7.Size = new System.Drawing.Size(184, 28);
            this.button7.Name = "button7";
            this.button7.Text = "Epson engine V2";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // btnEpsonEcotank
            // 
            this.btnEpsonEcotank.Location = new System.Drawing.Point(200, 44);
            this.btnEpsonEcotank.Size = new System.Drawing.Size(184, 28);
            this.btnEpsonEcotank.Name = "btnEpsonEcotank";
            this.btnEpsonEcotank.Text = "Epson EcoTank";
            this.btnEpsonEcotank.UseVisualStyleBackColor = true;
            this.btnEpsonEcotank.Click += new System.EventHandler(this.btnEpsonEcotank_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(392, 44);
            this.button1.Size = new System.Drawing.Size(184, 28);
            this.button1.Name = "button1";
            this.button1.Text = "Toshiba engine";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_3);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(584, 44);
            this.button9.Size = new System.Drawing.Size(184, 28);
            this.button9.Name = "button9";
            this.button9.Text = "Toshiba engine 2";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // btnSamsungEngine
            // 
            this.btnSamsungEngine.Location = new System.Drawing.Point(776, 44);
            this.btnSamsungEngine.Size = new System.Drawing.Size(184, 28);
            this.btnSamsungEngine.Name = "btnSamsungEngine";
            this.btnSamsungEngine.Text = "Samsung engine";
            this.btnSamsungEngine.UseVisualStyleBackColor = true;
            this.btnSamsungEngine.Click += new System.EventHandler(this.btnSamsungEngine_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.btnHpNewEngine);
            this.tabPage9.Controls.Add(this.btnHpFutureSmart);
            this.tabPage9.Controls.Add(this.btnAccentHP);
            this.tabPage9.Controls.Add(this.btnOtherAccentHP);
            this.tabPage9.Controls.Add(this.btnThirdLevel);
            this.tabPage9.Controls.Add(this.button6);
            this.tabPage9.Controls.Add(this.btnHpa4Units);
            this.tabPage9.Controls.Add(this.btnHpPapers);
            this.tabPage9.Controls.Add(this.btnHpScan);
            this.tabPage9.Controls.Add(this.btnHpScanXml);
            this.tabPage9.Controls.Add(this.btnPlotterEngine);
            this.tabPage9.Controls.Add(this.btnHpPlotter);
            this.tabPage9.Controls.Add(this.HpDuplexMonoColor);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Text = "HP";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnHpNewEngine
            // 
            this.btnHpNewEngine.Location = new System.Drawing.Point(8, 10);
            this.btnHpNewEngine.Size = new System.Drawing.Size(184, 28);
            this.btnHpNewEngine.Name = "btnHpNewEngine";
            this.btnHpNewEngine.Text = "HP default model";
            this.btnHpNewEngine.UseVisualStyleBackColor = true;
            this.btnHpNewEngine.Click += new System.EventHandler(this.btnHpNewEngine_Click);
            // 
            // btnHpFutureSmart
            // 
            this.btnHpFutureSmart.Location = new System.Drawing.Point(200, 10);
            this.btnHpFutureSmart.Size = new System.Drawing.Size(184, 28);
            this.btnHpFutureSmart.Name = "btnHpFutureSmart";
            this.btnHpFutureSmart.Text = "HP FutureSmart";
            this.btnHpFutureSmart.UseVisualStyleBackColor = true;
            this.btnHpFutureSmart.Click += new System.EventHandler(this.button1_Click_2);
            // 
            // btnAccentHP
            // 
            this.btnAccentHP.Location = new System.Drawing.Point(392, 10);
            this.btnAccentHP.Size = new System.Drawing.Size(184, 28);
            this.btnAccentHP.Name = "btnAccentHP";
            this.btnAccentHP.Text = "HP accent rule 1";
            this.btnAccentHP.UseVisualStyleBackColor = true;
            this.btnAccentHP.Click += new System.EventHandler(this.btnAccentHP_Click);
            // 
            // btnOtherAccentHP
            // 
            this.btnOtherAccentHP.Location = new System.Drawing.Point(584, 10);
            this.btnOtherAccentHP.Size = new System.Drawing.Size(184, 28);
            this.btnOtherAccentHP.Name = "btnOtherAccentHP";
            this.btnOtherAccentHP.Text = "HP accent rule 2";
            this.btnOtherAccentHP.UseVisualStyleBackColor = true;
            this.btnOtherAccentHP.Click += new System.EventHandler(this.btnOtherAccentHP_Click);
            // 
            // btnThirdLevel
            // 
            this.btnThirdLevel.Location = new System.Drawing.Point(776, 10);
            this.btnThirdLevel.Size = new System.Drawing.Size(184, 28);
            this.btnThirdLevel.Name = "btnThirdLevel";
            this.btnThirdLevel.Text = "HP accent rule 3";
            this.btnThirdLevel.UseVisualStyleBackColor = true;
            this.btnThirdLevel.Click += new System.EventHandler(this.btnThirdLevel_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(8, 44);
            this.button6.Size = new System.Drawing.Size(184, 28);
            this.button6.Name = "button6";
            this.button6.Text = "HP accent rule 4";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // btnHpa4Units
            // 
            this.btnHpa4Units.Location = new System.Drawing.Point(200, 44);
            this.btnHpa4Units.Size = new System.Drawing.Size(184, 28);
            this.btnHpa4Units.Name = "btnHpa4Units";
            this.btnHpa4Units.Text = "HP new A4 units";
            this.btnHpa4Units.UseVisualStyleBackColor = true;
            this.btnHpa4Units.Click += new System.EventHandler(this.btnHpa4Units_Click);
            // 
            // btnHpPapers
            // 
            this.btnHpPapers.Location = new System.Drawing.Point(392, 44);
            this.btnHpPapers.Size = new System.Drawing.Size(184, 28);
            this.btnHpPapers.Name = "btnHpPapers";
            this.btnHpPapers.Text = "HP papers list";
            this.btnHpPapers.UseVisualStyleBackColor = true;
            this.btnHpPapers.Click += new System.EventHandler(this.btnHpPapers_Click);
            // 
            // btnHpScan
            // 
            this.btnHpScan.Location = new System.Drawing.Point(584, 44);
            this.btnHpScan.Size = new System.Drawing.Size(184, 28);
            this.btnHpScan.Name = "btnHpScan";
            this.btnHpScan.Text = "HP scan";
            this.btnHpScan.UseVisualStyleBackColor = true;
            this.btnHpScan.Click += new System.EventHandler(this.btnHpScan_Click);
            // 
            // btnHpScanXml
            // 
            this.btnHpScanXml.Location = new System.Drawing.Point(776, 44);
            this.btnHpScanXml.Size = new System.Drawing.Size(184, 28);
            this.btnHpScanXml.Name = "btnHpScanXml";
            this.btnHpScanXml.Text = "HP scan XML";
            this.btnHpScanXml.UseVisualStyleBackColor = true;
            this.btnHpScanXml.Click += new System.EventHandler(this.btnHpScanXml_Click);
            // 
            // btnPlotterEngine
            // 
            this.btnPlotterEngine.Location = new System.Drawing.Point(8, 78);
            this.btnPlotterEngine.Size = new System.Drawing.Size(184, 28);
            this.btnPlotterEngine.Name = "btnPlotterEngine";
            this.btnPlotterEngine.Text = "HP plotter XML";
            this.btnPlotterEngine.UseVisualStyleBackColor = true;
            this.btnPlotterEngine.Click += new System.EventHandler(this.btnPlotterEngine_Click);
            // 
            // btnHpPlotter
            // 
            this.btnHpPlotter.Location = new System.Drawing.Point(200, 78);
            this.btnHpPlotter.Size = new System.Drawing.Size(184, 28);
            this.btnHpPlotter.Name = "btnHpPlotter";
            this.btnHpPlotter.Text = "HP plotter";
            this.btnHpPlotter.UseVisualStyleBackColor = true;
            this.btnHpPlotter.Click += new System.EventHandler(this.btnHpPlotter_Click);
            // 
            // HpDuplexMonoColor
            // 
            this.HpDuplexMonoColor.Location = new System.Drawing.Point(392, 78);
            this.HpDuplexMonoColor.Size = new System.Drawing.Size(184, 28);
            this.HpDuplexMonoColor.Name = "HpDuplexMonoColor";
            this.HpDuplexMonoColor.Text = "HP duplex mono/color";
            this.HpDuplexMonoColor.UseVisualStyleBackColor = true;
            this.HpDuplexMonoColor.Click += new System.EventHandler(this.HpDuplexMonoColor_Click);
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.btnLexmarkCounters);
            this.tabPage10.Controls.Add(this.btnlexSupplies);
            this.tabPage10.Controls.Add(this.btnLexmarkScan);
            this.tabPage10.Controls.Add(this.button14);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Text = "Lexmark";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnLexmarkCounters
            // 
            this.btnLexmarkCounters.Location = new System.Drawing.Point(8, 10);
            this.btnLexmarkCounters.Size = new System.Drawing.Size(184, 28);
            this.btnLexmarkCounters.Name = "btnLexmarkCounters";
            this.btnLexmarkCounters.Text = "Lexmark counters";
            this.btnLexmarkCounters.UseVisualStyleBackColor = true;
            this.btnLexmarkCounters.Click += new System.EventHandler(this.btnLexmarkCounters_Click);
            // 
            // btnlexSupplies
            // 
            this.btnlexSupplies.Location = new System.Drawing.Point(200, 10);
            this.btnlexSupplies.Size = new System.Drawing.Size(184, 28);
            this.btnlexSupplies.Name = "btnlexSupplies";
            this.btnlexSupplies.Text = "Lexmark private supplies";
            this.btnlexSupplies.UseVisualStyleBackColor = true;
            this.btnlexSupplies.Click += new System.EventHandler(this.btnlexSupplies_Click);
            // 
            // btnLexmarkScan
            // 
            this.btnLexmarkScan.Location = new System.Drawing.Point(392, 10);
            this.btnLexmarkScan.Size = new System.Drawing.Size(184, 28);
            this.btnLexmarkScan.Name = "btnLexmarkScan";
            this.btnLexmarkScan.Text = "Lexmark scan";
            this.btnLexmarkScan.UseVisualStyleBackColor = true;
            this.btnLexmarkScan.Click += new System.EventHandler(this.btnLexmarkScan_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(584, 10);
            this.button14.Size = new System.Drawing.Size(184, 28);
            this.button14.Name = "button14";
            this.button14.Text = "Lexmark default model";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.btnLexmarkDefaultModel_Click);
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.btnRicohCounters);
            this.tabPage11.Controls.Add(this.btnRicohCountersMono);
            this.tabPage11.Controls.Add(this.btnRicohNewEngineColorLevel);
            this.tabPage11.Controls.Add(this.btnRicohA3FullColor);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Text = "Ricoh";
            this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnRicohCounters
            // 
            this.btnRicohCounters.Location = new System.Drawing.Point(8, 10);
            this.btnRicohCounters.Size = new System.Drawing.Size(184, 28);
            this.btnRicohCounters.Name = "btnRicohCounters";
            this.btnRicohCounters.Text = "Ricoh counters";
            this.btnRicohCounters.UseVisualStyleBackColor = true;
            this.btnRicohCounters.Click += new System.EventHandler(this.btnRicohCounters_Click);
            // 
            // btnRicohCountersMono
            // 
            this.btnRicohCountersMono.Location = new System.Drawing.Point(200, 10);
            this.btnRicohCountersMono.Size = new System.Drawing.Size(184, 28);
            this.btnRicohCountersMono.Name = "btnRicohCountersMono";
            this.btnRicohCountersMono.Text = "Ricoh default engine";
            this.btnRicohCountersMono.UseVisualStyleBackColor = true;
            this.btnRicohCountersMono.Click += new System.EventHandler(this.btnRicohCountersMono_Click);
            // 
            // btnRicohNewEngineColorLevel
            // 
            this.btnRicohNewEngineColorLevel.Location = new System.Drawing.Point(392, 10);
            this.btnRicohNewEngineColorLevel.Size = new System.Drawing.Size(184, 28);
            this.btnRicohNewEngineColorLevel.Name = "btnRicohNewEngineColorLevel";
            this.btnRicohNewEngineColorLevel.Text = "Ricoh engine color level";
            this.btnRicohNewEngineColorLevel.UseVisualStyleBackColor = true;
            this.btnRicohNewEngineColorLevel.Click += new System.EventHandler(this.btnRicohNewEngineColorLevel_Click);
            // 
            // btnRicohA3FullColor
            // 
            this.btnRicohA3FullColor.Location = new System.Drawing.Point(584, 10);
            this.btnRicohA3FullColor.Size = new System.Drawing.Size(184, 28);
            this.btnRicohA3FullColor.Name = "btnRicohA3FullColor";
            this.btnRicohA3FullColor.Text = "Ricoh A3 full color";
            this.btnRicohA3FullColor.UseVisualStyleBackColor = true;
            this.btnRicohA3FullColor.Click += new System.EventHandler(this.btnRicohA3FullColor_Click);
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.button2);
            this.tabPage12.Controls.Add(this.btncanonNewEngine2);
            this.tabPage12.Controls.Add(this.button10);
            this.tabPage12.Controls.Add(this.btnCanonLBPNewEngine);
            this.tabPage12.Controls.Add(this.btnMaxifyEngine);
            this.tabPage12.Controls.Add(this.button11);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Text = "Canon";
            this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(8, 10);
            this.button2.Size = new System.Drawing.Size(184, 28);
            this.button2.Name = "button2";
            this.button2.Text = "Canon engine";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btncanonNewEngine2
            // 
            this.btncanonNewEngine2.Location = new System.Drawing.Point(200, 10);
            this.btncanonNewEngine2.Size = new System.Drawing.Size(184, 28);
            this.btncanonNewEngine2.Name = "btncanonNewEngine2";
            this.btncanonNewEngine2.Text = "Canon engine 2";
            this.btncanonNewEngine2.UseVisualStyleBackColor = true;
            this.btncanonNewEngine2.Click += new System.EventHandler(this.btncanonNewEngine2_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(392, 10);
            this.button10.Size = new System.Drawing.Size(184, 28);
            this.button10.Name = "button10";
            this.button10.Text = "Canon LBP engine";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // btnCanonLBPNewEngine
            // 
            this.btnCanonLBPNewEngine.Location = new System.Drawing.Point(584, 10);
            this.btnCanonLBPNewEngine.Size = new System.Drawing.Size(184, 28);
            this.btnCanonLBPNewEngine.Name = "btnCanonLBPNewEngine";
            this.btnCanonLBPNewEngine.Text = "Canon LBP new engine";
            this.btnCanonLBPNewEngine.UseVisualStyleBackColor = true;
            this.btnCanonLBPNewEngine.Click += new System.EventHandler(this.btnCanonLBPNewEngine_Click);
            // 
            // btnMaxifyEngine
            // 
            this.btnMaxifyEngine.Location = new System.Drawing.Point(776, 10);
            this.btnMaxifyEngine.Size = new System.Drawing.Size(184, 28);
            this.btnMaxifyEngine.Name = "btnMaxifyEngine";
            this.btnMaxifyEngine.Text = "Canon MAXIFY engine";
            this.btnMaxifyEngine.UseVisualStyleBackColor = true;
            this.btnMaxifyEngine.Click += new System.EventHandler(this.btnMaxifyEngine_Click);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(8, 44);
            this.button11.Size = new System.Drawing.Size(184, 28);
            this.button11.Name = "button11";
            this.button11.Text = "Canon MAXIFY XML";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.btnVersalinkEngine);
            this.tabPage8.Controls.Add(this.btnAltaLink);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Text = "Xerox";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            // 
            // btnVersalinkEngine
            // 
            this.btnVersalinkEngine.Location = new System.Drawing.Point(8, 10);
            this.btnVersalinkEngine.Size = new System.Drawing.Size(184, 28);
            this.btnVersalinkEngine.Name = "btnVersalinkEngine";
            this.btnVersalinkEngine.Text = "Xerox VersaLink engine";
            this.btnVersalinkEngine.UseVisualStyleBackColor = true;
            this.btnVersalinkEngine.Click += new System.EventHandler(this.btnVersalinkEngine_Click);
            // 
            // btnAltaLink
            // 
            this.btnAltaLink.Location = new System.Drawing.Point(200, 10);
            this.btnAltaLink.Size = new System.Drawing.Size(184, 28);
            this.btnAltaLink.Name = "btnAltaLink";
            this.btnAltaLink.Text = "Xerox AltaLink engine";
            this.btnAltaLink.UseVisualStyleBackColor = true;
            this.btnAltaLink.Click += new System.EventHandler(this.btnAltaLink_Click);
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.button13);
            this.tabPage14.Controls.Add(this.button15);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Text = "Others";
            this.tabPage14.Padding = new System.Windows.Forms.Padding(3);
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(8, 10);
            this.button13.Size = new System.Drawing.Size(184, 28);
            this.button13.Name = "button13";
            this.button13.Text = "Epson TM-T20X";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point(200, 10);
            this.button15.Size = new System.Drawing.Size(184, 28);
            this.button15.Name = "button15";
            this.button15.Text = "Kodak scanner engine";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new System.EventHandler(this.btnKodakScanEngine_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1340, 700);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tabControl3);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "tormeTro Host - Printers Monitor Test";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnPingSyncTest;
        private System.Windows.Forms.Button btnSaveExpectedResult;
        private System.Windows.Forms.Button btnOtherAccentHP;
    }
}
