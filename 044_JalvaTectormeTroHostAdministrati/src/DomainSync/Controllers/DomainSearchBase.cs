/*
 * The control edits the DomainConnectionSettings passed to its constructor in place: each add,
 * update, remove and radio change writes straight to SyncSettings.BasesOfSearch or
 * UseCustomBaseOfSearchFilter and mirrors it in listCustomFilter. btnCheck_Click fills
 * BasesDNWithError, which update and remove then trim. After each of these, UpdateFailedFilterLink
 * recounts that list on the link label and paints matching items red. EnableCustomFilter
 * recomputes which controls are usable after every change of mode or selection, and the LDAP cache
 * service is taken from the IoC container rather than passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    /// <summary>
    /// Filters page of the domain sync dialog: the search bases (DNs) the sync reads from. Either
    /// the domain's base DN alone is used, or a custom list kept in SyncSettings.BasesOfSearch.
    /// Check compares the list with the DNs the directory server returns; the ones it does not
    /// know are kept in BasesDNWithError and lblFailedFilter leads to the page that fixes them.
    /// </summary>
    public class DomainSearchBase : UserControl
    {
        private readonly DomainConnectionSettings _domainConnectionSettings;
        private readonly ILdapSyncCacheApiService _ldapSyncCacheApiService;

        private GroupBox Printer;
        private Label lblTitle;
        private Label lblDescription;
        private RadioButton rbUseBaseDN;
        private RadioButton rbUseCustomFilter;
        private MyListView listCustomFilter;
        private TextBox txtFilter;
        private Button btnAdd;
        private Button btnUpdate;
        private Button btnRemove;
        private Button btnCheck;
        /// <summary>
        /// Public field; this control sets its text and visibility but wires no click handler to
        /// it.
        /// </summary>
        public LinkLabel lblFailedFilter;

        /// <summary>
        /// Search bases the directory server did not return on the last check. The failed-filters
        /// page edits this same list.
        /// </summary>
        public List<string> BasesDNWithError { get; set; }

        public DomainSearchBase(DomainConnectionSettings domainConnectionSettings)
        {
            // Must run before SetResources, which writes texts onto the controls created here.
            InitializeComponent();
            SetResources();

            _domainConnectionSettings = domainConnectionSettings;
            // Resolved from the container once per control and used only by btnCheck_Click.
            _ldapSyncCacheApiService = IoC.GetInstance().Get<ILdapSyncCacheApiService>();
            BasesDNWithError = new List<string>();

            // A width of -1 sizes the column to its longest item.
            listCustomFilter.Columns.Add("filters", -1, HorizontalAlignment.Left);
            // The view starts as a copy of the saved list; later edits change both in step so
            // their texts stay identical.
            foreach (var baseOfSearch in _domainConnectionSettings.SyncSettings.BasesOfSearch)
            {
                listCustomFilter.Items.Add(baseOfSearch);
            }

            // CheckedChanged is already wired, so turning the radio on here runs
            // rbUseCustomFilter_CheckedChanged; when the setting is false the radio stays at its
            // default false and nothing is cleared.
            rbUseCustomFilter.Checked = _domainConnectionSettings.SyncSettings.UseCustomBaseOfSearchFilter;
            rbUseBaseDN.Checked = !rbUseCustomFilter.Checked;
            EnableCustomFilter();
        }

        private void SetResources()
        {
            lblTitle.Text = ResourceHelper.GetString("FiltersTabName");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnUpdate.Text = ResourceHelper.GetString("Update");
            btnRemove.Text = ResourceHelper.GetString("Remove");
        }

        /// <summary>
        /// ParentForm is set only once the control sits in the dialog, so registration waits for
        /// Load.
        /// </summary>
        private void DomainSearchBase_Load(object sender, EventArgs e)
        {
            ((DomainSyncConfigurationForm)ParentForm).RegisterControllers(new Control[] { rbUseBaseDN, rbUseCustomFilter, listCustomFilter, btnUpdate });
        }

        private void rbUseCustomFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Written at once into the shared settings object, not held back until the dialog
            // saves.
            _domainConnectionSettings.SyncSettings.UseCustomBaseOfSearchFilter = rbUseCustomFilter.Checked;

            // With the base DN alone the list is emptied; saving then puts the base DN back as
            // the only search base.
            if (!rbUseCustomFilter.Checked)
            {
                // Settings, view and error list are all emptied together, so no stale error count
                // can remain once the list is gone.
                _domainConnectionSettings.SyncSettings.BasesOfSearch.Clear();
                listCustomFilter.Items.Clear();
                BasesDNWithError.Clear();
                lblFailedFilter.Visible = false;
            }

            EnableCustomFilter();
        }

        private void EnableCustomFilter()
        {
            // Chained assignment: all four controls take the radio's state in one statement.
            listCustomFilter.Enabled = txtFilter.Enabled = btnAdd.Enabled = btnCheck.Enabled = rbUseCustomFilter.Checked;
            // Update needs exactly one selection because btnUpdate_Click reads SelectedItems[0];
            // Remove works on any number.
            btnUpdate.Enabled = rbUseCustomFilter.Checked && listCustomFilter.SelectedItems.Count == 1;
            btnRemove.Enabled = rbUseCustomFilter.Checked && listCustomFilter.SelectedItems.Count > 0;
        }

        private void listCustomFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableCustomFilter();

            // A single selection copies its text into the box for editing; with several selected
            // the box is left as it was.
            if (listCustomFilter.SelectedItems.Count == 1)
                txtFilter.Text = listCustomFilter.SelectedItems[0].Text;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var filter = txtFilter.Text.Trim();

            // Blank input and a path already listed (ignoring case) are ignored.
            if (string.IsNullOrWhiteSpace(filter) ||
                _domainConnectionSettings.SyncSettings.BasesOfSearch.Any(b => b.Equals(filter, StringComparison.InvariantCultureIgnoreCase)))
                return;

            _domainConnectionSettings.SyncSettings.BasesOfSearch.Add(filter);
            listCustomFilter.Items.Add(filter);
            // Width -1 resizes the column to the new longest entry.
            listCustomFilter.Columns[0].Width = -1;
            txtFilter.Text = string.Empty;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Safe to index only because btnUpdate is enabled just when one item is selected.
            var selectedFilter = listCustomFilter.SelectedItems[0].Text;
            var updatedFilter = txtFilter.Text.Trim();

            if (string.IsNullOrWhiteSpace(updatedFilter))
                return;

            // IndexOf matches exact text, which holds because the view item was filled from this
            // same list.
            var selectedIndex = _domainConnectionSettings.SyncSettings.BasesOfSearch.IndexOf(selectedFilter);
            _domainConnectionSettings.SyncSettings.BasesOfSearch[selectedIndex] = updatedFilter;
            listCustomFilter.SelectedItems[0].Text = updatedFilter;
            // The old path is dropped from the errors; the new one counts as unchecked. For
            // example errors [OU=A, OU=B] with OU=A renamed to OU=C leave [OU=B] and a count of 1.
            BasesDNWithError.Remove(selectedFilter);
            UpdateFailedFilterLink();

            listCustomFilter.Columns[0].Width = -1;
            txtFilter.Text = string.Empty;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Each selected path is removed from the settings, the error list and the view.
            foreach (ListViewItem baseDN in listCustomFilter.SelectedItems)
            {
                _domainConnectionSettings.SyncSettings.BasesOfSearch.Remove(baseDN.Text);
                BasesDNWithError.Remove(baseDN.Text);
                listCustomFilter.Items.Remove(baseDN);
            }

            txtFilter.Text = string.Empty;
            UpdateFailedFilterLink();
            // The selection is now empty, so this turns Update and Remove off again.
            EnableCustomFilter();
        }

        /// <summary>
        /// Asks the directory server, through the host API, for the DNs of the domain and keeps
        /// the listed search bases it does not return (compared ignoring case).
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var result = _ldapSyncCacheApiService.FetchDomainDNs(_domainConnectionSettings);
                if (result.IsFailure)
                    throw result.Failure;

                // The comparer ignores case, so a listed "dc=corp,dc=local" matches a returned
                // "DC=corp,DC=local" and is not flagged.
                var domainDNs = new HashSet<string>(result.Success, StringComparer.InvariantCultureIgnoreCase);

                // Cleared first so each check replaces the last result instead of adding to it.
                BasesDNWithError.Clear();
                BasesDNWithError.AddRange(_domainConnectionSettings.SyncSettings.BasesOfSearch.Where(b => !domainDNs.Contains(b)));
                UpdateFailedFilterLink();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{ResourceHelper.GetString("FetchDNsFailed")}: {ex.Message}", ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the wait cursor never stays.
                Cursor.Current = Cursors.Default;
            }
        }

        private void UpdateFailedFilterLink()
        {
            // The label reads the resource text and the count, for example ": 2" after it, and is
            // hidden at 0.
            lblFailedFilter.Text = string.Format("{0}: {1}", ResourceHelper.GetString("PendingFiltersToManage"), BasesDNWithError.Count);
            lblFailedFilter.Visible = BasesDNWithError.Count > 0;

            foreach (ListViewItem item in listCustomFilter.Items)
            {
                // List Contains is case-sensitive, but entries come from BasesOfSearch itself, so
                // the texts match exactly.
                item.ForeColor = BasesDNWithError.Contains(item.Text) ? Color.Red : SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Builds the controls in code and wires the handlers before they are added, so changes
        /// made in the constructor already reach them.
        /// </summary>
        private void InitializeComponent()
        {
            Printer = new GroupBox { Location = new Point(22, 69), Size = new Size(461, 10), TabStop = false };
            lblTitle = new Label { AutoSize = true, Location = new Point(13, 12), Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold), Text = "Filters" };
            lblDescription = new Label { Location = new Point(23, 39), Size = new Size(445, 30), Text = "Directory paths (DN) the synchronization searches." };
            rbUseBaseDN = new RadioButton { AutoSize = true, Location = new Point(32, 90), Text = "Use the base DN of the domain", Name = "rbUseBaseDN" };
            rbUseCustomFilter = new RadioButton { AutoSize = true, Location = new Point(32, 113), Text = "Use these search bases:", Name = "rbUseCustomFilter" };
            listCustomFilter = new MyListView
            {
                Location = new Point(32, 140), Size = new Size(436, 210), FullRowSelect = true, HideSelection = false,
                HeaderStyle = ColumnHeaderStyle.None, View = View.Details, Name = "listCustomFilter"
            };
            txtFilter = new TextBox { Location = new Point(32, 360), Size = new Size(436, 20), Name = "txtFilter" };
            btnCheck = new Button { Location = new Point(32, 390), Size = new Size(75, 23), Text = "Check", Name = "btnCheck" };
            btnAdd = new Button { Location = new Point(231, 390), Size = new Size(75, 23), Text = "Add", Name = "btnAdd" };
            btnUpdate = new Button { Location = new Point(312, 390), Size = new Size(75, 23), Text = "Update", Name = "btnUpdate" };
            btnRemove = new Button { Location = new Point(393, 390), Size = new Size(75, 23), Text = "Remove", Name = "btnRemove" };
            lblFailedFilter = new LinkLabel { AutoSize = true, Location = new Point(29, 420), Visible = false, Name = "lblFailedFilter" };

            rbUseCustomFilter.CheckedChanged += rbUseCustomFilter_CheckedChanged;
            listCustomFilter.SelectedIndexChanged += listCustomFilter_SelectedIndexChanged;
            btnAdd.Click += btnAdd_Click;
            btnUpdate.Click += btnUpdate_Click;
            btnRemove.Click += btnRemove_Click;
            btnCheck.Click += btnCheck_Click;

            SuspendLayout();
            Controls.AddRange(new Control[] { lblFailedFilter, btnCheck, btnRemove, btnUpdate, btnAdd, txtFilter, listCustomFilter,
                                              rbUseCustomFilter, rbUseBaseDN, Printer, lblDescription, lblTitle });
            Name = "DomainSearchBase";
            Size = new Size(500, 445);
            Load += DomainSearchBase_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
