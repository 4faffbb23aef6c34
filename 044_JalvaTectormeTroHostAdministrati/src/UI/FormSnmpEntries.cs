/*
 * Lists the stored SNMP entries, lets the user add, edit and remove them, and chooses the default
 * entry kept in Settings. Load creates a placeholder entry with Id -1 and then calls
 * RefreshEntries, which reloads _entries and rebuilds both the list view and the default combo
 * box. Adding, editing and removing all end in that same refresh. Choosing an item in the combo
 * writes it straight to Settings.DefaultSnmpEntry. The placeholder is offered only while no
 * default exists: it is removed when the list opens and put back if nothing is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public partial class FormSnmpEntries : Form
    {
        /// <summary>
        /// Snapshot from GetAllEntries, replaced on every refresh; the list view and the combo are
        /// both built from it.
        /// </summary>
        List<SnmpEntry> _entries;
        /// <summary>
        /// Created in Load before the first refresh, because LoadCmbSmnpEntries adds it to the
        /// combo when no default is set.
        /// </summary>
        private SnmpEntry _snmpEntrySelect;
        /// <summary>
        /// When true, Load disables the add, edit and remove buttons and the combo, and the closing
        /// check is skipped.
        /// </summary>
        private bool _disableEdit;

        public FormSnmpEntries(bool disableEdit)
        {
            InitializeComponent();
            _disableEdit = disableEdit;
        }

        /// <summary>
        /// _entries must be reloaded first, because both fill methods read it.
        /// </summary>
        void RefreshEntries()
        {
            _entries = SnmpEntry.GetAllEntries();
            LoadListViewr();
            LoadCmbSmnpEntries();
        }

        private void LoadListViewr()
        {
            lvSnmpEntries.Items.Clear();

            foreach (SnmpEntry entry in _entries)
            {
                var item = new ListViewItem();
                // Remove and edit look an entry up by this name text, so it is what ties a row to
                // its stored entry.
                item.SubItems[0].Text = entry.Name;
                item.SubItems.Add(entry.Version.ToString());
                // Null or empty values show "-", for example the read community of an entry that
                // only has a v3 user.
                item.SubItems.Add(string.IsNullOrEmpty(entry.CommunityRead) ? "-" : entry.CommunityRead);
                item.SubItems.Add(string.IsNullOrEmpty(entry.UserReadV3) ? "-" : entry.UserReadV3);

                lvSnmpEntries.Items.Add(item);
            }
        }

        private void LoadCmbSmnpEntries()
        {

            cmbSnmpEntries.Items.Clear();
            foreach (SnmpEntry entry in _entries)
            {
                cmbSnmpEntries.Items.Add(entry);
            }

            // With no default stored, the placeholder is appended and selected so the combo never
            // starts blank.
            if (Settings.DefaultSnmpEntry  == null)
            {
                cmbSnmpEntries.Items.Add(_snmpEntrySelect);
                cmbSnmpEntries.SelectedItem = _snmpEntrySelect;
                return;
            }

            // Selection goes through the combo's item matching, so it depends on how SnmpEntry
            // compares for equality.
            cmbSnmpEntries.SelectedItem = Settings.DefaultSnmpEntry;

        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormSnmpEntries_Load(object sender, EventArgs e)
        {
            // Id -1 is how the closing handler tells this placeholder apart from a stored entry.
            _snmpEntrySelect = new SnmpEntry() { Name = "<" + ResourceHelper.GetString("Select") + ">", Id = -1 };
            RefreshEntries();
            LoadResourcesHelp();
            btnAdd.Enabled = !_disableEdit;
            btnEdit.Enabled = !_disableEdit;
            btnRemove.Enabled = !_disableEdit;
            cmbSnmpEntries.Enabled = !_disableEdit;
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            var formAdd = new FormAddSnmpEntries();
            if (formAdd.ShowDialog() == DialogResult.OK)
            {
                RefreshEntries();
            }
        }

        private void LoadResourcesHelp()
        {
            Text = Text + ResourceHelper.GetString("SnmpEntries");
            lblInfoSnmp.Text = ResourceHelper.GetString("KeepTheListAlwaysUpdated");
            lblSnmpEntriesList.Text = ResourceHelper.GetString("SnmpEntriesList");
            lblInfo1.Text = ResourceHelper.GetString("ThroughProcessesThemselves");
            lblSnmpEntryDefault.Text = ResourceHelper.GetString("DefaultEntrySnmp") + " :";
            lblObsJustSnmpEntries.Text = ResourceHelper.GetString("JustEntriesSnmp1and2");

            btnClose.Text = ResourceHelper.GetString("Close");
            btnAdd.Text = ResourceHelper.GetString("Add");
            btnEdit.Text = ResourceHelper.GetString("Edit");
            btnRemove.Text = ResourceHelper.GetString("Remove");


            columnCommunity.Text = ResourceHelper.GetString("ReadCommunity");
            columnName.Text = ResourceHelper.GetString("Name");
            columnUser.Text = ResourceHelper.GetString("User");
            columnVersion.Text = ResourceHelper.GetString("Version");

        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (lvSnmpEntries.SelectedItems.Count > 0)
            {
                var entryToremove = SnmpEntry.GetSnmpEntry(lvSnmpEntries.SelectedItems[0].SubItems[0].Text);

                // The current default cannot be removed. It is compared with Equals.
                if (entryToremove.Equals(Settings.DefaultSnmpEntry))
                {
                    MessageBox.Show(ResourceHelper.GetString("NotPossibleRemoveDefaultSNMPCommunity"), ResourceHelper.GetString("OperationCanceled"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }

                // An entry that InUse reports as used is refused before the user is asked to
                // confirm.
                if (entryToremove.InUse())
                {
                    MessageBox.Show(ResourceHelper.GetString("SNMPCurrentlyUsed"), ResourceHelper.GetString("OperationCanceled"),
                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (MessageBox.Show(ResourceHelper.GetString("ReallyDdeleteSNMP"), this.Text,
                    MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Only devices that use this entry and are marked removed are moved to the
                    // default entry. Each is saved before the entry is deleted.
                    var devices = Business.PrinterDevice.GetAllPrintersDevices().Where(device => device.SnmpEntry.Id == entryToremove.Id && device.IsRemoved);
                    foreach (PrinterDevice device in devices)
                    {
                        device.SnmpEntry = SnmpEntry.GetDefault();
                        device.Save();
                    }


                    SnmpEntry.Delete(entryToremove.Id);
                    RefreshEntries();
                }
            }
        }

        private void cmbSnmpEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem becomes null when the placeholder is removed or the items are cleared;
            // skipping null keeps Settings unchanged.
            if (cmbSnmpEntries.SelectedItem != null)
            {
                Settings.DefaultSnmpEntry = cmbSnmpEntries.SelectedItem as SnmpEntry;
            }
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            if (lvSnmpEntries.SelectedItems.Count > 0)
            {
                // Saved before the dialog opens, because a refresh rebuilds the combo items and
                // can drop the selection.
                var defaultSelected = cmbSnmpEntries.SelectedItem as SnmpEntry;
                var formAdd = new FormAddSnmpEntries(SnmpEntry.GetSnmpEntry(lvSnmpEntries.SelectedItems[0].SubItems[0].Text));
                if (formAdd.ShowDialog() == DialogResult.OK)
                {
                    RefreshEntries();
                }


                if (defaultSelected != null)
                {
                    // The entry is reloaded by Id, so the combo and Settings hold the edited
                    // version, such as a renamed entry.
                    cmbSnmpEntries.SelectedItem = SnmpEntry.GetSnmpEntry(defaultSelected.Id);
                    Settings.DefaultSnmpEntry = cmbSnmpEntries.SelectedItem as SnmpEntry;
                }
            }
        }

        private void lblObsJustSnmpEntries_Click(object sender, EventArgs e)
        {

        }

        private void FormSnmpEntries_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When editing is allowed, closing is refused until a real entry is chosen. The placeholder has Id -1.
            if (!_disableEdit && (cmbSnmpEntries.SelectedItem == null || (cmbSnmpEntries.SelectedItem as SnmpEntry).Id == -1))
            {
                MessageBox.Show(ResourceHelper.GetString("PleaseSelectASnmpEntries"), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
        }

        private void cmbSnmpEntries_DropDown(object sender, EventArgs e)
        {
            // Taking the placeholder out while the list is open stops it from being chosen as the
            // default.
            cmbSnmpEntries.Items.Remove(_snmpEntrySelect);
        }

        private void cmbSnmpEntries_DropDownClosed(object sender, EventArgs e)
        {
            // Nothing was chosen, so the placeholder is restored; the closing check then sees Id
            // -1 and keeps the form open.
            if (cmbSnmpEntries.SelectedItem == null)
            {
                cmbSnmpEntries.Items.Add(_snmpEntrySelect);
                cmbSnmpEntries.SelectedItem =  _snmpEntrySelect;
            }
        }
    }
}
