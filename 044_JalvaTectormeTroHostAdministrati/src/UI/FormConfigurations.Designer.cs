namespace JalvaTec.tormeTro.Host.Administration.UI
{
    partial class FormConfigurations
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfigurations));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblInfoConfigLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblChoseLanguage = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblWorkFolder = new System.Windows.Forms.Label();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.lblInfoGeneral = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHours1 = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.MaskedTextBox();
            this.lblSendDataToEach = new System.Windows.Forms.Label();
            this.lblHours0 = new System.Windows.Forms.Label();
            this.txtHour = new System.Windows.Forms.MaskedTextBox();
            this.lblSendDataAlways = new System.Windows.Forms.Label();
            this.rbInterval = new System.Windows.Forms.RadioButton();
            this.rbFixed = new System.Windows.Forms.RadioButton();
            this.lblConfigSendData = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.rbSchedule = new System.Windows.Forms.RadioButton();
            this.rbPrinters = new System.Windows.Forms.RadioButton();
            this.rbOverView = new System.Windows.Forms.RadioButton();
            this.lblInitialLabel = new System.Windows.Forms.Label();
            this.tabPrinters = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.rbGetDeviceNamedFromTormeTroHost = new System.Windows.Forms.RadioButton();
            this.rbGetDeviceNamedFromDeviceMIB = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabPrinters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPrinters);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(355, 228);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.lblInfoConfigLanguage);
            this.tabPage1.Controls.Add(this.cmbLanguage);
            this.tabPage1.Controls.Add(this.lblChoseLanguage);
            this.tabPage1.Controls.Add(this.pictureBox2);
            this.tabPage1.Controls.Add(this.lblWorkFolder);
            this.tabPage1.Controls.Add(this.txtFolderName);
            this.tabPage1.Controls.Add(this.lblInfoGeneral);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(347, 202);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Geral";
            // 
            // lblInfoConfigLanguage
            // 
            this.lblInfoConfigLanguage.Location = new System.Drawing.Point(57, 105);
            this.lblInfoConfigLanguage.Name = "lblInfoConfigLanguage";
            this.lblInfoConfigLanguage.Size = new System.Drawing.Size(226, 32);
            this.lblInfoConfigLanguage.TabIndex = 8;
            this.lblInfoConfigLanguage.Text = "Configuração do idioma utilizado pelo tormeTro";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(23, 165);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(287, 21);
            this.cmbLanguage.TabIndex = 7;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblChoseLanguage
            // 
            this.lblChoseLanguage.AutoSize = true;
            this.lblChoseLanguage.Location = new System.Drawing.Point(20, 149);
            this.lblChoseLanguage.Name = "lblChoseLanguage";
            this.lblChoseLanguage.Size = new System.Drawing.Size(101, 13);
            this.lblChoseLanguage.TabIndex = 6;
            this.lblChoseLanguage.Text = "Idioma selecionado:";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.dialog;
            this.pictureBox2.Location = new System.Drawing.Point(12, 105);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // lblWorkFolder
            // 
            this.lblWorkFolder.AutoSize = true;
            this.lblWorkFolder.Location = new System.Drawing.Point(17, 51);
            this.lblWorkFolder.Name = "lblWorkFolder";
            this.lblWorkFolder.Size = new System.Drawing.Size(93, 13);
            this.lblWorkFolder.TabIndex = 3;
            this.lblWorkFolder.Text = "Pasta de trabalho:";
            // 
            // txtFolderName
            // 
            this.txtFolderName.Location = new System.Drawing.Point(20, 67);
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.ReadOnly = true;
            this.txtFolderName.Size = new System.Drawing.Size(290, 20);
            this.txtFolderName.TabIndex = 2;
            // 
            // lblInfoGeneral
            // 
            this.lblInfoGeneral.Location = new System.Drawing.Point(57, 10);
            this.lblInfoGeneral.Name = "lblInfoGeneral";
            this.lblInfoGeneral.Size = new System.Drawing.Size(275, 35);
            this.lblInfoGeneral.TabIndex = 1;
            this.lblInfoGeneral.Text = "Configuração do diretorio de trabalho utilizado pelo tormeTro.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Folder;
            this.pictureBox1.Location = new System.Drawing.Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.lblHours1);
            this.tabPage2.Controls.Add(this.txtInterval);
            this.tabPage2.Controls.Add(this.lblSendDataToEach);
            this.tabPage2.Controls.Add(this.lblHours0);
            this.tabPage2.Controls.Add(this.txtHour);
            this.tabPage2.Controls.Add(this.lblSendDataAlways);
            this.tabPage2.Controls.Add(this.rbInterval);
            this.tabPage2.Controls.Add(this.rbFixed);
            this.tabPage2.Controls.Add(this.lblConfigSendData);
            this.tabPage2.Controls.Add(this.pictureBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(347, 202);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Horário";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(335, 44);
            this.label1.TabIndex = 10;
            this.label1.Text = "Atenção: Os dados resultantes das importações agendadas serão enviados no horário configurado nesta tela.";
            // 
            // lblHours1
            // 
            this.lblHours1.AutoSize = true;
            this.lblHours1.Enabled = false;
            this.lblHours1.Location = new System.Drawing.Point(241, 134);
            this.lblHours1.Name = "lblHours1";
            this.lblHours1.Size = new System.Drawing.Size(36, 13);
            this.lblHours1.TabIndex = 9;
            this.lblHours1.Text = "horas.";
            // 
            // txtInterval
            // 
            this.txtInterval.Enabled = false;
            this.txtInterval.Location = new System.Drawing.Point(175, 131);
            this.txtInterval.Mask = "00:00";
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(43, 20);
            this.txtInterval.TabIndex = 8;
            this.txtInterval.ValidatingType = typeof(System.DateTime);
            this.txtInterval.TextChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblSendDataToEach
            // 
            this.lblSendDataToEach.AutoSize = true;
            this.lblSendDataToEach.Enabled = false;
            this.lblSendDataToEach.Location = new System.Drawing.Point(27, 134);
            this.lblSendDataToEach.Name = "lblSendDataToEach";
            this.lblSendDataToEach.Size = new System.Drawing.Size(119, 13);
            this.lblSendDataToEach.TabIndex = 7;
            this.lblSendDataToEach.Text = "Enviar os dados a cada";
            // 
            // lblHours0
            // 
            this.lblHours0.AutoSize = true;
            this.lblHours0.Location = new System.Drawing.Point(240, 88);
            this.lblHours0.Name = "lblHours0";
            this.lblHours0.Size = new System.Drawing.Size(36, 13);
            this.lblHours0.TabIndex = 6;
            this.lblHours0.Text = "horas.";
            this.lblHours0.Click += new System.EventHandler(this.lblHours0_Click);
            // 
            // txtHour
            // 
            this.txtHour.Location = new System.Drawing.Point(174, 85);
            this.txtHour.Mask = "00:00";
            this.txtHour.Name = "txtHour";
            this.txtHour.Size = new System.Drawing.Size(43, 20);
            this.txtHour.TabIndex = 5;
            this.txtHour.ValidatingType = typeof(System.DateTime);
            this.txtHour.TextChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblSendDataAlways
            // 
            this.lblSendDataAlways.AutoSize = true;
            this.lblSendDataAlways.Location = new System.Drawing.Point(26, 88);
            this.lblSendDataAlways.Name = "lblSendDataAlways";
            this.lblSendDataAlways.Size = new System.Drawing.Size(120, 13);
            this.lblSendDataAlways.TabIndex = 4;
            this.lblSendDataAlways.Text = "Enviar dados sempre as";
            // 
            // rbInterval
            // 
            this.rbInterval.AutoSize = true;
            this.rbInterval.Location = new System.Drawing.Point(14, 114);
            this.rbInterval.Name = "rbInterval";
            this.rbInterval.Size = new System.Drawing.Size(66, 17);
            this.rbInterval.TabIndex = 3;
            this.rbInterval.Text = "Intervalo";
            this.rbInterval.UseVisualStyleBackColor = true;
            this.rbInterval.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rbFixed
            // 
            this.rbFixed.AutoSize = true;
            this.rbFixed.Checked = true;
            this.rbFixed.Location = new System.Drawing.Point(13, 68);
            this.rbFixed.Name = "rbFixed";
            this.rbFixed.Size = new System.Drawing.Size(78, 17);
            this.rbFixed.TabIndex = 2;
            this.rbFixed.TabStop = true;
            this.rbFixed.Text = "Horário fixo";
            this.rbFixed.UseVisualStyleBackColor = true;
            this.rbFixed.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // lblConfigSendData
            // 
            this.lblConfigSendData.Location = new System.Drawing.Point(68, 20);
            this.lblConfigSendData.Name = "lblConfigSendData";
            this.lblConfigSendData.Size = new System.Drawing.Size(238, 26);
            this.lblConfigSendData.TabIndex = 1;
            this.lblConfigSendData.Text = "Configuração do horário de envio de dados para \r\no servidor tormeTro.";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources._1362790175_clock;
            this.pictureBox3.Location = new System.Drawing.Point(14, 10);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(48, 48);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage3.Controls.Add(this.pictureBox4);
            this.tabPage3.Controls.Add(this.rbSchedule);
            this.tabPage3.Controls.Add(this.rbPrinters);
            this.tabPage3.Controls.Add(this.rbOverView);
            this.tabPage3.Controls.Add(this.lblInitialLabel);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(347, 202);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Preferências";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Information;
            this.pictureBox4.Location = new System.Drawing.Point(7, 10);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(38, 39);
            this.pictureBox4.TabIndex = 6;
            this.pictureBox4.TabStop = false;
            // 
            // rbSchedule
            // 
            this.rbSchedule.AutoSize = true;
            this.rbSchedule.Location = new System.Drawing.Point(44, 144);
            this.rbSchedule.Name = "rbSchedule";
            this.rbSchedule.Size = new System.Drawing.Size(70, 17);
            this.rbSchedule.TabIndex = 5;
            this.rbSchedule.Text = "Schedule";
            this.rbSchedule.UseVisualStyleBackColor = true;
            this.rbSchedule.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbPrinters
            // 
            this.rbPrinters.AutoSize = true;
            this.rbPrinters.Location = new System.Drawing.Point(44, 102);
            this.rbPrinters.Name = "rbPrinters";
            this.rbPrinters.Size = new System.Drawing.Size(60, 17);
            this.rbPrinters.TabIndex = 4;
            this.rbPrinters.Text = "Printers";
            this.rbPrinters.UseVisualStyleBackColor = true;
            this.rbPrinters.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbOverView
            // 
            this.rbOverView.AutoSize = true;
            this.rbOverView.Checked = true;
            this.rbOverView.Location = new System.Drawing.Point(44, 67);
            this.rbOverView.Name = "rbOverView";
            this.rbOverView.Size = new System.Drawing.Size(70, 17);
            this.rbOverView.TabIndex = 3;
            this.rbOverView.TabStop = true;
            this.rbOverView.Text = "Overview";
            this.rbOverView.UseVisualStyleBackColor = true;
            this.rbOverView.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // lblInitialLabel
            // 
            this.lblInitialLabel.Location = new System.Drawing.Point(51, 29);
            this.lblInitialLabel.Name = "lblInitialLabel";
            this.lblInitialLabel.Size = new System.Drawing.Size(275, 35);
            this.lblInitialLabel.TabIndex = 2;
            this.lblInitialLabel.Text = "A aba inicial do tormeTro sempre será :";
            // 
            // tabPrinters
            // 
            this.tabPrinters.BackColor = System.Drawing.SystemColors.Control;
            this.tabPrinters.Controls.Add(this.label3);
            this.tabPrinters.Controls.Add(this.pictureBox5);
            this.tabPrinters.Controls.Add(this.rbGetDeviceNamedFromTormeTroHost);
            this.tabPrinters.Controls.Add(this.rbGetDeviceNamedFromDeviceMIB);
            this.tabPrinters.Controls.Add(this.label2);
            this.tabPrinters.Location = new System.Drawing.Point(4, 22);
            this.tabPrinters.Name = "tabPrinters";
            this.tabPrinters.Size = new System.Drawing.Size(347, 202);
            this.tabPrinters.TabIndex = 3;
            this.tabPrinters.Text = "Impressoras";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(15, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(329, 44);
            this.label3.TabIndex = 11;
            this.label3.Text = "Observação: A alteração desta opção não afetará o comportamento das impressoras já cadastradas no tormeTro Host.";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.impressora_propriedades;
            this.pictureBox5.Location = new System.Drawing.Point(3, 7);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(50, 43);
            this.pictureBox5.TabIndex = 10;
            this.pictureBox5.TabStop = false;
            // 
            // rbGetDeviceNamedFromTormeTroHost
            // 
            this.rbGetDeviceNamedFromTormeTroHost.Location = new System.Drawing.Point(18, 104);
            this.rbGetDeviceNamedFromTormeTroHost.Name = "rbGetDeviceNamedFromTormeTroHost";
            this.rbGetDeviceNamedFromTormeTroHost.Size = new System.Drawing.Size(326, 43);
            this.rbGetDeviceNamedFromTormeTroHost.TabIndex = 9;
            this.rbGetDeviceNamedFromTormeTroHost.Text = "Utilizar informações adicionadas no tormeTro Host";
            this.rbGetDeviceNamedFromTormeTroHost.UseVisualStyleBackColor = true;
            this.rbGetDeviceNamedFromTormeTroHost.CheckedChanged += new System.EventHandler(this.rbGetDeviceNamedFromTormeTroHost_CheckedChanged);
            // 
            // rbGetDeviceNamedFromDeviceMIB
            // 
            this.rbGetDeviceNamedFromDeviceMIB.Location = new System.Drawing.Point(18, 60);
            this.rbGetDeviceNamedFromDeviceMIB.Name = "rbGetDeviceNamedFromDeviceMIB";
            this.rbGetDeviceNamedFromDeviceMIB.Size = new System.Drawing.Size(326, 41);
            this.rbGetDeviceNamedFromDeviceMIB.TabIndex = 8;
            this.rbGetDeviceNamedFromDeviceMIB.Text = "Utilizar informações contidas diretamente na impressora";
            this.rbGetDeviceNamedFromDeviceMIB.UseVisualStyleBackColor = true;
            this.rbGetDeviceNamedFromDeviceMIB.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(59, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(285, 50);
            this.label2.TabIndex = 7;
            this.label2.Text = "Defina a origem padrão do nome da impressora para novos registros cadastrados automaticamente.";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(135, 246);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 19;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(214, 246);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(292, 246);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 17;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormConfigurations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 277);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormConfigurations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "tormeTro Host - ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormConfigurations_FormClosing);
            this.Load += new System.EventHandler(this.FormConfigurations_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabPrinters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblWorkFolder;
        private System.Windows.Forms.TextBox txtFolderName;
        private System.Windows.Forms.Label lblInfoGeneral;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblChoseLanguage;
        private System.Windows.Forms.Label lblInfoConfigLanguage;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblHours1;
        private System.Windows.Forms.MaskedTextBox txtInterval;
        private System.Windows.Forms.Label lblSendDataToEach;
        private System.Windows.Forms.Label lblHours0;
        private System.Windows.Forms.MaskedTextBox txtHour;
        private System.Windows.Forms.Label lblSendDataAlways;
        private System.Windows.Forms.RadioButton rbInterval;
        private System.Windows.Forms.RadioButton rbFixed;
        private System.Windows.Forms.Label lblConfigSendData;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.RadioButton rbSchedule;
        private System.Windows.Forms.RadioButton rbPrinters;
        private System.Windows.Forms.RadioButton rbOverView;
        private System.Windows.Forms.Label lblInitialLabel;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.TabPage tabPrinters;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.RadioButton rbGetDeviceNamedFromTormeTroHost;
        private System.Windows.Forms.RadioButton rbGetDeviceNamedFromDeviceMIB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
