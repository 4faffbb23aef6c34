/*
 * Runs a printer discovery search in the background and lists what it finds in a checkable list,
 * from which the user stores a chosen set. InitSearch creates a queue and a viewer thread, then
 * starts a thread that launches two search threads. InitSearchIp builds the discovery manager,
 * makes its found-printer event enqueue each device, starts the viewer and runs the manager. The
 * viewer moves queued printers onto the UI thread through Invoke and, once the search is over,
 * calls ViewerEnd to restore the idle controls. The start/stop button's text holds the search
 * state, and DisposeObjects cancels the manager and aborts the search threads on stop or disposal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.Properties;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business.UI
{
    public partial class FormSearchNow : Form
    {
        /// <summary>
        /// Signature of AddPrinterToList, so the viewer thread can hand it to Invoke and run it on
        /// the UI thread.
        /// </summary>
        public delegate void ListViewPrinterHandler(ListView Target, PrinterDevice e);
        /// <summary>
        /// The printers stored by the add button and returned by GetAllDiscoveryPrinters; it stays
        /// empty until the user adds a selection.
        /// </summary>
        public List<PrinterDevice> PrintersDeviceDiscovered { get; set; }
        /// <summary>
        /// True from InitSearch until ViewerEnd; while it is set, closing the window asks for
        /// confirmation.
        /// </summary>
        private bool Searching { get; set; }
        public bool Aux { get; set; }
        public Form FormMain { get; set; }

        /// <summary>
        /// A new thread is created for each search in InitSearch, started by InitSearchIp, and set
        /// to null by ViewerEnd when it finishes.
        /// </summary>
        public Thread Viewer { get; set; }
        /// <summary>
        /// The two search threads; null means none are running, which both the viewer's stop test
        /// and DisposeObjects rely on.
        /// </summary>
        public Thread[] ThreadsSearch { get; set; }
        /// <summary>
        /// Every printer the viewer has listed; the add button looks rows up here by address.
        /// </summary>
        public List<PrinterDevice> PrintersDiscovered;
        /// <summary>
        /// Hands printers from the manager's event to the viewer; both sides lock on the queue
        /// itself.
        /// </summary>
        public Queue<PrinterDevice> QueuePrinters;
        private ManagerDiscoveryPrinters _discoveryManager;
        /// <summary>
        /// InitializeComponent must run before SetResources and InitSearch, since both touch the
        /// controls; the search starts as soon as the form is built.
        /// </summary>
        public FormSearchNow(Form form)
        {
            GlobalizationSettings.InitializeCulture();
            FormMain = form;

            InitializeComponent();
            PrintersDeviceDiscovered = new List<PrinterDevice>();
            PrintersDeviceDiscovered.Clear();

            SetResources();
            MinimumSize = new Size(385, 250);
            InitSearch();
        }

        /// <summary>
        /// Runs on the UI thread through the viewer's Invoke; the three cells follow the IP, model
        /// and serial-number column order, and rows start checked so the add button takes every
        /// printer found by default.
        /// </summary>
        public void AddPrinterToList(ListView target, PrinterDevice e)
          {
            var printer = new ListViewItem(new []{e.IpAddressResolved, e.Model, e.SerialNumber})
            {
                // This Name is the lookup key used when the checked rows are turned back into
                // PrinterDevice objects; the search reports each address once.
                Name = e.AddressName,
                Checked = true
            };
            target.Items.Add(printer);
        }

        /// <summary>
        /// Replaces the designer's placeholder texts, so btOK reads as close and btCancel as stop.
        /// </summary>
        public void SetResources()
        {
            lblTitle.Text = ResourceHelper.GetString("FormSearchNowSubTitle");
            lblDescription.Text = ResourceHelper.GetString("FormSearchNowDescription");
            btnunMarkAll.Text = ResourceHelper.GetString("FormSearchNowCheBox1Text");
            btnAddAllPrinters.Text = ResourceHelper.GetString("FormSearchNowAdicionarSelecionadas");

            ColunaIP.Text = ResourceHelper.GetString("FormSearchNowListViewColummIP");
            ColunaModelo.Text = ResourceHelper.GetString("FormSearchNowListViewColummModelo");
            ColunaNumeroSerie.Text = ResourceHelper.GetString("FormSearchNowListViewColummSerialNumber");

            btOK.Text = ResourceHelper.GetString("Close");
            // btCancel's text doubles as the search state that BtCancelClick tests, so it starts
            // as stop to match the search the constructor starts.
            btCancel.Text = ResourceHelper.GetString("FormSearchNowParar");

            this.Text = ResourceHelper.GetString("FormSearchNowTitle");
        }

        #region "Search"

        private void InitSearch()
        {
            btnAddAllPrinters.Enabled = false;

            if(lvwPrinters.Items.Count > 0)
                lvwPrinters.Items.Clear();

            if(PrintersDiscovered != null)
                PrintersDiscovered.Clear();

            if(pictureBoxLoadingIcon.Visible == false)
                pictureBoxLoadingIcon.Visible = true;

            if(QueuePrinters != null)
                QueuePrinters.Clear();

            // Viewer is assigned before the search thread starts, because InitSearchIp starts it;
            // it is not started here.
            Viewer = new Thread(ViewerAction)
            {
                Priority = ThreadPriority.BelowNormal
            };

            // The viewer reads this field when it starts, so it must be set before the search
            // thread runs.
            QueuePrinters = new Queue<PrinterDevice>();

            var th = new Thread(initAllSearchs);
            th.Start(QueuePrinters);

            Searching = true;
        }
        private void initAllSearchs(object list)
        {
            ThreadsSearch = new Thread[]
                                {
                                    new Thread(InitSearchIp), new Thread(InitSearchSnmp),
                                };

            foreach(var th in ThreadsSearch)
            {
                th.Start(list);
            }
        }

        private void InitSearchIp(object list)
        {
            if(!(list is Queue<PrinterDevice>))
                throw new Exception("List must be Queue<NetworkPrinter>");

            // The manager runs the broadcast and the IP range searches the saved settings turn on;
            // each printer it accepts goes through the queue to the viewer, which lists it.
            Queue<PrinterDevice> queue = (Queue<PrinterDevice>)list;
            _discoveryManager = new ManagerDiscoveryPrinters(GetReadCommunities());
            _discoveryManager.FoundPrinterDeviceEvent += delegate(PrinterDevice printerDevice)
            {
                lock(queue)
                    queue.Enqueue(printerDevice);
            };
            Viewer.Start(_discoveryManager);
            _discoveryManager.Execute();
        }

        /// <summary>
        /// Each non-empty read community of the stored v1/v2c SNMP entries, once.
        /// </summary>
        private static string[] GetReadCommunities()
        {
            // For example, read communities "public", "", "public" and "private" yield ["public",
            // "private"].
            return SnmpEntry.GetAllSnmpCommunities().Select(entry => entry.CommunityRead)
                .Where(community => !string.IsNullOrEmpty(community)).Distinct().ToArray();
        }

        /// <summary>
        /// The argument check matches InitSearchIp; apart from that, this thread ends at once.
        /// </summary>
        private void InitSearchSnmp(object list)
        {
            if(!(list is Queue<PrinterDevice>))
                throw new Exception("List must be Queue<NetworkPrinter>");

            // The SNMP broadcast search runs inside the manager InitSearchIp starts, when the
            // settings turn it on: ManagerDiscoveryPrinters offers no way to run it alone.
        }
        #endregion

        #region "End"
        private void ViewerEnd()
        {

            btnAddAllPrinters.Enabled = true;
            Searching = false;
            btCancel.Text = ResourceHelper.GetString("FormSearchNowStart");

            // Cleared so Dispose does not try to abort a finished thread; the next InitSearch
            // creates a new one.
            Viewer = null;

            if(pictureBoxLoadingIcon.Visible)
                pictureBoxLoadingIcon.Visible = false;
        }
        #endregion

        #region "Viewer"
        /// <summary>
        /// Moves the printers the search threads queue into the list, on the UI thread, until the
        /// search threads and the manager are done and the queue is empty; then restores the idle
        /// state.
        /// </summary>
        private void ViewerAction(object manager)
        {
            ManagerDiscoveryPrinters discoveryManager = (ManagerDiscoveryPrinters)manager;
            Queue<PrinterDevice> queue = QueuePrinters;
            if(PrintersDiscovered == null)
                PrintersDiscovered = new List<PrinterDevice>();

            while(true)
            {
                // The search starts in the constructor, before the window has a handle to invoke on.
                if(!IsHandleCreated)
                {
                    Thread.Sleep(100);
                    continue;
                }

                PrinterDevice printerDevice = null;
                // Uses the same lock as the enqueue in InitSearchIp's event handler.
                lock(queue)
                {
                    if(queue.Count > 0)
                        printerDevice = queue.Dequeue();
                }

                if(printerDevice != null)
                {
                    PrintersDiscovered.Add(printerDevice);
                    Invoke(new ListViewPrinterHandler(AddPrinterToList), lvwPrinters, printerDevice);
                    // The queue is drained before the stop test, so printers queued just before
                    // the manager stops are still listed.
                    continue;
                }

                // Read into a local once, because DisposeObjects can set the field to null between
                // the null check and Any.
                Thread[] threadsSearch = ThreadsSearch;
                // InitSearchIp's thread stays alive at least until Execute returns, so a manager
                // not yet marked running does not end the loop early; after a stop, the null
                // ThreadsSearch leaves only the manager to wait for.
                if(!discoveryManager.IsRunning && (threadsSearch == null || !threadsSearch.Any(th => th.IsAlive)))
                    break;

                Thread.Sleep(100);
            }

            // ViewerEnd changes controls, so it is marshalled to the UI thread like each added
            // row.
            Invoke(new MethodInvoker(ViewerEnd));
        }
        #endregion

        #region "Botões"
        private void BtnAddSelectedPrintersClick(object sender, EventArgs e)
        {

            try
            {
                if(lvwPrinters.CheckedItems.Count > 0)
                {
                    // A selection whose size equals the stored list's count is treated as already
                    // added; for example, three stored printers and three checked rows show the
                    // warning even if the rows differ.
                    if(PrintersDeviceDiscovered.Count != lvwPrinters.CheckedItems.Count)
                    {
                        PrintersDeviceDiscovered.Clear();
                        foreach(ListViewItem i in lvwPrinters.CheckedItems)
                        {

                            // Each checked row is mapped back through the address set as its Name.
                            PrintersDeviceDiscovered.Add(PrintersDiscovered.Find(x => x.AddressName == i.Name));
                        }

                        MessageBox.Show(ResourceHelper.GetString("AddWithSucess"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);


                    }
                    else
                        MessageBox.Show(ResourceHelper.GetString("PrinterAlreadySelected"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("NoPrinterSelected"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception)
            {

            }

        }

        /// <summary>
        /// Setting DialogResult and closing still raises FormSearchNowFormClosing, which can cancel
        /// the close while a search runs.
        /// </summary>
        private void BtOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtCancelClick(object sender, EventArgs e)
        {
            // The button text is the state: the stop text means a search is running.
            if(btCancel.Text == ResourceHelper.GetString("FormSearchNowParar"))
            {
                btCancel.Text = ResourceHelper.GetString("FormSearchNowStart");
                // Searching is not cleared here; the viewer sees the threads gone, exits its loop
                // and ViewerEnd resets the controls.
                DisposeObjects();

            }
            else
            {
                btCancel.Text = ResourceHelper.GetString("FormSearchNowParar");

                btnAddAllPrinters.Enabled = false;
                InitSearch();
            }
            Refresh();
        }
        #endregion

        #region "Events"
        private void FormSearchNowFormClosing(object sender, FormClosingEventArgs e)
        {
            // Any answer other than Yes cancels the close and leaves the search running.
            if(Searching == true)
            {
                if(Searching)
                    if(MessageBox.Show(ResourceHelper.GetString("FormSearchNowClosingWarningPart1") + "\n\n" + ResourceHelper.GetString("FormSearchNowClosingWarningPart2"), ResourceHelper.GetString("Attention"),
                       MessageBoxButtons.YesNo,
                       MessageBoxIcon.Question) != DialogResult.Yes)
                        e.Cancel = true;
            }
        }
        #endregion

        #region "Outros"
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                    components.Dispose();

                DisposeObjects();

                // The viewer must not invoke on the closed window.
                if(Viewer != null && Viewer.IsAlive)
                    Viewer.Abort();

                GC.Collect();
            }

            base.Dispose(disposing);
        }

        private void DisposeObjects()
        {
            // Returns early when no search threads exist, which also makes a second call after a
            // stop do nothing.
            if(ThreadsSearch == null)
                return;

            lock(ThreadsSearch)
            {
                if(_discoveryManager != null)
                    _discoveryManager.Cancel();

                foreach(var th in ThreadsSearch.Where(item => item != null))
                {
                    th.Abort();
                }
                // Set to null so the viewer's stop test treats the search threads as finished.
                ThreadsSearch = null;
                GC.Collect();
            }
        }
        #endregion

        private void BtnUnmarkAllClicked(object sender, EventArgs e)
        {

            for(int i = 0; i < lvwPrinters.Items.Count; i++)
            {

                lvwPrinters.Items[i].Checked = false;
            }
        }

        /// <summary>
        /// Returns the list stored by the last add, or the empty list when nothing was added.
        /// </summary>
        public List<PrinterDevice> GetAllDiscoveryPrinters()
        {
            if(PrintersDeviceDiscovered != null)
                return PrintersDeviceDiscovered;

            return null;
        }
    }
}
