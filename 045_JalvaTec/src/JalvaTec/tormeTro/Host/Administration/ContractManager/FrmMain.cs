/*
 * Main window of the contract manager: it registers destination servers (companies), assigns
 * printers to them and can bulk-import both from an endpoints file. A single Manager instance owns
 * the contract file and backs every grid; handlers change it, call SaveChanges, and then rebuild
 * the bindings from it. The companies list is wrapped twice, by a BindingSource for the servers
 * grid and by a BindingListView for the printer-tab combo, so both are refreshed after each
 * change. Printer rows are rebuilt by merging devices from the device store with the manager's
 * contracts and its own printer list. The endpoints import runs on a BackgroundWorker whose
 * progress drives a loading form through three percentage bands.
 */
using System;
using System.Net;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using System.Collections.Generic;
using Equin.ApplicationFramework;
using System.Linq;
using System.IO;
using System.Text;
using JalvaTec.Core.Globalization;
using System.ComponentModel;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.SendFile.WsNsl;
using System.Web.Services.Protocols;
using Microsoft.Web.Services2.Dime;
using System.Drawing;
using JalvaTec.Core.Security;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersByContractImporter;
using JalvaTec.tormeTro.Host.ContractManager.Business.nBilling;
using Printer = tormeTro.Host.ContractManager.Business.Printer;
using PrinterDevice = JalvaTec.tormeTro.Host.Business.PrinterDevice;
using Metadata = JalvaTec.tormeTro.Common.Metadata;

namespace JalvaTec.tormeTro.Host.Administration.ContractManager
{
    public partial class FrmMain : Form
    {
        private const string APPLICATION_NAME = "tormeTro Host - Contract Manager";
        private Manager _contractManager;

        /// <summary>
        /// Merged printer list returned by LoadPrintersFromDB; the filterable view below wraps it
        /// for the printer grid.
        /// </summary>
        private List<Printer> _networkPrinters;
        private BindingListView<Printer> _blvNetworkPrinters;
        /// <summary>
        /// _bsServers and _blvServers are built over the same EnterpriseList instance, so after the
        /// manager changes that list both must be refreshed for the servers grid and the combo to
        /// agree.
        /// </summary>
        private BindingSource _bsServers;
        private BindingListView<Enterprise> _blvServers;

        /// <summary>
        /// Created anew on each endpoints import; the progress handler writes into it and the
        /// completion handler only reports while it is still visible.
        /// </summary>
        private FrmLoading _frmLoading;
        private BackgroundWorker _backgroundWorker1;

        /// <summary>
        /// Holds the endpoints file chosen for import; it is used by the worker thread and again by
        /// the progress and completion handlers.
        /// </summary>
        private EndpointManager _endPointManager;

        #region Constructor

        /// <summary>
        /// Order matters here: the manager must be created and its file loaded before the
        /// checkboxes are set, because a change of Checked fires their handlers, which write back
        /// to the manager (and ConfigureUI reads it), and save.
        /// </summary>
        public FrmMain()
        {
            this.InitializeComponent();
            GlobalizationForms.LocalizeResources(this);
            GlobalizationSettings.InitializeCulture();
            LoadResourceHelper();

            this._contractManager = new Manager();
            this._contractManager.LoadFile();


            // Setting Checked to a different value raises
            // chkSendDataToDefaultEnterprise_CheckedChanged, which immediately saves the same
            // value back; no event fires when it is already false.
            this.chkSendDataFromDefaultServer.Checked = this._contractManager.SendDataToDefaultEnterprise;
            this.ckbEnableContracTools.Checked = Business.Settings.EnablePrintersByContract;
        }

        #endregion

        #region api

