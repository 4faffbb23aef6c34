/*
 * Edits the generic-jobs import settings, an enable flag and a work folder, in
 * GenericJobsSettings. Load fills the controls and clears the dirty state. Every edit goes through
 * EnableSave, which sets both _needSave and the Apply button. Apply validates and saves, and OK
 * saves and closes only when nothing is left unsaved.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.Business.Integrations.UI
{
	public class FrmConfigGenericJobs : Form
	{
		/// <summary>
		/// Set only by EnableSave and cleared only by Load or a successful save. btnOK_Click reads
		/// it to decide whether to close.
		/// </summary>
		private bool _needSave;
		private IContainer components;
		private PictureBox pictureBox5;
		private Label label14;
		private Button btnGenericJobsFolder;
		private TextBox txtGenericJobsFolder;
		private Label label3;
		private CheckBox chkGenericJobs;
		private GroupBox groupBox1;
		private Button btnSave;
		private Button btnCancel;
		private Button btnOK;
		public FrmConfigGenericJobs()
		{
			GlobalizationForms.LocalizeResources(this);
			GlobalizationSettings.InitializeCulture();
			this.InitializeComponent();
			this.LoadResourceHelper();
		}

		private void LoadResourceHelper()
		{
			// These resource strings replace the designer's texts.
			this.Text = ResourceHelper.GetString("GenericJobs");
			this.label14.Text = ResourceHelper.GetString("LabelParametersGenericJobs");
			this.chkGenericJobs.Text = ResourceHelper.GetString("ImportPrintJobsGenericJobs");
			this.label3.Text = ResourceHelper.GetString("WorkFolderGenericJobs");
			this.btnCancel.Text = ResourceHelper.GetString("Cancel");
			this.btnSave.Text = ResourceHelper.GetString("Save");
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Nothing pending means nothing to validate or write.
			if (!this._needSave)
			{
				return;
			}
			try
			{
				this.ValidateFields();
				GenericJobsSettings.GenericJobsEnabled = this.chkGenericJobs.Checked;
				// When import is off, only the flag is written and the stored folder is left as it
				// was.
				if (this.chkGenericJobs.Checked)
				{
					GenericJobsSettings.GenericJobsFolder = this.txtGenericJobsFolder.Text;
				}
				// Not reached if validation throws, so _needSave stays true and OK keeps the form
				// open.
				this.btnSave.Enabled = false;
				this._needSave = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHelper.GetString("FailedToSaveSettings") + ex.Message, "Generic Jobs", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void ValidateFields()
		{
			// Only an enabled import needs a folder. A missing one is created, and creation
			// failures reach btnSave_Click as exceptions.
			if (!this.chkGenericJobs.Checked)
			{
				return;
			}
			string text = this.txtGenericJobsFolder.Text;
			if (!Directory.Exists(text))
			{
				Directory.CreateDirectory(text);
			}
		}

		private void btnGenericJobsFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
			{
				Description = ResourceHelper.GetString("ChooseFolderJobs"),
				SelectedPath = "C:\\"
			};
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtGenericJobsFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void chkGenericJobs_CheckedChanged(object sender, EventArgs e)
		{
			this.EnableSave();
			this.label3.Enabled = this.chkGenericJobs.Checked;
			this.txtGenericJobsFolder.Enabled = this.chkGenericJobs.Checked;
			this.btnGenericJobsFolder.Enabled = this.chkGenericJobs.Checked;
		}

		private void frmConfigGenericJobs_Load(object sender, EventArgs e)
		{
			this.chkGenericJobs.Checked = GenericJobsSettings.GenericJobsEnabled;
			// Set directly because CheckedChanged does not fire when the stored value matches the
			// default unchecked state.
			this.label3.Enabled = this.chkGenericJobs.Checked;
			this.txtGenericJobsFolder.Enabled = this.chkGenericJobs.Checked;
			this.btnGenericJobsFolder.Enabled = this.chkGenericJobs.Checked;
			this.txtGenericJobsFolder.Text = GenericJobsSettings.GenericJobsFolder;
			// The assignments above trigger EnableSave, so the dirty state is reset afterwards.
			this.btnSave.Enabled = false;
			this._needSave = false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Runs the same save path, and a failure leaves the dialog open.
			this.btnSave_Click(null, null);
			if (!this._needSave)
			{
				base.Close();
			}
		}

		private void txtGenericJobsFolder_TextChanged(object sender, EventArgs e)
		{
			this.EnableSave();
		}

		private void EnableSave()
		{
			this._needSave = true;
			this.btnSave.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout and event wiring for the controls.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigGenericJobs));
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.label14 = new System.Windows.Forms.Label();
			this.btnGenericJobsFolder = new System.Windows.Forms.Button();
			this.txtGenericJobsFolder = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.chkGenericJobs = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox5
			// 
			this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
			this.pictureBox5.Location = new System.Drawing.Point(10, 12);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(32, 32);
			this.pictureBox5.TabIndex = 23;
			this.pictureBox5.TabStop = false;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(48, 12);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(264, 40);
			this.label14.TabIndex = 18;
			this.label14.Tag = "LabelParametersGenericJobs";
			this.label14.Text = "Configura os parâmetros para o funcionamento da importação de formato padrão no Host.";
			// 
			// btnGenericJobsFolder
			// 
			this.btnGenericJobsFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGenericJobsFolder.Location = new System.Drawing.Point(295, 123);
			this.btnGenericJobsFolder.Name = "btnGenericJobsFolder";
			this.btnGenericJobsFolder.Size = new System.Drawing.Size(24, 20);
			this.btnGenericJobsFolder.TabIndex = 22;
			this.btnGenericJobsFolder.Text = "...";
			this.btnGenericJobsFolder.Click += new System.EventHandler(this.btnGenericJobsFolder_Click);
			// 
			// txtGenericJobsFolder
			// 
			this.txtGenericJobsFolder.Location = new System.Drawing.Point(7, 123);
			this.txtGenericJobsFolder.Name = "txtGenericJobsFolder";
			this.txtGenericJobsFolder.Size = new System.Drawing.Size(280, 20);
			this.txtGenericJobsFolder.TabIndex = 21;
			this.txtGenericJobsFolder.TextChanged += new System.EventHandler(this.txtGenericJobsFolder_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 107);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(288, 16);
			this.label3.TabIndex = 20;
			this.label3.Tag = "WorkFolderGenericJobs";
			this.label3.Text = "Pasta de trabalho do importador de formato padrão:";
			// 
			// chkGenericJobs
			// 
			this.chkGenericJobs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkGenericJobs.Location = new System.Drawing.Point(10, 55);
			this.chkGenericJobs.Name = "chkGenericJobs";
			this.chkGenericJobs.Size = new System.Drawing.Size(309, 40);
			this.chkGenericJobs.TabIndex = 25;
			this.chkGenericJobs.Tag = "ImportPrintJobsGenericJobs";
			this.chkGenericJobs.Text = "Ativar importação de trabalhos de impressão de diferentes origens para o tormeTro." +
    "";
			this.chkGenericJobs.CheckedChanged += new System.EventHandler(this.chkGenericJobs_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(7, 160);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 8);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(259, 174);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(60, 23);
			this.btnSave.TabIndex = 26;
			this.btnSave.Text = "Aplicar";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(193, 174);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(60, 23);
			this.btnCancel.TabIndex = 27;
			this.btnCancel.Text = "Cancelar";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(127, 174);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 23);
			this.btnOK.TabIndex = 28;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FrmConfigGenericJobs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(326, 211);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkGenericJobs);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.btnGenericJobsFolder);
			this.Controls.Add(this.txtGenericJobsFolder);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FrmConfigGenericJobs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trabalhos Genéricos";
			this.Load += new System.EventHandler(this.frmConfigGenericJobs_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
