/*
 * Dialog that loads the Cypress import settings and the shared blocked-user settings into its
 * fields, uses btnSave.Enabled as the flag that something changed, and writes the values back in
 * btnSave_Click. Every text box and the check box set that flag. Apply saves and then disables
 * itself, and OK saves and closes only if the save succeeded or there was nothing to save. Blocked
 * users are edited in a separate FManagerBlockedUsers dialog and held in two fields until saved.
 */
using System;
using System.IO;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.ErpSettings;

namespace JalvaTec.tormeTro.Host.Business.Integrations.UI
{
	/// <summary>
	/// Settings of the Cypress integration (<see cref="ErpCypress"/>): the folder the jobs file
	/// and the queues file are read from, their names, the domain given to the users and the
	/// blocked users. Saved like the SAP dialog: only when something changed, and with import
	/// off only the flag is stored.
	/// </summary>
	public class frmConfigErpCypress : Form
	{
		/// <summary>
		/// Copies of the blocked-user settings; they are replaced when the users dialog closes with
		/// OK and written only when a save runs with the check box on.
		/// </summary>
		private bool _enableBlockUser;
		private string[] _blockUserList;
		private CheckBox chkCypress;
		private Label lblFolder;
		private TextBox txtCypressFolder;
		private Button btnCypressFolder;
		private Label lblFileName;
		private TextBox txtFileName;
		private Label lblQueuesFileName;
		private TextBox txtQueuesFileName;
		private Label lblDomain;
		private TextBox txtDomain;
		private Button btnUsers;
		private Button btnOK;
		private Button btnCancel;
		private Button btnSave;

		public frmConfigErpCypress()
		{
			InitializeComponent();
		}

		private void frmConfigErpCypress_Load(object sender, EventArgs e)
		{
			chkCypress.Checked = ErpCypressSettings.ErpCypressEnabled;
			txtCypressFolder.Text = ErpCypressSettings.CypressFolder;
			txtFileName.Text = ErpCypressSettings.CypressFileName;
			txtQueuesFileName.Text = ErpCypressSettings.CypressQueuesFileName;
			txtDomain.Text = ErpCypressSettings.CypressDomain;
			_enableBlockUser = Settings.BlockedUsersEnabled;
			_blockUserList = Settings.BlockedUsers;
			btnCancel.Text = ResourceHelper.GetString("Cancel");
			btnSave.Text = ResourceHelper.GetString("Apply");
			ActiveFields(chkCypress.Checked);
			// Setting the fields above fires TextChanged and CheckedChanged, which enable Apply,
			// so resetting it afterwards makes the freshly loaded form count as unchanged.
			btnSave.Enabled = false;
			GlobalizationForms.LocalizeResources(this);
			GlobalizationSettings.InitializeCulture();
		}

		private void ActiveFields(bool status)
		{
			lblFolder.Enabled = status;
			txtCypressFolder.Enabled = status;
			btnCypressFolder.Enabled = status;
			lblFileName.Enabled = status;
			txtFileName.Enabled = status;
			lblQueuesFileName.Enabled = status;
			txtQueuesFileName.Enabled = status;
			lblDomain.Enabled = status;
			txtDomain.Enabled = status;
			btnUsers.Enabled = status;
		}

		private void btnUsers_Click(object sender, EventArgs e)
		{
			FManagerBlockedUsers fManagerBlockedUsers = new FManagerBlockedUsers(_enableBlockUser, _blockUserList);
			// Cancel in the users dialog keeps the previous values and leaves the change flag as
			// it was.
			if (fManagerBlockedUsers.ShowDialog() == DialogResult.OK)
			{
				btnSave.Enabled = true;
				_enableBlockUser = fManagerBlockedUsers.EnableBlockUser;
				_blockUserList = fManagerBlockedUsers.BlockedUserList;
			}
		}