        /// <summary>
        /// Replaces the designer's fixed Portuguese captions with localized ones;
        /// ckbEnableContracTools and grpNewServer are each assigned twice, and the later keys are
        /// the ones that show.
        /// </summary>
        private void LoadResourceHelper()
        {
            this.tbpServers.Text = ResourceHelper.GetString("Servers");
            this.ckbEnableContracTools.Text = ResourceHelper.GetString("ckbEnableContracTools");
            this.grpNewServer.Text = ResourceHelper.GetString("grpNewServer");
            this.lblNewServerAddress.Text = ResourceHelper.GetString("lblNewServerAddress");
            this.lblNewEnterpriseName.Text = ResourceHelper.GetString("lblNewEnterpriseName");
            this.lblNewEnterpriseKey.Text = ResourceHelper.GetString("EnterpriseKey") + ":";
            this.lblNewServerAddressSample.Text = ResourceHelper.GetString("lblNewServerAddressSample");
            this.ckbUseHttps.Text = ResourceHelper.GetString("UseHttps");
            this.btnInsertServer.Text = ResourceHelper.GetString("ToInsert");
            this.btnClearServer.Text = ResourceHelper.GetString("Clear");
            this.grpServers.Text = ResourceHelper.GetString("ServerListInSystem");
            this.chkSendDataFromDefaultServer.Text = ResourceHelper.GetString("chkSendDataFromDefaultServer");
            this.btnRemoveServer.Text = ResourceHelper.GetString("Remove");
            this.tbpPrinters.Text = ResourceHelper.GetString("Printers");
            this.grpPrintersConfiguration.Text = ResourceHelper.GetString("grpPrintersConfiguration");
            this.lblNetworkPrinters.Text = ResourceHelper.GetString("AllPrintersCM");
            this.chkSelectAllPrinters.Text = ResourceHelper.GetString("chkSelectAllPrinters");
            this.lblServers.Text = ResourceHelper.GetString("Servers") + ":";
            this.btnInsertRelation.Text = ResourceHelper.GetString("btnInsertRelation");
            this.btnRemoveRelation.Text = ResourceHelper.GetString("btnRemoveRelation");
            this.ckbEnableContracTools.Text = ResourceHelper.GetString("ActiveContractMananger");
            this.grpNewServer.Text = ResourceHelper.GetString("InsertNewContract");

            this.btnImportFromNBilling.Text = ResourceHelper.GetString("ImportFromNBilling");
            this.btnAddPrinter.Text = ResourceHelper.GetString("AddPrinter");
            this.btnRemovePrinter.Text = ResourceHelper.GetString("RemovePrinter");
            this.btnImportPrinters.Text = ResourceHelper.GetString("ImportPrinters");
        }

        /// <summary>
        /// Any failure while building the servers grid is fatal: the error is shown and the process
        /// is killed, so ConfigureUI below only runs after a successful Initialize.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                Initialize();
            }
            catch (Exception x)
            {
                MessageBox.Show(ResourceHelper.GetString("ErrorInitializeContractManager") + " " + x,APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            this.ConfigureUI(Business.Settings.EnablePrintersByContract);
        }

        /// <summary>
        /// Applies the feature switch to the whole window; the printers tab is removed rather than
        /// disabled, and when re-added it goes to the end, which is why tbcMain_Selecting can treat
        /// index 1 as the printers page.
        /// </summary>
        private void ConfigureUI(bool enable)
        {
            this.grpNewServer.Enabled = enable;
            this.grpServers.Enabled = enable;
            this.btnRemoveServer.Enabled = enable;
            this.dgvServers.Enabled = enable;
            // Re-syncs the checkbox from the manager; this can raise its CheckedChanged handler
            // and save the value again.
            this.chkSendDataFromDefaultServer.Checked = this._contractManager.SendDataToDefaultEnterprise;

            if (!enable && this.tbcMain.TabPages.Contains(this.tbpPrinters))
                this.tbcMain.TabPages.Remove(this.tbpPrinters);
            if (enable && !this.tbcMain.TabPages.Contains(this.tbpPrinters))
                this.tbcMain.TabPages.Add(this.tbpPrinters);

            // Status bar colour and text give a visible cue of whether the contract features are
            // on.
            this.statusStrip.BackColor = enable ? Color.LawnGreen : Color.MediumPurple;
            this.toolStripStatusLabel1.Text = enable ? ResourceHelper.GetString("ActiveFeatures") : ResourceHelper.GetString("DisabledFeatures");

            this.btnImportFromNBilling.Enabled = enable;
        }

        private void Initialize()
        {
            this.InitializeEntreprises();
        }

        /// <summary>
        /// Every toggle is persisted at once through SaveChanges; there is no separate save step
        /// for this option.
        /// </summary>
        private void chkSendDataToDefaultEnterprise_CheckedChanged(object sender, EventArgs e)
        {
            this._contractManager.SendDataToDefaultEnterprise = this.chkSendDataFromDefaultServer.Checked;
            this._contractManager.SaveChanges();
        }

        /// <summary>
        /// When the selection lands on index 1, the printers page, its grid and combo are rebuilt
        /// from current data; InitializePrinters returns false when no company exists, and that
        /// cancels the tab change so the user stays on the servers page.
        /// </summary>
        private void tbcMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (this.tbcMain.SelectedIndex == 1)
            {
                this.Cursor = Cursors.WaitCursor;
                e.Cancel = !this.InitializePrinters();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Case-insensitive substring match over name, serial number, network address, MAC and
        /// server name; for example, typing "hp" keeps a row named "HP LaserJet". An empty text
        /// matches every row, so clearing the box restores the full list.
        /// </summary>
        private void txtFilterNetworkPrinters_TextChanged(object sender, EventArgs e)
        {
            this._blvNetworkPrinters.ApplyFilter(p => p.PrinterName.ToLower().Contains(this.txtFilterNetworkPrinters.Text.ToLower()) || p.SerialNumber.ToLower().Contains(this.txtFilterNetworkPrinters.Text.ToLower()) || p.NetworkAddress.ToLower().Contains(this.txtFilterNetworkPrinters.Text.ToLower()) || p.MACAddress.ToLower().Contains(this.txtFilterNetworkPrinters.Text.ToLower()) || p.ServerName.ToLower().Contains(this.txtFilterNetworkPrinters.Text.ToLower()));
            this.btnRemoveNetworkPrintersFilter.Visible = this.txtFilterNetworkPrinters.Text != string.Empty;
        }

        /// <summary>
        /// Escape clears the text; Clear raises TextChanged, which reapplies the now-empty filter.
        /// </summary>
        private void txtFilterNetworkPrinters_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.txtFilterNetworkPrinters.Clear();
                this.btnRemoveNetworkPrintersFilter.Visible = false;
            }
        }

