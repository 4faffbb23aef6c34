/*
 * Drives a WinForms test form that reads a printer and shows the results. InitializePrinter builds
 * the shared _printer field from the form's inputs: address, HTTP port and credential, and SNMP v1
 * or v3 settings. LoadInfoPrinter hands that device to DataInformation to load counters, supplies
 * and events, then fills text boxes and three list views from it. Other buttons run single probes:
 * NpapHelper queries, ping, setting location or contact through Statistic, saving supply status
 * bytes to a file, and writing an NSL log by mapping _printer onto the StatusLogs6 types. Most
 * steps catch their own exceptions and report them in a message box.
 */
using JalvaTec.tormeTro.Common.Metadata.StatusLogs6;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Aborts whichever thread runs this handler; for an unhandled exception event, that is the
        /// thread the exception escaped from.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Thread.CurrentThread.Abort();
        }

        /// <summary>
        /// The sender is cast to Button to read its caption, so this handler expects to be wired
        /// only to buttons. The caption is stored after the load finishes.
        /// </summary>
        private void btnGetInfos_Click(object sender, EventArgs e)
        {
            LoadInfoPrinter();
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Runs in stages: rebuild _printer, load counters and supplies, load events, copy device
        /// fields to text boxes, then fill the counters, supplies and alerts list views. Each stage
        /// after the rebuild has its own try block, so a failing stage is reported and the later
        /// stages still run.
        /// </summary>
        private void LoadInfoPrinter()
        {
            // Replaces _printer entirely, so data from a previous click is dropped before the new
            // read starts.
            InitializePrinter();

            var customFeatures = new Host.Business.PrinterCustomFeatures
            {
                IsRicohAlternativeOid = ckbRicohOid.Checked,
                EnableTrace = ckbEnableTrace.Checked
            };

            // The last argument is the ping checkbox state. The custom features carry the
            // alternative OID choice and the trace flag.
            var dataInformation = new Business.DataInformation(_printer, customFeatures, ckbPingTest.Checked);
            try
            {
                dataInformation.LoadCountersAndSupplies();
                // _printer is taken back from DataInformation only when the load succeeds. If it
                // throws, _printer stays as InitializePrinter built it, with CountersList and
                // SuppliesList still null.
                _printer = dataInformation.PrinterDevice;
            }
            catch (NullReferenceException ex)
            {
                MessageBox.Show(ex.Message + "," + ex.StackTrace, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "," + ex.StackTrace, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Runs on the same DataInformation even if the counters load failed. A failure
                // here shows a fixed message without the exception details.
                dataInformation.LoadEvents(_genericAlerts);
            }
            catch (Exception)
            {
                MessageBox.Show(@"Falha ao realizar a coleta de eventos no equipamento.", @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Copies identity and capability fields to the form. An exception here skips only
                // the remaining assignments in this block.
                txtMacAddress.Text = _printer.MacAddress;
                txtMnufacturer.Text = _printer.Manufacturer;
                txtModel.Text = _printer.Model;
                txtSerialNumber.Text = _printer.SerialNumber;
                ckbFax.Checked = _printer.IsFax;
                ckbIsColor.Checked = _printer.IsColor;
                ckbIsCopier.Checked = _printer.IsCopier;
                ckbIsDuplex.Checked = _printer.IsDuplex;
                ckbIsScan.Checked = _printer.IsScan;
                txtLocation.Text = _printer.Location;
                txtContact.Text = _printer.Contact;
                txtFirmwareVersion.Text = _printer.FirmwareVersion;
                txtPrinterMibName.Text = _printer.MibPrinterDeviceName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "," + ex.StackTrace, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Each list view loader has its own try, so an exception in one is reported and
                // the next loader still runs.
                LoadLVCounters();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "," + ex.StackTrace, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                LoadLVSupplies();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "," + ex.StackTrace, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Falha ao carregar eventos no list view: " + ex.Message, @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears both the rows and the columns and then re-adds the columns, so repeated loads
        /// never stack duplicate columns. Each event becomes one row: the description in the first
        /// cell, then code, location, training, unit and severity as ToString text.
        /// </summary>
        private void LoadLVAlerts()
        {
            lvAlerts.Items.Clear();
            lvAlerts.Columns.Clear();
            lvAlerts.View = View.Details;
            lvAlerts.Columns.Add(@"Description", 100, HorizontalAlignment.Center);
            lvAlerts.Columns.Add(@"Code", 50, HorizontalAlignment.Center);
            lvAlerts.Columns.Add(@"Location", 100, HorizontalAlignment.Center);
            lvAlerts.Columns.Add(@"Trainning", 50, HorizontalAlignment.Center);
            lvAlerts.Columns.Add(@"Unit", 30, HorizontalAlignment.Center);
            lvAlerts.Columns.Add(@"Severity", 30, HorizontalAlignment.Center);

            var list = _printer.EventsList;
            // With no events, a notice is shown and the view keeps its headers with no rows.
            if (list.Count == 0)
            {
                MessageBox.Show(@"Não foi encontrado nenhum evento para este dispositivo", @"Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            foreach (var m in list)
            {
                var lvi = new ListViewItem();
                lvi.SubItems[0].Text = m.Description;
                lvi.SubItems.Add(m.DescriptionCode.ToString());
                lvi.SubItems.Add(m.Location.ToString());
                lvi.SubItems.Add(m.Training.ToString());
                lvi.SubItems.Add(m.Unit.ToString());
                lvi.SubItems.Add(m.Severity.ToString());

                lvAlerts.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Builds a fresh device from the form on each call. The event list and counter group list
        /// start empty, and a new SupplyReading is attached. Either SNMP v1 or v3 settings are
        /// filled, depending on the v3 checkbox.
        /// </summary>
        private void InitializePrinter()
        {
            _printer = new Host.Business.PrinterDevice();
            _printer.SnmpEntry = new Host.Business.SnmpEntry();

            // int.TryParse writes 0 to port when parsing fails, so the initial 80 never survives a
            // bad value. For example, "8080" gives 8080, while "abc" or an empty box gives 0.
            var port = 80;
            int.TryParse(txtmonitorHttpPort.Text, out port);

            _printer.HttpCredential = new Host.Business.HttpCredential() { Port = port };
            _printer.EventsList = new List<Host.Business.Event>();
            _printer.CountersGroupsReadingsList = new List<Host.Business.CountersGroupReading>();
            // Counters and supplies start as null rather than empty. They hold data only after
            // DataInformation has filled the device.
            _printer.CountersList = null;
            _printer.SuppliesList = null;
            _printer.SuppliesReading = new Host.Business.SupplyReading();

            // The IP box text is used as typed; no format check is done here.
            _printer.AddressName = txtPrinterIP.Text;

            // Id, name, user and password are set only when HTTP authentication is checked.
            // Otherwise the credential carries just the port.
            if (ckbUseAuthenticationHttp.Checked)
            {
                _printer.HttpCredential.Id = 1;
                _printer.HttpCredential.Name = @"Test Interface";
                _printer.HttpCredential.UserName = txtUserAuthentication.Text;
                _printer.HttpCredential.Password = txtPasswordAuthentication.Text;
            }

            // The v3 branch copies user, password, context and privacy password. Retries and
            // Timeout are assigned only in the v1 branch below.
            if (ckbSNMPV3.Checked)
            {
                _printer.SnmpEntry.Version = Host.Business.SnmpVersion.Version3;
                _printer.SnmpEntry.UserReadV3 = txtUserSNMPv3.Text;
                _printer.SnmpEntry.PassUserReadV3 = txtPasswordSNMPv3.Text;
                _printer.SnmpEntry.ContextNameV3 = txtContextV3.Text;
                _printer.SnmpEntry.PrivacyPassword = txtPrivacyPassword.Text;
                //Privacy
                if (ckbUsePrivacy.Checked)
                {
                    // Privacy combo indexes map to protocols: 0 is DES, 1 AES128, 2 AES192, 3
                    // AES256 and 4 AES192C. Any other index, including -1 when nothing is
                    // selected, gives None. The result goes into AuthenticationLevelV3. With
                    // privacy unchecked, that property keeps whatever value a new SnmpEntry has.
                    if (cbPrivacyLevel.SelectedIndex == 0)
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.DES;
                    else if (cbPrivacyLevel.SelectedIndex == 1)
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.AES128;
                    else if (cbPrivacyLevel.SelectedIndex == 2)
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.AES192;
                    else if (cbPrivacyLevel.SelectedIndex == 3)
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.AES256;
                    else if (cbPrivacyLevel.SelectedIndex == 4)
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.AES192C;
                    else
                        _printer.SnmpEntry.AuthenticationLevelV3 = Host.Business.PrivacyProtocols.None;
                }
                //Authentication
                if (ckbAuthentication.Checked)
                {
                    // Authentication combo index 0 gives MD5 and 1 gives SHA1. Any other index,
                    // including -1, gives None. The result is stored in AuthenticationHashV3.
                    if (cbAuthLevel.SelectedIndex == 0)
                        _printer.SnmpEntry.AuthenticationHashV3 = Host.Business.AuthenticationDigests.MD5;
                    else if (cbAuthLevel.SelectedIndex == 1)
                        _printer.SnmpEntry.AuthenticationHashV3 = Host.Business.AuthenticationDigests.SHA1;
                    else
                        _printer.SnmpEntry.AuthenticationHashV3 = Host.Business.AuthenticationDigests.None;
                }
            }
            else
            {
                // Without v3, the community string comes from the text box, and fixed values of 3
                // retries and a 7000 timeout are set along with Version1.
                _printer.SnmpEntry.CommunityRead = txtCommunity.Text;
                _printer.SnmpEntry.Retries = 3;
                _printer.SnmpEntry.Timeout = 7000;
                _printer.SnmpEntry.Version = Host.Business.SnmpVersion.Version1;
            }
        }

        /// <summary>
        /// Follows the same pattern as the alerts view: columns are rebuilt, an empty list only
        /// shows a notice, and each supply becomes one row with eight cells matching the eight
        /// columns.
        /// </summary>
        private void LoadLVSupplies()
        {
            lvSupplies.Items.Clear();

            lvSupplies.Columns.Clear();
            lvSupplies.View = View.Details;
            lvSupplies.Columns.Add(@"Description", 100, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Max Capacity", 75, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Level", 50, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Status", 45, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Serial Number", 90, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Part Number", 90, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Type", 40, HorizontalAlignment.Center);
            lvSupplies.Columns.Add(@"Color", 40, HorizontalAlignment.Center);

            var list = _printer.SuppliesList;
            if (list.Count == 0)
            {
                MessageBox.Show(@"Nao foi encontrado nenhum suprimento para este dispositivo", @"Atencao", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            foreach (var m in list)
            {
                var lvi = new ListViewItem();
                lvi.SubItems[0].Text = m.Description;
                lvi.SubItems.Add(m.MaxCapacity.ToString());
                lvi.SubItems.Add(m.Level.ToString());
                lvi.SubItems.Add(m.StatusRemain.ToString());
                lvi.SubItems.Add(m.SerialNumber);
                lvi.SubItems.Add(m.PartNumber);
                lvi.SubItems.Add(m.Type.ToString());
                lvi.SubItems.Add(m.ColorantValue);

                lvSupplies.Items.Add(lvi);
                // In WinForms, a width of -1 sizes a column to its longest item and -2 sizes it to
                // its header text. Columns 0, 6 and 7 fit their content, and 1 to 5 fit their
                // headers. The widths are reapplied after every row added, so the final sizing
                // accounts for all rows.
                lvSupplies.Columns[0].Width = -1;
                lvSupplies.Columns[1].Width = -2;
                lvSupplies.Columns[2].Width = -2;
                lvSupplies.Columns[3].Width = -2;
                lvSupplies.Columns[4].Width = -2;
                lvSupplies.Columns[5].Width = -2;
                lvSupplies.Columns[6].Width = -1;
                lvSupplies.Columns[7].Width = -1;
            }
        }

        /// <summary>
        /// The two summary boxes are emptied first, so old totals do not remain when the list is
        /// empty or an exception stops the method.
        /// </summary>
        private void LoadLVCounters()
        {
            lvCountersList.Items.Clear();
            txtCounterTotal.Text = "";
            txtCounterColorido.Text = "";
            lvCountersList.Columns.Clear();
            lvCountersList.View = View.Details;

            lvCountersList.Columns.Add(@"Name", 80, HorizontalAlignment.Center);
            lvCountersList.Columns.Add(@"Total", 60, HorizontalAlignment.Center);
            lvCountersList.Columns.Add(@"Mono", 60, HorizontalAlignment.Center);
            lvCountersList.Columns.Add(@"Color", 60, HorizontalAlignment.Center);

            var list = _printer.CountersList;

            if (list.Count == 0)
            {
                MessageBox.Show(@"Nao foi encontrado nenhum contador para este dispositivo", @"Atencao", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Rows follow the rank order from OrderList, not the order in which the counters were
            // read.
            foreach (Host.Business.Counters.Counter m in OrderList(list))
            {
                var lvi = new ListViewItem();
                lvi.SubItems[0].Text = m.Type.ToString();
                lvi.SubItems.Add(m.Total.ToString());
                lvi.SubItems.Add(m.Mono.ToString());
                lvi.SubItems.Add(m.Color.ToString());

                lvCountersList.Items.Add(lvi);
                // Column 3 is the last column and is set to -2, so WinForms stretches it to fill
                // the remaining width of the view.
                lvCountersList.Columns[0].Width = -1;
                lvCountersList.Columns[1].Width = -2;
                lvCountersList.Columns[2].Width = -2;
                lvCountersList.Columns[3].Width = -2;
            }

            // The summary boxes show Total and Color of the counter that GetProductionCounter
            // returns for the same list.
            var pr = Host.Business.Counters.Counter.GetProductionCounter(list);
            txtCounterTotal.Text = pr.Total.ToString();
            txtCounterColorido.Text = pr.Color.ToString();
        }

        /// <summary>
        /// Builds a rank for every CounterType. Five types get fixed ranks 0 to 4. Each remaining
        /// enum value gets the next number from 5 upward, in the order Enum.GetValues yields them.
        /// For example, the first unlisted value is ranked 5 and the next one 6. OrderBy is stable,
        /// so counters of the same type keep their input order. The query is deferred and runs when
        /// the caller enumerates it. A Type that is not a defined enum value has no key, so the
        /// dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private IEnumerable OrderList(List<Host.Business.Counters.Counter> cList)
        {
            Dictionary<Host.Business.Counters.CounterType, int> orderMap =
                new Dictionary<Host.Business.Counters.CounterType, int>()
                    {
                        { Host.Business.Counters.CounterType.InputTrayMaterialLeft, 0 },
                        { Host.Business.Counters.CounterType.Production, 1 },
                        { Host.Business.Counters.CounterType.ImprintOrScan, 2 },
                        { Host.Business.Counters.CounterType.Tickets, 3 },
                        { Host.Business.Counters.CounterType.MultipleCounter, 4 },
                    };

            var counterTypeValues = Enum.GetValues(typeof(Host.Business.Counters.CounterType)).Cast<Host.Business.Counters.CounterType>();
            // Starts at the highest fixed rank, so the increment before each Add gives 5 to the
            // first unlisted type.
            var orderValue = 4;
            foreach (var counterType in counterTypeValues.Where(counterType => !orderMap.ContainsKey(counterType)))
            {
                orderValue++;
                orderMap.Add(counterType, orderValue);
            }

            return cList.OrderBy(m => orderMap[m.Type]);
        }

        /// <summary>
        /// Sets the title from the product version, turns HTTP authentication off, and creates the
        /// Settings object. It then scales, positions and resizes the form and its controls through
        /// ResponsiveObj.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Text = @"tormeTro Host - Printers Monitor Test - Version: " + Application.ProductVersion;
            ckbUseAuthenticationHttp.Checked = false;
            var pathInstall = Core.Win32.Registry.Read(Core.Win32.RegistryRoot.LocalMachine,
                           @"SOFTWARE\JalvaTec\n-Billing\n-Host",
                           @"PathInstall", "").ToString();

            try
            {
                try
                {
                    // If Settings cannot be constructed, the user is told and the current process
                    // is killed. The outer empty catch swallows anything the message box or the
                    // kill throws.
                    _mgr = new Host.Business.Settings();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        @"Erro ao carregar configuracoes do aplicativo. " + ex.Message + "\r\nA aplicação será finalizada.",
                        @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    Process cp = Process.GetCurrentProcess();
                    cp.Kill();
                }
            }
            catch { }

            // The form is scaled, centered horizontally, and placed 100 pixels above the vertical
            // center. For example, on a 1920×1080 screen with an 800×600 form, Left is 960-400 =
            // 560 and Top is 540-300-100 = 140.
            Width = ResponsiveObj.GetMetrics(Width, @"Width");
            Height = ResponsiveObj.GetMetrics(Height, @"Height");
            Left = (Screen.GetBounds(this).Width / 2) - (Width / 2);
            Top = (Screen.GetBounds(this).Height / 2) - (Height / 2) - 100;
            // Only direct children of the form are visited, not controls nested inside containers.
            // When the factor is not 1, the font becomes generic sans serif at 90% size, cut to an
            // integer: 8.25 becomes 7.425, then 7.
            foreach (Control c in Controls)
            {
                if (ResponsiveObj.GetMultiplicationFactor() != 1)
                {
                    c.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, (int)(c.Font.Size * 0.9), System.Drawing.FontStyle.Regular);
                }

                c.Width = ResponsiveObj.GetMetrics(c.Width, @"Width");
                c.Height = ResponsiveObj.GetMetrics(c.Height, @"Height");
            }
        }

        /// <summary>
        /// Asks whether to save supply packets before loading and passes the answer to Load as a
        /// bool. It then builds one multi-line text from the model, serial number, module flag,
        /// firmware and supply serials. Any exception shows an error with its message.
        /// </summary>
        private void btnNPAPTest_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show("Salvar pacotes de suprimentos?", "Atenção", MessageBoxButtons.YesNo);
                var npapHelper = new PrintersMonitor.Business.NpapHelper(txtPrinterIP.Text);
                npapHelper.Load(dr == DialogResult.Yes);
                var res = "Modelo: " + npapHelper.ModelName + "\r\n";
                res += "Serial Number: " + npapHelper.SerialNumber + "\r\n";
                res += "n-MF module is installed: " + npapHelper.NmfModuleIsInstalled.ToString() + "\r\n";
                res += "Firmaware Version: " + npapHelper.FirmwareVersion + "\r\n";

                foreach (var serial in npapHelper.SuppliesSerialNumbers)
                {
                    // Serial entries that are empty or whitespace only are left out of the report.
                    if (serial.Trim().Length > 0)
                        res += "Supply serial Number: " + serial + "\r\n";
                }
                MessageBox.Show(res, @"Informacao ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Erro ao buscar informacoes via NPAP. Descricao: " + ex.Message,
                    @"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The ping runs whether or not the ping checkbox is checked; when it is unchecked, a
        /// notice is shown first. DoPing fills err through ref, and err is shown below the status.
        /// </summary>
        private void btnPingSyncTest_Click(object sender, EventArgs e)
        {
            OperatingSystem osInfo = Environment.OSVersion;

            if (!ckbPingTest.Checked)
                MessageBox.Show("Ping desabilitado.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);

            string err = "";
            var res = PrintersMonitor.Business.DeviceStatistics.Statistic.DoPing(txtPrinterIP.Text, ref err);

            MessageBox.Show("Status = " + res.ToString() + "\r\nDescricao: " + err,
                "Ping Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Every SNMPv3 input and its label follows the v3 checkbox, so those controls are editable
        /// only while v3 is selected.
        /// </summary>
        private void ckbSNMPV3_CheckedChanged(object sender, EventArgs e)
        {
            ckbAuthentication.Enabled = ckbSNMPV3.Checked;
            lblPasswordSNMPv3.Enabled = ckbSNMPV3.Checked;
            lblUserSNMPv3.Enabled = ckbSNMPV3.Checked;
            txtUserSNMPv3.Enabled = ckbSNMPV3.Checked;
            txtPasswordSNMPv3.Enabled = ckbSNMPV3.Checked;
            ckbUsePrivacy.Enabled = ckbSNMPV3.Checked;
            cbPrivacyLevel.Enabled = ckbSNMPV3.Checked;
            cbAuthLevel.Enabled = ckbSNMPV3.Checked;
            txtContextV3.Enabled = ckbSNMPV3.Checked;
            lblContexV3.Enabled = ckbSNMPV3.Checked;
            label19.Enabled = ckbSNMPV3.Checked;
            txtPrivacyPassword.Enabled = ckbSNMPV3.Checked;
        }

        /// <summary>
        /// The HTTP user and password controls, with their labels, are enabled only while HTTP
        /// authentication is checked.
        /// </summary>
        private void ckbUseAuthenticationHttp_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbUseAuthenticationHttp.Checked)
            {
                lblUser.Enabled = true;
                lblPassWord.Enabled = true;
                txtUserAuthentication.Enabled = true;
                txtPasswordAuthentication.Enabled = true;
            }
            else
            {
                lblUser.Enabled = false;
                lblPassWord.Enabled = false;
                txtUserAuthentication.Enabled = false;
                txtPasswordAuthentication.Enabled = false;
            }
        }

        /// <summary>
        /// Reuses _printer from an earlier load when one exists; otherwise it builds one from the
        /// form. The Statistic instance receives null as its second argument and the ping flag. The
        /// location text is then passed to SetLocation.
        /// </summary>
        private void btnSetLocation_Click(object sender, EventArgs e)
        {
            try
            {
                if (_printer == null)
                    InitializePrinter();
                var eq = PrintersMonitor.Business.DeviceStatistics.Statistic.GetInstance(_printer, null, ckbPingTest.Checked);
                eq.SetLocation(txtLocation.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same flow as setting the location, but the contact box text is passed to SetContact.
        /// </summary>
        private void btnSetContact_Click(object sender, EventArgs e)
        {
            try
            {
                if (_printer == null)
                    InitializePrinter();
                var eq = PrintersMonitor.Business.DeviceStatistics.Statistic.GetInstance(_printer, null, ckbPingTest.Checked);
                eq.SetContact(txtContact.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fetches the raw supply status bytes, then writes them to a .pck file in the current
        /// working directory. The file name ends in a fourteen-digit timestamp in yyyyMMddHHmmss
        /// form. Each step returns early on failure, so the success message appears only after both
        /// steps succeed.
        /// </summary>
        private void btnNpapSuppliesStatus_Click(object sender, EventArgs e)
        {
            byte[] getBytesAllSupplies;

            try
            {
                var npapHelper = new PrintersMonitor.Business.NpapHelper(txtPrinterIP.Text);
                getBytesAllSupplies = npapHelper.GetBytesAllSupplies();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Falha ao enviar / receber pacote de status dos suprimentos NPAP: " + exc.Message, "Erro", MessageBoxButtons.OK);
                return;
            }

            try
            {
                File.WriteAllBytes(Directory.GetCurrentDirectory() + @"\NPAPSuppliesBytes" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pck", getBytesAllSupplies);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Falha ao escrever pacote de status dos suprimentos NPAP: " + exc.Message, "Erro", MessageBoxButtons.OK);
                return;
            }

            MessageBox.Show("Pacote de status dos suprimentos NPAP escrito com sucesso.",
                "Informação", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Reloads the device without custom features. A failure to load events is ignored
        /// silently, while a counters failure aborts with a message. If the folder dialog is
        /// cancelled, nothing is written, but _printer still holds the newly loaded device.
        /// </summary>
        private void btnNsl_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                var dataInformation = new Business.DataInformation(_printer, null, ckbPingTest.Checked);
                dataInformation.LoadCountersAndSupplies();
                try
                {
                    dataInformation.LoadEvents(_genericAlerts);
                }
                catch { }
                _printer = dataInformation.PrinterDevice;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var fbd = new FolderBrowserDialog();

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The logs manager is created for the chosen folder, which is where WriteFile
                    // later writes.
                    var logsManager = GetNewInstaceOfLogsManager(fbd.SelectedPath);

                    // Device fields are copied one to one into the StatusLogs6 device. AddressPort
                    // is fixed to "9100" and PrinterType to Multifunctional, whatever the device
                    // reports.
                    var printerDevice = new PrinterDevice();
                    printerDevice.ID = _printer.Id;
                    printerDevice.AddressMac = _printer.MacAddress;
                    printerDevice.AddressName = _printer.AddressName;
                    printerDevice.AddressPort = "9100";
                    printerDevice.Contact = _printer.Contact;
                    printerDevice.FirmwareVersion = _printer.FirmwareVersion;
                    printerDevice.IsColor = _printer.IsColor;
                    printerDevice.IsCopier = _printer.IsCopier;
                    printerDevice.IsDuplex = _printer.IsDuplex;
                    printerDevice.IsFax = _printer.IsFax;
                    printerDevice.IsScan = _printer.IsScan;
                    printerDevice.Location = _printer.Location;
                    printerDevice.Manufacturer = _printer.Manufacturer;
                    printerDevice.ModelName = _printer.Model;
                    printerDevice.PrinterName = _printer.MibPrinterDeviceName;
                    printerDevice.PrinterType = PrinterTypes.Types.Multifunctional;
                    printerDevice.SerialNumber = _printer.SerialNumber;
                    printerDevice.Tag = _printer.Tag;
                    printerDevice.CountersList = GetCountersListFromPrinter(_printer.CountersList);
                    printerDevice.LastRead = DateTime.Now;
                    // SuppliesReading is replaced just before mapping, so the reading passed below
                    // carries the Id and DateTimeRead of a new SupplyReading instance.
                    _printer.SuppliesReading = new Host.Business.SupplyReading();
                    logsManager.ProductVersion = "6.6.6";

                    printerDevice.ReadingsList = GetReadingListFromPrinter(_printer.SuppliesReading);

                    // The log holds this single device. CreatedDateTime is set just before
                    // WriteFile.
                    logsManager.PrintersDevicesList.Add(printerDevice);
                    logsManager.CreatedDateTime = DateTime.Now;
                    logsManager.WriteFile();
                    MessageBox.Show("NSL criado com sucesso", "Informação", MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Falha ao gerar NSL: " + ex.Message, "Erro", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Returns a list with exactly one reading. Only Id and DateTimeRead come from sr. The
        /// totals come from the production counter of _printer.CountersList, and the supply
        /// histories from _printer.SuppliesList. Because it reads _printer directly, it must run
        /// after _printer holds the loaded device.
        /// </summary>
        private List<SupplyReading> GetReadingListFromPrinter(Host.Business.SupplyReading sr)
        {
            var rl = new List<SupplyReading>();
            var r = new SupplyReading();

            var pCounter = Host.Business.Counters.Counter.GetProductionCounter(_printer.CountersList);
            r.Id = sr.Id;
            r.CounterColor = pCounter.Color;
            r.CounterTotal = pCounter.Total;
            r.DateTimeRead = sr.DateTimeRead;
            r.SuppliesHistorics = GetSuppliesListFromPrinter(_printer.SuppliesList);

            rl.Add(r);
            return rl;
        }

        /// <summary>
        /// Maps each supply to a SupplyHistoric: description to ModelName, StatusRemain to
        /// StatusPercent, Type as text, and the color type derived from ColorantValue by
        /// ColorTypes.GetColorType. It also creates or overwrites ColorantValues.txt in the current
        /// directory, writing one line per supply.
        /// </summary>
        private List<SupplyHistoric> GetSuppliesListFromPrinter(IEnumerable<Host.Business.Supplies.Supply> list)
        {
            var sl = new List<SupplyHistoric>();

            StreamWriter sw = new StreamWriter("ColorantValues.txt");

            foreach (var supply in list)
            {
                var s = new SupplyHistoric();
                s.ClientControlID = supply.ClientControlID;
                s.MaxCapacity = supply.MaxCapacity;
                s.ModelName = supply.Description;
                s.PartNumber = supply.PartNumber;
                s.SerialNumber = supply.SerialNumber;
                s.StatusPercent = supply.StatusRemain;
                // Each line is the colorant value followed directly by its length, so "black" is
                // written as "black5".
                sw.WriteLine(supply.ColorantValue + supply.ColorantValue.Length.ToString());
                s.SupplyColorType = ColorTypes.GetColorType(supply.ColorantValue);
                s.SupplyType = supply.Type.ToString();
                sl.Add(s);
            }

            // The writer is closed before returning so the text file is flushed. An empty list
            // gives an empty file and an empty result.
            sw.Close();
            return sl;

        }

        /// <summary>
        /// A null or empty input gives a new empty list, so the log always receives a list object.
        /// Otherwise each counter maps Type as text, Mono to the black number, Color to the color
        /// number and Total to the counter number.
        /// </summary>
        private List<Counter> GetCountersListFromPrinter(List<Host.Business.Counters.Counter> list)
        {
            if (list == null || list.Count == 0)
                return new List<Counter>();

            var cl = new List<Counter>();
            foreach (var counter in list)
            {
                var c = new Counter();
                ((BaseCounter)c).CounterType = counter.Type.ToString();
                // CounterType is set through a BaseCounter cast, so the member declared on
                // BaseCounter is the one assigned.
                c.CounterNumberBlack = counter.Mono;
                c.CounterNumberColor = counter.Color;
                c.CounterNumber = counter.Total;
                cl.Add(c);
            }

            return cl;
        }
    }
}
