/*
 * Each manufacturer button follows the same path on the form's shared `_printer`.
 * `InitializePrinter` runs first, and most handlers then pass the device through `DataInformation`
 * and take back its `PrinterDevice`. Next, one model engine loads counters, supplies or identity
 * data, and its `PrinterDevice` replaces `_printer`. Finally the list views are refreshed and
 * `_ResultFrom` records the clicked caption. A second path keeps test files in `_testFiles` and
 * `lvFiles`; when `ckbRunAsTest` is checked, Harmony patches are applied and the patch classes'
 * static fields receive those files' bytes or readers built from them.
 */
using HarmonyLib;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.AlarisModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelpers.Harmonies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Forms;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Harmonies.Utils;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.Properties;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the HP plotter XML engine. A failure inside the first try shows its message and
        /// returns before any list view is touched, so the form keeps its previous display and
        /// `_ResultFrom` is left unchanged.
        /// </summary>
        private void btnPlotterEngine_Click(object sender, EventArgs e)
        {
            // This call sits outside the try, so an exception thrown here is not caught by this
            // handler's message box.
            this.InitializePrinter();

            try
            {
                // The device is passed through `DataInformation` with no second argument and the
                // ping checkbox state. The returned `PrinterDevice` becomes the input for the
                // engine below.
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                // The engine receives the device built above. Counters, supplies and firmware are
                // loaded in that order, and only the engine's `PrinterDevice` is kept afterwards.
                var printerScript = new HPPlotterXmlEngine(_printer);
                printerScript.LoadCountersList();
                printerScript.LoadSuppliesList();
                printerScript.GetFirmwareVersion();
                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                // Returning here skips the list view refresh and the `_ResultFrom` assignment.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading

                return;
            }

            // These refresh calls are outside any try, so an exception from them propagates out of
            // the click handler.
            this.LoadPrinterProperties();
            this.LoadLVSupplies();
            this.LoadLVCounters();

            try
            {
                // Alerts are loaded in their own try, so a failure here only shows a message and
                // `_ResultFrom` is still set below.
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            // The cast assumes the handler is wired to a Button. Any other sender would throw
            // `InvalidCastException` here, after the views were already refreshed.
            _ResultFrom = ((Button)sender).Text;
        }


        /// <summary>
        /// Same sequence as the plotter XML handler above, but it uses `HPPlotterEngine` to load
        /// counters, supplies and firmware version.
        /// </summary>
        private void btnHpPlotter_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                // The engine works on the device returned by `DataInformation`, not on the one
                // left by `InitializePrinter`.
                var printerScript = new HPPlotterEngine(_printer);
                printerScript.LoadCountersList();
                printerScript.LoadSuppliesList();
                printerScript.GetFirmwareVersion();
                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVSupplies();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// The Epson engine loads only counters and the serial number. Accordingly, only the
        /// properties, counters and alerts views are refreshed; the supplies view is not.
        /// </summary>
        private void btnEpsonEcotank_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                var printerScript = new EpsonEcotankEngine(_printer);

                printerScript.LoadCountersList();
                // The serial number is read after the counters, on the same engine instance, so
                // both results end up in the single `PrinterDevice` read back below.
                printerScript.GetSerialNumber();
                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Loads only counters with the HP duplex engine and shows properties, counters and alerts.
        /// </summary>
        private void HpDuplexMonoColor_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();


            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;
                // The counter list is replaced by a new empty list before the engine runs. Any
                // counters set on the device by `DataInformation` are therefore discarded, and
                // only those added by `HPDuplexEngine` remain.
                _printer.CountersList = new List<JalvaTec.tormeTro.Host.Business.Counters.Counter>();

                var printerScript = new HPDuplexEngine(_printer);
                printerScript.LoadCountersList();

                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            // Unlike the other handlers, every '/' in the caption becomes '-'. For example, a
            // caption "A/B" is stored as "A-B".
            _ResultFrom = ((Button)sender).Text.Replace("/", "-");
        }



        /// <summary>
        /// This handler skips `DataInformation`, so the Ricoh engine works directly on the device
        /// as `InitializePrinter` left it.
        /// </summary>
        private void btnRicohNewEngineColorLevel_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var printerScript = new RicohDefaultEngineColorLevel(_printer);
                // `GetIsColor` runs before supplies and counters are loaded, all on the same
                // engine instance.
                printerScript.GetIsColor();
                printerScript.LoadSuppliesList();
                printerScript.LoadCountersList();
                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVSupplies();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Like the Ricoh handler, this skips `DataInformation`. It queries colour first, then
        /// loads counters before supplies.
        /// </summary>
        private void btnCanonLBPNewEngine_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var printerScript = new CanonLBPNewEngine(_printer);
                printerScript.GetIsColor();
                printerScript.LoadCountersList();
                printerScript.LoadSuppliesList();

                // Only the engine's `PrinterDevice` is kept; the form's views are loaded from it
                // below.
                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVSupplies();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);//error when loading
            }
            _ResultFrom = ((Button)sender).Text;

        }

        private void btnsearch_Click(object sender, EventArgs e)
        {

            // Opens the printer search dialog; its result is checked before anything on this form
            // changes.
            var fsp = new FormSearchPrinters();
            // The search dialog must return OK with an address chosen in its search before that
            // IP replaces the text box; otherwise the current IP and printer info stay unchanged.
            if (fsp.ShowDialog() == DialogResult.OK && fsp.ipForload != null)
            {
                txtPrinterIP.Text = fsp.ipForload;
                // `LoadInfoPrinter` runs only after the text box already holds the chosen address.
                LoadInfoPrinter();
            }
        }

        /// <summary>
        /// A test file is kept only when the dialog returns OK with a non-null `TestFile`. It is
        /// then added to both `_testFiles` and `lvFiles`, which the remove handler keeps in step.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            FormAddTestFile fatf = new FormAddTestFile();
            if (fatf.ShowDialog() == DialogResult.OK && fatf.TestFile != null)
            {
                _testFiles.Add(fatf.TestFile);
                lvFilesAddItem(fatf.TestFile);
            }
        }

        /// <summary>
        /// Builds one row per test file: column 0 holds the file name and column 1 the name of its
        /// `TestFileType` value. The `TestFile` itself is stored in `Tag`.
        /// </summary>
        private void lvFilesAddItem(TestFile testFile)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.SubItems[0].Text = testFile.FileName;
            // The numeric `FileTypeID` is cast to the enum, so an ID with no named member shows as
            // its number.
            lvi.SubItems.Add(((TestFileType)testFile.FileTypeID).ToString());
            lvi.Tag = testFile;
            lvFiles.Items.Add(lvi);
        }

        /// <summary>
        /// Columns are cleared first, so calling this more than once does not duplicate the two
        /// columns.
        /// </summary>
        private void LoadListFiles()
        {
            lvFiles.Columns.Clear();
            lvFiles.View = View.Details;
            lvFiles.Columns.Add("Nome Do Arquivo", 150, HorizontalAlignment.Center);
            lvFiles.Columns.Add("Tipo", 50, HorizontalAlignment.Center);
        }

        /// <summary>
        /// Checking the box applies Harmony patches and feeds the test files in `_testFiles` to the
        /// patch classes' static fields; unchecking removes the patches. Files added after the box
        /// is checked are not fed in until it is unchecked and checked again.
        /// </summary>
        private void ckbRunAsTest_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbRunAsTest.Checked)
            {
                // `PatchAll` with no argument applies the Harmony patch classes found in the
                // calling assembly, under this Harmony ID.
                var harmony = new Harmony("com.example.patch");
                harmony.PatchAll();

                // Every static input is reset to null first, so files from an earlier check do not
                // stay active when the file list has changed.
                GetResponsePatch.helper = null;
                GetResponseInt32Patch.helper = null;
                GetNextResponsePatch.helper = null;
                GetBulkResponsePatch.helper = null;
                GetResponseArrayPatch.helper = null;
                RequestHTMLPatch.PhysicalFile = null;
                CanonMaxifyWebHelperPatch.PhysicalFile = null;
                WebClientPatch.WebCounters = null;
                WebClientPatch.WebSupplies = null;
                XmlDocumentPatch.ProductUsageDyn = null;
                XmlDocumentPatch.ConsumableConfigDyn = null;
                XmlDocumentPatch.ProductConfigDyn = null;
                NpapHelperPatch.fullpacketsupplies = null;
                NpapHelperPatch.npapsuppliesbytes = null;

                // Web, XML and NPAP files are first collected into locals. They are copied to the
                // patch fields only after the loop, and only for groups where a flag was set.
                byte[] PhysicalFileNpapsuppliesbytes = null;
                byte[] PhysicalFileFullpacketsupplies = null;
                bool httpInfo = false;
                bool httpsuppliesAndWeb = false;
                bool xmlsuppliesAndWeb = false;

                byte[] PhysicalFileProductUsageDyn = null;
                byte[] PhysicalFileConsumableConfigDyn = null;
                byte[] PhysicalFileProductConfigDyn = null;

                byte[] PhysicalFileWebCounters = null;
                byte[] PhysicalFileWebSupplies = null;


                // Files are processed in list order. When several files feed the same field, the
                // last one wins; for example, two SNMP walk files leave the second as the helper.
                foreach (TestFile tf in _testFiles)
                {
                    switch ((TestFileType)tf.FileTypeID)
                    {
                        // Each SNMP walk format, and the Excel file below, sets the same object as
                        // the helper for all five SNMP patch classes, so every SNMP call pattern
                        // reads from one source.
                        case TestFileType.SNMP_Walk_Probe:
                            Probe probe = new Probe(tf.PhysicalFile);

                            GetResponsePatch.helper = probe;
                            GetResponseInt32Patch.helper = probe;

                            GetNextResponsePatch.helper = probe;
                            GetBulkResponsePatch.helper = probe;

                            GetResponseArrayPatch.helper = probe;

                            break;
                        case TestFileType.SNMP_Walk_Utilg:
                            Utilg utilg = new Utilg(tf.PhysicalFile);

                            GetResponsePatch.helper = utilg;
                            GetResponseInt32Patch.helper = utilg;

                            GetNextResponsePatch.helper = utilg;
                            GetBulkResponsePatch.helper = utilg;

                            GetResponseArrayPatch.helper = utilg;

                            break;
                        case TestFileType.SNMP_Walk_Reasoning:
                            Reasoning reasoning = new Reasoning(tf.PhysicalFile);

                            GetResponsePatch.helper = reasoning;
                            GetResponseInt32Patch.helper = reasoning;

                            GetNextResponsePatch.helper = reasoning;
                            GetBulkResponsePatch.helper = reasoning;

                            GetResponseArrayPatch.helper = reasoning;

                            break;
                        // Every JSON file becomes `RequestHTMLPatch.PhysicalFile`, so with several
                        // JSON files the last one is kept there. The name test is
                        // case-insensitive: "Contador.json" goes to counters, and any name without
                        // "contador" goes to supplies.
                        case TestFileType.HTTP_JSON:
                            RequestHTMLPatch.PhysicalFile = tf.PhysicalFile;
                            if (tf.FileName.ToLower().Contains("contador"))
                            {
                                PhysicalFileWebCounters = tf.PhysicalFile;
                                httpsuppliesAndWeb = true;
                            }
                            else
                            {
                                PhysicalFileWebSupplies = tf.PhysicalFile;
                                httpsuppliesAndWeb = true;
                            }
                            break;
                        case TestFileType.NPAP:
                            // NPAP files are matched by name; a name containing neither key is
                            // ignored and does not set the flag.
                            if (tf.FileName.ToLower().Contains("fullpacketsupplies"))
                            {
                                PhysicalFileFullpacketsupplies = tf.PhysicalFile;
                                // Despite its name, `httpInfo` only controls whether the NPAP
                                // patch fields are assigned after the loop.
                                httpInfo = true;
                            }
                            else if (tf.FileName.ToLower().Contains("npapsuppliesbytes"))
                            {
                                PhysicalFileNpapsuppliesbytes = tf.PhysicalFile;
                                httpInfo = true;
                            }

                            break;
                        case TestFileType.HTTP_XML:
                            // The name checks run in this order, and only the first match applies.
                            // A name containing none of the four keys is ignored.
                            if (tf.FileName.ToLower().Contains("productusagedyn"))
                            {
                                PhysicalFileProductUsageDyn = tf.PhysicalFile;
                                xmlsuppliesAndWeb = true;
                            }
                            else if (tf.FileName.ToLower().Contains("consumableconfigdyn"))
                            {
                                PhysicalFileConsumableConfigDyn = tf.PhysicalFile;
                                xmlsuppliesAndWeb = true;
                            }
                            else if (tf.FileName.ToLower().Contains("productconfigdyn"))
                            {
                                PhysicalFileProductConfigDyn = tf.PhysicalFile;
                                xmlsuppliesAndWeb = true;
                            }
                            else if (tf.FileName.ToLower().Contains("maxify"))
                            {
                                // The Maxify file goes straight to its patch field without a flag,
                                // so it is set at once during the loop.
                                CanonMaxifyWebHelperPatch.PhysicalFile = tf.PhysicalFile;
                            }

                            break;
                        case TestFileType.ExcellSemFormataçao:
                            // The Excel file's bytes are decoded as ISO-8859-1 text before being
                            // parsed.
                            ExcelFile excelFile = new ExcelFile(Encoding.GetEncoding("iso-8859-1").GetString(tf.PhysicalFile));
                            GetResponsePatch.helper = excelFile;
                            GetResponseInt32Patch.helper = excelFile;

                            GetNextResponsePatch.helper = excelFile;
                            GetBulkResponsePatch.helper = excelFile;

                            GetResponseArrayPatch.helper = excelFile;

                            break;

                    }
                }
                // Once any file in a group was seen, every field of that group is assigned; fields
                // with no matching file receive null.
                if (httpsuppliesAndWeb)
                {
                    WebClientPatch.WebCounters = PhysicalFileWebCounters;
                    WebClientPatch.WebSupplies = PhysicalFileWebSupplies;

                }
                // The three XML fields are assigned together, so a run with only one XML file
                // leaves the other two null.
                if (xmlsuppliesAndWeb)
                {
                    XmlDocumentPatch.ProductUsageDyn = PhysicalFileProductUsageDyn;
                    XmlDocumentPatch.ConsumableConfigDyn = PhysicalFileConsumableConfigDyn;
                    XmlDocumentPatch.ProductConfigDyn = PhysicalFileProductConfigDyn;
                }
                if (httpInfo)
                {
                    NpapHelperPatch.fullpacketsupplies = PhysicalFileFullpacketsupplies;
                    NpapHelperPatch.npapsuppliesbytes = PhysicalFileNpapsuppliesbytes;
                }

            }

            else
            {
                //significa que queremos usar o impressora real
                //*necessario reinicar o programa, por haviar usado uma arquivo em memoria para teste.

                var harmony = new Harmony("com.example.patch");
                // Passing null removes patches from every Harmony owner, not only this ID. The
                // static fields set above are left as they are until the next check resets them.
                harmony.UnpatchAll(null);

            }
        }

        /// <summary>
        /// Removes each selected row and its `TestFile`. The file is looked up by exact file name,
        /// so with duplicate names the first matching entry in `_testFiles` is removed.
        /// </summary>
        private void btnRemoveTestFile_Click(object sender, EventArgs e)
        {

            foreach (ListViewItem lvi in lvFiles.SelectedItems)
            {
                var fileName = lvi.SubItems[0].Text;
                // `Find` returns null when no file has that name; `Remove(null)` then removes
                // nothing from the list, while the row is still removed from the view.
                TestFile testFile = _testFiles.Find(t => t.FileName.Equals(fileName));
                _testFiles.Remove(testFile);
                lvFiles.Items.Remove(lvi);
            }
        }

        /// <summary>
        /// Runs the Epson TM-T20X engine for counters only, so the supplies view is not refreshed.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                // The engine works on the device returned by `DataInformation` above.
                var printerScript = new EpsonTMT20X(_printer);
                printerScript.LoadCountersList();

                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// The Lexmark engine loads supplies before counters, and both views are refreshed
        /// afterwards.
        /// </summary>
        private void btnLexmarkDefaultModel_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                var printerScript = new LexmarkDefaultModel(_printer);
                printerScript.LoadSuppliesList();
                printerScript.LoadCountersList();

                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVSupplies();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            _ResultFrom = ((Button)sender).Text;
        }

        /// <summary>
        /// Runs the Alaris default model through its `AlarisStatistics` base type. It loads
        /// supplies, counters, serial number and firmware, but refreshes only the properties,
        /// counters and alerts views.
        /// </summary>
        private void btnKodakScanEngine_Click(object sender, EventArgs e)
        {
            this.InitializePrinter();

            try
            {
                var dataInformation = new DataInformation(_printer, null, ckbPingTest.Checked);
                _printer = dataInformation.PrinterDevice;

                // The variable is typed as `AlarisStatistics`, so only members declared on that
                // type are called, whatever `AlarisDefaultModel` adds.
                AlarisStatistics printerScript = new AlarisDefaultModel(_printer);
                printerScript.LoadSuppliesList();
                printerScript.LoadCountersList();
                printerScript.GetSerialNumber();
                printerScript.GetFirmwareVersion();
                printerScript.GetFirmwareVersion();

                _printer = printerScript.PrinterDevice;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.LoadPrinterProperties();
            this.LoadLVCounters();

            try
            {
                this.LoadLVAlerts();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao carregar eventos no list view: " + ex.Message, "Erro", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            _ResultFrom = ((Button)sender).Text;
        }
    }
}
