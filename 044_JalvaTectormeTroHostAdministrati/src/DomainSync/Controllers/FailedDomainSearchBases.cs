/*
 * A control that lists the domain search bases that failed and lets the user edit or remove them.
 * Every edit or removal is applied to three places together: the settings' BasesOfSearch list,
 * BasesDNWithError, and the list view, matching entries by their text. Only the constructor that
 * takes arguments fills the list and the pending count. Once the list is empty, the count is
 * swapped for a return link and the list is greyed out and disabled.
 */
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;


namespace JalvaTec.tormeTro.Host.Administration.DomainSync.Controllers
{
    public partial class FailedDomainSearchBases : UserControl
    {
        /// <summary>
        /// The update and remove handlers change the BasesOfSearch list reached through this
        /// object.
        /// </summary>
        private readonly DomainConnectionSettings _domainConnectionSettings;
        /// <summary>
        /// Kept in step with the list view items, which are added from it in the same order.
        /// </summary>
        public List<string> BasesDNWithError { get; set; }
        
        public FailedDomainSearchBases()
        {
            InitializeComponent();
        }

        public FailedDomainSearchBases(DomainConnectionSettings domainConnectionSettings, List<string> basesDNWithError)
            : this()
        {
            // Runs after InitializeComponent (via this()), so resource strings replace the
            // designer text; a column width of -1 sizes the column to its content.
            SetResources();
            this.listFailedFilters.Columns.Add("filters", -1, HorizontalAlignment.Left);
            _domainConnectionSettings = domainConnectionSettings;
            BasesDNWithError = basesDNWithError;
            LoadBasesDNWithError();
            UpdateRemainingFiltersCount();
        }

        private void LoadBasesDNWithError()
        {
            // Clearing first means a second call does not add duplicate items.
            this.listFailedFilters.Items.Clear();
            if (BasesDNWithError.Any())
                foreach (var baseDNWithError in BasesDNWithError)
                {
                    this.listFailedFilters.Items.Add(baseDNWithError);
                }
        }

        /// <summary>
        /// With no item selected, all editing is off and the text box is cleared. With exactly one,
        /// the text box and both buttons are on and the box shows that item's text. With several,
        /// only Remove is on.
        /// </summary>
        private void listCustomFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listFailedFilters.SelectedItems.Count == 0)
            {
                this.txtFilter.Enabled = this.btnRemove.Enabled = this.btnUpdate.Enabled = false;
                this.txtFilter.Text = string.Empty;
            }

            this.btnRemove.Enabled = this.listFailedFilters.SelectedItems.Count > 0;
            this.txtFilter.Enabled = this.btnUpdate.Enabled = this.listFailedFilters.SelectedItems.Count == 1;

            if (listFailedFilters.SelectedItems.Count == 1)
                this.txtFilter.Text = listFailedFilters.SelectedItems[0].Text;
        }

        /// <summary>
        /// The Update button is enabled only when exactly one item is selected, which item [0]
        /// relies on. IndexOf finds the first match, so with duplicates only the first copy
        /// changes. For example, " OU=B " is trimmed to "OU=B" and written to all three places,
        /// while blank input does nothing.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            var selectedFilter = this.listFailedFilters.SelectedItems[0].Text;
            var updatedFilter = this.txtFilter.Text.Trim();

            if (!string.IsNullOrWhiteSpace(updatedFilter))
            {
                var selectedIndex = _domainConnectionSettings.SyncSettings.BasesOfSearch.IndexOf(selectedFilter);

                _domainConnectionSettings.SyncSettings.BasesOfSearch[selectedIndex] = updatedFilter;

                selectedIndex = BasesDNWithError.IndexOf(selectedFilter);

                BasesDNWithError[selectedIndex] = updatedFilter;

                selectedIndex = listFailedFilters.SelectedIndices[0];

                this.listFailedFilters.Items[selectedIndex].Text = updatedFilter;
                this.txtFilter.Text = string.Empty;
                this.btnUpdate.Enabled = this.btnRemove.Enabled = false;
                // Width -1 resizes the column to fit the new text.
                this.listFailedFilters.Columns[0].Width = -1;
                UpdateRemainingFiltersCount();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem baseDN in this.listFailedFilters.SelectedItems)
            {
                // Only entries whose text is found in BasesDNWithError are removed from the
                // settings, the list and the view.
                var baseDNWithError = BasesDNWithError.Find(b => b.Equals(baseDN.Text));
                if (!string.IsNullOrWhiteSpace(baseDNWithError))
                {
                    _domainConnectionSettings.SyncSettings.BasesOfSearch.Remove(baseDNWithError);
                    BasesDNWithError.Remove(baseDNWithError);
                    listFailedFilters.Items.Remove(baseDN);
                    this.txtFilter.Text = string.Empty;
                }
            }

            UpdateRemainingFiltersCount();
        }

        private void UpdateRemainingFiltersCount()
        { 
            // With 2 items left the label reads "<PendingFiltersToManage text>: 2".
            if (listFailedFilters.Items.Count == 0)
            {
                this.lblRemainingFiltersCount.Visible = false;
                this.lblReturnToFiltersTab.Visible = true;
                listFailedFilters.BackColor = System.Drawing.SystemColors.ScrollBar;
                listFailedFilters.Enabled = false;
            }
            else
                this.lblRemainingFiltersCount.Text = string.Format("{0}: {1}", ResourceHelper.GetString("PendingFiltersToManage"), listFailedFilters.Items.Count);
        }

        /// <summary>
        /// The cast needs the hosting form to be a DomainSyncConfigurationForm.
        /// </summary>
        private void FailedDomainSearchBases_Load(object sender, EventArgs e)
        {
            ((DomainSyncConfigurationForm)this.ParentForm).RegisterControllers(new Control[] { listFailedFilters, btnUpdate});
        }

        private void SetResources()
        {
            lblReturnToFiltersTab.Text = ResourceHelper.GetString("NoFiltersToManage");
            this.lblTitle.Text = ResourceHelper.GetString("FailedFiltersTitle");
            this.lblDescription.Text = ResourceHelper.GetString("FailedFiltersDescription");
            this.btnRemove.Text = ResourceHelper.GetString("Remove");
            this.btnUpdate.Text = ResourceHelper.GetString("Refresh");
        }
    }
}