        private void btnRemoveNetworkPrintersFilter_Click(object sender, EventArgs e)
        {
            this.txtFilterNetworkPrinters.Clear();
            this.btnRemoveNetworkPrintersFilter.Visible = false;
        }

        /// <summary>
        /// Only the checked state acts; unchecking the box does not deselect rows.
        /// </summary>
        private void chkSelectAllPrinters_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkSelectAllPrinters.Checked)
                this.dgvNetworkPrinters.SelectAll();
        }

        /// <summary>
        /// Unchecks the select-all box as soon as any row is left unselected; SelectAll itself
        /// selects every row, so it does not undo its own check.
        /// </summary>
        private void dgvNetworkPrinters_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dgvNetworkPrinters.SelectedRows.Count < this.dgvNetworkPrinters.Rows.Count)
                this.chkSelectAllPrinters.Checked = false;
        }

        #endregion

        #region Servers

        /// <summary>
        /// Rebuilds both server bindings over the manager's EnterpriseList; callers run it again
        /// after LoadFile or a removal so the bindings point at the current list.
        /// </summary>
        private void InitializeEntreprises()
        {
            this._bsServers = new BindingSource();
            List<Enterprise> enterprises = this._contractManager.EnterpriseList;
            this._bsServers.DataSource = enterprises;
            this._blvServers = new BindingListView<Enterprise>(enterprises);

            // With an empty list the bindings are forced to refresh so the grid and any bound
            // combo show no stale rows.
            if (this._contractManager.EnterpriseList.Count == 0)
            {
                this._bsServers.ResetBindings(false);
                this._blvServers.Refresh();
            }

            this.dgvServers.AutoGenerateColumns = true;
            this.dgvServers.DataSource = this._bsServers;
            this.dgvServers.Columns[0].Visible = false;
            this.dgvServers.Columns[1].HeaderText = ResourceHelper.GetString("Company");
            this.dgvServers.Columns[2].HeaderText = ResourceHelper.GetString("Address");
            this.dgvServers.Columns[3].HeaderText = ResourceHelper.GetString("Identification");
            this.dgvServers.Columns[4].Visible = false;
        }

        /// <summary>
        /// Rebuilds the printer grid from LoadPrintersFromDB and binds the servers combo to
        /// _blvServers, so InitializeEntreprises must have run first. Returns false, with the
        /// relation controls disabled and a notice shown, when no company is registered.
        /// </summary>
        private bool InitializePrinters()
        {
            this._networkPrinters = LoadPrintersFromDB();
            this._blvNetworkPrinters = new BindingListView<Printer>(this._networkPrinters);
            this.dgvNetworkPrinters.AutoGenerateColumns = true;
            this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
            // Unlike the servers grid, these columns are looked up by the Printer property names,
            // so renaming a property of Printer breaks these lines.
            this.dgvNetworkPrinters.Columns["ID"].Visible = false;
            this.dgvNetworkPrinters.Columns["PrinterName"].HeaderText = ResourceHelper.GetString("Printer");
            this.dgvNetworkPrinters.Columns["SerialNumber"].HeaderText = ResourceHelper.GetString("SerialNumber");
            this.dgvNetworkPrinters.Columns["NetworkAddress"].HeaderText = ResourceHelper.GetString("Address");
            this.dgvNetworkPrinters.Columns["MACAddress"].HeaderText = ResourceHelper.GetString("MACAdd");
            this.dgvNetworkPrinters.Columns["ServerID"].Visible = false;
            this.dgvNetworkPrinters.Columns["ServerName"].HeaderText = ResourceHelper.GetString("Server");

            this.cboServers.DataSource = this._blvServers;
            this.cboServers.DisplayMember = "Name";
            this.cboServers.ValueMember = "ID";

            this.cboServers.Enabled = true;
            this.btnInsertRelation.Enabled = true;
            this.btnRemoveRelation.Enabled = true;

            if (this._blvServers.Count == 0)
            {
                this.cboServers.Enabled = false;
                this.btnInsertRelation.Enabled = false;
                this.btnRemoveRelation.Enabled = false;
                // Resource text holds escaped \n and \r sequences; they are turned into real line
                // breaks before display.
                MessageBox.Show(ResourceHelper.GetString("ThereAreNoRegisteredCompanies").Replace("\\n", "\n").Replace("\\r", "\r"), APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserting needs the local checks to pass first; &amp;&amp; short-circuits, so the remote
        /// connection test only runs for input that already validated.
        /// </summary>
        private void btnInsertServer_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string message = string.Empty;

                if (this.ValidateInsertServer(txtNewServerAddress.Text, txtNewEnterpriseName.Text, txtNewEnterpriseKey.Text,
                                              ref message) && TesteServerConnection())
                {
                    string address = ckbUseHttps.Checked ? "https://" + txtNewServerAddress.Text : "http://" + txtNewServerAddress.Text;                     

                    if (this._contractManager.InsertServer(this.txtNewEnterpriseName.Text, address, this.txtNewEnterpriseKey.Text, ref message))
                    {
                        // The manager adds to the list both bindings wrap, so both are refreshed
                        // before the inputs are cleared.
                        this._bsServers.ResetBindings(false);
                        this._blvServers.Refresh();
                        this.ClearServer();
                    }
                    else
                    {
                        MessageBox.Show(message, APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show(message, APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Errors from TesteServerConnection arrive here as a message chain built by its
                // two wrappers.
                MessageBox.Show(ResourceHelper.GetString("ErrorInTestingConnection") + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks a new server in two stages: a call to IsItWorkingAttach on the file-transfer web
        /// service proves it answers, then ExistsEnterprise tells whether the server knows the
        /// entered key. It returns that answer, and every failure is rethrown as a new Exception
        /// with a localized prefix.
        /// </summary>
        private bool TesteServerConnection()
        {
            try
            {
                //criar teste de conexão no ws de transferencia de arquivos
                FilesTransfer fileTransf = new FilesTransfer();

                
                // The proxy, when configured, comes from the shared send-file settings, so the
                // test goes out the same way as real uploads.
                if (Business.AdvancedSettings.SendFileSettings.UseProxy)
                    fileTransf.Proxy = GetProxy();


                // Configuração endpoint
                fileTransf.Url = ckbUseHttps.Checked ? "https://" + txtNewServerAddress.Text + "/nHWS_5/FilesTransfer.asmx" : "http://" + txtNewServerAddress.Text + "/nHWS_5/FilesTransfer.asmx";

                try
                {                    
                    // Builds a small payload through SetDataFile with GZip compression and no
                    // cryptography, and turns the resulting string into bytes with a fixed code
                    // page for the DIME attachment.
                    var data = Metadata.General.Manager.SetDataFile("{\"ObjectName\": \"IsItWorkingAttach\", \"Version\": \"5.1.1\"}", Metadata.General.CompressionMethod.cmpGZipStream, Metadata.General.CryptographyMethod.crtNone);
                    var mStream = new MemoryStream(Encoding.GetEncoding(28591).GetBytes(data));

                    // Criar o anexo
                    var attachment = new DimeAttachment("text/plain", TypeFormat.MediaType, mStream);
                    // The attachment has to be on the request context before IsItWorkingAttach is
                    // called for it to go out with that call.
                    fileTransf.RequestSoapContext.Attachments.Add(attachment);

                    // Chamar o método
                    fileTransf.IsItWorkingAttach();

                    // Receber o anexo(s)
                    if (fileTransf.ResponseSoapContext.Attachments.Count >= 1)
                    {
                        using (Stream responseStream = fileTransf.ResponseSoapContext.Attachments[0].Stream)
                        {
                            Console.WriteLine(responseStream.ToString());
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures of the probe call get a "Details:" prefix here and are wrapped
                    // again by the outer catch, giving e.g. "<FailedToPerform…> <Details>:
                    // <original message>.".
                    throw new Exception(ResourceHelper.GetString("Details")+": " + e.Message + ".");
                }

                return fileTransf.ExistsEnterprise(this.txtNewEnterpriseKey.Text);
            }
            catch (Exception ex)
            {
                throw new Exception(ResourceHelper.GetString("FailedToPerformTestServerConnection") + " "  + ex.Message);                
            }
        }

        /// <summary>
        /// Builds the proxy from the send-file settings; the true argument makes local addresses
        /// bypass the proxy, and credentials are attached only when UseCredentials is set.
        /// </summary>
        private WebProxy GetProxy()
        {
            //monta self proxy
            WebProxy proxy = new WebProxy(Business.AdvancedSettings.SendFileSettings.ProxyServer, true);

            //caso habilite usar credenciais customiza o WebProxy
            if (Business.AdvancedSettings.SendFileSettings.UseCredentials)
            {
                proxy.Credentials = new NetworkCredential(Business.AdvancedSettings.SendFileSettings.ProxyUser,
                    Business.AdvancedSettings.SendFileSettings.ProxyPassword,
                    Business.AdvancedSettings.SendFileSettings.ProxyDomain);
            }

            return proxy;
        }

        /// <summary>
        /// Rules run in order and the first failing one sets message and returns false: all three
        /// fields filled (blank ones are listed), key matching the company name, name not yet
        /// registered (case-insensitive), and no entry with the same address, name and key. message
        /// must be non-null on entry.
        /// </summary>
        private Boolean ValidateInsertServer(string serverAddress, string enterpriseName, string enterpriseKey, ref string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            message = string.Empty;

            // Whitespace-only input counts as empty. E.g. with name and key blank, message ends
            // with the localized company-name label, a newline and the key label.
            if (serverAddress.Trim() == string.Empty || enterpriseName.Trim() == string.Empty || enterpriseKey.Trim() == string.Empty)
            {
                message = ResourceHelper.GetString("CloudNotRegisterTheNew").Replace("\\n", "\n");
                if (serverAddress.Trim() == string.Empty)
                    message += ResourceHelper.GetString("ServerAddress") + "\n";

                if (enterpriseName.Trim() == string.Empty)
                    message += ResourceHelper.GetString("Company.FullName") + "\n";

                if (enterpriseKey.Trim() == string.Empty)
                    message += ResourceHelper.GetString("IdKey");

                return false;
            }

            if (!this.CheckValidEnterpriseKey(enterpriseName, enterpriseKey))
            {
                // The resource text's periods are turned into exclamation marks for this message.
                message = ResourceHelper.GetString("EnterpriseKeyInvalidForThisCompanyName").Replace('.', '!');
                return false;
            }

            if (this._contractManager.EnterpriseList.Exists(p => p.Name.ToUpper().Equals(enterpriseName.ToUpper())))
            {
                message = ResourceHelper.GetString("ThisCompanyNameIsAlreadyRegistered");
                return false;
            }

            if (this._contractManager.EnterpriseList.Exists(p => p.Address == serverAddress && p.Name.ToUpper().Equals(enterpriseName.ToUpper()) && p.EnterpriseKey == enterpriseKey))
            {
                message = ResourceHelper.GetString("ThisAddressAlredyRegistered");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The key is accepted only when it is exactly the string Hash.CreateHash yields for the
        /// name as typed, so a change in case or spacing of the name gives a different result.
        /// </summary>
        private Boolean CheckValidEnterpriseKey(string enterpriseName, string enterpriseKey)
        {
            return Hash.CreateHash(enterpriseName) == enterpriseKey;
        }

        private void btnClearServer_Click(object sender, EventArgs e)
        {
            this.ClearServer();
        }

        private void ClearServer()
        {
            this.txtNewServerAddress.Clear();
            this.txtNewEnterpriseName.Clear();
            this.txtNewEnterpriseKey.Clear();
        }

        /// <summary>
        /// The confirmation text depends on whether the selected company is still used by printer
        /// contracts; removal is attempted only after a Yes.
        /// </summary>
        private void btnRemoveServer_Click(object sender, EventArgs e)
        {
            if (this.dgvServers.SelectedRows.Count > 0)
            {
                string message = string.Empty;

                if (this._contractManager.EnterpriseInUse(((Enterprise)this.dgvServers.SelectedRows[0].DataBoundItem).ID))
                    message += ResourceHelper.GetString("ServerCurrentlyInUse");
                else
                    message += ResourceHelper.GetString("ConfirmsRemovalOfTheSelectedServer");

                if (MessageBox.Show(message, APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removal uses the binding source's current item while the in-use check used
                    // the first selected row; with single full-row selection these are expected to
                    // be the same company.
                    if (this._contractManager.RemoveServer((Enterprise)this._bsServers.Current, ref message))
                    {
                        this._bsServers.ResetBindings(false);
                        this._blvServers.Refresh();

                        // After a removal the file is reloaded and both tabs are rebuilt so
                        // printers pointing at the removed company no longer show it.
                        this._contractManager.LoadFile();
                        this._networkPrinters = null;
                        this.InitializePrinters();
                        this.InitializeEntreprises();
                    }
                    else
                    {
                        MessageBox.Show(message, APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        #endregion

        #region Printers

        /// <summary>
        /// Assigns every selected printer to the company chosen in the combo. Items in the combo
        /// are ObjectView wrappers because it is bound to a BindingListView, hence the unwrapping
        /// through Object.
        /// </summary>
        private void btnInsertRelation_Click(object sender, EventArgs e)
        {
            if (this.dgvNetworkPrinters.SelectedRows.Count > 0)
            {
                if (MessageBox.Show((this.dgvNetworkPrinters.SelectedRows.Count == 1 ? ResourceHelper.GetString("ThePrinterSelectedWillAssignedToServer") : ResourceHelper.GetString("CommitChages")), APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // One Contract is built per click and handed to the manager as a whole; the
                    // printer objects in the grid are updated in place too.
                    Contract contract = new Contract();
                    contract.Enterprise = ((ObjectView<Enterprise>)this.cboServers.SelectedItem).Object;

                    foreach (DataGridViewRow dgvr in this.dgvNetworkPrinters.SelectedRows)
                    {
                        ((ObjectView<Printer>)dgvr.DataBoundItem).Object.ServerID = ((ObjectView<Enterprise>)this.cboServers.SelectedItem).Object.ID;
                        ((ObjectView<Printer>)dgvr.DataBoundItem).Object.ServerName = ((ObjectView<Enterprise>)this.cboServers.SelectedItem).Object.Name;

                        // Printers are de-duplicated by serial number within the contract, so two
                        // selected rows with the same serial add only the first.
                        if (contract.Printers.Find(p => p.SerialNumber == ((ObjectView<Printer>)dgvr.DataBoundItem).Object.SerialNumber) == null)
                        {
                            contract.Printers.Add(((ObjectView<Printer>)dgvr.DataBoundItem).Object);
                        }
                    }

                    this._contractManager.InserOrUpdateContractManager(contract);
                    this._contractManager.SaveChanges();

                    // The grid is reloaded from the merged sources so it shows what was saved
                    // rather than the in-memory edits.
                    this._blvNetworkPrinters.DataSource = this.LoadPrintersFromDB();
                    this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
                }
            }
        }

        /// <summary>
        /// Clears the company assignment of each selected printer in the manager and marks the grid
        /// object as unassigned: empty name and ServerID -1.
        /// </summary>
        private void btnRemoveRelation_Click(object sender, EventArgs e)
        {
            if (this.dgvNetworkPrinters.SelectedRows.Count > 0)
            {
                if (MessageBox.Show((this.dgvNetworkPrinters.SelectedRows.Count == 1 ? ResourceHelper.GetString("TheSelectedPrinterWill") : ResourceHelper.GetString("CommitChages")), APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (DataGridViewRow dgvr in this.dgvNetworkPrinters.SelectedRows)
                    {
                        this._contractManager.RemovePrinterRelation(((ObjectView<Printer>)dgvr.DataBoundItem).Object);
                        ((ObjectView<Printer>)dgvr.DataBoundItem).Object.ServerName = "";
                        ((ObjectView<Printer>)dgvr.DataBoundItem).Object.ServerID = -1;
                    }

                    this._contractManager.SaveChanges();
                    // The servers grid is rebuilt as well, since the manager's data changed after
                    // the relations were removed.
                    this.InitializeEntreprises();

                    this._blvNetworkPrinters.DataSource = this.LoadPrintersFromDB();
                    this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
                }
            }
        }

        /// <summary>
        /// Merges three sources into one list: device-store printers that have a serial or MAC and
        /// are not removed, the company assignment taken from the manager's contracts, and the
        /// manager's own printer list. Matching is by serial number only.
        /// </summary>
        private List<Printer> LoadPrintersFromDB()
        {
            var printers = new List<Printer>();
            List<PrinterDevice> nBillingPrinters =
                PrinterDevice.GetAllPrintersDevices().Where(
                    device => (device.SerialNumber != "" || device.MacAddress != "") && !device.IsRemoved).ToList();
            List<Printer> listPrintersFromManager =
                this._contractManager.ContractList.SelectMany(contract => contract.Printers).ToList();
            foreach (
                Printer printer in
                    nBillingPrinters.Select(
                        printerDevice =>
                        new Printer
                        {
                            ID = printerDevice.Id,
                            PrinterName = printerDevice.PrinterDeviceNamed,
                            SerialNumber = printerDevice.SerialNumber,
                            NetworkAddress = printerDevice.AddressName,
                            MACAddress = printerDevice.MacAddress
                        }))
            {
                // A device whose serial appears in any contract takes that contract printer's
                // ServerID and ServerName; otherwise the new Printer keeps its defaults.
                Printer contractPrinter = listPrintersFromManager.Find(p => p.SerialNumber == printer.SerialNumber);
                if (contractPrinter != null)
                {
                    printer.ServerID = contractPrinter.ServerID;
                    printer.ServerName = contractPrinter.ServerName;
                }
                printers.Add(printer);
            }
            // Printers added by hand or imported into the manager are appended only when no
            // printer with that serial number is in the list yet, so device-store rows take
            // precedence.
            foreach (Printer printer in this._contractManager.PrintersList)
            {
                if (printers.Find(p => p.SerialNumber == printer.SerialNumber) == null)
                {
                    printers.Add(printer);
                }
            }
            return printers;
        }
        #endregion

        /// <summary>
        /// The setting is written before ConfigureUI so the tab and status bar match the stored
        /// value.
        /// </summary>
        private void ckbEnableContracTools_CheckedChanged(object sender, EventArgs e)
        {
            Business.Settings.EnablePrintersByContract = ((CheckBox) sender).Checked;
            this.ConfigureUI(((CheckBox)sender).Checked);
        }

        /// <summary>
        /// Loads the chosen endpoints file on the UI thread, then runs the import on a
        /// BackgroundWorker while a loading form shows progress. A cancelled dialog leaves FileName
        /// empty and nothing happens; a load error is shown and aborts before any worker exists.
        /// </summary>
        private void btnImportFromNBilling_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.ShowDialog();
            if (!ofd.FileName.Equals(string.Empty))
            {
                this._endPointManager = new EndpointManager(ofd.FileName);
                try
                {
                    this._endPointManager.LoadEndpointsFile();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, ResourceHelper.GetString("Error"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    return;
                }

                this._backgroundWorker1 = new BackgroundWorker();
                this._backgroundWorker1.WorkerReportsProgress = true;
                this._backgroundWorker1.ProgressChanged += this.backgroundWorker1_ProgressChanged;
                this._frmLoading = new FrmLoading();

                // Culture is set again inside DoWork because the worker runs on another thread,
                // and localized strings read there would otherwise use that thread's culture.
                this._backgroundWorker1.DoWork += (sender2, e2) =>
                {
                    GlobalizationSettings.InitializeCulture();
                    this.ImportJsonFile();
                };

                // Results are reported only if the loading form is still open. With import errors,
                // the log path is shown unless the log file itself had errors; in that case
                // nothing is shown here.
                this._backgroundWorker1.RunWorkerCompleted += (sender2, e2) =>
                {
                    if (this._frmLoading != null && this._frmLoading.Visible)
                    {
                        if (this._endPointManager.ImportHasErrors)
                        {
                            if (!this._endPointManager.AccessLogFileHasErrors)
                            {
                                this._frmLoading.ShowLogMessage(
                                    ResourceHelper.GetString("ErrorsDuringNBillingImport"),
                                    Business.Settings.PathInstall + "\\ContractsImportDetails.txt");
                            }
                        }
                        else
                        {
                            this._frmLoading.ShowLogMessage(
                                ResourceHelper.GetString("ImportSuccessfullyFinished"), "");
                        }
                    }
                };
                this._frmLoading.Show(this);
                this._frmLoading.Focus();

                if (!this._backgroundWorker1.IsBusy)
                {
                   this._backgroundWorker1.RunWorkerAsync();
                }
                // Reporting 0 right after the start makes the progress handler compute and show
                // the first step on the loading form.
                this._backgroundWorker1.ReportProgress(0);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Progress is split into bands read by GetCurrentStep: company
        /// validation fills 0–5, ImportPrinters advances further through the ref worker, and the
        /// end is marked with an absolute 100. Each failure reports 100 with a one-element object[]
        /// carrying the message and stops.
        /// </summary>
        private void ImportJsonFile()
        {
            string message = "";
            List<Server> servers = new List<Server>();

            double percentage = 0.0;
            try
            {
                this._endPointManager.Write("Iniciando Importação");
            }
            catch (Exception exception)
            {
                this._backgroundWorker1.ReportProgress(100, new object[] { exception.Message });
                return;
            }


            // OBTÉM AS EMPRESAS E VALIDA
            foreach (Server server in this._endPointManager.Endpoints.Servers)
            {
                if (this._endPointManager.ValidateServer(server, ref message))
                {
                    servers.Add(server);
                }
                // Each server adds 5/count percent, and only whole numbers are reported, keeping
                // the fraction. With 4 servers: 1.25 reports 1 (keeps 0.25), then 1.5 reports 1,
                // 1.75 reports 1, 2.0 reports 2, a total of 5.
                percentage += (5.0/this._endPointManager.Endpoints.Servers.Count);
                if (percentage > 1)
                {
                    this._backgroundWorker1.ReportProgress((int) percentage);
                    percentage -= (int) percentage;
                }
            }

            // A non-null, non-array state makes the progress handler set the bar to exactly 5,
            // which also makes up any remainder the loop above did not report.
            this._backgroundWorker1.ReportProgress(5, new object());


            // IMPORTA AS IMPRESSORAS
            try
            {
                this._endPointManager.ImportPrinters(this._endPointManager.Endpoints.Printers, servers, ref this._backgroundWorker1);
            }
            catch (Exception exception)
            {
                this._backgroundWorker1.ReportProgress(100, new object[] { exception.Message });
                return;
            }

            try
            {
                this._endPointManager.Write("Importação Concluída");
                this._backgroundWorker1.ReportProgress(100, new object());
            }
            catch (Exception exception)
            {
                this._backgroundWorker1.ReportProgress(100, new object[] { exception.Message });
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread. A non-null state first sets the bar to the reported value as an
        /// absolute position; an object[] state is an error message that is shown and pins the bar
        /// at 100. A null state adds the value to the bar instead, skipping any step that would
        /// pass 100.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string message = "";
            if (e.UserState != null)
            {
                this._frmLoading.ProgressValue = e.ProgressPercentage;
                try
                {
                    // For a plain object state this cast throws; the catch lets execution continue
                    // with the absolute value already set, which is how the 5 and the final 100
                    // reach the bar.
                    message = ((object[])e.UserState)[0].ToString();
                    this._frmLoading.ShowLogMessage(message, "");
                    this._frmLoading.ProgressValue = 100;
                    return;
                }
                catch (Exception)
                {
                    message = "";
                }
            }
            else if (this._frmLoading.ProgressValue + e.ProgressPercentage <= 100)
            {
                this._frmLoading.ProgressValue += e.ProgressPercentage;
            }

            int step = this.GetCurrentStep();

            if (this._frmLoading.ProgressValue == 100)
            {
                this._frmLoading.Message = ResourceHelper.GetString("Concluded");
                return;
            }

            this._frmLoading.Message = ResourceHelper.GetString("ExecutingProgressStep") + " " + step + "/3";
           
        }

        /// <summary>
        /// Maps the bar to the three import phases: below 5 validation, below 85 printer import,
        /// otherwise contract update. It also writes the matching log line with the counts the
        /// endpoint manager has added so far.
        /// </summary>
        private int GetCurrentStep()
        {
            if (this._frmLoading.ProgressValue < 5)
            {
                this._frmLoading.ShowLogMessage(ResourceHelper.GetString("ValidatingCompanies"),
                    "(" + this._endPointManager.EnterprisesAddedCount + " / " +
                    this._endPointManager.Endpoints.Servers.Count +
                    ")");
                return 1;
            }
            if (this._frmLoading.ProgressValue < 85)
            {
                this._frmLoading.ShowLogMessage(ResourceHelper.GetString("ImportingPrinters"),
                    "(" + this._endPointManager.PrintersAddedCount + " / " +
                    this._endPointManager.Endpoints.Printers.Count +
                    ")");
                return 2;
            }
            this._frmLoading.ShowLogMessage(ResourceHelper.GetString("UpdatingContracts"), "");

            return 3;
        }

        /// <summary>
        /// When the window is enabled again, the file is reloaded and both grids rebuilt; with no
        /// companies, InitializePrinters shows its notice here too.
        /// </summary>
        private void FrmMain_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this._contractManager.LoadFile();
                this.InitializeEntreprises();
                this.InitializePrinters();
            }
        }

        #region api

        /// <summary>
        /// Removes only printers that no longer exist in the device store, looked up by serial
        /// number first and by MAC when the serial is blank; printers still found as devices are
        /// left as they are. A printer with neither is removed.
        /// </summary>
        private void btnRemovePrinter_Click(object sender, EventArgs e)
        {
            if (this.dgvNetworkPrinters.SelectedRows.Count > 0)
            {
                if (MessageBox.Show(ResourceHelper.GetString("GPVConfirmRemovePrinters") + "\n\n" + ResourceHelper.GetString("ObsRemovePrinterFromHost"), APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (DataGridViewRow dgvr in this.dgvNetworkPrinters.SelectedRows)
                    {
                        Printer printer = ((ObjectView<Printer>)dgvr.DataBoundItem).Object;

                        PrinterDevice printerDevice = null;

                        if (!String.IsNullOrWhiteSpace(printer.SerialNumber)) {

                            printerDevice = PrinterDevice.GetPrinterDeviceBySerialNumber(printer.SerialNumber);
                        } 
                        else if (!string.IsNullOrWhiteSpace(printer.MACAddress))
                        {
                            printerDevice = PrinterDevice.GetPrinterDeviceByMacAddress(printer.MACAddress);
                        }

                        if (printerDevice == null)
                        {
                            this._contractManager.RemovePrinterRelation(printer);
                            this._contractManager.PrintersList.Remove(printer);
                        }
                    }

                    // Saved once after the loop; the grid is then rebuilt and reloaded from the
                    // merged sources.
                    this._contractManager.SaveChanges();
                    this.InitializePrinters();

                    this._blvNetworkPrinters.DataSource = this.LoadPrintersFromDB();
                    this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
                }
            }
        }

        /// <summary>
        /// The add dialog receives the current printer list; a null Printer after it closes means
        /// nothing was entered, and nothing is saved.
        /// </summary>
        private void btnAddPrinter_Click(object sender, EventArgs e)
        {
            FrmAddPrinter frm = new FrmAddPrinter(this._contractManager.PrintersList);
            frm.ShowDialog();

            if (frm.Printer != null)
            {
                this._contractManager.AddPrinterToPrintersList(frm.Printer);
                this._contractManager.SaveChanges();

                this.InitializePrinters();
                this._blvNetworkPrinters.DataSource = this.LoadPrintersFromDB();
                this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
            }
        }

        /// <summary>
        /// The wizard saves on its own, so after it closes the file is reloaded whatever the
        /// outcome and the printer grid is rebuilt from it.
        /// </summary>
        private void btnImportPrinters_Click(object sender, EventArgs e)
        {
            var frmPrinterImporter = new ContractPrintersImportWizard();
            frmPrinterImporter.ShowDialog();

            this._contractManager.LoadFile();
            this.InitializePrinters();

            this._blvNetworkPrinters.DataSource = this.LoadPrintersFromDB();
            this.dgvNetworkPrinters.DataSource = this._blvNetworkPrinters;
        }

        #endregion
    }
}
