/*
 * A modal dialog for the Novell job-import settings that reads NovellSettings on Load, lets the
 * user change the enable flag, the backup flag, the work folder, the domain and a list of blocked
 * titles, and writes them back on Apply or OK. btnSave.Enabled doubles as the "unsaved changes"
 * flag. Every edit handler sets it, a successful save clears it, and btnOK_Click reads it to
 * decide whether to close. Title edits go to the in-memory blockedTitles list, and the list view
 * is rebuilt from it after each change. Unchecking chkNovell greys out the other fields and stores
 * only the enable flag on save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using Resources = JalvaTec.Core.Globalization.ResourceHelper;

namespace JalvaTec.tormeTro.Host.Business.Integrations.UI
{
    /// <summary>
    /// Cadastro de parâmetros de configuração
    /// </summary>
    public class frmConfigNovell : Form
    {
        /// <summary>
        /// Working copy of the blocked titles; NovellSettings only receives it as an array on a
        /// successful save with Novell enabled.
        /// </summary>
        List<string> blockedTitles;
        Button btnSave;
        Button btnCancel;
        private Button btnOK;
        private GroupBox groupBox1;
        private CheckBox chkNovell;
        private Label label11;
        private PictureBox pictureBox13;
        private GroupBox grpNovelPluginTitlesDisable;
        private Button btnRemoveTitleNovell;
        private Button btnAddTitleNovell;
        private TextBox txtAddTitleNovell;
        private ListView lstTitleNovell;
        private Label label43;
        private TextBox txtDomainNovell;
        private CheckBox chkHistoryNovell;
        private Button btnSearchNovell;
        private TextBox txtFolderNovell;
        private Label label42;

        /// <summary>
        /// Construtor simples
        /// </summary>
        public frmConfigNovell()
        {
            InitializeComponent();
        }

        private IContainer components;

        /// <summary>
        /// Libera atarefas quando a janela é fechada
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Método usado pelo Designer para inicializar os componentes de tela
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigNovell));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkNovell = new System.Windows.Forms.CheckBox();
            this.grpNovelPluginTitlesDisable = new System.Windows.Forms.GroupBox();
            this.btnRemoveTitleNovell = new System.Windows.Forms.Button();
            this.btnAddTitleNovell = new System.Windows.Forms.Button();
            this.txtAddTitleNovell = new System.Windows.Forms.TextBox();
            this.lstTitleNovell = new System.Windows.Forms.ListView();
            this.label43 = new System.Windows.Forms.Label();
            this.txtDomainNovell = new System.Windows.Forms.TextBox();
            this.chkHistoryNovell = new System.Windows.Forms.CheckBox();
            this.btnSearchNovell = new System.Windows.Forms.Button();
            this.txtFolderNovell = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpNovelPluginTitlesDisable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(4, 336);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 8);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // chkNovell
            // 
            this.chkNovell.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkNovell.Location = new System.Drawing.Point(12, 55);
            this.chkNovell.Name = "chkNovell";
            this.chkNovell.Size = new System.Drawing.Size(296, 28);
            this.chkNovell.TabIndex = 29;
            this.chkNovell.Tag = "ImportJobsNovell";
            this.chkNovell.Text = "Ativar importação para o tormeTro dos dados de impressão do ambiente Novell.";
            this.chkNovell.CheckedChanged += new System.EventHandler(this.chkNovell_CheckedChanged);
            // 
            // grpNovelPluginTitlesDisable
            // 
            this.grpNovelPluginTitlesDisable.Controls.Add(this.btnRemoveTitleNovell);
            this.grpNovelPluginTitlesDisable.Controls.Add(this.btnAddTitleNovell);
            this.grpNovelPluginTitlesDisable.Controls.Add(this.txtAddTitleNovell);
            this.grpNovelPluginTitlesDisable.Controls.Add(this.lstTitleNovell);
            this.grpNovelPluginTitlesDisable.Location = new System.Drawing.Point(4, 194);
            this.grpNovelPluginTitlesDisable.Name = "grpNovelPluginTitlesDisable";
            this.grpNovelPluginTitlesDisable.Size = new System.Drawing.Size(328, 136);
            this.grpNovelPluginTitlesDisable.TabIndex = 106;
            this.grpNovelPluginTitlesDisable.TabStop = false;
            this.grpNovelPluginTitlesDisable.Tag = "TitlesDisable";
            this.grpNovelPluginTitlesDisable.Text = "Desabilitar títulos";
            // 
            // btnRemoveTitleNovell
            // 
            this.btnRemoveTitleNovell.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRemoveTitleNovell.Location = new System.Drawing.Point(248, 40);
            this.btnRemoveTitleNovell.Name = "btnRemoveTitleNovell";
            this.btnRemoveTitleNovell.Size = new System.Drawing.Size(72, 20);
            this.btnRemoveTitleNovell.TabIndex = 3;
            this.btnRemoveTitleNovell.Tag = "Remove";
            this.btnRemoveTitleNovell.Text = "Remover";
            this.btnRemoveTitleNovell.Click += new System.EventHandler(this.btnRemoveTitleNovell_Click);
            // 
            // btnAddTitleNovell
            // 
            this.btnAddTitleNovell.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAddTitleNovell.Location = new System.Drawing.Point(248, 16);
            this.btnAddTitleNovell.Name = "btnAddTitleNovell";
            this.btnAddTitleNovell.Size = new System.Drawing.Size(72, 20);
            this.btnAddTitleNovell.TabIndex = 1;
            this.btnAddTitleNovell.Tag = "Add";
            this.btnAddTitleNovell.Text = "Adicionar";
            this.btnAddTitleNovell.Click += new System.EventHandler(this.btnAddTitleNovell_Click);
            // 
            // txtAddTitleNovell
            // 
            this.txtAddTitleNovell.Location = new System.Drawing.Point(8, 16);
            this.txtAddTitleNovell.Name = "txtAddTitleNovell";
            this.txtAddTitleNovell.Size = new System.Drawing.Size(236, 20);
            this.txtAddTitleNovell.TabIndex = 0;
            this.txtAddTitleNovell.Tag = "\'\'";
            this.txtAddTitleNovell.TextChanged += new System.EventHandler(this.txtAddTitleNovell_TextChanged);
            // 
            // lstTitleNovell
            // 
            this.lstTitleNovell.Location = new System.Drawing.Point(8, 40);
            this.lstTitleNovell.MultiSelect = false;
            this.lstTitleNovell.Name = "lstTitleNovell";
            this.lstTitleNovell.Size = new System.Drawing.Size(236, 88);
            this.lstTitleNovell.TabIndex = 2;
            this.lstTitleNovell.UseCompatibleStateImageBehavior = false;
            this.lstTitleNovell.View = System.Windows.Forms.View.List;
            this.lstTitleNovell.SelectedIndexChanged += new System.EventHandler(this.lstTitleNovell_SelectedIndexChanged);
            // 
            // label43
            // 
            this.label43.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label43.Location = new System.Drawing.Point(12, 152);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(96, 16);
            this.label43.TabIndex = 104;
            this.label43.Tag = "Domain";
            this.label43.Text = "Domínio:";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDomainNovell
            // 
            this.txtDomainNovell.Location = new System.Drawing.Point(12, 168);
            this.txtDomainNovell.Name = "txtDomainNovell";
            this.txtDomainNovell.Size = new System.Drawing.Size(248, 20);
            this.txtDomainNovell.TabIndex = 105;
            this.txtDomainNovell.Tag = "";
            this.txtDomainNovell.TextChanged += new System.EventHandler(this.txtDomainNovell_TextChanged);
            // 
            // chkHistoryNovell
            // 
            this.chkHistoryNovell.Location = new System.Drawing.Point(12, 131);
            this.chkHistoryNovell.Name = "chkHistoryNovell";
            this.chkHistoryNovell.Size = new System.Drawing.Size(320, 16);
            this.chkHistoryNovell.TabIndex = 103;
            this.chkHistoryNovell.Tag = "EnableBackupFilesBeforeProcess";
            this.chkHistoryNovell.Text = "Habilitar backup dos arquivos processados.";
            this.chkHistoryNovell.CheckedChanged += new System.EventHandler(this.chkHistoryNovell_CheckedChanged);
            // 
            // btnSearchNovell
            // 
            this.btnSearchNovell.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearchNovell.Location = new System.Drawing.Point(306, 105);
            this.btnSearchNovell.Name = "btnSearchNovell";
            this.btnSearchNovell.Size = new System.Drawing.Size(24, 20);
            this.btnSearchNovell.TabIndex = 102;
            this.btnSearchNovell.Tag = "\'...\'";
            this.btnSearchNovell.Text = "...";
            this.btnSearchNovell.Click += new System.EventHandler(this.btnSearchNovell_Click);
            // 
            // txtFolderNovell
            // 
            this.txtFolderNovell.Location = new System.Drawing.Point(12, 105);
            this.txtFolderNovell.Name = "txtFolderNovell";
            this.txtFolderNovell.Size = new System.Drawing.Size(288, 20);
            this.txtFolderNovell.TabIndex = 101;
            this.txtFolderNovell.Tag = "";
            this.txtFolderNovell.TextChanged += new System.EventHandler(this.txtFolderNovell_TextChanged);
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(12, 86);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(304, 16);
            this.label42.TabIndex = 100;
            this.label42.Tag = "WorkFolderGenericJobs";
            this.label42.Text = "Pasta de trabalho do importador de Jobs:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(50, 12);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(264, 40);
            this.label11.TabIndex = 98;
            this.label11.Tag = "ConfigNovell";
            this.label11.Text = "Configura parâmetros para o funcionamento de importação de jobs do ambiente Novell" +
    ".";
            // 
            // pictureBox13
            // 
            this.pictureBox13.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox13.Image")));
            this.pictureBox13.Location = new System.Drawing.Point(12, 12);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(32, 32);
            this.pictureBox13.TabIndex = 107;
            this.pictureBox13.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(140, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 26);
            this.btnOK.TabIndex = 110;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(272, 350);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 26);
            this.btnSave.TabIndex = 108;
            this.btnSave.Text = "Aplicar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(206, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 26);
            this.btnCancel.TabIndex = 109;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // frmConfigNovell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 384);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpNovelPluginTitlesDisable);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.txtDomainNovell);
            this.Controls.Add(this.chkHistoryNovell);
            this.Controls.Add(this.btnSearchNovell);
            this.Controls.Add(this.txtFolderNovell);
            this.Controls.Add(this.label42);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.pictureBox13);
            this.Controls.Add(this.chkNovell);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmConfigNovell";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Novell";
            this.Load += new System.EventHandler(this.frmConfigNovell_Load);
            this.grpNovelPluginTitlesDisable.ResumeLayout(false);
            this.grpNovelPluginTitlesDisable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Carrega as definições de parâmetros na tela
        /// </summary>
        private void frmConfigNovell_Load(object sender, EventArgs e)
        {
            GlobalizationForms.LocalizeResources(this);
            GlobalizationSettings.InitializeCulture();
            // The list must exist before the next line, because setting chkNovell.Checked to true
            // fires chkNovell_CheckedChanged, which reaches LoadBlockedTitleList and iterates this
            // list.
            blockedTitles = new List<string>();
            chkNovell.Checked = NovellSettings.NovellEnabled;
            chkHistoryNovell.Checked = NovellSettings.NovellEnabledHistory;
            txtFolderNovell.Text = NovellSettings.NovellFolder;
            txtDomainNovell.Text = NovellSettings.NovellDomain;
            blockedTitles.AddRange(NovellSettings.NovellBlockedTitle);
            btnSave.Text = Resources.GetString("Apply");
            btnCancel.Text = Resources.GetString("Cancel");
            ActiveControls(chkNovell.Checked);
            grpNovelPluginTitlesDisable.Text = Resources.GetString("TitlesDisable");
            // The assignments above can fire the CheckedChanged and TextChanged handlers, which
            // set btnSave.Enabled, so it is reset here so the form opens with no pending change.
            btnSave.Enabled = false;
            btnAddTitleNovell.Enabled = false;
            btnRemoveTitleNovell.Enabled = false;
            LoadBlockedTitleList();
        }



        /// <summary>
        /// Habilita desabilita campos
        /// </summary>
        private void ActiveControls(Boolean status)
        {
            // Disabling clears only the list view, not blockedTitles, so checking the box again
            // restores the same titles.
            if (status)
                LoadBlockedTitleList();
            else
                lstTitleNovell.Items.Clear();

            chkHistoryNovell.Enabled = status;
            txtFolderNovell.Enabled = status;
            txtDomainNovell.Enabled = status;
            label43.Enabled = status;
            lstTitleNovell.Enabled = status;
            // The add and remove buttons sit inside this group, so disabling the group also
            // disables them.
            grpNovelPluginTitlesDisable.Enabled = status;
            btnSearchNovell.Enabled = status;
        }

        /// <summary>
        /// Carrega a lista de titulos bloqueados
        /// </summary>
        private void LoadBlockedTitleList()
        {
            lstTitleNovell.Items.Clear();
            foreach (var t in blockedTitles)
                lstTitleNovell.Items.Add(t);
        }

        /// <summary>
        /// Adicionando novo titulo a lista de titulos bloqueados.
        /// </summary>
        private void btnAddTitleNovell_Click(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
            // There is no duplicate check, so adding the same text twice stores two entries.
            blockedTitles.Add(txtAddTitleNovell.Text);
            // Clearing the text fires txtAddTitleNovell_TextChanged, which disables the add button
            // until something new is typed.
            txtAddTitleNovell.Text = string.Empty;
            LoadBlockedTitleList();
        }

        /// <summary>
        /// Habilita ou desabilita a botão de adicionar descrição de titulo.
        /// </summary>
        private void txtAddTitleNovell_TextChanged(object sender, EventArgs e)
        {
            btnAddTitleNovell.Enabled = !string.IsNullOrEmpty(txtAddTitleNovell.Text);
        }


        /// <summary>
        /// Verifica se existe algum intem selecionado e habilita ou desabilita o botão de remover.
        /// </summary>
        private void lstTitleNovell_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemoveTitleNovell.Enabled = lstTitleNovell.SelectedItems.Count > 0;
        }

        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Removendo item selecionado da lista de titulos bloqueados.
        /// </summary>
        private void btnRemoveTitleNovell_Click(object sender, EventArgs e)
        {
            if (lstTitleNovell.SelectedItems.Count > 0)
            {
                btnSave.Enabled = true;
                // MultiSelect is false, so index 0 is the only selection; List.Remove drops only
                // the first matching string, so with two copies of "X" one click leaves one "X".
                blockedTitles.Remove(lstTitleNovell.SelectedItems[0].Text);
                LoadBlockedTitleList();
                // The rebuilt list has no selection, so the button is disabled to match.
                btnRemoveTitleNovell.Enabled = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
           // The save runs only if something changed. If it fails, the error box is shown and the
           // form stays open.
           this.btnSave_Click_1(sender, e);
           if (!btnSave.Enabled)
               this.Close();
        }

        /// <summary>
        /// Salva as definições de parâmetros.
        /// </summary>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            // When nothing has changed this is a no-op, which lets btnOK_Click call it
            // unconditionally.
            if (btnSave.Enabled)
            {
                try
                {
                    // Validation throws before any setting is written, but it may already have
                    // created the work folder.
                    ValidateFields();

                    NovellSettings.NovellEnabled = chkNovell.Checked;
					// With Novell disabled, the backup flag, folder, domain and titles keep their
					// previously stored values.
					if (chkNovell.Checked)
					{
						NovellSettings.NovellEnabledHistory = chkHistoryNovell.Checked;
						NovellSettings.NovellFolder = txtFolderNovell.Text;
						NovellSettings.NovellDomain = txtDomainNovell.Text;
						NovellSettings.NovellBlockedTitle = blockedTitles.ToArray();
                    }


                    // The flag is cleared only after every write succeeded; on an exception it
                    // stays set and the user can retry.
                    btnSave.Enabled = false;
                }
                catch (Exception ex)
                {
                    // The exception text is appended straight after the localized resource text.
                    MessageBox.Show(Resources.GetString("FailedToSaveSettings") + ex.Message, "Novell",MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The folder check runs before the domain check. An empty folder makes
        /// Directory.CreateDirectory throw an ArgumentException, whose message is what the user
        /// sees. A missing folder is created rather than rejected.
        /// </summary>
        private void ValidateFields()
        {
            // Definições do plugin de importação: Novell
			if (chkNovell.Checked)
			{
				// Diretório trabalho
				if (!Directory.Exists(txtFolderNovell.Text))
					Directory.CreateDirectory(txtFolderNovell.Text);

				// Domínio
				if (string.IsNullOrEmpty(txtDomainNovell.Text))
					throw new Exception(Resources.GetString("PleaseEnterADomain"));
            }
        }


        private void btnSearchNovell_Click(object sender, EventArgs e)
        {
            // The browser always starts at the root of C:, not at the current folder text.
            // Choosing OK sets the text, and its TextChanged handler marks the form as changed.
            var folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = Resources.GetString("ChooseFolderJobs");
            folderBrowser.SelectedPath = @"C:\";
            if (folderBrowser.ShowDialog() == DialogResult.OK)
                txtFolderNovell.Text = folderBrowser.SelectedPath;
        }

        private void chkNovell_CheckedChanged(object sender, EventArgs e)
        {
            // Toggles the dependent fields and marks a change, whichever way the box moved.
            ActiveControls(chkNovell.Checked);
            btnSave.Enabled = true;
        }

        private void txtFolderNovell_TextChanged(object sender, EventArgs e)
        {
            // Any keystroke marks a change, even one that restores the original value.
            btnSave.Enabled = true;
        }

        private void txtDomainNovell_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Habilita botão de salvar.
        /// </summary>
        private void chkHistoryNovell_CheckedChanged(object sender, EventArgs e)
        {
            // Only marks a change; the value is stored only if Novell is enabled when saving.
            btnSave.Enabled = true;
        }
    }
}
