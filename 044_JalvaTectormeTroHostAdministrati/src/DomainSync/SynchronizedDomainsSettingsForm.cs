/*
 * Shows one row per stored domain connection and keeps the row's settings object in its Tag for
 * Edit and Remove. Each action (add, edit or remove) ends by calling LoadDomains, which reads the
 * whole list again from the settings service. The rows therefore always reflect what was stored,
 * whatever a dialog returned. Edit and Remove are enabled only while exactly one row is selected,
 * and every reload re-checks this.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync
{
    /// <summary>
    /// The synchronized domains (LDAP, Google or Azure connections): listed from
    /// IDomainConnectionSettingsService, added and edited in DomainSyncConfigurationForm, and
    /// removed from the host cache (through the host API) and from the settings.
    /// </summary>
    public class SynchronizedDomainsSettingsForm : Form
    {
        private readonly IDomainConnectionSettingsService _domainConnectionSettingsService;
        /// <summary>
        /// Holds the list from the last successful read, or an empty list after a failed one.
        /// </summary>
        private List<DomainConnectionSettings> _domains;

        private Label lblTitle;
        private Label lblDescription;
        private ListView lvDomains;
        private ColumnHeader columnDomainName;
        private ColumnHeader columnServerAddress;
        private ColumnHeader columnConnectionType;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnRemove;
        private Button btnClose;

        public SynchronizedDomainsSettingsForm()
        {
            GlobalizationSettings.InitializeCulture();
            InitializeComponent();
            SetResources();
            // The service is resolved after the controls are built. The Load handler that first
            // uses it runs only when the form is shown.
            _domainConnectionSettingsService = IoC.GetInstance().Get<IDomainConnectionSettingsService>();
        }

        private void SetResources()
        {
            // Settings.NewAuthentication picks which resource key titles both the window and the
            // heading label.
            Text = lblTitle.Text = Settings.NewAuthentication ? ResourceHelper.GetString("DomainIntegrationTitle") : ResourceHelper.GetString("LdapDomainSync");
            lblDescription.Text = ResourceHelper.GetString("DomainIntegrationDescription");
            columnDomainName.Text = ResourceHelper.GetString("DomainName");
            columnServerAddress.Text = ResourceHelper.GetString("lblDomainServerAddress");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnEdit.Text = ResourceHelper.GetString("Edit");
            btnRemove.Text = ResourceHelper.GetString("Remove");
            btnClose.Text = ResourceHelper.GetString("Close");
        }

        private void SynchronizedDomainsSettingsForm_Load(object sender, EventArgs e)
        {
            LoadDomains();
        }

        private void LoadDomains()
        {
            // The list is cleared before the read, so reloading never duplicates rows, and a
            // failed read leaves it empty.
            lvDomains.Items.Clear();
            try
            {
                _domains = _domainConnectionSettingsService.RetrieveAll();
                foreach (var domain in _domains)
                {
                    // Columns are name, server address and connection type (as its ToString text);
                    // the Tag keeps the settings object for Edit and Remove.
                    lvDomains.Items.Add(new ListViewItem(new[] { domain.DomainName, domain.ServerAddress, domain.LdapConnectionType.ToString() }) { Tag = domain });
                }
            }
            catch (Exception ex)
            {
                _domains = new List<DomainConnectionSettings>();
                MessageBox.Show(ex.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Clearing the rows drops the selection, so this disables Edit and Remove until a row
            // is chosen again.
            EnableButtons(this, EventArgs.Empty);
        }

        private void EnableButtons(object sender, EventArgs e)
        {
            // MultiSelect is off, so the count is 0 or 1 here.
            btnEdit.Enabled = btnRemove.Enabled = lvDomains.SelectedItems.Count == 1;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The dialog's result is ignored; the reload that follows shows whatever it saved.
            using (var form = new DomainSyncConfigurationForm())
            {
                form.ShowDialog(this);
            }
            LoadDomains();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // DoubleClick on the list is also routed here, so the selection is checked again
            // before use.
            if (lvDomains.SelectedItems.Count != 1)
                return;

            // The dialog edits a fresh copy read by name, so a cancelled edit leaves nothing behind.
            var selected = (DomainConnectionSettings)lvDomains.SelectedItems[0].Tag;
            // If Retrieve returns null, the object stored on the row is edited instead.
            using (var form = new DomainSyncConfigurationForm(_domainConnectionSettingsService.Retrieve(selected.DomainName) ?? selected))
            {
                form.ShowDialog(this);
            }
            LoadDomains();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lvDomains.SelectedItems.Count != 1)
                return;

            var selected = (DomainConnectionSettings)lvDomains.SelectedItems[0].Tag;
            // Any answer other than OK leaves everything untouched.
            if (MessageBox.Show(ResourceHelper.GetString("Remove") + ": " + selected.DomainName + "?", Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The synchronized users, groups and accounts go first; the settings are deleted
                // only when the cache has let the domain go.
                IoC.GetInstance().Get<ILdapSyncCacheApiService>().RemoveDomain(selected.DomainName);
                // If Delete throws after the cache removal succeeded, the error is shown and the
                // reload still lists the domain.
                _domainConnectionSettingsService.Delete(selected);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailedToRemoveADomain") + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs in finally, so the wait cursor is reset after a failure too.
                Cursor.Current = Cursors.Default;
            }
            // The list is reloaded after both success and failure, so it shows what actually
            // remains stored.
            LoadDomains();
        }

        /// <summary>
        /// btnClose is the CancelButton, so Esc closes the form with DialogResult OK. The form has
        /// no AcceptButton, and double-clicking a row opens Edit.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(12, 12), Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold) };
            lblDescription = new Label { Location = new Point(12, 32), Size = new Size(520, 30) };
            columnDomainName = new ColumnHeader { Width = 170 };
            columnServerAddress = new ColumnHeader { Width = 200 };
            columnConnectionType = new ColumnHeader { Width = 130, Text = "LDAP" };
            lvDomains = new ListView { Location = new Point(12, 68), Size = new Size(520, 230), View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            lvDomains.Columns.AddRange(new[] { columnDomainName, columnServerAddress, columnConnectionType });
            btnAdd = new Button { Location = new Point(12, 308), Size = new Size(75, 23) };
            btnEdit = new Button { Location = new Point(93, 308), Size = new Size(75, 23) };
            btnRemove = new Button { Location = new Point(174, 308), Size = new Size(75, 23) };
            btnClose = new Button { Location = new Point(457, 308), Size = new Size(75, 23), DialogResult = DialogResult.OK };

            lvDomains.SelectedIndexChanged += EnableButtons;
            lvDomains.DoubleClick += btnEdit_Click;
            btnAdd.Click += btnAdd_Click;
            btnEdit.Click += btnEdit_Click;
            btnRemove.Click += btnRemove_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblTitle, lblDescription, lvDomains, btnAdd, btnEdit, btnRemove, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(544, 343);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SynchronizedDomainsSettingsForm";
            Load += SynchronizedDomainsSettingsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
