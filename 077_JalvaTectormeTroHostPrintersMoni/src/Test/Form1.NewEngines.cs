/*
 * Windows Forms test handlers run one printer-statistics engine per button against the printer
 * that InitializePrinter prepares, then show the results. Most handlers follow the same sequence:
 * prepare `_printer`, optionally pass it through DataInformation with the ping-test checkbox,
 * build a manufacturer engine, load its counters and often its supplies, and take the engine's
 * PrinterDevice back into `_printer`. The list views are filled from that field afterwards.
 * `_ResultFrom` records the caption of the button whose run got that far, and the link label later
 * hands it with `_printer` to a results dialog. Two handlers save raw HP XML pages to disk or show
 * Canon Maxify XML instead of filling the views.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.
               SpecificTests;
using System;
using System.Windows.Forms;


using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;


using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;



using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Runs the HPFourthAccentCountersRule engine on `_printer`, loading counters and then
        /// supplies before the form reads the device back.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {

            // InitializePrinter runs before any engine is built, so the engine is constructed from
            // whatever `_printer` holds at that point.
            InitializePrinter();
            try
            {

                var hp = new HPFourthAccentCountersRule(_printer);
                hp.LoadCountersList();
                hp.LoadSuppliesList();

                // The engine's PrinterDevice replaces the form field only after both loads
                // succeed, so every Load* call below reads the engine's result.
                this._printer = hp.PrinterDevice;
            }
            catch (Exception ex)
            {
                // On an engine failure the handler returns here, so the list views keep their
                // previous contents and `_ResultFrom` keeps the previous button caption.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadPrinterProperties();
            LoadLVSupplies();
            LoadLVCounters();

            // Alerts are loaded in their own try so a failure there only shows a message;
            // properties, supplies and counters are already shown and `_ResultFrom` is still
            // updated.
            try
            {
                LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Stores the clicked button's caption, which the link label passes to the results
            // dialog as the source of the current `_printer` data.
            _ResultFrom = ((Button)sender).Text;

        }

        /// <summary>
        /// Runs HPNewA4Units, which loads counters and then fills the device identity fields one
        /// getter at a time; no supplies or alerts are loaded for this engine.
        /// </summary>
        private void btnHpa4Units_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var hpa4 = new HPNewA4Units(_printer);
                hpa4.LoadCountersList();
                // IsPrint is set on the engine's device before LoadModel and the getters below
                // run.
                hpa4.PrinterDevice.IsPrint = true;
                hpa4.LoadModel();
                hpa4.PrinterDevice.SerialNumber = hpa4.GetSerialNumber();
                // GetMacAddress is given the form field `_printer`, which is not replaced by
                // `hpa4.PrinterDevice` until the assignment further down.
                hpa4.PrinterDevice.MacAddress = hpa4.GetMacAddress(_printer);
                hpa4.PrinterDevice.Location = hpa4.GetLocation();
                hpa4.PrinterDevice.Contact = hpa4.GetContact();
                hpa4.PrinterDevice.FirmwareVersion = hpa4.GetFirmwareVersion();
                hpa4.PrinterDevice.MibPrinterDeviceName = hpa4.GetPrinterDeviceNamedFromMib();
                this._printer = hpa4.PrinterDevice;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Only properties and counters are refreshed, matching what this engine loaded; the
            // supplies and alerts views are left as they were.
            LoadPrinterProperties();
            LoadLVCounters();
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Runs the Sharp default engine with the same sequence as the HPFourthAccentCountersRule
        /// handler: counters, supplies, device handover, then views and alerts.
        /// </summary>
        private void btnSharpNewEngine_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                // The type name is written out in full here, although its namespace is already
                // imported.
                var sharpDefaultEngine1 = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels.SharpDefaultEngine(_printer);
                sharpDefaultEngine1.LoadCountersList();
                sharpDefaultEngine1.LoadSuppliesList();

                this._printer = sharpDefaultEngine1.PrinterDevice;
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
        /// Runs EpsonDefaultEngineV2, calling GetIsColor before counters and supplies are loaded.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var ep = new EpsonDefaultEngineV2(_printer);
                ep.GetIsColor();
                ep.LoadCountersList();
                ep.LoadSuppliesList();
                this._printer = ep.PrinterDevice;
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
        /// Runs the LexmarkScan engine with the same order as the Epson handler: GetIsColor,
        /// counters, supplies, then the device handover.
        /// </summary>
        private void btnLexmarkScan_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var lex = new LexmarkScan(_printer);
                lex.GetIsColor();
                lex.LoadCountersList();
                lex.LoadSuppliesList();
                this._printer = lex.PrinterDevice;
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
        /// Opens the results dialog for the last completed run; it does nothing until some handler
        /// has left a non-null `_printer`.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_printer == null) return;

            // Missing lists are replaced with empty ones, so the results dialog always receives
            // non-null counter and supply lists, for example after the HPNewA4Units run, which
            // loads no supplies.
            if (_printer.CountersList == null)
                _printer.CountersList = new List<Counter>();

            if (_printer.SuppliesList == null)
                _printer.SuppliesList = new List<Supply>();
            // `_ResultFrom` may be null if no handler has reached its final step yet; the dialog
            // is shown modally.
            var newResultForm = new CountersAndSuppliesResult(_ResultFrom, _printer);
            newResultForm.ShowDialog();
        }

        private void button8_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs ToshibaDefaultEngine2 with the same GetIsColor, counters and supplies order as the
        /// other engine handlers.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var toshiba = new ToshibaDefaultEngine2(_printer);
                toshiba.GetIsColor();
                toshiba.LoadCountersList();
                toshiba.LoadSuppliesList();
                this._printer = toshiba.PrinterDevice;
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
        /// Runs CanonLBPEngine; GetIsColor is called first, then counters and supplies, before the
        /// device is taken back.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var canon = new CanonLBPEngine(_printer);

                canon.GetIsColor();

                canon.LoadCountersList();
                canon.LoadSuppliesList();
                this._printer = canon.PrinterDevice;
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
        /// Fetches the Canon Maxify counters XML and shows it in a MaxiFyXml dialog; nothing is
        /// written to the list views or `_ResultFrom`.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            try
            {

                // All steps, including printer preparation, sit inside one try, so any failure
                // shows only the exception message without a caption or icon.
                InitializePrinter();
                // DataInformation is built with a null second argument and the ping-test checkbox
                // state, and its PrinterDevice becomes the printer the web helper uses.
                var dataInformation = new DataInformation(_printer, null,
                    ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                // The helper is built from the updated `_printer`, and its XML string is passed
                // straight into the dialog's constructor.
                var frm = new MaxiFyXml(new CanonMaxifyWebHelper(_printer).GetMaxfyCountersXml());
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other engine buttons, this one builds DataInformation outside any try block,
        /// so a failure there surfaces as an unhandled exception instead of a message box, and
        /// supplies and printer properties are not shown.
        /// </summary>
        private void btnMaxifyEngine_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
            this._printer = dataInformation.PrinterDevice;

            try
            {
                // Only counters are loaded, and the engine instance is not kept; the list views
                // below read whatever `_printer` holds afterwards.
                new CanonMaxifyEngine(_printer).LoadCountersList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            LoadLVCounters();
            // Here alerts are loaded outside a try, so an exception from LoadLVAlerts propagates
            // and `_ResultFrom` is not updated.
            LoadLVAlerts();
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Saves the HP XML pages over plain HTTP; `btnhpxmlSecure_Click` does the same over HTTPS.
        /// </summary>
        private void bntHpXml_Click(object sender, EventArgs e)
        {
            GetHpXMl(false);



        }

        /// <summary>
        /// Downloads five HP DevMgmt XML documents from the printer's resolved IP and saves each
        /// one, indented, under a folder named after the printer. Each download has its own try, so
        /// one missing page does not stop the rest.
        /// </summary>
        private void GetHpXMl(bool useHttps)
        {
            // Set by any failed download, so the final success message appears only if all five
            // pages were saved.
            bool errored = false;
            string urlProtocol = "http://";

            if (useHttps)
            {
                urlProtocol = "https://";
            }

            // The printer is prepared and passed through DataInformation before any path or URL is
            // built, because both read properties of that resulting device.
            InitializePrinter();
            var dataInformation = new DataInformation(_printer, null,
               ckbPingTest.Checked);
            this._printer = dataInformation.PrinterDevice;

            // The path is relative, so the folder is created under the process's current working
            // directory, named from AddressName with an XML subfolder.
            string path = $@"{_printer.AddressName}\XML\";



            // Creates the folder when needed; the writes below overwrite any files left from an
            // earlier run.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            try
            {
                XmlDocument document = new XmlDocument();
                string url = string.Format(urlProtocol + @"{0}/DevMgmt/ProductUsageDyn.xml", _printer.IpAddressResolved);
                document.Load(url);
                // The loaded InnerXml is reparsed with XDocument so ToString writes it indented
                // instead of on the single line it may arrive in.
                File.WriteAllText(path + "ProductUsageDyn.xml", XDocument.Parse(document.InnerXml).ToString());

            }
            catch (Exception ex)
            {
                // Concatenating the exception itself puts its type, message and stack trace in the
                // message box, not just the message.
                MessageBox.Show("Erro ao salvar ProductUsageDyn: " + ex);
                errored = true;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                string url = string.Format(urlProtocol + @"{0}/DevMgmt/ProductConfigDyn.xml", _printer.IpAddressResolved);
                document.Load(url);
                File.WriteAllText(path + "ProductConfigDyn.xml", XDocument.Parse(document.InnerXml).ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar ProductConfigDyn: " + ex);
                errored = true;
            }

            try
            {
                XmlDocument document = new XmlDocument();
                string url = string.Format(urlProtocol + @"{0}/DevMgmt/ConsumableConfigDyn.xml", _printer.IpAddressResolved);
                document.Load(url);
                File.WriteAllText(path + "ConsumableConfigDyn.xml", XDocument.Parse(document.InnerXml).ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar ConsumableConfigDyn: " + ex);
                errored = true;
            }

            try
            {
                XmlDocument document = new XmlDocument();
                string url = string.Format(urlProtocol + @"{0}/DevMgmt/ShopForSupplies.xml", _printer.IpAddressResolved);
                document.Load(url);
                File.WriteAllText(path + "ShopForSupplies.xml", XDocument.Parse(document.InnerXml).ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar ShopForSupplies: " + ex);
                errored = true;
            }

            try
            {
                XmlDocument document = new XmlDocument();
                string url = string.Format(urlProtocol + @"{0}/DevMgmt/DiscoveryTree.xml", _printer.IpAddressResolved);
                document.Load(url);
                File.WriteAllText(path + "DiscoveryTree.xml", XDocument.Parse(document.InnerXml).ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao salvar DiscoveryTree: " + ex);
                errored = true;
            }
            // If any page failed, its own error box has already been shown and no summary message
            // appears.
            if (!errored)
            {
                MessageBox.Show("Arquivos salvos com sucesso");
            }

        }

        /// <summary>
        /// Same download as the plain button, with the HTTPS scheme.
        /// </summary>
        private void btnhpxmlSecure_Click(object sender, EventArgs e)
        {
            GetHpXMl(true);
        }

        /// <summary>
        /// Runs HPDefaultModel after passing the prepared printer through DataInformation with the
        /// ping-test flag, unlike the handlers that give the engine the InitializePrinter result
        /// directly.
        /// </summary>
        private void btnHpNewEngine_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                // DataInformation sits inside the try here, so a failure building it shows the
                // error box and returns instead of propagating.
                var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                var hpDefault = new HPDefaultModel(_printer);
                hpDefault.GetIsColor();
                hpDefault.LoadCountersList();
                hpDefault.LoadSuppliesList();
                this._printer = hpDefault.PrinterDevice;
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
        /// Runs the HPScan engine with the same DataInformation step and the same GetIsColor,
        /// counters and supplies order as the HPDefaultModel handler.
        /// </summary>
        private void btnHpScan_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                var hpDefault = new HPScan(_printer);
                hpDefault.GetIsColor();
                hpDefault.LoadCountersList();
                hpDefault.LoadSuppliesList();
                this._printer = hpDefault.PrinterDevice;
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
        /// Runs the HPScanXml engine, following the same DataInformation, GetIsColor, counters and
        /// supplies order.
        /// </summary>
        private void btnHpScanXml_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                var hpDefault = new HPScanXml(_printer);
                hpDefault.GetIsColor();
                hpDefault.LoadCountersList();
                hpDefault.LoadSuppliesList();
                this._printer = hpDefault.PrinterDevice;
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
        /// Runs RicohA3FullColor, which loads counters only and takes no DataInformation step.
        /// </summary>
        private void btnRicohA3FullColor_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {

                var ricoh = new RicohA3FullColor(_printer);
                ricoh.LoadCountersList();
                this._printer = ricoh.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }
            // The supplies view is not refreshed for this engine, so it keeps whatever an earlier
            // run put there.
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

        /// <summary>
        /// Runs the Xerox VersaLink engine after the DataInformation step, loading counters and
        /// supplies without a GetIsColor call.
        /// </summary>
        private void btnVersalinkEngine_Click(object sender, EventArgs e)
        {

            InitializePrinter();
            try
            {
                var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                var hpDefault = new XeroxVersaLinkEngine(_printer);
                hpDefault.LoadCountersList();
                hpDefault.LoadSuppliesList();
                this._printer = hpDefault.PrinterDevice;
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
        /// Runs the Xerox AltaLink engine with the same DataInformation, counters and supplies
        /// order as the VersaLink handler.
        /// </summary>
        private void btnAltaLink_Click(object sender, EventArgs e)
        {
            InitializePrinter();
            try
            {
                var dataInformation = new DataInformation(_printer, null,
                ckbPingTest.Checked);
                this._printer = dataInformation.PrinterDevice;

                var hpDefault = new XeroxAltaLinkEngine(_printer);
                hpDefault.LoadCountersList();
                hpDefault.LoadSuppliesList();
                // As in the other handlers, the engine's device replaces `_printer` only after
                // both loads succeed, so a failure leaves the DataInformation device in the field.
                this._printer = hpDefault.PrinterDevice;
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
