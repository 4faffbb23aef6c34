namespace JalvaTec.tormeTro.Host.Administration.ContractManager
{
    partial class FrmMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.tbcMain = new System.Windows.Forms.TabControl();
            this.tbpServers = new System.Windows.Forms.TabPage();
            this.btnImportFromNBilling = new System.Windows.Forms.Button();
            this.grpServers = new System.Windows.Forms.GroupBox();
            this.chkSendDataFromDefaultServer = new System.Windows.Forms.CheckBox();
            this.dgvServers = new System.Windows.Forms.DataGridView();
            this.btnRemoveServer = new System.Windows.Forms.Button();
            this.grpNewServer = new System.Windows.Forms.GroupBox();
            this.ckbUseHttps = new System.Windows.Forms.CheckBox();
            this.lblNewServerAddressSample = new System.Windows.Forms.Label();
            this.btnClearServer = new System.Windows.Forms.Button();
            this.btnInsertServer = new System.Windows.Forms.Button();
            this.lblNewServerAddress = new System.Windows.Forms.Label();
            this.lblNewEnterpriseKey = new System.Windows.Forms.Label();
            this.txtNewServerAddress = new System.Windows.Forms.TextBox();
            this.txtNewEnterpriseKey = new System.Windows.Forms.TextBox();
            this.lblNewEnterpriseName = new System.Windows.Forms.Label();
            this.txtNewEnterpriseName = new System.Windows.Forms.TextBox();
            this.ckbEnableContracTools = new System.Windows.Forms.CheckBox();
            this.tbpPrinters = new System.Windows.Forms.TabPage();
            this.grpPrintersConfiguration = new System.Windows.Forms.GroupBox();
            this.btnRemovePrinter = new System.Windows.Forms.Button();
            this.btnAddPrinter = new System.Windows.Forms.Button();
            this.chkSelectAllPrinters = new System.Windows.Forms.CheckBox();
            this.btnRemoveNetworkPrintersFilter = new System.Windows.Forms.Button();
            this.btnRemoveRelation = new System.Windows.Forms.Button();
            this.btnInsertRelation = new System.Windows.Forms.Button();
            this.dgvNetworkPrinters = new System.Windows.Forms.DataGridView();
            this.txtFilterNetworkPrinters = new System.Windows.Forms.TextBox();
            this.lblServers = new System.Windows.Forms.Label();
            this.lblNetworkPrinters = new System.Windows.Forms.Label();
            this.cboServers = new System.Windows.Forms.ComboBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnImportPrinters = new System.Windows.Forms.Button();
            this.tbcMain.SuspendLayout();
            this.tbpServers.SuspendLayout();
            this.grpServers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvServers)).BeginInit();
            this.grpNewServer.SuspendLayout();
            this.tbpPrinters.SuspendLayout();
            this.grpPrintersConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetworkPrinters)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.tbpServers);
            this.tbcMain.Controls.Add(this.tbpPrinters);
            this.tbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcMain.Location = new System.Drawing.Point(0, 0);
            this.tbcMain.Margin = new System.Windows.Forms.Padding(0);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.SelectedIndex = 0;
            this.tbcMain.Size = new System.Drawing.Size(837, 665);
            this.tbcMain.TabIndex = 0;
            this.tbcMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tbcMain_Selecting);
            // 
            // tbpServers
            // 
            this.tbpServers.Controls.Add(this.btnImportFromNBilling);
            this.tbpServers.Controls.Add(this.grpServers);
            this.tbpServers.Controls.Add(this.grpNewServer);
            this.tbpServers.Controls.Add(this.ckbEnableContracTools);
            this.tbpServers.Location = new System.Drawing.Point(4, 22);
            this.tbpServers.Name = "tbpServers";
            this.tbpServers.Padding = new System.Windows.Forms.Padding(3);
            this.tbpServers.Size = new System.Drawing.Size(829, 639);
            this.tbpServers.TabIndex = 0;
            this.tbpServers.Text = "Servidores";
            this.tbpServers.UseVisualStyleBackColor = true;
            // 
            // btnImportFromNBilling
            // 
            this.btnImportFromNBilling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportFromNBilling.AutoSize = true;
            this.btnImportFromNBilling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportFromNBilling.Location = new System.Drawing.Point(633, 7);
            this.btnImportFromNBilling.Name = "btnImportFromNBilling";
            this.btnImportFromNBilling.Size = new System.Drawing.Size(193, 25);
            this.btnImportFromNBilling.TabIndex = 13;
            this.btnImportFromNBilling.Text = "Importar dados da versão n-Billing";
            this.btnImportFromNBilling.UseVisualStyleBackColor = true;
            this.btnImportFromNBilling.Click += new System.EventHandler(this.btnImportFromNBilling_Click);
            // 
            // grpServers
            // 
            this.grpServers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpServers.Controls.Add(this.chkSendDataFromDefaultServer);
            this.grpServers.Controls.Add(this.dgvServers);
            this.grpServers.Controls.Add(this.btnRemoveServer);
            this.grpServers.Location = new System.Drawing.Point(3, 167);
            this.grpServers.Name = "grpServers";
            this.grpServers.Size = new System.Drawing.Size(823, 434);
            this.grpServers.TabIndex = 1;
            this.grpServers.TabStop = false;
            this.grpServers.Text = "Lista de servidores cadastrados no sistema.";
            // 
            // chkSendDataFromDefaultServer
            // 
            this.chkSendDataFromDefaultServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSendDataFromDefaultServer.AutoSize = true;
            this.chkSendDataFromDefaultServer.Location = new System.Drawing.Point(3, 403);
            this.chkSendDataFromDefaultServer.Name = "chkSendDataFromDefaultServer";
            this.chkSendDataFromDefaultServer.Size = new System.Drawing.Size(328, 17);
            this.chkSendDataFromDefaultServer.TabIndex = 0;
            this.chkSendDataFromDefaultServer.Text = "Enviar cópia dos dados de monitoração para a empresa padrão.";
            this.chkSendDataFromDefaultServer.UseVisualStyleBackColor = true;
            this.chkSendDataFromDefaultServer.CheckedChanged += new System.EventHandler(this.chkSendDataToDefaultEnterprise_CheckedChanged);
            // 
            // dgvServers
            // 
            this.dgvServers.AllowUserToAddRows = false;
            this.dgvServers.AllowUserToDeleteRows = false;
            this.dgvServers.AllowUserToResizeRows = false;
            this.dgvServers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvServers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvServers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvServers.Location = new System.Drawing.Point(3, 16);
            this.dgvServers.MultiSelect = false;
            this.dgvServers.Name = "dgvServers";
            this.dgvServers.ReadOnly = true;
            this.dgvServers.RowHeadersVisible = false;
            this.dgvServers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvServers.Size = new System.Drawing.Size(817, 371);
            this.dgvServers.TabIndex = 2;
            // 
            // btnRemoveServer
            // 
            this.btnRemoveServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveServer.Location = new System.Drawing.Point(742, 399);
            this.btnRemoveServer.Name = "btnRemoveServer";
            this.btnRemoveServer.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveServer.TabIndex = 1;
            this.btnRemoveServer.Text = "Remover";
            this.btnRemoveServer.UseVisualStyleBackColor = true;
            this.btnRemoveServer.Click += new System.EventHandler(this.btnRemoveServer_Click);
            // 
            // grpNewServer
            // 
            this.grpNewServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNewServer.Controls.Add(this.ckbUseHttps);
            this.grpNewServer.Controls.Add(this.lblNewServerAddressSample);
            this.grpNewServer.Controls.Add(this.btnClearServer);
            this.grpNewServer.Controls.Add(this.btnInsertServer);
            this.grpNewServer.Controls.Add(this.lblNewServerAddress);
            this.grpNewServer.Controls.Add(this.lblNewEnterpriseKey);
            this.grpNewServer.Controls.Add(this.txtNewServerAddress);
            this.grpNewServer.Controls.Add(this.txtNewEnterpriseKey);
            this.grpNewServer.Controls.Add(this.lblNewEnterpriseName);
            this.grpNewServer.Controls.Add(this.txtNewEnterpriseName);
            this.grpNewServer.Location = new System.Drawing.Point(3, 36);
            this.grpNewServer.Name = "grpNewServer";
            this.grpNewServer.Size = new System.Drawing.Size(823, 156);
            this.grpNewServer.TabIndex = 0;
            this.grpNewServer.TabStop = false;
            this.grpNewServer.Text = "Inserir um novo servidor para o envio de dados pelo tormeTro Host.";
            // 
            // ckbUseHttps
            // 
            this.ckbUseHttps.AutoSize = true;
            this.ckbUseHttps.Location = new System.Drawing.Point(724, 44);
            this.ckbUseHttps.Name = "ckbUseHttps";
            this.ckbUseHttps.Size = new System.Drawing.Size(76, 17);
            this.ckbUseHttps.TabIndex = 12;
            this.ckbUseHttps.Text = "Usar Https";
            this.ckbUseHttps.UseVisualStyleBackColor = true;
            // 
            // lblNewServerAddressSample
            // 
            this.lblNewServerAddressSample.AutoSize = true;
            this.lblNewServerAddressSample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewServerAddressSample.Location = new System.Drawing.Point(520, 44);
            this.lblNewServerAddressSample.Name = "lblNewServerAddressSample";
            this.lblNewServerAddressSample.Size = new System.Drawing.Size(197, 13);
            this.lblNewServerAddressSample.TabIndex = 5;
            this.lblNewServerAddressSample.Text = "Ex.: http://localhost ou https://localhost";
            // 
            // btnClearServer
            // 
            this.btnClearServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearServer.Location = new System.Drawing.Point(601, 91);
            this.btnClearServer.Name = "btnClearServer";
            this.btnClearServer.Size = new System.Drawing.Size(75, 23);
            this.btnClearServer.TabIndex = 11;
            this.btnClearServer.Text = "Limpar";
            this.btnClearServer.UseVisualStyleBackColor = true;
            this.btnClearServer.Click += new System.EventHandler(this.btnClearServer_Click);
            // 
            // btnInsertServer
            // 
            this.btnInsertServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertServer.Location = new System.Drawing.Point(520, 91);
            this.btnInsertServer.Name = "btnInsertServer";
            this.btnInsertServer.Size = new System.Drawing.Size(75, 23);
            this.btnInsertServer.TabIndex = 10;
            this.btnInsertServer.Text = "Inserir";
            this.btnInsertServer.UseVisualStyleBackColor = true;
            this.btnInsertServer.Click += new System.EventHandler(this.btnInsertServer_Click);
            // 
            // lblNewServerAddress
            // 
            this.lblNewServerAddress.AutoSize = true;
            this.lblNewServerAddress.Location = new System.Drawing.Point(6, 44);
            this.lblNewServerAddress.Name = "lblNewServerAddress";
            this.lblNewServerAddress.Size = new System.Drawing.Size(111, 13);
            this.lblNewServerAddress.TabIndex = 3;
            this.lblNewServerAddress.Text = "Endereço do servidor:";
            // 
            // lblNewEnterpriseKey
            // 
            this.lblNewEnterpriseKey.AutoSize = true;
            this.lblNewEnterpriseKey.Location = new System.Drawing.Point(6, 96);
            this.lblNewEnterpriseKey.Name = "lblNewEnterpriseKey";
            this.lblNewEnterpriseKey.Size = new System.Drawing.Size(119, 13);
            this.lblNewEnterpriseKey.TabIndex = 8;
            this.lblNewEnterpriseKey.Text = "Chave de identificação:";
            // 
            // txtNewServerAddress
            // 
            this.txtNewServerAddress.Location = new System.Drawing.Point(139, 41);
            this.txtNewServerAddress.Name = "txtNewServerAddress";
            this.txtNewServerAddress.Size = new System.Drawing.Size(375, 20);
            this.txtNewServerAddress.TabIndex = 4;
            // 
            // txtNewEnterpriseKey
            // 
            this.txtNewEnterpriseKey.Location = new System.Drawing.Point(139, 93);
            this.txtNewEnterpriseKey.Name = "txtNewEnterpriseKey";
            this.txtNewEnterpriseKey.Size = new System.Drawing.Size(375, 20);
            this.txtNewEnterpriseKey.TabIndex = 9;
            // 
            // lblNewEnterpriseName
            // 
            this.lblNewEnterpriseName.AutoSize = true;
            this.lblNewEnterpriseName.Location = new System.Drawing.Point(6, 70);
            this.lblNewEnterpriseName.Name = "lblNewEnterpriseName";
            this.lblNewEnterpriseName.Size = new System.Drawing.Size(96, 13);
            this.lblNewEnterpriseName.TabIndex = 6;
            this.lblNewEnterpriseName.Text = "Nome da empresa:";
            // 
            // txtNewEnterpriseName
            // 
            this.txtNewEnterpriseName.Location = new System.Drawing.Point(139, 67);
            this.txtNewEnterpriseName.Name = "txtNewEnterpriseName";
            this.txtNewEnterpriseName.Size = new System.Drawing.Size(375, 20);
            this.txtNewEnterpriseName.TabIndex = 7;
            // 
            // ckbEnableContracTools
            // 
            this.ckbEnableContracTools.Location = new System.Drawing.Point(3, 3);
            this.ckbEnableContracTools.Name = "ckbEnableContracTools";
            this.ckbEnableContracTools.Size = new System.Drawing.Size(458, 17);
            this.ckbEnableContracTools.TabIndex = 12;
            this.ckbEnableContracTools.Text = "Ativar Ferramenta e Funcionalidades";
            this.ckbEnableContracTools.UseVisualStyleBackColor = true;
            this.ckbEnableContracTools.CheckedChanged += new System.EventHandler(this.ckbEnableContracTools_CheckedChanged);
            // 
            // tbpPrinters
            // 
            this.tbpPrinters.Controls.Add(this.grpPrintersConfiguration);
            this.tbpPrinters.Location = new System.Drawing.Point(4, 22);
            this.tbpPrinters.Name = "tbpPrinters";
            this.tbpPrinters.Padding = new System.Windows.Forms.Padding(3);
            this.tbpPrinters.Size = new System.Drawing.Size(829, 639);
            this.tbpPrinters.TabIndex = 1;
            this.tbpPrinters.Text = "Impressoras";
            this.tbpPrinters.UseVisualStyleBackColor = true;
            // 
            // grpPrintersConfiguration
            // 
            this.grpPrintersConfiguration.Controls.Add(this.btnImportPrinters);
            this.grpPrintersConfiguration.Controls.Add(this.btnRemovePrinter);
            this.grpPrintersConfiguration.Controls.Add(this.btnAddPrinter);
            this.grpPrintersConfiguration.Controls.Add(this.chkSelectAllPrinters);
            this.grpPrintersConfiguration.Controls.Add(this.btnRemoveNetworkPrintersFilter);
            this.grpPrintersConfiguration.Controls.Add(this.btnRemoveRelation);
            this.grpPrintersConfiguration.Controls.Add(this.btnInsertRelation);
            this.grpPrintersConfiguration.Controls.Add(this.dgvNetworkPrinters);
            this.grpPrintersConfiguration.Controls.Add(this.txtFilterNetworkPrinters);
            this.grpPrintersConfiguration.Controls.Add(this.lblServers);
            this.grpPrintersConfiguration.Controls.Add(this.lblNetworkPrinters);
            this.grpPrintersConfiguration.Controls.Add(this.cboServers);
            this.grpPrintersConfiguration.Location = new System.Drawing.Point(3, 3);
            this.grpPrintersConfiguration.Name = "grpPrintersConfiguration";
            this.grpPrintersConfiguration.Size = new System.Drawing.Size(823, 615);
            this.grpPrintersConfiguration.TabIndex = 0;
            this.grpPrintersConfiguration.TabStop = false;
            this.grpPrintersConfiguration.Text = "Configuração de impressoras";
            // 
            // btnRemovePrinter
            // 
            this.btnRemovePrinter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemovePrinter.Location = new System.Drawing.Point(175, 18);
            this.btnRemovePrinter.Name = "btnRemovePrinter";
            this.btnRemovePrinter.Size = new System.Drawing.Size(160, 23);
            this.btnRemovePrinter.TabIndex = 10;
            this.btnRemovePrinter.Text = "Remover impressora";
            this.btnRemovePrinter.UseVisualStyleBackColor = true;
            this.btnRemovePrinter.Click += new System.EventHandler(this.btnRemovePrinter_Click);
            // 
            // btnAddPrinter
            // 
            this.btnAddPrinter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddPrinter.Location = new System.Drawing.Point(9, 18);
            this.btnAddPrinter.Name = "btnAddPrinter";
            this.btnAddPrinter.Size = new System.Drawing.Size(160, 23);
            this.btnAddPrinter.TabIndex = 9;
            this.btnAddPrinter.Text = "Adicionar impressora";
            this.btnAddPrinter.UseVisualStyleBackColor = true;
            this.btnAddPrinter.Click += new System.EventHandler(this.btnAddPrinter_Click);
            // 
            // chkSelectAllPrinters
            // 
            this.chkSelectAllPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllPrinters.AutoSize = true;
            this.chkSelectAllPrinters.Location = new System.Drawing.Point(9, 565);
            this.chkSelectAllPrinters.Name = "chkSelectAllPrinters";
            this.chkSelectAllPrinters.Size = new System.Drawing.Size(177, 17);
            this.chkSelectAllPrinters.TabIndex = 4;
            this.chkSelectAllPrinters.Text = "Selecionar todas as impressoras";
            this.chkSelectAllPrinters.UseVisualStyleBackColor = true;
            this.chkSelectAllPrinters.CheckedChanged += new System.EventHandler(this.chkSelectAllPrinters_CheckedChanged);
            // 
            // btnRemoveNetworkPrintersFilter
            // 
            this.btnRemoveNetworkPrintersFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveNetworkPrintersFilter.FlatAppearance.BorderSize = 0;
            this.btnRemoveNetworkPrintersFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveNetworkPrintersFilter.Image = global::JalvaTec.tormeTro.Host.Administration.ContractManager.Properties.Resources.TextBoxClear;
            this.btnRemoveNetworkPrintersFilter.Location = new System.Drawing.Point(793, 46);
            this.btnRemoveNetworkPrintersFilter.Name = "btnRemoveNetworkPrintersFilter";
            this.btnRemoveNetworkPrintersFilter.Size = new System.Drawing.Size(29, 17);
            this.btnRemoveNetworkPrintersFilter.TabIndex = 2;
            this.btnRemoveNetworkPrintersFilter.UseVisualStyleBackColor = true;
            this.btnRemoveNetworkPrintersFilter.Visible = false;
            this.btnRemoveNetworkPrintersFilter.Click += new System.EventHandler(this.btnRemoveNetworkPrintersFilter_Click);
            // 
            // btnRemoveRelation
            // 
            this.btnRemoveRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveRelation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveRelation.Location = new System.Drawing.Point(569, 587);
            this.btnRemoveRelation.Name = "btnRemoveRelation";
            this.btnRemoveRelation.Size = new System.Drawing.Size(245, 23);
            this.btnRemoveRelation.TabIndex = 8;
            this.btnRemoveRelation.Text = "Remover atribuição da impressora";
            this.btnRemoveRelation.UseVisualStyleBackColor = true;
            this.btnRemoveRelation.Click += new System.EventHandler(this.btnRemoveRelation_Click);
            // 
            // btnInsertRelation
            // 
            this.btnInsertRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInsertRelation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertRelation.Location = new System.Drawing.Point(318, 587);
            this.btnInsertRelation.Name = "btnInsertRelation";
            this.btnInsertRelation.Size = new System.Drawing.Size(245, 23);
            this.btnInsertRelation.TabIndex = 7;
            this.btnInsertRelation.Text = "Atribuir impressoras ao servidor";
            this.btnInsertRelation.UseVisualStyleBackColor = true;
            this.btnInsertRelation.Click += new System.EventHandler(this.btnInsertRelation_Click);
            // 
            // dgvNetworkPrinters
            // 
            this.dgvNetworkPrinters.AllowUserToAddRows = false;
            this.dgvNetworkPrinters.AllowUserToDeleteRows = false;
            this.dgvNetworkPrinters.AllowUserToResizeRows = false;
            this.dgvNetworkPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvNetworkPrinters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNetworkPrinters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNetworkPrinters.Location = new System.Drawing.Point(9, 94);
            this.dgvNetworkPrinters.Name = "dgvNetworkPrinters";
            this.dgvNetworkPrinters.ReadOnly = true;
            this.dgvNetworkPrinters.RowHeadersVisible = false;
            this.dgvNetworkPrinters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNetworkPrinters.Size = new System.Drawing.Size(808, 466);
            this.dgvNetworkPrinters.TabIndex = 3;
            this.dgvNetworkPrinters.SelectionChanged += new System.EventHandler(this.dgvNetworkPrinters_SelectionChanged);
            // 
            // txtFilterNetworkPrinters
            // 
            this.txtFilterNetworkPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterNetworkPrinters.Location = new System.Drawing.Point(9, 64);
            this.txtFilterNetworkPrinters.Name = "txtFilterNetworkPrinters";
            this.txtFilterNetworkPrinters.Size = new System.Drawing.Size(808, 20);
            this.txtFilterNetworkPrinters.TabIndex = 1;
            this.txtFilterNetworkPrinters.TextChanged += new System.EventHandler(this.txtFilterNetworkPrinters_TextChanged);
            this.txtFilterNetworkPrinters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilterNetworkPrinters_KeyDown);
            // 
            // lblServers
            // 
            this.lblServers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblServers.AutoSize = true;
            this.lblServers.Location = new System.Drawing.Point(6, 591);
            this.lblServers.Name = "lblServers";
            this.lblServers.Size = new System.Drawing.Size(60, 13);
            this.lblServers.TabIndex = 5;
            this.lblServers.Text = "Servidores:";
            // 
            // lblNetworkPrinters
            // 
            this.lblNetworkPrinters.AutoSize = true;
            this.lblNetworkPrinters.Location = new System.Drawing.Point(6, 48);
            this.lblNetworkPrinters.Name = "lblNetworkPrinters";
            this.lblNetworkPrinters.Size = new System.Drawing.Size(112, 13);
            this.lblNetworkPrinters.TabIndex = 0;
            this.lblNetworkPrinters.Text = "Todas as impressoras:";
            // 
            // cboServers
            // 
            this.cboServers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cboServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboServers.FormattingEnabled = true;
            this.cboServers.Location = new System.Drawing.Point(67, 588);
            this.cboServers.Name = "cboServers";
            this.cboServers.Size = new System.Drawing.Size(245, 21);
            this.cboServers.TabIndex = 6;
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 643);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(837, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // btnImportPrinters
            // 
            this.btnImportPrinters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportPrinters.Location = new System.Drawing.Point(657, 18);
            this.btnImportPrinters.Name = "btnImportPrinters";
            this.btnImportPrinters.Size = new System.Drawing.Size(160, 23);
            this.btnImportPrinters.TabIndex = 11;
            this.btnImportPrinters.Text = "Importar impressoras";
            this.btnImportPrinters.UseVisualStyleBackColor = true;
            this.btnImportPrinters.Click += new System.EventHandler(this.btnImportPrinters_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(837, 665);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tbcMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(850, 678);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contracts Manager";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.EnabledChanged += new System.EventHandler(this.FrmMain_EnabledChanged);
            this.tbcMain.ResumeLayout(false);
            this.tbpServers.ResumeLayout(false);
            this.tbpServers.PerformLayout();
            this.grpServers.ResumeLayout(false);
            this.grpServers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvServers)).EndInit();
            this.grpNewServer.ResumeLayout(false);
            this.grpNewServer.PerformLayout();
            this.tbpPrinters.ResumeLayout(false);
            this.grpPrintersConfiguration.ResumeLayout(false);
            this.grpPrintersConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNetworkPrinters)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tbcMain;
        private System.Windows.Forms.TabPage tbpServers;
        private System.Windows.Forms.Label lblNewServerAddress;
        private System.Windows.Forms.TextBox txtNewServerAddress;
        private System.Windows.Forms.TabPage tbpPrinters;
        private System.Windows.Forms.Label lblNewEnterpriseKey;
        private System.Windows.Forms.TextBox txtNewEnterpriseKey;
        private System.Windows.Forms.Label lblNewEnterpriseName;
        private System.Windows.Forms.TextBox txtNewEnterpriseName;
        private System.Windows.Forms.GroupBox grpNewServer;
        private System.Windows.Forms.GroupBox grpServers;
        private System.Windows.Forms.Button btnClearServer;
        private System.Windows.Forms.Button btnInsertServer;
        private System.Windows.Forms.Button btnRemoveServer;
        private System.Windows.Forms.GroupBox grpPrintersConfiguration;
        private System.Windows.Forms.ComboBox cboServers;
        private System.Windows.Forms.Label lblNetworkPrinters;
        private System.Windows.Forms.Label lblServers;
        private System.Windows.Forms.TextBox txtFilterNetworkPrinters;
        private System.Windows.Forms.DataGridView dgvServers;
        private System.Windows.Forms.DataGridView dgvNetworkPrinters;
        private System.Windows.Forms.Label lblNewServerAddressSample;
        private System.Windows.Forms.Button btnInsertRelation;
        private System.Windows.Forms.Button btnRemoveRelation;
        private System.Windows.Forms.Button btnRemoveNetworkPrintersFilter;
        private System.Windows.Forms.CheckBox chkSendDataFromDefaultServer;
        private System.Windows.Forms.CheckBox chkSelectAllPrinters;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.CheckBox ckbEnableContracTools;
        private System.Windows.Forms.CheckBox ckbUseHttps;
        private System.Windows.Forms.Button btnImportFromNBilling;
        private System.Windows.Forms.Button btnRemovePrinter;
        private System.Windows.Forms.Button btnAddPrinter;
        private System.Windows.Forms.Button btnImportPrinters;
    }
}
