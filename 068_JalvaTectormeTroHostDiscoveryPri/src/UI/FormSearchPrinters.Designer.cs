namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI {
    partial class FormSearchPrinters {
        // Required designer variable.
        private System.ComponentModel.IContainer components;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchPrinters));
            this.pictureBoxMainIcon = new System.Windows.Forms.PictureBox();
            this.lblConfiguracoes = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnPesquisar = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblRealizarBusca = new System.Windows.Forms.Label();
            this.dtpAgendarBusca = new System.Windows.Forms.DateTimePicker();
            this.gbxPrintersFilter = new System.Windows.Forms.GroupBox();
            this.grid_Manufacturers = new System.Windows.Forms.DataGridView();
            this.Manufacturers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_RemoveManufacturer = new System.Windows.Forms.Button();
            this.btn_AddManufacturer = new System.Windows.Forms.Button();
            this.txt_ManufacturerName = new System.Windows.Forms.TextBox();
            this.lblManufacturersFilterDescription = new System.Windows.Forms.Label();
            this.chkManufacturersFilterEnabled = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lvAditionalTimes = new System.Windows.Forms.ListView();
            this.btnRemoveTime = new System.Windows.Forms.Button();
            this.btnAddTime = new System.Windows.Forms.Button();
            this.lblAdicionalHour = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblIPDescription = new System.Windows.Forms.Label();
            this.checkboxIPOption = new System.Windows.Forms.CheckBox();
            this.btnEditarIP = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkboxBroadCastOption = new System.Windows.Forms.CheckBox();
            this.lblSNMPDescription = new System.Windows.Forms.Label();
            this.btnEditarBroadcast = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblConsolidationDescription = new System.Windows.Forms.Label();
            this.checkboxConsolidationOption = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).BeginInit();
            this.gbxPrintersFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Manufacturers)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMainIcon
            // 
            this.pictureBoxMainIcon.Image = global::JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.Properties.Resources.Printer_Search11;
            this.pictureBoxMainIcon.Location = new System.Drawing.Point(13, 13);
            this.pictureBoxMainIcon.Name = "pictureBoxMainIcon";
            this.pictureBoxMainIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxMainIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxMainIcon.TabIndex = 0;
            this.pictureBoxMainIcon.TabStop = false;
            // 
            // lblConfiguracoes
            // 
            this.lblConfiguracoes.AutoSize = true;
            this.lblConfiguracoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblConfiguracoes.Location = new System.Drawing.Point(83, 13);
            this.lblConfiguracoes.Name = "lblConfiguracoes";
            this.lblConfiguracoes.Size = new System.Drawing.Size(86, 15);
            this.lblConfiguracoes.TabIndex = 1;
            this.lblConfiguracoes.Text = "Configurações";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(83, 38);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(396, 39);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Configure como será realizada a pesquisa na rede de acordo com seu ambiente.";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(417, 569);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnPesquisar
            // 
            this.btnPesquisar.Location = new System.Drawing.Point(280, 569);
            this.btnPesquisar.Name = "btnPesquisar";
            this.btnPesquisar.Size = new System.Drawing.Size(134, 23);
            this.btnPesquisar.TabIndex = 10;
            this.btnPesquisar.UseVisualStyleBackColor = true;
            this.btnPesquisar.Visible = false;
            this.btnPesquisar.Click += new System.EventHandler(this.btnPesquisar_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(175, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 10);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 550);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 10);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            // 
            // lblRealizarBusca
            // 
            this.lblRealizarBusca.AutoSize = true;
            this.lblRealizarBusca.Location = new System.Drawing.Point(16, 291);
            this.lblRealizarBusca.Name = "lblRealizarBusca";
            this.lblRealizarBusca.Size = new System.Drawing.Size(122, 13);
            this.lblRealizarBusca.TabIndex = 13;
            this.lblRealizarBusca.Text = "Realizar busca diária às:";
            // 
            // dtpAgendarBusca
            // 
            this.dtpAgendarBusca.CustomFormat = "HH:mm";
            this.dtpAgendarBusca.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAgendarBusca.Location = new System.Drawing.Point(19, 312);
            this.dtpAgendarBusca.Name = "dtpAgendarBusca";
            this.dtpAgendarBusca.ShowUpDown = true;
            this.dtpAgendarBusca.Size = new System.Drawing.Size(59, 20);
            this.dtpAgendarBusca.TabIndex = 14;
            this.dtpAgendarBusca.Value = new System.DateTime(2011, 9, 1, 14, 0, 0, 0);
            // 
            // gbxPrintersFilter
            // 
            this.gbxPrintersFilter.Controls.Add(this.grid_Manufacturers);
            this.gbxPrintersFilter.Controls.Add(this.btn_RemoveManufacturer);
            this.gbxPrintersFilter.Controls.Add(this.btn_AddManufacturer);
            this.gbxPrintersFilter.Controls.Add(this.txt_ManufacturerName);
            this.gbxPrintersFilter.Controls.Add(this.lblManufacturersFilterDescription);
            this.gbxPrintersFilter.Controls.Add(this.chkManufacturersFilterEnabled);
            this.gbxPrintersFilter.Location = new System.Drawing.Point(3, 13);
            this.gbxPrintersFilter.Name = "gbxPrintersFilter";
            this.gbxPrintersFilter.Size = new System.Drawing.Size(465, 302);
            this.gbxPrintersFilter.TabIndex = 17;
            this.gbxPrintersFilter.TabStop = false;
            this.gbxPrintersFilter.Text = "Filtro de impressoras";
            // 
            // grid_Manufacturers
            // 
            this.grid_Manufacturers.AllowUserToAddRows = false;
            this.grid_Manufacturers.AllowUserToDeleteRows = false;
            this.grid_Manufacturers.AllowUserToResizeColumns = false;
            this.grid_Manufacturers.AllowUserToResizeRows = false;
            this.grid_Manufacturers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grid_Manufacturers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid_Manufacturers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_Manufacturers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Manufacturers});
            this.grid_Manufacturers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grid_Manufacturers.Location = new System.Drawing.Point(12, 122);
            this.grid_Manufacturers.MultiSelect = false;
            this.grid_Manufacturers.Name = "grid_Manufacturers";
            this.grid_Manufacturers.RowHeadersVisible = false;
            this.grid_Manufacturers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Manufacturers.Size = new System.Drawing.Size(441, 137);
            this.grid_Manufacturers.TabIndex = 12;
            this.grid_Manufacturers.SelectionChanged += new System.EventHandler(this.grid_Manufacturers_SelectionChanged);
            // 
            // Manufacturers
            // 
            this.Manufacturers.HeaderText = "Manufacturers";
            this.Manufacturers.Name = "Manufacturers";
            // 
            // btn_RemoveManufacturer
            // 
            this.btn_RemoveManufacturer.Enabled = false;
            this.btn_RemoveManufacturer.Location = new System.Drawing.Point(352, 267);
            this.btn_RemoveManufacturer.Name = "btn_RemoveManufacturer";
            this.btn_RemoveManufacturer.Size = new System.Drawing.Size(101, 23);
            this.btn_RemoveManufacturer.TabIndex = 11;
            this.btn_RemoveManufacturer.Text = "Remover";
            this.btn_RemoveManufacturer.UseVisualStyleBackColor = true;
            this.btn_RemoveManufacturer.Click += new System.EventHandler(this.btn_RemoveManufacturer_Click);
            // 
            // btn_AddManufacturer
            // 
            this.btn_AddManufacturer.Location = new System.Drawing.Point(352, 91);
            this.btn_AddManufacturer.Name = "btn_AddManufacturer";
            this.btn_AddManufacturer.Size = new System.Drawing.Size(101, 23);
            this.btn_AddManufacturer.TabIndex = 10;
            this.btn_AddManufacturer.Text = "Adicionar";
            this.btn_AddManufacturer.UseVisualStyleBackColor = true;
            this.btn_AddManufacturer.Click += new System.EventHandler(this.btn_AddManufacturer_Click);
            // 
            // txt_ManufacturerName
            // 
            this.txt_ManufacturerName.Location = new System.Drawing.Point(12, 93);
            this.txt_ManufacturerName.Name = "txt_ManufacturerName";
            this.txt_ManufacturerName.Size = new System.Drawing.Size(334, 20);
            this.txt_ManufacturerName.TabIndex = 9;
            // 
            // lblManufacturersFilterDescription
            // 
            this.lblManufacturersFilterDescription.Enabled = false;
            this.lblManufacturersFilterDescription.Location = new System.Drawing.Point(13, 41);
            this.lblManufacturersFilterDescription.Name = "lblManufacturersFilterDescription";
            this.lblManufacturersFilterDescription.Size = new System.Drawing.Size(447, 36);
            this.lblManufacturersFilterDescription.TabIndex = 8;
            this.lblManufacturersFilterDescription.Text = "Quando habilitado, somente impressoras cujo o fabricante encontra-se na lista ser" +
                "ão considerados válidos para adição no sistema. ";
            // 
            // chkManufacturersFilterEnabled
            // 
            this.chkManufacturersFilterEnabled.AutoSize = true;
            this.chkManufacturersFilterEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.chkManufacturersFilterEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkManufacturersFilterEnabled.Location = new System.Drawing.Point(8, 19);
            this.chkManufacturersFilterEnabled.Name = "chkManufacturersFilterEnabled";
            this.chkManufacturersFilterEnabled.Size = new System.Drawing.Size(182, 19);
            this.chkManufacturersFilterEnabled.TabIndex = 4;
            this.chkManufacturersFilterEnabled.Text = "Habilitar filtro por fabricantes";
            this.chkManufacturersFilterEnabled.UseVisualStyleBackColor = true;
            this.chkManufacturersFilterEnabled.CheckedChanged += new System.EventHandler(this.chkManufacturersFilterEnabled_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(13, 83);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(479, 455);
            this.tabControl1.TabIndex = 18;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lvAditionalTimes);
            this.tabPage1.Controls.Add(this.btnRemoveTime);
            this.tabPage1.Controls.Add(this.btnAddTime);
            this.tabPage1.Controls.Add(this.lblAdicionalHour);
            this.tabPage1.Controls.Add(this.dtpAgendarBusca);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.lblRealizarBusca);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(471, 429);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Pesquisa de Rede";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // lvAditionalTimes
            // 
            this.lvAditionalTimes.FullRowSelect = true;
            this.lvAditionalTimes.Location = new System.Drawing.Point(186, 312);
            this.lvAditionalTimes.Name = "lvAditionalTimes";
            this.lvAditionalTimes.Size = new System.Drawing.Size(121, 97);
            this.lvAditionalTimes.TabIndex = 23;
            this.lvAditionalTimes.UseCompatibleStateImageBehavior = false;
            // 
            // btnRemoveTime
            // 
            this.btnRemoveTime.Location = new System.Drawing.Point(313, 386);
            this.btnRemoveTime.Name = "btnRemoveTime";
            this.btnRemoveTime.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveTime.TabIndex = 22;
            this.btnRemoveTime.Text = "remove";
            this.btnRemoveTime.UseVisualStyleBackColor = true;
            this.btnRemoveTime.Click += new System.EventHandler(this.btnRemoveTime_Click);
            // 
            // btnAddTime
            // 
            this.btnAddTime.Location = new System.Drawing.Point(313, 357);
            this.btnAddTime.Name = "btnAddTime";
            this.btnAddTime.Size = new System.Drawing.Size(75, 23);
            this.btnAddTime.TabIndex = 21;
            this.btnAddTime.Text = "add";
            this.btnAddTime.UseVisualStyleBackColor = true;
            this.btnAddTime.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblAdicionalHour
            // 
            this.lblAdicionalHour.AutoSize = true;
            this.lblAdicionalHour.Location = new System.Drawing.Point(183, 291);
            this.lblAdicionalHour.Name = "lblAdicionalHour";
            this.lblAdicionalHour.Size = new System.Drawing.Size(100, 13);
            this.lblAdicionalHour.TabIndex = 19;
            this.lblAdicionalHour.Text = "Horários Adicionais:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblIPDescription);
            this.groupBox4.Controls.Add(this.checkboxIPOption);
            this.groupBox4.Controls.Add(this.btnEditarIP);
            this.groupBox4.Location = new System.Drawing.Point(3, 157);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(464, 127);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Configuração Unicast";
            // 
            // lblIPDescription
            // 
            this.lblIPDescription.Location = new System.Drawing.Point(13, 41);
            this.lblIPDescription.Name = "lblIPDescription";
            this.lblIPDescription.Size = new System.Drawing.Size(447, 53);
            this.lblIPDescription.TabIndex = 8;
            this.lblIPDescription.Text = resources.GetString("lblIPDescription.Text");
            // 
            // checkboxIPOption
            // 
            this.checkboxIPOption.AutoSize = true;
            this.checkboxIPOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.checkboxIPOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkboxIPOption.Location = new System.Drawing.Point(8, 19);
            this.checkboxIPOption.Name = "checkboxIPOption";
            this.checkboxIPOption.Size = new System.Drawing.Size(115, 19);
            this.checkboxIPOption.TabIndex = 4;
            this.checkboxIPOption.Text = "Busca Individual";
            this.checkboxIPOption.UseVisualStyleBackColor = true;
            this.checkboxIPOption.CheckedChanged += new System.EventHandler(this.radioIPOption_CheckedChanged);
            // 
            // btnEditarIP
            // 
            this.btnEditarIP.Location = new System.Drawing.Point(383, 97);
            this.btnEditarIP.Name = "btnEditarIP";
            this.btnEditarIP.Size = new System.Drawing.Size(76, 23);
            this.btnEditarIP.TabIndex = 7;
            this.btnEditarIP.UseVisualStyleBackColor = true;
            this.btnEditarIP.Click += new System.EventHandler(this.btnEditarIP_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkboxBroadCastOption);
            this.groupBox3.Controls.Add(this.lblSNMPDescription);
            this.groupBox3.Controls.Add(this.btnEditarBroadcast);
            this.groupBox3.Location = new System.Drawing.Point(3, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(465, 138);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Configuração Broadcast";
            // 
            // checkboxBroadCastOption
            // 
            this.checkboxBroadCastOption.AutoSize = true;
            this.checkboxBroadCastOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.checkboxBroadCastOption.Location = new System.Drawing.Point(8, 19);
            this.checkboxBroadCastOption.Name = "checkboxBroadCastOption";
            this.checkboxBroadCastOption.Size = new System.Drawing.Size(143, 19);
            this.checkboxBroadCastOption.TabIndex = 3;
            this.checkboxBroadCastOption.Text = "Buscar por Broadcast";
            this.checkboxBroadCastOption.UseVisualStyleBackColor = true;
            this.checkboxBroadCastOption.CheckedChanged += new System.EventHandler(this.radioBroadCastOption_CheckedChanged);
            // 
            // lblSNMPDescription
            // 
            this.lblSNMPDescription.Location = new System.Drawing.Point(13, 41);
            this.lblSNMPDescription.Name = "lblSNMPDescription";
            this.lblSNMPDescription.Size = new System.Drawing.Size(444, 61);
            this.lblSNMPDescription.TabIndex = 5;
            this.lblSNMPDescription.Text = resources.GetString("lblSNMPDescription.Text");
            // 
            // btnEditarBroadcast
            // 
            this.btnEditarBroadcast.Location = new System.Drawing.Point(382, 105);
            this.btnEditarBroadcast.Name = "btnEditarBroadcast";
            this.btnEditarBroadcast.Size = new System.Drawing.Size(76, 23);
            this.btnEditarBroadcast.TabIndex = 6;
            this.btnEditarBroadcast.UseVisualStyleBackColor = true;
            this.btnEditarBroadcast.Click += new System.EventHandler(this.BtnEditarBroadCastClick);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(471, 429);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Outras Origens";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lblConsolidationDescription);
            this.groupBox5.Controls.Add(this.checkboxConsolidationOption);
            this.groupBox5.Location = new System.Drawing.Point(3, 13);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(465, 100);
            this.groupBox5.TabIndex = 20;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Contabilização";
            // 
            // lblConsolidationDescription
            // 
            this.lblConsolidationDescription.Enabled = false;
            this.lblConsolidationDescription.Location = new System.Drawing.Point(12, 40);
            this.lblConsolidationDescription.Name = "lblConsolidationDescription";
            this.lblConsolidationDescription.Size = new System.Drawing.Size(447, 49);
            this.lblConsolidationDescription.TabIndex = 8;
            this.lblConsolidationDescription.Text = "Ao ativar esta opção as impressoras de rede oriundas de arquivos de contabilizaçã" +
                "o serão cadastradas automaticamente no sistema quando os arquivos estiverem send" +
                "o preparados para o envio.";
            // 
            // checkboxConsolidationOption
            // 
            this.checkboxConsolidationOption.AutoSize = true;
            this.checkboxConsolidationOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.checkboxConsolidationOption.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkboxConsolidationOption.Location = new System.Drawing.Point(8, 19);
            this.checkboxConsolidationOption.Name = "checkboxConsolidationOption";
            this.checkboxConsolidationOption.Size = new System.Drawing.Size(368, 19);
            this.checkboxConsolidationOption.TabIndex = 4;
            this.checkboxConsolidationOption.Text = "Adicionar Impressoras Oriundas de Arquivos de Contabilização";
            this.checkboxConsolidationOption.UseVisualStyleBackColor = true;
            this.checkboxConsolidationOption.CheckedChanged += new System.EventHandler(this.checkboxConsolidationOption_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbxPrintersFilter);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(471, 429);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Filtro";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // FormSearchPrinters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 609);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnPesquisar);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblConfiguracoes);
            this.Controls.Add(this.pictureBoxMainIcon);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormSearchPrinters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Busca automática de impressoras";
            this.Load += new System.EventHandler(this.FormSearchPrinters_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMainIcon)).EndInit();
            this.gbxPrintersFilter.ResumeLayout(false);
            this.gbxPrintersFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Manufacturers)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox pictureBoxMainIcon;
        private System.Windows.Forms.Label lblConfiguracoes;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnPesquisar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblRealizarBusca;
        private System.Windows.Forms.DateTimePicker dtpAgendarBusca;
        private System.Windows.Forms.GroupBox gbxPrintersFilter;
        private System.Windows.Forms.Label lblManufacturersFilterDescription;
        private System.Windows.Forms.CheckBox chkManufacturersFilterEnabled;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblIPDescription;
        private System.Windows.Forms.CheckBox checkboxIPOption;
        private System.Windows.Forms.Button btnEditarIP;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkboxBroadCastOption;
        private System.Windows.Forms.Label lblSNMPDescription;
        private System.Windows.Forms.Button btnEditarBroadcast;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btn_RemoveManufacturer;
        private System.Windows.Forms.Button btn_AddManufacturer;
        private System.Windows.Forms.TextBox txt_ManufacturerName;
        private System.Windows.Forms.DataGridView grid_Manufacturers;
        private System.Windows.Forms.DataGridViewTextBoxColumn Manufacturers;
        private System.Windows.Forms.TabPage tabPage3;
        public System.Windows.Forms.Form TargetSearch { get; set; }
        public System.Collections.Generic.List<JalvaTec.tormeTro.Host.Business.PrinterDevice> PrinterDevices { get; set; }
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label lblConsolidationDescription;
        private System.Windows.Forms.CheckBox checkboxConsolidationOption;
        private System.Windows.Forms.Button btnRemoveTime;
        private System.Windows.Forms.Button btnAddTime;
        private System.Windows.Forms.Label lblAdicionalHour;
        private System.Windows.Forms.ListView lvAditionalTimes;
    }
}
