/*
 * Shows every printer device in a grid that can be grouped, filtered and sorted, and lets the user
 * add, remove, inspect and monitor printers through public methods and a right-click menu. The
 * grid is bound to a one-table DataSet that RefreshDataSet clears and rebuilds from
 * PrinterDevice.GetAllPrintersDevices, one row per printer through GridAddPrinter. Every action
 * that may change printers ends by calling RefreshDataSet, which also restores which row is active
 * and updates the count label. Group-by rows are expanded recursively into their leaf printer rows
 * wherever a selection must become printer ids. The cloud-mode flag passed to the constructor
 * disables add and remove in the menu and is passed on to the properties dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events;
using Enterprise = JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise;
using Settings = JalvaTec.tormeTro.Host.Business.Settings;

namespace JalvaTec.tormeTro.Host.Administration.UI
{
    public class PrintersGridControl : UserControl
    {
        // Methods
        public PrintersGridControl(bool isHostMonitoringConfigurationModeCloud)
        {
            // Must run first: it creates dsPrinters and gdPrinters, which every line below uses.
            InitializeComponent();

            _isHostMonitoringConfigurationModeCloud = isHostMonitoringConfigurationModeCloud;

            // The designer DataSet is kept under a second name, and the grid is bound to it before
            // the first refresh so that the grid's Rows match the table when RefreshDataSet
            // selects a row by index.
            _dsPrinters = dsPrinters;
            gdPrinters.DataSource = _dsPrinters;

            RefreshDataSet(true);
            LoadResourceHelper();
        }
        
		/// <summary>
		/// Replaces the designer's fixed captions and menu texts with localized strings; because
		/// the properties only change text, it can run after the first refresh.
		/// </summary>
		private void LoadResourceHelper()
        {
            gdPrinters.DisplayLayout.GroupByBox.Prompt = ResourceHelper.GetString("DragColumnToGroup");

            dataColumn2.Caption = ResourceHelper.GetString("PrinterName");
            dataColumn3.Caption = ResourceHelper.GetString("Model");
            dataColumn5.Caption = ResourceHelper.GetString("SerialNumber");
            dataColumn4.Caption = ResourceHelper.GetString("NetworkAdd");
            dataColumn6.Caption = ResourceHelper.GetString("MACAdd");
            dataColumn7.Caption = ResourceHelper.GetString("IsColor");
            dataColumn8.Caption = ResourceHelper.GetString("IsDuplex");
            dataColumn10.Caption = ResourceHelper.GetString("Manufacturer");
            dataColumn9.Caption = ResourceHelper.GetString("LastCommunication");

            addToolStripMenuItem.Text = ResourceHelper.GetString("Add");
            removeToolStripMenuItem.Text = ResourceHelper.GetString("Remove");
            propertiesToolStripMenuItem.Text = ResourceHelper.GetString("Properties");
            selectAllToolStripMenuItem.Text = ResourceHelper.GetString("SelectAlll");
            sNMPEntryToolStripMenuItem.Text = ResourceHelper.GetString("SNMPEntry");
            hTTPCredentialToolStripMenuItem.Text = ResourceHelper.GetString("HttpCredential");
            IndicatorsMenuItem.Text = ResourceHelper.GetString("PrinterIndicators");

            lblPrintersCount.Text = ResourceHelper.GetString("TotalPrintersInSystem") + " ";
        }

        /// <summary>
        /// Opens the add dialog and rebuilds the grid only when it returns OK; a cancel leaves the
        /// grid as it was.
        /// </summary>
        public void AddPrinter()
        {
            var form = new FormAddPrinter();
            if (form.ShowDialog() != DialogResult.OK)
                return;
            RefreshDataSet(true);
        }

        /// <summary>
        /// Acts only when exactly one data row is selected; a selected group-by row does nothing.
        /// </summary>
        public void PropertiesPrinter()
        {
            if ((gdPrinters.Selected.Rows.Count != 1) || gdPrinters.Selected.Rows[0].IsGroupByRow)
                return;

            // The index is saved before the dialog because RefreshDataSet rebuilds the rows and
            // may move the active row to row 0.
            var activeRow = gdPrinters.ActiveRow.Index;

            // ItemArray[0] is the clId column, the first column of the PrintersDevices table, so
            // the cast to int holds as long as that column stays first.
            var properties = new FormPrinterProperties(new PrinterDevice(
                (int) ((DataRowView) gdPrinters.ActiveRow.ListObject).Row.ItemArray[0]), _isHostMonitoringConfigurationModeCloud);
            properties.ShowDialog();

            RefreshDataSet();

            // RefreshDataSet without del may have selected row 0; it is deselected and the saved
            // index is selected and activated again.
            gdPrinters.Rows[0].Selected = false;
            gdPrinters.Rows[activeRow].Activate();
            gdPrinters.Rows[activeRow].Selected = true;
        }

        /// <summary>
        /// Removes every printer in the selection, where a selected group-by row stands for all
        /// printers beneath it.
        /// </summary>
        public void DeletePrinter()
        {
            if (gdPrinters.Selected.Rows.Count <= 0)
                return;

            // Each selected row is expanded by FindAllRows into data rows, so the loop below works
            // on individual printers.
            var selectRows = new List<UltraGridRow>();
            foreach (UltraGridRow selectRow in gdPrinters.Selected.Rows)
                selectRows.AddRange(FindAllRows(selectRow));


            string msgInitialConfirm;
            string msgDeleteSucess;

            // The wording is chosen by how many grid rows are selected, not by how many printers
            // they expand to: one selected group row holding five printers gets the single-item
            // texts.
            if (gdPrinters.Selected.Rows.Count > 1)
            {
                msgInitialConfirm = ResourceHelper.GetString("RemoveSelectedEquipment") + "\n\n\n" +
                                    ResourceHelper.GetString("WhenRemovingTheEquipmentS");
                msgDeleteSucess = ResourceHelper.GetString("PrinterSuccessfullyRemoved2");
            }
            else
            {
                msgInitialConfirm = ResourceHelper.GetString("RemovedSelectedEquipament2") + "\n\n\n" +
                                    ResourceHelper.GetString("WhenRemovingTheEquipment");
                msgDeleteSucess = ResourceHelper.GetString("PrinterSuccessfullyRemoved1");
            }

            if (MessageBox.Show(msgInitialConfirm, ResourceHelper.GetString("Attention"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            var printersIDs = new List<int>();
            foreach (var selectRow in selectRows)
            {
                if (selectRow.IsGroupByRow)
                    printersIDs.AddRange(FindSelectedPrinterID(selectRow));
                else
                    printersIDs.Add(
                        Convert.ToInt32(selectRow.Cells["clId"].Value.ToString()));
            }

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                foreach (var printerId in printersIDs)
                {
                    // An id of 0 is skipped and never removed.
                    if (printerId == 0)
                        continue;

                    var pd = new PrinterDevice(printerId);

                    // Only a printer that has communicated, meaning LastComunication differs from
                    // DateTime.MinValue, is reported to DeviceEventsManager before removal.
                    if (pd.LastComunication != DateTime.MinValue)
                    {
                        // The enterprise is looked up only when printers are enabled by contract
                        // and the printer has a MAC address or no serial number; for example, a
                        // serial number with no MAC address goes to the branch that passes null.
                        if ((!String.IsNullOrEmpty(pd.MacAddress) || String.IsNullOrEmpty(pd.SerialNumber)) &&
                            Settings.EnablePrintersByContract)
                        {
                            var enterprise = GetEnterpriseToSendData(pd);
                            DeviceEventsManager.RemovePrinterDevice(pd, false, enterprise);
                        }
                        else
                        {
                            DeviceEventsManager.RemovePrinterDevice(pd, false, null);
                        }
                    }

                    // The printer is removed whether or not the event above was sent.
                    pd.Remove(false);
                }

                RefreshDataSet(true);
                MessageBox.Show(msgDeleteSucess, ResourceHelper.GetString("Attention"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                RefreshDataSet(true);
            }
            catch (IndexOutOfRangeException)
            {
                RefreshDataSet(true);
                MessageBox.Show(msgDeleteSucess, ResourceHelper.GetString("Attention"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHelper.GetString("FailedToRemoveEquipment") + " " + ex.Message,
                    ResourceHelper.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Restores the cursor on every path, including the failure message path.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the table from the stored printers and picks the row to activate; del is true
        /// after a removal so the selection moves up by one.
        /// </summary>
        public void RefreshDataSet(bool del = false)
        {
            int current = 0;

            // For example, with the active row at index 4 and del true, current becomes 3; with
            // index 1 or below, or del false, it stays the active index.
            if (gdPrinters.Selected.Rows.Count > 0 && gdPrinters.Rows.Count > 1)
                current = gdPrinters.ActiveRow.Index > 1 & del ? gdPrinters.ActiveRow.Index-1 : gdPrinters.ActiveRow.Index;

            _dsPrinters.Tables[0].Rows.Clear();
            var printers = PrinterDevice.GetAllPrintersDevices(false);
            // Distinct removes repeated PrinterDevice entries, and the count label below uses this
            // reduced list.
            printers = printers.Distinct().ToList();
            foreach (var pd in printers)
                GridAddPrinter(pd);

            // A single row is always selected; otherwise the saved index is used after a removal,
            // and row 0 is used for other refreshes with more than one row.
            if (_dsPrinters.Tables[0].Rows.Count == 1)
            {
                gdPrinters.Rows[0].Selected = true;
                gdPrinters.ActiveRow = gdPrinters.Rows[0];
            }
            else if (current >= 0 && _dsPrinters.Tables[0].Rows.Count > 0 && del)
            {
                gdPrinters.Rows[current].Activate();
                gdPrinters.Rows[current].Selected = true;
            }
            else if (gdPrinters.Rows.Count > 1)
            {
                gdPrinters.Rows[0].Activate();
                gdPrinters.Rows[0].Selected = true;
            }

            // Overwrites the per-row count that GridAddPrinter wrote with the size of the loaded
            // list.
            lblPrintersCountValue.Text = printers.Count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// With exactly one data row selected, the monitoring window opens for that printer's
        /// AddressName; with any other selection it opens without a printer.
        /// </summary>
        public void MonitorationPrinter()
        {
            if ((gdPrinters.Selected.Rows.Count == 1) && !gdPrinters.Selected.Rows[0].IsGroupByRow)
            {
                try
                {
                    var activeRow = gdPrinters.ActiveRow.Index;

                    var monitoration = new FormPrinterMonitorationInfo(
                        new PrinterDevice((int) ((DataRowView) gdPrinters.ActiveRow.ListObject).Row.ItemArray[0])
                            .AddressName);

                    monitoration.ShowDialog();
                }
                catch (NullReferenceException exception)
                {
                    MessageBox.Show(exception.Message, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                var monitoration = new FormPrinterMonitorationInfo();
                monitoration.ShowDialog();
            }
        }

        /// <summary>
        /// Flattens a row into printer rows: a data row returns itself, and a group-by row returns,
        /// recursively, every descendant that has a clId cell.
        /// </summary>
        private IEnumerable<UltraGridRow> FindAllRows(UltraGridRow row)
        {
            var childList = new List<UltraGridRow>();
            if (row.IsGroupByRow)
            {
                foreach (UltraGridChildBand childs in row.ChildBands)
                    foreach (UltraGridRow cRow in childs.Rows)
                        if (cRow.IsGroupByRow)
                            childList.AddRange(FindAllRows(cRow));
                        else if (cRow.Cells.Exists("clId"))
                            childList.Add(cRow);
            }
            else
            {
                childList.Add(row);
            }
            return childList;
        }

        /// <summary>
        /// Adds one printer as a grid row, replacing an existing row with the same id.
        /// </summary>
        internal void GridAddPrinter(PrinterDevice pd)
        {
            try
            {
                // The duplicate check runs only when the table already holds more than one row,
                // and it deletes just the first row whose id matches.
                if (_dsPrinters.Tables[0].Rows.Count > 1)
                    foreach (var row in _dsPrinters.Tables[0].Rows.Cast<DataRow>().Where(row => (int)row[0] == pd.Id))
                    {
                        row.Delete();
                        break;
                    }

                // The name shown comes from the MIB when the printer is set to use it, otherwise
                // from the name given to it.
                var printerDeviceName = pd.IsUseMibPrinterDeviceName ? pd.MibPrinterDeviceName : pd.PrinterDeviceNamed;

                // Values are in the table's column order: id, name, model, address, serial, MAC,
                // colour, duplex, last communication text, manufacturer.
                _dsPrinters.Tables[0].Rows.Add(pd.Id, printerDeviceName, pd.Model, pd.AddressName, pd.SerialNumber,
                    pd.MacAddress, pd.IsColor, pd.IsDuplex, CalculateDate(pd.LastComunication), pd.Manufacturer);
                lblPrintersCountValue.Text = _dsPrinters.Tables[0].Rows.Count.ToString(CultureInfo.InvariantCulture);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Turns a last-communication time into text: "-" before the year 2000, which covers
        /// DateTime.MinValue; the date itself when more than 7 days ago; otherwise the largest
        /// non-zero unit of the elapsed time.
        /// </summary>
        private static string CalculateDate(DateTime dateTime)
        {
            if (dateTime.Year < 2000)
                return "-";

            // For example, 3 days 5 hours ago gives "3" plus the localized short plural of day; 0
            // days 2 hours gives "2" hours; only 400 milliseconds gives "1" seconds.
            var timeInterval = DateTime.Now - dateTime;
            // When the lowercased language name contains "es", the localized "ago" word comes
            // before the number; otherwise it comes after the unit.
            if (GlobalizationSettings.LocalizeLanguage.ToString().ToLower().Contains("es"))
            {
                if (timeInterval.Days > 7)
                    return dateTime.ToShortDateString();
                if (timeInterval.Days > 0)
                    return String.Format("{0} {1} {2}", ResourceHelper.GetString("ago"), timeInterval.Days,
                        ResourceHelper.GetString("day.ShortNamePlural"));
                if (timeInterval.Days == 0 && timeInterval.Hours > 0)
                    return String.Format("{0} {1} {2}", ResourceHelper.GetString("ago"), timeInterval.Hours,
                        ResourceHelper.GetString("hours").Replace('.', ' '));
                if (timeInterval.Hours == 0 && timeInterval.Minutes > 0)
                    return String.Format("{0} {1} {2}", ResourceHelper.GetString("ago"), timeInterval.Minutes,
                        ResourceHelper.GetString("Minute.ShortNamePlural"));
                if (timeInterval.Minutes == 0 && timeInterval.Seconds > 0)
                    return String.Format("{0} {1} {2}", ResourceHelper.GetString("ago"), timeInterval.Seconds,
                        ResourceHelper.GetString("seconds"));
                if (timeInterval.Seconds == 0 && timeInterval.Milliseconds > 0)
                    return String.Format("{0} {1} {2}", ResourceHelper.GetString("ago"), 1,
                        ResourceHelper.GetString("seconds"));
            }
            else
            {
                if (timeInterval.Days > 7)
                    return dateTime.ToShortDateString();
                if (timeInterval.Days > 0)
                    return String.Format("{0} {1} {2}", timeInterval.Days, ResourceHelper.GetString("day.ShortNamePlural"),
                        ResourceHelper.GetString("ago"));
                if (timeInterval.Days == 0 && timeInterval.Hours > 0)
                    return String.Format("{0} {1} {2}", timeInterval.Hours, ResourceHelper.GetString("hours").Replace('.', ' '),
                        ResourceHelper.GetString("ago"));
                if (timeInterval.Hours == 0 && timeInterval.Minutes > 0)
                    return String.Format("{0} {1} {2}", timeInterval.Minutes, ResourceHelper.GetString("Minute.ShortNamePlural"),
                        ResourceHelper.GetString("ago"));
                if (timeInterval.Minutes == 0 && timeInterval.Seconds > 0)
                    return String.Format("{0} {1} {2}", timeInterval.Seconds, ResourceHelper.GetString("seconds"),
                        ResourceHelper.GetString("ago"));
                if (timeInterval.Seconds == 0 && timeInterval.Milliseconds > 0)
                    return String.Format("{0} {1} {2}", 1, ResourceHelper.GetString("seconds"),
                        ResourceHelper.GetString("ago"));
            }
            return "";
        }

        /// <summary>
        /// Same flow as AddPrinter, but refreshes with del false, so the active row index is kept
        /// as it was instead of moving up by one.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = new FormAddPrinter();
            if (form.ShowDialog() != DialogResult.OK)
                return;
            RefreshDataSet();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeletePrinter();
        }

        /// <summary>
        /// Checks only that one row is selected and then uses ActiveRow, so it relies on the active
        /// row being the selected one.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gdPrinters.Selected.Rows.Count != 1)
                return;
            new FormPrinterProperties(
                new PrinterDevice((int) ((DataRowView) gdPrinters.ActiveRow.ListObject).Row.ItemArray[0]), _isHostMonitoringConfigurationModeCloud).ShowDialog();

            RefreshDataSet();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With grouping on, the top-level rows are group-by rows, so their leaf printer rows
            // are collected and replace the selection; without grouping, every row is added.
            if (gdPrinters.Rows.IsGroupByRows)
            {
                var childs = GetChildList((IEnumerable<UltraGridRow>) gdPrinters.Rows);
                gdPrinters.Selected.Rows.Clear();
                gdPrinters.Selected.Rows.AddRange(childs.ToArray());
            }
            else
            {
                gdPrinters.Selected.Rows.AddRange((UltraGridRow[]) gdPrinters.Rows.All);
            }
        }

        /// <summary>
        /// Opens the same properties dialog as Properties, but starts it on its SNMP tab.
        /// </summary>
        private void sNMPEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gdPrinters.Selected.Rows.Count != 1)
                return;

            var form = new FormPrinterProperties(new PrinterDevice((int)((DataRowView)gdPrinters.ActiveRow.ListObject).Row.ItemArray[0]), _isHostMonitoringConfigurationModeCloud);
            form.SelectTabSnmp();
            form.ShowDialog();

            RefreshDataSet();
        }

        /// <summary>
        /// Opens the properties dialog on its HTTP tab.
        /// </summary>
        private void hTTPCredentialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gdPrinters.Selected.Rows.Count != 1)
                return;

            var form = new FormPrinterProperties(new PrinterDevice((int)((DataRowView)gdPrinters.ActiveRow.ListObject).Row.ItemArray[0]), _isHostMonitoringConfigurationModeCloud);
            form.SelectTabHttp();
            form.ShowDialog();

            RefreshDataSet();
        }

        /// <summary>
        /// Collects every non-group row beneath one row, descending through nested group-by rows.
        /// </summary>
        private IEnumerable<UltraGridRow> GetChildList(UltraGridRow row)
        {
            var childList = new List<UltraGridRow>();
            foreach (UltraGridChildBand childs in row.ChildBands)
                foreach (UltraGridRow cRow in childs.Rows)
                {
                    if (cRow.IsGroupByRow)
                    {
                        var list = GetChildList(cRow);
                        childList.AddRange(list);
                    }
                    else
                    {
                        childList.Add(cRow);
                    }
                }
            return childList;
        }

        /// <summary>
        /// Same collection for a list of top-level rows, reading the child bands of each.
        /// </summary>
        private List<UltraGridRow> GetChildList(IEnumerable<UltraGridRow> rows)
        {
            var childList = new List<UltraGridRow>();
            foreach (UltraGridRow group in rows)
                foreach (UltraGridRow childs in group.ChildBands.Cast<UltraGridChildBand>().SelectMany(cbr => cbr.Rows))
                {
                    if (childs.IsGroupByRow)
                    {
                        var list = GetChildList(childs);
                        childList.AddRange(list);
                    }
                    else
                    {
                        childList.Add(childs);
                    }
                }
            return childList;
        }

        /// <summary>
        /// Opens properties on double-click over a data row, unless the double-click was on a
        /// column header.
        /// </summary>
        private void gdPrinters_DoubleClick(object sender, EventArgs e)
        {
            // When the flag was set by a header double-click, it is cleared and consumed here, so
            // the next double-click on a row is handled again.
            if (_isClickFromHeader)
            {
                _isClickFromHeader = false;
                return;
            }

            var mouseEventArgs = (MouseEventArgs)e;
            var point = new Point(mouseEventArgs.X, mouseEventArgs.Y);

            var grid = (UltraGrid)sender;
            // The mouse position is hit-tested to find the row under it; a miss or a group-by row
            // does nothing.
            var element = grid.DisplayLayout.UIElement.ElementFromPoint(point);
            var row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
            if ((row == null) || row.IsGroupByRow)
                return;

            PropertiesPrinter();
            _isClickFromHeader = false;
        }

        private void gdPrinters_DoubleClickHeader(object sender, DoubleClickHeaderEventArgs e)
        {
            _isClickFromHeader = true;
        }

        /// <summary>
        /// A right-click sets up and shows the context menu; a left-click outside any row clears
        /// the active row and the selection.
        /// </summary>
        private void gdPrinters_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var point = new Point(e.Location.X, e.Location.Y);

                var grid = (UltraGrid)sender;
                var element = grid.DisplayLayout.UIElement.ElementFromPoint(point);
                var row = element.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                
                // Items by index: 0 add, 1 remove, 2 properties, 3 select all, 4 indicators, 5
                // separator, 6 SNMP, 7 HTTP. This default state allows only add, when not in cloud
                // mode, and select all.
                menuPrintersDevices.Items[0].Enabled = !_isHostMonitoringConfigurationModeCloud;
                menuPrintersDevices.Items[1].Enabled = false;
                menuPrintersDevices.Items[2].Enabled = false;
                menuPrintersDevices.Items[3].Enabled = true;
                menuPrintersDevices.Items[5].Enabled = false;
                menuPrintersDevices.Items[6].Enabled = false;
                menuPrintersDevices.Show(gdPrinters, point);
           
                // On empty space or a group-by row, the menu keeps the default state.
                if (row == null)
                    return;

                if (!row.IsGroupByRow)
                {
                    // For a data row FoundSelectedRow returns true, so the item states below
                    // depend on the cloud flag.
                    var rowSelected = FoundSelectedRow(row);

                    if (gdPrinters.Selected.Rows.Count == 0)
                    {
                        gdPrinters.Selected.Rows.Clear();
                        row.Selected = true;
                        row.Activate();
                        menuPrintersDevices.Show(gdPrinters, point);
                    }
                    else if (gdPrinters.Selected.Rows.Count == 1)
                    {
                        gdPrinters.Selected.Rows.Clear();
                        row.Selected = true;
                        row.Activate();
                        menuPrintersDevices.Items[0].Enabled = rowSelected && !_isHostMonitoringConfigurationModeCloud;
                        menuPrintersDevices.Items[1].Enabled = rowSelected && !_isHostMonitoringConfigurationModeCloud;
                        menuPrintersDevices.Items[2].Enabled = rowSelected;
                        menuPrintersDevices.Items[3].Enabled = rowSelected;
                        menuPrintersDevices.Items[5].Enabled = rowSelected;
                        menuPrintersDevices.Items[6].Enabled = rowSelected;
                        menuPrintersDevices.Show(gdPrinters, point);
                    }
                    else if (gdPrinters.Selected.Rows.Count > 1)
                    {
                        // Right-clicking inside a multi-selection keeps it and allows only add,
                        // remove and select all, since properties work on one printer.
                        if (row.Selected)
                        {
                            menuPrintersDevices.Items[0].Enabled = !_isHostMonitoringConfigurationModeCloud;
                            menuPrintersDevices.Items[1].Enabled = !_isHostMonitoringConfigurationModeCloud;
                            menuPrintersDevices.Items[3].Enabled = true;
                            menuPrintersDevices.Show(gdPrinters, point);
                        }
                        else
                        {
                            gdPrinters.Selected.Rows.Clear();
                            row.Selected = true;
                            row.Activate();
                            menuPrintersDevices.Items[0].Enabled = rowSelected && !_isHostMonitoringConfigurationModeCloud;
                            menuPrintersDevices.Items[1].Enabled = rowSelected && !_isHostMonitoringConfigurationModeCloud;
                            menuPrintersDevices.Items[2].Enabled = rowSelected;
                            menuPrintersDevices.Items[3].Enabled = rowSelected;
                            menuPrintersDevices.Items[5].Enabled = rowSelected;
                            menuPrintersDevices.Items[6].Enabled = rowSelected;
                            menuPrintersDevices.Show(gdPrinters, point);
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                var point = new Point(e.Location.X, e.Location.Y);

                var grid = (UltraGrid)sender;
                var element = grid.DisplayLayout.UIElement.ElementFromPoint(point);
                var row = element.GetContext(typeof (UltraGridRow)) as UltraGridRow;
                if (row == null)
                {
                    gdPrinters.ActiveRow = null;
                    gdPrinters.Selected.Rows.Clear();
                }
            }
        }

        /// <summary>
        /// Tells whether a row leads to exactly one printer: a data row yields true, and a group-by
        /// row yields true only when each child band holds a single row whose own chain ends in one
        /// printer; for example, a group of two printers gives false.
        /// </summary>
        private bool FoundSelectedRow(UltraGridRow row)
        {
            var retorno = true;
            if (row.IsGroupByRow)
                foreach (UltraGridChildBand childs in row.ChildBands)
                {
                    // When a row has several child bands, the last band's result overwrites
                    // earlier ones.
                    if (childs.Rows.Count == 1)
                    {
                        if (childs.Rows[0].IsGroupByRow)
                            retorno = FoundSelectedRow(childs.Rows[0]);
                        else
                        {
                            if (childs.Rows[0].Cells.Exists("clId"))
                                retorno = (childs.Rows.Count == 1);
                        }
                    }
                    else
                        retorno = false;
                }
            return retorno;
        }

        /// <summary>
        /// Collects the clId value of every data row beneath a group-by row, descending through
        /// nested groups.
        /// </summary>
        private IEnumerable<int> FindSelectedPrinterID(UltraGridRow row)
        {
            var printersIDs = new List<int>();
            foreach (UltraGridChildBand childs in row.ChildBands)
                foreach (UltraGridRow childRow in childs.Rows)
                    if (childRow.IsGroupByRow)
                        printersIDs.AddRange(FindSelectedPrinterID(childRow));
                    else if (childRow.Cells.Exists("clId"))
                        printersIDs.Add(Convert.ToInt32(childRow.Cells["clId"].Value.ToString()));
            return printersIDs;
        }

        /// <summary>
        /// Loads the contract file and returns the enterprise of the first contract that lists this
        /// printer, matched by serial number when it has one and by MAC address otherwise; null
        /// when nothing matches or both are empty.
        /// </summary>
        private Enterprise GetEnterpriseToSendData(PrinterDevice pd)
        {
            var contractManager = new Manager();
            contractManager.LoadFile();

            Enterprise enterprise = null;

            if (!String.IsNullOrEmpty(pd.SerialNumber))
            {
                var contract =
                    contractManager.ContractList.FirstOrDefault(
                        contract1 => contract1.Printers.Exists(printer => pd.SerialNumber == printer.SerialNumber));
                if (contract != null)
                    enterprise = contract.Enterprise;
            }
            else if (!String.IsNullOrEmpty(pd.MacAddress))
            {
                var contract =
                    contractManager.ContractList.FirstOrDefault(
                        contract1 => contract1.Printers.Exists(printer => pd.MacAddress == printer.MACAddress));
                if (contract != null)
                    enterprise = contract.Enterprise;
            }
            return enterprise;
        }

        /// <summary>
        /// Keeps the grid 25 pixels shorter than the control so the status strip below it stays
        /// visible.
        /// </summary>
        private void PrintersGridControl_SizeChanged(object sender, EventArgs e)
        {
            gdPrinters.Size = new Size(Size.Width, Size.Height - 25);
        }

        private void MonitorarionMenuItem_Click(object sender, EventArgs e)
        {
            MonitorationPrinter();
        }

        /// <summary>
        /// Releases the designer components container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid is bound to the PrintersDevices table, uses the group-by view
        /// that produces the group-by rows handled above, and sorts by printer name; clId is the
        /// first table column and is hidden in the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("PrintersDevices", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clPrinterName", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clModel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clAdressName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clSerialNumber");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clMacAddress");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clIsColor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clIsDuplex");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clLastComunication");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("clManufacturer");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.gdPrinters = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.statusBarMain = new System.Windows.Forms.StatusStrip();
            this.lblPrintersCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPrintersCountValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuPrintersDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IndicatorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.sNMPEntryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hTTPCredentialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dsPrinters = new System.Data.DataSet();
            this.PrintersDevices = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gdPrinters)).BeginInit();
            this.statusBarMain.SuspendLayout();
            this.menuPrintersDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PrintersDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // gdPrinters
            // 
            this.gdPrinters.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gdPrinters.DataMember = "PrintersDevices";
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            appearance1.TextHAlignAsString = "Center";
            this.gdPrinters.DisplayLayout.Appearance = appearance1;
            ultraGridColumn11.Header.VisiblePosition = 0;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Width = 141;
            ultraGridColumn15.Header.VisiblePosition = 3;
            ultraGridColumn15.Width = 103;
            ultraGridColumn12.Header.VisiblePosition = 4;
            ultraGridColumn16.Header.VisiblePosition = 5;
            ultraGridColumn25.Header.VisiblePosition = 6;
            ultraGridColumn26.Header.VisiblePosition = 7;
            ultraGridColumn27.Header.VisiblePosition = 8;
            ultraGridColumn27.Width = 72;
            ultraGridColumn28.Header.VisiblePosition = 9;
            ultraGridColumn29.Header.VisiblePosition = 2;
            ultraGridColumn29.Width = 125;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn11,
            ultraGridColumn1,
            ultraGridColumn15,
            ultraGridColumn12,
            ultraGridColumn16,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29});
            appearance2.TextHAlignAsString = "Center";
            ultraGridBand1.Header.Appearance = appearance2;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gdPrinters.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gdPrinters.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gdPrinters.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            this.gdPrinters.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gdPrinters.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gdPrinters.DisplayLayout.GroupByBox.Prompt = "Arraste uma coluna aqui para agrupar";
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.ActiveCaption;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gdPrinters.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gdPrinters.DisplayLayout.MaxColScrollRegions = 1;
            this.gdPrinters.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gdPrinters.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gdPrinters.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.gdPrinters.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnBottom;
            this.gdPrinters.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gdPrinters.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gdPrinters.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gdPrinters.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gdPrinters.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.gdPrinters.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Gray;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gdPrinters.DisplayLayout.Override.CellAppearance = appearance9;
            this.gdPrinters.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gdPrinters.DisplayLayout.Override.CellPadding = 0;
            this.gdPrinters.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
            this.gdPrinters.DisplayLayout.Override.FilterOperandStyle = Infragistics.Win.UltraWinGrid.FilterOperandStyle.ExcludeTypesInSelectionList;
            this.gdPrinters.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gdPrinters.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.gdPrinters.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gdPrinters.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gdPrinters.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gdPrinters.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.SelectionRange;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Gray;
            this.gdPrinters.DisplayLayout.Override.RowAppearance = appearance12;
            this.gdPrinters.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gdPrinters.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gdPrinters.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gdPrinters.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gdPrinters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gdPrinters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gdPrinters.Location = new System.Drawing.Point(0, 0);
            this.gdPrinters.Name = "gdPrinters";
            this.gdPrinters.Size = new System.Drawing.Size(1031, 446);
            this.gdPrinters.TabIndex = 13;
            this.gdPrinters.Text = "ultraGrid1";
            this.gdPrinters.DoubleClickHeader += new Infragistics.Win.UltraWinGrid.DoubleClickHeaderEventHandler(this.gdPrinters_DoubleClickHeader);
            this.gdPrinters.DoubleClick += new System.EventHandler(this.gdPrinters_DoubleClick);
            this.gdPrinters.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gdPrinters_MouseClick);
            // 
            // statusBarMain
            // 
            this.statusBarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblPrintersCount,
            this.lblPrintersCountValue});
            this.statusBarMain.Location = new System.Drawing.Point(0, 449);
            this.statusBarMain.Name = "statusBarMain";
            this.statusBarMain.Size = new System.Drawing.Size(1031, 22);
            this.statusBarMain.TabIndex = 14;
            this.statusBarMain.Text = "statusStrip1";
            // 
            // lblPrintersCount
            // 
            this.lblPrintersCount.Name = "lblPrintersCount";
            this.lblPrintersCount.Size = new System.Drawing.Size(118, 17);
            this.lblPrintersCount.Text = "toolStripStatusLabel1";
            // 
            // lblPrintersCountValue
            // 
            this.lblPrintersCountValue.Name = "lblPrintersCountValue";
            this.lblPrintersCountValue.Size = new System.Drawing.Size(118, 17);
            this.lblPrintersCountValue.Text = "toolStripStatusLabel2";
            // 
            // menuPrintersDevices
            // 
            this.menuPrintersDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.IndicatorsMenuItem,
            this.toolStripSeparator1,
            this.sNMPEntryToolStripMenuItem,
            this.hTTPCredentialToolStripMenuItem});
            this.menuPrintersDevices.Name = "menuPrintersDevices";
            this.menuPrintersDevices.Size = new System.Drawing.Size(162, 164);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // IndicatorsMenuItem
            // 
            this.IndicatorsMenuItem.Name = "IndicatorsMenuItem";
            this.IndicatorsMenuItem.Size = new System.Drawing.Size(161, 22);
            this.IndicatorsMenuItem.Text = "Indicators";
            this.IndicatorsMenuItem.Click += new System.EventHandler(this.MonitorarionMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(158, 6);
            // 
            // sNMPEntryToolStripMenuItem
            // 
            this.sNMPEntryToolStripMenuItem.Name = "sNMPEntryToolStripMenuItem";
            this.sNMPEntryToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.sNMPEntryToolStripMenuItem.Text = "SNMP Entry";
            this.sNMPEntryToolStripMenuItem.Click += new System.EventHandler(this.sNMPEntryToolStripMenuItem_Click);
            // 
            // hTTPCredentialToolStripMenuItem
            // 
            this.hTTPCredentialToolStripMenuItem.Name = "hTTPCredentialToolStripMenuItem";
            this.hTTPCredentialToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.hTTPCredentialToolStripMenuItem.Text = "HTTP Credential";
            this.hTTPCredentialToolStripMenuItem.Click += new System.EventHandler(this.hTTPCredentialToolStripMenuItem_Click);
            // 
            // dsPrinters
            // 
            this.dsPrinters.DataSetName = "dsPrinters";
            this.dsPrinters.Tables.AddRange(new System.Data.DataTable[] {
            this.PrintersDevices});
            // 
            // PrintersDevices
            // 
            this.PrintersDevices.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10});
            this.PrintersDevices.TableName = "PrintersDevices";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "clId";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Printer Name";
            this.dataColumn2.ColumnName = "clPrinterName";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Model";
            this.dataColumn3.ColumnName = "clModel";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Adress Name";
            this.dataColumn4.ColumnName = "clAdressName";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Serial Number";
            this.dataColumn5.ColumnName = "clSerialNumber";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Mac Address";
            this.dataColumn6.ColumnName = "clMacAddress";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Is Color";
            this.dataColumn7.ColumnName = "clIsColor";
            this.dataColumn7.DataType = typeof(bool);
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Is Duplex";
            this.dataColumn8.ColumnName = "clIsDuplex";
            this.dataColumn8.DataType = typeof(bool);
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Last Comunication";
            this.dataColumn9.ColumnName = "clLastComunication";
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Manufacturer";
            this.dataColumn10.ColumnName = "clManufacturer";
            // 
            // PrintersGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusBarMain);
            this.Controls.Add(this.gdPrinters);
            this.Name = "PrintersGridControl";
            this.Size = new System.Drawing.Size(1031, 471);
            this.SizeChanged += new System.EventHandler(this.PrintersGridControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gdPrinters)).EndInit();
            this.statusBarMain.ResumeLayout(false);
            this.statusBarMain.PerformLayout();
            this.menuPrintersDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PrintersDevices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The same DataSet as dsPrinters, set in the constructor; every read and rebuild of the
        /// table goes through it.
        /// </summary>
        private System.Data.DataSet _dsPrinters;
        /// <summary>
        /// Set by a header double-click and cleared by the next DoubleClick, which it suppresses.
        /// </summary>
        private bool _isClickFromHeader;
        /// <summary>
        /// Set once in the constructor; when true, add and remove are disabled in the context menu
        /// and the value is passed to each properties dialog.
        /// </summary>
        private readonly bool _isHostMonitoringConfigurationModeCloud;
        /// <summary>
        /// Public, so code outside this control can reach the grid directly.
        /// </summary>
        public UltraGrid gdPrinters;
        private IContainer components;
        private StatusStrip statusBarMain;
        private ToolStripStatusLabel lblPrintersCount;
        private ToolStripStatusLabel lblPrintersCountValue;
        /// <summary>
        /// Items are addressed by index in gdPrinters_MouseClick, so reordering them changes which
        /// entries get enabled.
        /// </summary>
        private ContextMenuStrip menuPrintersDevices;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem sNMPEntryToolStripMenuItem;
        private ToolStripMenuItem hTTPCredentialToolStripMenuItem;
        private DataSet dsPrinters;
        private DataTable PrintersDevices;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private DataColumn dataColumn5;
        private DataColumn dataColumn6;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private DataColumn dataColumn9;
        private DataColumn dataColumn10;
        private ToolStripMenuItem IndicatorsMenuItem;
    }
}
