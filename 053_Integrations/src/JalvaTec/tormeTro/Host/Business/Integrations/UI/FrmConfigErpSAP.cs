/*
 * Shows the ERP SAP import settings: the enable flag, folder, domain, send time and the blocked
 * user and printer lists. Load copies the values from ErpSapSettings and Settings into the
 * controls, and Apply or OK writes them back. btnSave.Enabled is the only unsaved-changes flag:
 * every edit sets it, and only a successful save clears it. Turning the checkbox off greys out the
 * dependent controls, and the blocked lists are written only while it is on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Host.Business.ErpSettings;

namespace JalvaTec.tormeTro.Host.Business.Integrations.UI
{
	public class frmConfigErpSAP : Form
	{
		/// <summary>
		/// Working copies of the blocked-user settings, changed only through the sub-dialogs and
		/// written to Settings only on save.
		/// </summary>
		private bool _enableBlockUser;
		private string[] _blockUserList;
		private string[] _blockPrintersList;
		private IContainer components;
		private Button btnPrinters;
		private Button btnUsers;
		private PictureBox pictureBox2;
		private Label lblInfo;
		private Label lblSenderTime;
		private Label lblSapDomain;
		private TextBox txtERPDomain;
		private DateTimePicker txtERPSendTime;
		private TextBox txtSAPFolder;
		private Button btnSAPFolder;
		private Label lblFolderSearch;
		private CheckBox chkErp;
		private Button btnOK;
		private Button btnSave;
		private Button btnCancel;
		private GroupBox groupBox1;

		public frmConfigErpSAP()
		{
			InitializeComponent();
		}

		private void frmConfigErpSAP_Load(object sender, EventArgs e)
		{
			// Assigning Checked raises CheckedChanged only when the value actually changes.
			chkErp.Checked = ErpSapSettings.ErpSAPEnabled;
			txtSAPFolder.Text = ErpSapSettings.SAPFolder;
			txtERPDomain.Text = ErpSapSettings.SAPDomain;
			txtERPSendTime.Text = ErpSapSettings.ERPProcessTime.ToShortTimeString();
			_enableBlockUser = Settings.BlockedUsersEnabled;
			_blockUserList = Settings.BlockedUsers;
			_blockPrintersList = Settings.BlockedPrinters;
			btnCancel.Text = ResourceHelper.GetString("Cancel");
			btnSave.Text = ResourceHelper.GetString("Apply");
			// Called directly because an unchanged checkbox raises no CheckedChanged to set the
			// dependent controls.
			ActiveFields(chkErp.Checked);
			// The assignments above fire change handlers that set this to true, so it must be
			// cleared last.
			btnSave.Enabled = false;
			LoadResourcesHelper();
		}

		private void LoadResourcesHelper()
		{
			GlobalizationForms.LocalizeResources(this);
			GlobalizationSettings.InitializeCulture();
		}

		private void ActiveFields(bool status)
		{
			lblFolderSearch.Enabled = status;
			txtSAPFolder.Enabled = status;
			btnSAPFolder.Enabled = status;
			lblSapDomain.Enabled = status;
			txtERPDomain.Enabled = status;
			lblSenderTime.Enabled = status;
			txtERPSendTime.Enabled = status;
			btnUsers.Enabled = status;
			btnPrinters.Enabled = status;
		}

		private void btnUsers_Click(object sender, EventArgs e)
		{
			FManagerBlockedUsers fManagerBlockedUsers = new FManagerBlockedUsers(_enableBlockUser, _blockUserList);
			// Any OK marks the form dirty, even if the lists came back unchanged.
			if (fManagerBlockedUsers.ShowDialog() == DialogResult.OK)
			{
				btnSave.Enabled = true;
				_enableBlockUser = fManagerBlockedUsers.EnableBlockUser;
				_blockUserList = fManagerBlockedUsers.BlockedUserList;
			}
		}

		private void btnPrinters_Click(object sender, EventArgs e)
		{
			FManagerBlockedPrinters fManagerBlockedPrinters = new FManagerBlockedPrinters(_blockPrintersList);
			// The != compares array references, so Apply lights up only when the dialog hands back
			// a different array instance.
			if (fManagerBlockedPrinters.ShowDialog() == DialogResult.OK && _blockPrintersList != fManagerBlockedPrinters.BlockedUserList)
			{
				_blockPrintersList = fManagerBlockedPrinters.BlockedUserList;
				btnSave.Enabled = true;
			}
		}

		private void btnSAPFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = ResourceHelper.GetString("ChooseFolderJobs");
			folderBrowserDialog.SelectedPath = "C:\\";
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtSAPFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The form closes only when saving succeeded or nothing needed saving.
			btnSave_Click(null, null);
			if (!btnSave.Enabled)
			{
				Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// With nothing pending this does nothing, which lets OK close at once.
			if (btnSave.Enabled)
			{
				try
				{
					// An exception from validation skips every write below.
					ValidateFields();
					ErpSapSettings.ErpSAPEnabled = chkErp.Checked;
					if (chkErp.Checked)
					{
						ErpSapSettings.SAPFolder = txtSAPFolder.Text;
						ErpSapSettings.SAPDomain = txtERPDomain.Text;
						// Only the time of day matters, so it gets a fixed date, e.g. "14:30"
						// becomes 14:30 on 2013/03/01.
						ErpSapSettings.ERPProcessTime = Convert.ToDateTime("2013/03/01 " + txtERPSendTime.Text);
						Settings.BlockedPrinters = _blockPrintersList;
						Settings.BlockedUsersEnabled = _enableBlockUser;
						Settings.BlockedUsers = _blockUserList;
					}
					// Left true on failure, so OK keeps the form open.
					btnSave.Enabled = false;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHelper.GetString("FailedToSaveSettings") + " " + ex.Message, "ERP SAP", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// A missing folder is created before the domain check, so a failed save can still leave a
		/// new folder. An invalid path throws and is reported by btnSave_Click.
		/// </summary>
		private void ValidateFields()
		{
			if (chkErp.Checked)
			{
				if (!Directory.Exists(txtSAPFolder.Text))
				{
					Directory.CreateDirectory(txtSAPFolder.Text);
				}
				if (string.IsNullOrEmpty(txtERPDomain.Text))
				{
					throw new Exception(ResourceHelper.GetString("PleaseEnterADomain"));
				}
			}
		}

		/// <summary>
		/// Toggling both marks the form dirty and sets the dependent controls.
		/// </summary>
		private void chkErp_CheckedChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
			ActiveFields(chkErp.Checked);
		}

		private void txtSAPFolder_TextChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void txtERPDomain_TextChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void txtERPSendTime_ValueChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The send-time label and picker are created hidden and ActiveFields only
		/// changes Enabled, so the time saved is the value Load put into the picker.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigErpSAP));
			this.btnPrinters = new System.Windows.Forms.Button();
			this.btnUsers = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblSenderTime = new System.Windows.Forms.Label();
			this.lblSapDomain = new System.Windows.Forms.Label();
			this.txtERPDomain = new System.Windows.Forms.TextBox();
			this.txtERPSendTime = new System.Windows.Forms.DateTimePicker();
			this.txtSAPFolder = new System.Windows.Forms.TextBox();
			this.btnSAPFolder = new System.Windows.Forms.Button();
			this.lblFolderSearch = new System.Windows.Forms.Label();
			this.chkErp = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPrinters
			// 
			this.btnPrinters.Location = new System.Drawing.Point(180, 213);
			this.btnPrinters.Name = "btnPrinters";
			this.btnPrinters.Size = new System.Drawing.Size(144, 23);
			this.btnPrinters.TabIndex = 83;
			this.btnPrinters.Tag = "DisablePrinters";
			this.btnPrinters.Text = "Impressoras desabilitadas";
			this.btnPrinters.Click += new System.EventHandler(this.btnPrinters_Click);
			// 
			// btnUsers
			// 
			this.btnUsers.Location = new System.Drawing.Point(9, 213);
			this.btnUsers.Name = "btnUsers";
			this.btnUsers.Size = new System.Drawing.Size(144, 23);
			this.btnUsers.TabIndex = 82;
			this.btnUsers.Tag = "DisableUsers";
			this.btnUsers.Text = "Usuários desabilitados";
			this.btnUsers.Click += new System.EventHandler(this.btnUsers_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(12, 12);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.TabIndex = 84;
			this.pictureBox2.TabStop = false;
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(50, 12);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(281, 32);
			this.lblInfo.TabIndex = 73;
			this.lblInfo.Tag = "ConfigModulesImportSapNHost";
			this.lblInfo.Text = "Configura o módulo de importação SAP no tormeTro Host.";
			// 
			// lblSenderTime
			// 
			this.lblSenderTime.BackColor = System.Drawing.Color.Transparent;
			this.lblSenderTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSenderTime.Location = new System.Drawing.Point(9, 168);
			this.lblSenderTime.Name = "lblSenderTime";
			this.lblSenderTime.Size = new System.Drawing.Size(120, 16);
			this.lblSenderTime.TabIndex = 80;
			this.lblSenderTime.Tag = "HourSend";
			this.lblSenderTime.Text = "Horário de Envio:";
			this.lblSenderTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSenderTime.Visible = false;
			// 
			// lblSapDomain
			// 
			this.lblSapDomain.BackColor = System.Drawing.Color.Transparent;
			this.lblSapDomain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSapDomain.Location = new System.Drawing.Point(9, 126);
			this.lblSapDomain.Name = "lblSapDomain";
			this.lblSapDomain.Size = new System.Drawing.Size(120, 16);
			this.lblSapDomain.TabIndex = 78;
			this.lblSapDomain.Tag = "SAPDomain";
			this.lblSapDomain.Text = "Domínio do SAP:";
			this.lblSapDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtERPDomain
			// 
			this.txtERPDomain.Location = new System.Drawing.Point(12, 145);
			this.txtERPDomain.Name = "txtERPDomain";
			this.txtERPDomain.Size = new System.Drawing.Size(282, 20);
			this.txtERPDomain.TabIndex = 79;
			this.txtERPDomain.Tag = "\'\'";
			this.txtERPDomain.TextChanged += new System.EventHandler(this.txtERPDomain_TextChanged);
			// 
			// txtERPSendTime
			// 
			this.txtERPSendTime.CustomFormat = "HH:mm";
			this.txtERPSendTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.txtERPSendTime.Location = new System.Drawing.Point(12, 187);
			this.txtERPSendTime.Name = "txtERPSendTime";
			this.txtERPSendTime.ShowUpDown = true;
			this.txtERPSendTime.Size = new System.Drawing.Size(56, 20);
			this.txtERPSendTime.TabIndex = 81;
			this.txtERPSendTime.Value = new System.DateTime(2005, 8, 5, 0, 0, 0, 0);
			this.txtERPSendTime.Visible = false;
			this.txtERPSendTime.ValueChanged += new System.EventHandler(this.txtERPSendTime_ValueChanged);
			// 
			// txtSAPFolder
			// 
			this.txtSAPFolder.Location = new System.Drawing.Point(12, 100);
			this.txtSAPFolder.Name = "txtSAPFolder";
			this.txtSAPFolder.Size = new System.Drawing.Size(282, 20);
			this.txtSAPFolder.TabIndex = 76;
			this.txtSAPFolder.Tag = "\'\'";
			this.txtSAPFolder.TextChanged += new System.EventHandler(this.txtSAPFolder_TextChanged);
			// 
			// btnSAPFolder
			// 
			this.btnSAPFolder.BackColor = System.Drawing.SystemColors.Control;
			this.btnSAPFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSAPFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnSAPFolder.Location = new System.Drawing.Point(300, 99);
			this.btnSAPFolder.Name = "btnSAPFolder";
			this.btnSAPFolder.Size = new System.Drawing.Size(24, 20);
			this.btnSAPFolder.TabIndex = 77;
			this.btnSAPFolder.Tag = "\'...\'";
			this.btnSAPFolder.Text = "...";
			this.btnSAPFolder.UseVisualStyleBackColor = false;
			this.btnSAPFolder.Click += new System.EventHandler(this.btnSAPFolder_Click);
			// 
			// lblFolderSearch
			// 
			this.lblFolderSearch.BackColor = System.Drawing.Color.Transparent;
			this.lblFolderSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblFolderSearch.Location = new System.Drawing.Point(9, 81);
			this.lblFolderSearch.Name = "lblFolderSearch";
			this.lblFolderSearch.Size = new System.Drawing.Size(120, 16);
			this.lblFolderSearch.TabIndex = 75;
			this.lblFolderSearch.Tag = "FolderSearch";
			this.lblFolderSearch.Text = "Pasta de busca:";
			this.lblFolderSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkErp
			// 
			this.chkErp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkErp.Location = new System.Drawing.Point(12, 50);
			this.chkErp.Name = "chkErp";
			this.chkErp.Size = new System.Drawing.Size(312, 28);
			this.chkErp.TabIndex = 85;
			this.chkErp.Tag = "ImportPrintJobsSAP";
			this.chkErp.Text = "Ativar a importação dos jobs impressos por um ERP (SAP).";
			this.chkErp.CheckedChanged += new System.EventHandler(this.chkErp_CheckedChanged);
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(132, 261);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 26);
			this.btnOK.TabIndex = 114;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(264, 261);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(60, 26);
			this.btnSave.TabIndex = 112;
			this.btnSave.Text = "Aplicar";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(198, 261);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(60, 26);
			this.btnCancel.TabIndex = 113;
			this.btnCancel.Text = "Cancelar";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(9, 247);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(315, 8);
			this.groupBox1.TabIndex = 111;
			this.groupBox1.TabStop = false;
			// 
			// frmConfigErpSAP
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(333, 294);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkErp);
			this.Controls.Add(this.btnPrinters);
			this.Controls.Add(this.btnUsers);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lblSenderTime);
			this.Controls.Add(this.lblSapDomain);
			this.Controls.Add(this.txtERPDomain);
			this.Controls.Add(this.txtERPSendTime);
			this.Controls.Add(this.txtSAPFolder);
			this.Controls.Add(this.btnSAPFolder);
			this.Controls.Add(this.lblFolderSearch);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmConfigErpSAP";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ERP SAP";
			this.Load += new System.EventHandler(this.frmConfigErpSAP_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
