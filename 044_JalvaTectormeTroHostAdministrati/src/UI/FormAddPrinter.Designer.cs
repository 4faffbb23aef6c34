namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormAddPrinter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddPrinter));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.Printer = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.linkLabelHttpCredential = new System.Windows.Forms.LinkLabel();
            this.linkLabelSnmp = new System.Windows.Forms.LinkLabel();
            this.lblHttpCredential = new System.Windows.Forms.Label();
            this.cmbHttp = new System.Windows.Forms.ComboBox();
            this.lblSelectSnmp = new System.Windows.Forms.Label();
            this.cmbSnmp = new System.Windows.Forms.ComboBox();
            this.lblPrinterDeviceInfo = new System.Windows.Forms.Label();
            this.lblPrinterDeviceName = new System.Windows.Forms.Label();
            this.txbPrinterName = new System.Windows.Forms.TextBox();
            this.lblAdressNameInfo = new System.Windows.Forms.Label();
            this.lblAddresName = new System.Windows.Forms.Label();
            this.txbAdressName = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.ckbIsUseMibPrinterDeviceName = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(264, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(179, 370);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 35;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // Printer
            // 
            this.Printer.Location = new System.Drawing.Point(12, 351);
            this.Printer.Name = "Printer";
            this.Printer.Size = new System.Drawing.Size(327, 10);
            this.Printer.TabIndex = 38;
            this.Printer.TabStop = false;
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(21, 314);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(314, 43);
            this.checkBox1.TabIndex = 63;
            this.checkBox1.Text = "Make communication with the device. (Check this option if you want to test communication with the equipment)";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // linkLabelHttpCredential
            // 
            this.linkLabelHttpCredential.AutoEllipsis = true;
            this.linkLabelHttpCredential.Location = new System.Drawing.Point(18, 244);
            this.linkLabelHttpCredential.Name = "linkLabelHttpCredential";
            this.linkLabelHttpCredential.Size = new System.Drawing.Size(313, 13);
            this.linkLabelHttpCredential.TabIndex = 62;
            this.linkLabelHttpCredential.TabStop = true;
            this.linkLabelHttpCredential.Text = "Add a new HTTP credential..";
            this.linkLabelHttpCredential.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabelHttpCredential.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // linkLabelSnmp
            // 
            this.linkLabelSnmp.Location = new System.Drawing.Point(22, 300);
            this.linkLabelSnmp.Name = "linkLabelSnmp";
            this.linkLabelSnmp.Size = new System.Drawing.Size(309, 17);
            this.linkLabelSnmp.TabIndex = 61;
            this.linkLabelSnmp.TabStop = true;
            this.linkLabelSnmp.Text = "Add a new SNMP entry...";
            this.linkLabelSnmp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabelSnmp.UseCompatibleTextRendering = true;
            this.linkLabelSnmp.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // lblHttpCredential
            // 
            this.lblHttpCredential.AutoSize = true;
            this.lblHttpCredential.Location = new System.Drawing.Point(19, 260);
            this.lblHttpCredential.Name = "lblHttpCredential";
            this.lblHttpCredential.Size = new System.Drawing.Size(88, 13);
            this.lblHttpCredential.TabIndex = 60;
            this.lblHttpCredential.Text = "HTTP credential:";
            // 
            // cmbHttp
            // 
            this.cmbHttp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHttp.FormattingEnabled = true;
            this.cmbHttp.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cmbHttp.Location = new System.Drawing.Point(21, 276);
            this.cmbHttp.Name = "cmbHttp";
            this.cmbHttp.Size = new System.Drawing.Size(314, 21);
            this.cmbHttp.TabIndex = 59;
            this.cmbHttp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbmHttp_KeyPress);
            // 
            // lblSelectSnmp
            // 
            this.lblSelectSnmp.AutoSize = true;
            this.lblSelectSnmp.Location = new System.Drawing.Point(19, 204);
            this.lblSelectSnmp.Name = "lblSelectSnmp";
            this.lblSelectSnmp.Size = new System.Drawing.Size(83, 13);
            this.lblSelectSnmp.TabIndex = 58;
            this.lblSelectSnmp.Text = "Select a SNMP:";
            // 
            // cmbSnmp
            // 
            this.cmbSnmp.BackColor = System.Drawing.SystemColors.Window;
            this.cmbSnmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnmp.FormattingEnabled = true;
            this.cmbSnmp.Location = new System.Drawing.Point(21, 220);
            this.cmbSnmp.Name = "cmbSnmp";
            this.cmbSnmp.Size = new System.Drawing.Size(314, 21);
            this.cmbSnmp.TabIndex = 57;
            this.cmbSnmp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSnmp_KeyPress);
            // 
            // lblPrinterDeviceInfo
            // 
            this.lblPrinterDeviceInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrinterDeviceInfo.Location = new System.Drawing.Point(20, 188);
            this.lblPrinterDeviceInfo.Name = "lblPrinterDeviceInfo";
            this.lblPrinterDeviceInfo.Size = new System.Drawing.Size(311, 13);
            this.lblPrinterDeviceInfo.TabIndex = 56;
            this.lblPrinterDeviceInfo.Text = "unique or empty string value";
            this.lblPrinterDeviceInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPrinterDeviceName
            // 
            this.lblPrinterDeviceName.AutoSize = true;
            this.lblPrinterDeviceName.Location = new System.Drawing.Point(19, 122);
            this.lblPrinterDeviceName.Name = "lblPrinterDeviceName";
            this.lblPrinterDeviceName.Size = new System.Drawing.Size(108, 13);
            this.lblPrinterDeviceName.TabIndex = 55;
            this.lblPrinterDeviceName.Text = "Printer Device Name:";
            // 
            // txbPrinterName
            // 
            this.txbPrinterName.Location = new System.Drawing.Point(21, 165);
            this.txbPrinterName.Name = "txbPrinterName";
            this.txbPrinterName.Size = new System.Drawing.Size(314, 20);
            this.txbPrinterName.TabIndex = 54;
            this.txbPrinterName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormAddPrinter_KeyPress);
            // 
            // lblAdressNameInfo
            // 
            this.lblAdressNameInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAdressNameInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdressNameInfo.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblAdressNameInfo.Location = new System.Drawing.Point(21, 108);
            this.lblAdressNameInfo.Name = "lblAdressNameInfo";
            this.lblAdressNameInfo.Size = new System.Drawing.Size(310, 13);
            this.lblAdressNameInfo.TabIndex = 53;
            this.lblAdressNameInfo.Text = "IP adress or DNS name ";
            this.lblAdressNameInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblAddresName
            // 
            this.lblAddresName.AutoSize = true;
            this.lblAddresName.Location = new System.Drawing.Point(19, 69);
            this.lblAddresName.Name = "lblAddresName";
            this.lblAddresName.Size = new System.Drawing.Size(73, 13);
            this.lblAddresName.TabIndex = 52;
            this.lblAddresName.Text = "Adress Name:";
            // 
            // txbAdressName
            // 
            this.txbAdressName.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txbAdressName.Location = new System.Drawing.Point(21, 85);
            this.txbAdressName.Name = "txbAdressName";
            this.txbAdressName.Size = new System.Drawing.Size(314, 20);
            this.txbAdressName.TabIndex = 51;
            this.txbAdressName.TextChanged += new System.EventHandler(this.FormAddPrinter_KeyPress);
            this.txbAdressName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormAddPrinter_KeyPress);
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(71, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(268, 48);
            this.lblInfo.TabIndex = 49;
            this.lblInfo.Text = "Type the adress name and select the acess credntial to\r\nadd a new printer devices im the application";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 50;
            this.pictureBox1.TabStop = false;
            // 
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Location = new System.Drawing.Point(6, 404);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(0, 13);
            this.InfoLabel.TabIndex = 64;
            // 
            // ckbIsUseMibPrinterDeviceName
            // 
            this.ckbIsUseMibPrinterDeviceName.AutoSize = true;
            this.ckbIsUseMibPrinterDeviceName.Location = new System.Drawing.Point(21, 142);
            this.ckbIsUseMibPrinterDeviceName.Name = "ckbIsUseMibPrinterDeviceName";
            this.ckbIsUseMibPrinterDeviceName.Size = new System.Drawing.Size(228, 17);
            this.ckbIsUseMibPrinterDeviceName.TabIndex = 65;
            this.ckbIsUseMibPrinterDeviceName.Text = "Buscar nome diretamente do equipamento.";
            this.ckbIsUseMibPrinterDeviceName.UseVisualStyleBackColor = true;
            this.ckbIsUseMibPrinterDeviceName.CheckedChanged += new System.EventHandler(this.ckbIsUseMibPrinterDeviceName_CheckedChanged);
            // 
            // FormAddPrinter
            // 
            this.AcceptButton = this.btnAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(355, 401);
            this.Controls.Add(this.ckbIsUseMibPrinterDeviceName);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.linkLabelHttpCredential);
            this.Controls.Add(this.linkLabelSnmp);
            this.Controls.Add(this.lblHttpCredential);
            this.Controls.Add(this.cmbHttp);
            this.Controls.Add(this.lblSelectSnmp);
            this.Controls.Add(this.cmbSnmp);
            this.Controls.Add(this.lblPrinterDeviceInfo);
            this.Controls.Add(this.lblPrinterDeviceName);
            this.Controls.Add(this.txbPrinterName);
            this.Controls.Add(this.lblAdressNameInfo);
            this.Controls.Add(this.lblAddresName);
            this.Controls.Add(this.txbAdressName);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.Printer);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddPrinter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.Load += new System.EventHandler(this.FormAddPrinter_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormAddPrinter_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox Printer;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.LinkLabel linkLabelHttpCredential;
        private System.Windows.Forms.LinkLabel linkLabelSnmp;
        private System.Windows.Forms.Label lblHttpCredential;
        private System.Windows.Forms.ComboBox cmbHttp;
        private System.Windows.Forms.Label lblSelectSnmp;
        private System.Windows.Forms.ComboBox cmbSnmp;
        private System.Windows.Forms.Label lblPrinterDeviceInfo;
        private System.Windows.Forms.Label lblPrinterDeviceName;
        private System.Windows.Forms.TextBox txbPrinterName;
        private System.Windows.Forms.Label lblAdressNameInfo;
        private System.Windows.Forms.Label lblAddresName;
        private System.Windows.Forms.TextBox txbAdressName;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.CheckBox ckbIsUseMibPrinterDeviceName;
    }
}
