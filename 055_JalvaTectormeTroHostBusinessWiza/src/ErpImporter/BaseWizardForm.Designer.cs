namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    partial class BaseWizardForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseWizardForm));
            this.ofdFindFile = new System.Windows.Forms.OpenFileDialog();
            this.wizardControl1 = new JalvaTec.Core.Components.UI.WizardControl.WizardControl();
            this.startStep1 = new JalvaTec.Core.Components.UI.WizardControl.StartStep();
            this.lblClickNext = new System.Windows.Forms.Label();
            this.intermediateStep1 = new JalvaTec.Core.Components.UI.WizardControl.IntermediateStep();
            this.pnlFileIntegrate = new System.Windows.Forms.Panel();
            this.grpERPType = new System.Windows.Forms.GroupBox();
            this.picERPType = new System.Windows.Forms.PictureBox();
            this.rbtIsSAP = new System.Windows.Forms.RadioButton();
            this.rbtIsCypress = new System.Windows.Forms.RadioButton();
            this.grpFileIntegrate = new System.Windows.Forms.GroupBox();
            this.picSelectFile = new System.Windows.Forms.PictureBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.lblSelectFileJobs = new System.Windows.Forms.Label();
            this.btnFindFile = new System.Windows.Forms.Button();
            this.lblTitleStep1 = new System.Windows.Forms.Label();
            this.lblDescriptionStep1 = new System.Windows.Forms.Label();
            this.intermediateStep2 = new JalvaTec.Core.Components.UI.WizardControl.IntermediateStep();
            this.pnlServerERP = new System.Windows.Forms.Panel();
            this.grpServerERP = new System.Windows.Forms.GroupBox();
            this.lblPleaseDataServerErp = new System.Windows.Forms.Label();
            this.txtERPServerMask = new System.Windows.Forms.TextBox();
            this.lblERPServerName = new System.Windows.Forms.Label();
            this.txtERPServerIP = new System.Windows.Forms.TextBox();
            this.lblERPServerIP = new System.Windows.Forms.Label();
            this.txtERPServerName = new System.Windows.Forms.TextBox();
            this.lblERPServerMask = new System.Windows.Forms.Label();
            this.lblTitleStep2 = new System.Windows.Forms.Label();
            this.lblDescriptionStep2 = new System.Windows.Forms.Label();
            this.intermediateStep3 = new JalvaTec.Core.Components.UI.WizardControl.IntermediateStep();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpPrintersFile = new System.Windows.Forms.GroupBox();
            this.lstPrinters = new System.Windows.Forms.ListBox();
            this.btnUpdatePrinter = new System.Windows.Forms.Button();
            this.lblServer = new System.Windows.Forms.Label();
            this.grpPrintersDatas = new System.Windows.Forms.GroupBox();
            this.lblPrinterName = new System.Windows.Forms.Label();
            this.lblDriverName = new System.Windows.Forms.Label();
            this.rbNetwork = new System.Windows.Forms.RadioButton();
            this.rbLocal = new System.Windows.Forms.RadioButton();
            this.lblTypePrinter = new System.Windows.Forms.Label();
            this.lblNHAdminAddress = new System.Windows.Forms.Label();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lblIpOrDns = new System.Windows.Forms.Label();
            this.txtDriverName = new System.Windows.Forms.TextBox();
            this.txtPrinterName = new System.Windows.Forms.TextBox();
            this.btnDataServer = new System.Windows.Forms.Button();
            this.lblServerERPCurrent = new System.Windows.Forms.Label();
            this.lblTitleStep3 = new System.Windows.Forms.Label();
            this.lblDescriptionStep3 = new System.Windows.Forms.Label();
            this.finishStep1 = new JalvaTec.Core.Components.UI.WizardControl.FinishStep();
            this.lblTitleStepFinish = new System.Windows.Forms.Label();
            this.lblDescriptionStepFinish = new System.Windows.Forms.Label();
            this.nddWizardControl1 = new JalvaTec.Core.Components.UI.ActionControl.ActionControl();
            this.startStep1.SuspendLayout();
            this.intermediateStep1.SuspendLayout();
            this.pnlFileIntegrate.SuspendLayout();
            this.grpERPType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picERPType)).BeginInit();
            this.grpFileIntegrate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectFile)).BeginInit();
            this.intermediateStep2.SuspendLayout();
            this.pnlServerERP.SuspendLayout();
            this.grpServerERP.SuspendLayout();
            this.intermediateStep3.SuspendLayout();
            this.grpPrintersFile.SuspendLayout();
            this.grpPrintersDatas.SuspendLayout();
            this.finishStep1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.BackButtonEnabled = true;
            this.wizardControl1.BackButtonVisible = true;
            this.wizardControl1.CancelButtonEnabled = true;
            this.wizardControl1.CancelButtonVisible = true;
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.EulaButtonEnabled = true;
            this.wizardControl1.EulaButtonText = "eula";
            this.wizardControl1.EulaButtonVisible = true;
            this.wizardControl1.HelpButtonEnabled = false;
            this.wizardControl1.HelpButtonVisible = false;
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.NextButtonEnabled = true;
            this.wizardControl1.NextButtonVisible = true;
            this.wizardControl1.Size = new System.Drawing.Size(531, 402);
            this.wizardControl1.StartPageIndex = 0;
            this.wizardControl1.WizardSteps.AddRange(new JalvaTec.Core.Components.UI.WizardControl.WizardStep[] {
            this.startStep1,
            this.intermediateStep1,
            this.intermediateStep2,
            this.intermediateStep3,
            this.finishStep1});
            this.wizardControl1.CancelButtonClick += new System.EventHandler(this.wizardControl1_CancelButtonClick);
            this.wizardControl1.CurrentStepIndexChanged += new System.EventHandler(this.wizardControl1_CurrentStepIndexChanged);
            this.wizardControl1.FinishButtonClick += new System.EventHandler(this.wizardControl1_FinishButtonClick);
            this.wizardControl1.NextButtonClick += new System.EventHandler(this.wizardControl1_NextButtonClick);
            // 
            // startStep1
            // 
            this.startStep1.BindingImage = ((System.Drawing.Image)(resources.GetObject("startStep1.BindingImage")));
            this.startStep1.Controls.Add(this.lblClickNext);
            this.startStep1.Icon = ((System.Drawing.Image)(resources.GetObject("startStep1.Icon")));
            this.startStep1.Name = "startStep1";
            this.startStep1.Subtitle = "\r\n\r\nWizard ERP";
            this.startStep1.Title = "\r\nWelcome to the ERP Importer Wizard";
            // 
            // lblClickNext
            // 
            this.lblClickNext.Location = new System.Drawing.Point(171, 268);
            this.lblClickNext.Name = "lblClickNext";
            this.lblClickNext.Size = new System.Drawing.Size(308, 39);
            this.lblClickNext.TabIndex = 1;
            this.lblClickNext.Text = "Click next to continue";
            // 
            // intermediateStep1
            // 
            this.intermediateStep1.BindingImage = ((System.Drawing.Image)(resources.GetObject("intermediateStep1.BindingImage")));
            this.intermediateStep1.Controls.Add(this.pnlFileIntegrate);
            this.intermediateStep1.Controls.Add(this.lblTitleStep1);
            this.intermediateStep1.Controls.Add(this.lblDescriptionStep1);
            this.intermediateStep1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.intermediateStep1.Name = "intermediateStep1";
            this.intermediateStep1.Subtitle = "";
            this.intermediateStep1.Title = "";
            // 
            // pnlFileIntegrate
            // 
            this.pnlFileIntegrate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFileIntegrate.Controls.Add(this.grpERPType);
            this.pnlFileIntegrate.Controls.Add(this.grpFileIntegrate);
            this.pnlFileIntegrate.Location = new System.Drawing.Point(23, 87);
            this.pnlFileIntegrate.Name = "pnlFileIntegrate";
            this.pnlFileIntegrate.Size = new System.Drawing.Size(485, 252);
            this.pnlFileIntegrate.TabIndex = 8;
            // 
            // grpERPType
            // 
            this.grpERPType.Controls.Add(this.picERPType);
            this.grpERPType.Controls.Add(this.rbtIsSAP);
            this.grpERPType.Controls.Add(this.rbtIsCypress);
            this.grpERPType.Location = new System.Drawing.Point(13, 6);
            this.grpERPType.Name = "grpERPType";
            this.grpERPType.Size = new System.Drawing.Size(456, 110);
            this.grpERPType.TabIndex = 9;
            this.grpERPType.TabStop = false;
            this.grpERPType.Text = "Select a ERP type";
            // 
            // picERPType
            // 
            this.picERPType.Image = global::JalvaTec.tormeTro.Host.Business.WizardsImporter.Properties.Resources.selectFile;
            this.picERPType.Location = new System.Drawing.Point(6, 29);
            this.picERPType.Name = "picERPType";
            this.picERPType.Size = new System.Drawing.Size(62, 62);
            this.picERPType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picERPType.TabIndex = 7;
            this.picERPType.TabStop = false;
            // 
            // rbtIsSAP
            // 
            this.rbtIsSAP.AutoSize = true;
            this.rbtIsSAP.Location = new System.Drawing.Point(82, 42);
            this.rbtIsSAP.Name = "rbtIsSAP";
            this.rbtIsSAP.Size = new System.Drawing.Size(46, 17);
            this.rbtIsSAP.TabIndex = 8;
            this.rbtIsSAP.Text = "SAP";
            this.rbtIsSAP.UseVisualStyleBackColor = true;
            this.rbtIsSAP.CheckedChanged += new System.EventHandler(this.rbtERPType_CheckedChanged);
            // 
            // rbtIsCypress
            // 
            this.rbtIsCypress.AutoSize = true;
            this.rbtIsCypress.Location = new System.Drawing.Point(82, 65);
            this.rbtIsCypress.Name = "rbtIsCypress";
            this.rbtIsCypress.Size = new System.Drawing.Size(62, 17);
            this.rbtIsCypress.TabIndex = 7;
            this.rbtIsCypress.Text = "Cypress";
            this.rbtIsCypress.UseVisualStyleBackColor = true;
            this.rbtIsCypress.CheckedChanged += new System.EventHandler(this.rbtERPType_CheckedChanged);
            // 
            // grpFileIntegrate
            // 
            this.grpFileIntegrate.Controls.Add(this.picSelectFile);
            this.grpFileIntegrate.Controls.Add(this.txtFilePath);
            this.grpFileIntegrate.Controls.Add(this.lblSelectFileJobs);
            this.grpFileIntegrate.Controls.Add(this.btnFindFile);
            this.grpFileIntegrate.Location = new System.Drawing.Point(13, 125);
            this.grpFileIntegrate.Name = "grpFileIntegrate";
            this.grpFileIntegrate.Size = new System.Drawing.Size(456, 110);
            this.grpFileIntegrate.TabIndex = 7;
            this.grpFileIntegrate.TabStop = false;
            this.grpFileIntegrate.Text = "File Integrate";
            // 
            // picSelectFile
            // 
            this.picSelectFile.Image = global::JalvaTec.tormeTro.Host.Business.WizardsImporter.Properties.Resources.configDate;
            this.picSelectFile.Location = new System.Drawing.Point(6, 27);
            this.picSelectFile.Name = "picSelectFile";
            this.picSelectFile.Size = new System.Drawing.Size(62, 62);
            this.picSelectFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSelectFile.TabIndex = 6;
            this.picSelectFile.TabStop = false;
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(74, 66);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(336, 20);
            this.txtFilePath.TabIndex = 3;
            // 
            // lblSelectFileJobs
            // 
            this.lblSelectFileJobs.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectFileJobs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFileJobs.Location = new System.Drawing.Point(74, 32);
            this.lblSelectFileJobs.Name = "lblSelectFileJobs";
            this.lblSelectFileJobs.Size = new System.Drawing.Size(336, 29);
            this.lblSelectFileJobs.TabIndex = 1;
            this.lblSelectFileJobs.Text = "Select File Jobs";
            // 
            // btnFindFile
            // 
            this.btnFindFile.Location = new System.Drawing.Point(416, 64);
            this.btnFindFile.Name = "btnFindFile";
            this.btnFindFile.Size = new System.Drawing.Size(34, 23);
            this.btnFindFile.TabIndex = 4;
            this.btnFindFile.Text = "...";
            this.btnFindFile.UseVisualStyleBackColor = true;
            this.btnFindFile.Click += new System.EventHandler(this.btnFindFile_Click);
            // 
            // lblTitleStep1
            // 
            this.lblTitleStep1.AutoSize = true;
            this.lblTitleStep1.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleStep1.Location = new System.Drawing.Point(18, 9);
            this.lblTitleStep1.Name = "lblTitleStep1";
            this.lblTitleStep1.Size = new System.Drawing.Size(62, 13);
            this.lblTitleStep1.TabIndex = 6;
            this.lblTitleStep1.Text = "Step Title";
            // 
            // lblDescriptionStep1
            // 
            this.lblDescriptionStep1.AutoSize = true;
            this.lblDescriptionStep1.BackColor = System.Drawing.Color.Transparent;
            this.lblDescriptionStep1.Location = new System.Drawing.Point(18, 36);
            this.lblDescriptionStep1.Name = "lblDescriptionStep1";
            this.lblDescriptionStep1.Size = new System.Drawing.Size(85, 13);
            this.lblDescriptionStep1.TabIndex = 0;
            this.lblDescriptionStep1.Text = "Step Description";
            // 
            // intermediateStep2
            // 
            this.intermediateStep2.BindingImage = ((System.Drawing.Image)(resources.GetObject("intermediateStep2.BindingImage")));
            this.intermediateStep2.Controls.Add(this.pnlServerERP);
            this.intermediateStep2.Controls.Add(this.lblTitleStep2);
            this.intermediateStep2.Controls.Add(this.lblDescriptionStep2);
            this.intermediateStep2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.intermediateStep2.Name = "intermediateStep2";
            this.intermediateStep2.Subtitle = "";
            this.intermediateStep2.Title = "";
            // 
            // pnlServerERP
            // 
            this.pnlServerERP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlServerERP.Controls.Add(this.grpServerERP);
            this.pnlServerERP.Location = new System.Drawing.Point(23, 87);
            this.pnlServerERP.Name = "pnlServerERP";
            this.pnlServerERP.Size = new System.Drawing.Size(485, 252);
            this.pnlServerERP.TabIndex = 18;
            // 
            // grpServerERP
            // 
            this.grpServerERP.Controls.Add(this.lblPleaseDataServerErp);
            this.grpServerERP.Controls.Add(this.txtERPServerMask);
            this.grpServerERP.Controls.Add(this.lblERPServerName);
            this.grpServerERP.Controls.Add(this.txtERPServerIP);
            this.grpServerERP.Controls.Add(this.lblERPServerIP);
            this.grpServerERP.Controls.Add(this.txtERPServerName);
            this.grpServerERP.Controls.Add(this.lblERPServerMask);
            this.grpServerERP.Location = new System.Drawing.Point(12, 10);
            this.grpServerERP.Name = "grpServerERP";
            this.grpServerERP.Size = new System.Drawing.Size(456, 227);
            this.grpServerERP.TabIndex = 17;
            this.grpServerERP.TabStop = false;
            this.grpServerERP.Text = "Server ERP";
            // 
            // lblPleaseDataServerErp
            // 
            this.lblPleaseDataServerErp.AutoSize = true;
            this.lblPleaseDataServerErp.Location = new System.Drawing.Point(10, 34);
            this.lblPleaseDataServerErp.Name = "lblPleaseDataServerErp";
            this.lblPleaseDataServerErp.Size = new System.Drawing.Size(124, 13);
            this.lblPleaseDataServerErp.TabIndex = 10;
            this.lblPleaseDataServerErp.Text = "Please Data Server ERP";
            // 
            // txtERPServerMask
            // 
            this.txtERPServerMask.Location = new System.Drawing.Point(13, 181);
            this.txtERPServerMask.Name = "txtERPServerMask";
            this.txtERPServerMask.Size = new System.Drawing.Size(100, 20);
            this.txtERPServerMask.TabIndex = 16;
            // 
            // lblERPServerName
            // 
            this.lblERPServerName.AutoSize = true;
            this.lblERPServerName.Location = new System.Drawing.Point(10, 63);
            this.lblERPServerName.Name = "lblERPServerName";
            this.lblERPServerName.Size = new System.Drawing.Size(38, 13);
            this.lblERPServerName.TabIndex = 11;
            this.lblERPServerName.Text = "Name:";
            // 
            // txtERPServerIP
            // 
            this.txtERPServerIP.Location = new System.Drawing.Point(13, 132);
            this.txtERPServerIP.Name = "txtERPServerIP";
            this.txtERPServerIP.Size = new System.Drawing.Size(100, 20);
            this.txtERPServerIP.TabIndex = 15;
            this.txtERPServerIP.Leave += new System.EventHandler(this.txtERPServerIP_Leave);
            // 
            // lblERPServerIP
            // 
            this.lblERPServerIP.AutoSize = true;
            this.lblERPServerIP.Location = new System.Drawing.Point(10, 116);
            this.lblERPServerIP.Name = "lblERPServerIP";
            this.lblERPServerIP.Size = new System.Drawing.Size(20, 13);
            this.lblERPServerIP.TabIndex = 12;
            this.lblERPServerIP.Text = "IP:";
            // 
            // txtERPServerName
            // 
            this.txtERPServerName.Location = new System.Drawing.Point(13, 79);
            this.txtERPServerName.Name = "txtERPServerName";
            this.txtERPServerName.Size = new System.Drawing.Size(241, 20);
            this.txtERPServerName.TabIndex = 14;
            // 
            // lblERPServerMask
            // 
            this.lblERPServerMask.AutoSize = true;
            this.lblERPServerMask.Location = new System.Drawing.Point(10, 165);
            this.lblERPServerMask.Name = "lblERPServerMask";
            this.lblERPServerMask.Size = new System.Drawing.Size(36, 13);
            this.lblERPServerMask.TabIndex = 13;
            this.lblERPServerMask.Text = "Mask:";
            // 
            // lblTitleStep2
            // 
            this.lblTitleStep2.AutoSize = true;
            this.lblTitleStep2.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleStep2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleStep2.Location = new System.Drawing.Point(18, 9);
            this.lblTitleStep2.Name = "lblTitleStep2";
            this.lblTitleStep2.Size = new System.Drawing.Size(62, 13);
            this.lblTitleStep2.TabIndex = 8;
            this.lblTitleStep2.Text = "Step Title";
            // 
            // lblDescriptionStep2
            // 
            this.lblDescriptionStep2.AutoSize = true;
            this.lblDescriptionStep2.BackColor = System.Drawing.Color.Transparent;
            this.lblDescriptionStep2.Location = new System.Drawing.Point(18, 36);
            this.lblDescriptionStep2.Name = "lblDescriptionStep2";
            this.lblDescriptionStep2.Size = new System.Drawing.Size(85, 13);
            this.lblDescriptionStep2.TabIndex = 7;
            this.lblDescriptionStep2.Text = "Step Description";
            // 
            // intermediateStep3
            // 
            this.intermediateStep3.BindingImage = ((System.Drawing.Image)(resources.GetObject("intermediateStep3.BindingImage")));
            this.intermediateStep3.Controls.Add(this.lblStatus);
            this.intermediateStep3.Controls.Add(this.grpPrintersFile);
            this.intermediateStep3.Controls.Add(this.btnUpdatePrinter);
            this.intermediateStep3.Controls.Add(this.lblServer);
            this.intermediateStep3.Controls.Add(this.grpPrintersDatas);
            this.intermediateStep3.Controls.Add(this.btnDataServer);
            this.intermediateStep3.Controls.Add(this.lblServerERPCurrent);
            this.intermediateStep3.Controls.Add(this.lblTitleStep3);
            this.intermediateStep3.Controls.Add(this.lblDescriptionStep3);
            this.intermediateStep3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.intermediateStep3.Name = "intermediateStep3";
            this.intermediateStep3.Subtitle = "";
            this.intermediateStep3.Title = "";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(18, 342);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 29;
            // 
            // grpPrintersFile
            // 
            this.grpPrintersFile.Controls.Add(this.lstPrinters);
            this.grpPrintersFile.Location = new System.Drawing.Point(12, 102);
            this.grpPrintersFile.Name = "grpPrintersFile";
            this.grpPrintersFile.Size = new System.Drawing.Size(253, 229);
            this.grpPrintersFile.TabIndex = 28;
            this.grpPrintersFile.TabStop = false;
            this.grpPrintersFile.Text = "Printers File";
            // 
            // lstPrinters
            // 
            this.lstPrinters.FormattingEnabled = true;
            this.lstPrinters.Location = new System.Drawing.Point(9, 19);
            this.lstPrinters.Name = "lstPrinters";
            this.lstPrinters.Size = new System.Drawing.Size(238, 199);
            this.lstPrinters.TabIndex = 18;
            this.lstPrinters.SelectedIndexChanged += new System.EventHandler(this.lstPrinters_SelectedIndexChanged);
            // 
            // btnUpdatePrinter
            // 
            this.btnUpdatePrinter.Location = new System.Drawing.Point(364, 337);
            this.btnUpdatePrinter.Name = "btnUpdatePrinter";
            this.btnUpdatePrinter.Size = new System.Drawing.Size(159, 23);
            this.btnUpdatePrinter.TabIndex = 27;
            this.btnUpdatePrinter.Text = "Update Printer";
            this.btnUpdatePrinter.UseVisualStyleBackColor = true;
            this.btnUpdatePrinter.Click += new System.EventHandler(this.btnUpdatePrinter_Click);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(158, 75);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(0, 13);
            this.lblServer.TabIndex = 26;
            // 
            // grpPrintersDatas
            // 
            this.grpPrintersDatas.Controls.Add(this.lblPrinterName);
            this.grpPrintersDatas.Controls.Add(this.lblDriverName);
            this.grpPrintersDatas.Controls.Add(this.rbNetwork);
            this.grpPrintersDatas.Controls.Add(this.rbLocal);
            this.grpPrintersDatas.Controls.Add(this.lblTypePrinter);
            this.grpPrintersDatas.Controls.Add(this.lblNHAdminAddress);
            this.grpPrintersDatas.Controls.Add(this.txtIp);
            this.grpPrintersDatas.Controls.Add(this.lblIpOrDns);
            this.grpPrintersDatas.Controls.Add(this.txtDriverName);
            this.grpPrintersDatas.Controls.Add(this.txtPrinterName);
            this.grpPrintersDatas.Location = new System.Drawing.Point(271, 102);
            this.grpPrintersDatas.Name = "grpPrintersDatas";
            this.grpPrintersDatas.Size = new System.Drawing.Size(253, 229);
            this.grpPrintersDatas.TabIndex = 25;
            this.grpPrintersDatas.TabStop = false;
            this.grpPrintersDatas.Text = "Printers Datas";
            // 
            // lblPrinterName
            // 
            this.lblPrinterName.AutoSize = true;
            this.lblPrinterName.Location = new System.Drawing.Point(8, 19);
            this.lblPrinterName.Name = "lblPrinterName";
            this.lblPrinterName.Size = new System.Drawing.Size(68, 13);
            this.lblPrinterName.TabIndex = 11;
            this.lblPrinterName.Text = "Printer Name";
            // 
            // lblDriverName
            // 
            this.lblDriverName.AutoSize = true;
            this.lblDriverName.Location = new System.Drawing.Point(8, 68);
            this.lblDriverName.Name = "lblDriverName";
            this.lblDriverName.Size = new System.Drawing.Size(35, 13);
            this.lblDriverName.TabIndex = 12;
            this.lblDriverName.Text = "Driver";
            // 
            // rbNetwork
            // 
            this.rbNetwork.AutoSize = true;
            this.rbNetwork.Location = new System.Drawing.Point(100, 132);
            this.rbNetwork.Name = "rbNetwork";
            this.rbNetwork.Size = new System.Drawing.Size(65, 17);
            this.rbNetwork.TabIndex = 24;
            this.rbNetwork.Text = "Network";
            this.rbNetwork.UseVisualStyleBackColor = true;
            this.rbNetwork.CheckedChanged += new System.EventHandler(this.rbSelectTypePrinter_CheckedChanged);
            // 
            // rbLocal
            // 
            this.rbLocal.AutoSize = true;
            this.rbLocal.Checked = true;
            this.rbLocal.Location = new System.Drawing.Point(11, 132);
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.Size = new System.Drawing.Size(51, 17);
            this.rbLocal.TabIndex = 23;
            this.rbLocal.TabStop = true;
            this.rbLocal.Text = "Local";
            this.rbLocal.UseVisualStyleBackColor = true;
            this.rbLocal.CheckedChanged += new System.EventHandler(this.rbSelectTypePrinter_CheckedChanged);
            // 
            // lblTypePrinter
            // 
            this.lblTypePrinter.AutoSize = true;
            this.lblTypePrinter.Location = new System.Drawing.Point(8, 116);
            this.lblTypePrinter.Name = "lblTypePrinter";
            this.lblTypePrinter.Size = new System.Drawing.Size(64, 13);
            this.lblTypePrinter.TabIndex = 13;
            this.lblTypePrinter.Text = "Type Printer";
            // 
            // lblNHAdminAddress
            // 
            this.lblNHAdminAddress.AutoSize = true;
            this.lblNHAdminAddress.Location = new System.Drawing.Point(8, 157);
            this.lblNHAdminAddress.Name = "lblNHAdminAddress";
            this.lblNHAdminAddress.Size = new System.Drawing.Size(99, 13);
            this.lblNHAdminAddress.TabIndex = 14;
            this.lblNHAdminAddress.Text = "NH Admin Address:";
            // 
            // txtIp
            // 
            this.txtIp.Enabled = false;
            this.txtIp.Location = new System.Drawing.Point(11, 173);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(100, 20);
            this.txtIp.TabIndex = 22;
            this.txtIp.TextChanged += new System.EventHandler(this.txtIp_TextChanged);
            // 
            // lblIpOrDns
            // 
            this.lblIpOrDns.AutoSize = true;
            this.lblIpOrDns.Location = new System.Drawing.Point(8, 205);
            this.lblIpOrDns.Name = "lblIpOrDns";
            this.lblIpOrDns.Size = new System.Drawing.Size(52, 13);
            this.lblIpOrDns.TabIndex = 15;
            this.lblIpOrDns.Text = "Ip Or Dns";
            // 
            // txtDriverName
            // 
            this.txtDriverName.Location = new System.Drawing.Point(11, 84);
            this.txtDriverName.Name = "txtDriverName";
            this.txtDriverName.Size = new System.Drawing.Size(236, 20);
            this.txtDriverName.TabIndex = 21;
            this.txtDriverName.TextChanged += new System.EventHandler(this.txtDriverName_TextChanged);
            // 
            // txtPrinterName
            // 
            this.txtPrinterName.Enabled = false;
            this.txtPrinterName.Location = new System.Drawing.Point(11, 35);
            this.txtPrinterName.Name = "txtPrinterName";
            this.txtPrinterName.Size = new System.Drawing.Size(236, 20);
            this.txtPrinterName.TabIndex = 20;
            // 
            // btnDataServer
            // 
            this.btnDataServer.Location = new System.Drawing.Point(364, 70);
            this.btnDataServer.Name = "btnDataServer";
            this.btnDataServer.Size = new System.Drawing.Size(159, 23);
            this.btnDataServer.TabIndex = 19;
            this.btnDataServer.Text = "Data Server";
            this.btnDataServer.UseVisualStyleBackColor = true;
            this.btnDataServer.Click += new System.EventHandler(this.btnDataServer_Click);
            // 
            // lblServerERPCurrent
            // 
            this.lblServerERPCurrent.AutoSize = true;
            this.lblServerERPCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerERPCurrent.Location = new System.Drawing.Point(18, 75);
            this.lblServerERPCurrent.Name = "lblServerERPCurrent";
            this.lblServerERPCurrent.Size = new System.Drawing.Size(110, 13);
            this.lblServerERPCurrent.TabIndex = 16;
            this.lblServerERPCurrent.Text = "ServerERPCurrent";
            // 
            // lblTitleStep3
            // 
            this.lblTitleStep3.AutoSize = true;
            this.lblTitleStep3.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleStep3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleStep3.Location = new System.Drawing.Point(18, 9);
            this.lblTitleStep3.Name = "lblTitleStep3";
            this.lblTitleStep3.Size = new System.Drawing.Size(62, 13);
            this.lblTitleStep3.TabIndex = 10;
            this.lblTitleStep3.Text = "Step Title";
            // 
            // lblDescriptionStep3
            // 
            this.lblDescriptionStep3.AutoSize = true;
            this.lblDescriptionStep3.BackColor = System.Drawing.Color.Transparent;
            this.lblDescriptionStep3.Location = new System.Drawing.Point(18, 34);
            this.lblDescriptionStep3.Name = "lblDescriptionStep3";
            this.lblDescriptionStep3.Size = new System.Drawing.Size(85, 13);
            this.lblDescriptionStep3.TabIndex = 9;
            this.lblDescriptionStep3.Text = "Step Description";
            // 
            // finishStep1
            // 
            this.finishStep1.BindingImage = ((System.Drawing.Image)(resources.GetObject("finishStep1.BindingImage")));
            this.finishStep1.Controls.Add(this.lblTitleStepFinish);
            this.finishStep1.Controls.Add(this.lblDescriptionStepFinish);
            this.finishStep1.Controls.Add(this.nddWizardControl1);
            this.finishStep1.Name = "finishStep1";
            // 
            // lblTitleStepFinish
            // 
            this.lblTitleStepFinish.AutoSize = true;
            this.lblTitleStepFinish.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleStepFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleStepFinish.Location = new System.Drawing.Point(18, 9);
            this.lblTitleStepFinish.Name = "lblTitleStepFinish";
            this.lblTitleStepFinish.Size = new System.Drawing.Size(62, 13);
            this.lblTitleStepFinish.TabIndex = 12;
            this.lblTitleStepFinish.Text = "Step Title";
            // 
            // lblDescriptionStepFinish
            // 
            this.lblDescriptionStepFinish.AutoSize = true;
            this.lblDescriptionStepFinish.BackColor = System.Drawing.Color.Transparent;
            this.lblDescriptionStepFinish.Location = new System.Drawing.Point(18, 34);
            this.lblDescriptionStepFinish.Name = "lblDescriptionStepFinish";
            this.lblDescriptionStepFinish.Size = new System.Drawing.Size(85, 13);
            this.lblDescriptionStepFinish.TabIndex = 11;
            this.lblDescriptionStepFinish.Text = "Step Description";
            // 
            // nddWizardControl1
            // 
            this.nddWizardControl1.ActionColumnSize = 225;
            this.nddWizardControl1.ActionDisplayText = "Action";
            this.nddWizardControl1.CanceledDisplayText = "Canceled";
            this.nddWizardControl1.DetailsDisplayText = "Details:";
            this.nddWizardControl1.ErrorDisplayText = "Error";
            this.nddWizardControl1.GeneralStatus = default(JalvaTec.Core.Components.UI.ActionControl.ActionControl.GeneralStatusEnum);
            this.nddWizardControl1.GridAutoScroll = true;
            this.nddWizardControl1.Location = new System.Drawing.Point(2, 57);
            this.nddWizardControl1.MessageColumnSize = 205;
            this.nddWizardControl1.MessageDisplayText = "Message";
            this.nddWizardControl1.Name = "nddWizardControl1";
            this.nddWizardControl1.ProcessingDisplayText = "Processing";
            this.nddWizardControl1.SaveLogDisplayText = "Save Log";
            this.nddWizardControl1.ShowSaveLogButton = false;
            this.nddWizardControl1.Size = new System.Drawing.Size(527, 304);
            this.nddWizardControl1.StatusColumnSize = 70;
            this.nddWizardControl1.StatusDisplayText = "Status";
            this.nddWizardControl1.SuccessDisplayText = "Success";
            this.nddWizardControl1.TabIndex = 0;
            this.nddWizardControl1.WarningDisplayText = "Warning";
            // 
            // BaseWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 402);
            this.Controls.Add(this.wizardControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BaseWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ERP Importer";
            this.Load += new System.EventHandler(this.BaseWizardForm_Load);
            this.startStep1.ResumeLayout(false);
            this.intermediateStep1.ResumeLayout(false);
            this.intermediateStep1.PerformLayout();
            this.pnlFileIntegrate.ResumeLayout(false);
            this.grpERPType.ResumeLayout(false);
            this.grpERPType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picERPType)).EndInit();
            this.grpFileIntegrate.ResumeLayout(false);
            this.grpFileIntegrate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSelectFile)).EndInit();
            this.intermediateStep2.ResumeLayout(false);
            this.intermediateStep2.PerformLayout();
            this.pnlServerERP.ResumeLayout(false);
            this.grpServerERP.ResumeLayout(false);
            this.grpServerERP.PerformLayout();
            this.intermediateStep3.ResumeLayout(false);
            this.intermediateStep3.PerformLayout();
            this.grpPrintersFile.ResumeLayout(false);
            this.grpPrintersDatas.ResumeLayout(false);
            this.grpPrintersDatas.PerformLayout();
            this.finishStep1.ResumeLayout(false);
            this.finishStep1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private JalvaTec.Core.Components.UI.WizardControl.StartStep startStep1;
        private JalvaTec.Core.Components.UI.WizardControl.IntermediateStep intermediateStep1;
        private JalvaTec.Core.Components.UI.WizardControl.FinishStep finishStep1;
        private System.Windows.Forms.Label lblClickNext;
        private System.Windows.Forms.Button btnFindFile;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Label lblSelectFileJobs;
        private System.Windows.Forms.Label lblDescriptionStep1;
        private System.Windows.Forms.Label lblTitleStep1;
        private System.Windows.Forms.GroupBox grpFileIntegrate;
        private JalvaTec.Core.Components.UI.WizardControl.IntermediateStep intermediateStep2;
        private System.Windows.Forms.Label lblTitleStep2;
        private System.Windows.Forms.Label lblDescriptionStep2;
        private System.Windows.Forms.Label lblERPServerMask;
        private System.Windows.Forms.Label lblERPServerIP;
        private System.Windows.Forms.Label lblERPServerName;
        private System.Windows.Forms.Label lblPleaseDataServerErp;
        private System.Windows.Forms.TextBox txtERPServerMask;
        private System.Windows.Forms.TextBox txtERPServerIP;
        private System.Windows.Forms.TextBox txtERPServerName;
        private System.Windows.Forms.Label lblTitleStep3;
        private System.Windows.Forms.Label lblDescriptionStep3;
        private System.Windows.Forms.GroupBox grpServerERP;
        private System.Windows.Forms.OpenFileDialog ofdFindFile;
        private System.Windows.Forms.GroupBox grpPrintersDatas;
        private System.Windows.Forms.Label lblPrinterName;
        private System.Windows.Forms.Label lblDriverName;
        private System.Windows.Forms.Label lblTypePrinter;
        private System.Windows.Forms.Label lblNHAdminAddress;
        private System.Windows.Forms.Label lblIpOrDns;
        private System.Windows.Forms.TextBox txtPrinterName;
        private System.Windows.Forms.Button btnDataServer;
        private System.Windows.Forms.Label lblServerERPCurrent;
        private System.Windows.Forms.Button btnUpdatePrinter;
        private System.Windows.Forms.GroupBox grpPrintersFile;
        public System.Windows.Forms.Label lblStatus;
        public JalvaTec.Core.Components.UI.WizardControl.WizardControl wizardControl1;
        public JalvaTec.Core.Components.UI.WizardControl.IntermediateStep intermediateStep3;
        public System.Windows.Forms.Label lblServer;
        public System.Windows.Forms.TextBox txtIp;
        public System.Windows.Forms.RadioButton rbNetwork;
        public System.Windows.Forms.RadioButton rbLocal;
        public System.Windows.Forms.ListBox lstPrinters;
        public System.Windows.Forms.TextBox txtDriverName;
        public JalvaTec.Core.Components.UI.ActionControl.ActionControl nddWizardControl1;
        private System.Windows.Forms.Panel pnlFileIntegrate;
        private System.Windows.Forms.PictureBox picSelectFile;
        private System.Windows.Forms.Panel pnlServerERP;
        private System.Windows.Forms.Label lblTitleStepFinish;
        private System.Windows.Forms.Label lblDescriptionStepFinish;
        private System.Windows.Forms.RadioButton rbtIsSAP;
        private System.Windows.Forms.RadioButton rbtIsCypress;
        private System.Windows.Forms.GroupBox grpERPType;
        private System.Windows.Forms.PictureBox picERPType;
    }
}
