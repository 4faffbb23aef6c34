/*
 * Builds a wizard with file and column pages plus a credentials page for the SNMP entry and
 * optional HTTP credential, then imports the printers listed in the chosen file. The buttons on
 * the credentials page open forms that add new entries, then reload both combos and select the
 * last item. StartImport copies the choices into locals and runs ImportPrinters as the one action.
 * ImportPrinters collects failed lines, each with its reason, into _notImported, so ImportEnded
 * can show them once the import has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersImporter
{
    /// <summary>
    /// Wizard that adds the printers listed in a .csv or .txt file to the monitored printers: the
    /// file, the columns of the network address and of the printer name, and the SNMP entry and
    /// HTTP credential they are read with (new ones made with <see cref="FormAddSnmpEntries"/> and
    /// <see cref="FormAddNewHttp"/>). A printer already registered at an address is left as it is
    /// and reported.
    /// </summary>
    public class PrintersImporterWizard : ImporterWizardForm
    {
        private readonly ComboBox cboAddress, cboName;
        private readonly ComboBox cboSnmp, cboHttp;
        private string _notImported;

        public PrintersImporterWizard()
            : base("PrintersImporterWizard", "WelcomePrintersImporterWizard", "WizardPrintersImporter")
        {
            IntermediateStep columns = AddFilePages("SelectFilePrinters", out _);
            cboAddress = AddColumn(columns, "NetworkAddress");
            cboName = AddOptionalColumn(columns, "PrinterDeviceName");

            IntermediateStep credentials = AddPage("Credentials", "SelectPrintersCredentials");
            cboSnmp = AddCombo(credentials, "SnmpEntry");
            Button btnNewSnmp = AddField(credentials, null, new Button { AutoSize = true, Text = ResourceHelper.GetString("AddANewSnmpntry") });
            cboHttp = AddCombo(credentials, "SelectTheCredentilaHttp");
            Button btnNewHttp = AddField(credentials, null, new Button { AutoSize = true, Text = ResourceHelper.GetString("AddANewHttpCredential") });
            btnNewSnmp.Click += (sender, e) =>
            {
                if (new FormAddSnmpEntries().ShowDialog(this) == DialogResult.OK)
                {
                    LoadCredentials();
                    // The newly added entry is taken to be the last item after the reload.
                    cboSnmp.SelectedIndex = cboSnmp.Items.Count - 1;
                }
            };
            btnNewHttp.Click += (sender, e) =>
            {
                if (new FormAddNewHttp().ShowDialog(this) == DialogResult.OK)
                {
                    LoadCredentials();
                    cboHttp.SelectedIndex = cboHttp.Items.Count - 1;
                }
            };
            LoadCredentials();
            SnmpEntry defaultEntry = Settings.DefaultSnmpEntry;
            foreach (SnmpEntry entry in cboSnmp.Items)
            {
                // The saved default SNMP entry is matched by Id because the reloaded items are
                // different objects.
                if (defaultEntry != null && entry.Id == defaultEntry.Id)
                {
                    cboSnmp.SelectedItem = entry;
                }
            }

            LoadPages();
        }

        private void LoadCredentials()
        {
            // Clearing resets both selections, so the HTTP combo falls back to None and the SNMP
            // combo falls back to its first item when it has any.
            cboSnmp.Items.Clear();
            SnmpEntry.GetAllEntries().ForEach(entry => cboSnmp.Items.Add(entry));
            cboHttp.Items.Clear();
            cboHttp.Items.Add(ResourceHelper.GetString("None"));
            HttpCredential.GetAllHttpCredential().ForEach(credential => cboHttp.Items.Add(credential));
            cboHttp.SelectedIndex = 0;
            if (cboSnmp.SelectedIndex < 0 && cboSnmp.Items.Count > 0)
            {
                cboSnmp.SelectedIndex = 0;
            }
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 2:
                    return WarnUnless(cboAddress.SelectedIndex >= 0, ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                // An SNMP entry is mandatory, while HTTP may stay at None.
                case 3:
                    return WarnUnless(cboSnmp.SelectedItem != null, ResourceHelper.GetString("ErrorAddingEquipment"));
            }
            return true;
        }

        protected override void StartImport()
        {
            string filePath = FileStep1.FilePath;
            bool firstLine = chkFirstLine.Checked;
            int address = ColumnOf(cboAddress, false), name = ColumnOf(cboName, true);
            SnmpEntry snmpEntry = (SnmpEntry)cboSnmp.SelectedItem;
            // The None item is a string, so the cast yields null and no HTTP credential is set on
            // the printers.
            HttpCredential httpCredential = cboHttp.SelectedItem as HttpCredential;
            RunActions(new[] { "ImportPrinters" }, () => ImportPrinters(filePath, firstLine, address, name, snmpEntry, httpCredential));
        }

        private void ImportPrinters(string filePath, bool firstLine, int address, int name, SnmpEntry snmpEntry, HttpCredential httpCredential)
        {
            StringBuilder notImported = new StringBuilder();
            // Only the first line is skipped as a header, and blank lines are ignored without
            // being reported.
            List<string> lines = File.ReadAllLines(filePath, Encoding.GetEncoding(28591)).Skip(firstLine ? 1 : 0).ToList();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                try
                {
                    string[] fields = line.Split(';');
                    string addressName = fields[address].Trim();
                    if (addressName.Length == 0)
                    {
                        throw new Exception(ResourceHelper.GetString("EnterValidValueNetworkAddress"));
                    }
                    PrinterDevice registered = PrinterDevice.GetPrinterDeviceByAdressName(addressName);
                    // An address is rejected only when its registered printer is not marked
                    // removed. For a removed one, a new PrinterDevice is saved at that address.
                    if (registered != null && !registered.IsRemoved)
                    {
                        throw new Exception(ResourceHelper.GetString("PrinterIsAlreadyRegistered") + " " + addressName);
                    }

                    PrinterDevice printer = new PrinterDevice();
                    printer.AddressName = addressName;
                    string printerName = name >= 0 ? fields[name].Trim() : string.Empty;
                    // Without a name in the file the name is read from the device.
                    printer.IsUseMibPrinterDeviceName = printerName.Length == 0;
                    if (printerName.Length > 0)
                    {
                        printer.PrinterDeviceNamed = printerName;
                    }
                    printer.SnmpEntry = snmpEntry;
                    if (httpCredential != null)
                    {
                        // The same credential object gets the monitoring HTTP port and is shared
                        // by every printer in this run.
                        httpCredential.Port = MonitorationSettings.MonitorHttpPort;
                        printer.HttpCredential = httpCredential;
                    }
                    printer.Save();
                    printer.IsRemoved = false;
                    printer.Save();
                }
                catch (Exception ex)
                {
                    // A failed line is recorded as the original line plus a semicolon and the
                    // reason, and the loop continues with the next line.
                    notImported.AppendLine(line + ";" + ex.Message);
                }
            }

            // The text is kept for ImportEnded and also thrown, so the import run ends with an
            // error whenever any line failed.
            _notImported = notImported.ToString();
            if (_notImported.Length > 0)
            {
                throw new Exception(ResourceHelper.GetString("RowsNotImported") + "\r\n" + _notImported);
            }
        }

        protected override void ImportEnded()
        {
            if (!string.IsNullOrEmpty(_notImported))
            {
                MessageBox.Show(ResourceHelper.GetString("RowsNotImported") + "\r\n" + _notImported, ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
