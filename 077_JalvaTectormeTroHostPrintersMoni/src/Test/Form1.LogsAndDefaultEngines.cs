/*
 * Test-form logic that builds a log manager from this machine's details and runs
 * manufacturer-specific printer engines from buttons, showing what each engine reads.
 * GetNewInstaceOfLogsManager depends on GetComputerMetadata, because the first network IP feeds
 * the generated log file name. Most engine handlers follow one path: InitializePrinter, then build
 * the engine from the shared _printer field, then load color, counters and supplies. The engine's
 * PrinterDevice then replaces _printer, and the Load* display methods refresh the form. The fields
 * _printer, _ResultFrom and firmwareListWindow are shared across handlers, so each handler sees
 * what earlier ones left.
 */
using System;
using System.Text;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net;
using JalvaTec.tormeTro.Host.Devices.SNMP;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Common.Metadata.StatusLogs6;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using System.IO;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.DevelopModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OceModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.SpecificTests;
using System.Drawing;
using Newtonsoft.Json.Converters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    public partial class Form1 : Form
    {
        #region GetNewInstaceOfLogsManager

        /// <summary>
        /// Retorna uma nova instância do objeto logsManager preenchido com valores padrões
        /// </summary>
        /// <param name="path">Pasta onde o arquivo será salvo</param>
        /// <returns></returns>
        private LogsManager GetNewInstaceOfLogsManager(String path)
        {
            LogsManager logsManager = new LogsManager();
            // The check reads the path argument, so path is created whenever it is missing;
            // CreateDirectory does nothing if path already exists.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Folder is assigned after the existence check, once path is known to exist.
            logsManager.Folder = path;

            // Metadata is gathered before the file name is built because the name starts from the
            // first network address found here.
            ComputerMetadata computerMetadata = GetComputerMetadata();

            String fileLogInfo;
            try
            {
                // Generate returns a string that serves as both the log file name and the source
                // of the FileLogInfo object set below.
                fileLogInfo = new FileLogInfo().Generate(
                    computerMetadata.NetworksAddresses[0].IP,
                    DateTime.Now,
                    CompressionMethod.cmpGZipStream,
                    CryptographyMethod.crtRijndaelManaged);
            }
            catch (Exception)
            {
                fileLogInfo = new FileLogInfo().Generate("0.0.0.0",
                    DateTime.Now,
                    CompressionMethod.cmpGZipStream,
                    CryptographyMethod.crtRijndaelManaged);
            }

            // The same generated string is parsed back into FileLogInfo and also used as Filename,
            // so the object and the file name describe one file.
            logsManager.FileLogInfo = new FileLogInfo(fileLogInfo);
            logsManager.Filename = fileLogInfo;
            logsManager.ComputerMetadata = computerMetadata;
            logsManager.ProductName = "tormeTro Host";
            logsManager.ProductVersion = Settings.Version;

            return logsManager;
        }

        #endregion GetNewInstaceOfLogsManager

        #region GetComputerMetadata

        /// <summary>
        /// Retorna os dados do computador corrente
        /// </summary>
        /// <returns></returns>
        private ComputerMetadata GetComputerMetadata()
        {
            // The metadata combines machine name, operating system, per-adapter addresses and a
            // strong name, filled in that order.
            var computerMetadata = new ComputerMetadata();
            computerMetadata.ComputerName = Environment.MachineName;

            computerMetadata.OperationalSystem = MiscUtils.GetOperatingSystem();

            // Obtendo os endereços dos adaptadores de rede
            String[] ips = null;
            // GetServerAddress fills these arrays through ref; the loop below indexes masks with
            // each ips index, so it relies on masks having at least as many entries as ips.
            String[] masks = null;
            String[] gateways = null;
            // Any failure in the address lookup or the loop is swallowed. Addresses added before
            // the failure stay, so the list may be partial or empty, and later code checks Count
            // or catches before using entry zero.
            try
            {
                MiscUtils.GetServerAddress(ref ips, ref masks, ref gateways);

                // If GetServerAddress leaves ips null, ips.Length throws, the catch swallows it,
                // and the list stays empty.
                for (Int32 i = 0; i < ips.Length; ++i)
                {
                    var networkAddress = new NetworkAddress();
                    networkAddress.IP = ips[i];
                    networkAddress.Mask = masks[i];
                    // The MAC address is looked up separately for each IP, so a machine with two
                    // adapters makes two lookups.
                    networkAddress.MacAddress = MiscUtils.GetMacAddress(ips[i]);

                    computerMetadata.NetworksAddresses.Add(networkAddress);
                }
            }
            catch (Exception)
            {
            }

            // Obtendo o strongname do servidor
            String localStrongName =
                (String)Registry.Read(RegistryRoot.LocalMachine, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Print\\Printers",
                                    "JalvaTecSN", String.Empty);
            // With no stored strong name a new one is derived from the first IP and the machine
            // name; with no network address found "0.0.0.0" stands for the IP.
            if (localStrongName == String.Empty)
            {
                computerMetadata.StrongName = MiscUtils.GenereteNewStrongName(computerMetadata.NetworksAddresses.Count > 0 ? computerMetadata.NetworksAddresses[0].IP : "0.0.0.0",
                                                                             computerMetadata.ComputerName);
            }
            else
            {
                // A value found in the registry is used exactly as read, with no regeneration.
                computerMetadata.StrongName = localStrongName;
            }

            return computerMetadata;
        }

        #endregion GetComputerMetadata

        /// <summary>
        /// Teste do lexamark specific
        /// </summary>
        private void btnLexmarkCounters_Click(object sender, EventArgs e)
        {
            // This handler does not call InitializePrinter, so the dialog gets whatever _printer
            // earlier handlers left; the checkbox state goes in as the second argument.
            LexmarkCounters lmC = new LexmarkCounters(_printer, ckbPreLoadInfos.Checked);
            // ShowDialog is modal, so the main form waits until the Lexmark dialog closes.
            lmC.ShowDialog();
        }

        /// <summary>
        /// Teste do RicohSpecific
        /// </summary>
        private void btnRicohCounters_Click(object sender, EventArgs e)
        {
            // Like the Lexmark test, this works on the current _printer without reinitializing it
            // first.
            RicohCounters rC = new RicohCounters(_printer, ckbPreLoadInfos.Checked);
            rC.ShowDialog();
        }

        private void btnRicohCountersMono_Click(object sender, EventArgs e)
        {
            // InitializePrinter runs first so the engine starts from a freshly set-up _printer.
            InitializePrinter();
            try
            {
                // The engine receives _printer, and after its calls its PrinterDevice becomes the
                // new _printer.
                RicohDefaultEngine r = new RicohDefaultEngine(_printer);

                // Ricoh loads supplies before counters; most other engine handlers here load
                // counters first.
                r.GetIsColor();
                r.LoadSuppliesList();
                r.LoadCountersList();

                // _printer is replaced only after all three calls succeed; on an exception it
                // keeps the value set by InitializePrinter.
                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                // Returning here skips the display refresh and leaves _ResultFrom unchanged, so it
                // still names the last successful test.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only LoadLVAlerts is wrapped here; LoadPrinterProperties swallows its own errors,
            // and failures in the list-view loads leave this handler uncaught.
            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            // _ResultFrom records the text of the button whose engine produced the data now on
            // screen; it is set only on the success path.
            _ResultFrom = ((Button)sender).Text;           
        }

        private void btnSamsungEngine_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            // Unlike the other engine handlers, Samsung first builds a DataInformation, passing
            // null and the ping checkbox state. This sits outside the try, so its failures are not
            // shown in the error box.
            DataInformation di = new DataInformation(_printer,null,ckbPingTest.Checked);

            //Seta o device com a base carregada(community, snmpEntry, etc...)
            _printer = di.PrinterDevice;

            try
            {
                // The Samsung engine skips GetIsColor and loads counters before supplies.
                SamsungDefaultEngine r = new SamsungDefaultEngine(_printer);

                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        /// <summary>
        /// Copies the printer's identity, capability flags and location text into the form's
        /// controls.
        /// </summary>
        private void LoadPrinterProperties()
        {
            // Errors are swallowed, so if a read throws, controls set before it show new values
            // and the rest keep their old ones.
            try
            {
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
            }
            catch
            {
                //swallow Exception
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the engine handlers, this initializes only when _printer is null, so an
                // already-loaded device is reused as is.
                if (this._printer == null)
                {
                    this.InitializePrinter();
                }

                // The Statistic instance is built from the current _printer and the ping checkbox,
                // with null as second argument.
                Statistic T = Statistic.GetInstance(_printer, null, ckbPingTest.Checked);
                // The write community from the text box is set before SetPrinterDeviceNamed runs,
                // on the same _printer object passed to GetInstance.
                _printer.SnmpEntry.CommunityWrite = txtCommunity.Text;
                T.SetPrinterDeviceNamed(txtPrinterMibName.Text);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFirmWareVersions_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            // This dialog reinitializes the printer first, unlike the Lexmark and Ricoh dialogs.
            FirmwareVersions fV = new FirmwareVersions(_printer, ckbPreLoadInfos.Checked);
            fV.ShowDialog();
        }

        private void btnlexSupplies_Click(object sender, EventArgs e)
        {
            // No InitializePrinter call here, so the dialog gets the _printer left by earlier
            // handlers.
            LexmarkPrivateSupplies lSP = new LexmarkPrivateSupplies(_printer, ckbPreLoadInfos.Checked);
            lSP.ShowDialog();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
           // Json.NET serializes the whole current _printer, including whatever the last engine
           // loaded.
           String a = JsonConvert.SerializeObject(_printer);
           // The relative file name resolves against the process's current directory; a model "X"
           // writes "XExpectedResult.txt".
           StreamWriter w = new StreamWriter(_printer.Model + "ExpectedResult.txt");
           w.WriteLine(a);
           w.Close();
           MessageBox.Show("Arquivo criado com sucesso", "Informação", MessageBoxButtons.OK);
        }

        private void btnHTMLTest_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click_2(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // This engine loads no supplies, and the display below skips LoadLVSupplies, so
                // the supplies list is not refreshed by this test.
                HPFutureSmartDefault r = new HPFutureSmartDefault(_printer);

                r.GetIsColor();
                r.LoadCountersList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void button1_Click_3(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Toshiba uses the common order: color flag, counters, then supplies.
                ToshibaDefaultEngine2 r = new ToshibaDefaultEngine2(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void button2_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Canon engine, same order as Toshiba: color, counters, supplies.
                CanonDefaultEngine r = new CanonDefaultEngine(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void btncanonNewEngine2_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Second Canon engine, run the same way so its results can be compared with the
                // first.
                CanonDefaultEngine2 r = new CanonDefaultEngine2(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;        
        }

        private void btnHpPapers_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // The paper list is read from DataInformation's device and shown in a dialog;
                // _printer itself is not replaced by this test.
                HpPapersList oNewList = new HpPapersList();

                DataInformation di = new DataInformation(_printer, null, ckbPingTest.Checked);

                HpCounterList lHp = new HpCounterList(oNewList.GetPaperList(di.PrinterDevice));
                lHp.ShowDialog();
            }
            catch
            {
                // The exception is rethrown unchanged, so it leaves the handler rather than
                // appearing in a message box.
                throw;
            }
        }

        private void btnCopyToClipBoard_Click(object sender, EventArgs e)
        {
            // The clipboard is cleared first, so the new text replaces any previous content.
            Clipboard.Clear();
            StringBuilder sb = new StringBuilder();
            // Tab-separated text with a header row pastes into spreadsheet columns; the header
            // names the four columns read from each row.
            sb.AppendLine("Name \tTotal \tMono \tColor");
            foreach (ListViewItem lv in lvCountersList.Items)
            {
                // Each row needs at least four subitems, or SubItems[3] throws; a row with
                // subitems A, 100, 60 and 40 becomes "A\t100\t60\t40".
                sb.AppendLine(lv.SubItems[0].Text + "\t" +
                         lv.SubItems[1].Text + "\t" +
                         lv.SubItems[2].Text + "\t" +
                         lv.SubItems[3].Text);
            }

            Clipboard.SetText(sb.ToString());
        }

        private void button3_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Epson engine, same color, counters and supplies order as the other default
                // engines.
                EpsonDefaultEngine r = new EpsonDefaultEngine(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void button4_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Develop engine, run the same way as the Konica and Epson engines.
                DevelopDefaultEngine r = new DevelopDefaultEngine(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            _ResultFrom = ((Button)sender).Text;           
        }

        private void button5_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Konica engine with the common order of calls.
                KonicaDefaultEngine r = new KonicaDefaultEngine(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void button5_Click_1(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Oce engine, same pattern; its class is named Model rather than Engine but is
                // used the same way.
                OceDefaultModel r = new OceDefaultModel(_printer);

                r.GetIsColor();
                r.LoadCountersList();
                r.LoadSuppliesList();

                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            _ResultFrom = ((Button)sender).Text;           
        }

        private void btnAccentHP_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // The HP accent rules skip GetIsColor and load only counters and supplies, so the
                // color flag comes from InitializePrinter.
                HPAccentCountersRule r = new HPAccentCountersRule(_printer);

                r.LoadCountersList();
                r.LoadSuppliesList();
                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void btnOtherAccentHP_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Second HP accent rule, run with the same calls as the first, for side-by-side
                // checks.
                HPOtherAccentCountersRule r = new HPOtherAccentCountersRule(_printer);

                r.LoadCountersList();
                r.LoadSuppliesList();
                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;           
        }

        private void btnExpandFirmewarList_Click(object sender, EventArgs e)
        {
            // The button toggles the window: if one is open and visible it is closed, otherwise a
            // new window is built each time.
            if (firmwareListWindow != null && firmwareListWindow.Visible)
            {
                firmwareListWindow.Close();
                return;
            }

            firmwareListWindow = new Form();
            firmwareListWindow.FormBorderStyle = FormBorderStyle.FixedSingle;
            firmwareListWindow.MaximizeBox = false;
            firmwareListWindow.MinimizeBox = false;
            firmwareListWindow.Size = new Size(380, 400);
            firmwareListWindow.StartPosition = FormStartPosition.Manual;
            // With StartPosition Manual, Location is used as given: X is 450 to the right of the
            // HP papers button, Y is fixed at 270.
            firmwareListWindow.Location = new Point(btnHpPapers.Location.X + 450, 270);
            TextBox tb = new TextBox();
            tb.Multiline = true;
            tb.Location = new Point(5, 5);
            // Firmware entries are joined with "¬" in the text box; replacing it with CRLF shows
            // one per line, so "A¬B" becomes two lines.
            tb.Text = txtFirmwareVersion.Text.Replace("¬", "\r\n");
            tb.Size = new Size(355, 350);
            firmwareListWindow.Controls.Add(tb);

            // Show is non-modal, so the main form stays usable and the same button can close this
            // window.
            firmwareListWindow.Show();
        }

        private void btnThirdLevel_Click(object sender, EventArgs e)
        {
            InitializePrinter();

            try
            {
                // Third HP accent rule, with the same load order and display refresh as the other
                // two.
                HPThirdAccentCountersRule r = new HPThirdAccentCountersRule(_printer);

                r.LoadCountersList();
                r.LoadSuppliesList();
                _printer = r.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            

            _ResultFrom = ((Button)sender).Text;   
        }
    }
}
