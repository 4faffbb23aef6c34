/*
 * On Load it applies the localized texts, then fills the list view and the combo box from one call
 * to HttpCredential.GetAllHttpCredential and selects the stored default. A choice in the combo
 * writes Settings.DefaultHttpCredential at once; Close only dismisses the dialog. After the add
 * dialog returns anything but Cancel, both lists and the selection are rebuilt from a fresh read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    /// <summary>
    /// Lists the HTTP credentials the monitor uses to read printers' web pages, adds new ones and
    /// chooses the default one that new printers get (Settings.DefaultHttpCredential). In cloud
    /// monitoring mode the list is read-only.
    /// </summary>
    public class FormHttpCredentials : Form
    {
        /// <summary>
        /// Set after InitializeComponent and read only on Load, where it disables Add and the
        /// combo; the list is still filled.
        /// </summary>
        private readonly bool _disableEdit;
        private List<HttpCredential> _credentials;

        private Label lblHttpCredentialsList;
        private ListView lvHttpCredentials;
        private ColumnHeader columnName;
        private ColumnHeader columnUser;
        private Label lblDefaultHttpCredential;
        private ComboBox cmbHttpCredentials;
        private Button btnAdd;
        private Button btnClose;

        public FormHttpCredentials(bool disableEdit)
        {
            InitializeComponent();
            _disableEdit = disableEdit;
        }

        private void FormHttpCredentials_Load(object sender, EventArgs e)
        {
            LoadResourcesHelp();
            RefreshCredentials();
            btnAdd.Enabled = !_disableEdit;
            cmbHttpCredentials.Enabled = !_disableEdit;
        }

        private void LoadResourcesHelp()
        {
            Text = ResourceHelper.GetString("HttpCredential");
            lblHttpCredentialsList.Text = ResourceHelper.GetString("KeepTheListAlwaysUpdated");
            lblDefaultHttpCredential.Text = ResourceHelper.GetString("SelectTheCredentilaHttp") + " :";
            columnName.Text = ResourceHelper.GetString("Name");
            columnUser.Text = ResourceHelper.GetString("User");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnClose.Text = ResourceHelper.GetString("Close");
        }

        private void RefreshCredentials()
        {
            _credentials = HttpCredential.GetAllHttpCredential();

            lvHttpCredentials.Items.Clear();
            cmbHttpCredentials.Items.Clear();
            foreach (var credential in _credentials)
            {
                // The list and the combo get the same credentials in the same order, and an empty
                // user name shows as "-". The combo holds the HttpCredential objects themselves
                // and, with no DisplayMember set, shows their ToString text.
                lvHttpCredentials.Items.Add(new ListViewItem(new[] { credential.Name, string.IsNullOrEmpty(credential.UserName) ? "-" : credential.UserName }));
                cmbHttpCredentials.Items.Add(credential);
            }

            // Selecting raises SelectedIndexChanged, which writes back the same default.
            var defaultCredential = HttpCredential.GetDefault();
            if (defaultCredential != null)
                cmbHttpCredentials.SelectedItem = _credentials.Find(c => c.Id == defaultCredential.Id);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (var formAdd = new FormAddNewHttp())
            {
                if (formAdd.ShowDialog() != DialogResult.Cancel)
                    RefreshCredentials();
            }
        }

        private void cmbHttpCredentials_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The null check keeps a cleared selection from writing a null default.
            if (cmbHttpCredentials.SelectedItem != null)
                Settings.DefaultHttpCredential = cmbHttpCredentials.SelectedItem as HttpCredential;
        }

        private void InitializeComponent()
        {
            lblHttpCredentialsList = new Label { AutoSize = true, Location = new Point(12, 12) };
            columnName = new ColumnHeader { Text = "Name", Width = 200 };
            columnUser = new ColumnHeader { Text = "User", Width = 200 };
            lvHttpCredentials = new ListView { Location = new Point(12, 32), Size = new Size(420, 200), View = View.Details, FullRowSelect = true, HideSelection = false };
            lvHttpCredentials.Columns.AddRange(new[] { columnName, columnUser });
            lblDefaultHttpCredential = new Label { AutoSize = true, Location = new Point(12, 246) };
            cmbHttpCredentials = new ComboBox { Location = new Point(12, 264), Size = new Size(250, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            btnAdd = new Button { Text = "Add", Location = new Point(357, 238), Size = new Size(75, 23) };
            btnClose = new Button { Text = "Close", Location = new Point(357, 300), Size = new Size(75, 23), DialogResult = DialogResult.OK };

            btnAdd.Click += btnAdd_Click;
            cmbHttpCredentials.SelectedIndexChanged += cmbHttpCredentials_SelectedIndexChanged;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblHttpCredentialsList, lvHttpCredentials, lblDefaultHttpCredential, cmbHttpCredentials, btnAdd, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(444, 335);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FormHttpCredentials";
            Load += FormHttpCredentials_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
