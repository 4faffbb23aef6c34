namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormPrinterProperties
    {
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrinterProperties));
            this.TabHttpCredentials = new System.Windows.Forms.TabControl();
            this.TabProperties = new System.Windows.Forms.TabPage();
            this.ckbIsUseMibPrinterDeviceName = new System.Windows.Forms.CheckBox();
            this.btnEditMibPrinterDeviceName = new System.Windows.Forms.Button();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.txtSerialNumber = new System.Windows.Forms.TextBox();
            this.chkCopy = new System.Windows.Forms.CheckBox();
            this.btnContatcMore = new System.Windows.Forms.Button();
            this.lblContactName = new System.Windows.Forms.Label();
            this.ckScan = new System.Windows.Forms.CheckBox();
            this.ckFax = new System.Windows.Forms.CheckBox();
            this.ckDuplex = new System.Windows.Forms.CheckBox();
            this.ckColor = new System.Windows.Forms.CheckBox();
            this.btnLocationMore = new System.Windows.Forms.Button();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.lblPhysicsAddress = new System.Windows.Forms.Label();
            this.txtAddressName = new System.Windows.Forms.TextBox();
            this.lblAddressName = new System.Windows.Forms.Label();
            this.txtPrinterName = new System.Windows.Forms.TextBox();
            this.lblPrinterName = new System.Windows.Forms.Label();
            this.txtModel = new System.Windows.Forms.TextBox();
            this.lblModel = new System.Windows.Forms.Label();
            this.txtManufacturer = new System.Windows.Forms.TextBox();
            this.lblManufacture = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblInfoProperties = new System.Windows.Forms.Label();
            this.txtContacName = new System.Windows.Forms.TextBox();
            this.TabSNMP = new System.Windows.Forms.TabPage();
            this.lklAddNewSmnp = new System.Windows.Forms.LinkLabel();
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.txtWriteCommunity = new System.Windows.Forms.TextBox();
            this.txtReadCommunity = new System.Windows.Forms.TextBox();
            this.lblWriteCommunity = new System.Windows.Forms.Label();
            this.lblReadCommunity = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtSnmpUser = new System.Windows.Forms.TextBox();
            this.lblAuth = new System.Windows.Forms.Label();
            this.cmbAuthentication = new System.Windows.Forms.ComboBox();
            this.lblEncryption = new System.Windows.Forms.Label();
            this.cmbPrivacy = new System.Windows.Forms.ComboBox();
            this.rbSnmpV3 = new System.Windows.Forms.RadioButton();
            this.rbSnmpV1eV2 = new System.Windows.Forms.RadioButton();
            this.cmbSnmpEntries = new System.Windows.Forms.ComboBox();
            this.lblSnmpSelected = new System.Windows.Forms.Label();
            this.lblInfoSNMP = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lklblAddANewHttp = new System.Windows.Forms.LinkLabel();
            this.groupBoxDetails1 = new System.Windows.Forms.GroupBox();
            this.txtHttpUser = new System.Windows.Forms.TextBox();
            this.lblUser1 = new System.Windows.Forms.Label();
            this.lblHttpCredentialsSelected = new System.Windows.Forms.Label();
            this.cmbHttp = new System.Windows.Forms.ComboBox();
            this.lblInfoHttp = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.TabHttpCredentials.SuspendLayout();
            this.TabProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.TabSNMP.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBoxDetails1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // TabHttpCredentials
            // 
            this.TabHttpCredentials.Controls.Add(this.TabProperties);
            this.TabHttpCredentials.Controls.Add(this.TabSNMP);
            this.TabHttpCredentials.Controls.Add(this.tabPage3);
            this.TabHttpCredentials.Location = new System.Drawing.Point(0, 1);
            this.TabHttpCredentials.Name = "TabHttpCredentials";
            this.TabHttpCredentials.SelectedIndex = 0;
            this.TabHttpCredentials.Size = new System.Drawing.Size(389, 391);
            this.TabHttpCredentials.TabIndex = 0;
            // 
            // TabProperties
            // 
            this.TabProperties.BackColor = System.Drawing.SystemColors.Control;
            this.TabProperties.Controls.Add(this.ckbIsUseMibPrinterDeviceName);
            this.TabProperties.Controls.Add(this.btnEditMibPrinterDeviceName);
            this.TabProperties.Controls.Add(this.txtLocation);
            this.TabProperties.Controls.Add(this.txtSerialNumber);
            this.TabProperties.Controls.Add(this.chkCopy);
            this.TabProperties.Controls.Add(this.btnContatcMore);
            this.TabProperties.Controls.Add(this.lblContactName);
            this.TabProperties.Controls.Add(this.ckScan);
            this.TabProperties.Controls.Add(this.ckFax);
            this.TabProperties.Controls.Add(this.ckDuplex);
            this.TabProperties.Controls.Add(this.ckColor);
            this.TabProperties.Controls.Add(this.btnLocationMore);
            this.TabProperties.Controls.Add(this.lblLocation);
            this.TabProperties.Controls.Add(this.lblSerialNumber);
            this.TabProperties.Controls.Add(this.txtMacAddress);
            this.TabProperties.Controls.Add(this.lblPhysicsAddress);
            this.TabProperties.Controls.Add(this.txtAddressName);
            this.TabProperties.Controls.Add(this.lblAddressName);
            this.TabProperties.Controls.Add(this.txtPrinterName);
            this.TabProperties.Controls.Add(this.lblPrinterName);
            this.TabProperties.Controls.Add(this.txtModel);
            this.TabProperties.Controls.Add(this.lblModel);
            this.TabProperties.Controls.Add(this.txtManufacturer);
            this.TabProperties.Controls.Add(this.lblManufacture);
            this.TabProperties.Controls.Add(this.pictureBox1);
            this.TabProperties.Controls.Add(this.lblInfoProperties);
            this.TabProperties.Controls.Add(this.txtContacName);
            this.TabProperties.Location = new System.Drawing.Point(4, 22);
            this.TabProperties.Name = "TabProperties";
            this.TabProperties.Padding = new System.Windows.Forms.Padding(3);
            this.TabProperties.Size = new System.Drawing.Size(381, 365);
            this.TabProperties.TabIndex = 0;
            this.TabProperties.Text = "Properties";
            // 
            // ckbIsUseMibPrinterDeviceName
            // 
            this.ckbIsUseMibPrinterDeviceName.AutoSize = true;
            this.ckbIsUseMibPrinterDeviceName.Location = new System.Drawing.Point(14, 144);
            this.ckbIsUseMibPrinterDeviceName.Name = "ckbIsUseMibPrinterDeviceName";
            this.ckbIsUseMibPrinterDeviceName.Size = new System.Drawing.Size(228, 17);
            this.ckbIsUseMibPrinterDeviceName.TabIndex = 66;
            this.ckbIsUseMibPrinterDeviceName.Text = "Buscar nome diretamente do equipamento.";
            this.ckbIsUseMibPrinterDeviceName.UseVisualStyleBackColor = true;
            this.ckbIsUseMibPrinterDeviceName.CheckedChanged += new System.EventHandler(this.ckbIsUseMibPrinterDeviceName_CheckedChanged);
            // 
            // btnEditMibPrinterDeviceName
            // 
            this.btnEditMibPrinterDeviceName.Location = new System.Drawing.Point(340, 164);
            this.btnEditMibPrinterDeviceName.Name = "btnEditMibPrinterDeviceName";
            this.btnEditMibPrinterDeviceName.Size = new System.Drawing.Size(29, 23);
            this.btnEditMibPrinterDeviceName.TabIndex = 44;
            this.btnEditMibPrinterDeviceName.Text = "...";
            this.btnEditMibPrinterDeviceName.UseVisualStyleBackColor = true;
            this.btnEditMibPrinterDeviceName.Click += new System.EventHandler(this.btnEditMibPrinterDeviceName_Click);
            // 
            // txtLocation
            // 
            this.txtLocation.Enabled = false;
            this.txtLocation.Location = new System.Drawing.Point(198, 247);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(136, 20);
            this.txtLocation.TabIndex = 43;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Enabled = false;
            this.txtSerialNumber.Location = new System.Drawing.Point(16, 248);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new System.Drawing.Size(169, 20);
            this.txtSerialNumber.TabIndex = 42;
            // 
            // chkCopy
            // 
            this.chkCopy.AutoSize = true;
            this.chkCopy.Enabled = false;
            this.chkCopy.Location = new System.Drawing.Point(297, 325);
            this.chkCopy.Name = "chkCopy";
            this.chkCopy.Size = new System.Drawing.Size(53, 17);
            this.chkCopy.TabIndex = 41;
            this.chkCopy.Text = "Cópia";
            this.chkCopy.UseVisualStyleBackColor = true;
            // 
            // btnContatcMore
            // 
            this.btnContatcMore.Location = new System.Drawing.Point(156, 286);
            this.btnContatcMore.Name = "btnContatcMore";
            this.btnContatcMore.Size = new System.Drawing.Size(29, 23);
            this.btnContatcMore.TabIndex = 38;
            this.btnContatcMore.Text = "...";
            this.btnContatcMore.UseVisualStyleBackColor = true;
            this.btnContatcMore.Click += new System.EventHandler(this.btnContatcMore_Click);
            // 
            // lblContactName
            // 
            this.lblContactName.AutoSize = true;
            this.lblContactName.Location = new System.Drawing.Point(13, 273);
            this.lblContactName.Name = "lblContactName";
            this.lblContactName.Size = new System.Drawing.Size(75, 13);
            this.lblContactName.TabIndex = 33;
            this.lblContactName.Text = "Contact Name";
            // 
            // ckScan
            // 
            this.ckScan.AutoCheck = false;
            this.ckScan.AutoSize = true;
            this.ckScan.Enabled = false;
            this.ckScan.Location = new System.Drawing.Point(240, 325);
            this.ckScan.Name = "ckScan";
            this.ckScan.Size = new System.Drawing.Size(51, 17);
            this.ckScan.TabIndex = 31;
            this.ckScan.Text = "Scan";
            this.ckScan.UseVisualStyleBackColor = true;
            // 
            // ckFax
            // 
            this.ckFax.AutoCheck = false;
            this.ckFax.AutoSize = true;
            this.ckFax.Enabled = false;
            this.ckFax.Location = new System.Drawing.Point(168, 325);
            this.ckFax.Name = "ckFax";
            this.ckFax.Size = new System.Drawing.Size(43, 17);
            this.ckFax.TabIndex = 30;
            this.ckFax.Text = "Fax";
            this.ckFax.UseVisualStyleBackColor = true;
            // 
            // ckDuplex
            // 
            this.ckDuplex.AutoCheck = false;
            this.ckDuplex.AutoSize = true;
            this.ckDuplex.Enabled = false;
            this.ckDuplex.Location = new System.Drawing.Point(16, 325);
            this.ckDuplex.Name = "ckDuplex";
            this.ckDuplex.Size = new System.Drawing.Size(59, 17);
            this.ckDuplex.TabIndex = 28;
            this.ckDuplex.Text = "Duplex";
            this.ckDuplex.UseVisualStyleBackColor = true;
            // 
            // ckColor
            // 
            this.ckColor.AutoCheck = false;
            this.ckColor.AutoSize = true;
            this.ckColor.Enabled = false;
            this.ckColor.Location = new System.Drawing.Point(91, 325);
            this.ckColor.Name = "ckColor";
            this.ckColor.Size = new System.Drawing.Size(62, 17);
            this.ckColor.TabIndex = 20;
            this.ckColor.Text = "Colored";
            this.ckColor.UseVisualStyleBackColor = true;
            // 
            // btnLocationMore
            // 
            this.btnLocationMore.Location = new System.Drawing.Point(338, 245);
            this.btnLocationMore.Name = "btnLocationMore";
            this.btnLocationMore.Size = new System.Drawing.Size(29, 23);
            this.btnLocationMore.TabIndex = 22;
            this.btnLocationMore.Text = "...";
            this.btnLocationMore.UseVisualStyleBackColor = true;
            this.btnLocationMore.Click += new System.EventHandler(this.button3_Click);
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(195, 232);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(51, 13);
            this.lblLocation.TabIndex = 18;
            this.lblLocation.Text = "Location:";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(13, 231);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(76, 13);
            this.lblSerialNumber.TabIndex = 14;
            this.lblSerialNumber.Text = "Serial Number:";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtMacAddress.Enabled = false;
            this.txtMacAddress.Location = new System.Drawing.Point(198, 204);
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.Size = new System.Drawing.Size(171, 20);
            this.txtMacAddress.TabIndex = 13;
            // 
            // lblPhysicsAddress
            // 
            this.lblPhysicsAddress.AutoSize = true;
            this.lblPhysicsAddress.Location = new System.Drawing.Point(195, 188);
            this.lblPhysicsAddress.Name = "lblPhysicsAddress";
            this.lblPhysicsAddress.Size = new System.Drawing.Size(84, 13);
            this.lblPhysicsAddress.TabIndex = 12;
            this.lblPhysicsAddress.Text = "Physical Adress:";
            // 
            // txtAddressName
            // 
            this.txtAddressName.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddressName.Enabled = false;
            this.txtAddressName.Location = new System.Drawing.Point(16, 204);
            this.txtAddressName.Name = "txtAddressName";
            this.txtAddressName.Size = new System.Drawing.Size(169, 20);
            this.txtAddressName.TabIndex = 11;
            // 
            // lblAddressName
            // 
            this.lblAddressName.AutoSize = true;
            this.lblAddressName.Location = new System.Drawing.Point(13, 188);
            this.lblAddressName.Name = "lblAddressName";
            this.lblAddressName.Size = new System.Drawing.Size(71, 13);
            this.lblAddressName.TabIndex = 10;
            this.lblAddressName.Text = "Adress name:";
            // 
            // txtPrinterName
            // 
            this.txtPrinterName.Location = new System.Drawing.Point(14, 165);
            this.txtPrinterName.Name = "txtPrinterName";
            this.txtPrinterName.Size = new System.Drawing.Size(320, 20);
            this.txtPrinterName.TabIndex = 7;
            this.txtPrinterName.TextChanged += new System.EventHandler(this.txtPrinterName_TextChanged);
            // 
            // lblPrinterName
            // 
            this.lblPrinterName.AutoSize = true;
            this.lblPrinterName.Location = new System.Drawing.Point(11, 126);
            this.lblPrinterName.Name = "lblPrinterName";
            this.lblPrinterName.Size = new System.Drawing.Size(71, 13);
            this.lblPrinterName.TabIndex = 6;
            this.lblPrinterName.Text = "Printer Name:";
            // 
            // txtModel
            // 
            this.txtModel.BackColor = System.Drawing.SystemColors.Window;
            this.txtModel.Enabled = false;
            this.txtModel.Location = new System.Drawing.Point(198, 97);
            this.txtModel.Name = "txtModel";
            this.txtModel.ReadOnly = true;
            this.txtModel.Size = new System.Drawing.Size(171, 20);
            this.txtModel.TabIndex = 5;
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(195, 81);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(39, 13);
            this.lblModel.TabIndex = 4;
            this.lblModel.Text = "Model:";
            // 
            // txtManufacturer
            // 
            this.txtManufacturer.BackColor = System.Drawing.SystemColors.Window;
            this.txtManufacturer.Enabled = false;
            this.txtManufacturer.Location = new System.Drawing.Point(14, 97);
            this.txtManufacturer.Name = "txtManufacturer";
            this.txtManufacturer.ReadOnly = true;
            this.txtManufacturer.Size = new System.Drawing.Size(171, 20);
            this.txtManufacturer.TabIndex = 3;
            // 
            // lblManufacture
            // 
            this.lblManufacture.AutoSize = true;
            this.lblManufacture.Location = new System.Drawing.Point(13, 81);
            this.lblManufacture.Name = "lblManufacture";
            this.lblManufacture.Size = new System.Drawing.Size(73, 13);
            this.lblManufacture.TabIndex = 2;
            this.lblManufacture.Text = "Manufacturer:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Printer_Information1;
            this.pictureBox1.Location = new System.Drawing.Point(14, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblInfoProperties
            // 
            this.lblInfoProperties.Location = new System.Drawing.Point(65, 8);
            this.lblInfoProperties.Name = "lblInfoProperties";
            this.lblInfoProperties.Size = new System.Drawing.Size(313, 57);
            this.lblInfoProperties.TabIndex = 0;
            this.lblInfoProperties.Text = "É possivel visualizar todas as informações do equipamento, tambem é possivel \r\ndet" +
    "erminar os valores de localização e contato do equipamento.";
            this.lblInfoProperties.Click += new System.EventHandler(this.lblInfoProperties_Click);
            // 
            // txtContacName
            // 
            this.txtContacName.Enabled = false;
            this.txtContacName.Location = new System.Drawing.Point(16, 288);
            this.txtContacName.Name = "txtContacName";
            this.txtContacName.Size = new System.Drawing.Size(137, 20);
            this.txtContacName.TabIndex = 32;
            // 
            // TabSNMP
            // 
            this.TabSNMP.BackColor = System.Drawing.SystemColors.Control;
            this.TabSNMP.Controls.Add(this.lklAddNewSmnp);
            this.TabSNMP.Controls.Add(this.groupBoxDetails);
            this.TabSNMP.Controls.Add(this.cmbSnmpEntries);
            this.TabSNMP.Controls.Add(this.lblSnmpSelected);
            this.TabSNMP.Controls.Add(this.lblInfoSNMP);
            this.TabSNMP.Controls.Add(this.pictureBox2);
            this.TabSNMP.Location = new System.Drawing.Point(4, 22);
            this.TabSNMP.Name = "TabSNMP";
            this.TabSNMP.Padding = new System.Windows.Forms.Padding(3);
            this.TabSNMP.Size = new System.Drawing.Size(381, 365);
            this.TabSNMP.TabIndex = 1;
            this.TabSNMP.Text = "SNMP";
            // 
            // lklAddNewSmnp
            // 
            this.lklAddNewSmnp.AutoSize = true;
            this.lklAddNewSmnp.Location = new System.Drawing.Point(230, 314);
            this.lklAddNewSmnp.Name = "lklAddNewSmnp";
            this.lklAddNewSmnp.Size = new System.Drawing.Size(127, 13);
            this.lklAddNewSmnp.TabIndex = 62;
            this.lklAddNewSmnp.TabStop = true;
            this.lklAddNewSmnp.Text = "Add a new SNMP entry...";
            this.lklAddNewSmnp.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.txtWriteCommunity);
            this.groupBoxDetails.Controls.Add(this.txtReadCommunity);
            this.groupBoxDetails.Controls.Add(this.lblWriteCommunity);
            this.groupBoxDetails.Controls.Add(this.lblReadCommunity);
            this.groupBoxDetails.Controls.Add(this.lblUser);
            this.groupBoxDetails.Controls.Add(this.txtSnmpUser);
            this.groupBoxDetails.Controls.Add(this.lblAuth);
            this.groupBoxDetails.Controls.Add(this.cmbAuthentication);
            this.groupBoxDetails.Controls.Add(this.lblEncryption);
            this.groupBoxDetails.Controls.Add(this.cmbPrivacy);
            this.groupBoxDetails.Controls.Add(this.rbSnmpV3);
            this.groupBoxDetails.Controls.Add(this.rbSnmpV1eV2);
            this.groupBoxDetails.Location = new System.Drawing.Point(11, 105);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(365, 206);
            this.groupBoxDetails.TabIndex = 5;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Details ";
            this.groupBoxDetails.Enter += new System.EventHandler(this.groupBoxDetails_Enter);
            // 
            // txtWriteCommunity
            // 
            this.txtWriteCommunity.Enabled = false;
            this.txtWriteCommunity.Location = new System.Drawing.Point(183, 62);
            this.txtWriteCommunity.Name = "txtWriteCommunity";
            this.txtWriteCommunity.Size = new System.Drawing.Size(163, 20);
            this.txtWriteCommunity.TabIndex = 16;
            // 
            // txtReadCommunity
            // 
            this.txtReadCommunity.Enabled = false;
            this.txtReadCommunity.Location = new System.Drawing.Point(11, 62);
            this.txtReadCommunity.Name = "txtReadCommunity";
            this.txtReadCommunity.Size = new System.Drawing.Size(160, 20);
            this.txtReadCommunity.TabIndex = 15;
            // 
            // lblWriteCommunity
            // 
            this.lblWriteCommunity.AutoSize = true;
            this.lblWriteCommunity.Location = new System.Drawing.Point(180, 46);
            this.lblWriteCommunity.Name = "lblWriteCommunity";
            this.lblWriteCommunity.Size = new System.Drawing.Size(89, 13);
            this.lblWriteCommunity.TabIndex = 14;
            this.lblWriteCommunity.Text = "Write Community:";
            // 
            // lblReadCommunity
            // 
            this.lblReadCommunity.AutoSize = true;
            this.lblReadCommunity.Location = new System.Drawing.Point(7, 46);
            this.lblReadCommunity.Name = "lblReadCommunity";
            this.lblReadCommunity.Size = new System.Drawing.Size(90, 13);
            this.lblReadCommunity.TabIndex = 12;
            this.lblReadCommunity.Text = "Read Community:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(8, 118);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(46, 13);
            this.lblUser.TabIndex = 10;
            this.lblUser.Text = "Usuario:";
            // 
            // txtSnmpUser
            // 
            this.txtSnmpUser.BackColor = System.Drawing.SystemColors.Window;
            this.txtSnmpUser.Location = new System.Drawing.Point(11, 134);
            this.txtSnmpUser.Name = "txtSnmpUser";
            this.txtSnmpUser.ReadOnly = true;
            this.txtSnmpUser.Size = new System.Drawing.Size(160, 20);
            this.txtSnmpUser.TabIndex = 9;
            // 
            // lblAuth
            // 
            this.lblAuth.AutoSize = true;
            this.lblAuth.Location = new System.Drawing.Point(180, 157);
            this.lblAuth.Name = "lblAuth";
            this.lblAuth.Size = new System.Drawing.Size(78, 13);
            this.lblAuth.TabIndex = 8;
            this.lblAuth.Text = "Authentication:";
            // 
            // cmbAuthentication
            // 
            this.cmbAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthentication.FormattingEnabled = true;
            this.cmbAuthentication.Location = new System.Drawing.Point(183, 173);
            this.cmbAuthentication.Name = "cmbAuthentication";
            this.cmbAuthentication.Size = new System.Drawing.Size(163, 21);
            this.cmbAuthentication.TabIndex = 7;
            // 
            // lblEncryption
            // 
            this.lblEncryption.AutoSize = true;
            this.lblEncryption.Location = new System.Drawing.Point(8, 157);
            this.lblEncryption.Name = "lblEncryption";
            this.lblEncryption.Size = new System.Drawing.Size(45, 13);
            this.lblEncryption.TabIndex = 6;
            this.lblEncryption.Text = "Privacy:";
            // 
            // cmbPrivacy
            // 
            this.cmbPrivacy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrivacy.FormattingEnabled = true;
            this.cmbPrivacy.Location = new System.Drawing.Point(11, 173);
            this.cmbPrivacy.Name = "cmbPrivacy";
            this.cmbPrivacy.Size = new System.Drawing.Size(160, 21);
            this.cmbPrivacy.TabIndex = 5;
            // 
            // rbSnmpV3
            // 
            this.rbSnmpV3.AutoCheck = false;
            this.rbSnmpV3.AutoSize = true;
            this.rbSnmpV3.Enabled = false;
            this.rbSnmpV3.Location = new System.Drawing.Point(11, 97);
            this.rbSnmpV3.Name = "rbSnmpV3";
            this.rbSnmpV3.Size = new System.Drawing.Size(102, 17);
            this.rbSnmpV3.TabIndex = 1;
            this.rbSnmpV3.TabStop = true;
            this.rbSnmpV3.Text = "SNMP version 3";
            this.rbSnmpV3.UseVisualStyleBackColor = true;
            // 
            // rbSnmpV1eV2
            // 
            this.rbSnmpV1eV2.AutoCheck = false;
            this.rbSnmpV1eV2.AutoSize = true;
            this.rbSnmpV1eV2.Enabled = false;
            this.rbSnmpV1eV2.Location = new System.Drawing.Point(11, 26);
            this.rbSnmpV1eV2.Name = "rbSnmpV1eV2";
            this.rbSnmpV1eV2.Size = new System.Drawing.Size(113, 17);
            this.rbSnmpV1eV2.TabIndex = 0;
            this.rbSnmpV1eV2.TabStop = true;
            this.rbSnmpV1eV2.Text = "SNMP version 1/2";
            this.rbSnmpV1eV2.UseVisualStyleBackColor = true;
            // 
            // cmbSnmpEntries
            // 
            this.cmbSnmpEntries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnmpEntries.FormattingEnabled = true;
            this.cmbSnmpEntries.Location = new System.Drawing.Point(18, 78);
            this.cmbSnmpEntries.Name = "cmbSnmpEntries";
            this.cmbSnmpEntries.Size = new System.Drawing.Size(257, 21);
            this.cmbSnmpEntries.TabIndex = 4;
            this.cmbSnmpEntries.SelectedIndexChanged += new System.EventHandler(this.cmbSnmpEntries_SelectedIndexChanged);
            // 
            // lblSnmpSelected
            // 
            this.lblSnmpSelected.AutoSize = true;
            this.lblSnmpSelected.Location = new System.Drawing.Point(15, 62);
            this.lblSnmpSelected.Name = "lblSnmpSelected";
            this.lblSnmpSelected.Size = new System.Drawing.Size(113, 13);
            this.lblSnmpSelected.TabIndex = 3;
            this.lblSnmpSelected.Text = "SNMP entry  selected:";
            // 
            // lblInfoSNMP
            // 
            this.lblInfoSNMP.Location = new System.Drawing.Point(88, 10);
            this.lblInfoSNMP.Name = "lblInfoSNMP";
            this.lblInfoSNMP.Size = new System.Drawing.Size(269, 43);
            this.lblInfoSNMP.TabIndex = 0;
            this.lblInfoSNMP.Text = "Determine qual configuração do SNMP cadastrada que deverá ser utilizada para este" +
    " equipamento. Caso seja necessário, é possivel adicionar uma nova entrada.";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.icon_SNMP;
            this.pictureBox2.Location = new System.Drawing.Point(18, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(51, 43);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.lklblAddANewHttp);
            this.tabPage3.Controls.Add(this.groupBoxDetails1);
            this.tabPage3.Controls.Add(this.lblHttpCredentialsSelected);
            this.tabPage3.Controls.Add(this.cmbHttp);
            this.tabPage3.Controls.Add(this.lblInfoHttp);
            this.tabPage3.Controls.Add(this.pictureBox3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(381, 365);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "HTTP credentials ";
            // 
            // lklblAddANewHttp
            // 
            this.lklblAddANewHttp.AutoSize = true;
            this.lklblAddANewHttp.Location = new System.Drawing.Point(195, 207);
            this.lklblAddANewHttp.Name = "lklblAddANewHttp";
            this.lklblAddANewHttp.Size = new System.Drawing.Size(145, 13);
            this.lklblAddANewHttp.TabIndex = 63;
            this.lklblAddANewHttp.TabStop = true;
            this.lklblAddANewHttp.Text = "Add a new HTTP credential..";
            this.lklblAddANewHttp.Click += new System.EventHandler(this.linkLabel2_Click);
            // 
            // groupBoxDetails1
            // 
            this.groupBoxDetails1.Controls.Add(this.txtHttpUser);
            this.groupBoxDetails1.Controls.Add(this.lblUser1);
            this.groupBoxDetails1.Location = new System.Drawing.Point(6, 121);
            this.groupBoxDetails1.Name = "groupBoxDetails1";
            this.groupBoxDetails1.Size = new System.Drawing.Size(369, 83);
            this.groupBoxDetails1.TabIndex = 5;
            this.groupBoxDetails1.TabStop = false;
            this.groupBoxDetails1.Text = "Details ";
            // 
            // txtHttpUser
            // 
            this.txtHttpUser.BackColor = System.Drawing.SystemColors.Window;
            this.txtHttpUser.Enabled = false;
            this.txtHttpUser.Location = new System.Drawing.Point(9, 39);
            this.txtHttpUser.Name = "txtHttpUser";
            this.txtHttpUser.ReadOnly = true;
            this.txtHttpUser.Size = new System.Drawing.Size(325, 20);
            this.txtHttpUser.TabIndex = 7;
            // 
            // lblUser1
            // 
            this.lblUser1.AutoSize = true;
            this.lblUser1.Location = new System.Drawing.Point(6, 23);
            this.lblUser1.Name = "lblUser1";
            this.lblUser1.Size = new System.Drawing.Size(32, 13);
            this.lblUser1.TabIndex = 6;
            this.lblUser1.Text = "User:";
            // 
            // lblHttpCredentialsSelected
            // 
            this.lblHttpCredentialsSelected.AutoSize = true;
            this.lblHttpCredentialsSelected.Location = new System.Drawing.Point(12, 78);
            this.lblHttpCredentialsSelected.Name = "lblHttpCredentialsSelected";
            this.lblHttpCredentialsSelected.Size = new System.Drawing.Size(131, 13);
            this.lblHttpCredentialsSelected.TabIndex = 4;
            this.lblHttpCredentialsSelected.Text = "HTTP credential selected:";
            // 
            // cmbHttp
            // 
            this.cmbHttp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHttp.FormattingEnabled = true;
            this.cmbHttp.Location = new System.Drawing.Point(15, 94);
            this.cmbHttp.Name = "cmbHttp";
            this.cmbHttp.Size = new System.Drawing.Size(341, 21);
            this.cmbHttp.TabIndex = 3;
            this.cmbHttp.SelectedIndexChanged += new System.EventHandler(this.cmbHttp_SelectedIndexChanged);
            // 
            // lblInfoHttp
            // 
            this.lblInfoHttp.Location = new System.Drawing.Point(69, 16);
            this.lblInfoHttp.Name = "lblInfoHttp";
            this.lblInfoHttp.Size = new System.Drawing.Size(306, 50);
            this.lblInfoHttp.TabIndex = 0;
            this.lblInfoHttp.Text = "Determine a credencial HTTP que deverá ser utilizada para buscar dados personaliz" +
    "ados desta impressora. Selecione <Nenhum> caso não seja necessário utilizar cred" +
    "enciais.\r\n";
            this.lblInfoHttp.Click += new System.EventHandler(this.lblInfoHttp_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.insert_hyperlink__1_;
            this.pictureBox3.Location = new System.Drawing.Point(15, 16);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(48, 48);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(148, 407);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.button4_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 407);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button5_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(310, 407);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 17;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.button6_Click);
            // 
            // FormPrinterProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 438);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.TabHttpCredentials);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormPrinterProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.Load += new System.EventHandler(this.FormPrinterProperties_Load);
            this.TabHttpCredentials.ResumeLayout(false);
            this.TabProperties.ResumeLayout(false);
            this.TabProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.TabSNMP.ResumeLayout(false);
            this.TabSNMP.PerformLayout();
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBoxDetails1.ResumeLayout(false);
            this.groupBoxDetails1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl TabHttpCredentials;
        private System.Windows.Forms.TabPage TabProperties;
        private System.Windows.Forms.TabPage TabSNMP;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblInfoProperties;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnLocationMore;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.Label lblPhysicsAddress;
        private System.Windows.Forms.TextBox txtAddressName;
        private System.Windows.Forms.Label lblAddressName;
        private System.Windows.Forms.TextBox txtPrinterName;
        private System.Windows.Forms.Label lblPrinterName;
        private System.Windows.Forms.TextBox txtModel;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.TextBox txtManufacturer;
        private System.Windows.Forms.Label lblManufacture;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.CheckBox ckDuplex;
        private System.Windows.Forms.CheckBox ckColor;
        private System.Windows.Forms.Label lblInfoSNMP;
        private System.Windows.Forms.ComboBox cmbSnmpEntries;
        private System.Windows.Forms.Label lblSnmpSelected;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.GroupBox groupBoxDetails;
        private System.Windows.Forms.Label lblWriteCommunity;
        private System.Windows.Forms.Label lblReadCommunity;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtSnmpUser;
        private System.Windows.Forms.Label lblAuth;
        private System.Windows.Forms.Label lblEncryption;
        private System.Windows.Forms.RadioButton rbSnmpV3;
        private System.Windows.Forms.RadioButton rbSnmpV1eV2;
        private System.Windows.Forms.LinkLabel lklAddNewSmnp;
        private System.Windows.Forms.ComboBox cmbHttp;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lblInfoHttp;
        private System.Windows.Forms.GroupBox groupBoxDetails1;
        private System.Windows.Forms.TextBox txtHttpUser;
        private System.Windows.Forms.Label lblUser1;
        private System.Windows.Forms.Label lblHttpCredentialsSelected;
        private System.Windows.Forms.LinkLabel lklblAddANewHttp;
        private System.Windows.Forms.CheckBox ckFax;
        private System.Windows.Forms.CheckBox ckScan;
        private System.Windows.Forms.ComboBox cmbAuthentication;
        private System.Windows.Forms.ComboBox cmbPrivacy;
        private System.Windows.Forms.Label lblContactName;
        private System.Windows.Forms.TextBox txtContacName;
        private System.Windows.Forms.Button btnContatcMore;
        private System.Windows.Forms.CheckBox chkCopy;
        private System.Windows.Forms.TextBox txtReadCommunity;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtSerialNumber;
        private System.Windows.Forms.TextBox txtWriteCommunity;
        private System.Windows.Forms.Button btnEditMibPrinterDeviceName;
        private System.Windows.Forms.CheckBox ckbIsUseMibPrinterDeviceName;
    }
}