		private void btnCypressFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = ResourceHelper.GetString("ChooseFolderJobs");
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// Filling the box raises TextChanged, which enables Apply.
				txtCypressFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			btnSave_Click(null, null);
			// A failed save leaves Apply enabled, so the form stays open after showing the error;
			// with nothing changed, btnSave_Click does nothing and the form closes.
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
			// With no changes nothing is written.
			if (btnSave.Enabled)
			{
				try
				{
					// Validation runs before any store, so if it throws, no setting is written and
					// Apply stays enabled.
					ValidateFields();
					ErpCypressSettings.ErpCypressEnabled = chkCypress.Checked;
					if (chkCypress.Checked)
					{
						ErpCypressSettings.CypressFolder = txtCypressFolder.Text;
						ErpCypressSettings.CypressFileName = txtFileName.Text;
						ErpCypressSettings.CypressQueuesFileName = txtQueuesFileName.Text;
						ErpCypressSettings.CypressDomain = txtDomain.Text;
						Settings.BlockedUsersEnabled = _enableBlockUser;
						Settings.BlockedUsers = _blockUserList;
					}
					btnSave.Enabled = false;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHelper.GetString("FailedToSaveSettings") + " " + ex.Message, "ERP Cypress", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void ValidateFields()
		{
			if (chkCypress.Checked)
			{
				// The folder is created while validating, before the domain check; an empty or
				// invalid path makes the .NET call throw, and btnSave_Click shows that as a save
				// failure.
				if (!Directory.Exists(txtCypressFolder.Text))
				{
					Directory.CreateDirectory(txtCypressFolder.Text);
				}
				if (string.IsNullOrEmpty(txtDomain.Text))
				{
					throw new Exception(ResourceHelper.GetString("PleaseEnterADomain"));
				}
			}
		}

		private void chkCypress_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking only greys out the dependent fields; their values stay, and they are
			// stored only when the box is checked.
			btnSave.Enabled = true;
			ActiveFields(chkCypress.Checked);
		}

		private void Field_TextChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private static Label NewLabel(string tag, string text, int y)
		{
			return new Label { Location = new System.Drawing.Point(8, y), Size = new System.Drawing.Size(300, 16), Tag = tag, Text = text };
		}

		private TextBox NewTextBox(int y, int width)
		{
			TextBox textBox = new TextBox { Location = new System.Drawing.Point(8, y), Size = new System.Drawing.Size(width, 20) };
			textBox.TextChanged += new EventHandler(Field_TextChanged);
			return textBox;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			chkCypress = new CheckBox { Location = new System.Drawing.Point(8, 12), Size = new System.Drawing.Size(310, 32), Tag = "ImportPrintJobsCypress", Text = "Ativar importação de trabalhos de impressão do Cypress para o tormeTro." };
			chkCypress.CheckedChanged += new EventHandler(chkCypress_CheckedChanged);
			lblFolder = NewLabel("WorkFolderCypress", "Pasta dos arquivos do Cypress:", 52);
			txtCypressFolder = NewTextBox(70, 280);
			btnCypressFolder = new Button { Location = new System.Drawing.Point(294, 70), Size = new System.Drawing.Size(24, 20), Text = "..." };
			btnCypressFolder.Click += new EventHandler(btnCypressFolder_Click);
			lblFileName = NewLabel("CypressFileName", "Arquivo de jobs:", 98);
			txtFileName = NewTextBox(116, 310);
			lblQueuesFileName = NewLabel("CypressQueuesFileName", "Arquivo de filas:", 144);
			txtQueuesFileName = NewTextBox(162, 310);
			lblDomain = NewLabel("Domain", "Domínio:", 190);
			txtDomain = NewTextBox(208, 310);
			btnUsers = new Button { Location = new System.Drawing.Point(8, 240), Size = new System.Drawing.Size(120, 23), Tag = "BlockedUsers", Text = "Usuários bloqueados" };
			btnUsers.Click += new EventHandler(btnUsers_Click);
			btnOK = new Button { Location = new System.Drawing.Point(126, 280), Size = new System.Drawing.Size(60, 23), Text = "OK" };
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(192, 280), Size = new System.Drawing.Size(60, 23), Text = "Cancelar" };
			btnCancel.Click += new EventHandler(btnCancel_Click);
			btnSave = new Button { Location = new System.Drawing.Point(258, 280), Size = new System.Drawing.Size(60, 23), Text = "Aplicar" };
			btnSave.Click += new EventHandler(btnSave_Click);
			ClientSize = new System.Drawing.Size(326, 314);
			Controls.AddRange(new Control[] { chkCypress, lblFolder, txtCypressFolder, btnCypressFolder, lblFileName, txtFileName, lblQueuesFileName, txtQueuesFileName, lblDomain, txtDomain, btnUsers, btnOK, btnCancel, btnSave });
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			Name = "frmConfigErpCypress";
			StartPosition = FormStartPosition.CenterParent;
			Text = "ERP Cypress";
			Load += new EventHandler(frmConfigErpCypress_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
