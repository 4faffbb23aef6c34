/*
 * Shows the printer-discovery settings dialog, loads the current values from DiscoverySettings,
 * Settings and HostMonitorationSchedule into its controls, and writes them back only when OK is
 * pressed. Checkbox handlers keep each option's dependent controls enabled or disabled in step
 * with the checkbox, and EnableDisable_Pesquisar gates the schedule and filter controls on whether
 * any search source is turned on. The manufacturer list and the additional search times are kept
 * in in-memory lists that the grid and list view mirror, and each edit rebuilds or extends the
 * view from the list. The parameterless constructor adds a search-now path that runs FormSearchNow
 * and records the first address it found in ipForload.
 */
using System;
using System.Windows.Forms;
using SmartThreadPoolInstance = Amib.Threading.SmartThreadPool;
using Amib.Threading;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Globalization;
using System.Text.RegularExpressions;
using DiscoverySettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.DiscoverySettings;
using MonitorationSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    public sealed partial class FormSearchPrinters : Form
    {
        /// <summary>
        /// Working copy of the allowed manufacturers, edited in place by the add and remove buttons
        /// and assigned back to DiscoverySettings in btnOK_Click.
        /// </summary>
        List<string> _manufacturers;
        /// <summary>
        /// True until the grid's first SelectionChanged event, which is consumed to clear the
        /// initial selection instead of enabling the remove button.
        /// </summary>
        bool suppressSelection;
        
        /// <summary>
        /// Additional daily search times as "HH:mm" strings, kept in the same order as the rows of
        /// lvAditionalTimes so a list-view index can be used to remove from this list; capped at 24
        /// entries by the add button.
        /// </summary>
        private List<string> _aditionalTimes = new List<string>();

        /// <summary>
        /// Stays false while the constructor sets checkbox states, so the ping warning in
        /// radioIPOption_CheckedChanged does not fire during loading; FormSearchPrinters_Load sets
        /// it to true.
        /// </summary>
        bool _loadedFormComplete = false;

        /// <summary>
        /// Address of the first printer added in the search results dialog, for a caller that
        /// loads one printer; null when none was added.
        /// </summary>
        public string ipForload;

        /// <summary>
        /// targetSearch is only stored in TargetSearch and passed on to FormSearchNow; it may be
        /// null.
        /// </summary>
        public FormSearchPrinters(System.Windows.Forms.Form targetSearch)
        {
            // Set before InitializeComponent so the SelectionChanged event handled during setup
            // hits the suppression branch.
            suppressSelection = true;
            _manufacturers = DiscoverySettings.DiscoveryAllowedManufacturers;
            GlobalizationSettings.InitializeCulture();
            TargetSearch = targetSearch;

            // Controls must exist before SetResources and the value assignments below touch them.
            InitializeComponent();
            SetResources();

            lvAditionalTimes.Columns.Clear();
            lvAditionalTimes.View = View.Details;
            // A single right-aligned column, 95 pixels wide, holds the time text of each
            // additional search.
            lvAditionalTimes.Columns.Add(ResourceHelper.GetString("Time2"), 95, HorizontalAlignment.Right);

            // Setting Checked here raises the CheckedChanged handlers, which also run
            // EnableDisable_Pesquisar with the checkbox values set so far.
            checkboxConsolidationOption.Checked = DiscoverySettings.AddPrintersByConsolidation;

            checkboxBroadCastOption.Checked = DiscoverySettings.BroadcastSearchEnabled;
            btnEditarBroadcast.Enabled = DiscoverySettings.BroadcastSearchEnabled;
            lblSNMPDescription.Enabled = DiscoverySettings.BroadcastSearchEnabled;

            // With _loadedFormComplete still false, checking this box from saved settings skips
            // the ping-test warning.
            checkboxIPOption.Checked = DiscoverySettings.UnicastSearchEnabled;
            btnEditarIP.Enabled = DiscoverySettings.UnicastSearchEnabled;
            lblIPDescription.Enabled = DiscoverySettings.UnicastSearchEnabled;

            chkManufacturersFilterEnabled.Checked = DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;
            lblManufacturersFilterDescription.Enabled = DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;
            grid_Manufacturers.Enabled = DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;
            txt_ManufacturerName.Enabled = DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;
            btn_AddManufacturer.Enabled = DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;

            // The picker shows only hours and minutes, so the stored date-time is reduced to its
            // "HH:mm" text.
            dtpAgendarBusca.Text = (Settings.TimeToExecuteDiscoveryPrinters).ToString("HH:mm");
            // Run once the three option checkboxes hold their saved values, so the schedule and
            // filter controls start in the right state.
            EnableDisable_Pesquisar();
            this.DoubleBuffered = true;

            foreach (DateTime dt in HostMonitorationSchedule.GetAditionalTime())
            {
                ListViewItem itemLv = new ListViewItem();
                itemLv.SubItems[0].Text = dt.ToString("HH:mm");
                _aditionalTimes.Add(dt.ToString("HH:mm"));
                lvAditionalTimes.Items.Add(itemLv);
            }

            // Reaching 24 saved times disables adding more, the same cap that button1_Click
            // enforces.
            if (_aditionalTimes.Count >= 24)
            {
                btnAddTime.Enabled = false;
            }
            //Populate the manufacturers list in grid
            BindManufacturersList();
            // Starts disabled because no manufacturer row is selected after binding.
            btn_RemoveManufacturer.Enabled = false;
        }

        /// <summary>
        /// For a caller that loads the printer a search finds (the monitor's test bench): the
        /// search-now button, hidden for the scheduled search settings, is shown.
        /// </summary>
        public FormSearchPrinters() : this(null)
        {
            // The search-now button is hidden in the designer layout, so only this constructor
            // shows it.
            btnPesquisar.Visible = true;
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized strings from ResourceHelper; called
        /// once from the constructor after InitializeComponent.
        /// </summary>
        public void SetResources()
        {
            //tab3
            btn_AddManufacturer.Text = ResourceHelper.GetString("Add");
            //tab1
            btnAddTime.Text = ResourceHelper.GetString("Add");
            btnRemoveTime.Text = ResourceHelper.GetString("Remove");
            lblAdicionalHour.Text = ResourceHelper.GetString("AditionalHours");
            //tab3
            btn_RemoveManufacturer.Text = ResourceHelper.GetString("Remove");

            //tabs
            tabPage3.Text = ResourceHelper.GetString("OtherSources");
            tabPage2.Text = ResourceHelper.GetString("FilterTabTitle");
            tabPage1.Text = ResourceHelper.GetString("NetworkSearch");
            
            //tab2
            groupBox5.Text = ResourceHelper.GetString("Accounting");
            checkboxConsolidationOption.Text = ResourceHelper.GetString("AddPrintersAccountFiles");
            lblConsolidationDescription.Text = ResourceHelper.GetString("AddPrintersAccountingFilesDescription");

            //tab3
            grid_Manufacturers.Columns[0].HeaderText = ResourceHelper.GetString("ManufacturersHeader");

            lblConfiguracoes.Text = ResourceHelper.GetString("FormSearchPrintersSubTitle");
            lblDescription.Text = ResourceHelper.GetString("FormSearchPrintersDescription");
            checkboxBroadCastOption.Text = ResourceHelper.GetString("FormSearchPrintersBroadcastFieldTitle");
            checkboxIPOption.Text = ResourceHelper.GetString("FormSearchPrintersIPRangeFieldTitle");
            // The resource text holds the two literal characters backslash-r-backslash-n, which
            // are turned into a real line break for the label.
            lblSNMPDescription.Text = ResourceHelper.GetString("FormSearchPrintersBroadcastFieldDescription").Replace("\\r\\n", "\r\n");
            btnEditarBroadcast.Text = ResourceHelper.GetString("FormSearchPrintersConfigure");
            btnEditarIP.Text = ResourceHelper.GetString("FormSearchPrintersConfigure");
            lblIPDescription.Text = ResourceHelper.GetString("FormSearchPrintersIPRangeFieldDescription").Replace("\\r\\n", "\r\n");
            btnOK.Text = ResourceHelper.GetString("OK");
            btnPesquisar.Text = ResourceHelper.GetString("FormSearchPrintersSearchNowButton");
            lblRealizarBusca.Text = ResourceHelper.GetString("FormSearchPrintersFindDefinition");
            groupBox3.Text = ResourceHelper.GetString("FormConfigBroadcastTitle");
            groupBox4.Text = ResourceHelper.GetString("FormConfigIPRangeTitle");
            gbxPrintersFilter.Text = ResourceHelper.GetString("PrintersFilter");
            lblManufacturersFilterDescription.Text = ResourceHelper.GetString("ManufacturersFilterDescription");
            chkManufacturersFilterEnabled.Text = ResourceHelper.GetString("FilterByManufacturers");
            this.Text = ResourceHelper.GetString("FormSearchPrintersTitle");
        }

        /// <summary>
        /// Opens the broadcast address editor; on OK the response time is set to 250, the same
        /// value FormSearchPrinters_Load writes after its one-time reload.
        /// </summary>
        private void BtnEditarBroadCastClick(object sender, EventArgs e)
        {
            using (FormConfigBroadcast fb = new FormConfigBroadcast())
            {
                if (fb.ShowDialog() == DialogResult.OK)
                    DiscoverySettings.ResponseTime = 250;
            }
            // Rechecks the search button state after the editor closes.
            EnableDisable_Pesquisar();
        }

        /// <summary>
        /// The dialog result is ignored; the range editor saves its own data.
        /// </summary>
        private void btnEditarIP_Click(object sender, EventArgs e)
        {
            using (FormConfigIPRange f = new FormConfigIPRange())
            {
                f.ShowDialog();
            }
            EnableDisable_Pesquisar();
        }

        /// <summary>
        /// Saves the options to DiscoverySettings and the schedule to Settings, then closes with
        /// DialogResult.OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // These four settings, including the manufacturer list, are written before validation,
            // so a rejected OK still keeps them while the restriction flag is left unchanged.
            DiscoverySettings.BroadcastSearchEnabled = checkboxBroadCastOption.Checked;
            DiscoverySettings.UnicastSearchEnabled = checkboxIPOption.Checked;
            DiscoverySettings.DiscoveryAllowedManufacturers = _manufacturers;
            DiscoverySettings.AddPrintersByConsolidation = checkboxConsolidationOption.Checked;
            if (checkboxBroadCastOption.Checked || checkboxIPOption.Checked)
            {
                // With a network search on, an enabled manufacturer filter with an empty list is
                // rejected and the dialog stays open.
                if (chkManufacturersFilterEnabled.Checked && DiscoverySettings.DiscoveryAllowedManufacturers.Count < 1)
                {
                    MessageBox.Show(ResourceHelper.GetString("AtLeastOneManufacturerToEnableFilter"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            DiscoverySettings.DiscoveryManufacturerRestrictionEnabled = chkManufacturersFilterEnabled.Checked;
            try
            {
                // A fixed date is prefixed only so the "HH:mm" picker text parses as a full
                // date-time; only its time of day comes from the form.
                Settings.TimeToExecuteDiscoveryPrinters = Convert.ToDateTime("2013/04/01 " + dtpAgendarBusca.Text);

              string listAdTimers = "";
                // Joins the times with a "¬" separator; for example "08:00" and "12:30" give
                // "08:00¬12:30¬", and the trailing separator is removed to leave "08:00¬12:30".
                foreach (string item in _aditionalTimes)
                {
                    listAdTimers = listAdTimers + item + "¬";
                }
                // With no additional times the saved schedule becomes an empty string.
                if (String.IsNullOrEmpty(listAdTimers))
                    Settings.SchedulePrintersSearch = "";
                else
                    Settings.SchedulePrintersSearch = listAdTimers.Remove(listAdTimers.LastIndexOf("¬"), 1);

            }
            catch (Exception err)
            {
                // A save failure only shows a message; the dialog still closes with OK below.
                System.Windows.Forms.MessageBox.Show((ResourceHelper.GetString("FormSearchPrintersErrorSave")) + " Desc.: " + err.Message);
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs an immediate search in FormSearchNow and keeps the address of the first printer it
        /// returns in ipForload.
        /// </summary>
        private void btnPesquisar_Click(object sender, EventArgs e)
        {
            // Warns and stops when no checked mode has any addresses, e.g. broadcast checked with
            // an empty broadcast list and individual search unchecked.
            if ((!checkboxBroadCastOption.Checked || IPBroadcast.GetIpsBroadcastList().Count == 0) &&
                (!checkboxIPOption.Checked || IPRange.GetIpsRangeList().Count == 0))
            {
                MessageBox.Show(ResourceHelper.GetString("FormSearchPrintersPesquisarWarning"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The search reads the saved modes, so the ones shown here are saved first.
            DiscoverySettings.BroadcastSearchEnabled = checkboxBroadCastOption.Checked;
            DiscoverySettings.UnicastSearchEnabled = checkboxIPOption.Checked;

            using (FormSearchNow formSearchNow = new FormSearchNow(TargetSearch))
            {
                formSearchNow.ShowDialog(this);
                List<PrinterDevice> printersAdded = formSearchNow.GetAllDiscoveryPrinters();
                // ipForload keeps its previous value when the search returns null or no printers.
                if (printersAdded != null && printersAdded.Count > 0)
                    ipForload = printersAdded[0].AddressName;
            }
        }

        /// <summary>
        /// Keeps the broadcast configure button and description enabled only while broadcast search
        /// is checked.
        /// </summary>
        private void radioBroadCastOption_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisable_Pesquisar();
            if (((CheckBox)sender).Checked)
            {
                btnEditarBroadcast.Enabled = true;
                lblSNMPDescription.Enabled = true;
            }
            else
            {
                btnEditarBroadcast.Enabled = false;
                lblSNMPDescription.Enabled = false;
            }
        }

        private void radioIPOption_CheckedChanged(object sender, EventArgs e)
        {
            // After loading, turning on individual search while the ping test is off shows a
            // notice and unchecks the box; the uncheck re-enters this handler, which then disables
            // the related controls.
            if (_loadedFormComplete && checkboxIPOption.Checked && !MonitorationSettings.EnablePingTest)
            {
                MessageBox.Show(ResourceHelper.GetString("DisablePingInterfaceSearch"), ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                checkboxIPOption.Checked = false;
                return;
            }

            EnableDisable_Pesquisar();
            if (((CheckBox)sender).Checked)
            {
                btnEditarIP.Enabled = true;
                lblIPDescription.Enabled = true;
            }
            else
            {
                btnEditarIP.Enabled = false;
                lblIPDescription.Enabled = false;
            }
        }

        /// <summary>
        /// The search button, schedule picker and filter group are enabled when at least one of
        /// broadcast, individual or accounting-file sources is checked; the additional-time
        /// controls follow the picker.
        /// </summary>
        private void EnableDisable_Pesquisar()
        {
            btnPesquisar.Enabled = lblRealizarBusca.Enabled = dtpAgendarBusca.Enabled = gbxPrintersFilter.Enabled = checkboxBroadCastOption.Checked || checkboxIPOption.Checked || checkboxConsolidationOption.Checked ;

            btnAddTime.Enabled = dtpAgendarBusca.Enabled;
            btnRemoveTime.Enabled = dtpAgendarBusca.Enabled;
            lvAditionalTimes.Enabled = dtpAgendarBusca.Enabled;
        }

        /// <summary>
        /// When ResponseTime is 150, the saved broadcast list is replaced by the one built from the
        /// local machine, and ResponseTime is set to 250 so this reload happens only once.
        /// </summary>
        private void FormSearchPrinters_Load(object sender, EventArgs e)
        {
            if (DiscoverySettings.ResponseTime == 150)
            {
                IPBroadcast.RemoveAll();
                foreach (IPBroadcast item in ServerDiscoveryUtils.LoadIPBroadcastLocal())
                {
                    item.Save();
                }
                DiscoverySettings.ResponseTime = 250;
            }
            // From here on, checking individual search is checked against the ping setting.
            _loadedFormComplete = true;
        }

        /// <summary>
        /// The remove button is not enabled here; it is set by the grid's SelectionChanged, and the
        /// rebind clears the selection.
        /// </summary>
        private void chkManufacturersFilterEnabled_CheckedChanged(object sender, EventArgs e)
        {
            lblManufacturersFilterDescription.Enabled = grid_Manufacturers.Enabled = txt_ManufacturerName.Enabled = btn_AddManufacturer.Enabled = chkManufacturersFilterEnabled.Checked;
            BindManufacturersList();
        }

        private void checkboxConsolidationOption_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisable_Pesquisar();
            lblConsolidationDescription.Enabled = checkboxConsolidationOption.Checked;
        }

        /// <summary>
        /// Rebuilds the grid rows from _manufacturers and clears the selection, so after any
        /// rebuild no row is selected.
        /// </summary>
        private void BindManufacturersList()
        {
            grid_Manufacturers.Rows.Clear();
            foreach (string manufacturer in _manufacturers)
            {
                grid_Manufacturers.Rows.Add(manufacturer);
            }
            grid_Manufacturers.ClearSelection();
        }

        /// <summary>
        /// Adds the typed name, uppercased and trimmed, if it is valid and not already in the list,
        /// then rebinds the grid and empties the text box.
        /// </summary>
        private void btn_AddManufacturer_Click(object sender, EventArgs e)
        {
            if (!ValidateName())
            {
                MessageBox.Show(ResourceHelper.GetString("EnterValidName"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Names are stored in uppercase, so "abc" and " ABC " count as the same entry.
            if (_manufacturers.Contains(txt_ManufacturerName.Text.ToUpper().Trim()))
            {
                MessageBox.Show(ResourceHelper.GetString("ManufacturerAlreadyRegistered"), ResourceHelper.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _manufacturers.Add(txt_ManufacturerName.Text.ToUpper().Trim());
            BindManufacturersList();
            txt_ManufacturerName.Clear();

        }

        /// <summary>
        /// Removes the value of the single selected row from the list; multi-select is off in the
        /// grid.
        /// </summary>
        private void btn_RemoveManufacturer_Click(object sender, EventArgs e)
        {
            if (grid_Manufacturers.SelectedRows.Count > 0)
            {
                _manufacturers.Remove((string)grid_Manufacturers.SelectedRows[0].Cells[0].Value);
                BindManufacturersList();
            }
        }

        /// <summary>
        /// Accepts a name only if, after uppercasing and trimming, it is non-empty and made only of
        /// A–Z and 0–9; "abc1" passes, while "abc 1" and "a-b" fail.
        /// </summary>
        private bool ValidateName()
        {
            //not empty, only letters and numbers
            return
                (!string.IsNullOrWhiteSpace(txt_ManufacturerName.Text.ToUpper().Trim()) &&
                Regex.IsMatch(txt_ManufacturerName.Text.ToUpper().Trim(), "^[A-Z0-9]*$"));
        }

        /// <summary>
        /// Outside the first event, the remove button is enabled only when a row is selected and
        /// the filter is on.
        /// </summary>
        private void grid_Manufacturers_SelectionChanged(object sender, EventArgs e)
        {
            if (!suppressSelection)
                btn_RemoveManufacturer.Enabled = (grid_Manufacturers.SelectedRows.Count > 0) && (chkManufacturersFilterEnabled.Checked);
            else
            {
                // Clears the flag before rebinding, since the rebind's ClearSelection can raise
                // this event again.
                suppressSelection = false;
                BindManufacturersList();
            }
        }

        /// <summary>
        /// Handler for the add-time button: asks for a time in FormAddAditionalSearch and appends
        /// it to both the list and the list view.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (FormAddAditionalSearch f = new FormAddAditionalSearch())
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // Times are compared as exact strings, so the same "HH:mm" cannot be added
                    // twice.
                    if (!_aditionalTimes.Contains(f.time))
                    {

                        ListViewItem itemLv = new ListViewItem();
                        itemLv.SubItems[0].Text = f.time;
                        _aditionalTimes.Add(f.time);
                        lvAditionalTimes.Items.Add(itemLv);

                        if (_aditionalTimes.Count >= 24)
                        {
                            btnAddTime.Enabled = false;
                        };

                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.GetString("IntervalAlraedyExists"),"",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected times from both the list view and _aditionalTimes by matching
        /// index, then re-enables adding when fewer than 24 remain.
        /// </summary>
        private void btnRemoveTime_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem eachItem in lvAditionalTimes.SelectedItems)
            {

                int index = lvAditionalTimes.SelectedIndices[0];
                _aditionalTimes.RemoveAt(index);
                lvAditionalTimes.Items.Remove(eachItem);
                
            }
            if (_aditionalTimes.Count < 24)
            {
                btnAddTime.Enabled = true;
            };
        }
    }
}
