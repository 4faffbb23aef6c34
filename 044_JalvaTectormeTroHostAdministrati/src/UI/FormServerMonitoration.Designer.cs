namespace JalvaTec.tormeTro.Host.Administration.UI
{
	partial class FormServerMonitoration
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormServerMonitoration));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.TabMonitoration = new System.Windows.Forms.TabPage();
			this.ckEvents = new System.Windows.Forms.CheckBox();
			this.ckCountersSuplies = new System.Windows.Forms.CheckBox();
			this.lblDetailsOfMonitoration = new System.Windows.Forms.Label();
			this.lblInfoMonitoration = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.TabDevicesWithoutCommunication = new System.Windows.Forms.TabPage();
			this.chbEnableRemovalEquipment = new System.Windows.Forms.CheckBox();
			this.npDays = new System.Windows.Forms.NumericUpDown();
			this.lblNumberDays = new System.Windows.Forms.Label();
			this.lblDetermineNumberDays = new System.Windows.Forms.Label();
			this.lblInfoDevicesWithoutCommunication = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.tbMonitorationInterval = new System.Windows.Forms.TabPage();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.lvlDaysInterval = new System.Windows.Forms.ListView();
			this.lblEnd = new System.Windows.Forms.Label();
			this.dtpEnd = new System.Windows.Forms.DateTimePicker();
			this.dtpBegin = new System.Windows.Forms.DateTimePicker();
			this.lblBegin = new System.Windows.Forms.Label();
			this.cmbDays = new System.Windows.Forms.ComboBox();
			this.lblDay = new System.Windows.Forms.Label();
			this.btnAddDay = new System.Windows.Forms.Button();
			this.lblAddMonitorationIntervals = new System.Windows.Forms.Label();
			this.tbUsbMonitoring = new System.Windows.Forms.TabPage();
			this.lvlUsbPrinterList = new System.Windows.Forms.ListView();
			this.numUsbMinutes = new System.Windows.Forms.NumericUpDown();
			this.lblUsbMinutes = new System.Windows.Forms.Label();
			this.lblUsbInterval = new System.Windows.Forms.Label();
			this.btnRemoveUsbPrinter = new System.Windows.Forms.Button();
			this.btnAddUsbPrinter = new System.Windows.Forms.Button();
			this.rbUsbMonitorRegistered = new System.Windows.Forms.RadioButton();
			this.rbUsbMonitorUnregistered = new System.Windows.Forms.RadioButton();
			this.cbEnableUsbMonitoring = new System.Windows.Forms.CheckBox();
			this.lblUsbMonitoringInformation = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.TabMonitoration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.TabDevicesWithoutCommunication.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.npDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.tbMonitorationInterval.SuspendLayout();
			this.tbUsbMonitoring.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUsbMinutes)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.TabMonitoration);
			this.tabControl1.Controls.Add(this.TabDevicesWithoutCommunication);
			this.tabControl1.Controls.Add(this.tbMonitorationInterval);
			this.tabControl1.Controls.Add(this.tbUsbMonitoring);
			this.tabControl1.Location = new System.Drawing.Point(5, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(460, 335);
			this.tabControl1.TabIndex = 7;
			// 
			// TabMonitoration
			// 
			this.TabMonitoration.BackColor = System.Drawing.SystemColors.Control;
			this.TabMonitoration.Controls.Add(this.ckEvents);
			this.TabMonitoration.Controls.Add(this.ckCountersSuplies);
			this.TabMonitoration.Controls.Add(this.lblDetailsOfMonitoration);
			this.TabMonitoration.Controls.Add(this.lblInfoMonitoration);
			this.TabMonitoration.Controls.Add(this.pictureBox1);
			this.TabMonitoration.Location = new System.Drawing.Point(4, 22);
			this.TabMonitoration.Name = "TabMonitoration";
			this.TabMonitoration.Padding = new System.Windows.Forms.Padding(3);
			this.TabMonitoration.Size = new System.Drawing.Size(452, 295);
			this.TabMonitoration.TabIndex = 0;
			this.TabMonitoration.Text = "Monitoração";
			// 
			// ckEvents
			// 
			this.ckEvents.AutoCheck = false;
			this.ckEvents.AutoSize = true;
			this.ckEvents.Enabled = false;
			this.ckEvents.Location = new System.Drawing.Point(67, 128);
			this.ckEvents.Name = "ckEvents";
			this.ckEvents.Size = new System.Drawing.Size(141, 17);
			this.ckEvents.TabIndex = 29;
			this.ckEvents.Text = "Monitoração de eventos";
			this.ckEvents.UseVisualStyleBackColor = true;
			// 
			// ckCountersSuplies
			// 
			this.ckCountersSuplies.AutoCheck = false;
			this.ckCountersSuplies.AutoSize = true;
			this.ckCountersSuplies.Checked = true;
			this.ckCountersSuplies.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckCountersSuplies.Enabled = false;
			this.ckCountersSuplies.Location = new System.Drawing.Point(67, 147);
			this.ckCountersSuplies.Name = "ckCountersSuplies";
			this.ckCountersSuplies.Size = new System.Drawing.Size(224, 17);
			this.ckCountersSuplies.TabIndex = 30;
			this.ckCountersSuplies.Text = "Monitoração de contadores e suprimentos";
			this.ckCountersSuplies.UseVisualStyleBackColor = true;
			// 
			// lblDetailsOfMonitoration
			// 
			this.lblDetailsOfMonitoration.Location = new System.Drawing.Point(64, 100);
			this.lblDetailsOfMonitoration.Name = "lblDetailsOfMonitoration";
			this.lblDetailsOfMonitoration.Size = new System.Drawing.Size(294, 28);
			this.lblDetailsOfMonitoration.TabIndex = 28;
			this.lblDetailsOfMonitoration.Text = "Detalhes da monitoração de impressoras ativa no ambiente:";
			// 
			// lblInfoMonitoration
			// 
			this.lblInfoMonitoration.Location = new System.Drawing.Point(64, 16);
			this.lblInfoMonitoration.Name = "lblInfoMonitoration";
			this.lblInfoMonitoration.Size = new System.Drawing.Size(349, 53);
			this.lblInfoMonitoration.TabIndex = 1;
			this.lblInfoMonitoration.Text = "Visualize as configurações de monitoração determinadas no servidor tormeTro. Para alterá-las acesse as definições no servidor tormeTro e verifique o licenciamento adquirido.";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.Clipboard1;
			this.pictureBox1.Location = new System.Drawing.Point(10, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 46);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// TabDevicesWithoutCommunication
			// 
			this.TabDevicesWithoutCommunication.BackColor = System.Drawing.SystemColors.Control;
			this.TabDevicesWithoutCommunication.Controls.Add(this.chbEnableRemovalEquipment);
			this.TabDevicesWithoutCommunication.Controls.Add(this.npDays);
			this.TabDevicesWithoutCommunication.Controls.Add(this.lblNumberDays);
			this.TabDevicesWithoutCommunication.Controls.Add(this.lblDetermineNumberDays);
			this.TabDevicesWithoutCommunication.Controls.Add(this.lblInfoDevicesWithoutCommunication);
			this.TabDevicesWithoutCommunication.Controls.Add(this.pictureBox2);
			this.TabDevicesWithoutCommunication.Location = new System.Drawing.Point(4, 22);
			this.TabDevicesWithoutCommunication.Name = "TabDevicesWithoutCommunication";
			this.TabDevicesWithoutCommunication.Padding = new System.Windows.Forms.Padding(3);
			this.TabDevicesWithoutCommunication.Size = new System.Drawing.Size(452, 295);
			this.TabDevicesWithoutCommunication.TabIndex = 1;
			this.TabDevicesWithoutCommunication.Text = "Dispositivos sem comunicação";
			// 
			// chbEnableRemovalEquipment
			// 
			this.chbEnableRemovalEquipment.AutoSize = true;
			this.chbEnableRemovalEquipment.Checked = true;
			this.chbEnableRemovalEquipment.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbEnableRemovalEquipment.Location = new System.Drawing.Point(65, 130);
			this.chbEnableRemovalEquipment.Name = "chbEnableRemovalEquipment";
			this.chbEnableRemovalEquipment.Size = new System.Drawing.Size(290, 17);
			this.chbEnableRemovalEquipment.TabIndex = 36;
			this.chbEnableRemovalEquipment.Text = "Habilitar a remoção de equipamentos sem comunicação";
			this.chbEnableRemovalEquipment.UseVisualStyleBackColor = true;
			this.chbEnableRemovalEquipment.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// npDays
			// 
			this.npDays.Location = new System.Drawing.Point(193, 155);
			this.npDays.Maximum = new decimal(new int[] { 45, 0, 0, 0 });
			this.npDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.npDays.Name = "npDays";
			this.npDays.Size = new System.Drawing.Size(50, 20);
			this.npDays.TabIndex = 35;
			this.npDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.npDays.Value = new decimal(new int[] { 7, 0, 0, 0 });
			// 
			// lblNumberDays
			// 
			this.lblNumberDays.Location = new System.Drawing.Point(82, 157);
			this.lblNumberDays.Name = "lblNumberDays";
			this.lblNumberDays.Size = new System.Drawing.Size(94, 13);
			this.lblNumberDays.TabIndex = 34;
			this.lblNumberDays.Text = "Número de dias:";
			// 
			// lblDetermineNumberDays
			// 
			this.lblDetermineNumberDays.Location = new System.Drawing.Point(62, 80);
			this.lblDetermineNumberDays.Name = "lblDetermineNumberDays";
			this.lblDetermineNumberDays.Size = new System.Drawing.Size(341, 47);
			this.lblDetermineNumberDays.TabIndex = 28;
			this.lblDetermineNumberDays.Text = "Determine se deseja remover equipamentos sem comunicação, bem como o número de dias";
			// 
			// lblInfoDevicesWithoutCommunication
			// 
			this.lblInfoDevicesWithoutCommunication.Location = new System.Drawing.Point(59, 18);
			this.lblInfoDevicesWithoutCommunication.Name = "lblInfoDevicesWithoutCommunication";
			this.lblInfoDevicesWithoutCommunication.Size = new System.Drawing.Size(354, 63);
			this.lblInfoDevicesWithoutCommunication.TabIndex = 26;
			this.lblInfoDevicesWithoutCommunication.Text = "Registros sem comunicação podem onerar os trabalhos de monitoração dos equipamentos. Para isso, o sistema efetua uma reciclagem excluindo registros sem comunicação.";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::JalvaTec.tormeTro.Host.Administration.Properties.Resources.insert_hyperlink__1_;
			this.pictureBox2.Location = new System.Drawing.Point(5, 18);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 47);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 25;
			this.pictureBox2.TabStop = false;
			// 
			// tbMonitorationInterval
			// 
			this.tbMonitorationInterval.Controls.Add(this.btnRemove);
			this.tbMonitorationInterval.Controls.Add(this.btnDefault);
			this.tbMonitorationInterval.Controls.Add(this.lvlDaysInterval);
			this.tbMonitorationInterval.Controls.Add(this.lblEnd);
			this.tbMonitorationInterval.Controls.Add(this.dtpEnd);
			this.tbMonitorationInterval.Controls.Add(this.dtpBegin);
			this.tbMonitorationInterval.Controls.Add(this.lblBegin);
			this.tbMonitorationInterval.Controls.Add(this.cmbDays);
			this.tbMonitorationInterval.Controls.Add(this.lblDay);
			this.tbMonitorationInterval.Controls.Add(this.btnAddDay);
			this.tbMonitorationInterval.Controls.Add(this.lblAddMonitorationIntervals);
			this.tbMonitorationInterval.Location = new System.Drawing.Point(4, 22);
			this.tbMonitorationInterval.Name = "tbMonitorationInterval";
			this.tbMonitorationInterval.Padding = new System.Windows.Forms.Padding(3);
			this.tbMonitorationInterval.Size = new System.Drawing.Size(452, 309);
			this.tbMonitorationInterval.TabIndex = 2;
			this.tbMonitorationInterval.Text = "Intervalo de monitoração";
			this.tbMonitorationInterval.UseVisualStyleBackColor = true;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(367, 273);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 23);
			this.btnRemove.TabIndex = 21;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnDefault
			// 
			this.btnDefault.Location = new System.Drawing.Point(252, 273);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new System.Drawing.Size(108, 23);
			this.btnDefault.TabIndex = 20;
			this.btnDefault.Text = "Padrão";
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// lvlDaysInterval
			// 
			this.lvlDaysInterval.FullRowSelect = true;
			this.lvlDaysInterval.Location = new System.Drawing.Point(10, 66);
			this.lvlDaysInterval.Name = "lvlDaysInterval";
			this.lvlDaysInterval.Size = new System.Drawing.Size(432, 198);
			this.lvlDaysInterval.TabIndex = 19;
			this.lvlDaysInterval.UseCompatibleStateImageBehavior = false;
			// 
			// lblEnd
			// 
			this.lblEnd.AutoSize = true;
			this.lblEnd.Location = new System.Drawing.Point(249, 37);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(26, 13);
			this.lblEnd.TabIndex = 18;
			this.lblEnd.Text = "Fim:";
			// 
			// dtpEnd
			// 
			this.dtpEnd.CustomFormat = "HH:mm";
			this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEnd.Location = new System.Drawing.Point(285, 33);
			this.dtpEnd.Name = "dtpEnd";
			this.dtpEnd.ShowUpDown = true;
			this.dtpEnd.Size = new System.Drawing.Size(74, 20);
			this.dtpEnd.TabIndex = 17;
			this.dtpEnd.Value = new System.DateTime(2011, 9, 1, 23, 59, 0, 0);
			// 
			// dtpBegin
			// 
			this.dtpBegin.CustomFormat = "HH:mm";
			this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpBegin.Location = new System.Drawing.Point(172, 33);
			this.dtpBegin.Name = "dtpBegin";
			this.dtpBegin.ShowUpDown = true;
			this.dtpBegin.Size = new System.Drawing.Size(66, 20);
			this.dtpBegin.TabIndex = 16;
			this.dtpBegin.Value = new System.DateTime(2011, 9, 1, 0, 0, 0, 0);
			this.dtpBegin.ValueChanged += new System.EventHandler(this.dtpBegin_ValueChanged);
			// 
			// lblBegin
			// 
			this.lblBegin.AutoSize = true;
			this.lblBegin.Location = new System.Drawing.Point(131, 37);
			this.lblBegin.Name = "lblBegin";
			this.lblBegin.Size = new System.Drawing.Size(35, 13);
			this.lblBegin.TabIndex = 4;
			this.lblBegin.Text = "Inicio:";
			// 
			// cmbDays
			// 
			this.cmbDays.FormattingEnabled = true;
			this.cmbDays.Location = new System.Drawing.Point(48, 32);
			this.cmbDays.Name = "cmbDays";
			this.cmbDays.Size = new System.Drawing.Size(77, 21);
			this.cmbDays.TabIndex = 3;
			// 
			// lblDay
			// 
			this.lblDay.AutoSize = true;
			this.lblDay.Location = new System.Drawing.Point(7, 35);
			this.lblDay.Name = "lblDay";
			this.lblDay.Size = new System.Drawing.Size(37, 13);
			this.lblDay.TabIndex = 2;
			this.lblDay.Text = "Dia(s):";
			// 
			// btnAddDay
			// 
			this.btnAddDay.Location = new System.Drawing.Point(377, 30);
			this.btnAddDay.Name = "btnAddDay";
			this.btnAddDay.Size = new System.Drawing.Size(65, 23);
			this.btnAddDay.TabIndex = 1;
			this.btnAddDay.Text = "add";
			this.btnAddDay.UseVisualStyleBackColor = true;
			this.btnAddDay.Click += new System.EventHandler(this.btnAddDay_Click);
			// 
			// lblAddMonitorationIntervals
			// 
			this.lblAddMonitorationIntervals.AutoSize = true;
			this.lblAddMonitorationIntervals.Location = new System.Drawing.Point(7, 7);
			this.lblAddMonitorationIntervals.Name = "lblAddMonitorationIntervals";
			this.lblAddMonitorationIntervals.Size = new System.Drawing.Size(200, 13);
			this.lblAddMonitorationIntervals.TabIndex = 0;
			this.lblAddMonitorationIntervals.Text = "Adicione os intervalos de monitoramento:";
			// 
			// tbUsbMonitoring
			// 
			this.tbUsbMonitoring.Controls.Add(this.lvlUsbPrinterList);
			this.tbUsbMonitoring.Controls.Add(this.numUsbMinutes);
			this.tbUsbMonitoring.Controls.Add(this.lblUsbMinutes);
			this.tbUsbMonitoring.Controls.Add(this.lblUsbInterval);
			this.tbUsbMonitoring.Controls.Add(this.btnRemoveUsbPrinter);
			this.tbUsbMonitoring.Controls.Add(this.btnAddUsbPrinter);
			this.tbUsbMonitoring.Controls.Add(this.rbUsbMonitorRegistered);
			this.tbUsbMonitoring.Controls.Add(this.rbUsbMonitorUnregistered);
			this.tbUsbMonitoring.Controls.Add(this.cbEnableUsbMonitoring);
			this.tbUsbMonitoring.Controls.Add(this.lblUsbMonitoringInformation);
			this.tbUsbMonitoring.Location = new System.Drawing.Point(4, 22);
			this.tbUsbMonitoring.Name = "tbUsbMonitoring";
			this.tbUsbMonitoring.Padding = new System.Windows.Forms.Padding(3);
			this.tbUsbMonitoring.Size = new System.Drawing.Size(452, 309);
			this.tbUsbMonitoring.TabIndex = 3;
			this.tbUsbMonitoring.Text = "Monitoração USB";
			this.tbUsbMonitoring.UseVisualStyleBackColor = true;
			// 
			// lvlUsbPrinterList
			// 
			this.lvlUsbPrinterList.FullRowSelect = true;
			this.lvlUsbPrinterList.Location = new System.Drawing.Point(20, 115);
			this.lvlUsbPrinterList.MultiSelect = false;
			this.lvlUsbPrinterList.Name = "lvlUsbPrinterList";
			this.lvlUsbPrinterList.Size = new System.Drawing.Size(417, 106);
			this.lvlUsbPrinterList.TabIndex = 9;
			this.lvlUsbPrinterList.UseCompatibleStateImageBehavior = false;
			// 
			// numUsbMinutes
			// 
			this.numUsbMinutes.Location = new System.Drawing.Point(20, 283);
			this.numUsbMinutes.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			this.numUsbMinutes.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numUsbMinutes.Name = "numUsbMinutes";
			this.numUsbMinutes.Size = new System.Drawing.Size(81, 20);
			this.numUsbMinutes.TabIndex = 8;
			this.numUsbMinutes.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// lblUsbMinutes
			// 
			this.lblUsbMinutes.AutoSize = true;
			this.lblUsbMinutes.Location = new System.Drawing.Point(110, 285);
			this.lblUsbMinutes.Name = "lblUsbMinutes";
			this.lblUsbMinutes.Size = new System.Drawing.Size(44, 13);
			this.lblUsbMinutes.TabIndex = 7;
			this.lblUsbMinutes.Text = "Minutos";
			// 
			// lblUsbInterval
			// 
			this.lblUsbInterval.Location = new System.Drawing.Point(17, 250);
			this.lblUsbInterval.Name = "lblUsbInterval";
			this.lblUsbInterval.Size = new System.Drawing.Size(420, 29);
			this.lblUsbInterval.TabIndex = 6;
			this.lblUsbInterval.Text = "Definir o intervalo de tempo que os dados dos contadores serão enviados nas estações.";
			this.lblUsbInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnRemoveUsbPrinter
			// 
			this.btnRemoveUsbPrinter.Location = new System.Drawing.Point(362, 224);
			this.btnRemoveUsbPrinter.Name = "btnRemoveUsbPrinter";
			this.btnRemoveUsbPrinter.Size = new System.Drawing.Size(75, 23);
			this.btnRemoveUsbPrinter.TabIndex = 5;
			this.btnRemoveUsbPrinter.Text = "Remover";
			this.btnRemoveUsbPrinter.UseVisualStyleBackColor = true;
			this.btnRemoveUsbPrinter.Click += new System.EventHandler(this.btnRemoveUsbPrinter_Click);
			// 
			// btnAddUsbPrinter
			// 
			this.btnAddUsbPrinter.Location = new System.Drawing.Point(281, 224);
			this.btnAddUsbPrinter.Name = "btnAddUsbPrinter";
			this.btnAddUsbPrinter.Size = new System.Drawing.Size(75, 23);
			this.btnAddUsbPrinter.TabIndex = 4;
			this.btnAddUsbPrinter.Text = "Adicionar";
			this.btnAddUsbPrinter.UseVisualStyleBackColor = true;
			this.btnAddUsbPrinter.Click += new System.EventHandler(this.btnAddUsbPrinter_Click);
			// 
			// rbUsbMonitorRegistered
			// 
			this.rbUsbMonitorRegistered.AutoSize = true;
			this.rbUsbMonitorRegistered.Location = new System.Drawing.Point(33, 92);
			this.rbUsbMonitorRegistered.Name = "rbUsbMonitorRegistered";
			this.rbUsbMonitorRegistered.Size = new System.Drawing.Size(237, 17);
			this.rbUsbMonitorRegistered.TabIndex = 3;
			this.rbUsbMonitorRegistered.TabStop = true;
			this.rbUsbMonitorRegistered.Text = "Bloquear todos, mas monitorar estes modelos";
			this.rbUsbMonitorRegistered.UseVisualStyleBackColor = true;
			// 
			// rbUsbMonitorUnregistered
			// 
			this.rbUsbMonitorUnregistered.AutoSize = true;
			this.rbUsbMonitorUnregistered.Location = new System.Drawing.Point(33, 69);
			this.rbUsbMonitorUnregistered.Name = "rbUsbMonitorUnregistered";
			this.rbUsbMonitorUnregistered.Size = new System.Drawing.Size(237, 17);
			this.rbUsbMonitorUnregistered.TabIndex = 2;
			this.rbUsbMonitorUnregistered.TabStop = true;
			this.rbUsbMonitorUnregistered.Text = "Monitorar todos, mas bloquear estes modelos";
			this.rbUsbMonitorUnregistered.UseVisualStyleBackColor = true;
			// 
			// cbEnableUsbMonitoring
			// 
			this.cbEnableUsbMonitoring.AutoSize = true;
			this.cbEnableUsbMonitoring.Location = new System.Drawing.Point(20, 46);
			this.cbEnableUsbMonitoring.Name = "cbEnableUsbMonitoring";
			this.cbEnableUsbMonitoring.Size = new System.Drawing.Size(134, 17);
			this.cbEnableUsbMonitoring.TabIndex = 1;
			this.cbEnableUsbMonitoring.Text = "Habilitar contador USB";
			this.cbEnableUsbMonitoring.UseVisualStyleBackColor = true;
			this.cbEnableUsbMonitoring.CheckedChanged += new System.EventHandler(this.cbEnableUsbMonitoring_CheckedChanged);
			// 
			// lblUsbMonitoringInformation
			// 
			this.lblUsbMonitoringInformation.Location = new System.Drawing.Point(17, 3);
			this.lblUsbMonitoringInformation.Name = "lblUsbMonitoringInformation";
			this.lblUsbMonitoringInformation.Size = new System.Drawing.Size(374, 40);
			this.lblUsbMonitoringInformation.TabIndex = 0;
			this.lblUsbMonitoringInformation.Text = "Permite que os agents de impressão realizem a captura dos contadores das impressoras em portas USB instaladas nas estações.";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(371, 348);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 20;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// FormServerMonitoration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(478, 377);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormServerMonitoration";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "tormeTro Host - ";
			this.Load += new System.EventHandler(this.FormServerMonitoration_Load);
			this.tabControl1.ResumeLayout(false);
			this.TabMonitoration.ResumeLayout(false);
			this.TabMonitoration.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.TabDevicesWithoutCommunication.ResumeLayout(false);
			this.TabDevicesWithoutCommunication.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.npDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.tbMonitorationInterval.ResumeLayout(false);
			this.tbMonitorationInterval.PerformLayout();
			this.tbUsbMonitoring.ResumeLayout(false);
			this.tbUsbMonitoring.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUsbMinutes)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage TabMonitoration;
		private System.Windows.Forms.Label lblDetailsOfMonitoration;
		private System.Windows.Forms.Label lblInfoMonitoration;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TabPage TabDevicesWithoutCommunication;
		private System.Windows.Forms.Label lblNumberDays;
		private System.Windows.Forms.Label lblDetermineNumberDays;
		private System.Windows.Forms.Label lblInfoDevicesWithoutCommunication;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.CheckBox ckEvents;
		private System.Windows.Forms.CheckBox ckCountersSuplies;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.NumericUpDown npDays;
		private System.Windows.Forms.CheckBox chbEnableRemovalEquipment;
		private System.Windows.Forms.TabPage tbMonitorationInterval;
		private System.Windows.Forms.Label lblBegin;
		private System.Windows.Forms.ComboBox cmbDays;
		private System.Windows.Forms.Label lblDay;
		private System.Windows.Forms.Button btnAddDay;
		private System.Windows.Forms.Label lblAddMonitorationIntervals;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.ListView lvlDaysInterval;
		private System.Windows.Forms.Label lblEnd;
		private System.Windows.Forms.DateTimePicker dtpEnd;
		private System.Windows.Forms.DateTimePicker dtpBegin;
		private System.Windows.Forms.TabPage tbUsbMonitoring;
		private System.Windows.Forms.Button btnRemoveUsbPrinter;
		private System.Windows.Forms.Button btnAddUsbPrinter;
		private System.Windows.Forms.RadioButton rbUsbMonitorRegistered;
		private System.Windows.Forms.RadioButton rbUsbMonitorUnregistered;
		private System.Windows.Forms.CheckBox cbEnableUsbMonitoring;
		private System.Windows.Forms.Label lblUsbMonitoringInformation;
		private System.Windows.Forms.Label lblUsbInterval;
		private System.Windows.Forms.NumericUpDown numUsbMinutes;
		private System.Windows.Forms.Label lblUsbMinutes;
		private System.Windows.Forms.ListView lvlUsbPrinterList;
	}
}
